/*
 * Lists hold shipment statuses numbered 0 to 5, with All first. Each member carries the same text
 * in its DropDownDisplay and Description attributes, so keep the two matching when a label
 * changes.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.Desktop.Shipping.Models
{
    public enum HoldShipmentStatusTypes
    {
        [DropDownDisplay("All")]
        [Description("All")]
        All = 0,
        [DropDownDisplay("Active")]
        [Description("Active")]
        Active = 1,
        [DropDownDisplay("Pending")]
        [Description("Pending")]
        Pending = 2,
        [DropDownDisplay("Denied")]
        [Description("Denied")]
        Denied = 3,
        [DropDownDisplay("Approved")]
        [Description("Approved")]
        Approved = 4,
        [DropDownDisplay("Error")]
        [Description("Error")]
        Error = 5
    }
}
