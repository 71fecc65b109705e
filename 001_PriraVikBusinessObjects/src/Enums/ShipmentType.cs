/*
 * Tells an outbound shipment (0, the default) from a return (1).
 */
namespace PriraVik.BusinessObjects.Enums
{
    public enum ShipmentType
    {
        Shipment = 0,
        Return
    }
}
