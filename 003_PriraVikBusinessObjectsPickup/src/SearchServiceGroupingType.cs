/*
 * Names search groupings numbered 0 to 5, each with its display text in a Description; All is 0,
 * so an unset field of this type holds All.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum SearchServiceGroupingType
    {
        [Description("All Pickups")]
        All,
        [Description("PriraVik Express")]
        FDXE,
        [Description("PriraVik Ground")]
        FDXG,
        [Description("PriraVik Custom Critical")]
        FXCC,
        [Description("PriraVik Freight")]
        FXFR,
        [Description("PriraVik SmartPost")]
        FXSP
    }
}
