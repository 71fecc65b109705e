/*
 * Lists dangerous-goods categories; the battery, dry-ice and DANGEROUSGOODSTYPE members are
 * aliases of the first four values, so they compare equal to them.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// defines types of dangerous goods
    /// </summary>
    public enum DangerousGoodsType
    {
        /// <summary>
        /// Starting at 1 leaves the default value 0 outside every named member.
        /// </summary>
        [Description("None")] None = 1,
        [Description("Hazmat")] Hazmat = 2,
        [Description("Inaccessible Dangerous Goods")] Inaccessible_Dangerous_Goods = 3,
        [Description("Accessible Dangerous Goods")] Accessible_Dangerous_Goods = 4,
        // Names that the rates screen (021) uses.
        [Description("Accessible Dangerous Goods")] BATTERIES_ACCESSIBLE = Accessible_Dangerous_Goods,
        [Description("Inaccessible Dangerous Goods")] BATTERIES_CONTAINED = Inaccessible_Dangerous_Goods,
        [Description("Hazmat")] DANGEROUSGOODSTYPE = Hazmat,
        [Description("Accessible Dangerous Goods")] AccessibleDryIce = Accessible_Dangerous_Goods,
        [Description("Inaccessible Dangerous Goods")] InAccessibleDryIce = Inaccessible_Dangerous_Goods,
        /// <summary>
        /// UnKnown is 10, apart from every other member, which all fall between 1 and 4, and it has
        /// no description, so it displays as empty text.
        /// </summary>
        UnKnown = 10
    }
}
