/*
 * View contract for the configuration popup, adding DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IBeaconConfigurationPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
