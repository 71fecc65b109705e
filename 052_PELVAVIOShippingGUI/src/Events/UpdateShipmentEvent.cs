/*
 * Prism event whose payload is a whole Shipment object.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateShipmentEvent : CompositePresentationEvent<Shipment>
    {
    }
}
