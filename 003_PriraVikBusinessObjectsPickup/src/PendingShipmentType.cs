/*
 * Only one pending shipment kind, EMAIL, so every value defaults to it.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum PendingShipmentType
    {
        EMAIL,
    }
}
