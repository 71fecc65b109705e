/*
 * Pickup status events, alphabetical, so ASSIGNED_TO_DRIVER is 0, the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum PickupEventType
    {
        ASSIGNED_TO_DRIVER,
        CANCELED,
        EXCEPTION,
        PICKED_UP,
        SCHEDULED,
    }
}
