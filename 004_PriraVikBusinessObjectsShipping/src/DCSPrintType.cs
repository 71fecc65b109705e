/*
 * Lists the DCS print choices: Dept of Commerce, Dept of State, or both. Each has a one-digit code
 * equal to its value, "1" to "3". None (0) is the "Select" entry and has no code.
 */
using System.ComponentModel;


namespace PriraVik.BusinessObjects.Shipping
{
    public enum DCSPrintType
    {
        [DropDownDisplay("Select")]
        [Description("Select")]
        None = 0,
        [FSMSEnumValue("1")]
        [DropDownDisplay("1 - DCS Dept of Commerce")]
        [Description("DCS Dept of Commerce")]
        DCSDOC = 1,
        [FSMSEnumValue("2")]
        [DropDownDisplay("1 - DCS Dept of State" )]
        [Description("DCS Dept of State" )]
        DCSDOS = 2,
        [FSMSEnumValue("3")]
        [DropDownDisplay("1 - DCS Depts of State and Commerce")]
        [Description("DCS Dept of State")]
        DCSDOCDOS = 3
    }
}
