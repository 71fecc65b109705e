/*
 * Formats a notification can use: HTML, the default, or plain text.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum NotificationFormatType
    {
        HTML,
        TEXT,
    }
}
