/*
 * Prism event with a TrackingNotificationEventArgs payload, shared with
 * TrackingNotificationRequested.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class TrackingNotificationDisplayRequested : CompositePresentationEvent<TrackingNotificationEventArgs>
        {
        public TrackingNotificationDisplayRequested() { }
        }
    }
