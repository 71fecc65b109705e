using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// Values step by 5, with NONE at 0 showing "Select".
    /// </summary>
    public enum PELVAVIOAccountType
    {
        [Description("Select")]
        NONE = 0,
        [Description("PELVAVIO Domestic Express (GL)")]
        ExpressDomesticGL = 5,
        [Description("PELVAVIO UK National")]
        UK_National = 10,
        [Description("PELVAVIO Standard")]
        ExpressInternationalGL = 15,
        // Further names that callers use.
        [Description("Select")]
        None = NONE,
        Unknown = 17,
        // An account cleared to change the ship date (052's shipping history).
        Approved = 18
    }
}
