/*
 * Runs a popup that lists FSM server records for one security scope at a time (global, a user, a
 * group, or the combined user-and-group view). From that popup the user can add, edit, duplicate,
 * test, delete, import, export and purge those records. The entry fields are bound one by one, and
 * the CurrentItem getter turns them into an FSMSServer when needed; its setter copies a record
 * back into them. Storage calls go through an IFSMSServerProvider resolved from the Unity
 * container, mostly inside BackgroundWorker jobs whose completion handlers update Items and the
 * status flags. Import and purge progress arrives as aggregator events, and the handlers act on
 * them only when the job ID matches one stored here; Dispose removes these subscriptions.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// The base constructor is given PopupWindowState.Hidden, so the popup starts hidden.
    /// CloseCommand sets WindowState back to that same value.
    /// </summary>
    public class FSMSViewModel : PopupViewModelBase, IFSMSViewModel, IViewModel, IDisposable
    {
        #region Private Declarations

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;

        private string _Address;
        /// <summary>
        /// Database ID of the record being edited. EditCommand sets it, ClearEntry clears it, and
        /// AddCommandContinue uses it as the key for Update.
        /// </summary>
        private int? _EditID;
        private ObservableCollection<DatabaseItem> _Items;
        private ILogger _logger;
        private int? _Port;
        private int? _TimeOut;
        private bool _LoadingDatabase;
        /// <summary>
        /// Bound to the server's name field: the CurrentItem getter copies it into FSMSServer.Name,
        /// and the setter copies Name back into it.
        /// </summary>
        private string _ID;
        /// <summary>
        /// Job ID of the import this popup requested. The ImportStarted, ImportStatusUpdateEvent
        /// and ImportCompleted handlers ignore any event whose ID differs from it.
        /// </summary>
        private string _ImportGUID;
        private bool _CanAdd;
        private bool _CanEdit;
        private bool _IDFocused;
        private ObservableCollection<DatabaseType> _SecuredSourceList;
        private DatabaseType _SelectedSecuredList;
        private string _createGUID;
        /// <summary>
        /// DatabaseItem.ID of the list row being edited. On update, the row with this ID is
        /// replaced in place.
        /// </summary>
        private string _EditingID;
        private IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// Resolved again from the container each time the list is loaded, an item is added or a
        /// record is deleted, instead of being kept from the constructor.
        /// </summary>
        private IFSMSServerProvider _Database;

        private RelayCommand _ImportCommand;
        private RelayCommand _AddCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _DuplicateCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _TestCommand;
        private RelayCommand _PurgeCommand;
        private RelayCommand _CancelImportCommand;
        /// <summary>
        /// GUID created for each purge request. Purge acts only on a PurgeDatabaseEvent whose
        /// EventID equals it.
        /// </summary>
        private string _PurgeID;
        private string _ImportMessage;
        private bool _ImportInProgress;
        /// <summary>
        /// Bound to the import cancel button. Purge hides it while its worker runs, because that
        /// worker cannot be cancelled.
        /// </summary>
        private bool _CancelCommandVisible = true;

        #endregion Private Declarations

        #region Public Declarations

        /// <summary>
        /// Order matters here. Items must exist before any load runs. At this first LoadItems call
        /// no scope is selected yet, so it returns before the query. PopulateUserGroupList then
        /// picks the first scope, and that setter is what starts the real load.
        /// </summary>
        public FSMSViewModel(IFSMSView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "FSM Servers", "Databases", "AddFSMSServerThroughPopupBase", PopupWindowState.Hidden)
        {
            this._securityRegistry = securityRegistry;
            this._container = container;
            this._eventaggregator = eventaggregator;
            this._logger = logger;
            this.Items = new ObservableCollection<DatabaseItem>();
            this._eventaggregator.GetEvent<ImportCompleted>().Subscribe(this.ImportComplete);

            // Collects every FSMSNetworkConnectionType value so the view can offer them all as
            // polling choices.
            List<FSMSNetworkConnectionType> types = new List<FSMSNetworkConnectionType>();
            foreach (object c in Enum.GetValues(typeof(FSMSNetworkConnectionType)))
            {
                types.Add((FSMSNetworkConnectionType)c);
            }

            this.PollingTypes = types;
            // Setting None through the property also sets PollingEnabled and UserEnabled to false.
            this.NetworkPollingType = FSMSNetworkConnectionType.None;
            this.LoadItems();
            this.ClearEntry();
            // Selecting the first scope starts LoadItems and ClearEntry through the
            // SelectedSecuredList setter.
            this.PopulateUserGroupList();
            this.Port = 2000;
            // This last reset leaves the fields at their defaults: TimeOut 10, Port 2000, empty
            // name and address, polling None with 60 seconds.
            this.ClearEntry();

            // Each import handler checks _ImportGUID and Purge checks _PurgeID, so events raised
            // for other popups or jobs are ignored.
            this._eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(this.UpdateImportMessage);
            this._eventaggregator.GetEvent<ImportStarted>().Subscribe(this.EnableImport);
            this._eventaggregator.GetEvent<ImportCompleted>().Subscribe(this.ImportComplete);
            this._eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(this.Purge);
        }

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    // Validates the entry fields, then hands off to AddItem from a worker's
                    // completion handler. The rest of the add flow (confirmation, password
                    // handling, insert or update) happens in AddItem and AddCommandContinue.
                    _AddCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // s1 is passed to AddItem as an empty string. AddItem's check for
                            // "error" therefore finds nothing, and its status stays Yes.
                            string s1 = "";
                            // Validate returns a message string; any non-empty text means the
                            // entry is invalid, and that text becomes the message body.
                            if (this.CurrentItem.Validate().Length > 0)
                            {
                                Message m = new Message();
                                m.MessageContents = this.CurrentItem.Validate();
                                m.Title = "Invalid Entry";
                                this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }

                            // No DoWork handler is attached, so the worker finishes at once and
                            // raises RunWorkerCompleted. When started from the UI thread,
                            // BackgroundWorker raises that event back on the UI thread.
                            var worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;
                            string processID = Guid.NewGuid().ToString();

                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                // Publishes a cancel for this worker's job ID before the add
                                // continues.
                                this._eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                this.AddItem(s1, param);
                            };
                            worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                        }
                    });
                }

                return _AddCommand;
            }
        }

        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    // Sends the cancel request for the stored import job and closes that job's
                    // status dialog. If no import has been requested, both events carry a null ID.
                    _CancelImportCommand = new RelayCommand(param =>
                    {
                        this._eventaggregator.GetEvent<ImportCanceledEvent>().Publish(this._ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                    }, param => true);
                }

                return _CancelImportCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Resets the entry fields to add mode with default values. The list and the
                    // selected scope are not changed.
                    _ClearCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            var m = ex.Message.ToString();
                        }
                    });
                }

                return _ClearCommand;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                       // Only hides the popup. Entry fields, list contents and the selected scope
                       // stay as they are for the next time it is shown.
                       this.WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }

                return _CloseCommand;
            }
        }

        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    // Tests either the entry fields or a list row, on a worker thread behind a
                    // status dialog that cannot be cancelled. The result text is shown in a
                    // message box when the worker finishes.
                    _TestCommand = new RelayCommand(param =>
                    {
                       // The entry fields are read here on the UI thread, before the worker
                       // starts, so the test uses the values present when the command ran.
                       FSMSServer serverInfo = this.CurrentItem;
                        var worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        string processID = Guid.NewGuid().ToString();

                        OpenStatusEvent os = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "FSMS Testing",
                            Title = "Testing"
                        };

                        this._eventaggregator.GetEvent<StatusDialogOpen>().Publish(os);
                        // DoWork writes results and RunWorkerCompleted reads it. Completion runs
                        // only after DoWork has returned, so the read sees the final text.
                        string results = "";

                        worker.DoWork += (s, args) =>
                        {
                            try
                            {
                                // When the command is bound to a list row, the stored record for
                                // that row is tested instead of the entry fields.
                                if (param is DatabaseItem)
                                {
                                    DatabaseItem di = (DatabaseItem)param;
                                    serverInfo = (FSMSServer)di.Item;
                                }

                                results = TestServer.Test(serverInfo);
                            }
                            catch (Exception ex)
                            {
                                // An exception from the test becomes the displayed text, so the
                                // user always gets a message and the status dialog always closes.
                                results = ex.Message;
                            }
                        };

                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            this._eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            Message m = new Message() { Title = "FSMS Test", MessageContents = results };
                            this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        };
                        worker.RunWorkerAsync();

                    }, param => true);
                }

                return _TestCommand;
            }
        }

        private void Test(FSMSServer f)
        {
           
        }

        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    // Opens the purge popup for the currently selected scope. A new _PurgeID is
                    // stored first, so that only the PurgeDatabaseEvent carrying this ID is acted
                    // on by Purge.
                    _PurgeCommand = new RelayCommand(param =>
                    {
                        this._PurgeID = Guid.NewGuid().ToString();
                        PurgeDatabasePopupViewModel pd = this._container.Resolve<PurgeDatabasePopupViewModel>();
                        pd.PurgeID = this._PurgeID;
                        pd.DatabaseName = "PriraVik Ship Manager Servers";
                        // Dereferences _SelectedSecuredList, so a scope must already be selected.
                        pd.SetDatabase(this._SelectedSecuredList.ID, this._SelectedSecuredList.SelectedType);

                        this._eventaggregator.GetEvent<OpenPopupWindow>().Publish(pd);
                    }, param => true);
                }

                return _PurgeCommand;
            }
        }

        public bool CancelCommandVisible
        {
            get
            {
                return this._CancelCommandVisible;
            }
            set
            {
                this._CancelCommandVisible = value;
                this.OnPropertyChanged("CancelCommandVisible");
            }
        }

        private void Purge(PurgeDatabasePayload p)
        {
            // A null payload, or one whose EventID belongs to another request, is ignored.
            if (p != null && p.EventID == this._PurgeID)
            {
                int? UserId;
                int? GroupId;
                IImportableProvider database;
                // The FSMS provider is used through its IImportableProvider interface, because
                // PurgeSource is called on that interface.
                database = (IImportableProvider)this._container.Resolve<IFSMSServerProvider>();
                UserId = null;
                GroupId = null;
                bool Global = false;

                // Global and GlobalUserGroup both purge with null ids and
                // AddressType.PriraVik_Origin. User and Group purge by the payload's id. Any other
                // type leaves Global false and both ids null, so nothing is purged.
                switch (p.DeleteType.SelectedType)
                {
                    case DatabaseTypes.Global:
                        Global = true;
                        UserId = null;
                        GroupId = null;
                        break;
                    case DatabaseTypes.User:
                        UserId = p.DeleteType.ID;
                        break;
                    case DatabaseTypes.GlobalUserGroup:
                        Global = true;
                        UserId = null;
                        GroupId = null;
                        break;
                    case DatabaseTypes.Group:
                        GroupId = p.DeleteType.ID;
                        break;
                }

                // While purging, the import progress display is reused for the purge:
                // ImportInProgress is true, the message is shown and the cancel button is hidden.
                this.ImportInProgress = true;
                this.ImportMessage = "Purging Database";
                this.CancelCommandVisible = false;

                try
                {
                    var worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = false;
                    worker.DoWork += (s, args) =>
                    {
                        // The switch above sets at most one of Global, UserId or GroupId. So for
                        // each purge request at most one of these two PurgeSource calls runs.
                        if (Global)
                            database.PurgeSource(null, null, AddressType.PriraVik_Origin);

                        if (UserId.HasValue || GroupId.HasValue)
                            database.PurgeSource(UserId, GroupId, null);
                    };
                    // Restores the progress flags and reloads the list so that purged records
                    // disappear from the view.
                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        this.ImportInProgress = false;
                        this.ImportMessage = "";
                        this.CancelCommandVisible = true;
                        this.LoadItems();
                    };
                    worker.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    // Reached only if creating or starting the worker throws. It restores
                    // ImportInProgress and the cancel button.
                    this.ImportInProgress = false;
                    this.ImportMessage = "Purging Database";
                    this.CancelCommandVisible = true;
                }
            }
        }

        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                // Progress text from other import jobs is dropped.
                if (p.JobID == this._ImportGUID)
                {
                    // BeginInvoke queues the change on the UI dispatcher, so the bound message
                    // updates on the UI thread whichever thread published the event.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.ImportMessage = p.Message;
                    }));
                }
            }
        }

        private void EnableImport(string id)
        {
            // Switches the progress display on only for the import this popup requested.
            if (this._ImportGUID == id)
            {
                this.ImportMessage = "Import Started.";
                this.ImportInProgress = true;
            }
        }

        private void DisableImport(string id)
        {
                this.ImportMessage = "";
                this.ImportInProgress = false;
        }

        public string ImportMessage
        {
            get
            {
                return this._ImportMessage;
            }
            set
            {
                this._ImportMessage = value;
                this.OnPropertyChanged("ImportMessage");
            }
        }

        public bool ImportInProgress
        {
            get
            {
                return this._ImportInProgress;
            }
            set
            {
                this._ImportInProgress = value;
                this.OnPropertyChanged("ImportInProgress");
            }
        }

        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get
            {
                return this._SecuredSourceList;
            }
            set
            {
                this._SecuredSourceList = value;
                this.OnPropertyChanged("SecuredSourceList");
            }
        }

        public DatabaseType SelectedSecuredList
        {
            get
            {
                return this._SelectedSecuredList;
            }

            // Every scope change clears the list, reloads it for the new scope and resets the
            // entry fields to add mode.
            set
            {
                this._SelectedSecuredList = value;
                this.OnPropertyChanged("SelectedSecuredList");
                this.LoadItems();
                this.ClearEntry();
            }
        }

        /// <summary>
        /// Requires the returned list to have at least one entry; with an empty list the [0] index
        /// throws ArgumentOutOfRangeException. The optional user is passed through to
        /// DatabaseSecurity unchanged.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            this.SecuredSourceList = Models.DatabaseSecurity.PopulateUserGroupList(this._container, u);
            this.SelectedSecuredList = this.SecuredSourceList[0];
        }

        private void ImportComplete(string id)
        {
            // Reloads the list only for this popup's import, so the imported records appear, then
            // clears the in-progress flag.
            if (id == this._ImportGUID)
            {
                this.LoadItems();
                this.ImportInProgress = false;
            }
        }

        private void LoadItems(string loadingID = "")
        {
            // A call made while a load is running is dropped, not queued. A scope change made
            // during the load triggers a reload when that load completes.
            if (this.LoadingDatabase)
                return;
            // Add stays disabled until the scope's permissions are known, and also if the method
            // returns early below.
            this.CanAdd = false;
            this._Database = this._container.Resolve<IFSMSServerProvider>();

            if (this._Database == null)
            {
                Message m = new Message();
                m.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";

                this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }

            if (this.SelectedSecuredList == null)
            {
                return;
            }

            // Gives the edit and add rights for the selected scope, plus the user ID and group
            // list used by the GlobalUserGroup and User queries below.
            Models.SelectedSecuredItem sItem = Models.DatabaseSecurity.GetItemSecurity(this._container,
                "WebServicesAdmin_31DDBC9E2F76_",
                this.SelectedSecuredList,
                SecuredSourceList.ToList());

            this.CanEdit = sItem.CanEdit;
            this.CanAdd = sItem.CanAdd;

            // Clearing happens on the UI thread before the worker starts. The list stays empty
            // until the completion handler adds the loaded rows.
            this.Items.Clear();

            var worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // Starts empty, so a scope type that none of the cases below matches loads no rows.
            List<FSMSServer> itemz = new List<FSMSServer>();
            // The scope is captured so that completion can tell whether the selection changed
            // while the query was running.
            DatabaseType scope = this.SelectedSecuredList;
            // Set just before starting and reset in completion. Any LoadItems call made in between
            // returns at the guard at the top of the method.
            this.LoadingDatabase = true;

            worker.DoWork += (s, args) =>
            {
                // Global asks for global records only, with no user and no groups. GlobalUserGroup
                // passes the user's ID and groups with the flag set to true. Group passes just the
                // selected group's ID. User passes the user's ID with no groups. The last two use
                // the flag set to false.
                switch (scope.SelectedType)
                {
                    case DatabaseTypes.Global:
                        itemz = this._Database.Get(null, new List<int>(), true);
                        break;
                    case DatabaseTypes.GlobalUserGroup:
                        itemz = this._Database.Get(sItem.UserID, sItem.Groups, true);
                        break;
                    case DatabaseTypes.Group:
                        List<int> grps = new List<int>();
                        grps.Add(scope.ID);
                        itemz = this._Database.Get(null, grps, false);
                        break;
                    case DatabaseTypes.User:
                        itemz = this._Database.Get(sItem.UserID, new List<int>(), false);
                        break;
                }
            };

            // If DoWork throws, the error is shown and itemz stays empty, so no rows are shown.
            // LoadingDatabase is still reset below.
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (args.Error != null)
                {
                    Message loadError = new Message();
                    loadError.MessageContents = args.Error.Message;
                    loadError.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                }
                if (scope != this.SelectedSecuredList)
                {
                    // LoadingDatabase is cleared before the recursive call, so the guard at the
                    // top does not drop the reload for the newly selected scope.
                    this.LoadingDatabase = false;
                    this.LoadItems();
                    return;
                }

                foreach (var obj in itemz)
                {
                    // Each row's edit right is worked out from the scope type and the record's own
                    // user and group IDs.
                    bool Editable = sItem.GlobalUserGroupEditable(this.SelectedSecuredList.SelectedType, obj.UserID, obj.GroupID);
                    // The owner label comes from the record's IDs. A user ID is checked first and
                    // wins over a group ID, and "Global" is used when both are null. An ID that
                    // has no matching entry in SecuredSourceList gets a marker text instead of a
                    // name.
                    string Owner = "Global";
                    if (obj.UserID != null)
                    {
                        if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == obj.UserID.Value) > 0)
                        {
                            // When several entries match, the display name of the first one is
                            // used. Example: a record with UserID 5, where the list holds a User
                            // entry with ID 5, gets that entry's DisplayName.
                            Owner = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == obj.UserID.Value).ToList()[0].DisplayName;
                        }
                        else
                        {
                            Owner = "Illegal User Access";
                        }
                    }
                    else if (obj.GroupID != null)
                    {
                        if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == obj.GroupID.Value) > 0)
                        {
                            Owner = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == obj.GroupID.Value).ToList()[0].DisplayName;
                        }
                        else
                        {
                            Owner = "Illegal Group Access";
                        }
                    }

                    DatabaseItem di = new DatabaseItem(obj, Editable);
                    di.Owner = Owner;
                    this.Items.Add(di);
                }

                this.LoadingDatabase = false;
            };

            worker.RunWorkerAsync();
        }

        public bool CanEdit
        {
            get
            {
                return this._CanEdit;
            }
            set
            {
                this._CanEdit = value;
                this.OnPropertyChanged("CanEdit");
            }
        }

        public bool CanAdd
        {
            get
            {
                return this._CanAdd;
            }
            set
            {
                this._CanAdd = value;
                this.OnPropertyChanged("CanAdd");
            }
        }

        public bool LoadingDatabase
        {
            get
            {
                return this._LoadingDatabase;
            }
            set
            {
                this._LoadingDatabase = value;
                this.OnPropertyChanged("LoadingDatabase");
            }
        }

        public ObservableCollection<DatabaseItem> Items
        {
            get
            {
                return this._Items;
            }
            set
            {
                this._Items = value;
                this.OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Label of the add button. EditCommand changes it to "Update" and ClearEntry changes it
        /// back to "Add".
        /// </summary>
        private string _AddCommandButtonName = "Add";

        public string AddCommandButtonName
        {
            get
            {
                return this._AddCommandButtonName;
            }
            set
            {
                this._AddCommandButtonName = value;
                this.OnPropertyChanged("AddCommandButtonName");
            }
        }

        /// <summary>
        /// Also the add/update mode flag: AddCommandContinue inserts a new record when it is true
        /// and updates the _EditID record when it is false.
        /// </summary>
        private bool _CanEditName = true;

        public bool CanEditName
        {
            get
            {
                return this._CanEditName;
            }
            set
            {
                this._CanEditName = value;
                this.OnPropertyChanged("CanEditName");
            }
        }

        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    // Builds an import request for FSM server records. It sets the ownership level
                    // that imported rows should get for the current scope, stores the job ID, and
                    // publishes the request for the import workflow.
                    _ImportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            ImportEvent ie = new ImportEvent();
                            ie.ImportDataType = typeof(FSMSServer);
                            ie.ImportableDatabase = "FSM Server";
                            ie.WaitForExitBlockingMessage = false;
                            switch (this._SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Global:
                                    ie.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                    break;
                                case DatabaseTypes.GlobalUserGroup:
                                    // check for users in the list, if none, then this will be treated as a global.
                                    if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                    {
                                        ie.GroupUserGlobal = ImportSecuirtyLevel.User;
                                        // The ID of the first User entry in the source list
                                        // becomes the owner of imported rows.
                                        ie.GroupUserId = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;

                                        if (ie.GroupUserId == null)
                                            ie.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                    }
                                    else
                                    {
                                        // no users, can't import this, so import as Global, the only available choice.
                                        ie.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                    }
                                    break;
                                case DatabaseTypes.Group:
                                    ie.GroupUserGlobal = ImportSecuirtyLevel.Group;
                                    ie.GroupUserId = this._SelectedSecuredList.ID;
                                    break;
                                case DatabaseTypes.User:
                                    ie.GroupUserGlobal = ImportSecuirtyLevel.User;
                                    ie.GroupUserId = this._SelectedSecuredList.ID;
                                    break;
                            }
                            // The FSMS provider, cast to IImportableProvider, is passed as the
                            // store that receives the imported records.
                            ie.StorageProvider = (IImportableProvider)this._container.Resolve<IFSMSServerProvider>();
                            // Stored before publishing, so the ImportStarted, status and
                            // ImportCompleted events raised for this job are recognised.
                            this._ImportGUID = ie.ImportGUID;
                            this._eventaggregator.GetEvent<ImportRequested>().Publish(ie);
                        }
                        catch (Exception ex)
                        {
                            var m = ex.Message.ToString();
                        }
                    });
                }

                return _ImportCommand;
            }
        }

        private RelayCommand _ExportCommand;

        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    // Exports what is currently in Items, that is the records loaded for the
                    // selected scope, as an object list of FSMSServer with no data table.
                    _ExportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            List<object> exportables = new List<object>();
                            foreach (DatabaseItem di in this._Items)
                            {
                                exportables.Add(di.Item);
                            }

                            ExportEvent ee = new ExportEvent();
                            ee.DataTableToExport = null;
                            ee.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                            ee.ExportType = typeof(FSMSServer);
                            ee.ItemsToExport = exportables;
                            ee.ItemToExport = null;
                            this._eventaggregator.GetEvent<ExportRequested>().Publish(ee);
                        }
                        catch (Exception ex)
                        {
                            var m = ex.Message.ToString();
                        }
                    });
                }

                return _ExportCommand;
            }
        }

        /// <summary>
        /// Polling settings bound to the entry form. CurrentItem copies them into
        /// FSMSServer.NetworkFolders.
        /// </summary>
        private FSMSNetworkConnectionType _NetworkPollingType = FSMSNetworkConnectionType.None;
        private int _NetworkPollingSeconds;
        private List<FSMSNetworkConnectionType> _PollingTypes = null;
        private bool _PollingEnabled;
        private bool _UserEnabled;

        public List<FSMSNetworkConnectionType> PollingTypes
        {
            get
            {
                return this._PollingTypes;
            }

            set
            {
                this._PollingTypes = value;
                this.OnPropertyChanged("PollingTypes");
            }
        }

        public int NetworkPollingSeconds
        {
            get
            {
                return this._NetworkPollingSeconds;
            }

            set
            {
                this._NetworkPollingSeconds = value;
                this.OnPropertyChanged("NetworkPollingSeconds");
            }
        }

        public FSMSNetworkConnectionType NetworkPollingType
        {
            get
            {
                return this._NetworkPollingType;
            }

            // Sets which inputs are enabled for the chosen polling type. None turns off both the
            // polling and the user inputs. FSMS_NETWORK_POLLING turns on polling only. Any other
            // value turns on both, which is the case for FSMS_USER_NETWORK_POLLING, whose
            // credentials AddCommandContinue stores.
            set
            {
                this._NetworkPollingType = value;
                this.OnPropertyChanged("NetworkPollingType");

                switch (value)
                {
                    case FSMSNetworkConnectionType.None:
                        this.PollingEnabled = false;
                        this.UserEnabled = false;
                        break;
                    case FSMSNetworkConnectionType.FSMS_NETWORK_POLLING:
                        this.PollingEnabled = true;
                        this.UserEnabled = false;
                        break;
                    default:
                        this.PollingEnabled = true;
                        this.UserEnabled = true;
                        break;
                }
            }
        }

        public bool PollingEnabled
        {
            get
            {
                return this._PollingEnabled;
            }

            set
            {
                this._PollingEnabled = value;
                this.OnPropertyChanged("PollingEnabled");
            }
        }

        public bool UserEnabled
        {
            get
            {
                return this._UserEnabled;
            }

            set
            {
                this._UserEnabled = value;
                this.OnPropertyChanged("UserEnabled");
            }
        }

        /// <summary>
        /// Password of the record being edited or duplicated. AddCommandContinue reuses it when the
        /// password box is left blank.
        /// </summary>
        private SecureString _OldPassword;
        private string _UserName;

        public string UserName
        {
            get
            {
                return this._UserName;
            }

            set
            {
                this._UserName = value;
                this.OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Second step of adding or updating. The entry is validated again, and a confirmation
        /// dialog is prepared for a failed connection test. The save is then handed to
        /// AddCommandContinue from a worker's completion handler.
        /// </summary>
        private void AddItem(string s1, object param)
        {
            try
            {
                if (this.CurrentItem.Validate().Length > 0)
                {
                    Message m = new Message();
                    m.MessageContents = this.CurrentItem.Validate();
                    m.Title = "Invalid Entry";
                    this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    return;
                }

                DialogBox db = new DialogBox();
                db.Title = "Test Failed";
                db.Message = "A connection could not be established with the server.  Are you sure you wish to add the server?" + Environment.NewLine + Environment.NewLine + s1;
                db.Buttons.Yes = true;
                db.Buttons.No = true;
                // Starts as Yes, so the save goes ahead unless the dialog is shown and the user
                // answers otherwise.
                DialogBoxStatus status = DialogBoxStatus.Yes;
                var workerd = new BackgroundWorker();
                workerd.WorkerReportsProgress = true;
                workerd.WorkerSupportsCancellation = false;
                workerd.DoWork += (s, args) =>
                {
                    // The dialog is shown only when the test text contains "error", in any letter
                    // case. The call runs inside DoWork, and the completion handler reads the
                    // answer afterwards.
                    if (s1.ToLower().Contains("error"))
                    {
                        // show dialog to error out server
                        DialogBoxService dbs = _container.Resolve<DialogBoxService>();
                        status = dbs.Show(db);
                    }
                };

                workerd.RunWorkerCompleted += (s, args) =>
                {
                    if (status == DialogBoxStatus.Yes)
                    {
                        // add the item and continue
                        this.AddCommandContinue(param);
                    }
                };

                workerd.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Message m = new Message();
                m.MessageContents = ex.Message.ToString();
                m.Title = "Database Error";
                this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Saves the entry form. In add mode (CanEditName true) it inserts a new record owned by
        /// the current scope and appends a row. In edit mode it updates the _EditID record and puts
        /// a new row where the old one was. After either, it resets the form and empties the
        /// password box.
        /// </summary>
        private void AddCommandContinue(object param)
        {
            SecureString password = null;
            bool keepOldPassword = false;

            // The type check is exact, so only a PasswordBox itself, and not a derived type,
            // supplies a password.
            if (param != null && param.GetType() == typeof(PasswordBox))
            {
                string enteredPassword = ((PasswordBox)param).Password;
                // A null or whitespace-only entry means the user left the password unchanged, so
                // the stored _OldPassword is used later.
                if (enteredPassword == null || enteredPassword.Trim() == "")
                {
                    keepOldPassword = true;
                }
                else
                {
                    password = this._container.Resolve<INetworkPaths>().GetSecureString(enteredPassword);
                }
            }

            this._Database = this._container.Resolve<IFSMSServerProvider>();
            // CurrentItem builds a new FSMSServer whose password is always null. The password is
            // filled in just below, and only for user polling.
            FSMSServer server = this.CurrentItem;

            // For every other polling type the saved record keeps a null password.
            if (this.NetworkPollingType == FSMSNetworkConnectionType.FSMS_USER_NETWORK_POLLING)
            {
                if (keepOldPassword)
                    server.NetworkFolders.UserPassword = this._OldPassword;
                else
                    server.NetworkFolders.UserPassword = password;
            }

            if (this.CanEditName)
            {
                int? userId = null;
                int? groupId = null;

                // Picks the new record's owner. Global gets no owner. User and GlobalUserGroup
                // both get the ID of the first User entry in the source list; when the list has no
                // User entry, no owner is set. Group gets the selected group's ID.
                switch (this._SelectedSecuredList.SelectedType)
                {
                    case DatabaseTypes.Global:
                        break;
                    case DatabaseTypes.User:
                    case DatabaseTypes.GlobalUserGroup:
                        if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                            userId = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                        break;
                    case DatabaseTypes.Group:
                        groupId = this._SelectedSecuredList.ID;
                        break;
                }

                // Insert returns the new record's database ID, which is stored on the server
                // before the list row is made from it.
                server.DatabaseID = this._Database.Insert(server, userId, groupId);
                DatabaseItem newItem = new DatabaseItem(server, true);
                // In the combined scope the row is labelled "User"; otherwise it takes the
                // selected scope's Name.
                if (this._SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                {
                    newItem.Owner = "User";
                }
                else
                {
                    newItem.Owner = this._SelectedSecuredList.Name;
                }

                this.Items.Add(newItem);
            }
            else
            {
                // If the edited row cannot be found (Single throws when there are zero or several
                // matches), index stays 0. The updated row is then inserted at the top and its
                // owner label is empty.
                int index = 0;
                server.DatabaseID = this._EditID;
                this._Database.Update(server);
                DatabaseItem updatedItem;
                string owner = "";

                try
                {
                    // The edited row is found by _EditingID and its owner label is kept. It is
                    // then removed so that the new row can take its place at the same index.
                    index = this._Items.IndexOf(this._Items.Single(k => k.ID == this._EditingID));
                    updatedItem = this.Items[index];
                    owner = updatedItem.Owner;
                    this.Items.Remove(updatedItem);
                }
                catch (Exception ex)
                {
                }

                updatedItem = new DatabaseItem(server, true);
                updatedItem.Owner = owner;
                this.Items.Insert(index, updatedItem);
            }

            // Returns the form to add mode and clears _EditID, _EditingID and _OldPassword, so the
            // next save inserts a new record.
            this.ClearEntry();

            if (param != null && param.GetType() == typeof(PasswordBox))
            {
                ((PasswordBox)param).Password = "";
            }
        }

        /// <summary>
        /// Puts the form back into add mode with defaults: TimeOut 10, Port 2000, polling None with
        /// 60 seconds, and an empty name, address and user name. Both edit IDs and the kept
        /// password are cleared.
        /// </summary>
        private void ClearEntry()
        {
            this.TimeOut = 10;

            // IDFocused goes to false here and to true at the end, so the focus binding sees a
            // false-to-true change after all the fields have been reset.
            this.IDFocused = false;
            this.CanEditName = true;
            this.AddCommandButtonName = "Add";
            this._EditingID = null;
            this._EditID = null;
            this._OldPassword = null;
            this.UserName = "";
            this.NetworkPollingType = FSMSNetworkConnectionType.None;
            this.NetworkPollingSeconds = 60;

            try
            {
                this.ID = "";
                this.Address = "";
                this.Port = 2000;
            }
            catch (Exception ex)
            {
                var m = ex.Message.ToString();
            }

            this.IDFocused = true;
        }

        /// <summary>
        /// Deletes a record only if no sender in the same scope uses it as its default or secondary
        /// FSM server. When senders do use it, their names are listed in an error message and the
        /// record is kept; otherwise the record is deleted and its row removed.
        /// </summary>
        private void Delete(DatabaseItem param)
        {
            try
            {
                ISenderProvider senderDB = this._container.Resolve<ISenderProvider>();
                // Permissions for the scope are read on the UI thread before the worker starts.
                // They supply the user ID and groups used by the sender query.
                SelectedSecuredItem sItem = Models.DatabaseSecurity.GetItemSecurity(this._container,
                    "WebServicesAdmin_31DDBC9E2F76_",
                    this.SelectedSecuredList,
                    SecuredSourceList.ToList());

                DatabaseItem item = param;
                FSMSServer serverInfo = (FSMSServer)item.Item;
                _Database = this._container.Resolve<IFSMSServerProvider>();

                var worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                string processID = Guid.NewGuid().ToString();

                OpenStatusEvent os = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Deleting FSMS Server",
                    Title = "Deleting FSMS Server"
                };

                this._eventaggregator.GetEvent<StatusDialogOpen>().Publish(os);

                string senders = "";
                bool found = false;
                bool deleted = false;

                worker.DoWork += (s, args) =>
                {
                    List<Sender> SenderList = new List<Sender>();

                    try
                    {
                        // Uses the same scope-to-query mapping as LoadItems, so only senders
                        // visible in the current scope are checked.
                        switch (this.SelectedSecuredList.SelectedType)
                        {
                            case DatabaseTypes.Global:
                                SenderList = senderDB.Get(null, new List<int>(), true);
                                break;

                            case DatabaseTypes.GlobalUserGroup:
                                SenderList = senderDB.Get(sItem.UserID, sItem.Groups, true);
                                break;

                            case DatabaseTypes.Group:
                                List<int> grps = new List<int>();
                                grps.Add(this._SelectedSecuredList.ID);
                                SenderList = senderDB.Get(null, grps, false);
                                break;

                            case DatabaseTypes.User:
                                SenderList = senderDB.Get(sItem.UserID, new List<int>(), false);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the sender query throws, found and deleted both stay false.
                        // Completion then shows nothing and leaves the row in place.
                        return;
                    }

                    try
                    {
                        foreach (Sender swindle in SenderList)
                        {
                            if (swindle.DefaultFSMServer != null && swindle.DefaultFSMServer.DatabaseID == serverInfo.DatabaseID)
                            {
                                found = true;
                                // Each sender is listed once, on its own tab-indented bullet line.
                                // That holds even when it uses this server as both its default and
                                // its secondary server.
                                if (!senders.Contains(swindle.Name)) senders += "\t• " + swindle.Name + Environment.NewLine;
                            }

                            if (swindle.DefaultSecondaryFSMServer != null && swindle.DefaultSecondaryFSMServer.DatabaseID == serverInfo.DatabaseID)
                            {
                                found = true;
                                if (!senders.Contains(swindle.Name)) senders += "\t• " + swindle.Name + Environment.NewLine;
                            }
                        }

                        // A record with a null DatabaseID is not sent to Delete. deleted is still
                        // set to true, so its row is removed from the list.
                        if (!found && serverInfo.DatabaseID != null)
                        {
                            _Database.Delete(serverInfo.DatabaseID.Value);
                        }

                        deleted = true;
                    }
                    catch (Exception ex1)
                    {
                    }
                };

                worker.RunWorkerCompleted += (s, args) =>
                {
                    this._eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                    // found is checked before deleted, so a record that is still in use keeps its
                    // row even though deleted was set.
                    if (found)
                    {
                        Message m = new Message();
                        m.Title = "Delete Error";
                        m.MessageContents = "The FSMS Server is currently associated with a sender and cannot be deleted.  Please delete the sender before attempting to delete the meter." + Environment.NewLine +
                            "The following senders are linked to this meter: " + Environment.NewLine + senders;
                        this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }
                    else if(deleted)
                            Items.Remove(item);
                };

                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                string m = ex.Message.ToString();
            }

            // Runs right after the worker is started, not when it finishes, so the form is reset
            // while the delete may still be running.
            this.ClearEntry();
        }

        public void Dispose()
        {
            // Unsubscribing removes the aggregator's references to this instance's handlers. The
            // collections are then emptied and set to null.
            this._eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(this.ImportComplete);
            this._eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(this.UpdateImportMessage);
            this._eventaggregator.GetEvent<ImportStarted>().Unsubscribe(this.EnableImport);
            this._eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(this.ImportComplete);
            this._eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(this.Purge);
            if (this.Items != null)
                this.Items.Clear();
            if (this.SecuredSourceList != null)
                this.SecuredSourceList.Clear();

            this.Items = null;
            this.SecuredSourceList = null;
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // Acts only on list rows. Other parameters return at once. The record's name
                    // is shown in a Yes/No confirmation, and Delete runs only after an explicit
                    // Yes.
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        FSMSServer di;
                        if (param is DatabaseItem)
                        {
                            DatabaseItem item = (DatabaseItem)param;
                            di = (FSMSServer)item.Item;
                        }
                        else
                        {
                            return;
                        }

                        DialogBox db = new DialogBox();
                        db.Title = "Delete FSMS Server?";
                        db.Message = "Are you sure you wish to delete  `" + di.Name + "`?";
                        db.Buttons.Yes = true;
                        db.Buttons.No = true;
                        // Starts as None, so closing the dialog without answering never counts as
                        // Yes.
                        DialogBoxStatus status = DialogBoxStatus.None;
                        var worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;
                        worker.DoWork += (s, args) =>
                        {
                            DialogBoxService dbs = _container.Resolve<DialogBoxService>();
                            // The confirmation is shown from DoWork, and the answer is read in
                            // RunWorkerCompleted after DoWork returns.
                            status = dbs.Show(db);
                        };

                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            if (status == DialogBoxStatus.Yes)
                            {
                                this.Delete((DatabaseItem)param);
                            }
                        };

                        worker.RunWorkerAsync();
                    });
                }

                return _DeleteCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Loads a row into the form and switches to update mode. CanEditName false
                    // routes the next save to Update, and _EditingID and _EditID identify the row
                    // and the record.
                    _EditCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                // The CurrentItem setter also calls ClearEntry. This first call
                                // resets the mode fields before the values are copied in.
                                ClearEntry();
                                FSMSServer cp = (FSMSServer)((DatabaseItem)param).Item;
                                this.CurrentItem = cp;
                                this.AddCommandButtonName = "Update";
                                this._EditingID = ((DatabaseItem)param).ID;
                                this._EditID = cp.DatabaseID;
                                this.CanEditName = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            string m = ex.Message.ToString();
                        }
                    });
                }

                return _EditCommand;
            }
        }

        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    // Copies a row's values into the form but blanks the name and stays in add
                    // mode, so the next save inserts a new record. For user polling, the copied
                    // _OldPassword is reused when the password box is left blank.
                    _DuplicateCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                this.IDFocused = false;
                                ClearEntry();
                                this.CurrentItem = (FSMSServer)((DatabaseItem)param).Item;
                                this.ID = "";
                                this.IDFocused = true;
                                this.CanEditName = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            string m = ex.Message.ToString();
                        }
                    });
                }

                return _DuplicateCommand;
            }
        }

        public int? TimeOut
        {
            get
            {
                return this._TimeOut;
            }
            set
            {
                this._TimeOut = value;
                this.OnPropertyChanged("TimeOut");
            }
        }

        private FSMSServer CurrentItem
        {
            get
            {
                // A new object is built on every read, so changing the returned server does not
                // change the form. A null TimeOut becomes 10 and a null Port becomes 2000.
                FSMSServer item = new FSMSServer();
                item.Address = this.Address;
                item.Name = ID;
                if (this.TimeOut.HasValue)
                    item.TimeOutInSeconds = this.TimeOut.Value;
                else
                    item.TimeOutInSeconds = 10;
                if (this.Port.HasValue)
                    item.Port = this.Port.Value;
                else
                    item.Port = 2000;

                item.NetworkFolders = new FSMSNetwork();
                item.NetworkFolders.PollingType = this.NetworkPollingType;
                item.NetworkFolders.SecondsBetweenNetworkPolling = this.NetworkPollingSeconds;
                item.NetworkFolders.UserName = this.UserName;
                item.NetworkFolders.UserPassword = null;

                return item;
            }

            set
            {
                // The form is reset first, and only then are the record's values copied in.
                // NetworkPollingType is assigned before the switch so that the enabled flags
                // follow it. For FSMS_NETWORK_POLLING the seconds are copied. For user polling the
                // user name, stored password and seconds are copied. For None, the reset's 60
                // seconds stays.
                ClearEntry();
                this.TimeOut = value.TimeOutInSeconds;
                this.Address = value.Address;
                this.ID = value.Name;
                this.Port = value.Port;
                this._OldPassword = null;
                this.UserName = "";

                if (value.NetworkFolders != null)
                {
                    this.NetworkPollingType = value.NetworkFolders.PollingType;
                    switch (value.NetworkFolders.PollingType)
                    {
                        case FSMSNetworkConnectionType.None:
                            break;

                        case FSMSNetworkConnectionType.FSMS_NETWORK_POLLING:
                            this.NetworkPollingSeconds = value.NetworkFolders.SecondsBetweenNetworkPolling;
                            break;

                        case FSMSNetworkConnectionType.FSMS_USER_NETWORK_POLLING:
                            this.UserName = value.NetworkFolders.UserName;
                            this._OldPassword = value.NetworkFolders.UserPassword;
                            this.NetworkPollingSeconds = value.NetworkFolders.SecondsBetweenNetworkPolling;
                            break;
                    }
                }
            }
        }

        public string Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                this._Address = value;
                this.OnPropertyChanged("Address");
            }
        }

        public int? Port
        {
            get
            {
                return this._Port;
            }
            set
            {
                // Null and 0 are both stored as 2000. Example: setting Port to 0 stores 2000 and
                // raises the change notification with 2000.
                this._Port = value;
                if (this._Port == null || this._Port == 0)
                    this._Port = 2000;

                this.OnPropertyChanged("Port");
            }
        }

        public string ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
                this.OnPropertyChanged("ID");
            }
        }

        public bool IDFocused
        {
            get
            {
                return this._IDFocused;
            }
            set
            {
                this._IDFocused = value;
                this.OnPropertyChanged("IDFocused");
            }
        }

        private bool _ImportSectionVisible = true;

        public bool ImportSectionVisible
        {
            get
            {
                return this._ImportSectionVisible;
            }
            set
            {
                this._ImportSectionVisible = value;
                this.OnPropertyChanged("ImportSectionVisible");
            }
        }
    }

    #endregion Public Declarations
}
