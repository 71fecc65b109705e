using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One row a batch confirm exports: the request sent, the carrier's reply and the saved
    /// shipment it confirmed.
    /// </summary>
    public class ConfirmComplete
    {
        public ConfirmShipment Request { get; set; }
        public ShipmentReply Reply { get; set; }
        public ShipmentWriteBackInformation SavedShipmentInformation { get; set; }
    }
}
