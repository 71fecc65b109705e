/*
 * Prism event type that publishes a single boolean payload.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class ClearMainFormEvent : CompositePresentationEvent<bool>
    {
    }
}
