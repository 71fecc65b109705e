using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum TrimType
    {
        [Description("Trim End")]
        Right,
        [Description("Trim Start")]
        Left,
        [Description("Trim Start and End")]
        All,
        /// <summary>
        /// Suppresses a start trim rather than trimming anything.
        /// </summary>
        [Description("Prevent Trim on Start")]
        PreventInitialTrim,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Trim to Field Size")]
        MAX_SIZE,
        [Description("Trim Start and End")]
        TRIM = All,
        [Description("Trim Start and End")]
        Both = All,
        [Description("Trim Start")]
        TRIMSTART = Left,
        [Description("Trim End")]
        TRIMEND = Right,
        [Description("Prevent Trim on Start")]
        UNTOUCHED = PreventInitialTrim,
        [Description("Prevent Trim on Start")]
        NO_TRIM = PreventInitialTrim
    }
}
