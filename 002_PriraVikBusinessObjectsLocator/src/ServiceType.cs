using System.ComponentModel;

namespace PriraVik.BusinessObjects.Locator
{
    /*Available services for location
     0 = ALL
     1 = EXPRESS
     2 = FREIGHT
     3 = GROUND
	 4 = GROUND HOME DELIVERY*/
    public enum ServiceType
    {
        /// <summary>
        /// Values run from 0 to 4 in order and match the comment above, so inserting a member would
        /// shift the later numbers.
        /// </summary>
        [Description("All PriraVik Services")]All = 0,
        [Description("PriraVik Express")]Express,
        [Description("PriraVik Freight")]Freight,
        [Description("PriraVik Ground")]Ground,
        [Description("PriraVik Ground Home Delivery")]GroundHomeDelivery,
        // Names the engine (037) and the locator screen (065) use for the same services.
        None = All, NONE = All, EXPRESS = Express, FREIGHT = Freight, GROUND = Ground,
        HomeDelivery = GroundHomeDelivery, Home = GroundHomeDelivery, HOMEDELIVERY = GroundHomeDelivery
    };
}
