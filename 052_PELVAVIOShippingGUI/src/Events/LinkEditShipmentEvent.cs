using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    /// <summary>
    /// Asks the shipping history to open a shipment found by a Link reference search for editing.
    /// </summary>
    public class LinkEditShipmentEvent : CompositePresentationEvent<ShipmentWriteBackInformation>
    {
    }
}
