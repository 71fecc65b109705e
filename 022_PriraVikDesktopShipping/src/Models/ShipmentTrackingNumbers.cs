namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A tracking number the screen lists for the shipments it has shipped.
    /// </summary>
    public class ShipmentTrackingNumbers
    {
        public string TrackingNumber { get; set; }
    }
}
