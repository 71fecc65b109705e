using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Pickup.Events
{
    /// <summary>
    /// Published once a pickup was booked; the pickups data provider queues it and writes the
    /// pickup to the database.
    /// </summary>
    public class AfterCreatePickupEvent : CompositePresentationEvent<AfterCreatePickupEventPayload>
    {
    }

    /// <summary>
    /// The pickup that was sent and the reply the engine returned for it.
    /// </summary>
    public class AfterCreatePickupEventPayload
    {
        public CreatePickupReply Reply { get; set; }

        public Models.Pickup Pickup { get; set; }
    }
}
