
/*
 * Lists B13A filing choices, each with a drop-down label and a Description. Every member except
 * NONE also has a numeric FSMSEnumValue code from "1" to "4". NONE is the zero value and is shown
 * as "Select".
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public enum B13AFilingOptions
    {
        [DropDownDisplayAttribute("Select")]
        [System.ComponentModel.Description("Select")]
        NONE,
        /// <summary>
        /// Its Description reads "No B13A Required", distinct from Manual_B13A_Required, so the two differ
        /// when looked up by Description.
        /// </summary>
        [FSMSEnumValue("1")]
        [DropDownDisplayAttribute("N - No B13A Required")]
        [System.ComponentModel.Description("No B13A Required")]
        No_B13A_Required,
        /// <summary>
        /// The drop-down labels start with a letter (N, M, E, S) that is not the same as the
        /// member's numeric FSMSEnumValue code.
        /// </summary>
        [FSMSEnumValue("2")]
        [DropDownDisplayAttribute("M - Manual B13A")]
        [System.ComponentModel.Description("Manual B13A")]
        Manual_B13A_Required,
        [FSMSEnumValue("3")]
        [DropDownDisplayAttribute("E - Electronic B13A")]
        [System.ComponentModel.Description("Electronic B13A")]
        B13A_filing_electronically,
        [FSMSEnumValue("4")]
        [DropDownDisplayAttribute("S - B13A Summary Report")]
        [System.ComponentModel.Description("B13A Summary Report")]
        B13A_Summary_Reporting
    }
}
