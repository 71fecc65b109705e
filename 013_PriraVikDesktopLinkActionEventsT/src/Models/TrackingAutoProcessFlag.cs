/*
 * Default flag implementation; no run is marked in progress until ApplyAction sets it.
 */
namespace PriraVik.Desktop.Link.ActionEvents.Tracking.Models
{
    public class TrackingAutoProcessFlag : ITrackingAutoProcessFlag
    {
        public bool ProcessingShipments { get; set; }

        public TrackingAutoProcessFlag()
        {
            ProcessingShipments = false;
        }
    }
}
