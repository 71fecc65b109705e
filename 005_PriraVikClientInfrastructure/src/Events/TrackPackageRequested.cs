/*
 * Prism event whose subscribers receive a TrackShipmentEventArgs payload.
 */
using Microsoft.Practices.Prism.Events;


namespace PriraVik.Client.Infrastructure.Events
    {
    public class TrackPackageRequested : CompositePresentationEvent<TrackShipmentEventArgs>
        {
        public TrackPackageRequested() {}
        }
    }
