/*
 * String constants for the integration wizard: value names such as EventID, Proceed and Object,
 * the Link logger name, and a generic event ID. All are const, so assemblies that use them embed
 * the values and must be rebuilt after a change.
 */
namespace PriraVik.Client.Infrastructure.IntegrationWizard
{
    public static class Constants
    {
        public const string EVENT_ID_FIELD = "EventID";

        public const string PROCEED_FLAG = "Proceed";

        public const string OBJECT_FIELD = "Object";

        public const string EVENT_AGGREGATOR_FIELD = "EventAggregator";

        public const string UNITY_CONTAIN_FIELD = "UnityContainer";

        public const string LOGGER_FIELD = "Logger";

        public const string SECURITY_REGISTRY_FIELD = "UserSecurityPermissions";

        public const string LOGGER_NAME = "Link";

        public const string PRINTERS_FIELD = "Printers";

        public const string SENDERS_FIELD = "Senders";

        public const string GENERIC_EVENT_ID = "GenericEvt_LinkAllEvents_20160813";

        /// <summary>
        /// UNITY_CONTAINER, EVENT_AGGREGATOR and LOGGER hold the same text as the matching FIELD
        /// constants above, so either name compares equal.
        /// </summary>
        public const string UNITY_CONTAINER = "UnityContainer";

        public const string EVENT_AGGREGATOR = "EventAggregator";

        public const string LOGGER = "Logger";
    }
}
