/*
 * Names five notification roles, numbered 0 to 4, with BROKER as the default.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum ShipmentNotificationRoleType
    {
        BROKER,
        OTHER,
        RECIPIENT,
        SHIPPER,
        THIRD_PARTY
    }
}
