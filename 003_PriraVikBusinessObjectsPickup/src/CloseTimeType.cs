/*
 * Tells whether a close time was given by the customer or defaulted.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum CloseTimeType
    {
        CUSTOMER_SPECIFIED,
        DEFAULT,
    }
}
