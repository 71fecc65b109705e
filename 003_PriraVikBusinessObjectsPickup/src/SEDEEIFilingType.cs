/*
 * Names two filing kinds; in each, the drop-down text is one letter, then " - ", then the
 * Description.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum SEDEEIFilingType
    {
        /// <summary>
        /// The DropDownDisplayAttribute below is the same attribute that ServiceType writes as
        /// DropDownDisplay, since C# lets the Attribute suffix be left off.
        /// </summary>
        [Description("FTR Exemption")]
        [DropDownDisplayAttribute("F - FTR Exemption")]
        FTRExemption,
        [Description("AES Citation")]
        [DropDownDisplayAttribute("A - AES Citation")]
        AESCitation
    }
}
