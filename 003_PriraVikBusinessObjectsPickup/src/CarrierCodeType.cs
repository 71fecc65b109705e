using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Carrier codes with their display names. ALL comes first and so is the default value.
    /// </summary>
    public enum CarrierCodeType
    {
        [Description("ALL Carriers")]
        ALL,
        [Description("PriraVik Express")]
        FDXE,
        [Description("PriraVik Express Freight")]
        FDEF,
        [Description("PriraVik Ground")]
        FDXG,
        [Description("PriraVik Custom Critical")]
        FXCC,
        [Description("PriraVik Freight")]
        FXFR,
        [Description("PriraVik SmartPost")]
        FXSP,
    }
}
