/*
 * Payload pairing a Shipment with its ShipmentReply, an optional row index and three batch
 * identifiers. Reply, Shipment and RowIndex start null, so subscribers should expect null there;
 * the three identifiers start as empty strings.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class PELVAVIOBatchSaveShipmentPayload
    {
        public PELVAVIO.Shipping.BusinessObjects.ShipmentReply Reply { get; set; }
        public PELVAVIO.Shipping.BusinessObjects.Shipment Shipment { get; set; }
        public int? RowIndex { get; set; }

        public string BatchGroupingID { get; set; }
        public string BatchTypeID { get; set; }
        public string BatchJobID { get; set; }

        public PELVAVIOBatchSaveShipmentPayload() 
        {
            Reply = null;
            this.Shipment = null;
            RowIndex = null;
            BatchGroupingID = "";
            BatchTypeID = "";
            BatchJobID = "";
        }
    }
}
