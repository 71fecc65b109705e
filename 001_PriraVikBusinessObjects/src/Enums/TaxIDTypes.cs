/*
 * Tax identifier kinds, where only the first three members carry base values 0 to 2 with display
 * text; 0, not None or NONE, is the default.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum TaxIDTypes
    {
        [Description("EIN - Employer Identification Number")]
        EmployerIdentificationNumber = 0,
        [Description("VAT -  Value Added Tax Number")]
        ValueAddedTaxNumber = 1,
        [Description("EORI - Economic Operators Registration Identification Number")]
        EconomicOperatorsRegistrationIdentificationNumber = 2,
        // Further names that callers use.
        None = 3,
        /// <summary>
        /// None (3) and NONE (4) are distinct values, so a test against one does not catch the
        /// other.
        /// </summary>
        NONE = 4,
        Other = 5,
        [Description("EIN - Employer Identification Number")]
        FederalEIN = EmployerIdentificationNumber,
        [Description("VAT -  Value Added Tax Number")]
        VAT = ValueAddedTaxNumber,
        /// <summary>
        /// TIN, FederalEIN, IrsNumber, SsnIrsNumber and Business_National_Tax_ID all equal 0, while
        /// Ssn (9) and Business_State_Tax_ID (13) are separate values.
        /// </summary>
        [Description("EIN - Employer Identification Number")]
        TIN = EmployerIdentificationNumber,
        Ssn = 9,
        [Description("EIN - Employer Identification Number")]
        IrsNumber = EmployerIdentificationNumber,
        [Description("EIN - Employer Identification Number")]
        SsnIrsNumber = EmployerIdentificationNumber,
        [Description("EIN - Employer Identification Number")]
        Business_National_Tax_ID = EmployerIdentificationNumber,
        Business_State_Tax_ID = 13
    }
}
