/*
 * Prism events to request a shipment deletion and to report its DeleteReply. The request names a
 * shipment by optional database ID and consignment number, defaulting to null and empty.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class DeleteShipmentEvent : CompositePresentationEvent<DeleteShipmentPayload> { }

    public class DeleteShipmentCompleted : CompositePresentationEvent<DeleteReply> { }

    public class DeleteShipmentPayload
    {
        public int? DatabaseID { get; set; }
        public string ConsignmentNumber { get; set; }


        public DeleteShipmentPayload() 
        {
            ConsignmentNumber = "";
            DatabaseID = null;
        }
    }
}
