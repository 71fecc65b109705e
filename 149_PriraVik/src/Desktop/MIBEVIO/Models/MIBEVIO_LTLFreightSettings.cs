using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// The legacy freight rating defaults, converted to the profile's types: the payor role feeds
    /// the profile's payment type and the payment terms its payment terms.
    /// </summary>
    public class MIBEVIO_LTLFreightSettings : BaseModel
    {
        public string RateLTLFreight_NMFCClass { get; set; } = string.Empty;
        public LTLPackaging RateLTL_BoxType { get; set; }
        public FreightPayorRoleType RateLTL_PaymentType { get; set; }
        public PaymentTypesLTL RateLTL_ShipperType { get; set; }
    }
}
