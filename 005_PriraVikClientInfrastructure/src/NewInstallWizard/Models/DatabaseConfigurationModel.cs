// The install wizards (018, 085) make this model from the event aggregator,
// the container and the logger, read its four flags and call Save.
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using Unity;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    /// <summary>
    /// The database step of the install wizard: keep the database already configured
    /// (ExistingDatabase), or set up SQL Server Compact (the default), a SqlLocalDB database
    /// (PriraVikSQLInstall) or a network SQL Server (NetworkInstall) named by Server, DatabaseName,
    /// UserName and Password.
    /// </summary>
    public class DatabaseConfigurationModel : BaseModel
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;

        public DatabaseConfigurationModel(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            SQLCompact = true;
        }

        private bool _ExistingDatabase;
        public bool ExistingDatabase
        {
            get { return _ExistingDatabase; }
            set { if (value) Choose(); _ExistingDatabase = value; OnPropertyChanged("ExistingDatabase"); }
        }

        private bool _SQLCompact;
        public bool SQLCompact
        {
            get { return _SQLCompact; }
            set { if (value) Choose(); _SQLCompact = value; OnPropertyChanged("SQLCompact"); }
        }

        private bool _NetworkInstall;
        public bool NetworkInstall
        {
            get { return _NetworkInstall; }
            set { if (value) Choose(); _NetworkInstall = value; OnPropertyChanged("NetworkInstall"); }
        }

        private bool _PriraVikSQLInstall;
        public bool PriraVikSQLInstall
        {
            get { return _PriraVikSQLInstall; }
            set { if (value) Choose(); _PriraVikSQLInstall = value; OnPropertyChanged("PriraVikSQLInstall"); }
        }

        /// <summary>
        /// The four are one choice: picking one clears the others.
        /// </summary>
        private void Choose()
        {
            _ExistingDatabase = _SQLCompact = _NetworkInstall = _PriraVikSQLInstall = false;
            foreach (string name in new[] { "ExistingDatabase", "SQLCompact", "NetworkInstall", "PriraVikSQLInstall" })
                OnPropertyChanged(name);
        }

        // The network SQL Server's connection, as the Database Connection popup sets it.
        private string _Server = "";
        public string Server
        {
            get { return _Server; }
            set { _Server = value; OnPropertyChanged("Server"); }
        }

        private string _DatabaseName = "";
        public string DatabaseName
        {
            get { return _DatabaseName; }
            set { _DatabaseName = value; OnPropertyChanged("DatabaseName"); }
        }

        private string _UserName = "";
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; OnPropertyChanged("UserName"); }
        }

        private string _Password = "";
        public string Password
        {
            get { return _Password; }
            set { _Password = value; OnPropertyChanged("Password"); }
        }

        /// <summary>
        /// Sets up the chosen database and points the global connection at it. With createNew a
        /// new database is made; without it, only when the connection names none of that kind yet
        /// (so a second call after the database step does not make another).
        /// </summary>
        public void Save(bool createNew)
        {
            DatabaseConnection connection = new DatabaseConnection(null, null);
            connection.Load(SettingsImplementationLevel.Global, "");
            string provider = connection.GetSettingItem(DatabaseConnection.Key_Provider).Value;
            if (SQLCompact)
            {
                bool configured = provider == DatabaseConnection.SqlCompactProvider && File.Exists(connection.GetSettingItem(DatabaseConnection.Key_FilePath).Value ?? "");
                if (createNew || !configured)
                {
                    // Database.Install writes the connection of the file it copies only while none is set.
                    connection.GetSettingItem(DatabaseConnection.Key_Provider).Value = DatabaseConnection.SqlCompactProvider;
                    connection.GetSettingItem(DatabaseConnection.Key_FilePath).Value = "";
                    connection.Save(SettingsImplementationLevel.Global, "");
                    Database.Install();
                }
            }
            else if (PriraVikSQLInstall)
            {
                bool configured = provider == DatabaseConnection.SqlServerProvider && connection.GetSettingItem(DatabaseConnection.Key_LocalDB).Value == "true";
                if (createNew || !configured)
                    Database.InstallSQLLocalDB("");
            }
            else if (NetworkInstall)
            {
                connection.GetSettingItem(DatabaseConnection.Key_Provider).Value = DatabaseConnection.SqlServerProvider;
                connection.GetSettingItem(DatabaseConnection.Key_DataSourceName).Value = Server;
                connection.GetSettingItem(DatabaseConnection.Key_DatabaseName).Value = DatabaseName;
                connection.GetSettingItem(DatabaseConnection.Key_UserName).Value = UserName;
                connection.GetSettingItem(DatabaseConnection.Key_Password).Value = Password;
                connection.GetSettingItem(DatabaseConnection.Key_LocalDB).Value = "false";
                connection.Save(SettingsImplementationLevel.Global, "");
            }
            _Logger.Log("Install wizard database saved.");
        }
    }
}
