using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace PriraVik.Client.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Implemented by content shown in a popup, so it can reach the window hosting it and the
    /// notification that opened it.
    /// </summary>
    public interface IPopupWindowActionAware
    {
        /// <summary>
        /// Gets or sets the host window.
        /// </summary>
        /// <value>The host Window.</value>
        Window HostWindow { get; set; }
        /// <summary>
        /// Gets or sets the host notification.
        /// </summary>
        /// <value>The host Notification.</value>
        Notification HostNotification { get; set; }
    }
}
