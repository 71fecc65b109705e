/*
 * Premium home delivery options: appointment, date certain or evening.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum HomeDeliveryPremiumType
    {
        APPOINTMENT,
        DATE_CERTAIN,
        EVENING,
    }
}
