using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;

namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// Turns a ship alert into the tracking notification request the carrier takes
    /// (HandleTrackEvent.Convert).
    /// </summary>
    public static class ConvertShipAlerts
    {
        public static TrackingNotification Convert(ShipAlert alert)
        {
            return HandleTrackEvent.Convert(alert);
        }
    }
}
