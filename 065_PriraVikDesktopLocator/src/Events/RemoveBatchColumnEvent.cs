/*
 * Prism event type whose subscribers receive a RemoveColumnPayload naming the column to drop.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Locator.Events
{
    public class RemoveBatchColumnEvent : CompositePresentationEvent<RemoveColumnPayload>
    {
    }
}
