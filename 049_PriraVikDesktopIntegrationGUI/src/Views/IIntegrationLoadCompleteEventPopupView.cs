using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup for the event when the integration is loaded completely.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IIntegrationLoadCompleteEventPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
