/*
 * Lists the duty and tax kinds, numbered 1 to 17, each with a display label that the Description
 * attribute supplies.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// duty taxes types
    /// </summary>
    public enum DutiesTaxesType
    {
        /// <summary>
        /// Every description here ends with a trailing space, so any code that shows, compares or
        /// joins these labels gets that space as well.
        /// </summary>
        [Description("Additional Taxes ")] AdditionalTaxes = 1,
        [Description("Consular Invoice Fee ")] ConsularInvoiceFee = 2,
        [Description("Customs Surcharges ")] CustomsSurcharges = 3,
        /// <summary>
        /// Duty is shown as MFN [Duty], not its own name, so searching by display text must use
        /// that label.
        /// </summary>
        [Description("MFN [Duty] ")] Duty = 4,
        [Description("Excise Tax ")] ExciseTax = 5,
        [Description("Foreign Exchange Tax ")] ForeignExchangeTax = 6,
        [Description("General Sales Tax ")] GeneralSalesTax = 7,
        [Description("Import License Fee ")] ImportLicenseFee = 8,
        [Description("Internal Additional Taxes ")] InternalAdditionalTaxes = 9,
        [Description("Internal Sensitive Products Tax ")] InternalSensitiveProductsTax = 10,
        [Description("Other ")] Other = 11,
        [Description("SensitiveProducts Tax ")] SensitiveProductsTax = 12,
        [Description("Stamps Tax ")] StampsTax = 13,
        [Description("Statistical Tax ")] StatisticalTax = 14,
        [Description("Transport Facilities Tax ")] TransportFacilitiesTax = 15,
        [Description("GST [Goods and Services Tax] ")] GoodsAndServicesTax = 16,
        [Description("NL - HST [Harmonized Sales Tax] ")] HarmonizedSalesTax = 17
    }
}
