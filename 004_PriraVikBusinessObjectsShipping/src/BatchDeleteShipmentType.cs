/*
 * Lists two choices, Shipment or Package, each labelled by its Description attribute.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum BatchDeleteShipmentType
    {
        [System.ComponentModel.Description("Shipment")]
        Shipment,
        [System.ComponentModel.Description("Package")]
        Package
    }
}
