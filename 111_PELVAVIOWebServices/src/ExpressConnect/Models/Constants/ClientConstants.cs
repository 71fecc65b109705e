/*
 * Holds fixed strings for the shipping client: the endpoint and form field name for posting XML,
 * result and document tokens, error element names, and names for timing log entries. As const
 * strings they are copied into any assembly that uses them, so a changed value takes effect there
 * only after it is rebuilt.
 */
namespace PELVAVIO.WebServices.ExpressConnect.Models.Constants
{
    public static class ClientConstants
    {
        public const string EXPRESS_CONNECT_URL_PRODUCTION = "https://express.pelvavio.com/expressconnect/shipping/ship";
        public const string XML_IN = "xml_in";

        //key value results
        public const string COMPLETE = "COMPLETE";
        /// <summary>
        /// These five values end in a colon and COMPLETE does not, so any text written after one of
        /// them is set off by that colon.
        /// </summary>
        public const string GET_RESULT = "GET_RESULT:";
        public const string GET_LABEL = "GET_LABEL:";
        public const string GET_CONNOTE = "GET_CONNOTE:";
        public const string GET_INVOICE = "GET_INVOICE:";
        public const string GET_MANIFEST = "GET_MANIFEST:";

        //XMLErrorMessage sub elements
        public const string RUNTIME_ERROR = "runtime_error";
        /// <summary>
        /// These are lower case with underscores, while the town lookup constants spell errors in
        /// camel case, so the two sets cannot stand in for each other.
        /// </summary>
        public const string PARSE_ERROR = "parse_error";

        //Transaction Time Log Constants
        public const string START_CONSIGNMENT_TRANSACION_NAME = "START CONSIGNMENT";
        public const string COMPLETE_CONSIGNMENT_TRANSACION_NAME = "COMPLETE CONSIGNMENT";
        public const string GET_LABEL_TRANSACION_NAME = "GET LABEL";
        public const string GET_CONNOTE_TRANSACION_NAME = "GET CONNOTE";
        public const string GET_INVOICE_TRANSACION_NAME = "GET INVOICE";
        public const string GET_MANIFEST_TRANSACION_NAME = "GET MANIFEST";
        public const string ACCESSID = "AccessID:";
        /// <summary>
        /// A single colon, the same character that ends ACCESSID and the GET_ tokens above.
        /// </summary>
        public const string START_CONSIGNMENT_COMPLETE_SPLIT_DELIMITER = ":";
    }
}
