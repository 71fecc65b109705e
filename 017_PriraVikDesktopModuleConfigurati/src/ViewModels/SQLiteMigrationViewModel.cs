/*
 * Drives a popup that moves the Toolbox database from SQL CE files to SQLite, lets the user put
 * that off a limited number of times, and can roll it back. The loaded settings set the starting
 * text: a postpone count of six or more makes the update compulsory, and an already migrated
 * database shows the restore prompt. Continue runs DoUpdate. DoUpdate copies the SQLite database,
 * then on a BackgroundWorker backs up the .sdf files and settings XML, reads the CE table list and
 * copies the rows. Its completion handler either records the migration and restarts, or restores
 * the backup. Close counts one postponement, and Restore brings the backed-up CE files back.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleConfigurationRepair.Events;
using PriraVik.Desktop.ModuleConfigurationRepair.Models;
using PriraVik.Desktop.ModuleConfigurationRepair.Views;
using Microsoft.Practices.Prism.Events;
using CopyRowsReturnArgs = PriraVik.DatabaseCopy.Data.CopyRowsReturnArgs;
using Unity;

namespace PriraVik.Desktop.ModuleConfigurationRepair.ViewModels
{
    public class SQLiteMigrationViewModel : PopupViewModelBase, ISQLiteMigrationViewModel,  IDisposable
    {

        #region Fields

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry;
        private int _MigrationProgress;
        private string _MigrationPercentMessage;
        private bool _MigrationInProgress;
        /// <summary>
        /// Copy of Settings.SQLCEMigrated taken in the constructor; later changes to Settings do
        /// not update it.
        /// </summary>
        private bool _SQLMigrated;
        private bool _UpdateNowEnabled;
        private string _MigrationMessage;
        /// <summary>
        /// Shared by the commands, BackupCEFiles and RestoreCEFiles; each save writes this same
        /// instance back through SettingsHelper.
        /// </summary>
        private Settings _Settings;
        /// <summary>
        /// Checked by ContinueCommand; while it is false, Continue does nothing.
        /// </summary>
        private bool _UpdateNow;

        #endregion

        #region Constructors

        public SQLiteMigrationViewModel(ISQLiteMigrationView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view, container, "Module Configuration and Repair", "Module Configuration and Repair", "Module Configuration and Repair", PopupWindowState.Invisible)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Assigning through the property rather than the field also picks the upgrade message
            // and the UpdateNow state from MigrationPostponeCount.
            Settings = SettingsHelper.LoadSettings();
            SQLMigrated = Settings.SQLCEMigrated;
            MigrationInProgress = false;
            // Runs after the Settings setter, so the restore text replaces the upgrade text the
            // setter chose; UpdateNowEnabled is turned on even when six postponements had disabled
            // it.
            if (SQLMigrated)
            {
                UpdateNowEnabled = true;
                MigrationMessage = "To Restore Toolbox back to the previous SQLCE database click" + Environment.NewLine +
                                   "the Restore button.";
            }
            // Percentages reach this view model only through this event; the worker in DoUpdate
            // never calls ReportProgress.
            _EventAggregator.GetEvent<MigrationUpdateStatus>().Subscribe(MigrationUpdateStatus);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example: a published 42 sets the text to "Percent complete: 42" and the progress value
        /// to 42; the number is used as received, with no clamping.
        /// </summary>
        private void MigrationUpdateStatus(int percent)
        {
            MigrationPercentMessage = "Percent complete: " + percent.ToString();
            MigrationProgress = percent;
        }

        public int MigrationProgress
        {
            get { return _MigrationProgress; }
            set
            {
                _MigrationProgress = value;
                OnPropertyChanged("MigrationProgress");
            }
        }

        public string MigrationPercentMessage
        {
            get { return _MigrationPercentMessage; }
            set
            {
                _MigrationPercentMessage = value;
                OnPropertyChanged("MigrationPercentMessage");
            }
        }

        public bool MigrationInProgress
        {
            get { return _MigrationInProgress; }
            set
            {
                _MigrationInProgress = value;
                OnPropertyChanged("MigrationInProgress");
            }
        }

        public bool SQLMigrated
        {
            get { return _SQLMigrated; }
            set
            {
                _SQLMigrated = value;
                OnPropertyChanged("SQLMigrated");
            }
        }

        /// <summary>
        /// preDelay true means postponing is still allowed, so the Upgrade Now check starts cleared
        /// and can be changed; false makes the update compulsory by checking it and locking it.
        /// </summary>
        private void SetMigrationMessage(bool preDelay)
        {
            if (preDelay)
            {
                MigrationMessage =
                    "The PriraVik Toolbox database must be updated.This may take" + Environment.NewLine +
                    " several minutes depending on the number of records in the" + Environment.NewLine +
                    " database. Check Upgrade Now then click Continue to" + Environment.NewLine +
                    " proceed with the upgrade or click Cancel to upgrade later.";
                UpdateNow = false;
                UpdateNowEnabled = true;
            }
            else
            {
                UpdateNow = true;
                UpdateNowEnabled = false;
                MigrationMessage =
                    "The PriraVik Toolbox database must now be updated. This may take" + Environment.NewLine +
                    " several minutes depending on the number of records in the" + Environment.NewLine +
                    " database. Click Continue to proceed with the upgrade.";
            }
        }

        public bool UpdateNowEnabled
        {
            get { return _UpdateNowEnabled; }
            set
            {
                _UpdateNowEnabled = value;
                OnPropertyChanged("UpdateNowEnabled");
            }
        }

        public string MigrationMessage
        {
            get { return _MigrationMessage; }
            set
            {
                _MigrationMessage = value;
                OnPropertyChanged("MigrationMessage");
            }
        }

        public Settings Settings
        {
            get { return _Settings; }
            set
            {
                _Settings = value;
                OnPropertyChanged("Settings");
                // Matches the six postponements CloseCommand advertises: with a count of 5 the
                // user may still postpone, and at 6 the check is forced on. The setter reads the
                // new value's count, so it needs a non-null Settings.
                if (_Settings.MigrationPostponeCount >= 6)
                {
                    SetMigrationMessage(false);
                }
                else
                {
                    SetMigrationMessage(true);
                }
            }
        }

        public bool UpdateNow
        {
            get { return _UpdateNow; }
            set
            {
                _UpdateNow = value;
                OnPropertyChanged("UpdateNow");
            }
        }

        #endregion

        #region Commands

        #region ContinueCommand

        private RelayCommand _ContinueCommand;

        public ICommand ContinueCommand
        {
            get
            {
                if (_ContinueCommand == null)
                {
                    // Built once on first read and cached; if Upgrade Now is unchecked, Continue
                    // does nothing and the popup stays open.
                    _ContinueCommand = new RelayCommand(param =>
                    {
                        if (UpdateNow)
                        {
                            DoUpdate();
                        }
                    }, param => true);
                }

                return _ContinueCommand;
            }
        }
        #endregion

        #region CloseCommand

        private RelayCommand _CloseCommand;

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        // Each close counts one postponement and saves it at once, so the count
                        // survives a restart.
                        _Settings.LastUpdateDate = DateTime.Now.Date;
                        _Settings.MigrationPostponeCount++;
                        SettingsHelper.SaveSettings(_Settings);
                        Message message;
                        // Remaining is six minus the new count: closing with a stored count of 2
                        // saves 3 and shows "Number remaining: 3".
                        message = new Message
                        {
                            Title = "Update Postponed",
                            MessageContents =
                                "You can postpone the update up to six times." + Environment.NewLine +
                                "Number remaining: " + (6 - _Settings.MigrationPostponeCount)
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        // Only hides the popup; no other state is reset here.
                        WindowState = PopupWindowState.Invisible;
                    }, param => true);
                }
                return _CloseCommand;
            }
        }

        #endregion

        #region RestoreCommand

        private RelayCommand _RestoreCommand;

        public ICommand RestoreCommand
        {
            get
            {
                if (_RestoreCommand == null)
                {
                    _RestoreCommand = new RelayCommand(param =>
                    {
                        // RestoreCEFiles reports its own failures, a missing backup folder among
                        // them, as a displayed message rather than throwing.
                        RestoreCEFiles();
                    }, param => true);
                }
                return _RestoreCommand;
            }
        }

        #endregion

        #endregion

        private void DoUpdate()
        {
            try
            {
                // Runs on the caller's thread before this call has made a backup. If it returns
                // false, the throw lands in the outer catch, which logs it and calls
                // RestoreCEFiles; that can only restore a backup left by an earlier run, and
                // otherwise it shows a failure message.
                if (!MigrationHelper.CopySQLiteDb())
                    throw new Exception("Unables to copy necessary the SQLite database. Cannot continue.");

                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                // Captured by both handlers: DoWork replaces it with the CopyRows result, and if
                // DoWork throws first, the completed handler still sees this empty instance.
                var results = new CopyRowsReturnArgs();
                bw.DoWork += (s, args) =>
                {
                    try
                    {
                        // Backup the CE files.
                        _Logger.Log("Before BackupCEFiles.", "DoUpdate", Priority.None, 0,
                            TraceEventType.Information);
                        // The backup comes before any copying so that the error path has something
                        // to restore; a failed backup is only logged, so the migration continues
                        // without one.
                        BackupCEFiles();
                        // These property changes are raised from the worker thread, not from the
                        // thread that started the worker.
                        MigrationInProgress = true;
                        MigrationPercentMessage = "Calculating numbers of records...";
                        UpdateNow = false;
                        Exception msError = null;
                        // Get the SQLCE tables.
                        _Logger.Log("Before MSSQLCe.GetTables.", "DoUpdate", Priority.None, 0, TraceEventType.Information);
                        var msCe = new MSSQLCe();
                        // GetTables reports failure through the out parameter instead of throwing;
                        // rethrowing it here sends it through the catch below and on into
                        // args.Error.
                        var tables = MSSQLCe.GetTables(MSSQLCe.GetConnection(), out msError);
                        if (msError != null)
                        {
                            throw msError;
                        }
                        // Create the DatabaCopyModel
                        _Logger.Log("Before MigrationHelper.GetDatabaseCopyModel()", "DoUpdate", Priority.None, 0, TraceEventType.Information);

                        var databasecopymodel = MigrationHelper.GetDatabaseCopyModel();
                        // Every CE table found is selected, so the copy covers the whole database.
                        databasecopymodel.SelectedTables = tables;
                        var sqlite = new SqlLite(_EventAggregator, _Container);
                        // Copy the tables.
                        _Logger.Log("Before sqlite.CopyRows", "DoUpdate", Priority.None, 0, TraceEventType.Information);
                        
                        results = sqlite.CopyRows(databasecopymodel);
                    }
                    catch (Exception e)
                    {
                        _Logger.Log("Error migrating SQL CE to SQLite." + Environment.NewLine + e.Message,
                            "SQLite migration", Priority.High, -1, TraceEventType.Error);
                        // An exception in DoWork is logged here and rethrown, so the completed
                        // handler sees it in args.Error and restores the backup there.
                        throw;
                    }
                };

                // RunWorkerCompleted is raised on the synchronization context captured by
                // RunWorkerAsync, normally the UI thread when started from a bound command.
                bw.RunWorkerCompleted += (s, args) =>
                {
                    MigrationInProgress = false;
                    var message = new Message();
                    // Two failure routes meet here: an exception thrown in DoWork arrives as
                    // args.Error, while CopyRows can also return a failure in results.Exception
                    // without throwing. When both are set, args.Error wins.
                    var error = args.Error ?? results.Exception;
                    if(error == null)
                    {
                        MigrationPercentMessage = "Complete";
                        message.Title = "Migration Complete";
                        message.MessageContents = "Records Copied: " + results.RowsCopied.ToString();
                        // Save the databse settings.
                        MigrationHelper.SaveDatabaseSettings(_EventAggregator, _Container);
                        Settings.SQLCEMigrated = true;
                        Settings.LastUpdateDate = DateTime.Now.Date;
                        SettingsHelper.SaveSettings(_Settings);
                        MigrationHelper.Restart(_EventAggregator, _Container);
                    }
                    else
                    {
                        MigrationMessage = "Error";
                        MigrationPercentMessage = "";
                        // If its copies succeed, RestoreCEFiles itself resets the migration
                        // settings and calls Restart.
                        RestoreCEFiles();
                        message.Title = "Migration Error";
                        message.MessageContents = error.Message;
                        // Published below after the backup is restored.
                    }
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    WindowState = PopupWindowState.Invisible;

                };
                // Returns at once; the catch below covers only failures before the worker starts,
                // such as CopySQLiteDb returning false.
                bw.RunWorkerAsync();
            }
            catch (Exception e)
            {
                _Logger.Log("Error migrating SQL CE to SQLite." + Environment.NewLine + e.Message,
                    "SQLite migration", Priority.High, -1, TraceEventType.Error);
                RestoreCEFiles();
            }
        }

        private void BackupCEFiles()
        {
            try
            {
                // Both the .sdf files and the settings XML are copied, so a restore brings back a
                // matching pair.
                var settingspath = Paths.SettingsPath + "Settings_ToolboxDatabaseV1.XML";
                var source = Paths.DatabasePath;
                var destination = Paths.DatabasePath + "SQLCE_BACKUP";
                // Subfolders are searched too, but files land flat in the backup folder by file
                // name, so same-named files from different folders overwrite each other and the
                // last one copied wins.
                var files = System.IO.Directory.GetFiles(source, "*.sdf", System.IO.SearchOption.AllDirectories);

                // CreateDirectory does nothing when the folder exists, and the overwrite flag on
                // Copy replaces files from an earlier backup.
                System.IO.Directory.CreateDirectory(destination);
                foreach (var file in files)
                {
                    System.IO.File.Copy(file, destination + "\\" + System.IO.Path.GetFileName(file), true);
                }
                System.IO.File.Copy(settingspath, destination + "\\Settings_ToolboxDatabaseV1.XML", true);
            }
            catch (Exception ex)
            {
                // Any failure, a missing settings XML included, is logged and swallowed; files
                // copied before the failure stay in the backup folder.
                _Logger.Log("Unable to backup SQL CE files." + Environment.NewLine + ex.Message,
                    "MC&R", Priority.Normal, -1, TraceEventType.Error);
            }

        }

        private void RestoreCEFiles()
        {
            try
            {
                var source = Paths.DatabasePath;
                var destination = Paths.DatabasePath + "SQLCE_BACKUP";
                var core = Paths.CoreLibraryPath + "SQLITE";
                var settingspath = Paths.SettingsPath + "Settings_ToolboxDatabaseV1.XML";
                var msCeSettings = destination + "\\Settings_ToolboxDatabaseV1.XML";

                // The folder's existence is the only check; a folder with no .sdf files still
                // restores the settings XML and resets the flags.
                if (System.IO.Directory.Exists(destination))
                {
                    var files = System.IO.Directory.GetFiles(destination, "*.sdf", System.IO.SearchOption.AllDirectories);

                    foreach (var file in files)
                    {
                        // Each backup file goes to DatabasePath itself, whatever subfolder it was
                        // first found in.
                        System.IO.File.Copy(file, source + "\\" + System.IO.Path.GetFileName(file), true);
                    }
                    System.IO.File.Copy(msCeSettings, settingspath, true);
                    // Reached only after the file copies succeed. The count goes back to 0, so the
                    // user again gets six postponements, and SQLCEMigrated false brings the
                    // upgrade prompt back.
                    Settings.SQLCEMigrated = false;
                    Settings.MigrationPostponeCount = 0;
                    Settings.LastUpdateDate = DateTime.Now.Date;
                    SettingsHelper.SaveSettings(_Settings);
                    MigrationHelper.Restart(_EventAggregator, _Container);
                }
                else
                {
                    throw new Exception("No backup files found.");
                }
            }
            catch (Exception e)
            {
                // Failures are shown to the user, not logged or rethrown; if a copy fails, the
                // settings below it are left unchanged.
                var message = new Message
                {
                    Title = "Restore SQL CE Failed",
                    MessageContents =
                    "Unable to restore SQL CE files." + Environment.NewLine + e.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }

        #region IDisposable method
        /// <inheritdoc />
        public void Dispose()
        {
        }

        #endregion 
    }
}
