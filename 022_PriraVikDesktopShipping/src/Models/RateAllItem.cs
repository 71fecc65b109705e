using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One row of the rate-all popup: a service's reply with its net and one-rate charges.
    /// </summary>
    public class RateAllItem : BaseModel
    {
        public RateAllItem(ShipmentReply reply)
        {
            Reply = reply;
            Service = reply.Service;
            TransitTime = reply.TransitTime;
            if (reply.Charges != null)
            {
                NetRate = reply.Charges.NetCharge == null ? (decimal?)null : reply.Charges.NetCharge.NetCharge;
                OneRate = reply.Charges.OneRateCharge == null ? (decimal?)null : reply.Charges.OneRateCharge.NetCharge;
            }
        }

        public ShipmentReply Reply { get; private set; }
        public ServiceType Service { get; private set; }
        public TransitTimes TransitTime { get; private set; }
        public decimal? NetRate { get; private set; }
        public decimal? OneRate { get; private set; }
    }
}
