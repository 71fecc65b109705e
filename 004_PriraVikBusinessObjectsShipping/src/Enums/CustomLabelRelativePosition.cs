/*
 * Enumerates the relative positions a custom label element can take, with values 0 to 5 set
 * explicitly. Only Above and Below carry an FSMSEnumValue code, and that code matches their
 * integer value ("1" and "2").
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// CustomLabelRelativePosition
    /// </summary>
    public enum CustomLabelRelativePosition
    {
        /// <summary>
        /// select
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("Select")]
        NONE = 0,
        /// <summary>
        /// above
        /// </summary>
        [FSMSEnumValue("1")]        [DropDownDisplay("Above")]
        [Description("Above")]
        Above = 1,
        /// <summary>
        /// below
        /// </summary>
        [FSMSEnumValue("2")]        [DropDownDisplay("Below")]
        [Description("Below")]
        Below = 2,
        /// <summary>
        /// From BottomLeft on, members carry only display and Description text, so no FSMSEnumValue
        /// code exists for 3, 4 or 5.
        /// </summary>
        [DropDownDisplay("Bottom Left")]
        [Description("Bottom Left")]
        BottomLeft = 3,
        [DropDownDisplay("Top Left")]
        [Description("Top Left")]
        TopLeft = 4,
        [DropDownDisplay("Top Right Rotated")]
        [Description("Top Right Rotated")]
        TopRightRotated = 5
    }
}
