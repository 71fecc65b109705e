/*
 * Defines the payment forms a COD collection can take. There is one combined enum holding the
 * Express, Ground and LTL choices, one enum for each of those three whose members carry
 * FSMSEnumValue codes, and an LTL fee-payor choice. Each enum is numbered on its own, so a value
 * has meaning only within its own type: casting CODCollectionTypeGround.AnyPaymentType (1) to
 * CODCollectionType gives ExpressCashiersCheck.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum CODCollectionType
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        None = 0,
        /// <summary>
        /// In this combined enum only ExpressCompanyCheck has a code, "N", the same code as
        /// CODCollectionTypeExpress.CompanyCheck. The label letters are display text only, and
        /// GroundCurrency and LTLCompanyCheck both show "C".
        /// </summary>
        [DropDownDisplay("Y - Secured Check" ), Description("Cashier's Check")]
        ExpressCashiersCheck = 1,
        [FSMSEnumValue("N"), DropDownDisplay("N - Unsecured Check" ), Description("Company Check")]
        ExpressCompanyCheck = 2,
        [DropDownDisplay("A - Any Payment Type" ), Description("Any Payment Type")]
        GroundAnyPaymentType = 3,
        [DropDownDisplay("G - Guaranteed Funds" ), Description("Guaranteed Funds")]
        GroundGuaranteedFunds = 4,
        [DropDownDisplay("C - Currency" ), Description("Currency")]
        GroundCurrency = 5,
        [DropDownDisplay("F - Certified Funds"), Description("Certified Funds")]
        LTLCertifiedFunds = 6,
        [DropDownDisplay("C - Company Check" ), Description("Company Check")]
        LTLCompanyCheck = 7,
        [DropDownDisplay("P - Personal Check" ), Description("Personal Check")]
        LTLPersonalCheck = 8,
    }

    public enum CODCollectionTypeExpress
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        None = 0,
        [FSMSEnumValue("Y"), DropDownDisplay("Y - Cashier's Check" ), Description("Cashier's Check")]
        CashiersCheck = 1,
        [FSMSEnumValue("N"), DropDownDisplay("N - Company Check" ), Description("Company Check")]
        CompanyCheck = 2,
    }

    public enum CODCollectionTypeGround
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        None = 0,
        /// <summary>
        /// Ground codes equal the member values, so AnyPaymentType is 1 with code "1", even though
        /// its label letter is "A".
        /// </summary>
        [FSMSEnumValue("1"), DropDownDisplay("A - Any Payment Type" ), Description("Any Payment Type")]
        AnyPaymentType = 1,
        [FSMSEnumValue("2"), DropDownDisplay("G - Guaranteed Funds" ), Description("Guaranteed Funds")]
        GuaranteedFunds = 2,
        [FSMSEnumValue("3"), DropDownDisplay("C - Currency" ), Description("Currency")]
        Currency = 3,
    }

    public enum CODCollectionTypeLTL
    {
        [DropDownDisplay("Select")]
        [Description("None")]
        None = 0,
        /// <summary>
        /// LTL codes are "2", "4" and "5", not the values 1 to 3. LTLCompanyCheck is 2 but its code
        /// is "4", so convert through the attribute rather than the integer.
        /// </summary>
        [FSMSEnumValue("2"), DropDownDisplay("F - Certified Funds"), Description("Certified Funds")]
        LTLCertifiedFunds = 1,
        [FSMSEnumValue("4"), DropDownDisplay("C - Company Check" ), Description("Company Check")]
        LTLCompanyCheck = 2,
        [FSMSEnumValue("5"), DropDownDisplay("P - Personal Check" ), Description("Personal Check")]
        LTLPersonalCheck = 3,
    }

    public enum CODFeePayorLTL
    {
        [DropDownDisplay("Select")]
        [Description("Select")]
        NONE = 0,
        /// <summary>
        /// Codes "1" and "2" equal the values. NONE (0) has no code, and its Description is
        /// "Select" rather than "None".
        /// </summary>
        [FSMSEnumValue("1")]
        [DropDownDisplay("1 - Prepaid")]
        [Description("Prepaid")]
        Prepaid = 1,
        [FSMSEnumValue("2")]
        [DropDownDisplay("2 - Collect")]
        [Description("Collect")]
        Collect = 2
    }
}
