/*
 * Prism event type that delivers an AddColumnPayload to every subscriber through the event
 * aggregator.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Locator.Events
{
    public class AddBatchColumnEvent : CompositePresentationEvent<AddColumnPayload>
    {
    }
}
