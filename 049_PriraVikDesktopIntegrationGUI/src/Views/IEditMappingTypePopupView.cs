using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup for editing mapping type.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IEditMappingTypePopupView : IView
    {

        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
