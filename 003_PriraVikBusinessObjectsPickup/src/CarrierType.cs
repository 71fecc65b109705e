/*
 * Carrier choices with two texts each: DropDownDisplay adds a letter prefix such as "G - " for
 * Ground, while Description holds the plain name.
 */
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum CarrierType
    {
        [DropDownDisplay("All Carriers")]
        [Description("All Carriers")]
        All,
        [DropDownDisplay("E - PriraVik Express")]
        [Description("PriraVik Express")]
        Express,
        [DropDownDisplay("EF - PriraVik Express Freight")]
        [Description("PriraVik Express Freight")]
        ExpressFreight,
        [DropDownDisplay("G - PriraVik Ground")]
        [Description("PriraVik Ground")]
        Ground,
        [DropDownDisplay("S - PriraVik SmartPost")]
        [Description("PriraVik SmartPost")]
        SmartPost,
        [DropDownDisplay("F - PriraVik Freight")]
        [Description("PriraVik Freight")]
        Freight,
        /// <summary>
        /// None is the last member, value 6, so the default of an unset field is All (value 0), not
        /// None; None shows as "Select" in a drop-down.
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        None
    }
}
