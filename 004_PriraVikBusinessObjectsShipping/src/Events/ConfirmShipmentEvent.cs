/*
 * Defines a Prism event whose payload names a shipment by tracking number, COD tracking number or
 * Open Ship ID, together with a confirmation type.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class ConfirmShipmentEvent : CompositePresentationEvent<ConfirmShipmentPayload>
    {
    }

    public class ConfirmShipmentPayload
    {
        public string TrackingNumber { get; set; }
        public string CODTrackingNumber { get; set; }
        public string OpenShipID { get; set; }
        public ShipmentConfirmationType ConfirmType { get; set; }

        public ConfirmShipmentPayload()
        {
            TrackingNumber = "";
            OpenShipID = "";
            // Confirmation defaults to Package, and all three identifiers start empty rather than
            // null.
            ConfirmType = ShipmentConfirmationType.Package;
            CODTrackingNumber = "";
        }
    }
}
