using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The shipping screen's view model, as the module registers it and the menu opens it.
    /// </summary>
    public interface IMainViewModel : IViewModel
    {
    }
}
