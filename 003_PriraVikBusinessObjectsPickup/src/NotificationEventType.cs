/*
 * Events a notification can be sent on, including ON_ESTIMATED_DELIVERY.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum NotificationEventType
    {
        ON_DELIVERY,
        ON_ESTIMATED_DELIVERY,
        ON_EXCEPTION,
        ON_SHIPMENT,
        ON_TENDER,
    }
}
