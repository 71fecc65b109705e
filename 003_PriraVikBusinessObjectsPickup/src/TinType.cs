/*
 * Names five kinds, numbered 0 to 4, with BUSINESS_NATIONAL as the default.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum TinType
    {
        BUSINESS_NATIONAL,
        BUSINESS_STATE,
        BUSINESS_UNION,
        PERSONAL_NATIONAL,
        PERSONAL_STATE
    }
}
