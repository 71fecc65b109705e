/*
 * Names two Saturday services; SATURDAY_DELIVERY is 0 and so the default.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum ReturnEMailAllowedSpecialServiceType
    {
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP
    }
}
