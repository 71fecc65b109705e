/*
 * Lists miscellaneous charge kinds, each with a lettered drop-down label and a Description. Every
 * member except NONE also has a two-digit FSMSEnumValue code from "01" to "06".
 */
using System.ComponentModel;


namespace PriraVik.BusinessObjects.Shipping
{

    public enum CIMiscellaneousCharges
    {
        [DropDownDisplayAttribute("S - Select")]
        [Description("Select")]
        NONE,
        /// <summary>
        /// Codes keep their leading zero, so treating them as numbers would turn "01" into 1.
        /// </summary>
        [FSMSEnumValue("01")]
        [DropDownDisplayAttribute("R - Royalties and License Fees")]
        [Description("Royalties and License Fees")]
        Royalties_and_License_Fees,
        [FSMSEnumValue("02")]
        [DropDownDisplayAttribute("H - Handling Fees")]
        [Description("Handling Fees")]
        Handling_Fees,
        [FSMSEnumValue("03")]
        [DropDownDisplayAttribute("C - Commissions")]
        [Description("Commissions")]
        Commissions,
        [FSMSEnumValue("04")]
        [DropDownDisplayAttribute("D - Discounts")]
        [Description("Discounts")]
        Discounts,
        [FSMSEnumValue("05")]
        [DropDownDisplayAttribute("T - Tax")]
        [Description("Tax")]
        Tax,
        [FSMSEnumValue("06")]
        [DropDownDisplayAttribute("O - Other")]
        [Description("Other")]
        Other
    }
}
