/*
 * View contract for the Save As popup, adding a settable display index to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public interface ISaveAsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
