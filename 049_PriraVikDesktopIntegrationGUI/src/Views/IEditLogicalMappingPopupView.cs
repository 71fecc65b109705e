using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Repesents the popup for editing logical mappings.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IEditLogicalMappingPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
