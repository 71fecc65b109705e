/*
 * A popup view model that lists sender records for one chosen security scope (global, group, user
 * or combined) and lets the user add, edit, duplicate, delete, import, export and purge them. The
 * constructor subscribes to aggregator events and builds the scope list; selecting the first scope
 * starts the first load. LoadItems fetches senders, FSMS servers and web service credentials on a
 * background worker, then links each sender's server references to the fetched records and fills
 * Items with owner labels. Imports and purges run elsewhere and report back through events, which
 * are matched by the GUIDs kept in _ImportGUID and _PurgeID. Dispose unsubscribes and empties the
 * collections, and a load that finishes after that stops early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Models;
using System.Collections.ObjectModel;
using System.Windows;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public class SenderViewModel : PopupViewModelBase, ISenderViewModel, IViewModel, IDisposable
    {
        #region constructor
        public SenderViewModel(ISenderView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Senders", "Databases", "SendersViewModel", PopupWindowState.Hidden)
        {
            _securityRegistry = securityRegistry;
            // _container must be set before PopulateUserGroupList runs below, because selecting
            // the first scope calls LoadItems, which resolves providers from this field.
            this._container = container;
            this._eventaggregator = eventaggregator;
            this._logger = logger;
            // Items is created before PopulateUserGroupList, since the load that selection starts
            // clears Items and later adds to it.
            Items = new ObservableCollection<DatabaseItem>();
            try
            {
                // If the city service cannot be resolved, the exception is caught and
                // _CityServiceEnabled stays false, so construction still completes.
                _CityService = _container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception ex)
            {
                _CityServiceEnabled = false;
            }
            _StateEditable = true;
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            PopulateUserGroupList();
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(UpdateLists);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);
            _eventaggregator.GetEvent<AddSenderEvent>().Subscribe(AddSenderEvent);
            // QuickLinksClosed is published once, as the last step of construction, with the text
            // "Closed".
            _eventaggregator.GetEvent<QuickLinksClosed>().Publish("Closed");            
        }
        #endregion

        #region properties
        public bool LORLEBEXBox
        {
            get
            {
                return _LORLEBEXBox;
            }
            set
            {
                _LORLEBEXBox = value;
                OnPropertyChanged("LORLEBEXBox");
            }
        }


        bool _LORLEBEXBox;
        #endregion

        #region Close

        RelayCommand _CloseCommand;

        /// <summary>
        /// Built on first access and cached. Executing it only sets WindowState to Hidden, which
        /// hides the popup without disposing the view model.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                    _CloseCommand = new RelayCommand(
                        param => WindowState = PopupWindowState.Hidden,
                        param => true);

                return _CloseCommand;
            }
        }

        void UpdateLists(DatabaseUpdatePayload payload)
        {
            try
            {
                switch (payload.DatabaseName)
                {
                    case "WEB_SERVICES_ACCOUNTS":
                        break;
                    case "FSM_CAFE_ACCOUNT":
                        break;
                    case "SENDER":
                        break;
                    case "FSMS_SERVER":
                        break;
                    case "FSM_Cafe":
                        break;
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region purgece

        /// <summary>
        /// A fresh GUID is stored here each time Purge() opens the confirmation popup.
        /// Purge(PurgeDatabasePayload) acts only on a payload whose EventID equals it, so purge
        /// events meant for other databases are ignored.
        /// </summary>
        string _PurgeID;

        RelayCommand _PurgeCommand;
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                    _PurgeCommand = new RelayCommand(
                        param => Purge(),
                        param => true);

                return _PurgeCommand;
            }
        }

        /// <summary>
        /// Set to false while a purge runs, because that worker cannot be cancelled; set back to
        /// true when the purge ends or fails to start.
        /// </summary>
        bool _CancelCommandVisible = true;

        public bool CancelCommandVisible { get { return _CancelCommandVisible; } set { _CancelCommandVisible = value; OnPropertyChanged("CancelCommandVisible"); } }

        /// <summary>
        /// Opens the purge popup for the current scope. The actual purge happens only when a
        /// PurgeDatabaseEvent comes back carrying the same id.
        /// </summary>
        private void Purge()
        {
            _PurgeID = Guid.NewGuid().ToString();
            PurgeDatabasePopupViewModel m = _container.Resolve<PurgeDatabasePopupViewModel>();
            m.PurgeID = _PurgeID;
            m.DatabaseName = "Senders";
            // Reads _SelectedSecuredList directly, so a scope must already be selected when this
            // runs.
            m.SetDatabase(_SelectedSecuredList.ID, _SelectedSecuredList.SelectedType);
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(m);
        }
        /// <summary>
        /// Maps the chosen delete scope to PurgeSource arguments. Global and GlobalUserGroup both
        /// purge with null user and group. Group passes only the group id; for example, ID 7 gives
        /// PurgeSource(null, 7, Sender). User passes only the user id. Any other type leaves every
        /// value null and purges nothing, but the status is still shown and the list is still
        /// reloaded.
        /// </summary>
        void Purge(PurgeDatabasePayload p)
        {
            if (p != null && p.EventID == _PurgeID)
            {
                int? UserId = null;
                int? GroupId = null;
                IImportableProvider database = (IImportableProvider)_container.Resolve<ISenderProvider>();
                UserId = null;
                GroupId = null;
                bool Global = false;
                switch (p.DeleteType.SelectedType)
                {
                    case DatabaseTypes.Global: Global = true; UserId = null; GroupId = null; break;
                    case DatabaseTypes.Group: GroupId = p.DeleteType.ID; break;
                    case DatabaseTypes.User: UserId = p.DeleteType.ID; break;
                    case DatabaseTypes.GlobalUserGroup: Global = true; UserId = null; GroupId = null; break;
                }
                // These status properties are set on the calling thread before the worker starts,
                // so the view shows the purge message at once.
                ImportInProgress = true;
                ImportMessage = "Purging Database";
                CancelCommandVisible = false;
                try
                {
                    System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
                    bgw.WorkerReportsProgress = true;
                    bgw.WorkerSupportsCancellation = false;
                    // At most one PurgeSource call runs here. Global leaves both ids null, so the
                    // second condition is false whenever the first is true.
                    bgw.DoWork += (s, args) =>
                    {
                        if (Global == true)
                            database.PurgeSource(null, null, AddressType.Sender);
                        if (UserId != null || GroupId != null)
                            database.PurgeSource(UserId, GroupId, AddressType.Sender);
                    };
                    // Runs whether or not PurgeSource threw; args.Error is not read. The status is
                    // reset and Items is reloaded so the list shows what remains after the purge.
                    bgw.RunWorkerCompleted += (s, args) =>
                    {
                        ImportInProgress = false;
                        ImportMessage = "";
                        CancelCommandVisible = true;
                        LoadItems();
                    };
                    bgw.RunWorkerAsync();
                   
                    
                }
                catch (Exception ex)
                {
                    ImportInProgress = false;
                    ImportMessage = "Purging Database";
                    CancelCommandVisible = true;
                }

            }
        }
        #endregion
        #region properties

        public List<City> CityNames
        {
            get
            {
                return _CityNames;
            }
            set
            {
                _CityNames = value;
                OnPropertyChanged("CityNames");
            }
        }

        bool _CityServiceEnabled;
        ICityService _CityService;
        List<City> _CityNames;

        #endregion
        #region filtering
        /// <summary>
        /// Ignores status messages from jobs other than the current import. The assignment is
        /// queued with BeginInvoke on the application dispatcher, so this returns before
        /// ImportMessage changes and the change is raised on the UI thread.
        /// </summary>
        void UpdateImportMessage(ImportStatusUpdatePayload p)
        {           
            if (p != null && p.JobID == _ImportGUID)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => { ImportMessage = p.Message; }), null);
            }
        }
        /// <summary>
        /// Shows the in-progress state only when the started job's id matches the one recorded by
        /// Import().
        /// </summary>
        void EnableImport(string id)
        {
            if(_ImportGUID==id)
            {
                ImportMessage = "Import Started.";
                ImportInProgress = true;
            }
        }

        void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }

        public string ImportMessage { get { return _ImportMessage; } set { _ImportMessage = value; OnPropertyChanged("ImportMessage"); } }
        public bool ImportInProgress { get { return _ImportInProgress; } set { _ImportInProgress = value; OnPropertyChanged("ImportInProgress"); } }
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                    _CancelImportCommand = new RelayCommand(
                        param => CancelImport(),
                        param => true);

                return _CancelImportCommand;
            }
        }

        public ICommand AddNewCommand
        {
            get
            {
                if (_AddNewCommand == null)
                    _AddNewCommand = new RelayCommand(
                        param => AddNewItem(),
                        param => true);

                return _AddNewCommand;
            }
        }

        string _ImportMessage;
        bool _ImportInProgress;

        RelayCommand _CancelImportCommand;
        RelayCommand _AddNewCommand;
        #endregion
        #region import cancel

        /// <summary>
        /// Publishes the current import id on two events. Before any import has started,
        /// _ImportGUID is still null and that null is published.
        /// </summary>
        void CancelImport()
        {
            _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(this._ImportGUID);
            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = _ImportGUID });
        }        
        #endregion


        public ObservableCollection<State> States
        {
            get
            {
                return _States;
            }
            set
            {
                _States = value;
                OnPropertyChanged("States");

            }
        }

        /// <summary>
        /// Set to true in the constructor. Nothing else in this class changes it.
        /// </summary>
        public bool StateEditable
        {
            get
            {
                return _StateEditable;
            }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }

        
        #region scaffolding

        RelayCommand _CreateFSMSCommand;

        /// <summary>
        /// Built on first access and cached. Executing it calls CreateFSMS, which opens the FSMS
        /// view through IApplicationCommands.
        /// </summary>
        public System.Windows.Input.ICommand CreateFSMSCommand
        {
            get
            {
                if (_CreateFSMSCommand == null)
                    _CreateFSMSCommand = new RelayCommand(
                        param => CreateFSMS(),
                        param => true);

                return _CreateFSMSCommand;
            }
        }
        #endregion

        #region kefkefk

        List<State> _FullStateList;
        List<Country> _Countries;
        ObservableCollection<State> _States;
        bool _StateEditable;
        #endregion
        #region kill
        /// <summary>
        /// Holds the scopes the user can choose from. PopulateUserGroupList fills it from
        /// DatabaseSecurity, and Dispose sets it to null.
        /// </summary>
        public ObservableCollection<DatabaseType> SecuredSourceList { get { return _SecuredSourceList; } set { _SecuredSourceList = value; OnPropertyChanged("SecuredSourceList"); } }
        /// <summary>
        /// Changing the selected list always reloads Items. While a load is already running, the
        /// reload waits in LoadItems and runs once that load ends.
        /// </summary>
        public DatabaseType SelectedSecuredList { get { return _SelectedSecuredList; } set { _SelectedSecuredList = value; OnPropertyChanged("SelectedSecuredList"); LoadItems(); } }
        #endregion
        /// <summary>
        /// Reloads the whole list instead of inserting di, so the new sender appears with owner,
        /// edit rights and linked servers computed the same way as every other row.
        /// </summary>
        void AddSenderEvent(DatabaseItem di)
        {
            LoadItems();
            ImportInProgress = false;
            
        }

        /// <summary>
        /// u is passed straight to DatabaseSecurity; the constructor calls this with no user, so it
        /// passes null.
        /// </summary>
        void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = Models.DatabaseSecurity.PopulateUserGroupList(_container, u);
            // The scope list must hold at least one entry, or indexing [0] throws. Assigning the
            // property here starts the first LoadItems.
            SelectedSecuredList=SecuredSourceList[0];
        }

        /// <summary>
        /// Reloads and clears the busy flag only for the import this view started; completions for
        /// other job ids are ignored.
        /// </summary>
        void ImportComplete(string id)
        {
                if (id == _ImportGUID)
                {                    
                    LoadItems();
                    ImportInProgress = false;                    
                }
        }
        /// <summary>
        /// Returns at once while a load is still running; a second call made during a load is
        /// remembered and runs once that load ends. loadID is not used in the body.
        /// </summary>
        void LoadItems(string loadID = "")
       {
           // _ReloadPending is a single flag, so several calls made during one load produce just
           // one extra reload.
           if (LoadingDatabase) { _ReloadPending = true; return; }
            // CanAdd is cleared first. If the provider is missing or no scope is selected, adding
            // stays disabled.
            CanAdd = false;
            _Database = _container.Resolve<ISenderProvider>();
            IFSMSServerProvider fsmsDatabase = _container.Resolve<IFSMSServerProvider>();
            IWebServiceAccountProvider wsDatabase = _container.Resolve<IWebServiceAccountProvider>();
            if (_Database == null)
            {
                Message m = new Message();
                m.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
            else
            {
                // This early return happens before LoadingDatabase is set, so no worker starts and
                // Items keeps its old rows.
                if (SelectedSecuredList == null) return;
                // Returns the user's add and edit rights for this scope, together with the user id
                // and group ids that the queries below use.
                SelectedSecuredItem sItem = Models.DatabaseSecurity.GetItemSecurity(_container, "SendersAdmin_1F6761ADE30D_", SelectedSecuredList, this.SecuredSourceList.ToList());
                CanEdit = sItem.CanEdit;
                CanAdd = sItem.CanAdd;
                // Cleared on the calling thread before the worker starts, so old rows disappear at
                // once while the new ones load.
                Items.Clear();
                System.ComponentModel.BackgroundWorker bg = new System.ComponentModel.BackgroundWorker();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = true;
                // These empty lists are captured by both handlers. DoWork replaces them with query
                // results, and RunWorkerCompleted reads whatever is there at the end.
                List<Sender> items = new List<Sender>();
                List<FSMSServer> fsms = new List<FSMSServer>();
                List<WebServicesUserCredentials> wsdl = new List<WebServicesUserCredentials>();
                // Set just before the worker starts and cleared on both exits of the completion
                // handler. While it is true, LoadItems calls only set _ReloadPending.
                LoadingDatabase = true;
                bg.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                {
                    // All three queries take the same arguments for each scope. Global uses (null,
                    // empty, true); GlobalUserGroup uses (user, groups, true); Group uses (null,
                    // [selected ID], false); User uses (user, empty, false). For example, Group
                    // with ID 12 queries with the list [12]. Any other type leaves every list
                    // empty.
                    switch (SelectedSecuredList.SelectedType)
                    {
                        case DatabaseTypes.Global:
                            items = this._Database.Get(null, new List<int>(), true);
                            fsms = fsmsDatabase.Get(null, new List<int>(), true);
                            wsdl = wsDatabase.Get(null, new List<int>(), true);
                            break;

                        case DatabaseTypes.GlobalUserGroup:
                            items = this._Database.Get(sItem.UserID, sItem.Groups, true);
                            fsms = fsmsDatabase.Get(sItem.UserID, sItem.Groups, true);
                            wsdl = wsDatabase.Get(sItem.UserID, sItem.Groups, true);
                            break;

                        case DatabaseTypes.Group:
                            List<int> list = new List<int>();
                            list.Add(_SelectedSecuredList.ID);
                            items = this._Database.Get(null, list, false);
                            fsms = fsmsDatabase.Get(null, list, false);
                            wsdl = wsDatabase.Get(null, list, false);
                            break;
                        case DatabaseTypes.User:
                            items = this._Database.Get(sItem.UserID, new List<int>(), false);
                            fsms = fsmsDatabase.Get(sItem.UserID, new List<int>(), false);
                            wsdl = wsDatabase.Get(sItem.UserID, new List<int>(), false);
                            break;
                    }                    
                });
                // This runs back on the thread that started the worker, which is why Items, an
                // ObservableCollection bound to the view, is filled here and not in DoWork. If
                // DoWork threw, the error is shown and the lists are still the empty ones made
                // above, so the screen shows an empty list.
                bg.RunWorkerCompleted += (s, args) =>
                {
                   // After Dispose, Items and SecuredSourceList are null. A load that finishes
                   // then only clears the busy flag and adds nothing.
                   if (Items == null || _SecuredSourceList == null)
                   {
                       LoadingDatabase = false;
                       return;
                   }
                    if (args.Error != null)
                    {
                        Message loadError = new Message();
                        loadError.MessageContents = args.Error.Message;
                        loadError.Title = "Database Error";
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                    }
                   foreach(Sender ADB in items)
                   {
                        // Each row gets its own edit flag from the scope's security and the row's
                        // owner ids, separate from the page-wide CanEdit.
                        bool editable = sItem.GlobalUserGroupEditable(this.SelectedSecuredList.SelectedType, ADB.UserID, ADB.GroupID);
                        // Replaces the sender's server reference with the full FSMS record that
                        // has the same DatabaseID. If no fetched record matches, the sender keeps
                        // the object it came with. The secondary server and the web services meter
                        // below follow the same rule.
                        if(ADB.DefaultFSMServer != null && ADB.DefaultFSMServer.DatabaseID.HasValue  && fsms.Count(j => j.DatabaseID==ADB.DefaultFSMServer.DatabaseID.Value) > 0)
                        {
                            ADB.DefaultFSMServer=fsms.First(k=>k.DatabaseID==ADB.DefaultFSMServer.DatabaseID.Value);
                        }
                        if (ADB.DefaultSecondaryFSMServer != null && ADB.DefaultSecondaryFSMServer.DatabaseID.HasValue && fsms.Count(j => j.DatabaseID == ADB.DefaultSecondaryFSMServer.DatabaseID.Value) > 0)
                        {
                            ADB.DefaultSecondaryFSMServer = fsms.First(k => k.DatabaseID == ADB.DefaultSecondaryFSMServer.DatabaseID.Value);
                        }
                        if (ADB.WebServicesMeter != null && ADB.WebServicesMeter.DatabaseID.HasValue && wsdl.Count(j => j.DatabaseID == ADB.WebServicesMeter.DatabaseID.Value) > 0)
                        {
                            ADB.WebServicesMeter = wsdl.First(k => k.DatabaseID == ADB.WebServicesMeter.DatabaseID.Value);
                        }
                        // A user id takes precedence over a group id. For example, UserID 5 with a
                        // User entry whose ID is 5 shows that entry's DisplayName. UserID 5 with
                        // no such entry shows "Illegal User Access". A row with neither id shows
                        // "Global".
                        string owner="Global";
                       if(ADB.UserID.HasValue) {
                        if (_SecuredSourceList.Count(j => j.SelectedType == DatabaseTypes.User && j.ID == ADB.UserID.Value) > 0){
                            owner = _SecuredSourceList.Where(j => j.SelectedType == DatabaseTypes.User && j.ID == ADB.UserID.Value).ToList()[0].DisplayName;}
                        else{owner="Illegal User Access";}}
                       else if(ADB.GroupID.HasValue)
                       {
                           if (_SecuredSourceList.Count(j => j.SelectedType == DatabaseTypes.Group && j.ID == ADB.GroupID.Value) > 0){
                            owner = _SecuredSourceList.Where(j => j.SelectedType == DatabaseTypes.Group && j.ID == ADB.GroupID.Value).ToList()[0].DisplayName;}
                        else{owner="Illegal Group Access";}
                       }
                       DatabaseItem dbItem = new DatabaseItem(ADB, editable);
                       dbItem.Owner = owner;
                       Items.Add(dbItem);
                   }                    
                    // The busy flag is cleared before the pending check, so the recursive
                    // LoadItems call below is not stopped by its own guard.
                    LoadingDatabase = false;
                    if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                };
                   
                bg.RunWorkerAsync();
                
            }
        }




        #region properties 
        /// <summary>
        /// Built on first access and cached. Executing it calls OpenImport, which asks for a
        /// password before starting the import.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                    _ImportCommand = new RelayCommand(
                        param => OpenImport(),
                        param => true);

                return _ImportCommand;
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                    _ExportCommand = new RelayCommand(
                        param => OpenExport(),
                        param => true);

                return _ExportCommand;
            }
        }
        

        DatabaseType _SelectedSecuredList;

        
        /// <summary>
        /// Asks for confirmation on a worker thread; status is written in DoWork and read back in
        /// RunWorkerCompleted. On Yes, a saved sender is deleted from the database and then removed
        /// from Items. An unsaved one, which has no DatabaseID, is only removed from Items. If
        /// Delete throws, Remove is skipped and the row stays.
        /// </summary>
        private void Delete(object param)
        {        
            try
            {
                if (param is DatabaseItem)
                {
                    DatabaseItem item = (DatabaseItem)param;
                    // The cast assumes every DatabaseItem in this view wraps a Sender; anything
                    // else throws here and is caught by the outer catch.
                    Sender di = (Sender)item.Item;
                    _Database = _container.Resolve<ISenderProvider>();
                    DialogBox db = new DialogBox() { Title = "Delete Sender?", Message = "Are you sure you wish to delete the address `" + di.Name + "`?" };
                    db.Buttons.Yes = true;
                    db.Buttons.No = true;
                    DialogBoxStatus status = DialogBoxStatus.None;
                    System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
                    bgw.WorkerReportsProgress = true;
                    bgw.WorkerSupportsCancellation = false;
                    bgw.DoWork += (s, args) =>
                    {
                        DialogBoxService dialog = _container.Resolve<DialogBoxService>();
                        status = dialog.Show(db);
                    };
                    bgw.RunWorkerCompleted += (s, args) =>
                    {
                        if (status == DialogBoxStatus.Yes)
                        {
                            try
                            {
                                if (di.DatabaseID.HasValue)
                                    _Database.Delete(di.DatabaseID.Value);
                                Items.Remove(item);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    };
                    bgw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                string t = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Set from the scope security at the start of each load, and cleared while the provider or
        /// scope is missing.
        /// </summary>
        bool _CanAdd;
        public bool CanAdd
        {
        get{return _CanAdd;}
        set{_CanAdd=value;OnPropertyChanged("CanAdd");}
        }
        bool _CanEdit;
        public bool CanEdit
        {
        get{return _CanEdit;}
        set{_CanEdit=value;OnPropertyChanged("CanEdit");}
        }

        ObservableCollection<DatabaseType> _SecuredSourceList;
        ObservableCollection<DatabaseItem> _Items;

        #endregion


        #region ctor

        Microsoft.Practices.Prism.Events.IEventAggregator _eventaggregator;
        Unity.IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// Copied from each new import request. The import status, started and completed handlers
        /// act only on events carrying this id.
        /// </summary>
        string _ImportGUID;


        #endregion

        public bool LoadingDatabase
        {
            get
            {
                return _LoadingDatabase;
            }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }

        bool _LoadingDatabase;
        bool _ReloadPending;


        public ObservableCollection<DatabaseItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Builds an import request for the current scope. For GlobalUserGroup, if the scope list
        /// has any User entry, the import goes to the first such entry's ID; it falls back to
        /// Global when that id has no value or when no User entry exists. Group and User use the
        /// selected entry's ID.
        /// </summary>
        private void Import()
        {
            ImportEvent importRequest = new ImportEvent();
            importRequest.ImportDataType = typeof(Sender);
            importRequest.ImportableDatabase = "Senders";
            importRequest.WaitForExitBlockingMessage = false;
            switch (_SelectedSecuredList.SelectedType)
            {
                case DatabaseTypes.Global: importRequest.GroupUserGlobal = ImportSecuirtyLevel.Global; break;
                case DatabaseTypes.GlobalUserGroup:
                    if (_SecuredSourceList.Where(j => j.SelectedType == DatabaseTypes.User).Count() > 0)
                    {
                        importRequest.GroupUserGlobal = ImportSecuirtyLevel.User;
                        importRequest.GroupUserId = _SecuredSourceList.Where(j => j.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                        if (!importRequest.GroupUserId.HasValue) importRequest.GroupUserGlobal = ImportSecuirtyLevel.Global;
                    }
                    else
                    {
                        importRequest.GroupUserGlobal = ImportSecuirtyLevel.Global;
                    }
                    break;
                case DatabaseTypes.Group:
                    importRequest.GroupUserGlobal = ImportSecuirtyLevel.Group;
                    importRequest.GroupUserId = _SelectedSecuredList.ID;
                    break;
                case DatabaseTypes.User:
                    importRequest.GroupUserGlobal = ImportSecuirtyLevel.User;
                    importRequest.GroupUserId = _SelectedSecuredList.ID; break;
            }
            importRequest.StorageProvider = (IImportableProvider)_container.Resolve<ISenderProvider>();
                        // Recorded before publishing, so status events raised while the request is
                        // handled can already be matched to this import.
                        _ImportGUID = importRequest.ImportGUID;
            _eventaggregator.GetEvent<ImportRequested>().Publish(importRequest);
        }

        /// <summary>
        /// Unsubscribes the handlers first, so events published later no longer reach this
        /// instance. Then it clears and nulls the collections. Setting Items and SecuredSourceList
        /// to null is what makes a load still running stop at its null check.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
                        _eventaggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(UpdateLists);
             _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);

            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);       
             _eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);
             _eventaggregator.GetEvent<AddSenderEvent>().Unsubscribe(AddSenderEvent);
            
            if (CityNames != null)
                CityNames.Clear();

            if (Items != null)
                Items.Clear();
            if (States != null)
                States.Clear();
            if (SecuredSourceList != null)
                SecuredSourceList.Clear();

            CityNames = null;
            Items = null;
            SecuredSourceList = null;
            States = null;

        }

        #region Commands
        /// <summary>
        /// The password box is shown from the worker's DoWork. Import runs in the completion
        /// handler, and only when Show returned true, so a refused or cancelled password starts
        /// nothing.
        /// </summary>
        private void OpenImport()
        {
                    try{
                        bool canadd=false;
                        System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
                        bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(delegate(object s, System.ComponentModel.DoWorkEventArgs args)
                        {
                                    ICICPasswordBoxService ic= _container.Resolve<ICICPasswordBoxService>();
                                    canadd=ic.Show();
                            });
                            bgw.RunWorkerCompleted += (s, args) =>
                            {

                                if(canadd==true)
                                {
                                this.Import();
                                }
                                
                            };
                        bgw.RunWorkerAsync();    
                        }
         catch(Exception q)
         {
             string k=q.Message.ToString();
         }

        }

        /// <summary>
        /// Exports the Sender objects currently shown, in display order, as an object list of type
        /// SenderToExport. If _Items is null, the foreach throws and the exception is caught below,
        /// so nothing is published.
        /// </summary>
        private void OpenExport()
        {

                try{
                        List<object> os= new List<object>();
                        foreach (DatabaseItem i in _Items)
                        {
                            os.Add(i.Item);
                        }
                        ExportEvent exportRequest = new ExportEvent();
                            exportRequest.DataTableToExport = null;
                        exportRequest.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                        exportRequest.ExportType = typeof(SenderToExport);
                        exportRequest.ItemsToExport = os;
                        exportRequest.ItemToExport = null;
                        _eventaggregator.GetEvent<ExportRequested>().Publish(exportRequest);
                        }
         catch(Exception s)
         {
             string iujke=s.Message.ToString();
         }
        }
        #endregion


        #region commands

        /// <summary>
        /// Resolved again on every LoadItems and Delete call rather than cached for the lifetime of
        /// the view.
        /// </summary>
        ISenderProvider _Database;

        #endregion

        RelayCommand _ImportCommand;
        RelayCommand _ExportCommand;
        RelayCommand _AddCommand;
        RelayCommand _DeleteCommand;
        RelayCommand _EditCommand;
        RelayCommand _DuplicateCommand;
        RelayCommand _ClearCommand;


        #region Delete

        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                    _DeleteCommand = new RelayCommand(
                        param => Delete(param),
                        param => true);

                return _DeleteCommand;
            }
        }

        #endregion

        #region commands

        /// <summary>
        /// Opens the sender editor with no id and the current scope. The final true is the same
        /// flag Duplicate passes and Edit does not.
        /// </summary>
        void AddNewItem()
        {
            EditSenderPopupViewModel s = _container.Resolve<EditSenderPopupViewModel>();
            s.SetSender(null, _SelectedSecuredList, true);
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(s);
        }

        #endregion

        #region Edit

        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                    _EditCommand = new RelayCommand(
                        param => Edit(param),
                        param => true);

                return _EditCommand;
            }
        }

        /// <summary>
        /// Opens the FSMS view through the application commands, under the title "FSMS Meter".
        /// </summary>
        void CreateFSMS()
        {
            IApplicationCommands a = _container.Resolve<IApplicationCommands>();
            a.OpenView("FSMS Meter", typeof(FSMSViewModel));
        }

        /// <summary>
        /// Opens the editor for the existing sender with the flag false. An item with no DatabaseID
        /// throws at .Value, and the catch swallows it, so no popup opens.
        /// </summary>
        void Edit(object param)
        {
            try
            {

                if (param is DatabaseItem)
                {
                    Sender cr = (Sender)((DatabaseItem)param).Item;
                    EditSenderPopupViewModel s = _container.Resolve<EditSenderPopupViewModel>();
                    s.SetSender(cr.DatabaseID.Value, _SelectedSecuredList,false);
                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(s);
                }
            }
            catch (Exception ex)
            {
                string t = ex.Message.ToString();
            }

        }
        #endregion


        #region Duplicate

        public System.Windows.Input.ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                    _DuplicateCommand = new RelayCommand(
                        param => Duplicate(param),
                        param => true);

                return _DuplicateCommand;
            }
        }

        /// <summary>
        /// Passes the nullable id straight through with the flag true, so duplicating an unsaved
        /// item opens the editor the same way AddNewItem does.
        /// </summary>
        void Duplicate(object param)
        {
            try
            {

                if (param is DatabaseItem)
                {
                    Sender cr = (Sender)((DatabaseItem)param).Item;
                    EditSenderPopupViewModel s = _container.Resolve<EditSenderPopupViewModel>();
                    s.SetSender(cr.DatabaseID, _SelectedSecuredList, true);
                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(s);
                }
            }
            catch (Exception ex)
            {
                string t = ex.Message.ToString();
            }

        }
        #endregion
    }
}
