using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The EDI console's view model, as the module registers it.
    /// </summary>
    public interface IEDIConsoleViewModel : IViewModel
    {
    }
}
