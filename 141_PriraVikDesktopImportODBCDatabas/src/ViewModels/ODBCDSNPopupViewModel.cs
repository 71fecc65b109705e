/*
 * Backs a popup form that defines a saved connection reading through a system ODBC DSN. On
 * construction it fills the DSN list from the local machine registry and the provider list from an
 * IDataProviderProvider, each headed by a placeholder entry. Choosing a DSN looks up its driver
 * and auto-selects the provider whose keywords best match it. SetProvider loads an existing saved
 * source by deserializing its XML into the Connection property, and AddCommand serializes
 * Connection back to XML and inserts or updates it on a BackgroundWorker, updating when
 * _DatabaseID is set. Status dialogs, messages and popups are driven by events published on the
 * shared event aggregator, and each status dialog is keyed by a per-job GUID.
 */
namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Utility;
    using PriraVik.BusinessObjects;
    using PriraVik.Desktop.Import.ODBCDatabase.Data;
    using PriraVik.Desktop.Import.ODBCDatabase.Events;
    using PriraVik.Desktop.Import.ODBCDatabase.Models;
    using PriraVik.Desktop.Import.ODBCDatabase.Server.Interfaces;
    using PriraVik.Desktop.Import.ODBCDatabase.Views;
    using DataProviderType = PriraVik.Desktop.Import.ODBCDatabase.Models.DataProviderType;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using Microsoft.Win32;
    using ODBCMngr;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data.Odbc;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Input;
    using System.Xml.Serialization;
    using System.Linq;


    /// <summary>
    /// UserID, GroupID, WindowState, FocusStart and OnPropertyChanged are used here without being
    /// declared, so they come from PopupDataSourceViewModelBase.
    /// </summary>
    public class ODBCDSNPopupViewModel : PopupDataSourceViewModelBase, IODBCDSNPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Order matters here. The sentinel provider must exist before PopulateDSN runs, because
        /// PopulateDSN sets DSNName to the placeholder and that setter assigns _SelectProvider.
        /// LoadProviders then resets the selection to the sentinel again. The base call starts the
        /// popup minimized.
        /// </summary>
        public ODBCDSNPopupViewModel(IODBCDSNPopupView view, IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view, container, "ODBC DSN Connection", "Import Provider ODBC", "ODBCDSNSetup", Client.Infrastructure.PopupWindowState.Minimized)
        {
            DSNs = new ObservableCollection<string>();
            Providers = new ObservableCollection<DataProviderType>();
            // Sentinel "Select" entry, always placed first in Providers and used to mean that no
            // provider has been chosen.
            _SelectProvider = new DataProviderType();
            _SelectProvider.ProviderGUID = "Select";
            _SelectProvider.Name = "Select";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            ButtonText = "Add";
            PopulateDSN();
            LoadProviders();
            _EventAggregator.GetEvent<ReloadProvidersEvent>().Subscribe(LoadProviders);
            this.PropertyChanged += new PropertyChangedEventHandler(ODBCDSNPopupViewModel_PropertyChanged);

        }

        private void ODBCDSNPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each time the popup is restored to Normal, FocusStart is dropped to false and raised
            // back to true after a 100 ms sleep on a worker thread, so listeners see a fresh
            // false-to-true change even if it was already true. RunWorkerCompleted runs on the
            // synchronization context captured when RunWorkerAsync is called, so the true
            // assignment happens back on that thread.
            if (e.PropertyName == "WindowState" && this.WindowState == Client.Infrastructure.PopupWindowState.Normal)
            {
                this.FocusStart = false;

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += new DoWorkEventHandler(
                    delegate(object s, DoWorkEventArgs args)
                    {
                        System.Threading.Thread.Sleep(100);
                    });
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate(object s, RunWorkerCompletedEventArgs args)
                    {

                        this.FocusStart = true;

                    });
                worker.RunWorkerAsync();

            }
        }
        #region PopupBase Properties/Commands
        /// <summary>
        /// Defaults to true. It is copied into every ODBCDSNConnection built by Connection and
        /// restored by its setter, and ClearCommand does not reset it.
        /// </summary>
        private bool _perstistConnection = true;
        public bool PersistConnection
        {
            get
            {
                return _perstistConnection;
            }
            set
            {
                _perstistConnection = value;
                base.OnPropertyChanged("PersistConnection");
            }
        }

        private string _UserName;
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
                base.OnPropertyChanged("UserName");
            }
        }
        #endregion
        #region Members

        #region DataProvider

        /// <summary>
        /// The string parameter is unused; it only lets the method serve as the
        /// ReloadProvidersEvent handler. The provider source is resolved from the container on
        /// every call. The list is rebuilt in the same collection instance: sentinel first, then
        /// providers sorted by Name. The selection goes back to the sentinel even when a DSN is
        /// chosen, because DSN matching is not rerun here.
        /// </summary>
        private void LoadProviders(string noString = "")
        {
            // Guards against Providers having been set to null through its public setter.
            if (Providers == null)
                Providers = new ObservableCollection<DataProviderType>();

            IDataProviderProvider dp = _Container.Resolve<IDataProviderProvider>();
            Providers.Clear();
            
            List<DataProviderType> data = dp.Get();
            Providers.Add(_SelectProvider);
            foreach (DataProviderType type in data.OrderBy(k => k.Name))
            {
                Providers.Add(type);
            }
            SelectedProvider = _SelectProvider;
        }


        private ObservableCollection<DataProviderType> _Providers;
        public ObservableCollection<DataProviderType> Providers
        {
            get
            {
                return _Providers;
            }
            set
            {
                _Providers = value;
                base.OnPropertyChanged("Providers");
            }
        }



        /// <summary>
        /// Current choice bound to the form; _SelectProvider below is the fixed sentinel it falls
        /// back to.
        /// </summary>
        private DataProviderType _SelectedProvider;
        private DataProviderType _SelectProvider;
        public DataProviderType SelectedProvider
        {
            get
            {
                return _SelectedProvider;
            }
            set
            {
                _SelectedProvider = value;
                base.OnPropertyChanged("SelectedProvider");
            }
        }

        private string _DSNName;
        public string DSNName
        {
            get
            {
                return _DSNName;
            }
            set
            {
                _DSNName = value;
                base.OnPropertyChanged("DSNName");
                // A null, blank or placeholder DSN resets the provider to the sentinel without
                // touching ODBC. Otherwise the DSN's driver name drives keyword matching in
                // SelectProvider. The DSNName change is raised before the provider is updated.
                if (value == null || value.Trim() == "" || value == _Select)
                {
                    this.SelectedProvider = this._SelectProvider;
                    return;
                }
                // DriverName returns an empty string on failure. An empty driver name contains no
                // non-blank keyword, so in that case the current provider stays selected.
                string driver = DriverName(value);
                SelectProvider(driver);
            }
        }


        private RelayCommand _AddProviderCommand;
        public ICommand AddProviderCommand
        {
            get
            {
                return _AddProviderCommand ??
                    (_AddProviderCommand = new RelayCommand(param =>
                    {
                        // Resolves a provider manager view model from the container and asks the
                        // shell to show it by publishing OpenPopupWindow.
                        ProviderManagerPopupViewModel vm = _Container.Resolve<ProviderManagerPopupViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

                    }, param => true));
            }
        }
        #endregion
        #region DSN
        private string _Password;
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
                base.OnPropertyChanged("Password");
            }
        }




        private ObservableCollection<string> _DSNs;
        public ObservableCollection<string> DSNs
        {
            get
            {
                return _DSNs;
            }
            set
            {
                _DSNs = value;
                base.OnPropertyChanged("DSNs");
            }
        }




        /// <summary>
        /// Reads the value names under the machine-wide ODBC Data Sources key, each one a system
        /// DSN name, and adds them after the placeholder entry. Any exception is swallowed. That
        /// includes the NullReferenceException raised when OpenSubKey returns null for an absent
        /// key, and in that case the list keeps just the placeholder and DSNName is not reset. On
        /// success DSNName is set to the placeholder, which also resets the provider to the
        /// sentinel.
        /// </summary>
        private void PopulateDSN()
        {
            try
            {
                this.DSNs.Clear();
                RegistryKey l = Registry.LocalMachine;
                RegistryKey k = l.OpenSubKey("SOFTWARE\\\\ODBC\\\\ODBC.INI\\\\ODBC Data Sources");
                DSNs.Add(_Select);
                foreach (string s in k.GetValueNames())
                {
                    this.DSNs.Add(s);
                }
                this.DSNName = _Select;
                // Both registry keys are closed once the names have been copied.
                k.Close();
                k = null;
                l.Close();
                l = null;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Asks ODBCManager for the system DSN with this name and returns its driver name. Any
        /// failure yields an empty string, which SelectProvider treats as matching nothing.
        /// </summary>
        public string DriverName(string name)
        {
            try
            {
                ODBCDSN dsn = ODBCManager.GetSystemDSN(name);
                return dsn.GetDSNDriverName();
            }
            catch (Exception)
            {
                return "";
            }
        }
        private RelayCommand _RefreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                return _RefreshCommand ??
                    (_RefreshCommand = new RelayCommand(param =>
                    {
                        // Reloading also sets DSNName back to the placeholder, so the current DSN
                        // and provider choice are lost. It is the only way to see a DSN just
                        // created through AddDSNCommand.
                        this.PopulateDSN();
                    }, param => true));
            }
        }

        /// <summary>
        /// With a driver name, every provider is scored by MatchCount and the highest positive
        /// score wins. The strict comparison keeps the earliest provider on a tie, which is the
        /// alphabetically first because LoadProviders sorts by Name. If nothing scores above zero,
        /// the current selection is left as it is. With null, it clears _DatabaseID and sets the
        /// button back to "Add", which switches AddCommand from update to insert.
        /// </summary>
        private void SelectProvider(string driver = null)
        {
            if (driver == null)
            {
                this._DatabaseID = null;
                this.ButtonText = "Add";
                this.SelectedProvider = this._SelectedProvider;
                return;
            }
            DataProviderType selected = null;
            int maxMatch = -1;
            int tempMatchCount;
            foreach (DataProviderType provider in _Providers)
            {
                tempMatchCount = this.MatchCount(driver, provider.DriverKeyWords);
                if (tempMatchCount > 0 && tempMatchCount > maxMatch)
                {
                    selected = provider;
                    maxMatch = tempMatchCount;
                }
            }
            if (selected != null)
                this.SelectedProvider = selected;

        }

        /// <summary>
        /// Scores how specifically a keyword list matches a driver name. Among keywords found as
        /// case-insensitive substrings of the name, it returns the largest word count, or -1 if
        /// none match. Example: driver "SQL Server Native Client 11.0" with keys "SQL" and "sql
        /// server native" scores 1 and 3, so 3 is returned, and a provider listing the longer
        /// phrase beats one with only "SQL".
        /// </summary>
        private int MatchCount(string driverName, string[] keys)
        {
            int best = -1;
            driverName = driverName.ToUpper().Trim();
            string[] tempKeys;
            foreach (string key in keys)
            {
                if (driverName.Contains(key.ToUpper().Trim()))
                {
                    // Words are counted by splitting on single spaces, so a key with a double
                    // space such as "A  B" counts as 3 pieces.
                    tempKeys = key.Trim().Split(' ');
                    if (tempKeys.Length > best)
                        best = tempKeys.Length;
                }
            }
            return best;
        }


        private RelayCommand _AddDSNCommand;
        public ICommand AddDSNCommand
        {
            get
            {
                return _AddDSNCommand ??
                    (_AddDSNCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Opens the Windows ODBC Data Source Administrator so the user can
                            // create a DSN. It prefers the SysWOW64 copy, which on 64-bit Windows
                            // is the 32-bit administrator, and falls back to System32. If neither
                            // file exists, an error message is published. Any other failure, such
                            // as windir being unset, is swallowed silently.
                            string systemDirectory = System.Environment.GetEnvironmentVariable("windir");
                            if(!systemDirectory.EndsWith("\\"))
                                systemDirectory += "\\";

                            string syswow64 = systemDirectory + "SysWOW64\\odbcad32.exe";
                            if(System.IO.File.Exists(syswow64))
                            {
                                Process.Start(syswow64);
                            }
                            else
                            {
                                string system32 = systemDirectory + "System32\\odbcad32.exe";
                                if(System.IO.File.Exists(system32))
                                    Process.Start(system32);
                                else
                                {
                                    string message = "Unable to find the Windows ODBC Manager.  Please open the ODBC manager through the windows control panel.";
                                    Message msg = new Message()
                                    {
                                        Title = "Error",
                                        MessageContents = message

                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                            }

                                
                        }
                        catch (Exception)
                        {
                        }
                    }, param => true));
            }
        }
        #endregion
        #endregion
        #region Database
        /// <summary>
        /// Returns one line per problem, or an empty string when the form is valid; AddCommand
        /// treats any non-empty result as failure. Example: a blank ConnectionName together with
        /// the placeholder DSN gives both lines.
        /// </summary>
        private string Validate()
        {
            string returnString = "";
            if (_ConnectionName == null || _ConnectionName.Trim() == "")
            {
                returnString += "Connection Name must be populated.\n";
            }
            if (_DSNName == _Select)
            {
                returnString += "DSN Name must be selected.\n";
            }
            return returnString;
        }

        public string ConnectionName
        {
            get
            {
                return _ConnectionName;
            }
            set
            {
                _ConnectionName = value;
                base.OnPropertyChanged("ConnectionName");
            }
        }
        /// <summary>
        /// Null means the connection is new and AddCommand inserts; a value means the stored record
        /// with that ID is updated. SetProvider sets it, and ClearCommand and SelectProvider(null)
        /// clear it.
        /// </summary>
        private int? _DatabaseID;

        /// <summary>
        /// Builds a fresh ODBCDSNConnection snapshot from the form on each read, so later edits do
        /// not change a copy that has already been serialized. A blank password becomes an empty
        /// char array, and a blank user name becomes an empty string.
        /// </summary>
        private ODBCDSNConnection Connection
        {
            get
            {
                ODBCDSNConnection connection = new ODBCDSNConnection();
                connection.DSNName = _DSNName;
                if (_Password == null || _Password.Trim() == "")
                    connection.Password = new char[0];
                else
                    connection.Password = _Password.ToCharArray();
                if (_UserName == null || _UserName.Trim() == "")
                    connection.UserName = "";
                else
                    connection.UserName = _UserName;
                connection.ConnectionName = _ConnectionName;
                connection.Provider = _SelectedProvider;
                connection.SchemaName = _SchemaName;
                connection.PersistConnection = this.PersistConnection;
                return connection;
            }
            set
            {
                // DSNName is assigned first because its setter auto-selects a provider from the
                // driver. The loop below then overrides that choice with the provider whose GUID
                // matches the stored one, so the saved choice wins. If no loaded provider has that
                // GUID, the auto-matched or sentinel provider remains.
                DSNName = value.DSNName;
                Password = new string(value.Password);
                UserName = value.UserName;
                SchemaName = value.SchemaName;
                PersistConnection = value.PersistConnection;
                // Set through the field, so no change notification is raised; SetProvider sets the
                // ConnectionName property right afterwards.
                this._ConnectionName = value.ConnectionName;
                
                foreach (DataProviderType pType in this.Providers)
                {
                    if (pType.ProviderGUID == value.Provider.ProviderGUID)
                    {
                        SelectedProvider = pType;
                    }
                }
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged.
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }
        
        /// <summary>
        /// "Add" for a new connection and "Update" once an existing record has been loaded.
        /// </summary>
        private string _ButtonText;
        public string ButtonText
        {
            get
            {
                return _ButtonText;
            }
            set
            {
                _ButtonText = value;
                OnPropertyChanged("ButtonText");
            }
        }

       
        /// <summary>
        /// Loads an existing saved source into the form, and ignores null. The XML char array is
        /// turned into a string, deserialized as ODBCDSNConnection and applied through Connection.
        /// ConnectionName is then set from s.Name, overriding the name inside the XML. ButtonText
        /// changes only when DatabaseID has a value; otherwise it is left as it was.
        /// </summary>
        public override void SetProvider(ProviderSource s)
        {

            if (s == null)
                return;

            if (s.DatabaseID.HasValue)
                this.ButtonText = "Update";

            this._DatabaseID = s.DatabaseID;
            this.UserID = s.UserID;
            this.GroupID = s.GroupID;

            using (StringReader stringReader = new StringReader(new string(s.XML)))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ODBCDSNConnection));
                ODBCDSNConnection connection = (ODBCDSNConnection)xmlSerializer.Deserialize(stringReader);
                this.Connection = connection;
                this.ConnectionName = s.Name;
            }
        }

        #region Commands

        #region Add/Update
        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ??
                    (_AddCommand = new RelayCommand(param =>
                    {
                        // On validation errors, a message is published and nothing is saved.
                        string errors = Validate();
                        if (errors.Length > 0)
                        { 
                            // error message popup
                            Message message = new Message()
                            {
                                Title = "Error",
                                MessageContents = errors
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            return;
                        }
                        try
                        {
                            // Serialization runs on the calling thread before the worker starts,
                            // so the saved XML reflects the form at click time. A serialization
                            // exception lands in the catch below.
                            StringBuilder sb = new StringBuilder();
                            using (StringWriter sw = new StringWriter(sb))
                            {
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ODBCDSNConnection));
                                xmlSerializer.Serialize(sw, this.Connection);

                            }
                           

                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;
                            // This GUID ties the opened status dialog to the StatusDialogCanceled
                            // event published when the worker finishes.
                            string processID = System.Guid.NewGuid().ToString();
                            OpenStatusEvent ev = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Saving Connection",
                                Title = "Saving: " + this.DSNName
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ev);
                            
                           
                            IProviderSourceProvider database = _Container.Resolve<IProviderSourceProvider>();
                            // Built on the calling thread. CreateDate is set to the current time
                            // even for an update, and ProviderType records the full type name of
                            // ODBCDSNConnection.
                            var source = new PriraVik.BusinessObjects.ProviderSource();
                            source.CreateDate = DateTime.Now;
                            source.DatabaseID = this._DatabaseID;
                            source.GroupID = this.GroupID;
                            source.Name = this.ConnectionName;
                            source.ProviderType = typeof(PriraVik.Desktop.Import.ODBCDatabase.ODBCDSNConnection).FullName;
                            source.UserID = this.UserID;
                            source.XML = sb.ToString().ToCharArray();
                            
                            worker.DoWork += new DoWorkEventHandler(
                                delegate(object s, DoWorkEventArgs args)
                                {

                                    // _DatabaseID is read when the worker runs, not taken from
                                    // source.DatabaseID. Exceptions thrown by Insert or Update are
                                    // captured by BackgroundWorker and arrive as args.Error in the
                                    // completed handler, not in the catch below.
                                    if (this._DatabaseID != null)
                                    {
                                        database.Update(source);
                                    }
                                    else
                                    {
                                        database.Insert(source);
                                    }
                                    
                                });
                            // The status dialog is closed either way; the form is cleared and
                            // minimized only when Insert/Update succeeded, else args.Error is shown.
                            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                                delegate(object s, RunWorkerCompletedEventArgs args)
                                {
                                    StatusCancel endStatus = new StatusCancel()
                                    {
                                        JobGUID = processID
                                    };
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(endStatus);
                                    if (args.Error != null)
                                    {
                                        Message em = new Message() { Title = "Database Error", MessageContents = "Error" + args.Error.Message };
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                        return;
                                    }

                                    // Clearing also resets DatabaseID to null, so the next save is
                                    // an insert.
                                    this.ClearCommand.Execute(null);
                                    this.WindowState = Client.Infrastructure.PopupWindowState.Minimized;
                                }
                            );
                            worker.RunWorkerAsync();
                        }
                        catch (Exception e)
                        {
                            Message msg = new Message()
                            {
                                Title = "Database Error",
                                MessageContents = "Error" + e.Message.ToString()

                            };
                            // Reached only for failures before RunWorkerAsync returns, such as XML
                            // serialization or resolving the provider source.
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    }, param => true));
            }
        }
        #endregion

        #region Test
        private RelayCommand _TestCommand;
        public ICommand TestCommand
        {
            get
            {
                return _TestCommand ??
                    (_TestCommand = new RelayCommand(param =>
                    {
                        // Shared between the DoWork and completed delegates through the closure;
                        // it is written on the worker thread and read after completion.
                        var status = "";
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        string processID = System.Guid.NewGuid().ToString();
                        OpenStatusEvent ev = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Connecting to database",
                            Title = "Testing connection"
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ev);

                        worker.DoWork += new DoWorkEventHandler(
                            delegate(object s, DoWorkEventArgs args)
                            {
                                // Built from the current properties. Example: DSN "Sales", user
                                // "user1", password "pw" gives "DSN=Sales;Uid=user1;Pwd=pw;".
                                // Whatever TestConnection.Test returns is shown as the message
                                // text.
                                var connString = "DSN=" + this.DSNName + ";Uid=" + this.UserName + ";Pwd=" + this.Password + ";";
                                status = TestConnection.Test(connString);
                            }
                        );


                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate(object s, RunWorkerCompletedEventArgs args)
                            {
                                StatusCancel endStatus = new StatusCancel()
                                {
                                    JobGUID = processID
                                };
                                // The status dialog is closed before the result is shown.
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(endStatus);

                                var message = new Message()
                                {
                                    Title = "Connection Status",
                                    MessageContents = status
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                            }
                        );
                        worker.RunWorkerAsync();
                    }, param => true));
            }
        }
        #endregion

        #region Clear
        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ??
                    (_ClearCommand = new RelayCommand(param =>
                    {
                        // FocusStart is toggled around the reset. Setting DSNName to the
                        // placeholder also resets the provider to the sentinel through its setter.
                        // PersistConnection, UserID and GroupID are not reset.
                        this.FocusStart = false;
                        DatabaseID = null;
                        ButtonText = "Add";
                        SchemaName = "";
                        DSNName = _Select;
                        Password = "";
                        UserName = "";
                        ConnectionName = "";
                        this.FocusStart = true;
                        
                    }, param => true));
            }
        }
        #endregion
        #endregion
        #endregion

        private string _SchemaName;
        public string SchemaName
        {
            get
            {
                return _SchemaName;
            }
            set
            {
                _SchemaName = value;
                base.OnPropertyChanged("SchemaName");
            }
        }

        /// <summary>
        /// Placeholder text. It is the first DSNs entry and means no DSN was chosen in the DSNName
        /// setter and in Validate. As a field initializer, it is already set when the constructor
        /// calls PopulateDSN.
        /// </summary>
        private string _Select = "Select DSN";
        /// <summary>
        /// Backing field for ConnectionName, read directly by Validate and by the Connection
        /// getter.
        /// </summary>
        private string _ConnectionName;
    }
}
