namespace PELVAVIO.Tracking.WebServices.Models
{
    /// <summary>
    /// Name of this module
    /// </summary>
    public static class ModuleName
    {
        /// <summary>
        /// Used as the module name, the log source and the transaction name for timing events.
        /// </summary>
        public const string Name = "PELVAVIO Tracking";
    }

    /// <summary>
    ///  Constant values used in Pelvavio Tracks class
    /// </summary>
    public static class Constants
    {
        #region Public Fields

        /// <summary>
        /// Tracking current url
        /// </summary>
        public const string EXPRESS_CONNECT_URL_PRD = @"https://tracking.carrier.example/connect/track.do";

        /// <summary>
        /// parameter name for xml_in
        /// </summary>
        public const string XML_IN = "xml_in";

        /// <summary>
        /// http content type tracking
        /// </summary>
        public const string TRACKING_HTTP_CONTENTTYPE_URLENCODED = @"application/x-www-form-urlencoded";

        /// <summary>
        /// http authorization type
        /// </summary>
        public const string TRACKING_AUTHORIZATIONTYPE_BASIC = @"Basic";

        /// <summary>
        /// Format for username and password
        /// </summary>
        public const string USER_PASSWORD_STRING_FORMAT = @"{0}:{1}";

        /// <summary>
        /// Begin of each Error
        /// </summary>
        public const string XMLERROR_STARTING_VERBIAGE = "Error";

        /// <summary>
        /// UTF-16 to UTF-8
        /// </summary>
        public const string SERIALIZE_UTF_REPLACE = "utf-16";
        /// <summary>
        /// Replaces the declared encoding written by a StringWriter so it matches the UTF-8 body.
        /// </summary>
        public const string SERIALIZE_UTF_REPLACE_WITH = "utf-8";

        /// <summary>
        /// Expand > 
        /// </summary>
        public const string SERIALIZE_GREATER_THAN_REPLACE = "&gt;";
        /// <summary>
        /// Turns escaped markup back into literal characters after serialization.
        /// </summary>
        public const string SERIALIZE_GREATER_THAN_REPLACE_WITH = ">";

        /// <summary>
        /// Expand <
        /// </summary>
        public const string SERIALIZE_LESS_THAN_REPLACE = "&lt;";
        public const string SERIALIZE_LESS_THAN_REPLACE_WITH = "<";

        /// <summary>
        /// Engine name to show in transaction time logger
        /// </summary>
        public const string TRANSACTION_TIME_LOGGER_ENGINE = "PELVAVIO";

        /// <summary>
        /// transaction loggier provider handler
        /// </summary>
        public const string TRANSACTION_LOGGING_HANDLER_TRANSACTION_PROVIDER = @"WSDL";

        /// <summary>
        /// Used for raw responses
        /// </summary>
        public const string CDATA_PREFIX = @"<![CDATA[";
        /// <summary>
        /// CDATA markers kept with the other constants for wrapping raw responses.
        /// </summary>
        public const string CDATA_SUFFIX = "]]>";

        /// <summary>
        /// Placeholder tokens
        /// </summary>
        public const string VALIDATE_PLACEHOLDER1 = @"{PLACEHOLDER1}";
        /// <summary>
        /// Tokens meant to be replaced inside message text.
        /// </summary>
        public const string VALIDATE_PLACEHOLDER2 = @"{PLACEHOLDER2}";

        #endregion Public Fields

        #region Messages

        /// <summary>
        /// Messages that may be shown to the user or written to the log on errors.
        /// </summary>
        public const string BACKENDSYSTEMDOWN = "No response received from back-end system please try again later.";
        public const string TIMEOUTMESSAGE = "A timeout has occurred communicating with the back-end system. Please try again later.";

        #endregion Messages
    }
}
