using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The settings configuration screen's view model, as the module registers it.
    /// </summary>
    public interface ITNTSettingsPopupViewModel : IViewModel
    {
    }
}
