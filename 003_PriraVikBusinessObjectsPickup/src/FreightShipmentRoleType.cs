using System.ComponentModel;
using PriraVik.Client.Infrastructure.Helpers;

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
    }
}
