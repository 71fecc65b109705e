/*
 * Declares a Prism event whose subscribers receive a plain string payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class SetBatchGUIDEvent : CompositePresentationEvent<string>
    {
    }
}
