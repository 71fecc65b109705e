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
        PreventInitialTrim
    }
}
