/*
 * Lists six status choices, each with identical DropDownDisplay and Description text matching its
 * member name.
 */
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Models
{
    /// <summary>
    /// Members take implicit values in order, All 0 through Error 5; inserting one shifts every
    /// later value.
    /// </summary>
    public enum HoldShipmentStatusTypes
    {
        [DropDownDisplay("All")]
        [Description("All")]
        All,
        [DropDownDisplay("Active")]
        [Description("Active")]
        Active,
        [DropDownDisplay("Pending")]
        [Description("Pending")]
        Pending,
        [DropDownDisplay("Denied")]
        [Description("Denied")]
        Denied,
        [DropDownDisplay("Approved")]
        [Description("Approved")]
        Approved,
        [DropDownDisplay("Error")]
        [Description("Error")]
        Error
    }
}
