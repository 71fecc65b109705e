using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup for the <see cref="Actions.ActionTypes.EndOfDayExport"/> settings.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IEODExportActionSettingsPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
