/*
 * View contract for the settings popup, adding a display index to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Provider.Oracle.Views
{
    public interface IConnectionSettingsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
