/*
 * Backs a popup where the user picks a database provider, fills in connection fields, tests the
 * connection and saves it to the "Database" settings collection resolved from the Unity container.
 * Fields are plain strings bound to the view, and every provider change runs Clear and then
 * SetVisible, which decides which inputs the view shows. Saving flows from Settings (a
 * DatabaseConnection built from the fields) to TestConnection on a BackgroundWorker and then to
 * Save, which writes the values and offers a restart, while Load reads stored values back into the
 * fields. Yes/no dialogs are shown inside BackgroundWorker DoWork handlers and their answers acted
 * on in RunWorkerCompleted, and the popup can also create LocalDB instances and new or compacted
 * SQL Compact files.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using PriraVik.DataHelper;
using PriraVik.DataHelper.Providers;
using PriraVik.Desktop.Client.Models;
using Paths = PriraVik.Client.Infrastructure.Paths;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Implements IDisposable only to remove the DatabaseNameEvent subscription and the
    /// PropertyChanged handler that the constructor adds.
    /// </summary>
    public class ClientDatabaseSetupPopupViewModel : PopupViewModelBase, IClientDatabaseSetupPopupViewModel, IDisposable
    {
        /// <summary>
        /// Carries the status-dialog, message, popup and restart events this popup publishes, and
        /// delivers the DatabaseNameEvent payloads handled by CreateLocalDB.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Display names offered in the provider drop-down; filled once by LoadProvider.
        /// </summary>
        private List<string> _Providers;
        /// <summary>
        /// Holds one of the display-name constants below, not an ADO.NET provider name. Clear and
        /// Load write this field directly so that the SelectedProvider setter, which calls Clear,
        /// is not triggered.
        /// </summary>
        private string _SelectedProvider;
        private bool _SQLVisible;
        private bool _SQLCompactVisible;

        private string _Password;
        /// <summary>
        /// Kept as the text "True" or "False" to match the TrueFalse combo items; Settings
        /// lowercases it for storage and Load rebuilds it from ValueBool.
        /// </summary>
        private string _IntegratedSecurity;
        private string _DatabasePath;
        private string _UserName;
        private string _DataSourceName;
        private string _AdditionalParameters;

        /// <summary>
        /// Provider names stored under the provider key. Settings maps display names to these, and
        /// Load maps them back.
        /// </summary>
        private const string SqlSERVERProvider = "System.Data.SqlClient";
        private const string SqlCompactProvider = "System.Data.SqlServerCe.4.0";

        /// <summary>
        /// Display names shown in the drop-down. Settings, SetVisible, Validate and TestConnection
        /// compare SelectedProvider against these with exact, case-sensitive string equality.
        /// </summary>
        private const string SqlServer = "SQL Server";
        private const string SqlCompact = "SQL Compact";
        private const string PriraVikSQLServer = "PriraVik Installed MS SQL Server";
        private const string PriraVikSQLCompact = "PriraVik Installed SQL Compact";
        private const string SQLiteProvider = "System.Data.SQLite";
        private const string SQLite = "SQLite";

        /// <summary>
        /// Both are only ever read through StringEncryptionHelper.DecodeEncodedText. ce is used for
        /// the SQL Compact entries and ss for the PriraVik Installed MS SQL Server entry.
        /// </summary>
        private const string ce = "eUYhW1zwn5iQXF0hSWR5d3t98J+YuXt9bzQ5Ym1Tb3JUV3gwSVRiUFI1Yi80QTlwOTh1a3I0cDlKV2czRzFyUld3TT0=";
        private const string ss = "USFbXPCfmJBcXSFGTVF7ffCfmLl7fU4xd0M0b1dNNGpjK1d2a2JvVkg5c2xOQVdqUGRiR25EaXBoNWFWWUQ2akU9";

        /// <summary>
        /// Only the SQL Server and PriraVikSQLServer paths of Settings write the user's value; the
        /// PriraVikSQLCompact path stores an empty catalog.
        /// </summary>
        private string _InitialCatalog;

        /// <summary>
        /// Passed to every Load and Save on the settings collection, so reads and writes hit the
        /// same store; the constructor replaces both from ISettingsContext.
        /// </summary>
        private SettingsImplementationLevel _level = SettingsImplementationLevel.NonRoaming;
        private string _id = "";

        /// <summary>
        /// Stored settings are not read here: the fields start from Clear's defaults, and Load only
        /// runs later, when WindowState becomes Normal or after a declined restart prompt.
        /// </summary>
        public ClientDatabaseSetupPopupViewModel(IClientDatabaseSetupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Database Connection", "Shell", "CoreDatabaseSetup", PopupWindowState.Maximized)
        {
            // UserVisible compares IntegratedSecurity to exactly "True" and "False", so these item
            // texts must keep that spelling and case.
            TrueFalse = new List<string>();
            TrueFalse.Add("True");
            TrueFalse.Add("False");

            IntegratedSecurity = "False";

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // LoadProvider fills the list before Clear resets the fields; Clear also sets Port to
            // "", replacing the "1433" field initializer.
            LoadProvider();
            Clear();
            // Every DatabaseNameEvent published reaches CreateLocalDB, which ignores payloads
            // whose GUID is not the one from the latest NEWLocalDBCommand run.
            _EventAggregator.GetEvent<DatabaseNameEvent>().Subscribe(CreateLocalDB);

            ISettingsContext settingscontext = _Container.Resolve<ISettingsContext>();

            if (settingscontext == null) // No worries, we just choose another one that will fail!
            {
                _level = SettingsImplementationLevel.Backup;
                _id = "JUNK";
            }
            else
            {
                // Backup keys the store by machine name and Local by user name; any other level
                // keeps _id as "".
                _level = settingscontext.ImplementationLevel;

                if (settingscontext.ImplementationLevel == SettingsImplementationLevel.Backup)
                    _id = settingscontext.MachineName;
                else if (settingscontext.ImplementationLevel == SettingsImplementationLevel.Local)
                    _id = settingscontext.UserName;
            }

            // Attached after the setup above, so the property changes made by Clear raise no
            // reload; the handler reacts to WindowState alone.
            this.PropertyChanged += ClientDatabaseSetupPopupViewModel_PropertyChanged;

            // Read-only label text for the view; for a machine named PC01 it reads "(Local Machine
            // Name: PC01)".
            MachineName = "(Local Machine Name: " + Environment.MachineName + ")";
            // Default machine used to build the data source for the PriraVik Installed MS SQL Server
            // entry.
            DataSourceMachineName = Environment.MachineName;
        }

        /// <summary>
        /// Removes both hooks made in the constructor so CreateLocalDB stops receiving
        /// DatabaseNameEvent payloads and the self-subscription ends.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<DatabaseNameEvent>().Unsubscribe(CreateLocalDB);
            this.PropertyChanged -= ClientDatabaseSetupPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// When WindowState changes to Normal, opens a non-cancellable status dialog keyed by a
        /// fresh GUID, waits on a worker thread, then closes that dialog by the same GUID and calls
        /// Load. Load refills every field from stored settings, so unsaved edits are replaced.
        /// </summary>
        private void ClientDatabaseSetupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal) // something kills the datacontext when moving the window by accidental drag
            {
                BackgroundWorker BG = new BackgroundWorker();
                BG.WorkerReportsProgress = true;
                BG.WorkerSupportsCancellation = true;
                var processID = Guid.NewGuid().ToString();

                OpenStatusEvent openStatusEvent = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Settings",
                    Title = "Loading Settings"
                };

                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusEvent);

                BG.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    // Keeps the status dialog up for at least 50 ms before Load runs.
                    System.Threading.Thread.Sleep(50);
                };

                // BackgroundWorker raises RunWorkerCompleted on the starting thread when that
                // thread has a synchronization context, so Load updates the bound properties
                // there.
                BG.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    Load();
                };
                BG.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Resets each field to "" or "False" and the provider to SqlCompact; DataSourceMachineName
        /// is left as it is. Going through the SelectedProvider setter here would recurse, since
        /// that setter calls Clear.
        /// </summary>
        private void Clear()
        {
            Password = "";
            _SelectedProvider = SqlCompact;
            OnPropertyChanged("SelectedProvider");
            UserName = "";
            DatabasePath = "";
            DatabaseName = "";
            DataSourceName = "";
            Port = "";
            NetworkLibrary = "";
            AdditionalParameters = "";
            IntegratedSecurity = "False";
            TrustedConnection = "False";
            Mars = "False";
            LocalDB = "False";
            InitialCatalog = "";

            // Runs after the provider reset; the IntegratedSecurity and LocalDB setters above
            // already ran SetVisible while the provider could still hold its old value.
            SetVisible();
        }

        #region SAVE AND LOAD DATABASE SETTINGS

        /// <summary>
        /// Loads the stored collection for _level and _id, clears the fields, maps the stored
        /// provider back to a display name and copies each value by key. A provider value matching
        /// none of the three names leaves the SqlCompact choice made by Clear. Each lookup reads
        /// .Value from FirstOrDefault, so every key used here has to be present in the loaded
        /// collection.
        /// </summary>
        private void Load()
        {
            ISettingsCollection DBSettings = _Container.Resolve<ISettingsCollection>("Database");
            if (DBSettings != null)
            {
                DBSettings.Load(_level, _id);
            }

            // Clear comes after DBSettings.Load so no value typed before the reload survives into
            // the fields below.
            Clear();

            Password = StringEncryptionHelper.DecodeEncodedText(ce);

            // The provider key holds an ADO.NET provider name; for example a stored
            // "System.Data.SqlClient" selects "SQL Server".
            string provider = DBSettings.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value;
            if (provider == SqlCompactProvider)
            {
                // The field is set and notified by hand so the setter's Clear does not wipe the
                // values copied in below.
                _SelectedProvider = SqlCompact;
                IntegratedSecurity = "False";
                OnPropertyChanged("SelectedProvider");
            }
            else if (provider == SqlSERVERProvider)
            {
                _SelectedProvider = SqlServer;
                IntegratedSecurity = "False";
                OnPropertyChanged("SelectedProvider");
            }
            else if (provider == SQLiteProvider)
            {
                _SelectedProvider = SQLite;
                IntegratedSecurity = "False";
                OnPropertyChanged("SelectedProvider");
            }

            // Overwrites the Password assigned from ce above with the stored password.
            Password = DBSettings.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value;
            UserName = DBSettings.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value;
            DatabasePath = DBSettings.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value;
            DatabaseName = DBSettings.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value;
            DataSourceName = DBSettings.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value;
            Port = DBSettings.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value;
            NetworkLibrary = DBSettings.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value;
            AdditionalParameters = DBSettings.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value;
            InitialCatalog = DBSettings.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value;

            // Only a ValueBool equal to true yields "True"; every other value yields "False". The
            // three flags below follow the same rule.
            if (DBSettings.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").ValueBool == true)
                IntegratedSecurity = "True";
            else
                IntegratedSecurity = "False";

            if (DBSettings.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").ValueBool == true)
                TrustedConnection = "True";
            else
                TrustedConnection = "False";

            if (DBSettings.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").ValueBool == true)
                Mars = "True";
            else
                Mars = "False";

            if (DBSettings.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").ValueBool == true)
                LocalDB = "True";
            else
                LocalDB = "False";

        }

        private void LoadConnection()
        {
            var test = new DatabaseConnection(null, _Container);

            test.Load(SettingsImplementationLevel.NonRoaming, "");
        }

        /// <summary>
        /// Holds one of the NetworkLibraryTypes entries and is saved as text under its key.
        /// </summary>
        public string NetworkLibrary
        {
            get { return _NetworkLibrary; }
            set
            {
                _NetworkLibrary = value;
                OnPropertyChanged("NetworkLibrary");
            }
        }

        /// <summary>
        /// On the SQL Server provider this flag switches SetVisible between the file field and the
        /// server fields, so the setter refreshes visibility.
        /// </summary>
        public string LocalDB
        {
            get { return _LocalDB; }
            set
            {
                _LocalDB = value;
                OnPropertyChanged("LocalDB");
                SetVisible();
            }
        }

        /// <summary>
        /// Stored as "True" or "False"; Settings writes it lowercased under the MARS key.
        /// </summary>
        public string Mars
        {
            get { return _Mars; }
            set
            {
                _Mars = value;
                OnPropertyChanged("Mars");
            }
        }

        /// <summary>
        /// Shown only through the SQL Server settings; Settings writes it for each provider, with
        /// PriraVikSQLCompact replacing it by "".
        /// </summary>
        public string InitialCatalog
        {
            get { return _InitialCatalog; }
            set
            {
                _InitialCatalog = value;
                OnPropertyChanged("InitialCatalog");
            }
        }

        /// <summary>
        /// The PriraVik entries ignore this value: Settings writes "" or a fixed database name
        /// instead.
        /// </summary>
        public string DatabaseName
        {
            get { return _DatabaseName; }
            set
            {
                _DatabaseName = value;
                OnPropertyChanged("DatabaseName");
            }
        }

        /// <summary>
        /// Stored as "True" or "False" and written lowercased by Settings.
        /// </summary>
        public string TrustedConnection
        {
            get { return _TrustedConnection; }
            set
            {
                _TrustedConnection = value;
                OnPropertyChanged("TrustedConnection");
            }
        }

        /// <summary>
        /// Gets or sets the name of the selected database provider.
        /// </summary>
        /// <value>
        /// The name of the selected database provider.
        /// </value>
        public string SelectedProvider
        {
            get { return _SelectedProvider; }
            set
            {
                // Clear runs first, so switching provider discards every typed value, including
                // password and path; Clear also sets _SelectedProvider to SqlCompact, which the
                // next line overwrites.
                Clear();

                _SelectedProvider = value;
                OnPropertyChanged("SelectedProvider");

                // A null selection skips this step; SetVisible then hides every input.
                if (value != null)
                {
                    if (value == SqlCompact || value == SQLite)
                    {
                        IntegratedSecurity = "False";
                    }
                }

                // SQLCEVisible and UserVisible are computed getters with no backing field, so
                // their change notices have to be raised by hand whenever the provider changes.
                OnPropertyChanged("SQLCEVisible");
                OnPropertyChanged("UserVisible");

                SetVisible();

                UpdatePasswordToToolboxStandard();
            }
        }

        /// <summary>
        /// If the check below lets it through and the current Password differs from the value
        /// decoded from ce, asks a yes/no question. The dialog runs inside DoWork and its answer is
        /// captured in the local status, which RunWorkerCompleted reads; only Yes replaces
        /// Password.
        /// </summary>
        private void UpdatePasswordToToolboxStandard()
        {
            if (SelectedProvider != SqlCompactProvider)
                return;

            string pwd = StringEncryptionHelper.DecodeEncodedText(ce);

            // Offer to reset the password if Toolbox security bar is selected.
            if (Password != pwd)
            {
                DialogBox db = new DialogBox() { Title = "Password Update", Message = "Would you like to update the password to the Toolbox standard database password??" };
                db.Buttons.Yes = true;
                db.Buttons.No = true;

                // Starts as idle, so a dialog closed without an answer leaves Password unchanged.
                DialogBoxStatus status = DialogBoxStatus.idle;
                BackgroundWorker message = new BackgroundWorker();
                message.WorkerReportsProgress = true;
                message.WorkerSupportsCancellation = false;
                message.DoWork += delegate (object s, DoWorkEventArgs args)
                    {
                        DialogBoxService D = _Container.Resolve<DialogBoxService>();
                        status = D.Show(db);
                    };
                message.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                    {
                        if (status == DialogBoxStatus.Yes)
                        {
                            Password = StringEncryptionHelper.DecodeEncodedText(ce);
                        }
                    };
                message.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>
        /// The user name.
        /// </value>
        public string UserName
        {
            // Sent to storage as typed for SQL Server; PriraVikSQLCompact stores "" and
            // PriraVikSQLServer a fixed name instead.
            get { return _UserName; }
            set
            {
                _UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the data source.
        /// </summary>
        /// <value>
        /// The name of the data source.
        /// </value>
        public string DataSourceName
        {
            // Also kept by the PriraVikSQLCompact path of Settings; the PriraVikSQLServer path
            // builds its own data source from DataSourceMachineName.
            get { return _DataSourceName; }
            set
            {
                _DataSourceName = value;
                OnPropertyChanged("DataSourceName");
            }
        }

        /// <summary>
        /// The constructor's Clear call sets Port to "", so this initial value is replaced before
        /// the view binds.
        /// </summary>
        private string _Port = "1433";

        public string Port
        {
            get { return _Port; }
            set
            {
                _Port = value;
                OnPropertyChanged("Port");
            }
        }

        /// <summary>
        /// Gets or sets the additioanl parameters field.
        /// </summary>
        /// <value>
        /// The ConnectionString based Additioanl Parameters.
        /// </value>
        public string AdditionalParameters
        {
            // Shown only for the SQL Server provider and blanked by both PriraVik paths of
            // Settings.
            get { return _AdditionalParameters; }
            set
            {
                _AdditionalParameters = value;
                OnPropertyChanged("AdditionalParameters");
            }
        }

        /// <summary>
        /// Examples: IntegratedSecurity "True" gives false for any provider; "False" with "SQLite"
        /// or "SQL Compact" gives false; "False" with "SQL Server" gives true. Any other
        /// IntegratedSecurity text, null included, falls through to true.
        /// </summary>
        public bool UserVisible
        {
            get
            {
                if (IntegratedSecurity == "True")
                    return false;
                else if (IntegratedSecurity == "False" && (SelectedProvider == SqlCompact || SelectedProvider == SQLite))
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// A value of "True" makes SetVisible hide the user name and password inputs, so the setter
        /// refreshes visibility on each change.
        /// </summary>
        public string IntegratedSecurity
        {
            get { return _IntegratedSecurity; }
            set
            {
                _IntegratedSecurity = value;
                OnPropertyChanged("IntegratedSecurity");
                SetVisible();
            }
        }

        /// <summary>
        /// Gets or sets the database path.
        /// </summary>
        /// <value>
        /// The database path.
        /// </value>
        public string DatabasePath
        {
            // Set by SelectFileCommand or by Attach; Validate requires it to name an existing file
            // for "SQL Compact" and "SQLite".
            get { return _DatabasePath; }
            set
            {
                _DatabasePath = value;
                OnPropertyChanged("DatabasePath");
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password
        {
            // Written to storage as plain field text except on the two PriraVik paths, which
            // substitute values decoded from ce or ss.
            get { return _Password; }
            set
            {
                _Password = value;
                OnPropertyChanged("Password");
            }
        }

        #endregion SAVE AND LOAD DATABASE SETTINGS

        #region GET INFORMATION METHODS

        /// <summary>
        /// Loads the provider.
        /// </summary>
        private void LoadProvider()
        {
            // Adding order is the drop-down order. Any new entry must also be handled in Settings,
            // SetVisible and TestConnection, which recognise providers only by these exact
            // strings.
            Providers = new List<string>();
            Providers.Add(SqlServer);
            Providers.Add(SqlCompact);
            Providers.Add(PriraVikSQLCompact);
            Providers.Add(PriraVikSQLServer);
            Providers.Add(SQLite);
        }

        #endregion GET INFORMATION METHODS

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the providers.
        /// </summary>
        /// <value>
        /// The providers.
        /// </value>
        public List<string> Providers
        {
            get { return _Providers; }
            set
            {
                // Replacing the list raises a change notice so the drop-down rebinds.
                _Providers = value;
                OnPropertyChanged("Providers");
            }
        }

        /// <summary>
        /// Items for the True/False combo boxes; filled once in the constructor.
        /// </summary>
        public List<string> TrueFalse { get; set; }

        #endregion PROPERTIES

        #region COMMANDS

        private ICommand _SelectFileCommand;

        /// <summary>
        /// Gets the select file command.
        /// </summary>
        /// <value>
        /// The select file command.
        /// </value>
        public ICommand SelectFileCommand
        {
            get
            {
                // Created on first read and cached, so the view binds to a single command
                // instance; the other commands below follow the same pattern.
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand((param) =>
                    {
                        // The .sdf filter is the default, so it is used for both SQL Compact
                        // entries and for the PriraVik entries.
                        string filter = "SQL Compact Database (*.sdf)|*.sdf|All files (*.*)|*.*";

                        // "SQL Server" picks .mdf files, which the view offers when LocalDB is
                        // "True".
                        if (SelectedProvider == SqlServer)
                        {
                            filter = "SQL Server Database (*.mdf)|*.mdf|All files (*.*)|*.*";
                        }
                        else if (SelectedProvider == SQLite)
                        {
                            filter = "SQLite Database (*.db)|*.db|All files (*.*)|*.*";
                        }

                        IOpenFileDialogService OpenFileDialogService = _Container.Resolve<IOpenFileDialogService>();
                        OpenFile ofd = new OpenFile();
                        ofd.Filter = filter;
                        ofd.Title = "Select Database File";
                        ofd.MultiSelect = false;
                        // Starts the dialog in the application's database folder from Paths.
                        ofd.StartingPath = Paths.DatabasePath;

                        OpenFileDialogService.OpenFileDialog(ref ofd);

                        // With MultiSelect false only one name comes back; if several did, each
                        // assignment replaces the previous one and the last name wins.
                        if (ofd.FileSelected == true)
                        {
                            foreach (string file in ofd.SelectedFileName)
                            {
                                DatabasePath = file;
                            }
                        }
                    }, (param) => true);
                }

                return _SelectFileCommand;
            }
        }

        private void TryDeleteOldDatabaseSettingsFile()
        {
            try
            {
                // Plain string concatenation, so SettingsPath needs a trailing separator for this
                // to point inside the settings folder.
                string filepath = Paths.SettingsPath + "Settings_Database_Connection.XML";  // Clean up old database xml which used a wrong extension;
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
            }
            catch (Exception)
            {
                // Delete of old database files will be handed by data saving time, no need to stop here.
            }
        }

        /// <summary>
        /// Does nothing when Validate fails, and shows no message in that case. Otherwise removes
        /// the legacy file, replaces the stored values with a fresh Settings snapshot, saves under
        /// _level and _id, then calls WriteSchemaUpdateFlags. Only exit == true leads to the
        /// restart prompt: SaveCommand passes true, Attach passes false.
        /// </summary>
        private void Save(bool exit = false)
        {
            if (Validate() == true)
            {
                TryDeleteOldDatabaseSettingsFile();

                ISettingsCollection DBSettings = _Container.Resolve<ISettingsCollection>("Database");

                // Clearing before AddRange keeps exactly one entry per key; without it the old
                // entries would stay first and Load's FirstOrDefault lookups would return the old
                // values.
                DBSettings.Values.Clear();
                DBSettings.Values.AddRange(Settings.Values);
                DBSettings.Save(_level, _id);

                // Reached only after DBSettings.Save returned without throwing.
                InstallModule2.WriteSchemaUpdateFlags();

                if (exit == true)
                    Restart();
            }
        }

        /// <summary>
        /// Asks whether to restart, with the dialog shown inside DoWork and the answer read in
        /// RunWorkerCompleted. Yes publishes ExitRestartApplication with "databaseUpdate"; any
        /// other answer calls Load, which refills the fields from what is now stored. Both Save and
        /// CreateLocalDB lead here.
        /// </summary>
        private void Restart()
        {
            DialogBox db = new DialogBox() { Title = "Restart", Message = "Changes to the database connection requires the application to restart.  Would you like to restart now?" };
            db.Buttons.Yes = true;
            db.Buttons.No = true;

            DialogBoxStatus status = DialogBoxStatus.idle;
            BackgroundWorker message = new BackgroundWorker();
            message.WorkerReportsProgress = true;
            message.WorkerSupportsCancellation = false;
            message.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    DialogBoxService D = _Container.Resolve<DialogBoxService>();
                    status = D.Show(db);
                };
            message.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    if (status == DialogBoxStatus.Yes)
                    {
                        _EventAggregator.GetEvent<ExitRestartApplication>().Publish("databaseUpdate");
                    }
                    else
                    {
                        Load();
                    }
                };
            message.RunWorkerAsync();
        }

        /// <summary>
        /// Each read builds a new DatabaseConnection and copies the current fields into it by key;
        /// nothing is cached, so reads before and after a field change differ. Every assignment
        /// assumes the new DatabaseConnection already holds an entry for that key; a missing key
        /// makes FirstOrDefault return null and the assignment throws NullReferenceException, which
        /// TestConnection's outer catch turns into an "Error:" message.
        /// </summary>
        private DatabaseConnection Settings
        {
            get
            {
                var Setting = new DatabaseConnection(null, null);

                // Example: "SQLite" writes "System.Data.SQLite" under the provider key. The
                // PriraVik entries match none of these branches.
                if (SelectedProvider == SqlCompact)
                    Setting.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = SqlCompactProvider;
                else if (SelectedProvider == SqlServer)
                    Setting.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = SqlSERVERProvider;
                else if (SelectedProvider == SQLite)
                    Setting.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = SQLiteProvider;

                Setting.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value = Password;
                Setting.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value = UserName;
                Setting.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value = DatabasePath;
                Setting.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value = DatabaseName;
                Setting.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value = DataSourceName;
                Setting.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value = Port;
                Setting.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value = NetworkLibrary;
                Setting.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value = AdditionalParameters;

                // Clear and Load always leave these four as "True" or "False", so storage receives
                // "true" or "false".
                Setting.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value = IntegratedSecurity.ToLower();
                Setting.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").Value = TrustedConnection.ToLower();
                Setting.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").Value = Mars.ToLower();
                Setting.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").Value = LocalDB.ToLower();
                Setting.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value = InitialCatalog;

                // The two PriraVik entries are not matched above and are written here as the plain
                // SQL Compact or SQL Server provider. Because of that, after a reload they come
                // back as "SQL Compact" or "SQL Server", not as the PriraVik entry.
                if (SelectedProvider == PriraVikSQLCompact)
                {
                    // The PriraVikSQLCompact path keeps only DatabasePath and DataSourceName from
                    // the form and writes fixed values for everything else, including the password
                    // decoded from ce.
                    Setting.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = SqlCompactProvider;
                    Setting.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value = StringEncryptionHelper.DecodeEncodedText(ce);
                    Setting.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value = "";
                    Setting.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value = DatabasePath;
                    Setting.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value = "";
                    Setting.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value = DataSourceName;
                    Setting.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value = "";
                    Setting.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value = "";
                    Setting.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value = "";

                    Setting.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value = "";
                }
                else if (SelectedProvider == PriraVikSQLServer)
                {
                    // Fixed instance and database names used by the PriraVikSQLServer path below.
                    string part1 = "FEDEXTOOLBOX";
                    string db = "PriraVikToolbox";

                    Setting.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = SqlSERVERProvider;
                    Setting.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value = StringEncryptionHelper.DecodeEncodedText(ss);
                    Setting.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value = "ToolboxDBO";
                    Setting.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value = DatabasePath;
                    Setting.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value = db;
                    // The data source is DataSourceMachineName, a backslash and part1; for a
                    // machine named PC01 the value starts with "PC01\".
                    Setting.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value = DataSourceMachineName + @"\" + part1;
                    Setting.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value = "";
                    Setting.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value = "";
                    Setting.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value = "";

                    Setting.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").Value = "false";
                    Setting.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value = InitialCatalog;

                    Setting.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value = InitialCatalog;
                }

                return Setting;
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>
        /// Whether the validation passed or not.
        /// </returns>
        private bool Validate()
        {
            // Only "SQL Compact" and "SQLite" are checked: the path must be non-blank and name an
            // existing file. For example, a DatabasePath of "  " fails. Every other provider, both
            // PriraVik entries included, passes. The message text is collected, but only its
            // length decides the result.
            StringBuilder sb = new StringBuilder();
            if (SelectedProvider == SqlCompact || SelectedProvider == SQLite)
            {
                if (DatabasePath == null || DatabasePath.Trim() == "" || !File.Exists(DatabasePath))
                    sb.Append("Database file is empty or path does not exist." + "\n");
            }
            else if (SelectedProvider == SqlServer)
            {
            }

            if (sb.Length == 0)
                return true;
            else
                return false;
        }

        private ICommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Clear resets every field and the provider to "SQL Compact" without touching
                    // stored settings.
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        Clear();
                    }, (param) => true);
                }

                return _ClearCommand;
            }
        }

        private ICommand _TestCommand;

        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    // Runs the connection test with a status dialog and reports the result;
                    // nothing is saved.
                    _TestCommand = new RelayCommand((param) =>
                    {
                        Test();
                    }, (param) => true);
                }

                return _TestCommand;
            }
        }

        /// <summary>
        /// Returns "SUCCESS: ..." or "Error: " plus the exception message and does not throw. When
        /// SelectedProvider matches none of the branches the result stays "", which SaveCommand
        /// treats as a pass. SaveCommand relies on failures containing the text "Error".
        /// </summary>
        private string TestConnection()
        {
            string output = "";
            try
            {
                DatabaseConnection conn = Settings;

                // Both entries share the SqlClient path because Settings writes the SqlClient
                // provider for both.
                if (SelectedProvider == SqlServer || SelectedProvider == PriraVikSQLServer)
                {
                    string connectionstring = conn.ConnectionString;
                    using (SqlConnection sc = new SqlConnection(connectionstring))
                    {
                        try
                        {
                            sc.Open();

                            // Lists every table that is not a view; the number of returned rows is
                            // reported. Example: a database with 12 tables yields "SUCCESS: 12
                            // tables found.".
                            string SelectStatement = "select table_name from information_schema.tables where TABLE_TYPE <> 'VIEW'";
                            DataSet ds = new DataSet();
                            SqlDataAdapter sda = new SqlDataAdapter(SelectStatement, sc);
                            sda.Fill(ds);

                            output = "SUCCESS: " + ds.Tables[0].Rows.Count.ToString() + " tables found.";
                            sc.Close();
                        }
                        catch (Exception ex)
                        {
                            output = "Error: " + ex.Message.ToString();
                        }
                    }
                }
                else if (SelectedProvider == SqlCompact || SelectedProvider == PriraVikSQLCompact)
                {
                    // The two compact entries share the SqlCe path because Settings writes the
                    // SqlServerCe provider for both.
                    using (SqlCeConnection sc = new SqlCeConnection(conn.ConnectionString))
                    {
                        try
                        {
                            sc.Open();

                            string SelectStatement = "select table_name from information_schema.tables where TABLE_TYPE <> 'VIEW'";
                            DataSet ds = new DataSet();
                            SqlCeDataAdapter sda = new SqlCeDataAdapter(SelectStatement, sc);
                            sda.Fill(ds);

                            output = "SUCCESS: " + ds.Tables[0].Rows.Count.ToString() + " tables found.";
                            sc.Close();
                        }
                        catch (Exception ex)
                        {
                            output = "Error: " + ex.Message.ToString();
                        }
                    }
                }
                else if (SelectedProvider == SQLite)
                {
                    using (SQLiteConnection sc = new SQLiteConnection(conn.ConnectionString))
                    {
                        try
                        {
                            sc.Open();

                            // SQLite keeps its table list in sqlite_master rather than
                            // information_schema.
                            string SelectStatement = "SELECT count(*) FROM sqlite_master WHERE type = 'table'";
                            DataSet ds = new DataSet();
                            SQLiteDataAdapter sda = new SQLiteDataAdapter(SelectStatement, sc);
                            sda.Fill(ds);

                            output = "SUCCESS: " + ds.Tables[0].Rows.Count.ToString() + " tables found.";
                            sc.Close();
                        }
                        catch (Exception ex)
                        {
                            output = "Error: " + ex.Message.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures before the inner try blocks, such as building Settings, reading
                // ConnectionString or constructing a connection object.
                output = "Error: " + ex.Message.ToString();
            }

            return output;
        }

        /// <summary>
        /// Opens a non-cancellable status dialog keyed by a fresh GUID, runs TestConnection on a
        /// worker thread, then closes that dialog by the same GUID and publishes the result text as
        /// a message.
        /// </summary>
        private void Test()
        {
            string status = "";
            BackgroundWorker BG = new BackgroundWorker();
            BG.WorkerReportsProgress = true;
            BG.WorkerSupportsCancellation = true;
            var processID = Guid.NewGuid().ToString();

            OpenStatusEvent openStatusEvent = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Testing Connection",
                Title = "Testing Connection"
            };

            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusEvent);

            BG.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    status = TestConnection();
                };

            BG.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    Message msg = new Message() { Title = "Test Results", MessageContents = status };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                };
            BG.RunWorkerAsync();
        }


        private ICommand _SaveCommand;

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Tests the current fields on a worker thread, without a status dialog, and
                    // saves with the restart prompt only when the result does not contain "ERROR"
                    // in any letter case.
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        string status = "";
                        BackgroundWorker BG = new BackgroundWorker();

                        BG.DoWork += delegate(object s, DoWorkEventArgs args)
                            {
                                status = TestConnection();
                            };

                        BG.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                            {
                                // ToUpper lets TestConnection's "Error: " prefix match; an empty
                                // result contains no such text and goes on to Save.
                                if (status.ToUpper().Contains("ERROR"))  // we need to catch connection to the provider or if the database xyz does not exist on sql express.
                                {
                                    Message msg = new Message() { Title = "Database Error", MessageContents = "Database settings cannot be saved due to an error connecting to the database." + Environment.NewLine + status };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                                else
                                {
                                    Save(true);
                                }

                            };
                        BG.RunWorkerAsync();
                    }, (param) => true);
                }

                return _SaveCommand;
            }
        }

        private ICommand _NEWLocalDBCommand;

        public ICommand NEWLocalDBCommand
        {
            get
            {
                if (_NEWLocalDBCommand == null)
                {
                    // A fresh GUID is stored and passed to the name popup; CreateLocalDB only acts
                    // on a DatabaseNameEvent carrying this same GUID. The popup is prefilled with
                    // a default database name.
                    _NEWLocalDBCommand = new RelayCommand((param) =>
                    {
                        _SQLLocalGUID = Guid.NewGuid().ToString();
                        CaptureDatabaseNamePopupViewModel p = Container.Resolve<CaptureDatabaseNamePopupViewModel>();
                        p.GUID = _SQLLocalGUID;
                        p.Name = "PriraVikToolbox";
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);

                    }, (param) => true);
                }

                return _NEWLocalDBCommand;
            }
        }

        /// <summary>
        /// Ignores null payloads and those whose GUID differs from the latest _SQLLocalGUID, so
        /// name replies meant for other popups do nothing here. On a match it installs the LocalDB
        /// database, stops and then starts the LocalDB server in that order, and offers a restart.
        /// An exception from any step is shown as a message and the restart prompt is not reached.
        /// </summary>
        private void CreateLocalDB(DatabaseNameEventPayload p)
        {
            if (p != null && p.GUID == _SQLLocalGUID)
            {
                try
                {
                    PriraVik.Client.Infrastructure.Database.InstallSQLLocalDB(p.DatabaseName);
                    PriraVik.Client.Infrastructure.Database.StopLocalDBServer();
                    PriraVik.Client.Infrastructure.Database.StartLocalDBServer();
                    Restart();
                }
                catch (Exception ex)
                {
                    Message msg = new Message() { Title = "Database Error", MessageContents = ex.Message };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
            }
        }

        private ICommand _NewSQLExpressCommand;

        public ICommand NewSQLExpressCommand
        {
            get
            {
                if (_NewSQLExpressCommand == null)
                {
                    // Only shows an informational message; nothing is installed or changed.
                    _NewSQLExpressCommand = new RelayCommand((param) =>
                    {
                        Message msg = new Message()
                        {
                            Title = "Manual Install",
                            MessageContents = "A manual install package can be downloaded by your PriraVik representative and installed.  Please contact your representative for assistance."
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                    }, (param) => true);
                }

                return _NewSQLExpressCommand;
            }
        }

        private ICommand _NewCECommand;

        public ICommand NewCECommand
        {
            get
            {
                if (_NewCECommand == null)
                {
                    // Install runs synchronously on the calling thread; SaveCommand then tests the
                    // current fields and saves with the restart prompt, so the new database must
                    // be reachable with those settings to be stored.
                    _NewCECommand = new RelayCommand((param) =>
                    {
                        PriraVik.Client.Infrastructure.Database.Install();

                        SaveCommand.Execute(null);

                    }, (param) => true);
                }

                return _NewCECommand;
            }
        }

        private ICommand _CompactDBCommand;

        public ICommand CompactDBCommand
        {
            get
            {
                if (_CompactDBCommand == null)
                {
                    _CompactDBCommand = new RelayCommand((param) =>
                    {
                        // Acts only for "SQL Compact"; for every other provider the command does
                        // nothing and shows no message.
                        if (SelectedProvider == SqlCompact)
                        {
                            IApplicationCommands cmds = _Container.Resolve<IApplicationCommands>();
                            IDispatcher Dispatchservice = _Container.Resolve<IDispatcher>();

                            cmds.StatusDialogOpen("Compacting Database", "Shrinking Database");
                            cmds.StatusDialogUpdate("Shrinking SQL CE Database");
                            Exception exOutput = null;
                            string path = "";

                            // Exceptions are caught into exOutput, so the task always ends
                            // normally and the OnlyOnRanToCompletion continuation still runs to
                            // close the dialog and report the error.
                            Task.Run(() =>
                            {
                                try
                                {
                                    path = CompactAndShrinkCE();
                                }
                                catch (Exception ex)
                                {
                                    exOutput = ex;
                                }
                            }).ContinueWith(antecedent =>
                            {
                                // The continuation runs on a pool thread, so dialog, attach and
                                // message work is sent through the dispatcher.
                                Dispatchservice.BeginInvoke(new Action(() =>
                                {
                                    cmds.StatusDialogClose();

                                    // path stays "" when CompactAndShrinkCE throws, so File.Exists
                                    // fails and Attach is skipped.
                                    if (File.Exists(path))
                                    {
                                        Attach(path);
                                    }

                                    if (exOutput != null)
                                    {
                                        cmds.DisplayMessage("Error", exOutput.Message);

                                        string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                                        _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "Shell", Priority.None, 0, TraceEventType.Critical);
                                    }
                                }), null);
                            }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                    }, (param) => true);
                }

                return _CompactDBCommand;
            }
        }

        /// <summary>
        /// Asks whether to use the compacted file; on Yes points DatabasePath at it and saves
        /// without the restart prompt. Save still runs Validate, which requires the file to exist.
        /// </summary>
        private void Attach(string path)
        {
            if (!File.Exists(path))
                return;

            DialogBox db = new DialogBox() { Title = "Attach Database?", Message = "Would you like to attach the new database? " };
            db.Buttons.Yes = true;
            db.Buttons.No = true;

            DialogBoxStatus status = DialogBoxStatus.idle;
            BackgroundWorker message = new BackgroundWorker();
            message.WorkerReportsProgress = true;
            message.WorkerSupportsCancellation = false;
            message.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    DialogBoxService D = _Container.Resolve<DialogBoxService>();
                    status = D.Show(db);
                };
            message.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    if (status == DialogBoxStatus.Yes)
                    {
                        DatabasePath = path;
                        Save(false);
                    }
                };
            message.RunWorkerAsync();
        }

        /// <summary>
        /// Copies DatabasePath to a temp file, compacts the copy into a new timestamped file,
        /// removes the copy and returns the new path. The original file is not modified. An
        /// exception from any step reaches the caller, and the temp copy is removed only when every
        /// step succeeds.
        /// </summary>
        private string CompactAndShrinkCE()
        {
            DatabaseConnection conn = Settings;

            // Local time to the minute; a run at 14:05 on 3 March 2024 gives "_202403031405.sdf".
            string addtothepath = "_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".sdf";

            // Example: C:\Data\Main.sdf becomes C:\Data\Main_temp_<stamp>.sdf here and
            // C:\Data\Main_<stamp>.sdf below, where <stamp> is the 12-digit yyyyMMddHHmm local
            // time. Only the file's own extension, whatever its case or text, is replaced.
            string temppath = Path.ChangeExtension(DatabasePath, null) + "_temp" + addtothepath;
            string completepath = Path.ChangeExtension(DatabasePath, null) + addtothepath;

            // File.Copy without an overwrite flag throws when the target exists, so a leftover
            // temp file is removed first.
            if (File.Exists(temppath))
                File.Delete(temppath);

            File.Copy(DatabasePath, temppath);

            // Replace only works when the connection string contains DatabasePath exactly as
            // typed; otherwise it returns the string unchanged.
            string TempDBConn = conn.ConnectionString.Replace(DatabasePath, temppath);

            // Two runs in the same minute produce the same name, so the second run deletes the
            // first run's output before compacting.
            if (File.Exists(completepath))
                File.Delete(completepath);

            string NewDBConn = conn.ConnectionString.Replace(DatabasePath, completepath);

            // The engine opens the temp copy; Compact writes the compacted result to the file
            // named in NewDBConn.
            SqlCeEngine ceEngine = new SqlCeEngine(TempDBConn);
            ceEngine.Compact(NewDBConn);
            ceEngine.Shrink();
            ceEngine.Dispose();

            File.Delete(temppath);

            return completepath;
        }

        #endregion COMMANDS

        #region VISIBLE PROPERTIES

        /// <summary>
        /// True only for "SQL Compact"; the PriraVikSQLCompact entry does not count.
        /// </summary>
        public bool SQLCEVisible
        {
            get
            {
                if (SelectedProvider == SqlCompact)
                    return true;
                else
                    return false;
            }
        }

        bool _DataSourceMachineNameVisible;
        /// <summary>
        /// Shown only for PriraVikSQLServer, whose data source Settings builds from
        /// DataSourceMachineName.
        /// </summary>
        public bool DataSourceMachineNameVisible
        {
            get { return _DataSourceMachineNameVisible; }
            set
            {
                _DataSourceMachineNameVisible = value;
                OnPropertyChanged("DataSourceMachineNameVisible");
            }
        }

        /// <summary>
        /// Hides every input, then turns on those for the current provider, and finally hides user
        /// name and password when IntegratedSecurity is "TRUE" in any case. Example: "SQL Server"
        /// with LocalDB "True" and IntegratedSecurity "True" ends with the file, additional
        /// parameters, integrated security and LocalDB inputs shown and the password hidden.
        /// </summary>
        public void SetVisible()
        {
            IntegratedSecurityVisible = false;
            TrustedConnectionVisible = false;
            LocalDBVisible = false;
            MarsVisible = false;
            UserNameVisible = false;
            PasswordVisible = false;
            DataSourceNameVisible = false;
            DatabaseNameVisible = false;
            FileNameVisible = false;
            PortVisible = false;
            NetworkLibraryTypesVisible = false;
            AdditionalParametersVisible = false;
            DataSourceMachineNameVisible = false;
            // SQLCEVisible is computed, so its notice is raised here rather than by a setter.
            OnPropertyChanged("SQLCEVisible");

            // A null or blank provider leaves every input hidden.
            if (SelectedProvider == null || SelectedProvider.Trim() == "")
            {

            }
            else if (SelectedProvider == PriraVikSQLCompact)
            {
                FileNameVisible = true;
            }
            else if (SelectedProvider == PriraVikSQLServer)
            {
                // This entry shows only the machine name; Settings fills in the other server
                // values itself.
                DataSourceMachineNameVisible = true;
            }
            else if (SelectedProvider == SqlCompact)
            {
                FileNameVisible = true;
                IntegratedSecurityVisible = true;
                PasswordVisible = true;
            }
            else if (SelectedProvider == SQLite)
            {
                FileNameVisible = true;
                IntegratedSecurityVisible = true;
            }
            else if (SelectedProvider == SqlServer)
            {

                AdditionalParametersVisible = true;
                IntegratedSecurityVisible = true;
                PasswordVisible = true;
                LocalDBVisible = true;
                // LocalDB "True" (any case) swaps the server fields for the file field; any other
                // value, null included, shows the full server field set.
                if (LocalDB != null && LocalDB.ToUpper() == "TRUE")
                {
                    FileNameVisible = true;
                    IntegratedSecurityVisible = true;
                    PasswordVisible = true;
                }
                else
                {
                    FileNameVisible = false;
                    TrustedConnectionVisible = true;
                    MarsVisible = true;
                    UserNameVisible = true;
                    DataSourceNameVisible = true;
                    DatabaseNameVisible = true;
                    PortVisible = true;
                    NetworkLibraryTypesVisible = true;
                }
            }

            // Runs after the provider branches, so integrated security hides user name and
            // password whatever the provider turned on.
            if (IntegratedSecurity != null && IntegratedSecurity.ToUpper() == "TRUE")
            {
                UserNameVisible = false;
                PasswordVisible = false;
            }

        }

        /// <summary>
        /// Set once in the constructor from Environment.MachineName.
        /// </summary>
        public string MachineName { get; set; }

        bool _IntegratedSecurityVisible;
        public bool IntegratedSecurityVisible
        {
            get
            {
                return _IntegratedSecurityVisible;
            }
            set
            {
                _IntegratedSecurityVisible = value;
                OnPropertyChanged("IntegratedSecurityVisible");
            }
        }

        bool _TrustedConnectionVisible;
        public bool TrustedConnectionVisible
        {
            get
            {
                return _TrustedConnectionVisible;
            }
            set
            {
                _TrustedConnectionVisible = value;
                OnPropertyChanged("TrustedConnectionVisible");
            }
        }

        string _DataSourceMachineName;
        /// <summary>
        /// Not reset by Clear, so the value survives provider switches and reloads.
        /// </summary>
        public string DataSourceMachineName
        {
            get { return _DataSourceMachineName; }
            set
            {
                _DataSourceMachineName = value;
                OnPropertyChanged("DataSourceMachineName");
            }
        }

        bool _LocalDBVisible;
        public bool LocalDBVisible
        {
            get
            {
                return _LocalDBVisible;
            }
            set
            {
                _LocalDBVisible = value;
                OnPropertyChanged("LocalDBVisible");
            }
        }

        bool _MarsVisible;
        public bool MarsVisible
        {
            get
            {
                return _MarsVisible;
            }
            set
            {
                _MarsVisible = value;
                OnPropertyChanged("MarsVisible");
            }
        }

        bool _UserNameVisible;
        public bool UserNameVisible
        {
            get
            {
                return _UserNameVisible;
            }
            set
            {
                _UserNameVisible = value;
                OnPropertyChanged("UserNameVisible");
            }
        }

        bool _PasswordVisible;
        public bool PasswordVisible
        {
            get
            {
                return _PasswordVisible;
            }
            set
            {
                _PasswordVisible = value;
                OnPropertyChanged("PasswordVisible");
            }
        }

        bool _DataSourceNameVisible;
        public bool DataSourceNameVisible
        {
            get
            {
                return _DataSourceNameVisible;
            }
            set
            {
                _DataSourceNameVisible = value;
                OnPropertyChanged("DataSourceNameVisible");
            }
        }

        bool _DatabaseNameVisible;
        public bool DatabaseNameVisible
        {
            get
            {
                return _DatabaseNameVisible;
            }
            set
            {
                _DatabaseNameVisible = value;
                OnPropertyChanged("DatabaseNameVisible");
            }
        }

        bool _FileNameVisible;
        public bool FileNameVisible
        {
            get
            {
                return _FileNameVisible;
            }
            set
            {
                _FileNameVisible = value;
                OnPropertyChanged("FileNameVisible");
            }
        }

        bool _PortVisible;
        public bool PortVisible
        {
            get
            {
                return _PortVisible;
            }
            set
            {
                _PortVisible = value;
                OnPropertyChanged("PortVisible");
            }
        }

        /// <summary>
        /// The leading "" entry allows leaving the network library blank, which is the value Clear
        /// sets.
        /// </summary>
        public List<string> NetworkLibraryTypes { get; } = new List<string>() {"", "dbnmpntw", "dbmsrpcn", "dbmsadsn", "dbmsgnet", "dbmslpcn", "dbmsspxn", "dbmssocn", "dbmsvinn" };
        bool _NetworkLibraryTypesVisible;
        public bool NetworkLibraryTypesVisible
        {
            get
            {
                return _NetworkLibraryTypesVisible;
            }
            set
            {
                _NetworkLibraryTypesVisible = value;
                OnPropertyChanged("NetworkLibraryTypesVisible");
            }
        }

        bool _AdditionalParametersVisible;
        public bool AdditionalParametersVisible
        {
            get
            {
                return _AdditionalParametersVisible;
            }
            set
            {
                _AdditionalParametersVisible = value;
                OnPropertyChanged("AdditionalParametersVisible");
            }
        }

        string _NetworkLibrary;
        string _LocalDB;
        string _Mars;
        string _DatabaseName;
        string _TrustedConnection;

        /// <summary>
        /// Replaced on each NEWLocalDBCommand run, so a name reply to an earlier popup no longer
        /// matches in CreateLocalDB.
        /// </summary>
        string _SQLLocalGUID = "";

        #endregion VISIBLE PROPERTIES
    }
}
