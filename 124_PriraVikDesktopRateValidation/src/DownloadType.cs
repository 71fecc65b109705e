/*
 * Download kinds, each with a Description label for display. The numeric values are set explicitly
 * and have gaps (0, 4, 12, 15 and so on), so each member keeps its number whatever the declaration
 * order. The type is marked Serializable.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.RateValidation
{
    [Serializable]
    public enum DownloadType
    {
        [Description("Express Domestic Rates")]
        RatesExpressDomestic = 0,
        [Description("Express International Rates")]
        RatesExpressInt = 4,
        [Description("Express Domestic List Rates")]
        RatesExpressDomesticList = 12,
        [Description("Ground Rates")]
        RatesGroundEarnedDiscounts = 15,
        [Description("Express Earned Discounts Rates")]
        RatesExpressBonusEarnedDiscounts = 16,
        [Description("Express International List Rates")]
        RatesExpressIntList = 17,
        [Description("Ground List Rates")]
        RatesGroundList = 20,
        [Description("SmartPost Rates")]
        RatesSmartPost = 21,
        [Description("SmartPost List Rates")]
        RatesSmartPostListRates = 24,
        [Description("SmartPost Earned Discounts")]
        RatesSmartPostEarnedDiscounts = 25,
        /// <summary>
        /// NONE carries the "All Rates" label, and its value of 99 sits above every other member's
        /// value.
        /// </summary>
        [Description("All Rates")]
        NONE = 99
    }
}
