/*
 * Holds fifteen const strings, each a screen name, under upper-case field names whose wording
 * differs from the mixed-case values, so look a value up rather than deriving it from its field
 * name. As consts, the strings are compiled into callers, which must be rebuilt to see a change.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public static class ScreenName
    {
        public const string RATE_ALL_SHIPMENT_CHARGES = "RateAllServicesScreen";

        public const string RATE_SHIPMENT_CHARGES_SCREEN = "SingleServiceShipmentChargesScreen";

        public const string RATE_SMARTPOSTDETAIL_SCREEN = "SmartPostDetailScreen";

        public const string RATE_SMARTPOSTRATE_LIMITS_SCREEN = "SmartPostRateLimitsScreen";

        /// <summary>
        /// The value is simply HandlingCharge, with none of the Rate or Screen wording in the field
        /// name.
        /// </summary>
        public const string RATE_HANDLINGCHARGE_SCREEN = "HandlingCharge";

        public const string RATE_DISCLAIMER_SCREEN = "RateDisclaimer";

        public const string RATE_PROMPT_REFERENCE_SCREEN = "RatePromptReference";

        public const string RATE_BROKER_SCREEN = "RateBroker";

        public const string SPOT_QUOTE_RESPONSE_CHARGES = "SpotQuoteResponseScreen";

        public const string SPOT_QUOTE_EULA_ACCEPTANCE = "EulaAcceptance";

        public const string RATE_INTERNATIONAL_COMMODITIES = "RateInternationalCommodities";

        public const string RATE_PRIORITY_ALERT = "RatePriorityAlert";

        public const string RATE_SINGLE_BATCH_TOTALS = "RateSingleBatchTotals";

        public const string RATE_HARMONIZED_LOOKUP = "RateHarmonizedLookup";

        public const string RATE_LTL_CAPACITY = "RateLTLCapacityLoad";
    }
}
