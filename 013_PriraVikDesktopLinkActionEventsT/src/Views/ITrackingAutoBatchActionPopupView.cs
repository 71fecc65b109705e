/*
 * View contract for the tracking auto-batch popup, exposing its display index.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Views
{
    public interface ITrackingAutoBatchActionPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
