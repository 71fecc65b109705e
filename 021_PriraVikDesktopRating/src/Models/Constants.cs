/*
 * Collects compile-time string constants for the rating models: user-facing messages, short codes
 * kept as text, a file name, link text, and prefixes meant to have text appended. Because they are
 * const, each value is copied into the calling code when that code is built, so code that uses a
 * changed value must be rebuilt to pick up the change. Several messages contain "\n", which splits
 * the text onto a second line wherever it is shown.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public class Constants
    {
        /// <summary>
        /// The "+" joins happen at build time, producing a single constant string.
        /// </summary>
        public const string PriraVikSameDayMessage = "Call 1.800.555.0101 for availability" + "\n and rates.";
        public const string PriraVikSameDayFreightMessage = "Call 1.800.555.0102 for availability" + "\n and rates.";
        public const string PriraVikCustomCriticalMessage = "Time-critical and speciality frieght solutions." + "\n Call 1.800.555.0103 for availability and rates.";
        public const string PriraVikIntlNextFlightMessage = "Call 1.800.555.0104 for availability and rates.";

        /// <summary>
        /// These codes are strings, so any comparison against them is a text comparison. "819" will
        /// not equal a number or a padded value such as " 819".
        /// </summary>
        public const string OriginStateProvinceCode = "819";
        public const string DestinationStateProvinceCode = "820";
        public const string IneligibleForMoneyBackGuarantee = "886";

        public const string FHDSaturdayNotAvailableCode = "765";
        public const string FHDPremiumNotAvailableCode = "767";

        /// <summary>
        /// Kept as the text "0" for the same reason as the codes above.
        /// </summary>
        public const string SuccessfullyProcessed = "0";
        public const string RatesNotReturnedMessage = "Rates were not returned for the shipment." +
           "  Please verify that the shipment submitted is a valid shipment containing all the information needed to rate.";

        /// <summary>
        /// Repeats the RatesNotReturnedMessage wording literally rather than referring to that
        /// constant, so editing one message leaves the other unchanged.
        /// </summary>
        public const string LTLFreightCapcityMessage = "Rates were not returned for the shipment." +
           "  Please verify that the shipment submitted is a valid shipment containing all the information needed to rate." +
            "\n" + "\n" + "Refer to PriraVik Freight 100-T Rules Tariff; Item 390 - Rule 2: Capacity Load. If you have questions, " +
            "please contact our Truckload Management Services Team at 1.800.555.0105.";

        public const string LTLFreightCapcityWarningMsg = "This shipment could be subject to Capacity Load charges, "+
            "increasing the cost of your shipment, and therefore cannot be rated at this time.";

        public const string LORLEBEX100RulesTariffURL = "https://www.carrier.example/content/dam/priravik/us-united-states/services/LORLEBEX_100_Series_Rules_Tariff.pdf";

        public const string LTLFreightCapcityContactMsg = "If you have questions, please contact our Truckload Management Services Team at 1.800.555.0105.";
            

        public const string LTLFreightCapcityConfirmationMsg = "This LTL freight shipment doesn’t exceed 15 linear feet and complies with the "+
            "Capacity Load Rule as stated in the PriraVik Freight 100-T Rules Tariff.";

        public const string RateSuccessfullyProcessedMessage = "Request was successfully processed";

        /// <summary>
        /// Begins with four spaces, so the label is indented from whatever precedes it, and ends
        /// with a space ready for the number.
        /// </summary>
        public const string LTLQuoteNumber = "    " + "Quote #: ";

        public const string InvalidPackageTypeCode = "701";
        /// <summary>
        /// Ends with a colon and a space, so appended error text reads as one line.
        /// </summary>
        public const string OneRateErrorPrefix = "One Rate Error: ";

        public const string AddressBookName = "Address";
        public const string IntegrationName = "Integration ID";

        // Displays tooltip when total charge is Negative. 
        public const string NegativeTotalChargeMessage = "The charges are lower because a negative handling charge was entered";

        // Freight 
        public const string LORLEBEXEulaFileName = "FreightSpotQuoteEULA.xps";
        public const string LORLEBEXQuickSheetURL = "http://images.carrier.example/us/freight/rulestariff/Optional_and_Additional_Services_Quicksheet.pdf";
        public const string FreightBoxMessage = "In order to receive a Freight Box Quote, a Freight Box enabled account must be selected. Contact your Account Executive or visit www.carrier.example/freightbox for more information.";
        public const string CODAmountVerbiageLTLFreight = "C.O.D.Amount  $";
        public const string LinkSenderAccountNotMapped = "The Sender Account number could not be mapped. Please verify mapped account number.";
        public const string LinkSenderFieldsNotMapped = "Unable to map Sender fields. Sender Account number overrides mapping.";
        /// <summary>
        /// Ends with no trailing space or index, so any text appended to it must supply its own
        /// spacing.
        /// </summary>
        public const string GenericWebServiceHarmonizedCodeError = "The harmonized code for the commodity at array index";
        /// <summary>
        /// The two parts end and begin with the brackets. Text placed between them is therefore
        /// enclosed, and the second part finishes the sentence.
        /// </summary>
        public const string UserFriendlyHarmonizedCodeError1of2 = "The commodity [";
        public const string UserFriendlyHarmonizedCodeError2of2 = "] in your list may have an invalid harmonized code.  Duties and Taxes can not be returned until this is corrected.";
    }
}
