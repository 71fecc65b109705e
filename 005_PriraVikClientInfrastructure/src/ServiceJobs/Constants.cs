/*
 * Shared string keys and markers for service jobs, their settings and their logging.
 */
namespace PriraVik.Client.Infrastructure.ServiceJobs
{
    public static class CONSTANTS
    {
        public const string KEY_JOB_ID = "JOB_ID";
        public const string KEY_MESSAGE = "MESSAGE";
        public const string KEY_START_TIME = "START_TIME";
        public const string KEY_STOP_TIME = "STOP_TIME";
        public const string KEY_ERROR = "ERROR";
        public const string KEY_RESULTS = "RESULTS";
        /// <summary>
        /// utf-16 matches XML serialized into a .NET string, since StringWriter reports UTF-16
        /// encoding.
        /// </summary>
        public const string XML_DOC_START = "<?xml version=\"1.0\" encoding=\"utf-16\"?>";

        /// <summary>
        /// LOG_NAME below carries this same value, so the log and the setting sub-type share one
        /// name.
        /// </summary>
        public const string SETTING_SUB_TYPE = "TOOLBOX_SERVICE";
        public const string KEY_JOB_SETTINGS = "TOOLBOX_JOB_SETTINGS";
        public const string KEY_SENDER = "TOOLBOX_DESIRED_SENDER";
        public const string KEY_INTEGRATION = "TOOLBOX_DESIRED_LINK_PROFILE";

        public const string KEY_JOB_DATABASE_ID = "TOOLBOX_JOB_DATABASE_ID";

        public const string NO_INTEGRATION = "[No Integration]";

        public const string LOG_NAME = "TOOLBOX_SERVICE";
    }
}
