/*
 * View contract for the settings popup, adding a settable display index.
 */
using PriraVik.Client.Infrastructure;

namespace Priravik.Scale.Mettler.CargoScan.Views
{
    public interface ISettingsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
