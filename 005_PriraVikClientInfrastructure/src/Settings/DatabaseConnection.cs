using System.Data.Common;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;

namespace PriraVik.Client.Infrastructure.Settings
{
    /// <summary>
    /// Where the program's database is: the ADO.NET provider name and the parts of the
    /// connection (file for SQL Server Compact and SQLite; server, port, database, credentials
    /// and options for SQL Server). Kept in a local file beside the other settings, since the
    /// database settings provider needs it to reach the database.
    /// </summary>
    public class DatabaseConnection : BaseSettingClass
    {
        public const string SettingsName = "Database Connection";

        public const string Key_Provider = "2DA37FF6-6608-4CB0-86EB-9C69FAD16541";
        public const string Key_Password = "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA";
        public const string Key_UserName = "UserName-0EAE-4019-9472-E7B6A204C1FA";
        public const string Key_FilePath = "FilePath-0EAE-4019-9472-E7B6A204C1FA";
        public const string Key_DatabaseName = "DatabaseName-39-AEAA-D16617F2134C";
        public const string Key_DataSourceName = "DatabaseSourceName-9472-E7B6A204C1FA";
        public const string Key_Port = "Port-4CB0-86EB-9C69FAD16541";
        public const string Key_NetworkLibrary = "NetworkLibrary-D16617F2134C";
        public const string Key_AdditionalParameters = "ADL-4CB0-86EB-9C69FAD16541";
        public const string Key_InitialCatalog = "InitialCatalog-86EB-9C69FAD16";
        public const string Key_IntegratedSecurity = "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA";
        public const string Key_TrustedConnection = "TrustedConnection-D16617F2134C";
        public const string Key_MARS = "MARS-AEAA-D16617F2134C";
        public const string Key_LocalDB = "LocalDB-AEAA-D16617F2134C";

        public const string SqlCompactProvider = "System.Data.SqlServerCe.4.0";
        public const string SqlServerProvider = "System.Data.SqlClient";
        public const string SQLiteProvider = "System.Data.SQLite";

        public DatabaseConnection() : this(null, null)
        {
        }

        public DatabaseConnection(ISettingsProvider provider, IUnityContainer container)
        {
            SettingsProvider = provider;
            Container = container;
            Initialize();
        }

        public void Initialize()
        {
            ModuleName = SettingsName;
            PersistLocal = true;
            EncryptedCollection = true;
            Keys = new[] { Key_Provider, Key_Password, Key_UserName, Key_FilePath, Key_DatabaseName, Key_DataSourceName, Key_Port,
                Key_NetworkLibrary, Key_AdditionalParameters, Key_InitialCatalog, Key_IntegratedSecurity, Key_TrustedConnection, Key_MARS, Key_LocalDB };
            AddItem(Key_Provider, "Provider", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_Password, "Password", ModuleName, true, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_UserName, "User Name", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_FilePath, "Database File", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_DatabaseName, "Database Name", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_DataSourceName, "Server", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_Port, "Port", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_NetworkLibrary, "Network Library", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_AdditionalParameters, "Additional Parameters", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_InitialCatalog, "Initial Catalog", ModuleName, false, "", "", SettingsImplementationLevel.Global, typeof(string));
            AddItem(Key_IntegratedSecurity, "Integrated Security", ModuleName, false, "false", "", SettingsImplementationLevel.Global, typeof(bool));
            AddItem(Key_TrustedConnection, "Trusted Connection", ModuleName, false, "false", "", SettingsImplementationLevel.Global, typeof(bool));
            AddItem(Key_MARS, "Multiple Active Result Sets", ModuleName, false, "false", "", SettingsImplementationLevel.Global, typeof(bool));
            AddItem(Key_LocalDB, "LocalDB", ModuleName, false, "false", "", SettingsImplementationLevel.Global, typeof(bool));
        }

        /// <summary>
        /// The ADO.NET provider invariant name; SQL Server Compact when none is saved.
        /// </summary>
        public string Provider
        {
            get
            {
                string p = GetSettingItem(Key_Provider).Value;
                return string.IsNullOrEmpty(p) ? SqlCompactProvider : p;
            }
        }

        /// <summary>
        /// The connection string for the provider, built from the saved parts.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                var b = new DbConnectionStringBuilder();
                string password = GetSettingItem(Key_Password).Value;
                if (Provider == SqlCompactProvider || Provider == SQLiteProvider)
                {
                    b["Data Source"] = GetSettingItem(Key_FilePath).Value;
                    if (!string.IsNullOrEmpty(password)) b["Password"] = password;
                }
                else
                {
                    string server = GetSettingItem(Key_DataSourceName).Value;
                    string port = GetSettingItem(Key_Port).Value;
                    b["Data Source"] = string.IsNullOrEmpty(port) ? server : server + "," + port;
                    string catalog = GetSettingItem(Key_InitialCatalog).Value;
                    if (string.IsNullOrEmpty(catalog)) catalog = GetSettingItem(Key_DatabaseName).Value;
                    if (!string.IsNullOrEmpty(catalog)) b["Initial Catalog"] = catalog;
                    if (GetSettingItem(Key_IntegratedSecurity).ValueBool)
                    {
                        b["Integrated Security"] = "True";
                    }
                    else
                    {
                        b["User ID"] = GetSettingItem(Key_UserName).Value;
                        b["Password"] = password;
                    }
                    if (GetSettingItem(Key_TrustedConnection).ValueBool) b["Trusted_Connection"] = "True";
                    if (GetSettingItem(Key_MARS).ValueBool) b["MultipleActiveResultSets"] = "True";
                    string library = GetSettingItem(Key_NetworkLibrary).Value;
                    if (!string.IsNullOrEmpty(library)) b["Network Library"] = library;
                }
                string cs = b.ConnectionString;
                string extra = GetSettingItem(Key_AdditionalParameters).Value;
                if (!string.IsNullOrEmpty(extra)) cs = cs + ";" + extra.Trim().TrimStart(';');
                return cs;
            }
        }

        /// <summary>A new, unopened connection to the saved database, from the provider's factory.</summary>
        public DbConnection Connection
        {
            get
            {
                DbConnection connection = DbProviderFactories.GetFactory(Provider).CreateConnection();
                connection.ConnectionString = ConnectionString;
                return connection;
            }
        }

        /// <summary>One connection for the machine: every level reads the same local file.</summary>
        protected override bool LocalFileForEachLevel { get { return false; } }
    }
}
