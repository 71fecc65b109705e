/*
 * Names tax number kinds 0 to 3, each carrying an FSMSEnumValue code, a drop-down text and a
 * Description; None, at 0, is the default.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum TaxIDType
    {
        [FSMSEnumValue("")]
        [DropDownDisplay("Select")]
        [Description("Select")]
        None,
        /// <summary>
        /// For the three non-None kinds, the drop-down text is the code, then " - ", then the
        /// Description, so these three texts must be changed together.
        /// </summary>
        [FSMSEnumValue("E")]
        [DropDownDisplay("E - Employer Identification Number")]
        [Description("Employer Identification Number")]
        EmployerIdentificationNumber,
        [FSMSEnumValue("V")]
        [DropDownDisplay("V - Value Added Tax Number")]
        [Description("Value Added Tax Number")]
        ValueAddedTaxNumber,
        [FSMSEnumValue("O")]
        [DropDownDisplay("O - Economic Operators Registration Identification Number")]
        [Description("Economic Operators Registration Identification Number")]
        EconomicOperatorsRegistrationIdentificationNumber
    }
}
