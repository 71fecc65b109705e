using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Integration.GUI.Actions;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Represents the viwe model for the view <see cref="Views.ICallMultipleIntegrationsPopupView"/>.
    /// </summary>
    /// <seealso cref="IViewModel" />
    public interface ICallMultipleIntegrationsPopupViewModel : IViewModel
    {
        /// <summary>
        /// Loads the integration.
        /// </summary>
        /// <param name="settings">The settings.</param>
        void LoadIntegration(CallMultipleImportsActionSettings settings);
    }
}
