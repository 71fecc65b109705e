using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup view for configurating the link between legacy application and Windows Client.
    /// </summary>
    /// <seealso cref="IView" />
    public interface ILinkSettingsPopupView : IView
    {

        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
