using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup view for configuring events.
    /// </summary>
    /// <seealso cref="IView" />
    public interface ITimerEventConfigPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        /// <value>
        /// The display index.
        /// </value>
        int DisplayIndex { get; set; }
    }
}
