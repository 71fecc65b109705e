/*
 * Shared constants for the web services layer: search-and-replace pairs for serialized XML text,
 * CDATA wrappers, placeholder tokens, and the pricing endpoint with its form, authorization and
 * log values.
 */
namespace PELVAVIO.WebServices.Models
{
    public static class Constants
    {
        /// <summary>
        /// Each pair is search text then replacement text; for example encoding="utf-16" becomes
        /// encoding="utf-8".
        /// </summary>
        public const string SERIALIZE_UTF_REPLACE = "utf-16";
        public const string SERIALIZE_UTF_REPLACE_WITH = "utf-8";
        /// <summary>
        /// Replacing these turns escaped markup back into tags, so "&amp;lt;a&amp;gt;" becomes
        /// "&lt;a&gt;".
        /// </summary>
        public const string SERIALIZE_GREATER_THAN_REPLACE = "&gt;";
        public const string SERIALIZE_GREATER_THAN_REPLACE_WITH = ">";
        public const string SERIALIZE_LESS_THAN_REPLACE = "&lt;";
        public const string SERIALIZE_LESS_THAN_REPLACE_WITH = "<";

        //Transaction Time Constants
        public const string TRANSACTION_TIME_LOGGER_ENGINE = "PELVAVIO";
        public const string TRANSACTION_LOGGING_HANDLER_TRANSACTION_PROVIDER = "WSDL";

        //For OwnerAndRequestDocument stuff
        public const string CDATA_PREFIX = "<![CDATA[";
        public const string CDATA_SUFFIX = "]]>";

        //Constants for validateFault
        public const string VALIDATE_PLACEHOLDER1 = "{PLACEHOLDER1}";
        public const string VALIDATE_PLACEHOLDER2 = "{PLACEHOLDER2}";

        // LIVE EXPRESSCONNECT HTTP POST(TEST EXISTING SPEC) URL VALUES
        public const string EXPRESSCONNECT_PRICING_URL = "https://express.pelvavio.com/expressconnect/pricing/getprice"; //live

        //Transaction Time Log constants
        public const string GET_RATES = "GET RATES";

        public const string USER_PASSWORD_STRING_FORMAT = "{0}:{1}";

        //Http Content headers
        public const string PRICING_HTTP_CONTENTTYPE_URLENCODED = "application/x-www-form-urlencoded";
        public const string PRICING_AUTHORIZATIONTYPE_BASIC = "Basic";

        public const string XML_IN = "xml_in";
        /// <summary>
        /// The value is lower case, so an ordinal StartsWith check would not match a response
        /// starting with "&lt;HTML".
        /// </summary>
        public const string PRICING_HTML_ERROR_STARTSWITH = "<html";
    }
}
