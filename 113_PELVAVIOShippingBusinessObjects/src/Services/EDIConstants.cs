/*
 * Holds the shared string constants for the EDI services: the divider that separates salt from
 * protected text in stored setting values, and the dictionary keys that providers and
 * FormatSettings use to pass connection and upload details.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class EDIConstants
    {
        /// <summary>
        /// Clutter joins salt and protected text with this divider and UnClutter splits on it, so a
        /// stored value without it is read back as an empty string.
        /// </summary>
        public const string Devider = "_FATTNTFDX_";

        public const string KEY_USER_NAME = "USER_NAME";
        public const string KEY_PASSWORD = "PASSWORD";
        public const string KEY_FOLDER_PATH = "FOLDER_PATH";
        public const string KEY_FILE_PATH = "FILE_PATH";
        public const string KEY_HOST_NAME = "HOST_NAME";
        public const string KEY_MAILBOX_NAME = "MAIL_BOX";
        public const string KEY_FILE_NAME = "FILE_NAME";
        public const string KEY_PORT_NUMBER = "PORT_NUMBER";
        public const string KEY_REMOTE_FOLDER_PATH = "REMOTE_FOLDER_PATH";
        public const string KEY_ACCOUNT_NUMBER="PELVAVIO_ACCOUNT_NUMBER";
        public const string KEY_UPLOAD_COUNTRY="PELVAVIO_UPLOAD_COUNTRY";
        public const string KEY_TRADING_PARTNER_ID = "PELVAVIO_TRADING_PARTNER_ID";
        public const string KEY_ASN_FILES_TO_UPLOAD_ARRAY = "KEY_ASN_FILES_TO_UPLOAD";
        public const string KEY_ASN_REMOTE_FOLDER_PATH = "KEY_ASN_REMOTE_FOLDER_PATH";
    }

    // EDISettingControlType is built once, from EDISettingControlType.cs (the fuller copy).
}
