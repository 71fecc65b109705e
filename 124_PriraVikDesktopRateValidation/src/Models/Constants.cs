/*
 * Holds the module's fixed text as public string constants: user-facing messages for services
 * quoted by phone, short numeric codes kept as strings, labels and prefixes that other text is
 * appended to, and the names of a freight quote agreement file and a quick-sheet document. Nothing
 * here is computed. Every value is a compile-time constant, so changing one means rebuilding every
 * assembly that references it.
 */
namespace PriraVik.Desktop.RateValidation.Models
{
    public class Constants
    {
        public const string ColumnDivder = "⇒";
        /// <summary>
        /// The embedded \n splits the message over two lines wherever the display honors line
        /// breaks.
        /// </summary>
        public const string PriraVikSameDayMessage = "Call 1.800.555.0101 for availability\n and rates.";
        public const string PriraVikSameDayFreightMessage = "Call 1.800.555.0102 for availability\n and rates.";
        public const string PriraVikCustomCriticalMessage = "Time-critical and speciality frieght solutions.\n Call 1.800.555.0103 for availability and rates.";
        public const string PriraVikIntlNextFlightMessage = "Call 1.800.555.0104 for availability and rates.";
        /// <summary>
        /// Codes are held as digit strings, so a match needs exactly these characters, with no
        /// padding or added leading zeros.
        /// </summary>
        public const string OriginStateProvinceCode = "819";
        public const string DestinationStateProvinceCode = "820";
        public const string IneligibleForMoneyBackGuarantee = "886";
        public const string FHDSaturdayNotAvailableCode = "765";
        public const string FHDPremiumNotAvailableCode = "767";

        public const string SuccessfullyProcessed = "0";
        public const string RatesNotReturnedMessage = "Rates were not returned for the shipment.  Please verify that the shipment submitted is a valid shipment containing all the information needed to rate.";
        public const string RateSuccessfullyProcessedMessage = "Request was successfully processed";

        /// <summary>
        /// The leading spaces and the trailing space are part of the value, so a quote number
        /// appended directly after it lands one space after the colon.
        /// </summary>
        public const string LTLQuoteNumber = "    Quote #: ";
        public const string InvalidPackageTypeCode = "701";
        public const string OneRateErrorPrefix = "One Rate Error: ";
        public const string AddressBookName = "Address";
        public const string IntegrationName = "Integration ID";
        public const string NegativeTotalChargeMessage = "The charges are lower because a negative handling charge was entered";
        public const string LORLEBEXEulaFileName = "FreightSpotQuoteEULA.xps";
        public const string LORLEBEXQuickSheetURL = "http://images.carrier.example/us/freight/rulestariff/Optional_and_Additional_Services_Quicksheet.pdf";
        public const string FreightBoxMessage =
            "In order to receive a Freight Box Quote, a Freight Box enabled account must be selected. Contact your Account Executive or visit www.carrier.example/freightbox for more information.";
        public const string CODAmountVerbiageLTLFreight = "C.O.D.Amount  $";
        public const string LinkSenderAccountNotMapped = "The Sender Account number could not be mapped. Please verify mapped account number.";
        public const string LinkSenderFieldsNotMapped = "Unable to map Sender fields. Sender Account number overrides mapping.";

        public const string GenericWebServiceHarmonizedCodeError = "The harmonized code for the commodity at array index";
        /// <summary>
        /// Together with the next constant it brackets a commodity name: "The commodity [" +
        /// "Widget" + "] in your list..." yields one complete sentence.
        /// </summary>
        public const string UserFriendlyHarmonizedCodeError1of2 = "The commodity [";
        public const string UserFriendlyHarmonizedCodeError2of2 = "] in your list may have an invalid harmonized code.  Duties and Taxes can not be returned until this is corrected.";
    }
}
