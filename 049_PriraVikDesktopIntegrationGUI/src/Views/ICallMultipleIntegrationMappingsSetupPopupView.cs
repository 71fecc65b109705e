using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup view for setup multiple integration mappings.
    /// </summary>
    /// <seealso cref="IView" />
    public interface ICallMultipleIntegrationMappingsSetupPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
