using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One row a batch delete exports: the saved shipment it matched and the carrier's delete
    /// result.
    /// </summary>
    public class BatchDeleteReply
    {
        public ShipmentWriteBackInformation DatabaseInformation { get; set; }
        public DeleteReply DeleteStatus { get; set; }
    }
}
