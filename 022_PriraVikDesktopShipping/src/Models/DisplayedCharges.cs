namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// What the charges popup shows for one shipment or rate quote.
    /// </summary>
    public class DisplayedCharges
    {
        public Charges Charges { get; set; }
        public ServiceType Service { get; set; }
        public string TrackingNumber { get; set; }
        public TransitTimes TransitTime { get; set; }
        public decimal Weight { get; set; }
    }
}
