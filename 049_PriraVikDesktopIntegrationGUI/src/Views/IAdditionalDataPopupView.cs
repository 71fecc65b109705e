using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents a popup which fillng additional data.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IAdditionalDataPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
