/*
 * Prism event whose payload pairs a shipment with a RePrint flag.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class ShipFromHistoryEvent : CompositePresentationEvent<ShipFromHistoryEventPayload>
    {
    }

    public class ShipFromHistoryEventPayload
    {
        public ShipFromHistoryEventPayload()
        {
            // Shipment starts as a new empty object rather than null, and RePrint starts false.
            this.Shipment = new Shipment();
            this.RePrint = false;
        }

        public Shipment Shipment { get; set; }

        public bool RePrint { get; set; }
    }
}
