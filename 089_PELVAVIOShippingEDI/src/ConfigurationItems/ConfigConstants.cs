/*
 * Defines five settings, each as three strings: a display name, a storage key and a localized-name
 * key. The keys are plain strings, so a setting stored under one of them is found only by that
 * exact text.
 */
namespace PELVAVIO.Shipping.EDI.ConfigurationItems
{
    public static class ConfigConstants
    {

        #region PELVAVIO_ASN

        //SenderEnabled
        public const string PELVAVIO_ASN_SENDER_ENABLED_NAME = "Sender Enabled";
        /// <summary>
        /// All five KEY strings share the same prefix; changing a KEY string changes the text that
        /// gets looked up.
        /// </summary>
        public const string PELVAVIO_ASN_SENDER_ENABLED_KEY = "PELVAVIO_20200526_SenderEnabled";
        public const string PELVAVIO_ASN_SENDER_ENABLED_LOCALIZEDNAMEKEY = "PELVAVIO_ASN_Sender_Enabled";

        //ReceiverEnabled
        public const string PELVAVIO_ASN_RECEIVER_ENABLED_NAME = "Reciever Enabled";
        public const string PELVAVIO_ASN_RECEIVER_ENABLED_KEY = "PELVAVIO_20200526_ReceiverEnabled";
        public const string PELVAVIO_ASN_RECEIVER_ENABLED_LOCALIZEDNAMEKEY = "PELVAVIO_ASN_Reciever_Enabled";

        //ConsKey
        public const string PELVAVIO_ASN_CONS_KEY_NAME = "Cons Key";
        public const string PELVAVIO_ASN_CONS_KEY_KEY = "PELVAVIO_20200526_ConsKey";
        /// <summary>
        /// Unlike the other settings, this localized-name key does not echo its setting's name, so
        /// the three strings of a setting are not derived from each other.
        /// </summary>
        public const string PELVAVIO_ASN_CONS_KEY_LOCALIZEDNAMEKEY = "PELVAVIO_ASN_Email_Link";

        //DefaultLanguage
        public const string PELVAVIO_ASN_DEFAULT_LANGUAGE_NAME = "Default Language";
        /// <summary>
        /// The DefaultLanguage and DefaultLocale keys insert _ASN_ after the prefix, unlike the
        /// other three keys.
        /// </summary>
        public const string PELVAVIO_ASN_DEFAULT_LANGUAGE_KEY = "PELVAVIO_20200526_ASN_DefaultLanguage";
        public const string PELVAVIO_ASN_DEFAULT_LANGUAGE_LOCALIZEDNAMEKEY = "PELVAVIO_ASN_Default_Origin_Language";

        //Default Locale
        public const string PELVAVIO_ASN_DEFAULT_LOCALE_NAME = "Default Locale";
        public const string PELVAVIO_ASN_DEFAULT_LOCALE_KEY = "PELVAVIO_20200526_ASN_DefaultLocale";
        public const string PELVAVIO_ASN_DEFAULT_LOCALE_LOCALIZEDNAMEKEY = "PELVAVIO_ASN_Default_Locale";

        #endregion
    }
}
