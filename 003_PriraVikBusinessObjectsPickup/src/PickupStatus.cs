/*
 * Names six pickup states, numbered 0 to 5 in declaration order, so PickedUp is the default value.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum PickupStatus
    {
        PickedUp,
        Deleted,
        Closed,
        Unknown,
        All,
        Open
    }
}
