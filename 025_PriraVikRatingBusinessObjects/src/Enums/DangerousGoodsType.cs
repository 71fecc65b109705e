using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// defines types of dangerous goods
    /// </summary>
    public enum DangerousGoodsType
    {
        /// <summary>
        /// Values start at 1, so the default value 0 names no member.
        /// </summary>
        [Description("None")] None = 1,
        [Description("Hazmat")] Hazmat = 2,
        [Description("Inaccessible Dangerous Goods")] Inaccessible_Dangerous_Goods = 3,
        [Description("Accessible Dangerous Goods")] Accessible_Dangerous_Goods = 4,
        // Names that the rates screen (021) uses.
        BATTERIES_ACCESSIBLE = 5,
        BATTERIES_CONTAINED = 6,
        DANGEROUSGOODSTYPE = 7,
        AccessibleDryIce = 8,
        InAccessibleDryIce = 9,
        UnKnown = 10
    }
}
