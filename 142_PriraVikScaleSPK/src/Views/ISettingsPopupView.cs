/*
 * View contract for the SPK settings popup, adding an integer display index to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Scale.SPK.Views
{
    public interface ISettingsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
