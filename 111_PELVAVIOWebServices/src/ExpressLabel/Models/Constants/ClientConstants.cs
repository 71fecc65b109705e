/*
 * Gathers strings for the label client: the endpoint, form content type, Basic scheme and a
 * user:password format, plus pieces for splitting and reformatting error text into one line.
 */
namespace PELVAVIO.WebServices.ExpressLabel.Models.Constants
{
    public static class ClientConstants
    {
        // LIVE
        public const string EXPRESS_LABEL_URL_PRODUCTION = "https://express.pelvavio.com/expresslabel/documentation/getlabel";

        //Http Content Headers
        public const string EXPRESS_LABEL_HTTP_CONTENTTYPE_URLENCODED = "application/x-www-form-urlencoded";
        public const string EXPRESS_LABEL_AUTHORIZATIONTYPE_BASIC = "Basic";

        public const string GET_ROUTING_LABEL = "GET EL ROUTING LABEL";

        // CONSTANTS USED BY SEVERAL CLIENT LAYER EXCEPTIONS
        public const string USER_PASSWORD_STRING_FORMAT = "{0}:{1}";


        //Consignment Note specific error messages
        public const string XMLERROR_STARTING_VERBIAGE = "Error";
        public const string XMLERROR_BROKEN_RULE_KEY = "CON1";

        public const string XMLERROR_ELEMENT_SPLIT_DELIMITER = ":";
        /// <summary>
        /// Taken as a pair, these turn each newline into a space, so "bad\nvalue" becomes "bad
        /// value".
        /// </summary>
        public const string XMLERROR_ELEMENT_REPLACE = "\n";
        public const string XMLERROR_ELEMENT_REPLACE_WITH = " ";
        /// <summary>
        /// The spaces around the semicolon are part of the value, giving "a ; b" when two messages
        /// are joined.
        /// </summary>
        public const string XMLERROR_MESSAGE_DELIMITER = " ; ";
        public const string VALIDATE_PIECELINE_PREFIX = "PieceLine ";
    }
}
