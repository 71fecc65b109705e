/*
 * Who pays a shipment, or how; ACCOUNT is 0, the default.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum PaymentType
    {
        ACCOUNT,
        CASH,
        COLLECT,
        CREDIT_CARD,
        RECIPIENT,
        SENDER,
        THIRD_PARTY,
    }
}
