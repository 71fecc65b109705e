/*
 * Email body format: HTML is 0 with code "H" and is the default, and Text is 1 with code "T".
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum EmailFormat
    {
		[FSMSEnumValue("H")]
        [DropDownDisplay("HTML")]
        [Description("HTML")]
        HTML,
		[FSMSEnumValue("T")]
        [DropDownDisplay("Text")]
        [Description("Text")]
        Text
    }
}
