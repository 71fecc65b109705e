namespace PriraVik.BusinessObjects.Shipping.Events
{
    /// <summary>
    /// Used to send a shipment object with rates to a list of available methods.
    /// </summary>
    public class RateRequestFromShippingPayload
    {
        public Shipment Shipment { get; set; }
        public bool RateAll { get; set; }

        /// <summary>
        /// A new, empty Shipment is created instead of null. RateAll defaults to false.
        /// </summary>
        public RateRequestFromShippingPayload()
        {
            Shipment = new Shipment();
            RateAll = false;
        }
    }
}
