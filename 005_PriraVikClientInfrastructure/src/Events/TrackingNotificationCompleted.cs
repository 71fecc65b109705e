/*
 * Prism event carrying a TrackingNotificationCompleteArgs payload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
    {
    public class TrackingNotificationCompleted : CompositePresentationEvent<TrackingNotificationCompleteArgs>
        {
        public TrackingNotificationCompleted() {}
        }
    }
