/*
 * Names every string the town lookup client needs. ClientConstants holds transport values: the
 * endpoint, the form content type, the Basic scheme, a credential format and log labels.
 * RequestConstants holds the element names for the outgoing search XML. ResponseConstants holds
 * the element names for reading either a results document or an error document. All values are
 * compile-time constants, so nothing here holds state or needs calls in any order.
 */
namespace PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Constants
{
    public static class ClientConstants
    {
        // LIVE
        public const string EXPRESS_CONNECT_TOWN_LOOKUP_URL_PRODUCTION = "https://express.pelvavio.com/expressconnect/pricing/gettownpost";

        //Http Content Headers
        public const string EXPRESS_CONNECT_TOWN_LOOKUP_HTTP_CONTENTTYPE_URLENCODED = "application/x-www-form-urlencoded";
        public const string EXPRESS_CONNECT_TOWN_LOOKUP_AUTHORIZATIONTYPE_BASIC = "Basic";
        /// <summary>
        /// Composite format with two slots joined by a colon; string.Format with "u" and "p" yields
        /// "u:p", the user:password form that HTTP Basic authentication Base64-encodes.
        /// </summary>
        public const string USER_PASSWORD_STRING_FORMAT = "{0}:{1}";

        public const string GET_TOWN_LOOKUP_RESULTS = "TOWN LOOKUP";
        public const string GET_TOWN_LOOKUP_ERROR = "Error";
    }

    public static class RequestConstants
    {
        
        // Town search element stuff
        public const string TOWNSEARCH_COUNTRY_XELEMENT = "country";
        /// <summary>
        /// The C# name says CITY but the XML name is "town", so code searching for "city" in the
        /// document would find nothing.
        /// </summary>
        public const string TOWNSEARCH_CITY_XELEMENT = "town";
        public const string TOWNSEARCH_POSTALCODE_XELEMENT = "postcode";
        public const string TOWNSEARCHREQUEST_XMLROOT = "townSearchRequest";
        public const string TOWNSEARCHREQUEST_APPID_XELEMENT = "appID";
        public const string TOWNSEARCHREQUEST_APPVERSION_XELEMENT = "appVersion";
        public const string TOWNSEARCHREQUEST_TOWNSEARCH_XELEMENT = "townsearch";

    }

    public static class ResponseConstants
    {
        // error response elements
        public const string ERRORRESPONSE_XMLROOT = "document";
        /// <summary>
        /// XML element names are case-sensitive, so these camel-case spellings such as
        /// "runtimeError" and "errorLinepos" must match the incoming text exactly.
        /// </summary>
        public const string ERRORRESPONSE_ERRORS_XELEMENT = "errors";
        public const string ERRORS_RUNTIMEERROR_XELEMENT = "runtimeError";
        public const string ERRORS_PARSEERROR_XELEMENT = "parseError";
        public const string PARSEERROR_ERRORLINE_XELEMENT = "errorLine";
        public const string PARSEERROR_ERRORLINEPOSITION_XELEMENT = "errorLinepos";
        public const string RUNTIMEERROR_ERRORREASON_XELEMENT = "errorReason";
        public const string RUNTIMEERROR_ERRORSRCTEXT_XELEMENT = "errorSrcText";


        // town search results stuff
        public const string SEARCHRESULTITEM_SEARCHITEM_XELEMENT = "searchItem";
        /// <summary>
        /// The start and end names differ only in their middle word, so swapping these two
        /// constants would flip a postcode range without raising any error.
        /// </summary>
        public const string SEARCHRESULTITEM_POSTALCODERANGEEND_XELEMENT = "searchPCEndRange";
        public const string SEARCHRESULTITEM_POSTALCODERANGESTART_XELEMENT = "searchPCStartRange";
        public const string SEARCHRESULTITEM_CITY_XELEMENT = "searchTown";
        public const string TOWNSEARCHRESULTS_XMLROOT = "searchResults";
        public const string TOWNSEARCHRESULTS_SEARCHRESULT_XELEMENT = "searchResult";

    }
}
