using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{

    public class SaveBatchShipmentEvent : CompositePresentationEvent<SaveBatchShipmentPayload>
    {
    }

    /// <summary>
    /// Carries one processed batch row and the identifiers of the batch it belongs to.
    /// </summary>
    public class SaveBatchShipmentPayload
    {
        public ShipmentReply Reply { get; set; }

        /// <summary>
        /// Holds the shipment object associated with the webservice call that was just made. 
        /// </summary>
        public Shipment Shipment { get; set; }

        /// <summary>
        /// Holds the index in the grid line that was processed by the webservice. 
        /// </summary>
        public int? RowIndex { get; set; }

        public string BatchGroupingID { get; set; }

        public string BatchTypeID { get; set; }

        public string BatchJobID { get; set; }

        /// <summary>
        /// RowIndex stays null when no grid row applies. The three batch IDs default to "" and the
        /// reply and shipment to null.
        /// </summary>
        public SaveBatchShipmentPayload()
        {
            this.Reply = null;
            this.Shipment = null;
            this.RowIndex = null;
            this.BatchGroupingID = "";
            this.BatchTypeID = "";
            this.BatchJobID = "";
        }
    }
}
