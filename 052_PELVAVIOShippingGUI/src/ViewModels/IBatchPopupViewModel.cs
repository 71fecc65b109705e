using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The batch popup's view model, as the module registers it.
    /// </summary>
    public interface IBatchPopupViewModel : IViewModel
    {
    }
}
