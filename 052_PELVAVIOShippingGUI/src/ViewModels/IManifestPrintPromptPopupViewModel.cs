using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The manifest print prompt's view model, as the module registers it.
    /// </summary>
    public interface IManifestPrintPromptPopupViewModel : IViewModel
    {
    }
}
