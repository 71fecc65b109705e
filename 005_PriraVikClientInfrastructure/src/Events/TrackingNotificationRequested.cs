/*
 * Prism event carrying TrackingNotificationEventArgs, the same payload type as
 * TrackingNotificationDisplayRequested.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class TrackingNotificationRequested : CompositePresentationEvent<TrackingNotificationEventArgs>
        {
        public TrackingNotificationRequested() {}
        }
    }
