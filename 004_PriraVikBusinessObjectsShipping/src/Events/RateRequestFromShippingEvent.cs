/*
 * Declares a Prism event whose payload is a RateRequestFromShippingPayload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class RateRequestFromShippingEvent : CompositePresentationEvent<RateRequestFromShippingPayload>
    {
    }
}
