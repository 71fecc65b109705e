/*
 * Serves a screen for browsing and editing reference entries held by an IReferenceProvider, scoped
 * to an owner chosen from SecuredSourceList (global, one user, one group, or the combined
 * global/user/group view). Changing the owner or the reference-type filter calls LoadItems, which
 * works out the add and edit rights, queries the provider on a BackgroundWorker and rebuilds Items
 * with an owner label per row. The Add, Edit, Duplicate, Clear and Delete commands share
 * CurrentItem, CanEditName and _EditingID: Edit puts the form into update mode and ClearEntry puts
 * it back into add mode. Imports are requested over the event aggregator, and purges are confirmed
 * through a popup that raises PurgeDatabaseEvent; each request carries a GUID, and the handlers
 * here react only to events with the GUID this instance stored. Dispose detaches the subscriptions
 * made in the constructor and empties the collections.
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
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public class ReferencesViewModel : ViewModelBase, IReferencesViewModel, IDisposable
    {
        /// <summary>
        /// True means the form is in add mode and AddCommand inserts a new entry; false means an
        /// existing row is being edited and AddCommand updates it instead.
        /// </summary>
        private bool _CanEditName = true;
        private string _AddCommandButtonName = "Add";
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// Starts as All, so the first load returns entries of every type.
        /// </summary>
        private ReferenceType _SelectedReferenceType = ReferenceType.All;
        /// <summary>
        /// Resolved again from the container before each load, add and delete rather than kept from
        /// construction.
        /// </summary>
        private IReferenceProvider _Database;
        private ReferenceItem _CurrentItem;
        /// <summary>
        /// CanAdd and CanEdit start false and are set only from the security result computed in
        /// LoadItems.
        /// </summary>
        private bool _CanAdd = false;
        private bool _CanEdit = false;
        private bool _LoadingDatabase = false;
        /// <summary>
        /// Set when LoadItems is called while a load is running; the completion handler clears it
        /// and starts one more load, so any number of calls during a load collapse into a single
        /// reload.
        /// </summary>
        private bool _ReloadPending;

        public ReferencesViewModel(IReferencesView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "References Database")
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            // Items is created before PopulateUserGroupList runs, because selecting the first
            // owner starts a load that clears and fills this collection.
            this.Items = new ObservableCollection<DatabaseItem>();
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            // Puts an empty ReferenceItem in the form and sets add mode before any data arrives.
            ClearEntry();
            // Setting SelectedSecuredList in here triggers the first LoadItems, so the list starts
            // loading while the view model is still being built.
            this.PopulateUserGroupList();
            // Import status, start, completion and purge events are broadcast to every listener;
            // each handler below ignores events whose ID does not match the one this instance
            // stored.
            this._eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            this._eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            this._eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            this._eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);            
        }
        
        #region PurgeAndCancel      
        private RelayCommand _PurgeCommand = null;
        /// <summary>
        /// Each click makes a fresh GUID and stores it in _PurgeID, so only the PurgeDatabaseEvent
        /// raised for this request is acted on by Purge. The popup is given the current owner's ID
        /// and type and is opened through the OpenPopupWindow event.
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                   _PurgeCommand = new RelayCommand(param => { 
                       _PurgeID = Guid.NewGuid().ToString();
                       PurgeDatabasePopupViewModel purgeModel = _container.Resolve<PurgeDatabasePopupViewModel>();
                       purgeModel.PurgeID = _PurgeID;
                       purgeModel.DatabaseName = "References";

                       // Relies on SelectedSecuredList being set, which the constructor does by
                       // selecting the first entry of SecuredSourceList.
                       purgeModel.SetDatabase(this._SelectedSecuredList.ID, this._SelectedSecuredList.SelectedType);
                       _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(purgeModel);
                   }, (param) => true);
                return _PurgeCommand;
            }
        }

        /// <summary>
        /// Hidden while a purge runs, because the purge worker does not support cancellation.
        /// </summary>
        private bool _CancelCommandVisible = true;
        public bool CancelCommandVisible
        {
            get { return _CancelCommandVisible; }
            set { _CancelCommandVisible = value; OnPropertyChanged("CancelCommandVisible"); }
        }

        /// <summary>
        /// Stays null until the first purge click, so Purge ignores every event before then.
        /// </summary>
        private string _PurgeID = null;
        /// <summary>
        /// Runs the confirmed purge. The scope comes from the payload's DeleteType rather than the
        /// current selection: Global, GlobalUserGroup and any other type purge global entries, User
        /// sets only UserId and Group sets only GroupId. For example, DeleteType {Group, ID 7}
        /// gives Global false and GroupId 7, so DoWork calls PurgeSource(null, 7, null).
        /// </summary>
        private void Purge(PurgeDatabasePayload p)
        {
            if (p != null)
            {
                if (p.EventID == _PurgeID)
                {
                    // The explicit cast throws InvalidCastException if the resolved provider does
                    // not implement IImportableProvider, and it happens before the try below.
                    IImportableProvider database = (IImportableProvider)_container.Resolve<IReferenceProvider>();
                    int? UserId = null;
                    int? GroupId = null;
                    bool Global = false;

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
                        case DatabaseTypes.Group:
                            GroupId = p.DeleteType.ID;
                            break;
                        case DatabaseTypes.GlobalUserGroup:
                        default:
                            Global = true;
                            UserId = null;
                            GroupId = null;
                            break;
                    }

                    // The progress flags are set before the worker starts, so the status shows at
                    // once and cancel is hidden for the whole purge.
                    ImportInProgress = true;
                    ImportMessage = "Purging Database";
                    CancelCommandVisible = false;

                    // This try covers only setting up and starting the worker; an exception thrown
                    // inside DoWork is handed to RunWorkerCompleted instead.
                    try
                    {
                        BackgroundWorker t = new BackgroundWorker();
                        t.WorkerReportsProgress = true;
                        t.WorkerSupportsCancellation = false;
                        // The switch above makes the branches exclusive: a global purge leaves
                        // both IDs null, and a user or group purge leaves Global false, so at most
                        // one PurgeSource call runs.
                        t.DoWork += (s, args) =>
                        {
                            if (Global)
                                database.PurgeSource(null, null, AddressType.Global);
                            if (UserId.HasValue || GroupId.HasValue)
                                database.PurgeSource(UserId, GroupId, null);
                        };
                        // Runs after DoWork finishes, including when it threw, so the flags are
                        // always reset and the list is reloaded to show what remains.
                        t.RunWorkerCompleted += (s, args) =>
                        {
                            ImportInProgress = false;
                            ImportMessage = "";
                            CancelCommandVisible = true;
                            this.LoadItems();
                        };
                        t.RunWorkerAsync();
                    }
                    catch (Exception ex) { ImportInProgress = false; ImportMessage = "Purging Database"; CancelCommandVisible = true; }
                }
            }
        }
        #endregion

        #region Import/Export

        /// <summary>
        /// Job ID of the latest import this instance requested; start, status, completion and
        /// cancel events are matched against it.
        /// </summary>
        private string _ImportGUID;
        private bool _FocusValue;

        /// <summary>
        /// Only messages for this instance's import job are shown; the assignment is queued on the
        /// application dispatcher with BeginInvoke, so the bound property changes on the UI thread
        /// and the publisher is not blocked.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
                if (p.JobID == this._ImportGUID)
                {
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        this.ImportMessage = p.Message;
                    }), null);
                }
        }

        /// <summary>
        /// Reacts to ImportStarted only for this instance's job.
        /// </summary>
        private void EnableImport(string id)
        {
            if (this._ImportGUID == id)
            {
                ImportMessage = "Import Started.";
                ImportInProgress = true;
            }
        }

        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }

        private string _ImportMessage;
        public string ImportMessage { get { return _ImportMessage; } set { _ImportMessage = value; OnPropertyChanged("ImportMessage"); } }

        private bool _ImportInProgress;
        /// <summary>
        /// Shared by import and purge to report that a long operation is running.
        /// </summary>
        public bool ImportInProgress { get { return _ImportInProgress; } set { _ImportInProgress = value; OnPropertyChanged("ImportInProgress"); } }

        private RelayCommand _CancelImportCommand;
        /// <summary>
        /// Publishes both an import cancel and a status dialog cancel, each keyed by _ImportGUID;
        /// before any import has been requested that ID is null.
        /// </summary>
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                    _CancelImportCommand = new RelayCommand(param =>
                    {
                        this._eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                        this._eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = this._ImportGUID });
                    }, (param) => true);
                return _CancelImportCommand;
            }
        }

        private ObservableCollection<DatabaseType> _SecuredSourceList;

        /// <summary>
        /// Stores the list of users on the system that can be secured to my database Type
        /// </summary>
        public ObservableCollection<DatabaseType> SecuredSourceList { get { return _SecuredSourceList; } set { _SecuredSourceList = value; OnPropertyChanged("SecuredSourceList"); } }

        private DatabaseType _SelectedSecuredList;

        /// <summary>
        /// Stores the selected User to secure the database type to
        /// </summary>
        public DatabaseType SelectedSecuredList { get { return _SelectedSecuredList; } set { _SelectedSecuredList = value; OnPropertyChanged("SelectedSecuredList"); LoadItems(); } }

        /// <summary>
        /// Loads up the possible user and Group selections
        /// </summary>
        private void PopulateUserGroupList(PriraVik.Client.Infrastructure.Authentication.IUser u = null)
        {
            // The list is assigned before the selection, because the SelectedSecuredList setter
            // starts LoadItems, which reads SecuredSourceList.
            this.SecuredSourceList = Models.DatabaseSecurity.PopulateUserGroupList(_container, u);
            // Requires at least one entry; indexing an empty collection throws
            // ArgumentOutOfRangeException.
            this.SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// Reloads the list first and then clears the progress flag, and only for this instance's
        /// import job.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == _ImportGUID)
            {
                LoadItems();
                ImportInProgress = false;
            }
        }

        /// <summary>
        /// Gets or Sets the current Reference Type
        /// </summary>
        public ReferenceType SelectedReferenceType
        {
            get { return _SelectedReferenceType; }
            // Changing the type filter always runs a new query instead of filtering the rows
            // already in Items.
            set { _SelectedReferenceType = value; OnPropertyChanged("SelectedReferenceType"); LoadItems(); }
        }

        /// <summary>
        /// Loads up all of the current references
        /// </summary>
        private void LoadItems()
        {
            // Without a selected owner there is nothing to scope the query to, so Items is left as
            // it is.
            if (this.SelectedSecuredList == null)
                return;

            // While a load is running, further calls are remembered and run once it ends, so a
            // filter or owner change made during a load is shown when that load finishes.
            if (LoadingDatabase) { _ReloadPending = true; return; }

            // Each load resolves the provider again; a null result skips the query and shows the
            // missing-provider message instead.
            this._Database = _container.Resolve<IReferenceProvider>();
            if (this._Database != null)
            {
                // Computes the rights for the selected owner against the whole owner list; the
                // result supplies CanEdit, CanAdd, the user ID and group list used in the query,
                // and the per-row edit check below.
                var sItem = Models.DatabaseSecurity.GetItemSecurity(_container, "ReferencesAdmin_0A274BA50411_", SelectedSecuredList, SecuredSourceList.ToList());

                CanEdit = sItem.CanEdit;
                CanAdd = sItem.CanAdd;

                // Items is null after Dispose, so a load started later recreates it.
                if (Items == null)
                    Items = new System.Collections.ObjectModel.ObservableCollection<DatabaseItem>();

                // Cleared on the calling thread before the worker starts, so the list stays empty
                // until the results arrive.
                Items.Clear();
                BackgroundWorker t = new BackgroundWorker();
                t.WorkerReportsProgress = true;
                t.WorkerSupportsCancellation = true;
                // Captured by both lambdas: DoWork replaces it with the query result and the
                // completion handler reads it. If the owner type matches no case, it stays an
                // empty list and no rows are added.
                List<PriraVik.BusinessObjects.ReferenceItem> itemz = new List<ReferenceItem>();
                // Set before the worker starts, so any LoadItems call made from here on is
                // deferred through _ReloadPending.
                LoadingDatabase = true;
                t.DoWork += (s, args) =>
                {
                    // The selection and filter are read when DoWork runs, not when LoadItems was
                    // called. The fourth argument is true only for Global and GlobalUserGroup. The
                    // User case takes its user ID from the security result, not from the selected
                    // entry's ID, and the Group case queries only the selected group.
                    switch (SelectedSecuredList.SelectedType)
                    {
                        case DatabaseTypes.Global:
                            itemz = this._Database.Get(this.SelectedReferenceType, null, new List<int>(), true);
                            break;
                        case DatabaseTypes.GlobalUserGroup:
                            //get user and Groups
                            itemz = this._Database.Get(this.SelectedReferenceType, sItem.UserID, sItem.Groups, true);
                            break;
                        case DatabaseTypes.Group:
                            var Groups = new List<int>();
                            Groups.Add(_SelectedSecuredList.ID);
                            itemz = this._Database.Get(this.SelectedReferenceType, null, Groups, false);
                            break;
                        case DatabaseTypes.User:
                            //get user only
                            itemz = this._Database.Get(this.SelectedReferenceType, sItem.UserID, new List<int>(), false);
                            break;
                        default:
                            break;
                    }
                };
                t.RunWorkerCompleted += (s, args) =>
                {
                    LoadingDatabase = false;
                    // On a query error the message is shown and Items stays empty, but a reload
                    // requested during the load still runs.
                    if (args.Error != null)
                    {
                        Message msg = new Message();
                        msg.MessageContents = args.Error.Message;
                        msg.Title = "Database Error";
                        this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                        return;
                    }
                    // Each row gets an owner label. A user ID takes priority over a group ID: the
                    // label is the DisplayName of the first matching User or Group entry in
                    // SecuredSourceList, or an "Illegal ... Access" text if there is no match, and
                    // rows with neither ID are "Global". For example, GroupID 3 with a Group entry
                    // of ID 3 named Sales gives "Sales", while GroupID 9 with no such entry gives
                    // "Illegal Group Access".
                    foreach (var rItem in itemz)
                    {
                        // The edit right is worked out per row from the selected owner type and
                        // that row's own user and group IDs.
                        var Editable = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, rItem.UserID, rItem.GroupID);

                        string Owner = "Global";
                        if (rItem.UserID != null)
                        {
                            if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == rItem.UserID.Value) > 0)
                                Owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == rItem.UserID.Value).ToList()[0].DisplayName;
                            else
                                Owner = "Illegal User Access";
                        }
                        else if (rItem.GroupID != null)
                        {
                            if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == rItem.GroupID.Value) > 0)
                                Owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == rItem.GroupID.Value).ToList()[0].DisplayName;
                            else
                                Owner = "Illegal Group Access";
                        }

                        DatabaseItem d = new DatabaseItem(rItem, Editable);
                        d.Owner = Owner;
                        this.Items.Add(d);
                    }
                    LoadingDatabase = false;
                    // Runs the single deferred reload, if any; by now LoadingDatabase is false, so
                    // that call is not deferred again.
                    if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                };
                t.RunWorkerAsync();
            }
            else
            {
                // Reached when the container returns no provider; Items has not been cleared and
                // LoadingDatabase stays false.
                Message p = new Message();
                p.MessageContents = "The references data provider could not be found.  Please verify that the module exists in the framework.";
                p.Title = "Data Provider Missing?";
                this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(p);
            }
        }

        /// <summary>
        /// The form toggles this false and then true, so a binding sees a new true value each time
        /// even if it was already true.
        /// </summary>
        public bool FocusValue { get { return _FocusValue; } set { _FocusValue = value; OnPropertyChanged("FocusValue"); } }
        public bool CanEdit { get { return _CanEdit; } set { _CanEdit = value; OnPropertyChanged("CanEdit"); } }
        public bool CanAdd { get { return _CanAdd; } set { _CanAdd = value; OnPropertyChanged("CanAdd"); } }
        /// <summary>
        /// Besides being shown to the view, this is the guard LoadItems uses to defer overlapping
        /// loads.
        /// </summary>
        public bool LoadingDatabase { get { return _LoadingDatabase; } set { _LoadingDatabase = value; OnPropertyChanged("LoadingDatabase"); } }

        #region  Properites

        /// <summary>
        /// Gets or sets the List of Databases.
        /// </summary>
        public ObservableCollection<DatabaseItem> Items { get { return _Items; } set { _Items = value; OnPropertyChanged("Items"); } }

        ///<summary>
        /// Gets or sets the name of the Add command button.  Either "Add" or "Update," if the user is
        /// editing a value.
        ///</summary>
        public string AddCommandButtonName { get { return _AddCommandButtonName; } set { _AddCommandButtonName = value; OnPropertyChanged("AddCommandButtonName"); } }

        /// <summary>
        /// Gets or sets whether or not the user Can edit the reference's name.
        ///</summary>
        public bool CanEditName { get { return _CanEditName; } set { _CanEditName = value; OnPropertyChanged("CanEditName"); } }

        /// <summary>
        /// Gets or sets the current item being added or edited on the UI.
        /// </summary>
        public ReferenceItem CurrentItem { get { return _CurrentItem; } set { FocusValue = false; _CurrentItem = value; OnPropertyChanged("CurrentItem"); this.FocusValue = true; } }
        #endregion

        #region Commands

        private RelayCommand _ImportCommand = null;
        /// <summary>
        /// Builds an ImportEvent for ReferenceItem data and maps the selected owner to an import
        /// security level. Group and User use the selected entry's ID; GlobalUserGroup takes the
        /// first User entry in SecuredSourceList and falls back to global access when there is none
        /// or its ID has no value.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                    _ImportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            ImportEvent r = new ImportEvent();
                            r.ImportDataType = typeof(PriraVik.BusinessObjects.ReferenceItem);
                            r.ImportableDatabase = "References";
                            r.WaitForExitBlockingMessage = false;

                            switch (this._SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Global:
                                    r.GroupUserGlobal = ImportSecuirtyLevel.GlobalAccess;
                                    break;
                                case DatabaseTypes.GlobalUserGroup:
                                    if (this.SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                    {
                                        r.GroupUserGlobal = ImportSecuirtyLevel.UserAccess;
                                        r.GroupUserId = this.SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;

                                        if (!r.GroupUserId.HasValue)
                                            r.GroupUserGlobal = ImportSecuirtyLevel.GlobalAccess;
                                    }
                                    else
                                    {
                                        r.GroupUserGlobal = ImportSecuirtyLevel.GlobalAccess;
                                    }
                                    break;
                                case DatabaseTypes.Group:
                                    r.GroupUserGlobal = ImportSecuirtyLevel.GroupAccess;
                                    r.GroupUserId = this._SelectedSecuredList.ID;
                                    break;
                                case DatabaseTypes.User:
                                    r.GroupUserGlobal = ImportSecuirtyLevel.UserAccess;
                                    r.GroupUserId = this._SelectedSecuredList.ID;
                                    break;
                                default:
                                    break;
                            }
                            // The same cast as in Purge: the resolved reference provider must
                            // implement IImportableProvider.
                            r.StorageProvider = (IImportableProvider)_container.Resolve<IReferenceProvider>();
                            // The job ID is stored before publishing, so ImportStarted or status
                            // events raised while Publish is still running already match this
                            // instance.
                            this._ImportGUID = r.ImportGUID;
                            _eventaggregator.GetEvent<ImportRequested>().Publish(r);
                        }
                        catch (Exception ex)
                        {
                            string exMessage = ex.Message.ToString();
                        }
                    }, param => true);
                return _ImportCommand;
            }
        }

        private RelayCommand _ExportCommand = null;
        /// <summary>
        /// Exports the underlying ReferenceItem objects of the rows in Items, which is what the
        /// current owner and type filter show, not the whole database.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                    _ExportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            List<object> dl = new List<object>();
                            foreach (DatabaseItem p in _Items) dl.Add(p.Item);

                            ExportEvent r = new ExportEvent();
                            r.DataTableToExport = null;
                            r.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                            r.ExportType = typeof(PriraVik.BusinessObjects.ReferenceItem);
                            r.ItemsToExport = dl;
                            r.ItemToExport = null;
                            _eventaggregator.GetEvent<ExportRequested>().Publish(r);
                        }
                        catch (Exception ex)
                        {
                            string exMessage = ex.Message.ToString();
                        }
                    }, param => true);
                return _ExportCommand;
            }
        }
        #endregion

        #region Add/Update Commands
        /// <summary>
        /// An empty result means valid. It combines the item's own Validate text with checks on the
        /// trimmed name: for example "  ABC  " trims to 3 characters and passes, while a
        /// 31-character name adds the length message. The checks run again on every read.
        /// </summary>
        private String Validate
        {
            get
            {
                string returnValue = this.CurrentItem.Validate();

                if (this.CurrentItem.ReferenceName == null || this.CurrentItem.ReferenceName.Trim() == "")
                    returnValue += "Reference ID must be populated.\n";
                else if (this.CurrentItem.ReferenceName.Trim().Length > 30)
                {
                    returnValue += "Reference ID cannot exceed 30 characters.\n";
                }

                return returnValue;

            }
        }

        private RelayCommand _AddCommand = null;
        /// <summary>
        /// Adds or updates the object currently being edited or
        /// created by the user.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                    _AddCommand = new RelayCommand(param =>

                    {
                        try
                        {
                            // Validate is evaluated twice when invalid, once for the test and once
                            // for the message text.
                            if (Validate.Length > 0)
                            {
                                Message msg = new Message();
                                msg.MessageContents = Validate;
                                msg.Title = "Invalid Entry";

                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;
                            }

                            this._Database = _container.Resolve<IReferenceProvider>();
                            if (CanEditName)
                            {
                                int? UserID = null;
                                int? GroupID = null;

                                // Global passes no IDs, Group uses the selected group's ID, and
                                // both User and GlobalUserGroup store the entry under the first
                                // User entry of SecuredSourceList rather than the selected entry's
                                // ID.
                                switch (_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global:
                                        break;
                                    case DatabaseTypes.User:
                                    case DatabaseTypes.GlobalUserGroup:
                                        if (SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                            UserID = SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                        break;
                                    case DatabaseTypes.Group:
                                        GroupID = _SelectedSecuredList.ID;
                                        break;
                                    default:
                                        break;
                                }
                                this._Database.Insert(this.CurrentItem, UserID, GroupID);
                                // The new row is added to the list only if it passes the current
                                // type filter; the owner label is "User" in the combined view,
                                // otherwise the selected entry's Name.
                                if (this.SelectedReferenceType == CurrentItem.Type || this.SelectedReferenceType == ReferenceType.All)
                                {
                                    DatabaseItem d = new DatabaseItem(CurrentItem, true);
                                    if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                                    {
                                        d.Owner = "User";
                                    }
                                    else
                                    {
                                        d.Owner = _SelectedSecuredList.Name;
                                    }

                                    Items.Add(d);
                                }
                            }
                            else
                            {
                                // li and rm keep 0 and "" if no single row matches _EditingID,
                                // because Single throws on zero or several matches and the catch
                                // ignores it. The updated row is then inserted at the top with an
                                // empty owner label.
                                int li = 0;
                                string rm = "";
                                try
                                {
                                    li = _Items.IndexOf(_Items.Single(k => k.ID == this._EditingID));
                                    rm = _Items[li].Owner;
                                    Items.RemoveAt(li);
                                }
                                catch (Exception ex)
                                {
                                }
                                this._Database.Update(this.CurrentItem);

                                // If the edit changed the type so it no longer passes the filter,
                                // the old row stays removed and nothing is inserted.
                                if (this.SelectedReferenceType == CurrentItem.Type || this.SelectedReferenceType == ReferenceType.All)
                                {
                                    DatabaseItem d = new DatabaseItem(CurrentItem, true);
                                    d.Owner = rm;

                                    Items.Insert(li, d);
                                }
                            }
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            Message msg = new Message();
                            msg.MessageContents = ex.Message.ToString();
                            msg.Title = "Database Error";

                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            this.FocusValue = true;
                        }

                    }, param => true);
                return _AddCommand;
            }
        }

        /// <summary>
        /// Clears the data entry portion of the screen and
        /// resets the command button.
        /// </summary>
        private void ClearEntry()
        {
            this.FocusValue = false;

            this.CurrentItem = new ReferenceItem();
            this.CanEditName = true;
            this.AddCommandButtonName = "Add";

            this.FocusValue = true;
            _EditingID = "";
        }

        /// <summary>
        /// After this, Items and SecuredSourceList are null and setting them raises
        /// PropertyChanged; a later LoadItems recreates Items.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ImportCompleted>().Unsubscribe(ImportComplete);
            this._eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            this._eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            this._eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            this._eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);            

            if (Items != null)
                Items.Clear();
            if (SecuredSourceList != null)
                SecuredSourceList.Clear();
            Items = null;
            SecuredSourceList = null;
        }

        /// <summary>
        /// Clears the data entry portion of the screen.
        /// </summary>
        private RelayCommand _ClearCommand = null;
        /// <summary>
        /// Only resets the form to add mode; it does not touch the list or the database.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        try
                        {

                            ClearEntry();

                        }
                        catch (Exception ex)
                        {
                            string exMessage = ex.Message.ToString();
                        }
                    }, param => true);
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Deletes the specified entry from the database.
        /// </summary>
        private RelayCommand _DeleteCommand = null;
        /// <summary>
        /// Expects the row as a DatabaseItem parameter. The Yes/No dialog is shown through
        /// DialogBoxService inside DoWork, and the delete happens in the completion handler only if
        /// the answer is Yes. A row without a DatabaseID is only removed from the list.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                DatabaseItem dbItem = (DatabaseItem)param;
                                ReferenceItem di = (ReferenceItem)dbItem.Item;
                                _Database = _container.Resolve<IReferenceProvider>();

                                // Yes-No- Dialog 
                                var dialogBox = new DialogBox()
                                {
                                    Title = "Delete Reference?",
                                    Message = "Are you sure you wish to delete  `" + di.ReferenceName + "`?",
                                };
                                dialogBox.Buttons.Yes = true;
                                dialogBox.Buttons.No = true;
                                // Written by DoWork and read by the completion handler; it stays
                                // NotSet unless the dialog returns a value.
                                var status = DialogBoxStatus.NotSet;
                                BackgroundWorker t = new BackgroundWorker();
                                t.WorkerReportsProgress = true;
                                t.WorkerSupportsCancellation = false;
                                t.DoWork += (s, args) =>
                                {
                                    var dialogBoxService = _container.Resolve<DialogBoxService>();
                                    status = dialogBoxService.Show(dialogBox);                                    
                                };
                                t.RunWorkerCompleted += (s, args) =>
                                {
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        try
                                        {
                                            if (di.DatabaseID.HasValue)
                                                _Database.Delete(di.DatabaseID.Value);
                                            Items.Remove(dbItem);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                };
                                t.RunWorkerAsync();                                
                            }
                        }
                        catch (Exception ex)
                        {
                            string exMessage = ex.Message.ToString();
                        }
                        // Runs right after the worker is started, before the user answers, so the
                        // form is reset whether or not the delete is confirmed.
                        ClearEntry();
                    }, param => true);
                return _DeleteCommand;
            }
        }


        private RelayCommand _EditCommand = null;
        /// <summary>
        /// ID of the row being edited, or "" in add mode; the update branch of AddCommand finds the
        /// row to replace by this value.
        /// </summary>
        private string _EditingID = "";
        private RelayCommand _DuplicateCommand = null;

        /// <summary>
        /// Loads up the selected item for editing.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                    _EditCommand = new RelayCommand(param =>

                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                DatabaseItem d = (DatabaseItem)param;
                                this._EditingID = d.ID;
                                this.CanEditName = false;
                                this.FocusValue = false;
                                ReferenceItem di = (ReferenceItem)d.Item;
                                var c = new ReferenceItem();
                                c.Type = di.Type;
                                c.Value = di.Value;
                                c.DatabaseID = di.DatabaseID;
                                c.ReferenceName = di.ReferenceName;
                                this.CurrentItem = c;
                                this.FocusValue = true;
                                this.AddCommandButtonName = "Update";
                            }
                        }
                        catch (Exception ex)
                        {
                            string exMessage = ex.Message.ToString();
                        }
                    }, param => true);
                return _EditCommand;
            }
        }

        /// <summary>
        /// Copies the selected item's type and value into a new entry.
        /// </summary>
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                    _DuplicateCommand = new RelayCommand(param =>

                        {
                            try
                            {
                                if (param != null)
                                    if (param is DatabaseItem)
                                    {
                                        this.FocusValue = false;
                                        ReferenceItem di = (ReferenceItem)((DatabaseItem)param).Item;
                                        var c = new ReferenceItem();
                                        c.Type = di.Type;
                                        c.Value = di.Value;
                                        this.CurrentItem = c;
                                        this.FocusValue = true;
                                    }
                            }
                            catch (Exception ex)
                            {
                                string exMessage = ex.Message.ToString();
                            }
                        }, param => true);
                return _DuplicateCommand;
            }
        }
        #endregion

        #endregion
    }
}
