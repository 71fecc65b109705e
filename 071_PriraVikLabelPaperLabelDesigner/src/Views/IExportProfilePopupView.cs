/*
 * View contract for the export-profile popup, adding a settable display index to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public interface IExportProfilePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
