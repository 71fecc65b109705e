/*
 * Shipment events that can trigger an email; ON_DELIVERY is the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum EMailNotificationEventType
    {
        ON_DELIVERY,
        ON_EXCEPTION,
        ON_SHIPMENT,
        ON_TENDER,
    }
}
