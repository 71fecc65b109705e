using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class AfterShipmentEventEvent : CompositePresentationEvent<AfterShipmentEventPayload>
    {
    }

    /// <summary>
    /// Both Reply and Shipment start as null.
    /// </summary>
    public class AfterShipmentEventPayload
    {
        public ShipmentReply Reply { get; set; }

        /// <summary>
        /// Holds the shipment object associated with the webservice call that was just made. 
        /// </summary>
        public Shipment Shipment { get; set; }

        public AfterShipmentEventPayload()
        {
            this.Reply = null;
            this.Shipment = null;
        }
    }
}
