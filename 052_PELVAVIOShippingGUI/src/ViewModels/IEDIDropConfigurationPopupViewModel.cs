using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The EDI drop configuration screen's view model, as the module registers it.
    /// </summary>
    public interface IEDIDropConfigurationPopupViewModel : IViewModel
    {
    }
}
