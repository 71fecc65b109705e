/*
 * Parties that can receive an email notification about a shipment.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum EMailNotificationRecipientType
    {
        BROKER,
        OTHER,
        RECIPIENT,
        SHIPPER,
        THIRD_PARTY,
    }
}
