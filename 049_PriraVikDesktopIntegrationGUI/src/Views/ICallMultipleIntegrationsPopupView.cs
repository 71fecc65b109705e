using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup for the <see cref="Actions.ActionTypes.CallMultipleImports"/> action configuration.
    /// </summary>
    /// <seealso cref="IView" />
    public interface ICallMultipleIntegrationsPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
