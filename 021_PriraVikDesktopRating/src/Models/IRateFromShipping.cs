using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Rating.Models
{
    /// <summary>
    /// Rates a shipment sent from the shipping screen (RateRequestFromShippingEvent).
    /// </summary>
    public interface IRateFromShipping
    {
        bool IsFSMSRateEngine { get; }
        bool IsRateAll { get; set; }
        Shipment ShipmentPayLoad { get; set; }
    }
}
