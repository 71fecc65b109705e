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
        EconomicOperatorsRegistrationIdentificationNumber = 2
    }
}
