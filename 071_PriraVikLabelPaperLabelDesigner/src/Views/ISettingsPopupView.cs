/*
 * View contract for the settings popup, adding a settable display index to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public interface ISettingsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
