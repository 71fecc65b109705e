/*
 * Names two pickup kinds; ON_CALL is 0 and so the default, and TAG is 1.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum PickupType
    {
        ON_CALL,
        TAG
    }
}
