/*
 * Single option for processing a pending shipment: allowing later modifications.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum PendingShipmentProcessingOptionType
    {
        ALLOW_MODIFICATIONS,
    }
}
