/*
 * Lists four tax ID kinds, valued 0 to 3 by declaration order; the three members after None each
 * carry a one-letter FSMSEnumValue code.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum TaxIDType
    {
        [FSMSEnumValue("")]
        [DropDownDisplay("Select")]
        [Description("Select")]
        None,
        /// <summary>
        /// The display text is the code, a dash and the Description: "E" plus "Employer
        /// Identification Number" gives "E - Employer Identification Number", and V and O follow
        /// the same form.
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
