/*
 * How a custom delivery date is bounded: after, before, between or on.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum CustomDeliveryWindowType
    {
        AFTER,
        BEFORE,
        BETWEEN,
        ON,
    }
}
