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
        // A code the business side has and the pickups engine (038) sends as FDXE.
        FDXC,
        // No carrier: the engine leaves the carrier code out of the request.
        NONE,
        None = NONE
    }
}
