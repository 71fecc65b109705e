using PriraVik.Rating.BusinessObjects.Enums;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// The legacy basic handling charges: two type and amount pairs for each service group.
    /// </summary>
    public class MIBEVIO_HandlingSettings : BaseModel
    {
        public HandlingChargeApplicationType SelectedHandlingType { get; set; }

        public bool RatePackage_GroundHandlingEnabled { get; set; }
        public HandlingChargeType RatePackage_GroundHandlingType { get; set; } = HandlingChargeType.NONE;
        public decimal RatePackage_GroundHandlingAmount { get; set; }
        public HandlingChargeType RatePackage_GroundHandlingType2 { get; set; } = HandlingChargeType.NONE;
        public decimal RatePackage_GroundHandlingAmount2 { get; set; }

        public bool RatePackage_ExpressHandlingEnabled { get; set; }
        public HandlingChargeType RatePackage_ExpressHandlingType { get; set; } = HandlingChargeType.NONE;
        public decimal RatePackage_ExpressHandlingAmount { get; set; }
        public HandlingChargeType RatePackage_ExpressHandlingType2 { get; set; } = HandlingChargeType.NONE;
        public decimal RatePackage_ExpressHandlingAmount2 { get; set; }

        public bool RateExpressFreight_ExpressFreightHandlingEnabled { get; set; }
        public HandlingChargeType RateExpressFreight_ExpressFreightHandlingType { get; set; } = HandlingChargeType.NONE;
        public decimal RateExpressFreight_ExpressFreightHandlingAmount { get; set; }
        public HandlingChargeType RateExpressFreight_ExpressFreightHandlingType2 { get; set; } = HandlingChargeType.NONE;
        public decimal RateExpressFreight_ExpressFreightHandlingAmount2 { get; set; }

        public bool RateLTL_HandlingEnabled { get; set; }
        public HandlingChargeType RateLTL_HandlingType { get; set; } = HandlingChargeType.NONE;
        public decimal RateLTL_HandlingAmount { get; set; }
        public HandlingChargeType RateLTL_HandlingType2 { get; set; } = HandlingChargeType.NONE;
        public decimal RateLTL_HandlingAmount2 { get; set; }
    }
}
