using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Role of the party booking freight; DropDownDisplay numbers set the list text shown.
    /// </summary>
    public enum FreightShipmentRoleType
    {
        [DropDownDisplay("1- Shipper")]
        [Description("Shipper")]
        SHIPPER,
        [Description("Consignee")]
        [DropDownDisplay("2 - Consignee")]
        CONSIGNEE,
        // No paying party chosen yet (the LTL billing address popup starts with it).
        [Description("None")]
        NONPAYER
    }
}
