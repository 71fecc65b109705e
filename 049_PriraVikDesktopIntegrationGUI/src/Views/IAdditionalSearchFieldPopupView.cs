using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup for searching only additional fields.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IAdditionalSearchFieldPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
