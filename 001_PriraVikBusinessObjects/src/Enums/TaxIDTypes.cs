using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// No none member; a default value means the employer identification number.
    /// </summary>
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
        NONE = 4,
        Other = 5,
        FederalEIN = 6,
        VAT = 7,
        TIN = 8,
        Ssn = 9,
        IrsNumber = 10,
        SsnIrsNumber = 11,
        Business_National_Tax_ID = 12,
        Business_State_Tax_ID = 13
    }
}
