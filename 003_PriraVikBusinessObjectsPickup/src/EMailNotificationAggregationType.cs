/*
 * Whether email notifications are grouped per package or per shipment.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum EMailNotificationAggregationType
    {
        PER_PACKAGE,
        PER_SHIPMENT,
    }
}
