using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One processed record of a shipping batch: the shipment sent and the reply it got.
    /// </summary>
    public class ShipmentComplete
    {
        public Shipment Shipment { get; set; }
        public ShipmentReply Reply { get; set; }
    }
}
