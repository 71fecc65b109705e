/*
 * Holds the string keys that name each collection of client settings, such as the one that stores
 * printer settings. They are compile-time constants, so readers and writers share one spelling.
 */
namespace PriraVik.Client.Infrastructure.Settings
{
    public class SettingCollectionNames
    {
        /// <summary>
        /// As const values, these strings are copied into calling assemblies at build time.
        /// Changing one means rebuilding those callers, and the exact text, spaces included, is the
        /// key.
        /// </summary>
        public const string AuthenticationSettings = "Authentication";
        public const string DatabaseSettings = "Database";
        public const string NetworkSetting = "Network";
        public const string PrinterSettings = "Printers";
        public const string IntegrationSettings = "Integration";
        public const string TransactionSettings = "TransactionBroker";
        public const string LangaugeSettings = "Language";
        public const string FSMSDefaultServers = "FSMS Default Servers";
        public const string ModuleCatalogSettingName = "Module Catalog Settings";
        public const string StartModuleSettings = "Start Modules";
        public const string PriraVikAutoLoginSettings = "PriraVik Auto Login Settings";
        public const string USER_PASSWORD = "Config User Password";
        public const string PRIRAVIK_FREIGHT_ACCOUNT_MIGRATION = "LORLEBEX Acct Migration";
    }
}
