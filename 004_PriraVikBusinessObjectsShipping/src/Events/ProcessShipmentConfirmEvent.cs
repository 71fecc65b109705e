/*
 * Declares a Prism event whose payload is a ConfirmOpenShipmentEditOptions value.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class ProcessShipmentConfirmEvent : CompositePresentationEvent<ConfirmOpenShipmentEditOptions>
    {
    }
}
