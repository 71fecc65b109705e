/*
 * Names five tracking ID kinds, numbered 0 to 4, with EXPRESS as the default.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum TrackingIdType
    {
        EXPRESS,
        PRIRAVIK,
        FREIGHT,
        GROUND,
        USPS
    }
}
