using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Printer offset values.
    /// </summary>
    public enum PrinterOffset
    {
        /// <summary>
        /// None
        /// </summary>
        [FSMSEnumValue("")][DropDownDisplay("Select")][Description("None")]
        None = 0,

        /// <summary>
        /// One inch.
        /// </summary>
        [FSMSEnumValue("100")][DropDownDisplay("1 - One Inch")][Description("One Inch")]
        OneInch=1,

        /// <summary>
        /// Two inches.
        /// </summary>
        [FSMSEnumValue("200")][DropDownDisplay("2 - Two Inches")][Description("Two Inches")]
        TwoInch=2,

        /// <summary>
        /// Three inches.
        /// </summary>
        [FSMSEnumValue("300")][DropDownDisplay("3 - Three Inches")][Description("Three Inches")]
        ThreeInch=3
    }
}
