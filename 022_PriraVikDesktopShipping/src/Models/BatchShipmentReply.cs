using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>The replies a batch return row collects; Inbound is the return label's reply.</summary>
    public class BatchShipmentReply
    {
        public ShipmentReply Inbound { get; set; }
    }
}
