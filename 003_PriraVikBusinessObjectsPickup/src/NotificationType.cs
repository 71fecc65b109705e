/*
 * Channels a notification can go out on: email, fax or SMS.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum NotificationType
    {
        EMAIL,
        FAX,
        SMS_TEXT_MESSAGE,
    }
}
