/*
 * Drives a popup that backs up or restores settings for a chosen scope: the "All" entry, the
 * shared "Global" setup, the signed-in user, or one of that user's groups. The constructor builds
 * the scope list and publishes that quick links are closed. When the window opens, BackupEnabled
 * fixes the mode and the module and field tree is rebuilt from the backup/restore registry.
 * BackupCommand then runs Backup or Restore on a BackgroundWorker. Each run turns the selected
 * scope into a BackupRestoreInformation, opens and closes a status dialog keyed by a fresh job
 * GUID, and publishes a summary message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class BackupRestorePopupViewModel : PopupViewModelBase, IBackupRestorePopupViewModel, IDisposable
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Set only when the window opens, from BackupEnabled. Until then it holds its default,
        /// Backup, and BackupCommand dispatches on it.
        /// </summary>
        BackupRestoreType _ActionType;

        #region Constructor

        /// <summary>
        /// The base receives the popup title, two name strings and the starting state Closing.
        /// _Container must be stored before PopulateUserGroupList, which resolves the current user
        /// from it.
        /// </summary>
        public BackupRestorePopupViewModel(IBackupRestorePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Backup/Restore", "Shell", "BackupRestoreViewModel", PopupWindowState.Closing)
        {
            _items = new List<BackupItemViewModel>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Subscribes to its own change notifications so that a later WindowState change to
            // Open triggers mode setup and item loading.
            PropertyChanged += new PropertyChangedEventHandler(BackupRestorePopupViewModel_PropertyChanged);


            // Assigned through the field, so no ActionName notification is raised during
            // construction.
            _ActionName = "Backup";
            PopulateUserGroupList();

            // Backup mode is the default. RestoreViewModel flips these flags after this
            // constructor returns, which is still before the window opens and the handler reads
            // BackupEnabled.
            BackupEnabled = true;
            RestoreEnabled = false;
            Caption = "Backup Settings";
            RestoreTypes = new List<RestoreAppendOverwriteType>
            {
                RestoreAppendOverwriteType.Overwrite,
                RestoreAppendOverwriteType.RestoreAppend,
                RestoreAppendOverwriteType.RestoreOverwrite
            };

            // Published at construction, so any QuickLinksClosed subscriber receives "close"
            // whenever this popup is created.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("close");
            // Overwrite is the initial restore mode; Restore copies whatever RestoreType holds
            // into each job's information.
            RestoreType = RestoreAppendOverwriteType.Overwrite;
        }

        /// <summary>
        /// Removing a newly created handler works because delegates for the same method and target
        /// compare equal; the scope list is then emptied and dropped.
        /// </summary>
        public void Dispose()
        {
            PropertyChanged -= new PropertyChangedEventHandler(BackupRestorePopupViewModel_PropertyChanged);
            if (SettingsTypes != null)
                SettingsTypes.Clear();

            SettingsTypes = null;
        }

        #endregion


        RestoreAppendOverwriteType _RestoreType;
        public RestoreAppendOverwriteType RestoreType
        {
            get { return _RestoreType; }
            set { _RestoreType = value; OnPropertyChanged("RestoreType"); }
        }

        List<RestoreAppendOverwriteType> _RestoreTypes;
        public List<RestoreAppendOverwriteType> RestoreTypes
        {
            get { return _RestoreTypes; }
            set { _RestoreTypes = value; OnPropertyChanged("RestoreTypes"); }
        }

        /// <summary>
        /// Reacts only to WindowState becoming Open; every other property change, including the
        /// ones this handler raises itself, is ignored.
        /// </summary>
        void BackupRestorePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                BackgroundWorker LoadListWorker = new BackgroundWorker();
                LoadListWorker.WorkerReportsProgress = true;
                LoadListWorker.WorkerSupportsCancellation = false;
                // The work itself is only a 50 ms pause. The real setup is in RunWorkerCompleted,
                // which runs afterwards on the synchronization context captured by RunWorkerAsync,
                // such as the UI thread.
                LoadListWorker.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    System.Threading.Thread.Sleep(50);
                });
                LoadListWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    if (BackupEnabled)
                    {
                        _ActionType = BackupRestoreType.Backup;
                        ActionName = "Backup";
                        Caption = "Backup Settings";
                        // The backup target defaults to a desktop folder named with the current
                        // date as month, day and four-digit year without separators, ending in a
                        // backslash. Restore mode leaves Path unchanged.
                        Path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)+@"\PriraVik Backup "+DateTime.Now.ToString("MMddyyyy")+"\\";
                    }
                    else
                    {
                        ActionName = "Restore";
                        _ActionType = BackupRestoreType.Restore;
                        Caption = "Restore Settings";
                    }

                    // Rebuilds Items every time the window opens, so selections from an earlier
                    // session are replaced by fresh unselected fields.
                    LoadItems();

                    // The constructor already chose a scope, so this falls back to the first entry
                    // only when the selection has been cleared. The notification is raised either
                    // way to refresh bindings.
                    if (_SelectedSecuredList == null)
                    {
                        if (_SettingsTypes != null && _SettingsTypes.Count > 0)
                        {
                            SelectedSecuredList = SettingsTypes[0];
                        }
                    }
                    OnPropertyChanged("SelectedSecuredList");

                });
                LoadListWorker.RunWorkerAsync();
            }
        }

        #region Command Handelers
        /// <summary>
        /// Cancel only sets WindowState to Closing; it does not stop a backup or restore worker
        /// that is already running.
        /// </summary>
        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param => { WindowState = PopupWindowState.Closing; },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        ObservableCollection<PriraVik.Desktop.Client.Models.DatabaseType> _SettingsTypes;
        public ObservableCollection<PriraVik.Desktop.Client.Models.DatabaseType> SettingsTypes
        {
            get { return _SettingsTypes; }
            set { _SettingsTypes = value; OnPropertyChanged("SettingsTypes"); }
        }

        PriraVik.Desktop.Client.Models.DatabaseType _SelectedSecuredList;
        public PriraVik.Desktop.Client.Models.DatabaseType SelectedSecuredList
        {
            get { return _SelectedSecuredList; }
            set { _SelectedSecuredList = value; OnPropertyChanged("SelectedSecuredList"); }
        }
        /// <summary>
        /// Builds the scope choices in this order: "All" (ID -2), "Global" (ID -1), the user when
        /// authenticated with an ID of 0 or more, then each group that has an ID. Example: user 7
        /// in groups 3 and 5 gives All, Global, user 7, group 3, group 5.
        /// </summary>
        public void PopulateUserGroupList()
        {
            ObservableCollection<PriraVik.Desktop.Client.Models.DatabaseType> groupList = new ObservableCollection<PriraVik.Desktop.Client.Models.DatabaseType>();
            groupList.Add(new PriraVik.Desktop.Client.Models.DatabaseType { ID = -2, Name = "All", SelectedType = Models.DatabasesType.GlobalUserGroup });
            // Selects "All" first. SettingsTypes is assigned only at the end, so bindings see the
            // finished list at once.
            SelectedSecuredList = groupList[0];
            groupList.Add(new PriraVik.Desktop.Client.Models.DatabaseType { ID = -1, Name = "Global", SelectedType = Models.DatabasesType.Global });


            bool userAdded = false;
            bool groupAdded = false;
            PriraVik.Client.Infrastructure.Authentication.IUser user = _Container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();


            // An unauthenticated user keeps just All and Global, with All selected.
            if (user.IsAuthenticated)
            {
                int userID = -1;
                if (user.UserId.HasValue)
                    userID = user.UserId.Value;
                // A missing UserId leaves -1, so the user entry is skipped.
                if (userID > -1)
                {
                    groupList.Add(new PriraVik.Desktop.Client.Models.DatabaseType { ID = userID, Name = user.UserName, SelectedType = Models.DatabasesType.User });
                    userAdded = true;
                }

                if (user.Groups != null)
                {
                    foreach (PriraVik.Client.Infrastructure.Authentication.Group group in user.Groups)
                    {
                        // Groups without an ID are skipped and do not count toward groupAdded.
                        if (group.GroupId.HasValue)
                        {
                            PriraVik.Desktop.Client.Models.DatabaseType newGroup = new PriraVik.Desktop.Client.Models.DatabaseType();
                            newGroup.SelectedType = Models.DatabasesType.Group;
                            newGroup.ID = group.GroupId.Value;
                            newGroup.Name = group.GroupName;
                            groupList.Add(newGroup);
                            groupAdded = true;
                        }
                    }
                }
                // With neither a user nor any group, All is removed and Global, now first, becomes
                // the selection. Example: an authenticated user with no ID and no groups is left
                // with only Global.
                if (!groupAdded && !userAdded)
                {
                    groupList.RemoveAt(0);
                    if (groupList.Count > 0)
                        SelectedSecuredList = groupList[0];
                }

            }
            SettingsTypes = groupList;
        }
        RelayCommand _BackupCommand;
        public ICommand BackupCommand
        {
            get
            {
                if (_BackupCommand == null)
                {
                    // One always-enabled button serves both modes; _ActionType, fixed when the
                    // window opened, picks Backup or Restore.
                    _BackupCommand = new RelayCommand(
                        param => { if (_ActionType == BackupRestoreType.Backup) Backup(); else Restore(); },
                        param => true);
                }
                return _BackupCommand;
            }
        }

        /// <summary>
        /// Backup does no folder check. Path goes to every item as it stands, and each
        /// BackupItemViewModel.Backup returns text listing what it copied.
        /// </summary>
        void Backup()
        {


            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // The GUID ties the status dialog opened here to the StatusDialogCanceled event
            // published on completion, which closes that dialog.
            string processID = System.Guid.NewGuid().ToString();
            OpenStatusEvent statusEvent = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Backing Up Settings", Title = "Backing Up Settings" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);
            bool error = true;
            StringBuilder sbCopied = new StringBuilder();

            PriraVik.Client.Infrastructure.Services.BackupRestoreInformation info = new PriraVik.Client.Infrastructure.Services.BackupRestoreInformation();
            info.FolderPath = Path;
            info.JobID = processID;
            // Scope mapping, repeated in Restore: no selection or All gives RestoreLevel.Global,
            // and Global gives SystemSetup. Group and User also carry their ID as SecurityID; for
            // example, group 3 gives Level Group and SecurityID 3.
            if (SelectedSecuredList == null)
            {
                info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.Global;
                info.SecurityID = null;
            }
            else
            {
                info.SecurityID = null;
                switch (SelectedSecuredList.SelectedType)
                {
                    case Models.DatabasesType.Global:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.SystemSetup; ;
                        break;
                    case Models.DatabasesType.GlobalUserGroup:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.Global;
                        break;
                    case Models.DatabasesType.Group:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.Group;
                        info.SecurityID = SelectedSecuredList.ID;
                        break;
                    case Models.DatabasesType.User:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.User;
                        info.SecurityID = SelectedSecuredList.ID;
                        break;
                }
            }

            // Items are visited in their sorted order on a worker thread. An exception ends the
            // loop, so later modules are not backed up, and its message and stack trace are
            // appended to the report.
            worker.DoWork += new DoWorkEventHandler((s, args) =>
            {
                try
                {
                    foreach (BackupItemViewModel item in Items)
                    {
                        // An empty result adds nothing, so modules that copied nothing do not
                        // appear in the report.
                        string copied = item.Backup(info);
                        if (copied.Length > 0)
                        {
                            sbCopied.Append("Backup: " + item.ModuleName).Append(Environment.NewLine);
                            sbCopied.Append(copied);
                            sbCopied.Append(Environment.NewLine);
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = false;
                    sbCopied.Append("Error, backup failed. " + ex.Message.ToString() + Environment.NewLine + ex.StackTrace + Environment.NewLine);
                }




            });
            // Completion always closes the status dialog and publishes the accumulated report,
            // whether or not an exception occurred.
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                PriraVik.Client.Infrastructure.Message message = new Message();
                message.Title = "Backup Complete";
                if (!error)
                    message.Title += " - Error";
                message.MessageContents = sbCopied.ToString();
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                if (!error)
                    WindowState = PopupWindowState.Closing;
            });
            worker.RunWorkerAsync();
 
 
        }

        /// <summary>
        /// Counts selected fields across all items. Returns true only when one of them uses a
        /// provider whose type name contains DatabaseBackupRestoreProvider and at least one other
        /// field is also selected. Example: the database plus one settings file gives 2 and true;
        /// the database alone gives 1 and false.
        /// </summary>
        private bool CheckDatabaseAndMoreThanOne()
        {
            int selectedCount = 0;
            bool isDatabaseSelected = false;
            foreach (BackupItemViewModel item in Items)
            {
                foreach (BackupFieldViewModel checkedItem in item.Fields)
                {
                    if (checkedItem.IsSelected)
                    {
                        selectedCount++;
                        // Fields without an enabled provider have a null ItemProvider; they are
                        // counted but never treated as the database.
                        if (checkedItem.ItemProvider != null && checkedItem.ItemProvider.FullName.Contains("DatabaseBackupRestoreProvider"))
                        {
                            isDatabaseSelected = true;
                        }
                    }
                }
            }

            if(isDatabaseSelected && selectedCount>1)
                return true;
            else
                return false;
        }

        private void Restore()
        {
            // Rejected before any dialog or worker starts, so nothing has to be closed on this
            // path.
            if(CheckDatabaseAndMoreThanOne())
            {
                string msg = "A Toolbox database can only be restored by itself and will require a full application restart.  To continue restoring the Toolbox database please unselect other items.";
                Message message1 = new Message { Title = "Restore Error", MessageContents = msg}; 
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message1);
                return;
            }



            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            string processID = System.Guid.NewGuid().ToString();
            OpenStatusEvent statusEvent = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Restoring Files", Title = "Restoring Files" };
            bool error = true;
            StringBuilder sbCopied = new StringBuilder();

            // Null becomes empty so the Trim below cannot throw. A blank or missing folder stops
            // the restore before the status dialog opens.
            if (Path == null)
                Path = "";
            if (Path.Trim() == "" || !Directory.Exists(Path))
            {
                Message message1 = new Message { Title = "Folder Error", MessageContents = "The restore folder `` does not exist or is inaccessible." };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message1);

                return;

            }
            // The status dialog opens only after validation passes; the cancel event in
            // RunWorkerCompleted closes it.
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);
            PriraVik.Client.Infrastructure.Services.BackupRestoreInformation info = new PriraVik.Client.Infrastructure.Services.BackupRestoreInformation();
            info.FolderPath = Path;
            info.JobID = processID;
            info.RestoreType = RestoreType;
            if (SelectedSecuredList == null)
            {
                info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.Global;
                info.SecurityID = null;
            }
            else
            {
                info.SecurityID = null;
                switch (SelectedSecuredList.SelectedType)
                {
                    case Models.DatabasesType.Global:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.SystemSetup; ;
                        break;
                    case Models.DatabasesType.GlobalUserGroup:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.Global;
                        break;
                    case Models.DatabasesType.Group:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.Group;
                        info.SecurityID = SelectedSecuredList.ID;
                        break;
                    case Models.DatabasesType.User:
                        info.Level = PriraVik.Client.Infrastructure.Services.RestoreLevel.User;
                        info.SecurityID = SelectedSecuredList.ID;
                        break;
                }
            }

            // Set by any item that reports RestartRequired; read on completion to prefix the
            // report.
            bool restart = false;
            worker.DoWork += new DoWorkEventHandler((s, args) =>
            {
                try
                {
                    foreach (BackupItemViewModel item in Items)
                    {
                        // Items with no selected field are skipped, so they get no report heading,
                        // no restore call and no RestoreComplete event.
                        if (item.Fields.Count(m => m.IsSelected) > 0)
                        {
                            sbCopied.Append("Restore: " + item.ModuleName).Append(Environment.NewLine);
                            // Each module gets its own clone, so its FolderPath change does not
                            // leak into the shared info used for later modules.
                            PriraVik.Client.Infrastructure.Services.BackupRestoreInformation infoRestore = info.Clone();
                            string folderPath = Path + @"\" + item.ModuleName + @"\";
                            // Collapses doubled separators, since Path may already end in one,
                            // while keeping a leading network-share prefix;
                            // e.g. "D:\Backup\" and module "Integration" give
                            // "D:\Backup\Integration\".
                            folderPath = (folderPath.StartsWith(@"\\") ? @"\" : "") + folderPath.Replace(@"\\", @"\");
                            infoRestore.FolderPath = folderPath;
                            string copied = item.Restore(infoRestore);
                            // Splitting on both CR and LF with empty entries removed turns
                            // "a\r\nb" into two lines, each indented with a tab in the report.
                            var copiedItems = copied.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var copiedItem in copiedItems)
                            {
                                sbCopied.Append("\t" + copiedItem).Append(Environment.NewLine);
                            }
                            // Published from the worker thread once per restored module, after its
                            // Restore call returns.
                            _EventAggregator.GetEvent<RestoreComplete>().Publish(item.ModuleName);


                            sbCopied.Append(Environment.NewLine);
                        }

                        // Checked for every item, including items not restored in this run.
                        if (item.RestartRequired)
                            restart = true;
                    }
                    
                }
                catch (Exception ex)
                {
                    error = false;
                    sbCopied.Append("Error, restore failed. " + ex.Message.ToString() + Environment.NewLine + ex.StackTrace + Environment.NewLine);
                }
            });
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel { JobGUID = processID });
                PriraVik.Client.Infrastructure.Message message = new Message();
                message.Title = "Restore Complete";
                if (!error)
                    message.Title += " - Error";
                message.MessageContents = sbCopied.ToString();
                // When any item required a restart, the notice goes ahead of the per-module
                // report.
                if (restart)
                {
                    string restartStr = "Attention:\n\tYou must exit and restart the application for all changes to be applied.\n\n\n\n";
                    message.MessageContents = restartStr + message.MessageContents;

                }

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

            });
            worker.RunWorkerAsync();
        }

        #endregion

        #region Properties
        string _ActionName;
        public string ActionName
        {
            get { return _ActionName; }
            set { _ActionName = value; OnPropertyChanged("ActionName"); }
        }

        bool _BackupEnabled;
        public bool BackupEnabled
        {
            get { return _BackupEnabled; }
            set { _BackupEnabled = value; OnPropertyChanged("BackupEnabled"); }
        }

        bool _RestoreEnabled;
        public bool RestoreEnabled
        {
            get { return _RestoreEnabled; }
            set { _RestoreEnabled = value; OnPropertyChanged("RestoreEnabled"); }
        }


        List<BackupItemViewModel> _items;
        public List<BackupItemViewModel> Items
        {
            get { return _items; }
            set { _items = value; OnPropertyChanged("Items"); }
        }

        string _backupPath;
        public string Path
        {
            get { return _backupPath; }
            set { _backupPath = value; OnPropertyChanged("Path"); }
        }

        #endregion



        #region Methods

        /// <summary>
        /// Groups registry fields into item view models. Fields whose provider type name contains
        /// PriraVik.Integration or the DataSources provider go to a shared Integration item, other
        /// fields stay with their module, and the result is sorted by module name.
        /// </summary>
        void LoadItems()
        {
            PriraVik.Client.Infrastructure.Services.IBackupRestoreRegistry backupRestore = base.Container.Resolve<PriraVik.Client.Infrastructure.Services.IBackupRestoreRegistry>();
            // Filled across every module and added unconditionally, so Integration appears even
            // when it has no fields.
            BackupItemViewModel integrationItem = new BackupItemViewModel(_Container);
            integrationItem.ModuleName = "Integration";
            List<BackupItemViewModel> viewModelItems = new List<BackupItemViewModel>();
            foreach (PriraVik.Client.Infrastructure.BackupRestoreItem item in backupRestore.Items)
            {
                BackupItemViewModel itemViewModel = new BackupItemViewModel(_Container);
                itemViewModel.ModuleName = item.ModuleName;
                foreach (PriraVik.Client.Infrastructure.BackupFields field in item.Fields)
                {
                    BackupFieldViewModel fieldViewModel = new BackupFieldViewModel();
                    fieldViewModel.Description = field.Name;
                    fieldViewModel.FileExtension = field.Extension;
                    fieldViewModel.FilePath = field.FileName;
                    fieldViewModel.BasePath = field.BasePath;
                    fieldViewModel.IsSelected = false;
                    fieldViewModel.SettingType = field.SettingType;
                    fieldViewModel.SubSettingType = field.SettingSubType;
                    // A disabled provider leaves ItemProvider null, so the field stays with its
                    // own module and is never seen as the database by CheckDatabaseAndMoreThanOne.
                    if (field.ProviderEnabled)
                        fieldViewModel.ItemProvider = field.ItemBackupRestoreProvider;

                    if (fieldViewModel.ItemProvider != null &&
                        (fieldViewModel.ItemProvider.FullName.Contains("PriraVik.Integration") || fieldViewModel.ItemProvider.FullName.Contains("PriraVik.Desktop.Databases.BackupProviders.DataSourcesBackupRestoreProvider")))
                        integrationItem.Fields.Add(fieldViewModel);
                    else
                        itemViewModel.Fields.Add(fieldViewModel);

                }
                itemViewModel.IsSelected = false;
                // The Text Translations module is never listed itself. Its remaining fields move
                // into Integration with renamed descriptions; for example, "Saved Translations"
                // becomes "Saved Text Translations".
                if (itemViewModel.ModuleName == "Text Translations")
                {
                    foreach (BackupFieldViewModel field in itemViewModel.Fields)
                    {
                        field.Description = field.Description.Replace("C# Scripts", "Text Translations C# Scripts");
                        field.Description = field.Description.Replace("Saved Translations", "Saved Text Translations");
                        integrationItem.Fields.Add(field);
                    }


                }
                else
                {
                    // Modules left with no fields, for example when every field went to
                    // Integration, are dropped.
                    if (itemViewModel.Fields.Count() > 0)
                        viewModelItems.Add(itemViewModel);
                }
            }
            viewModelItems.Add(integrationItem);

            // Sorting by name places Integration among the modules alphabetically rather than
            // last.
            Items = viewModelItems.OrderBy(k => k.ModuleName).ToList(); ;
        }

        #endregion

        /// <summary>
        /// Mode held in _ActionType; Backup is 0, which is also the field's default.
        /// </summary>
        public enum BackupRestoreType
        {
            Backup = 0,
            Restore = 1
        }

    }
}
