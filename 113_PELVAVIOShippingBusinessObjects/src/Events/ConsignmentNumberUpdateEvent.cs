/*
 * Prism event type that publishes a single integer payload.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class ConsignmentNumberUpdateEvent : CompositePresentationEvent<int>
    {
    }
}
