/*
 * Drives a multi-step wizard that copies tables from a source database (SQL Server, SQL CE file,
 * Access file or one of the built-in connections) to a destination database. Every bound property
 * writes straight into the shared DatabaseModel, and the driver setters switch groups of
 * visibility properties so the view shows the matching connection fields. Next validates the
 * current tab and advances through tabs 0, 1, 2 and then 5. Entering tab 2 loads source and
 * destination tables on a background worker, and finishing on tab 5 snapshots the selected tables
 * into the model. It then saves the model to the settings folder, starts the copy on another
 * worker while showing tab 6, or both. Database name lists refresh on background workers whenever
 * credentials or authentication change, and messages and status dialogs are published through the
 * event aggregator.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.DatabaseCopy.Business.Models;
using PriraVik.DatabaseCopy.Data;
using PriraVik.DatabaseCopy.Data.Enums;
using PriraVik.DatabaseCopy.Desktop.Properties;
using PriraVik.DatabaseCopy.Desktop.Views;
using PriraVik.Encryption;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.DatabaseCopy.Desktop.ViewModels
{
    /// <summary>
    /// View model for the wizard popup; the base constructor receives the view, container, window
    /// title, module title, module name and the initial Normal window state, and WindowState set
    /// here to Closed is what closes the popup.
    /// </summary>
    public class WizardPopupViewModel : PopupViewModelBase, IWizardPopupViewModel
    {
        #region Private Properties
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private MainViewModel _Parent;
        /// <summary>
        /// Data-access helper used for SQL Server database lists, SQL Server-type source tables,
        /// every destination table list and SQL Server-type copies; the refresh workers call it
        /// from background threads.
        /// </summary>
        private MSSQL _mssql;
        /// <summary>
        /// SQL CE helper, used to check a .sdf file and password, read CE source tables and run
        /// copies into a CE destination.
        /// </summary>
        private MSSQLCe _mssqlCE;
        /// <summary>
        /// Access helper, used only on the source side to check the file and credentials and to
        /// read tables.
        /// </summary>
        private MSAccess _msAccess;
        #endregion

        #region Commands
        private RelayCommand _OpenSourceDatabaseFileCommand;
        private RelayCommand _OpenTargetCEFileCommand;
        private RelayCommand _CheckUnCheckAllCommand;
        private RelayCommand _CopyOptionsCommand;
        /// <summary>
        /// Database names returned by the last source refresh; set to null when a refresh throws,
        /// and read by GetDefaultDatabaseForComboBox to pick a default.
        /// </summary>
        private string[] _sourceDatabaseList;
        /// <summary>
        /// Destination counterpart of _sourceDatabaseList; DoCopyWork searches it to decide whether
        /// the destination database is new, so it must be non-null when a SQL Server-type copy
        /// starts.
        /// </summary>
        private string[] _targetDatabaseList;
        private RelayCommand _SourceDatabaseRefreshCommand;
        private RelayCommand _TargetDatabaseRefreshCommand;
        /// <summary>
        /// Table the view has selected; CopyOptionsCommand hands it to the mapping popup.
        /// </summary>
        private TableInfo _CurrentSelectedTable;
        /// <summary>
        /// Source tables shown on tab 2; LoadSourceTables attaches a Selected-change handler to
        /// each item so the select-all box follows individual clicks.
        /// </summary>
        private ObservableCollection<TableInfo> _SourceTables;
        /// <summary>
        /// Tri-state summary of DeleteRows across SourceTables: true when every table deletes,
        /// false when none does, null when mixed.
        /// </summary>
        private bool? _IsDeleteDestinationTableData;
        private ObservableCollection<TableInfo> _TargetTables;
        private ObservableCollection<string> _TargetTableNames;
        private RelayCommand _BackCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _EditMappingsCommand;
        private RelayCommand _NextCommand;
        #endregion

        /// <summary>
        /// Window that opened the wizard; it must be set before a finish with SaveWizardData,
        /// because the save step calls Parent.LoadHistoryItems to refresh the saved-copy history.
        /// </summary>
        public MainViewModel Parent
        {
            get { return _Parent; }
            set
            {
                _Parent = value;
            }
        }

        /// <summary>
        /// The copy settings edited by the wizard; most other properties are thin wrappers over
        /// this object, but the setter only raises DatabaseModel, so SetDatabaseCopyModel reassigns
        /// the wrappers afterwards to make their bindings and visibilities follow.
        /// </summary>
        public DatabaseCopyModel DatabaseModel
        {
            get { return _databaseCopyModel; }
            set
            {
                _databaseCopyModel = value;
                OnPropertyChanged("DatabaseModel");
            }

        }
        /// <summary>
        /// Created with the view model so SetDefaults, called from the constructor, has a model to
        /// write into.
        /// </summary>
        private DatabaseCopyModel _databaseCopyModel = new DatabaseCopyModel();
        private string _SummaryText = "";
        /// <summary>
        /// Wizard tab: 0 source, 1 destination, 2 table selection, 5 save or run choice, 6 copy in
        /// progress; Next and Back jump between 2 and 5, so tabs 3 and 4 are skipped.
        /// </summary>
        private int _currentTabItemIndex = 0;
        /// <summary>
        /// These initial visibilities match the SQL Server source and destination that SetDefaults
        /// selects, since SetDefaults writes the driver into the model without running the driver
        /// setters.
        /// </summary>
        private System.Windows.Visibility _SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _TargetSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Visible;
        private System.Windows.Visibility _TargetSQLServerAuthenticationVisiblity = System.Windows.Visibility.Visible;
        private System.Windows.Visibility _SourceServerNamePanelVisiblity = System.Windows.Visibility.Visible;
        private Visibility _OpenSourceDatabaseFileVisibility = System.Windows.Visibility.Hidden;
        private Visibility _OpenTargetCEFileVisibility = System.Windows.Visibility.Hidden;
        /// <summary>
        /// Set while CheckUnCheckAllCommand writes Selected on each table, so the per-table handler
        /// does not recompute the select-all box halfway through the loop.
        /// </summary>
        private bool _checkUnCheckInProgress = false;
        /// <summary>
        /// Tri-state select-all box: true all tables selected, false none, null some.
        /// </summary>
        private bool? _CheckAllIsChecked = false;
        /// <summary>
        /// The data-access helpers are created before SetDefaults because SetDefaults starts
        /// database-list workers that call _mssql.
        /// </summary>
        public WizardPopupViewModel(IWizardPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "SQL Server Import and Export Wizard", "Database Copy", "Database Copy Module", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _mssql = new MSSQL();
            _msAccess = new MSAccess();
            _mssqlCE = new MSSQLCe();

            // Puts SQL Server and the local server "." on both sides with Windows authentication,
            // and starts silent database-list refreshes.
            this.SetDefaults();

            System.Exception retrieveSettingsEx;
            // GetToolBoxSettings returns false only together with the caught exception, which is
            // logged at Information priority; the wizard still opens, and ToolboxSettings.settings
            // stays as the failed load left it.
            if (false == GetToolBoxSettings(out retrieveSettingsEx))
            {
                if (retrieveSettingsEx != null)
                {
                    _Logger.Log("Unable to retrieve Toolbox Database Settings", this.ModuleName, Priority.Medium, 0, TraceEventType.Information);
                }
            }

        }

        public string SummaryText
        {
            get
            {
                return _SummaryText;
            }
            set
            {
                _SummaryText = value;
                OnPropertyChanged("SummaryText");
            }
        }

        private void _mssql_CopyDataRowAction(DatabaseCopyModel model)
        {

        }

        /// <summary>
        /// The setter only stores and notifies; callers that change the tab call
        /// UpdateNavigationCommandVisibility themselves so the Back and Next buttons follow.
        /// </summary>
        public int CurrentTabItemIndex
        {
            get
            {
                return _currentTabItemIndex;
            }
            set
            {
                _currentTabItemIndex = value;
                OnPropertyChanged("CurrentTabItemIndex");
            }
        }

        /// <summary>
        /// Shares UserName with SourceUserName but reads as empty unless the Access credential
        /// panel is visible, so Validate passes no stale user name from another driver to the
        /// Access check.
        /// </summary>
        public string SourceAccessUserName
        {
            get
            {
                return (this.SourceSQLAccessAuthenticationVisibility == System.Windows.Visibility.Visible) ? this.DatabaseModel.SourceDatabase.UserName : "";
            }
            set
            {
                this.DatabaseModel.SourceDatabase.UserName = value;
                OnPropertyChanged("SourceAccessUserName");
            }
        }

        /// <summary>
        /// Same Password field as SourcePassword and SourceSQLCEPassword; gated on the Access panel
        /// being visible, so each driver panel only reads the password when it is showing.
        /// </summary>
        public string SourceSQLAccessPassword
        {
            get
            {
                return (this.SourceSQLAccessAuthenticationVisibility == System.Windows.Visibility.Visible) ? this.DatabaseModel.SourceDatabase.Password : "";
            }
            set
            {
                this.DatabaseModel.SourceDatabase.Password = value;
                OnPropertyChanged("SourceSQLAccessPassword");
            }
        }

        /// <summary>
        /// Gated on the SQL CE panel being visible; Validate passes this to the CE file check, so a
        /// hidden panel contributes an empty password.
        /// </summary>
        public string SourceSQLCEPassword
        {
            get
            {
                return (this.SourceSQLCEAuthenticationVisibility == System.Windows.Visibility.Visible) ? this.DatabaseModel.SourceDatabase.Password : "";
            }
            set
            {
                this.DatabaseModel.SourceDatabase.Password = value;
                OnPropertyChanged("SourceSQLCEPassword");
            }
        }

        /// <summary>
        /// Same field as TargetPassword but without a visibility gate, and unlike TargetPassword
        /// the setter does not start a database-list refresh.
        /// </summary>
        public string TargetSQLCEPassword
        {
            get
            {
                return this.DatabaseModel.DestinationDatabase.Password;
            }
            set
            {
                this.DatabaseModel.DestinationDatabase.Password = value;
                OnPropertyChanged("TargetSQLCEPassword");
            }
        }

        /// <summary>
        /// The visibility properties below are plain notifying storage; SourceDriver and
        /// TargetDriver set them as a group whenever the driver changes.
        /// </summary>
        public System.Windows.Visibility SourceSQLAccessAuthenticationVisibility
        {
            get
            {
                return this._SourceSQLAccessAuthenticationVisibility;
            }

            set
            {
                this._SourceSQLAccessAuthenticationVisibility = value;
                OnPropertyChanged("SourceSQLAccessAuthenticationVisibility");
            }
        }
        public System.Windows.Visibility SourceSQLCEAuthenticationVisibility
        {
            get
            {
                return this._SourceSQLCEAuthenticationVisibility;
            }

            set
            {
                this._SourceSQLCEAuthenticationVisibility = value;
                OnPropertyChanged("SourceSQLCEAuthenticationVisibility");
            }
        }

        public System.Windows.Visibility TargetSQLCEAuthenticationVisibility
        {
            get
            {
                return this._TargetSQLCEAuthenticationVisibility;
            }

            set
            {
                this._TargetSQLCEAuthenticationVisibility = value;
                OnPropertyChanged("TargetSQLCEAuthenticationVisibility");
            }
        }


        public System.Windows.Visibility SourceSQLServerAuthenticationVisiblity
        {
            get
            {
                return this._SourceSQLServerAuthenticationVisiblity;
            }

            set
            {
                this._SourceSQLServerAuthenticationVisiblity = value;
                OnPropertyChanged("SourceSQLServerAuthenticationVisiblity");
            }
        }

        public System.Windows.Visibility TargetSQLServerAuthenticationVisiblity
        {
            get
            {
                return this._TargetSQLServerAuthenticationVisiblity;
            }

            set
            {
                this._TargetSQLServerAuthenticationVisiblity = value;
                OnPropertyChanged("TargetSQLServerAuthenticationVisiblity");
            }
        }

        public System.Windows.Visibility SourceServerNamePanelVisiblity
        {
            get
            {
                return this._SourceServerNamePanelVisiblity;
            }

            set
            {
                this._SourceServerNamePanelVisiblity = value;
                OnPropertyChanged("SourceServerNamePanelVisiblity");
            }
        }

        /// <summary>
        /// Shows the browse button for file-based source drivers (SQL CE and Access) and hides it
        /// for server-based ones.
        /// </summary>
        public Visibility OpenSourceDatabaseFileVisibility
        {
            get
            {
                return this._OpenSourceDatabaseFileVisibility;
            }

            set
            {
                this._OpenSourceDatabaseFileVisibility = value;
                OnPropertyChanged("OpenSourceDatabaseFileVisibility");
            }
        }
        public Visibility OpenTargetCEFileVisibility
        {
            get
            {
                return this._OpenTargetCEFileVisibility;
            }

            set
            {
                this._OpenTargetCEFileVisibility = value;
                OnPropertyChanged("OpenTargetCEFileVisibility");
            }
        }


        #region Get Toolbox Settings
        /// <summary>
        /// Loads the named "Database" settings collection at the machine or user level from the
        /// settings context and copies its values into the shared static ToolboxSettings.settings,
        /// which the Toolbox driver branches in TargetDriver, Validate, InitializeSourceTableList
        /// and DoCopyWork read later.
        /// </summary>
        private bool GetToolBoxSettings(out System.Exception exception)
        {
            exception = null;
            // Get Settings initially
            var settingsData = _Container.Resolve<ISettingsCollection>("Database");
            // With no settings collection registered the method returns true and leaves
            // ToolboxSettings.settings untouched.
            if (settingsData != null)
            {
                ISettingsContext settingsContext = _Container.Resolve<ISettingsContext>();

                SettingsImplementationLevel impLevel = settingsContext.ImplementationLevel;
                // Stays empty for any implementation level other than Machine or User, and Load is
                // still called with it.
                string impLevelName = "";
                // Any exception thrown while loading or reading the values is caught and handed
                // back through the out parameter with a false result.
                try
                {
                    if (settingsContext.ImplementationLevel == SettingsImplementationLevel.Machine)
                    {
                        impLevelName = settingsContext.MachineName;
                    }
                    else if (settingsContext.ImplementationLevel == SettingsImplementationLevel.User)
                    {
                        impLevelName = settingsContext.UserName;
                    }

                    settingsData.Load(impLevel, impLevelName);
                    // A fresh settings object replaces the shared one before any field is filled,
                    // so a failure part way leaves a partly filled object in place.
                    ToolboxSettings.settings = new ToolboxSettings();
                    ToolboxSettings.settings.provider = settingsData.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value;
                    // Only these two provider strings set databaseType; any other provider leaves
                    // databaseType at the value a new ToolboxSettings starts with.
                    if (ToolboxSettings.settings.provider == "System.Data.SqlServerCe.4.0")
                    {
                        ToolboxSettings.settings.databaseType = ToolboxSettings.DatabaseType.SqlCe;
                    }
                    if (ToolboxSettings.settings.provider == "System.Data.SqlClient")
                    {
                        ToolboxSettings.settings.databaseType = ToolboxSettings.DatabaseType.SqlServer;
                    }
                    // Each remaining value is looked up by its own fixed key in
                    // settingsData.Values.
                    ToolboxSettings.settings.password = settingsData.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value;
                    ToolboxSettings.settings.userName = settingsData.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value;
                    ToolboxSettings.settings.databasePath = settingsData.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value;
                    ToolboxSettings.settings.databaseName = settingsData.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value;
                    ToolboxSettings.settings.dataSourceName = settingsData.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value;
                    // Port defaults to 0 and is overwritten only when the stored text parses as an
                    // Int32; for example "1433" gives 1433 and "abc" or an empty value leaves 0.
                    ToolboxSettings.settings.port = 0;
                    int port = 0;
                    if (Int32.TryParse(settingsData.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value, out port))
                    {
                        ToolboxSettings.settings.port = port;
                    }
                    ToolboxSettings.settings.networkLibrary = settingsData.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value;
                    ToolboxSettings.settings.additionalParamters = settingsData.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value;
                    ToolboxSettings.settings.initialCatalog = settingsData.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value;
                    // The four flags are read through ValueBool rather than the string Value.
                    ToolboxSettings.settings.integratedSecurity = settingsData.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").ValueBool;
                    ToolboxSettings.settings.trustedConnection = settingsData.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").ValueBool;
                    ToolboxSettings.settings.mars = settingsData.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").ValueBool;
                    ToolboxSettings.settings.localDB = settingsData.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").ValueBool;

                    return true;
                }
                catch (System.Exception ex)
                {
                    exception = ex;
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region commands

        /// <summary>
        /// Each command is created on first access and then reused; every CanExecute delegate in
        /// this class returns true.
        /// </summary>
        public ICommand OpenSourceDatabaseFileCommand
        {
            get
            {
                if (_OpenSourceDatabaseFileCommand == null)
                {
                    _OpenSourceDatabaseFileCommand = new RelayCommand(
                        param => this.OpenSourceDatabaseFileExecute(param),
                        param => true);
                }
                return this._OpenSourceDatabaseFileCommand;
            }
        }

        public ICommand OpenTargetCEFileCommand
        {
            get
            {
                if (_OpenTargetCEFileCommand == null)
                {
                    _OpenTargetCEFileCommand = new RelayCommand(
                        param => this.OpenTargetCEFileExecute(param),
                        param => true);
                }
                return this._OpenTargetCEFileCommand;
            }
        }
        /// <summary>
        /// Derives the select-all state from the tables' Selected flags: with 5 tables, 5 selected
        /// gives true, 2 gives null (mixed) and 0 gives false; an empty list also gives true
        /// because 0 equals Count.
        /// </summary>
        private void UpdateCheckAllTablesCheckBox()
        {

            int checkCount = 0;
            foreach (TableInfo ti in this.SourceTables)
            {
                if (ti.Selected == true)
                    checkCount++;
            }
            if (checkCount == this.SourceTables.Count)
            {
                this.CheckAllIsChecked = true;
            }
            else if (checkCount > 0)
            {
                this.CheckAllIsChecked = null;
            }
            else
            {
                this.CheckAllIsChecked = false;
            }
        }
        /// <summary>
        /// Reads CheckAllIsChecked after the checkbox binding has already written the clicked
        /// value, so true selects every table, false clears them, and the mixed (null) state also
        /// clears them.
        /// </summary>
        public ICommand CheckUnCheckAllCommand
        {
            get
            {
                if (this._CheckUnCheckAllCommand == null)
                {
                    this._CheckUnCheckAllCommand = new RelayCommand(
                        (param) =>
                        {
                            foreach (var table in this.SourceTables)
                            {
                                _checkUnCheckInProgress = true;
                                if (this.CheckAllIsChecked == null)
                                {
                                    table.Selected = false;
                                }
                                else
                                {
                                    table.Selected = (bool)this.CheckAllIsChecked;
                                }
                                _checkUnCheckInProgress = false;
                            }
                            // Raised once after the loop so the tab 2 list refreshes.
                            this.OnPropertyChanged("SourceTables");

                        }, (param) => true);

                }
                return this._CheckUnCheckAllCommand;
            }
        }
        /// <summary>
        /// Resolves a new mapping popup on every run, passes this wizard as its Parent and the
        /// highlighted table as CurrentTable, and asks the shell to show it through the
        /// OpenPopupWindow event.
        /// </summary>
        public ICommand CopyOptionsCommand
        {
            get
            {
                if (this._CopyOptionsCommand == null)
                {
                    this._CopyOptionsCommand = new RelayCommand(
                        (param) =>
                        {
                            var popup = _Container.Resolve<EditMappingsPopupViewModel>();
                            popup.Parent = this;
                            popup.CurrentTable = this.CurrentSelectedTable;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                        }, (param) => true);
                }
                return this._CopyOptionsCommand;
            }
        }
        public bool? CheckAllIsChecked
        {
            get
            {
                return _CheckAllIsChecked;
            }
            set
            {
                _CheckAllIsChecked = value;
                OnPropertyChanged("CheckAllIsChecked");
            }
        }
        /// <summary>
        /// Back starts hidden because the wizard opens on tab 0.
        /// </summary>
        private Visibility _BackCommandVisible = Visibility.Hidden;
        public Visibility BackCommandVisible
        {
            get
            {
                return this._BackCommandVisible;
            }
            set
            {
                this._BackCommandVisible = value;
                OnPropertyChanged("BackCommandVisible");
            }
        }
        private Visibility _NextCommandVisible = Visibility.Visible;
        public Visibility NextCommandVisible
        {
            get
            {
                return this._NextCommandVisible;
            }
            set
            {
                this._NextCommandVisible = value;
                OnPropertyChanged("NextCommandVisible");
            }
        }

        /// <summary>
        /// Shown only while the copy runs on tab 6; CopyCompleted collapses it again.
        /// </summary>
        private Visibility _CancelCommandVisible = Visibility.Collapsed;
        public Visibility CancelCommandVisible
        {
            get
            {
                return this._CancelCommandVisible;
            }
            set
            {
                this._CancelCommandVisible = value;
                OnPropertyChanged("CancelCommandVisible");
            }
        }
        /// <summary>
        /// Made visible after a copy finishes or after a save-only finish.
        /// </summary>
        private Visibility _CloseButtonVisible = Visibility.Collapsed;
        public Visibility CloseButtonVisible
        {
            get
            {
                return this._CloseButtonVisible;
            }
            set
            {
                this._CloseButtonVisible = value;
                OnPropertyChanged("CloseButtonVisible");
            }
        }

        #endregion

        /// <summary>
        /// Writes into the model directly, not through the driver setters, so the visibility fields
        /// keep their SQL Server initial values.
        /// </summary>
        private void SetDefaults()
        {
            DatabaseModel.SourceDatabase.Driver = DriverType.SQLServer;
            DatabaseModel.SourceDatabase.ServerName = ".";
            DatabaseModel.SourceDatabase.DatabaseAuthentication = DatabaseAuthenticationType.Windows;
            DatabaseModel.DestinationDatabase.Driver = DriverType.SQLServer;
            DatabaseModel.DestinationDatabase.ServerName = ".";
            DatabaseModel.DestinationDatabase.DatabaseAuthentication = DatabaseAuthenticationType.Windows;

            // notifyOnException is false, so a server that is not reachable at startup leaves the
            // lists null without any status dialog or message.
            RefreshSourceDatabases(false);
            RefreshTargetDatabases(false);
        }

        /// <summary>
        /// Loads a saved copy definition into the wizard; the new model is assigned first and then
        /// the driver, authentication and server wrappers are reassigned so their visibility side
        /// effects run.
        /// </summary>
        public void SetDatabaseCopyModel(DatabaseCopyModel model)
        {
            this.DatabaseModel = model;
            // Credentials and the destination server name are captured first because the driver
            // setters clear UserName and Password on the same model object, and TargetDriver also
            // overwrites the destination server name; for example a saved SQL-authenticated target
            // with server "srv" gets "." from the SQLServer branch and is then restored to "srv".
            string sourceUserName = model.SourceDatabase.UserName;
            string sourcePassword = model.SourceDatabase.Password;
            string targetServerName = model.DestinationDatabase.ServerName;
            string targetUserName = model.DestinationDatabase.UserName;
            string targetPassword = model.DestinationDatabase.Password;
            if (model.SourceDatabase.Driver == DriverType.SQLServer)
            {
                this.SourceDriver = DriverType.SQLServer;

                this.SourceDatabaseAuthentication = model.SourceDatabase.DatabaseAuthentication;
                // Saved credentials are restored only for SQL authentication; with Windows
                // authentication they stay cleared.
                if (this.SourceDatabaseAuthentication == DatabaseAuthenticationType.SQLDatabaseAuthentication)
                {
                    this.SourceUserName = sourceUserName;
                    this.SourcePassword = sourcePassword;
                }
                this.SourceServerName = model.SourceDatabase.ServerName;
            }
            else if (model.SourceDatabase.Driver == DriverType.SQLCE)
            {
                this.SourceDriver = DriverType.SQLCE;
                this.SourceDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                this.SourceServerName = model.SourceDatabase.ServerName;
            }
            else if (model.SourceDatabase.Driver == DriverType.PELVAVIOExpressManager)
            {
                this.SourceDriver = DriverType.PELVAVIOExpressManager;
                this.SourceDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                this.SourceServerName = model.SourceDatabase.ServerName;
            }
            else if (model.SourceDatabase.Driver == DriverType.PriraVikToolbox)
            {
                this.SourceDriver = DriverType.PriraVikToolbox;
                this.SourceDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                this.SourceServerName = model.SourceDatabase.ServerName;
            }
            else if (model.SourceDatabase.Driver == DriverType.PriraVikProvidedSQLExpress)
            {
                this.SourceDriver = DriverType.PriraVikProvidedSQLExpress;
                this.SourceDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                this.SourceServerName = model.SourceDatabase.ServerName;
            }
            else
            {
                this.SourceDriver = DriverType.SQLAccess;
                this.SourceDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                this.SourceServerName = model.SourceDatabase.ServerName;
            }

            if (model.DestinationDatabase.Driver == DriverType.SQLServer)
            {
                this.TargetDriver = DriverType.SQLServer;
                this.TargetDatabaseAuthentication = model.DestinationDatabase.DatabaseAuthentication;
                if (this.TargetDatabaseAuthentication == DatabaseAuthenticationType.SQLDatabaseAuthentication)
                {
                    this.TargetUserName = targetUserName;
                    this.TargetPassword = targetPassword;
                }
                this.TargetServerName = targetServerName;
            }
            else
            {
                this.TargetDriver = DriverType.SQLCE;
                this.TargetDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                this.TargetServerName = targetServerName;
            }
        }

        /// <summary>
        /// Besides itself, raises the credential fields and SourceUserNamePasswordEnabled so the
        /// view re-enables or disables the user name and password boxes in one step.
        /// </summary>
        public DatabaseAuthenticationType SourceDatabaseAuthentication
        {
            get
            {
                return this.DatabaseModel.SourceDatabase.DatabaseAuthentication;
            }
            set
            {
                this.DatabaseModel.SourceDatabase.DatabaseAuthentication = value;
                OnPropertyChanged("SourceDatabaseAuthentication");
                OnPropertyChanged("SourcePassword");
                OnPropertyChanged("SourceUserName");
                OnPropertyChanged("SourceUserNamePasswordEnabled");
            }
        }
        /// <summary>
        /// One of a pair of radio-button properties over the same enum; each assignment also starts
        /// a silent database-list refresh, so a radio switch that writes both properties starts two
        /// refreshes.
        /// </summary>
        public bool SourceWindowsAuthenticationChecked
        {
            get
            {
                return this.SourceDatabaseAuthentication == DatabaseAuthenticationType.Windows ? true : false;
            }
            set
            {
                this.SourceDatabaseAuthentication = value ? DatabaseAuthenticationType.Windows : DatabaseAuthenticationType.SQLDatabaseAuthentication;
                OnPropertyChanged("SourceWindowsAuthenticationChecked");
                RefreshSourceDatabases(false);
            }
        }
        private TableInfo _MappingTable = null;
        public TableInfo MappingTable
        {
            get { return _MappingTable; }
            set
            {
                _MappingTable = value;
                OnPropertyChanged("MappingTable");
            }
        }
        /// <summary>
        /// Mirror of SourceWindowsAuthenticationChecked: true means SQL authentication, false means
        /// Windows.
        /// </summary>
        public bool SourceDatabaseAuthenticationChecked
        {
            get
            {
                return this.SourceDatabaseAuthentication == DatabaseAuthenticationType.SQLDatabaseAuthentication ? true : false;
            }
            set
            {
                this.SourceDatabaseAuthentication = value ? DatabaseAuthenticationType.SQLDatabaseAuthentication : DatabaseAuthenticationType.Windows;
                OnPropertyChanged("SourceDatabaseAuthenticationChecked");
                RefreshSourceDatabases(false);
            }
        }

        /// <summary>
        /// Destination counterpart of SourceDatabaseAuthentication, raising the same set of
        /// dependent properties for the target side.
        /// </summary>
        public DatabaseAuthenticationType TargetDatabaseAuthentication
        {
            get
            {
                return this.DatabaseModel.DestinationDatabase.DatabaseAuthentication;
            }
            set
            {
                this.DatabaseModel.DestinationDatabase.DatabaseAuthentication = value;
                OnPropertyChanged("TargetDatabaseAuthentication");
                OnPropertyChanged("TargetPassword");
                OnPropertyChanged("TargetUserName");
                OnPropertyChanged("TargetUserNamePasswordEnabled");
            }
        }
        /// <summary>
        /// Radio pair for the destination authentication; each assignment flips the enum and starts
        /// a silent destination refresh.
        /// </summary>
        public bool TargetWindowsAuthenticationChecked
        {
            get
            {
                return this.TargetDatabaseAuthentication == DatabaseAuthenticationType.Windows ? true : false;
            }
            set
            {
                this.TargetDatabaseAuthentication = value ? DatabaseAuthenticationType.Windows : DatabaseAuthenticationType.SQLDatabaseAuthentication;
                OnPropertyChanged("TargetWindowsAuthenticationChecked");
                RefreshTargetDatabases(false);
            }
        }
        public bool TargetDatabaseAuthenticationChecked
        {
            get
            {
                return this.TargetDatabaseAuthentication == DatabaseAuthenticationType.SQLDatabaseAuthentication ? true : false;
            }
            set
            {
                this.TargetDatabaseAuthentication = value ? DatabaseAuthenticationType.SQLDatabaseAuthentication : DatabaseAuthenticationType.Windows;
                RefreshTargetDatabases(false);
                OnPropertyChanged("TargetDatabaseAuthenticationChecked");
            }
        }

        /// <summary>
        /// Caption shown beside the source server field; the driver setter switches it between
        /// "Server:" and "Database File:".
        /// </summary>
        private string _SourceServerNameLabel = "Server:";
        public string SourceServerNameLabel
        {
            get { return _SourceServerNameLabel; }
            set
            {
                _SourceServerNameLabel = value;
                OnPropertyChanged("SourceServerNameLabel");
            }
        }

        private string _TargetServerNameLabel = "Server:";
        public string TargetServerNameLabel
        {
            get { return _TargetServerNameLabel; }
            set
            {
                _TargetServerNameLabel = value;
                OnPropertyChanged("TargetServerNameLabel");
            }
        }


        /// <summary>
        /// Changing the source driver first blanks the user name and password so credentials typed
        /// for one driver do not carry over, then stores the driver and switches the panels.
        /// </summary>
        public string SourceDriver
        {
            get
            {
                return this.DatabaseModel.SourceDatabase.Driver;
            }
            set
            {
                this.SourceUserName = "";
                this.SourcePassword = "";
                this.DatabaseModel.SourceDatabase.Driver = value;
                OnPropertyChanged("SourceDriver");
                // SQL Server shows the server name and authentication panel with no browse button;
                // SQL CE and Access reuse the server field as a file path with a browse button.
                if (this.DatabaseModel.SourceDatabase.Driver == DriverType.SQLServer)
                {
                    this.SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Visible; ;
                    this.SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceServerNamePanelVisiblity = System.Windows.Visibility.Visible;
                    this.SourceServerNameLabel = "Server:";
                    OpenSourceDatabaseFileVisibility = Visibility.Hidden;
                }
                else if (this.DatabaseModel.SourceDatabase.Driver == DriverType.SQLCE)
                {
                    this.SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Visible;
                    this.SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceServerNamePanelVisiblity = System.Windows.Visibility.Visible;
                    this.SourceServerNameLabel = "Database File:";
                    OpenSourceDatabaseFileVisibility = Visibility.Visible;
                }
                else if (this.DatabaseModel.SourceDatabase.Driver == DriverType.SQLAccess)
                {
                    this.SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Visible;
                    this.SourceServerNamePanelVisiblity = System.Windows.Visibility.Visible;
                    this.SourceServerNameLabel = "Database File:";
                    OpenSourceDatabaseFileVisibility = Visibility.Visible;
                }
                else if (this.DatabaseModel.SourceDatabase.Driver == DriverType.PELVAVIOExpressManager)
                {
                    this.SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceServerNamePanelVisiblity = System.Windows.Visibility.Hidden;
                    this.SourceServerNameLabel = "Database File:";
                    OpenSourceDatabaseFileVisibility = Visibility.Hidden;
                }
                else if (this.DatabaseModel.SourceDatabase.Driver == DriverType.PriraVikToolbox)
                {
                    this.SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceServerNamePanelVisiblity = System.Windows.Visibility.Hidden;
                    this.SourceServerNameLabel = "Database File:";
                    OpenSourceDatabaseFileVisibility = Visibility.Hidden;
                }
                else if (this.DatabaseModel.SourceDatabase.Driver == DriverType.PriraVikProvidedSQLExpress)
                {
                    this.SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceServerNamePanelVisiblity = System.Windows.Visibility.Hidden;
                    this.SourceServerNameLabel = "Database File:";
                    OpenSourceDatabaseFileVisibility = Visibility.Hidden;
                }
                else
                {
                    this.SourceSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.SourceSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.SourceSQLAccessAuthenticationVisibility = System.Windows.Visibility.Visible;
                    this.SourceServerNamePanelVisiblity = System.Windows.Visibility.Visible;
                    this.SourceServerNameLabel = "Database File:";
                    OpenSourceDatabaseFileVisibility = Visibility.Visible;
                }
            }

        }
        /// <summary>
        /// Returns a font-style string for the Toolbox destination option: "Italic" while the
        /// stored toolbox settings point at SQL CE, which Validate refuses as a destination,
        /// otherwise "Normal".
        /// </summary>
        public string PriraVikToolboxTargetEnabled
        {
            get
            {
                return ToolboxSettings.settings.databaseType == ToolboxSettings.DatabaseType.SqlCe ? "Italic" : "Normal";
            }
        }
        /// <summary>
        /// The server name is reset per driver: "." for SQLServer and "" for SQLCE.
        /// PriraVikProvidedSQLExpress replaces only the default "." with its named instance. Any
        /// unlisted driver gets the CE file layout.
        /// </summary>
        public string TargetDriver
        {
            get
            {
                return this.DatabaseModel.DestinationDatabase.Driver;
            }
            set
            {
                // Clearing through the wrapper properties means each clear also starts a silent
                // destination refresh.
                this.TargetUserName = "";
                this.TargetPassword = "";
                this.DatabaseModel.DestinationDatabase.Driver = value;
                if (this.DatabaseModel.DestinationDatabase.Driver == DriverType.SQLServer)
                {
                    this.TargetSQLServerAuthenticationVisiblity = System.Windows.Visibility.Visible; ;
                    this.TargetSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.TargetServerNameLabel = "Server:";
                    this.TargetSQLServerNameVisiblity = System.Windows.Visibility.Visible;
                    OpenTargetCEFileVisibility = Visibility.Hidden;
                    // Switching to SQL Server always resets the destination to the local server,
                    // discarding any file path left from the CE layout.
                    this.TargetServerName = ".";
                }
                else if (this.DatabaseModel.DestinationDatabase.Driver == DriverType.SQLCE)
                {
                    this.TargetSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.TargetSQLCEAuthenticationVisibility = System.Windows.Visibility.Visible;
                    this.TargetSQLServerNameVisiblity = System.Windows.Visibility.Visible;
                    this.TargetServerNameLabel = "Database File:";
                    OpenTargetCEFileVisibility = Visibility.Visible;
                    this.TargetServerName = "";
                }
                else if (this.DatabaseModel.DestinationDatabase.Driver == DriverType.PriraVikToolbox)
                {
                    this.TargetSQLServerAuthenticationVisiblity = System.Windows.Visibility.Hidden;
                    this.TargetSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.TargetServerNameLabel = "Server:";
                    this.TargetSQLServerNameVisiblity = System.Windows.Visibility.Hidden;
                    OpenTargetCEFileVisibility = Visibility.Hidden;
                    // The warning is published as soon as Toolbox is chosen, but the driver is
                    // still stored; Validate refuses the same case again when leaving tab 1.
                    if (ToolboxSettings.settings.databaseType == ToolboxSettings.DatabaseType.SqlCe)
                    {
                        var Message = new Message
                        {
                            MessageContents = "Toolbox is currently using a SQL CE database,\r\ncopying 'TO' a SQL CE database is not supported.",
                            Title = "Unsupported Database Type"
                        };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                    }

                }
                else if (this.DatabaseModel.DestinationDatabase.Driver == DriverType.PriraVikProvidedSQLExpress)
                {
                    this.TargetSQLServerAuthenticationVisiblity = System.Windows.Visibility.Hidden;
                    this.TargetSQLCEAuthenticationVisibility = System.Windows.Visibility.Collapsed;
                    this.TargetServerNameLabel = "Server:";
                    this.TargetSQLServerNameVisiblity = System.Windows.Visibility.Visible;
                    OpenTargetCEFileVisibility = Visibility.Hidden;
                    // Only the default "." is replaced, so a server name the user typed is kept.
                    if (this.TargetServerName == ".")
                    {
                        this.TargetServerName = @".\FEDEXTOOLBOX";
                    }

                }
                else
                {
                    this.TargetSQLServerAuthenticationVisiblity = System.Windows.Visibility.Collapsed;
                    this.TargetSQLCEAuthenticationVisibility = System.Windows.Visibility.Visible;
                    this.TargetServerNameLabel = "Database File:";
                    TargetSQLServerNameVisiblity = System.Windows.Visibility.Hidden;
                    OpenTargetCEFileVisibility = Visibility.Visible;
                }
                OnPropertyChanged("TargetDriver");
            }
        }

        #region Source/Target Database Property
        /// <summary>
        /// Returns the first name that is not one of the four SQL Server system databases, by exact
        /// case-sensitive match; for example ["master", "tempdb", "Sales", "HR"] gives "Sales", and
        /// a list holding only system databases gives "".
        /// </summary>
        private string FindFirstNonSystemDatabase(string[] databaseList)
        {
            foreach (string item in databaseList)
            {
                if (item == "master")
                {
                    continue;
                }
                if (item == "model")
                {
                    continue;
                }
                if (item == "msdb")
                {
                    continue;
                }
                if (item == "tempdb")
                {
                    continue;
                }
                return item;
            }
            return "";
        }
        /// <summary>
        /// The getter has a side effect: when the model has no database name yet and a list is
        /// loaded, it stores the first non-system name in the model, so the combo box shows a
        /// default and Validate sees it as chosen.
        /// </summary>
        private string GetDefaultDatabaseForComboBox(ServerDirectionType serverDirection)
        {
            if (serverDirection == ServerDirectionType.Source)
            {
                if (string.IsNullOrEmpty(this.DatabaseModel.SourceDatabase.DatabaseName))
                {
                    if (this.SourceDatabaseList != null && this.SourceDatabaseList.Length > 0)
                    {
                        this.DatabaseModel.SourceDatabase.DatabaseName = this.FindFirstNonSystemDatabase(this.SourceDatabaseList);
                    }
                }
                return this.DatabaseModel.SourceDatabase.DatabaseName;
            }
            else
            {
                if (string.IsNullOrEmpty(this.DatabaseModel.DestinationDatabase.DatabaseName))
                {
                    if (this.TargetDatabaseList != null && this.TargetDatabaseList.Length > 0)
                    {
                        this.DatabaseModel.DestinationDatabase.DatabaseName = this.FindFirstNonSystemDatabase(this.TargetDatabaseList);
                    }
                }
                return this.DatabaseModel.DestinationDatabase.DatabaseName;
            }
        }
        /// <summary>
        /// Reading this property can fill in the model's source database name; see
        /// GetDefaultDatabaseForComboBox.
        /// </summary>
        public string SourceSelectedDatabase
        {
            get
            {
                return GetDefaultDatabaseForComboBox(ServerDirectionType.Source);
            }
            set
            {
                this.DatabaseModel.SourceDatabase.DatabaseName = value;
                OnPropertyChanged("SourceSelectedDatabase");
            }
        }

        public string TargetSelectedDatabase
        {
            get
            {
                return GetDefaultDatabaseForComboBox(ServerDirectionType.Target);
            }
            set
            {
                this.DatabaseModel.DestinationDatabase.DatabaseName = value;
                OnPropertyChanged("TargetSelectedDatabase");
            }
        }


        /// <summary>
        /// Holds the server name for SQL Server sources and the file path for SQL CE and Access
        /// sources; unlike the credential setters, changing it does not refresh the database list,
        /// which the refresh command covers.
        /// </summary>
        public string SourceServerName
        {
            get
            {
                return this.DatabaseModel.SourceDatabase.ServerName;
            }
            set
            {
                this.DatabaseModel.SourceDatabase.ServerName = value;
                OnPropertyChanged("SourceServerName");
            }
        }
        /// <summary>
        /// Destination server name or SQL CE file path; Validate may append ".sdf" to it, and
        /// DoCopyWork tests it with File.Exists for CE copies.
        /// </summary>
        public string TargetServerName
        {
            get
            {
                return this.DatabaseModel.DestinationDatabase.ServerName;
            }
            set
            {
                this.DatabaseModel.DestinationDatabase.ServerName = value;
                OnPropertyChanged("TargetServerName");
            }
        }
        /// <summary>
        /// Each assignment starts a new silent refresh of the source database list with the updated
        /// credentials.
        /// </summary>
        public string SourceUserName
        {
            get
            {
                return this.DatabaseModel.SourceDatabase.UserName;
            }
            set
            {
                this.DatabaseModel.SourceDatabase.UserName = value;
                OnPropertyChanged("SourceUserName");
                RefreshSourceDatabases(false);
            }
        }
        /// <summary>
        /// Each assignment starts a silent destination refresh.
        /// </summary>
        public string TargetUserName
        {
            get
            {
                return this.DatabaseModel.DestinationDatabase.UserName;
            }
            set
            {
                this.DatabaseModel.DestinationDatabase.UserName = value;
                OnPropertyChanged("TargetUserName");
                RefreshTargetDatabases(false);
            }
        }
        public string SourcePassword
        {
            get
            {
                return this.DatabaseModel.SourceDatabase.Password;
            }
            set
            {
                this.DatabaseModel.SourceDatabase.Password = value;
                OnPropertyChanged("SourcePassword");
                RefreshSourceDatabases(false);
            }
        }
        public string TargetPassword
        {
            get
            {
                return this.DatabaseModel.DestinationDatabase.Password;
            }
            set
            {
                this.DatabaseModel.DestinationDatabase.Password = value;
                OnPropertyChanged("TargetPassword");
                RefreshTargetDatabases(false);
            }
        }
        /// <summary>
        /// Also raises SourceSelectedDatabase so its getter runs again and can pick a default from
        /// the new list.
        /// </summary>
        public string[] SourceDatabaseList
        {
            get
            {
                return this._sourceDatabaseList;
            }
            set
            {
                this._sourceDatabaseList = value;
                OnPropertyChanged("SourceDatabaseList");
                OnPropertyChanged("SourceSelectedDatabase");
            }
        }

        /// <summary>
        /// Also raises TargetSelectedDatabase so a default destination database can be chosen from
        /// the new list.
        /// </summary>
        public string[] TargetDatabaseList
        {
            get
            {
                return this._targetDatabaseList;
            }
            set
            {
                this._targetDatabaseList = value;
                OnPropertyChanged("TargetDatabaseList");
                OnPropertyChanged("TargetSelectedDatabase");
            }
        }

        /// <summary>
        /// An empty value is refused with a message and the model keeps its old file name, so the
        /// model never receives an empty name through this setter.
        /// </summary>
        public string WizardDataFilePath
        {
            get
            {
                return this.DatabaseModel.FileName;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    var Message = new PriraVik.Client.Infrastructure.Message
                    {
                        MessageContents = "Please enter file name!",
                        Title = "Invalid Entry"
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                }
                else
                {
                    this.DatabaseModel.FileName = value;
                    OnPropertyChanged("WizardDataFilePath");
                }
            }
        }
        
        private bool _saveWizardData = false;
        /// <summary>
        /// SaveWizardDataEnabled always follows this flag, so the file-name input is enabled only
        /// while saving is chosen.
        /// </summary>
        public bool SaveWizardData
        {
            get
            {
                return _saveWizardData;
            }
            set
            {
                _saveWizardData = value;
                OnPropertyChanged("SaveWizardData");
                SaveWizardDataEnabled = value;
            }
        }


        /// <summary>
        /// Defaults to running the copy when the wizard finishes; Validate on tab 5 requires this
        /// or SaveWizardData to be set.
        /// </summary>
        private bool _runImmediately = true;
        public bool RunImmediately
        {
            get
            {
                return _runImmediately;
            }
            set
            {
                _runImmediately = value;
                OnPropertyChanged("RunImmediately");
            }
        }
        /// <summary>
        /// Shows or hides the destination server or file field; TargetDriver sets it for each
        /// driver.
        /// </summary>
        private Visibility _TargetSQLServerNameVisiblity = System.Windows.Visibility.Visible;
        public Visibility TargetSQLServerNameVisiblity
        {
            get
            {
                return this._TargetSQLServerNameVisiblity;
            }

            set
            {
                this._TargetSQLServerNameVisiblity = value;
                OnPropertyChanged("TargetSQLServerNameVisiblity");
            }
        }

        private bool _saveWizardDataEnabled = false;

        public bool SaveWizardDataEnabled
        {
            get
            {
                return _saveWizardDataEnabled;
            }
            set
            {
                _saveWizardDataEnabled = value;
                OnPropertyChanged("SaveWizardDataEnabled");
            }
        }


        /// <summary>
        /// True only for SQL authentication; raised by the SourceDatabaseAuthentication setter.
        /// </summary>
        public bool SourceUserNamePasswordEnabled
        {
            get
            {
                return this.DatabaseModel.SourceDatabase.DatabaseAuthentication == DatabaseAuthenticationType.SQLDatabaseAuthentication;
            }
        }
        public bool TargetUserNamePasswordEnabled
        {
            get
            {
                return this.DatabaseModel.DestinationDatabase.DatabaseAuthentication == DatabaseAuthenticationType.SQLDatabaseAuthentication;
            }
        }
        /// <summary>
        /// Fetches the source server's database names on a BackgroundWorker; with notifyOnException
        /// a status dialog keyed by a new GUID is opened and errors are reported, otherwise a
        /// failure just leaves the list null.
        /// </summary>
        private void RefreshSourceDatabases(bool notifyOnException)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            string processID = Guid.NewGuid().ToString();
            if (notifyOnException)
            {
                var statusEvent = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Please wait..",
                    Title = "Loading Source Databases"
                };
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);
            }
            // Runs on a worker thread and reads DatabaseModel as it is at that moment; the names
            // come back through the out parameter, while the return value only goes into
            // args.Result.
            worker.DoWork += (s, args) =>
            {
                string[] dbNames = null;
                try
                {
                    args.Result = this._mssql.GetDatabases(this.DatabaseModel, ServerDirectionType.Source, out dbNames);
                    this.SourceDatabaseList = dbNames;
                }
                catch (System.Exception ex)
                {
                    // The list is cleared before the optional rethrow, so a failed refresh always
                    // empties the combo box.
                    this.SourceDatabaseList = null;
                    if (notifyOnException)
                    {
                        // Rethrowing on the worker hands the exception to RunWorkerCompleted
                        // through args.Error.
                        throw ex;
                    }
                }
            };

            // The close request is published with the job GUID on every completion, including
            // silent refreshes that opened no dialog; an error is then shown as a message.
            worker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                if (args.Error != null)
                {
                    var Message = new Message
                    {
                        MessageContents = args.Error.Message,
                        Title = "Error retrieving databases"
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                }
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// A manual refresh passes notifyOnException true, so it shows the status dialog and
        /// reports failures, unlike the automatic refreshes.
        /// </summary>
        public ICommand SourceDatabaseRefreshCommand
        {
            get
            {
                if (this._SourceDatabaseRefreshCommand == null)
                {
                    this._SourceDatabaseRefreshCommand = new RelayCommand(
                        (param) =>
                        {
                            Exception error = null;
                            RefreshSourceDatabases(true);
                        }, (param) => true);
                }
                return this._SourceDatabaseRefreshCommand;
            }
        }


        /// <summary>
        /// Same flow as RefreshSourceDatabases, but for the destination side, filling
        /// TargetDatabaseList.
        /// </summary>
        private void RefreshTargetDatabases(bool notifyOnException)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            string processID = Guid.NewGuid().ToString();
            if (notifyOnException)
            {
                var statusEvent = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Please wait..",
                    Title = "Loading Destination Databases"
                };
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);
            }
            worker.DoWork += (s, args) =>
            {
                string[] dbNames = null;
                try
                {
                    args.Result = this._mssql.GetDatabases(this.DatabaseModel, ServerDirectionType.Target, out dbNames);
                    this.TargetDatabaseList = dbNames;
                }
                catch (System.Exception ex)
                {
                    this.TargetDatabaseList = null;
                    if (notifyOnException)
                    {
                        throw ex;
                    }
                }
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                if (args.Error != null)
                {
                    var Message = new Message
                    {
                        MessageContents = args.Error.Message,
                        Title = "Error retrieving databases"
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                }
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Manual destination refresh with the status dialog and error reporting.
        /// </summary>
        public ICommand TargetDatabaseRefreshCommand
        {
            get
            {
                if (this._TargetDatabaseRefreshCommand == null)
                {
                    this._TargetDatabaseRefreshCommand = new RelayCommand(
                        (param) =>
                        {
                            RefreshTargetDatabases(true);
                        }, (param) => true);
                }
                return this._TargetDatabaseRefreshCommand;
            }
        }
        public TableInfo CurrentSelectedTable
        {
            get { return _CurrentSelectedTable; }
            set
            {
                _CurrentSelectedTable = value;
                OnPropertyChanged("CurrentSelectedTable");
            }
        }

        /// <summary>
        /// Copies the identity-insert and delete-rows options from an edited table onto the source
        /// table with the same Name, then recomputes the delete-all box; FindSourceTableInfo uses
        /// First, which throws InvalidOperationException when no table has that name.
        /// </summary>
        public bool UpdateSourceTable(TableInfo table)
        {
            var tableToUpdate = this.FindSourceTableInfo(table.Name);
            if (tableToUpdate == null)
                return false;
            tableToUpdate.EnableIdentityInsert = table.EnableIdentityInsert;
            tableToUpdate.DeleteRows = table.DeleteRows;
            this.CheckDeleteRowsOptionOnAllTables();
            this.OnPropertyChanged("SourceTables");
            return true;
        }

        /// <summary>
        /// Same tri-state rule as UpdateCheckAllTablesCheckBox, applied to DeleteRows; assigning
        /// true or false back through IsDeleteDestinationTableData writes that value onto every
        /// table, which already matches them.
        /// </summary>
        private void CheckDeleteRowsOptionOnAllTables()
        {
            int deleteRowsCount = 0;
            foreach (TableInfo ti in this.SourceTables)
            {
                if (ti.DeleteRows == true)
                    deleteRowsCount++;
            }
            if (deleteRowsCount == this.SourceTables.Count)
            {
                this.IsDeleteDestinationTableData = true;
            }
            else if (deleteRowsCount > 0)
            {
                this.IsDeleteDestinationTableData = null;
            }
            else
            {
                this.IsDeleteDestinationTableData = false;
            }
        }

        private TableInfo FindSourceTableInfo(string tableName)
        {
            TableInfo table = this.SourceTables.First(table1 => table1.Name == tableName);
            return table;
        }

        public ObservableCollection<TableInfo> SourceTables
        {
            get
            {
                return this._SourceTables;
            }
            set
            {
                this._SourceTables = value;
                OnPropertyChanged("SourceTables");
            }
        }
        /// <summary>
        /// Tables that the copy will process; the Next handler sets it from GetMappingTables just
        /// before the copy starts and before the model is saved.
        /// </summary>
        public ObservableCollection<TableInfo> SelectedTables
        {
            get
            {
                return this.DatabaseModel.SelectedTables;
            }
            set
            {
                this.DatabaseModel.SelectedTables = value;
                OnPropertyChanged("SelectedTables");
            }
        }
        /// <summary>
        /// true or false pushes DeleteRows onto every source table; null (mixed) is only stored, so
        /// each table keeps its own setting.
        /// </summary>
        public bool? IsDeleteDestinationTableData
        {
            get
            {
                return _IsDeleteDestinationTableData;
            }
            set
            {
                _IsDeleteDestinationTableData = value;
                if (value == true)
                {
                    foreach (TableInfo table in this.SourceTables)
                    {
                        table.DeleteRows = true;
                    }
                    OnPropertyChanged("SourceTables");
                }
                else if (value == false)
                {
                    foreach (TableInfo table in this.SourceTables)
                    {
                        table.DeleteRows = false;
                    }
                    OnPropertyChanged("SourceTables");
                }
                OnPropertyChanged("IsDeleteDestinationTableData");
            }
        }

        public ObservableCollection<TableInfo> TargetTables
        {
            get
            {
                return this._TargetTables;
            }
            set
            {
                this._TargetTables = value;
                OnPropertyChanged("TargetTables");
            }
        }

        /// <summary>
        /// The getter builds a new collection of names on every read; the setter replaces the
        /// contents of the existing _TargetTables in place, so TargetTables must already be set,
        /// and only TargetTableNames is raised.
        /// </summary>
        public ObservableCollection<string> TargetTableNames
        {
            get
            {
                var names = new ObservableCollection<string>();
                if (_TargetTables != null)
                {
                    foreach (var tableInfo in _TargetTables)
                    {
                        names.Add(tableInfo.Name);
                    }
                }
                return names;
            }
            set
            {
                _TargetTables.Clear();
                foreach (string tableName in value)
                {
                    _TargetTables.Add(new TableInfo(tableName));
                }
                OnPropertyChanged("TargetTableNames");
            }
        }

        /// <summary>
        /// Called on the tab 2 loading worker; InitializeSourceTableList rethrows reader
        /// exceptions, which then reach that worker's completion handler as args.Error.
        /// </summary>
        public TableInfo[] LoadSourceTables()
        {
            TableInfo[] tables = null;
            this.InitializeSourceTableList(out tables);
            if (tables != null)
            {
                ObservableCollection<TableInfo> tableInformation = new ObservableCollection<TableInfo>();
                foreach (TableInfo ti in tables)
                {
                    // Each table starts mapped to a destination table of the same name.
                    ti.MappingTableName = ti.Name;

                    //  hook event for select all table checkbox
                    ti.PropertyChanged += new PropertyChangedEventHandler((sender, e) =>
                    {
                        if (e.PropertyName == "Selected")
                        {
                            if (!this._checkUnCheckInProgress)
                            {
                                this.UpdateCheckAllTablesCheckBox();
                            }
                        }
                    });

                    tableInformation.Add(ti);
                }
                this.SourceTables = tableInformation;

                //  update the check all check box
                this.CheckDeleteRowsOptionOnAllTables();
                this.UpdateCheckAllTablesCheckBox();
            }
            return tables;
        }

        /// <summary>
        /// Builds new TableInfo objects for the selected source tables, copying name, delete-rows,
        /// identity-insert and mapping name, so the saved and copied list is separate from the
        /// objects shown on tab 2.
        /// </summary>
        public ObservableCollection<TableInfo> GetMappingTables()
        {
            ObservableCollection<TableInfo> tables = new ObservableCollection<TableInfo>();
            foreach (TableInfo ti in this.SourceTables)
            {
                if (ti.Selected == true)
                {
                    TableInfo mappingTable = new TableInfo(ti.Name);
                    mappingTable.DeleteRows = ti.DeleteRows;
                    mappingTable.EnableIdentityInsert = ti.EnableIdentityInsert;
                    mappingTable.MappingTableName = ti.MappingTableName;
                    tables.Add(mappingTable);
                }
            }
            return tables;
        }

        /// <summary>
        /// A null array from the reader leaves TargetTables as it was.
        /// </summary>
        public TableInfo[] LoadDestinationTables()
        {
            TableInfo[] tables = null;
            this.InitializeTargetTableList(out tables);
            if (tables != null)
            {
                ObservableCollection<TableInfo> tableInformation = new ObservableCollection<TableInfo>();
                foreach (TableInfo ti in tables)
                {
                    tableInformation.Add(ti);
                }
                this.TargetTables = tableInformation;
            }
            return tables;
        }

        /// <summary>
        /// A Toolbox source is mapped to a concrete driver from the stored settings.
        /// PELVAVIOExpressManager uses the SQL Server reader. The remaining driver values use the
        /// Access reader. The count returned by GetTables is not checked here, and an exception
        /// it reports is rethrown.
        /// </summary>
        private int InitializeSourceTableList(out TableInfo[] tables)
        {
            tables = null;
            System.Exception exception = null;
            // A local driver is resolved so the model keeps PriraVikToolbox as its stored source
            // driver.
            string driver = this.DatabaseModel.SourceDatabase.Driver;
            if (this.DatabaseModel.SourceDatabase.Driver == DriverType.PriraVikToolbox)
            {
                switch (ToolboxSettings.settings.databaseType)
                {
                    case ToolboxSettings.DatabaseType.SqlServer:
                    case ToolboxSettings.DatabaseType.SqlServerExpress:
                        driver = DriverType.SQLServer;
                        break;
                    case ToolboxSettings.DatabaseType.SqlCe:
                        driver = DriverType.SQLCE;
                        break;
                    case ToolboxSettings.DatabaseType.Access:
                        driver = DriverType.SQLAccess;
                        break;
                    default:
                        break;
                }
            }

            int count;
            if (driver == DriverType.SQLServer || driver == DriverType.PELVAVIOExpressManager)
            {
                count = this._mssql.GetTables(DatabaseModel, ServerDirectionType.Source, out tables, out exception);
            }
            else if (driver == DriverType.SQLCE)
            {
                count = this._mssqlCE.GetTables(this.DatabaseModel, ServerDirectionType.Source, out tables, out exception);
            }
            else
            {
                count = this._msAccess.GetTables(this.DatabaseModel, ServerDirectionType.Source, out tables, out exception);
            }
            // Rethrowing hands the reader's error to the calling worker.
            if (exception != null)
            {
                throw exception;
            }
            return count;
        }

        /// <summary>
        /// Always reads destination tables with the SQL Server helper in the Target direction,
        /// whatever the destination driver.
        /// </summary>
        private int InitializeTargetTableList(out TableInfo[] tables)
        {
            tables = null;
            System.Exception exception = null;
            return this._mssql.GetTables(this.DatabaseModel, ServerDirectionType.Target, out tables, out exception);
       }
        #endregion
        /// <summary>
        /// Steps back one tab, except that 5 returns to 2, mirroring Next's jump over tabs 3 and 4;
        /// from 6 it goes to 5, and at 0 nothing changes.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                if (this._BackCommand == null)
                {
                    this._BackCommand = new RelayCommand(
                        (param) =>
                        {
                            if (CurrentTabItemIndex > 0)
                            {
                                if (CurrentTabItemIndex == 5)
                                {
                                    CurrentTabItemIndex = 2;
                                }
                                else
                                {
                                    CurrentTabItemIndex--;
                                }
                            }
                            UpdateNavigationCommandVisibility();
                        }, (param) =>
                        {
                            return true;
                        });

                }
                return this._BackCommand;
            }
        }
        /// <summary>
        /// Cancel and Close both close the popup by setting the base WindowState to Closed.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            this.WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Closed;
                        }, (param) =>
                        {
                            return true;
                        });

                }
                return this._CancelCommand;
            }
        }
        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand(
                        (param) =>
                        {
                            this.WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Closed;
                        }, (param) =>
                        {
                            return true;
                        });

                }
                return this._CloseCommand;
            }
        }

        /// <summary>
        /// Checks the current tab before Next advances, and may fill connection fields for the
        /// built-in drivers; checks run in order and each later one is skipped once valid is false,
        /// so only the first problem is reported.
        /// </summary>
        private bool Validate()
        {
            bool valid = true;
            string windowTitle = "";
            string message = "";
            EncryptionManager em = new EncryptionManager();
            string encryptionKey = "<ENCRYPTION-KEY>";
            switch (CurrentTabItemIndex)
            {
                case 0:
                {
                    // For SQL Server the only check is that a database name is chosen, which the
                    // getter may have filled from the list.
                    if (SourceDriver == DriverType.SQLServer)
                    {
                        if (string.IsNullOrEmpty(SourceSelectedDatabase))
                        {
                            message = "Please select a source database.";
                            valid = false;
                        }
                    }
                    else if (SourceDriver == DriverType.SQLCE)
                    {
                        // A CE source must be an existing file, and the helper must accept the
                        // path with the CE password before the wizard moves on.
                        if (string.IsNullOrEmpty(SourceServerName))
                        {
                            message = "Please select a SQLCE File.";
                            valid = false;
                        }
                        if (valid && !System.IO.File.Exists(SourceServerName))
                        {
                            message = "Please enter a valid SQLCE file path.";
                            valid = false;
                        }
                        string dataSource = "";
                        if (valid && !_mssqlCE.IsDatabaseInfoValid(SourceServerName, SourceSQLCEPassword, out dataSource))
                        {
                            message = "Please enter a valid password.";
                            valid = false;
                        }
                    }
                    else if (SourceDriver == DriverType.PELVAVIOExpressManager)
                    {
                        this.SourceServerName = "dbserver.example";
                        this.SourceDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                        this.SourceUserName = em.DecryptTextRijndael(encryptionKey, Resources.TestUserName);
                        this.SourcePassword = em.DecryptTextRijndael(encryptionKey, Resources.TestPassword);
                        this.SourceSelectedDatabase = "PELVAVIO_AB";

                    }
                    else if (SourceDriver == DriverType.PriraVikToolbox)
                    {
                        // A Toolbox source takes its connection from the stored toolbox settings;
                        // integrated security selects Windows authentication with blank
                        // credentials, otherwise the stored user name and password are used.
                        switch (ToolboxSettings.settings.databaseType)
                        {
                            case ToolboxSettings.DatabaseType.SqlServer:
                            case ToolboxSettings.DatabaseType.SqlServerExpress:
                                this.SourceServerName = ToolboxSettings.settings.dataSourceName;
                                if (ToolboxSettings.settings.integratedSecurity)
                                {
                                    SourceDatabaseAuthentication = DatabaseAuthenticationType.Windows;
                                    this.SourceUserName = "";
                                    this.SourcePassword = "";
                                }
                                else
                                {
                                    this.SourceDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                                    this.SourceUserName = ToolboxSettings.settings.userName;
                                    this.SourcePassword = ToolboxSettings.settings.password;
                                }
                                this.SourceSelectedDatabase = ToolboxSettings.settings.databaseName;
                                break;
                            // For SQL CE the stored file path goes into the server field, which
                            // holds file paths for file drivers.
                            case ToolboxSettings.DatabaseType.SqlCe:
                                this.SourceServerName = ToolboxSettings.settings.databasePath;
                                this.SourcePassword = ToolboxSettings.settings.password;
                                break;
                            case ToolboxSettings.DatabaseType.Access:
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Any other source driver is treated as Access: the file must exist and
                        // the helper must accept it with the Access user name and password.
                        if (string.IsNullOrEmpty(SourceServerName))
                        {
                            message = "Please select a Microsoft Access File.";
                            valid = false;
                        }
                        if (valid && !System.IO.File.Exists(SourceServerName))
                        {
                            message = "Please enter a valid Microsoft Access file path.";
                            valid = false;
                        }
                        string dataSource = "";
                        if (valid && !_msAccess.IsDatabaseInfoValid(SourceServerName, SourceAccessUserName, SourceSQLAccessPassword, out dataSource))
                        {
                            message = "Please enter a valid password.";
                            valid = false;
                        }
                    }
                    break;
                }
                case 1:
                    if (TargetDriver == DriverType.SQLServer)
                    {
                        if (string.IsNullOrEmpty(TargetSelectedDatabase))
                        {
                            message = "Please select a destination database.";
                            valid = false;
                        }
                        // The pattern is anchored only at the start, so it checks just the first
                        // character; for example "Sales" passes and "[Sales]" fails because '[' is
                        // outside the class.
                        Regex re = new Regex(@"^[a-zA-Z0-9-_]");
                        if (valid && !re.IsMatch(TargetSelectedDatabase))
                        {
                            message = "Please select a destination database.";
                            valid = false;
                        }
                    }
                    else if (TargetDriver == DriverType.SQLAccess)
                    {
                    }
                    else if (TargetDriver == DriverType.PriraVikToolbox)
                    {
                        // A Toolbox destination copies its server, authentication and database
                        // from the stored settings, the same way the source branch does.
                        switch (ToolboxSettings.settings.databaseType)
                        {
                            case ToolboxSettings.DatabaseType.SqlServer:
                            case ToolboxSettings.DatabaseType.SqlServerExpress:
                                this.TargetServerName = ToolboxSettings.settings.dataSourceName;
                                if (ToolboxSettings.settings.integratedSecurity)
                                {
                                    TargetDatabaseAuthentication = DatabaseAuthenticationType.Windows;
                                    this.TargetUserName = "";
                                    this.TargetPassword = "";
                                }
                                else
                                {
                                    this.TargetDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                                    this.TargetUserName = ToolboxSettings.settings.userName;
                                    this.TargetPassword = ToolboxSettings.settings.password;
                                }
                                this.TargetSelectedDatabase = ToolboxSettings.settings.databaseName;
                                break;
                            // SQL CE is refused with its own message and an immediate false,
                            // skipping the common message at the end.
                            case ToolboxSettings.DatabaseType.SqlCe:
                                Message Message = new Message
                                {
                                    MessageContents = "Toolbox is currently using a SQL CE database,\r\ncopying 'TO' a SQL CE database is not supported.",
                                    Title = "Unsupported Database Type"
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                return false;
                            case ToolboxSettings.DatabaseType.Access:
                                break;
                            default:
                                break;
                        }
                    }
                    else if (TargetDriver == DriverType.PriraVikProvidedSQLExpress)
                    {
                        // This target always uses the same instance, the database "PriraVikToolbox"
                        // and SQL authentication, with credentials decrypted from resource
                        // strings.
                        this.TargetServerName = @".\FEDEXTOOLBOX";
                        this.TargetDatabaseAuthentication = DatabaseAuthenticationType.SQLDatabaseAuthentication;
                        this.TargetSelectedDatabase = "PriraVikToolbox";
                        this.TargetUserName = em.DecryptTextRijndael(encryptionKey, Resources.PriravikUserID);
                        this.TargetPassword = em.DecryptTextRijndael(encryptionKey, Resources.PriravikPassword);
                    }
                    else
                    {
                        // The remaining destination drivers are handled as a SQL CE file, which
                        // may not exist yet and is then created by the copy.
                        if (string.IsNullOrEmpty(TargetServerName))
                        {
                            message = "Please select a SQLCE File.";
                            valid = false;
                        }
                        if (valid && !System.IO.File.Exists(TargetServerName))
                        {
                            // A path that FileInfo cannot parse ends the case through break with
                            // the error already set.
                            System.IO.FileInfo fi = null;
                            try
                            {
                                fi = new System.IO.FileInfo(TargetServerName);
                            }
                            catch (System.Exception)
                            {
                                message = "Please enter a valid SQLCE file path.";
                                valid = false;
                                break;
                            }
                            if (fi.Directory.Name.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
                            {
                                message = "Please enter a valid SQLCE file path.";
                                valid = false;
                            }
                            if (fi.Name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                            {
                                message = "Please enter a valid SQLCE filename.";
                                valid = false;
                            }
                            // A name without the .sdf extension gets one appended; for example
                            // "C:\data\copy" becomes "C:\data\copy.sdf".
                            if (fi.Extension != ".sdf")
                            {
                                TargetServerName = TargetServerName + ".sdf";
                            }
                        }
                        else
                        {
                            // An existing file must open with the CE password.
                            string dataSource = "";
                            if (valid && !_mssqlCE.IsDatabaseInfoValid(TargetServerName, TargetSQLCEPassword, out dataSource))
                            {
                                message = "Please enter a valid password.";
                                valid = false;
                            }
                        }
                    }

                    break;

                // Tab 2 requires at least one source table to be selected.
                case 2:
                {
                    int checkedCount = 0;
                    foreach (TableInfo ti in this.SourceTables)
                    {
                        if (ti.Selected == true)
                        {
                            ++checkedCount;
                        }
                    }
                    if (checkedCount == 0)
                    {
                        message = "Please select tables to copy.";
                        valid = false;
                    }
                }
                    break;

                // Tab 5 requires saving, running or both.
                case 5:
                {
                    if (!SaveWizardData && !RunImmediately)
                    {
                        message = "Please select a command..";
                        valid = false;
                    }
                    break;
                }
            }
            // A single message is published for the first failure.
            if (!valid)
            {
                var Message = new PriraVik.Client.Infrastructure.Message
                {
                    MessageContents = message,
                    Title = windowTitle
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
            }
            return valid;
        }

        public ICommand EditMappingsCommand
        {
            get
            {
                if (this._EditMappingsCommand == null)
                {
                    this._EditMappingsCommand = new RelayCommand(
                        (param) =>
                        {
                        }, (param) =>
                        {
                            return true;
                        });

                }
                return this._EditMappingsCommand;
            }
        }
        /// <summary>
        /// Sets Back and Next for the current tab; the closing check makes Back visible for every
        /// tab above 0, including 6, and the Next handler hides it again right after this call
        /// while the copy runs.
        /// </summary>
        private void UpdateNavigationCommandVisibility()
        {
            switch (CurrentTabItemIndex)
            {
                case 0:
                    BackCommandVisible = Visibility.Collapsed;
                    NextCommandVisible = Visibility.Visible;
                    break;
                case 1:
                    BackCommandVisible = Visibility.Visible;
                    NextCommandVisible = Visibility.Visible;
                    break;
                case 2:
                    BackCommandVisible = Visibility.Visible;
                    NextCommandVisible = Visibility.Visible;
                    break;
                case 3:
                    BackCommandVisible = Visibility.Visible;
                    NextCommandVisible = Visibility.Visible;
                    break;
                case 4:
                    BackCommandVisible = Visibility.Visible;
                    NextCommandVisible = Visibility.Visible;
                    break;
                case 5:
                    BackCommandVisible = Visibility.Visible;
                    NextCommandVisible = Visibility.Visible;
                    break;
                case 6:
                    BackCommandVisible = Visibility.Collapsed;
                    NextCommandVisible = Visibility.Collapsed;
                    break;
            }
            if (CurrentTabItemIndex > 0)
            {
                BackCommandVisible = Visibility.Visible;
            }
        }
        /// <summary>
        /// Validates the current tab; below tab 5 it advances (2 jumps to 5), and on tab 5 it
        /// finishes by saving, running or both, then starts the table load when the new tab is 2.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                if (this._NextCommand == null)
                {
                    this._NextCommand = new RelayCommand(
                        (param) =>
                        {
                            if (Validate())
                            {
                                if (CurrentTabItemIndex < 5)
                                {
                                    if (CurrentTabItemIndex == 2)
                                    {
                                        CurrentTabItemIndex = 5;
                                    }
                                    else
                                    {
                                        CurrentTabItemIndex++;
                                    }
                                    UpdateNavigationCommandVisibility();
                                }
                                else
                                {
                                    if (SaveWizardData)
                                    {
                                        // Checked again here because the file-name setter refuses
                                        // empty input without storing it, so a name the user never
                                        // entered is still empty.
                                        if (string.IsNullOrEmpty(WizardDataFilePath))
                                        {
                                            var Message = new PriraVik.Client.Infrastructure.Message
                                            {
                                                MessageContents = "Please enter file name!",
                                                Title = "Invalid Entry"
                                            };
                                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                            return;
                                        }
                                    }

                                    // The selected tables go into the model before the copy worker
                                    // starts and before the model is serialized, so both the copy
                                    // and the saved file contain them.
                                    var tables = this.GetMappingTables();
                                    this.SelectedTables = tables;
                                    if (RunImmediately)
                                    {
                                        // Moves to the progress tab; the copy runs in DoCopyWork
                                        // on a background worker and CopyCompleted restores the
                                        // buttons.
                                        CurrentTabItemIndex = 6;
                                        UpdateNavigationCommandVisibility();
                                        CancelCommandVisible = Visibility.Visible;
                                        BackCommandVisible = Visibility.Hidden;
                                        BackgroundWorker worker1 = new BackgroundWorker();
                                        worker1.WorkerReportsProgress = true;
                                        worker1.WorkerSupportsCancellation = false;
                                        worker1.ProgressChanged += delegate(object s, ProgressChangedEventArgs args)
                                        {
                                        };
                                        worker1.DoWork += new DoWorkEventHandler(DoCopyWork);
                                        worker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CopyCompleted);
                                        worker1.RunWorkerAsync();
                                    }
                                    // The model is serialized and saved under the settings folder
                                    // using only the file name, so the chosen folder is dropped;
                                    // for example "C:\tmp\nightly" is saved as
                                    // "nightly.databasecopy" and "C:\tmp\a.databasecopy" as
                                    // "a.databasecopy".
                                    if (SaveWizardData)
                                    {
                                        var recentDatabaseCopies = DatabaseCopyModel.Serialize(this.DatabaseModel);
                                        var fileInfo = new System.IO.FileInfo(this.WizardDataFilePath);
                                        if (String.Compare(fileInfo.Extension, ".databasecopy", true) != 0)
                                        {
                                            fileInfo = new System.IO.FileInfo(fileInfo.Name + ".databasecopy");
                                        }
                                        string filePath = System.IO.Path.Combine(PriraVik.Client.Infrastructure.Paths.SettingsPath, fileInfo.Name);
                                        recentDatabaseCopies.Save(filePath);
                                        Parent.LoadHistoryItems();
                                        // For a save-only finish a confirmation dialog is shown
                                        // through DialogBoxService on a worker thread; its result
                                        // is captured in status and checked on completion, where
                                        // Cancel closes the wizard.
                                        if (!RunImmediately)
                                        {
                                            CloseButtonVisible = Visibility.Visible;
                                            DialogBox dialogBox = new DialogBox() { Title = "Copy Settings Saved", Message = "Your Settings have been saved to your history." };
                                            dialogBox.Buttons.Ok = true;
                                            DialogBoxStatus status = DialogBoxStatus.OK;
                                            BackgroundWorker worker2 = new BackgroundWorker();
                                            worker2.WorkerReportsProgress = true;
                                            worker2.WorkerSupportsCancellation = false;
                                            worker2.DoWork += (s, args) =>
                                            {
                                                DialogBoxService diagBoxService = _Container.Resolve<DialogBoxService>();

                                                status = diagBoxService.Show(dialogBox);
                                            };

                                            worker2.RunWorkerCompleted += (s, args) =>
                                            {
                                                if (status == DialogBoxStatus.Cancel)
                                                {
                                                    WindowState = PopupWindowState.Closed;
                                                }
                                            };

                                            worker2.RunWorkerAsync();
                                        }
                                    }
                                }
                                // Uses the tab after the advance above, so the table load starts
                                // each time Next moves from tab 1 to tab 2.
                                switch (CurrentTabItemIndex)
                                {
                                    case 2:
                                        string processID = Guid.NewGuid().ToString();
                                        BackgroundWorker worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = true;
                                        var statusEvent = new OpenStatusEvent
                                        {
                                            AllowCancel = false,
                                            JobGUID = processID,
                                            Message = "Please wait while tables are loaded...",
                                            Title = "Loading Tables"
                                        };
                                        this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);
                                        // Loads source tables first; if that throws, destination
                                        // tables are not loaded for this pass.
                                        worker.DoWork += (s, args) =>
                                        {
                                            this.LoadSourceTables();
                                            this.LoadDestinationTables();
                                        };
                                        worker.RunWorkerCompleted += (s, args) =>
                                        {
                                            // The status dialog is closed whether the load
                                            // finished or threw. A load error is shown and the
                                            // source table list is emptied.
                                            this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                                            if (args.Error != null)
                                            {
                                                this.SourceTables = new ObservableCollection<TableInfo>();
                                                var Message = new Message
                                                {
                                                    MessageContents = args.Error.Message,
                                                    Title = "Error retrieving tables"
                                                };
                                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                            }
                                        };
                                        worker.RunWorkerAsync();
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }, (param) =>
                        {
                            return true;
                        });

                }
                return this._NextCommand;
            }
        }
        /// <summary>
        /// Opens a single-file picker filtered for .sdf when the source driver is SQL CE and for
        /// Access files otherwise; the chosen path goes into SourceServerName, which Validate then
        /// checks as the file.
        /// </summary>
        private void OpenSourceDatabaseFileExecute(object param)
        {
            IOpenFileDialogService openFileDialogService = _Container.Resolve<IOpenFileDialogService>();
            OpenFile openFile = new OpenFile();
            if (this.DatabaseModel.SourceDatabase.Driver == DriverType.SQLCE)
            {
                openFile.Filter = "SQL CE File (*.sdf)|*.sdf";
            }
            else
            {
                openFile.Filter = "Microsoft Access File (*.accdb, *.mdb)|*.accdb;*.mdb";
            }
            openFile.Title = "Select File";
            openFile.MultiSelect = false;
            openFileDialogService.OpenFileDialog(ref openFile);

            if (openFile.FileSelected == true)
            {
                SourceServerName = openFile.SelectedFileName.First();
            }
        }
        /// <summary>
        /// Lets the user pick an existing .sdf destination; a path to a new file can instead be
        /// typed, and Validate accepts it.
        /// </summary>
        private void OpenTargetCEFileExecute(object param)
        {
            IOpenFileDialogService openFileDialogService = _Container.Resolve<IOpenFileDialogService>();
            OpenFile openFile = new OpenFile();
            openFile.Filter = "SQL CE File (*.sdf)|*.sdf";
            openFile.Title = "Select File";
            openFile.MultiSelect = false;
            openFileDialogService.OpenFileDialog(ref openFile);

            if (openFile.FileSelected == true)
            {
                TargetServerName = openFile.SelectedFileName.First();
            }
        }

        /// <summary>
        /// Runs on the copy worker thread and reads DatabaseModel, which the wizard filled before
        /// the worker started. A Toolbox target is resolved through the stored toolbox settings.
        /// PriraVikProvidedSQLExpress takes the SQL Server path. Only SQL Server-type and SQL CE
        /// destinations have a copy branch.
        /// </summary>
        private void DoCopyWork(object s, DoWorkEventArgs args)
        {
            // A local driver is resolved so the model keeps PriraVikToolbox as its stored
            // destination driver.
            string driver = DatabaseModel.DestinationDatabase.Driver;
            if (DatabaseModel.DestinationDatabase.Driver == DriverType.PriraVikToolbox)
            {
                switch (ToolboxSettings.settings.databaseType)
                {
                    case ToolboxSettings.DatabaseType.SqlServer:
                    case ToolboxSettings.DatabaseType.SqlServerExpress:
                        driver = DriverType.SQLServer;
                        break;
                    case ToolboxSettings.DatabaseType.SqlCe:
                        driver = DriverType.SQLCE;
                        break;
                    case ToolboxSettings.DatabaseType.Access:
                        driver = DriverType.SQLAccess;
                        break;
                    default:
                        break;
                }
            }
            if (driver == DriverType.SQLServer || driver == DriverType.PriraVikProvidedSQLExpress)
            {
                // The destination counts as new when its name is missing from TargetDatabaseList
                // by case-insensitive match; for example with ["Sales"] the name "sales" gives
                // false and "Archive" gives true.
                this.DatabaseModel.DestinationDatabase.NewDatabase = (TargetDatabaseList.Any(d => d.Equals(this.DatabaseModel.DestinationDatabase.DatabaseName, StringComparison.InvariantCultureIgnoreCase))) ? false : true;
                Exception exception = null;
                // The CopyRows result becomes args.Result, which CopyCompleted casts to
                // CopyRowsReturnArgs; an exception returned by the helper is rethrown so it
                // reaches CopyCompleted as args.Error.
                args.Result = _mssql.CopyRows(this.DatabaseModel, out exception);
                if (exception != null)
                {
                    throw exception;
                }
            }
            else if (driver == DriverType.SQLCE)
            {
                // For SQL CE, a destination file that does not exist yet is marked as a new
                // database.
                this.DatabaseModel.DestinationDatabase.NewDatabase = (System.IO.File.Exists(this.DatabaseModel.DestinationDatabase.ServerName)) ? false : true;
                Exception exception = null;
                args.Result = _mssqlCE.CopyRows(this.DatabaseModel, out exception);
                if (exception != null)
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Runs when the copy worker finishes: it shows Close and Back and hides Cancel, then
        /// reports either the copy error or any summary rows from CopyRowsReturnArgs.
        /// </summary>
        private void CopyCompleted(object s, RunWorkerCompletedEventArgs args)
        {
            CloseButtonVisible = Visibility.Visible;
            BackCommandVisible = Visibility.Visible;
            CancelCommandVisible = Visibility.Collapsed;

            if (args.Error != null)
            {
                var Message = new PriraVik.Client.Infrastructure.Message
                {
                    MessageContents = args.Error.Message,
                    Title = "Error Copying Database"
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
            }
            else
            {
                CopyRowsReturnArgs returnArgs = (CopyRowsReturnArgs)args.Result;
                // Each summary row adds its header, its subheader when non-empty and its text, one
                // per line, and all rows go into a single message; for example two rows without
                // subheaders give four lines.
                if (returnArgs.SummaryRows.Count > 0)
                {
                    string messageContents = "";
                    foreach (CopyRowsSummaryData row in returnArgs.SummaryRows)
                    {
                        messageContents += row.Header + Environment.NewLine;
                        if (row.SubHeader.Length > 0)
                            messageContents += row.SubHeader + Environment.NewLine;
                        messageContents += row.SummaryText + Environment.NewLine;
                    }
                    var Message = new PriraVik.Client.Infrastructure.Message
                    {
                        MessageContents = messageContents,
                        Title = "Error Creating Foreign Keys"
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                }
            }
        }
    }
}
