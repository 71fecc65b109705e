/*
 * Defines a Prism event carrying DeletetShipmentArgs, which identify a shipment by tracking
 * number, Open Ship index or master tracking number. It also defines a second event with a string
 * payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    public class DeleteShipmentFromDatabaseEvent : CompositePresentationEvent<DeletetShipmentArgs>
    {
    }

    public class DeleteShipmentFromDatabaseCompleted : CompositePresentationEvent<string>
    {
    }

    public class DeletetShipmentArgs
    {
        public string TrackingNumber { get; set; }
        public string OpenShipIndex { get; set; }
        public string MasterTrackingNumber { get; set; }
        public DeleteType DeleteMethod { get; set; }

        public DeletetShipmentArgs()
        {
            TrackingNumber = "";
            OpenShipIndex = "";
            MasterTrackingNumber = "";
            // Defaults to PieceConfirmed, with all identifiers empty rather than null.
            DeleteMethod = DeleteType.PieceConfirmed;
        }
    }

}
