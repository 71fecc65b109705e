/*
 * Tax and fee kinds with display names, numbered from 1, so the default value 0 has no member.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum TaxType
    {
        [Description("Clearance Entry Fee")]
        CEF = 1,
        [Description("Other")]
        Other = 2,
        [Description("Quebec Sales Tax")]
        QuebecSalesTax = 3,
        [Description("Harmonized Sales Tax")]
        HarmonizedSalesTax = 4,
        [Description("Goods and Services Sales Tax")]
        GoodsAndServicesSalesTax = 5,
        [Description("Mexican IVA Tax")]
        MexicoIVATax = 6
    }
}
