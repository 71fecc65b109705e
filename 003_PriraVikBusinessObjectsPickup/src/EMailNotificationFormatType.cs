/*
 * Formats an email notification can be sent in; HTML is default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum EMailNotificationFormatType
    {
        HTML,
        TEXT,
        WIRELESS,
    }
}
