/*
 * Backs a screen for keeping hazardous-material records. It loads rows from the resolved
 * IHazMatProvider on a BackgroundWorker, scoped by the source in SelectedSecuredList, and wraps
 * each row in a DatabaseItem labelled with its owner. The entry form is a set of bound fields: the
 * private CurrentItem property builds a HazardousItem from them or copies one back into them, and
 * ClearEntry returns the form to add mode. Add, Edit, Duplicate and Delete work through that form
 * and the provider. Import, Export and Purge are handed off as Prism events, and replies are
 * matched by the GUID kept in _ImportGUID or _PurgeID. Dispose unsubscribes the handlers the
 * constructor registers.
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
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// View model for the hazardous items screen; the view, the container and a fixed window title
    /// go to ViewModelBase.
    /// </summary>
    public class HazMatViewModel : ViewModelBase, IHazMatViewModel, IDisposable
    {


        #region Declarations
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry; 
        /// <summary>
        /// Rows shown in the grid; LoadItems clears and refills it, and the add, update and delete
        /// paths edit it in place.
        /// </summary>
        private ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// Backing field for LoadingDatabase, which is also the re-entry guard in LoadItems.
        /// </summary>
        private bool _LoadingDatabase;
        /// <summary>
        /// Set when LoadItems is called while a load is running; the running load's completion
        /// handler then starts one more load and clears the flag.
        /// </summary>
        private bool _ReloadPending;
        /// <summary>
        /// GUID of the last import this model requested; start, status and completion events with
        /// any other ID are ignored.
        /// </summary>
        private String _ImportGUID;
        private bool _CanAdd;
        private bool _CanEdit;
        private ObservableCollection<DatabaseType> _SecuredSourceList;
        private DatabaseType _SelectedSecuredList;
        /// <summary>
        /// DatabaseItem.ID of the row being edited, used by AddCommand to find and replace that
        /// row; null in add mode.
        /// </summary>
        private String _EditingID;
        /// <summary>
        /// Provider resolved from the container before each load, save and delete.
        /// </summary>
        private IHazMatProvider _Database;
        private List<State> _Statez;
        private RelayCommand _ImportCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _AddCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _DuplicateCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// GUID given to the last purge popup opened; Purge acts only on a payload whose EventID
        /// equals it.
        /// </summary>
        private String _PurgeID;
        private HazIdentificationType _SelectedUnType;
        private RelayCommand _PurgeCommand;
        private String _ImportMessage;
        private bool _ImportInProgress;
        private RelayCommand _CancelImportCommand;
        /// <summary>
        /// DatabaseID of the item being edited, copied onto the rebuilt item before Update; null in
        /// add mode.
        /// </summary>
        private int? _EditID;
        private string _ID;
        private string _UNIdentificationNumber;
        private string _TechnicalName;
        private double? _Quantity;
        private HazardousMaterialUnitOfMeasure _UnitOfMeasure;
        private HazardousMaterialPackingGroup _PackingGroup;
        private string _HazardousClass;
        private string _ShippingNameOfMaterial;
        private string _ExemptionNumber;
        private string _PackageQuantityAndType;
        private bool _IDFocused;
        private bool _ContactFocused;
        /// <summary>
        /// Starts true; Purge hides the cancel button while a purge runs and shows it again when
        /// the purge ends.
        /// </summary>
        private bool _CancelCommandVisible = true;
        #endregion





        #region Constructor

        public HazMatViewModel(IHazMatView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,IUserSecurityPermissions securityRegistry)
                            : base(view, container, "Hazardous Items Database")
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            // Created before any load, because LoadItems calls Items.Clear and then fills this
            // collection.
            Items = new ObservableCollection<DatabaseItem>();
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            // SelectedSecuredList is still null at this point, so the call resolves the provider,
            // turns CanAdd off and returns without starting a worker, unless the provider is
            // missing. The first real load comes from PopulateUserGroupList.
            LoadItems();
            ClearEntry();

            
            // Selecting the first source runs the SelectedSecuredList setter, which loads that
            // source's items and clears the entry form.
            PopulateUserGroupList();

            ClearEntry();

            // Import progress events are filtered by _ImportGUID in each handler, so other
            // screens' imports do not change this one.
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);


            // Purge requests are filtered by _PurgeID inside Purge.
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);

            // setup list of uptions availabvle for UNTYPE

            UNType = new List<HazIdentificationType>();
            // Offered in this order: UN, NAIRG, NA. ClearEntry selects UN as the default.
            UNType.Add(HazIdentificationType.UN);
            UNType.Add(HazIdentificationType.NAIRG);
            UNType.Add(HazIdentificationType.NA);

        }

        /// <summary>
        /// Choices bound to the identification-type selector; SelectedUnType holds the choice.
        /// </summary>
        public List<HazIdentificationType> UNType { get; set; }


        /// <summary>
        /// Written to HazardousItem.IdentificationType by CurrentItem and reset to UN by
        /// ClearEntry.
        /// </summary>
        public HazIdentificationType SelectedUnType
        {
            get
            {
                return _SelectedUnType;
            }
            set
            {
                _SelectedUnType = value;
                OnPropertyChanged("SelectedUnType");
            }
        }

        /// <summary>
        /// Opens the purge popup for the source selected when the command runs. A new GUID goes
        /// into _PurgeID and is given to the popup, so Purge acts only on a PurgeDatabaseEvent that
        /// carries that same ID. The command can always execute.
        /// </summary>
        public System.Windows.Input.ICommand PurgeCommand
        {
            get
            {

                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand(param =>
                    {
                        _PurgeID = Guid.NewGuid().ToString();
                        PurgeDatabasePopupViewModel PurgeVM = _container.Resolve<PurgeDatabasePopupViewModel>();
                        PurgeVM.PurgeID = _PurgeID;
                        PurgeVM.DatabaseName = "Hazardous Materials";
                        // The popup receives the selected source's ID and type, which describe
                        // what will be purged.
                        PurgeVM.SetDatabase(_SelectedSecuredList.ID, _SelectedSecuredList.SelectedType);
                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(PurgeVM);
                    },
                    param => true);
                }
                return _PurgeCommand;
            }
        }





        /// <summary>
        /// Bound visibility of the cancel button on the progress display.
        /// </summary>
        public bool CancelCommandVisible
        {
            get
            {
                return _CancelCommandVisible;
            }
            set
            {
                _CancelCommandVisible = value;
                OnPropertyChanged("CancelCommandVisible");
            }
        }


        /// <summary>
        /// Carries out a purge confirmed through the popup. The payload's DeleteType sets the
        /// scope: Global and GlobalUserGroup both purge global records, and User or Group passes
        /// only that owner's ID. The work runs on a BackgroundWorker while the progress display
        /// reads "Purging Database" with cancel hidden. The display is reset and the list reloaded
        /// when the worker ends.
        /// </summary>
        private void Purge(PurgeDatabasePayload p)
        {
            if (p != null)
            {
                if (p.EventID == _PurgeID)
                {
                    int? UserId;
                    int? GroupId;

                    // PurgeSource lives on IImportableProvider, so the resolved provider is cast
                    // to it. The cast throws InvalidCastException if the provider does not
                    // implement that interface.
                    var database = (IImportableProvider)_container.Resolve<IHazMatProvider>();

                    UserId = null;
                    GroupId = null;

                    bool Global = false;
                    // Example: for a User source with ID 7, UserId becomes 7 and Global stays
                    // false, so DoWork calls PurgeSource(7, null, null). A type not listed here
                    // leaves every flag unset, and nothing is purged.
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
                            Global = true;
                            UserId = null;
                            GroupId = null;
                            break;
                    }


                    // Set before the worker starts so the progress display is already showing
                    // while the purge runs.
                    ImportInProgress = true;
                    ImportMessage = "Purging Database";
                    CancelCommandVisible = false;

                    try
                    {
                        var bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;     // we recv an event of percent complete
                        bw.WorkerSupportsCancellation = false; // we cannot cance us
                        bw.DoWork += (s, args) =>
                        {

                            // A global purge passes no owner IDs with AddressType.Destination; an
                            // owner purge passes the owner IDs with a null address type.
                            if (Global) database.PurgeSource(null, null, AddressType.Destination);
                            if (UserId != null || GroupId != null) database.PurgeSource(UserId, GroupId, null);


                            // all complete..
                        };

                        // when the process is complete, hide the GUI.
                        bw.RunWorkerCompleted += (s, args) =>
                        {
                            // RunWorkerCompleted fires whether or not DoWork threw, and args.Error
                            // is not read here, so the display is reset and the list reloaded in
                            // both cases.
                            ImportInProgress = false;
                            ImportMessage = "";
                            CancelCommandVisible = true;
                            LoadItems();

                        };

                        bw.RunWorkerAsync();
                    }
                    catch (Exception e)
                    {


                        // Reached only if creating or starting the worker fails; the purge work
                        // itself reports through RunWorkerCompleted.
                        ImportInProgress = false;
                        ImportMessage = "Purging Database";
                        CancelCommandVisible = true;
                    }



                }
            }


        }

        /// <summary>
        /// Shows status text only for this model's current import. The update goes through
        /// Application.Current.Dispatcher so the bound property changes on the UI thread, whichever
        /// thread published the event.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                if (p.JobID == _ImportGUID)
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        ImportMessage = p.Message;
                    }), null);
                }
            }
        }

        /// <summary>
        /// Subscribed to ImportStarted; shows the progress display only when the started job's ID
        /// matches _ImportGUID.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID == id)
            {
                ImportMessage = "Import Started.";
                ImportInProgress = true;
            }
        }

        /// <summary>
        /// Resets the progress display without checking the ID it receives.
        /// </summary>
        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }




        /// <summary>
        /// Text shown on the progress display for imports and purges.
        /// </summary>
        public String ImportMessage
        {
            get
            {
                return _ImportMessage;
            }
            set
            {
                _ImportMessage = value;
                OnPropertyChanged("ImportMessage");
            }
        }

        /// <summary>
        /// Bound flag that shows the progress display; imports and Purge both drive it.
        /// </summary>
        public bool ImportInProgress
        {
            get
            {
                return _ImportInProgress;
            }
            set
            {
                _ImportInProgress = value;
                OnPropertyChanged("ImportInProgress");
            }
        }

        /// <summary>
        /// Publishes both an import cancel and a status-dialog cancel, each carrying _ImportGUID.
        /// If no import has been requested yet, that value is null and null is what gets published.
        /// </summary>
        public System.Windows.Input.ICommand CancelImportCommand
        {
            get
            {
                if (this._CancelImportCommand == null)
                {
                    this._CancelImportCommand = new RelayCommand(param =>
                    {
                        _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                    },
                    param => true);
                }
                return this._CancelImportCommand;
            }
        }

        /// <summary>
        /// Sources the user may view, as built by DatabaseSecurity. LoadItems and AddCommand search
        /// it for User and Group entries to find owner names and IDs.
        /// </summary>
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get
            {
                return _SecuredSourceList;
            }
            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        }

        /// <summary>
        /// Choosing a source reloads the grid and drops any edit in progress. Assigning the same
        /// value again still triggers both steps.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get
            {
                return _SelectedSecuredList;
            }
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadItems();
                ClearEntry();
            }
        }


        #endregion

        /// <summary>
        /// Fills the source list through DatabaseSecurity and selects its first entry, which starts
        /// a load. Indexing [0] throws if the list comes back empty. The optional user is passed
        /// straight through.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {

            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container,u);
            SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// Handles ImportCompleted for this model's import only: the list is reloaded and the
        /// progress display hidden. ImportMessage is left as the import last set it.
        /// </summary>
        private void ImportComplete(string id)
        {

            if (id == _ImportGUID)
            {
                LoadItems();
                ImportInProgress = false;
            }
        }



        #region Methods

        /// <summary>
        /// Fills Items for the selected source. Security for the source is read first and sets
        /// CanEdit and CanAdd. Items is then cleared, and a BackgroundWorker fetches rows: the
        /// switch picks the user and group IDs passed to Get and whether global rows are included
        /// (the third argument). On completion, each row becomes a DatabaseItem with an owner label
        /// and an editable flag. LoadingDatabase stops a second load from overlapping the first.
        /// </summary>
        private void LoadItems(String loadID = "")
        {
            // A request that arrives while a load is running is remembered and run once it ends.
            // LoadingDatabase is reset only in RunWorkerCompleted.
            if (LoadingDatabase) { _ReloadPending = true; return; }
            // CanAdd stays off if the provider is missing or no source is selected, because both
            // paths return before the security check.
            CanAdd = false;


            _Database = (IHazMatProvider)_container.Resolve<IHazMatProvider>();

            if (_Database == null)
            {
                Message m = new Message();
                m.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
            else
            {

                // With no source selected, this returns with LoadingDatabase still false, so no
                // reload is left pending.
                if (SelectedSecuredList == null) return;


                // Reads permissions for the selected source against the whole source list using
                // the fixed key string. The result also supplies UserID, Groups and the per-row
                // editability check used in the completion handler.
                var sItem = DatabaseSecurity.GetItemSecurity(_container, "HazMatAdmin_2B7EE24AAA0B_", SelectedSecuredList, _SecuredSourceList.ToList());
                CanEdit = sItem.CanEdit;
                CanAdd = sItem.CanAdd;

                // Cleared on the calling thread before the worker starts, so the grid stays empty
                // while rows are fetched.
                Items.Clear();

                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;     // we recv an event of percent complete
                bw.WorkerSupportsCancellation = true;

                // DoWork assigns this captured list and RunWorkerCompleted reads it after the
                // worker has finished.
                var workitems = new List<HazardousItem>();
                // Raised before RunWorkerAsync, so a LoadItems call made while this load runs,
                // such as one from a new selection, becomes a pending reload instead of a second
                // worker.
                LoadingDatabase = true;
                bw.DoWork += (s, args) =>
                {
                    // Example: a Group source with ID 12 calls Get(null, [12], false).
                    // GlobalUserGroup calls Get(sItem.UserID, sItem.Groups, true). Global calls
                    // Get(null, [], true). User calls Get(sItem.UserID, [], false). DoWork reads
                    // SelectedSecuredList when it runs.
                    switch (SelectedSecuredList.SelectedType)
                    {
                        case DatabaseTypes.Global:
                            workitems = _Database.Get(null, new List<int>(), true);
                            break;

                        case DatabaseTypes.GlobalUserGroup:
                            workitems = _Database.Get(sItem.UserID, sItem.Groups, true);
                            break;

                        case DatabaseTypes.Group:
                            var ll = new List<int>();
                            ll.Add(_SelectedSecuredList.ID);
                            workitems = _Database.Get(null, ll, false);
                            break;

                        case DatabaseTypes.User:
                            workitems = _Database.Get(sItem.UserID, new List<int>(), false);
                            break;
                    }
                };

                bw.RunWorkerCompleted += (s, args) =>
                {
                    // On a fetch error the message is shown, the guard is released and any pending
                    // reload is started; Items stays empty.
                    if (args.Error != null)
                    {
                        LoadingDatabase = false;
                        Message em = new Message();
                        em.MessageContents = args.Error.Message;
                        em.Title = "Database Error";
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                        if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                        return;
                    }

                    foreach (var p in workitems)
                    {
                        // Whether this row may be edited, decided from the source type and the
                        // row's owner IDs.
                        bool div = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, p.UserID, p.GroupID);

                        // The default label applies when the row has neither a user nor a group
                        // ID. The user ID is checked first, so a row with both IDs gets the user's
                        // name.
                        var strOwner = "Global";

                        if (p.UserID != null)
                        {
                            // Example: a row with UserID 5 takes the DisplayName of the User
                            // source whose ID is 5. If no such source is in the list, the label
                            // becomes "Illegal User Access".
                            if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == p.UserID.Value).Count() > 0)
                            {
                                strOwner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == p.UserID.Value).ToList()[0].DisplayName;
                            }
                            else
                            {
                                strOwner = "Illegal User Access";
                            }

                        }
                        else if (p.GroupID != null)
                        {
                            // A group-owned row is labelled the same way, with Group sources and
                            // "Illegal Group Access" when no matching source exists.
                            if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == p.GroupID.Value).Count() > 0)
                            {
                                strOwner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == p.GroupID.Value).ToList()[0].DisplayName;
                            }
                            else
                            {
                                strOwner = "Illegal Group Access";
                            }

                        }
                        var e = new DatabaseItem(p, div);
                        e.Owner = strOwner;

                        Items.Add(e);
                    }

                    // The guard is released before the pending reload runs, so that reload is not
                    // itself deferred. Several requests made during one load collapse into a
                    // single reload.
                    LoadingDatabase = false;
                    if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                };
                bw.RunWorkerAsync();
            }

        }
        /// <summary>
        /// Bound permission for editing, set from the security result in LoadItems.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return _CanEdit;
            }
            set
            {
                _CanEdit = value;
                OnPropertyChanged("CanEdit");
            }
        }
        /// <summary>
        /// Bound permission for adding. LoadItems sets it false and turns it back on only after a
        /// source's security has been read.
        /// </summary>
        public bool CanAdd
        {
            get
            {
                return _CanAdd;
            }
            set
            {
                _CanAdd = value;
                OnPropertyChanged("CanAdd");
            }
        }
        /// <summary>
        /// Bound busy flag; its backing field is also the re-entry guard in LoadItems.
        /// </summary>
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
        /// <summary>
        /// Bound grid rows; Dispose sets this to null.
        /// </summary>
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

        private String _AddCommandButtonName = "Add";

        /// <summary>
        /// Caption of the save button: "Add" in add mode and "Update" while EditCommand has a row
        /// loaded.
        /// </summary>
        public String AddCommandButtonName
        {
            get
            {
                return _AddCommandButtonName;
            }
            set
            {
                _AddCommandButtonName = value;
                OnPropertyChanged("AddCommandButtonName");
            }
        }


        private bool _CanEditName = true;

        /// <summary>
        /// True in add mode and false while editing. AddCommand uses it to choose between Insert
        /// and Update, and the view binds it to the ID field.
        /// </summary>
        public bool CanEditName
        {
            get
            {
                return _CanEditName;
            }
            set
            {
                _CanEditName = value;
                OnPropertyChanged("CanEditName");
            }
        }
        #endregion

        #region ImportCommand

        /// <summary>
        /// Builds an ImportEvent for HazardousItem. The security level and owner ID come from the
        /// selected source, and the provider is the storage target. The event's GUID is stored in
        /// _ImportGUID and ImportRequested is published.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(param =>
                    {

                        try
                        {
                            var sEvent = new ImportEvent();
                            sEvent.ImportDataType = typeof(PriraVik.BusinessObjects.HazardousItem);
                            sEvent.ImportableDatabase = "Hazardous Materials";
                            sEvent.WaitForExitBlockingMessage = false;


                            // GlobalUserGroup imports into the first User entry in the source list
                            // when there is one, and falls back to Global otherwise. Group and
                            // User use the selected entry's ID.
                            switch (_SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Global:
                                    sEvent.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                    break;
                                case DatabaseTypes.GlobalUserGroup:

                                    // we are a member of global group.
                                    // we must find our user ID.

                                    if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0)
                                    {
                                        sEvent.GroupUserGlobal = ImportSecuirtyLevel.User;
                                        sEvent.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                        // Falls back to Global when the found user entry has no
                                        // ID.
                                        if (sEvent.GroupUserId == null) sEvent.GroupUserGlobal = ImportSecuirtyLevel.Global;

                                    }
                                    else
                                    {
                                        sEvent.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                    }
                                    break;

                                case DatabaseTypes.Group:
                                    sEvent.GroupUserGlobal = ImportSecuirtyLevel.Group;
                                    sEvent.GroupUserId = _SelectedSecuredList.ID;
                                    break;

                                case DatabaseTypes.User:
                                    sEvent.GroupUserGlobal = ImportSecuirtyLevel.User;
                                    sEvent.GroupUserId = _SelectedSecuredList.ID;
                                    break;

                            }

                            // The as cast gives null if the provider does not implement
                            // IImportableProvider.
                            sEvent.StorageProvider = _container.Resolve<IHazMatProvider>() as IImportableProvider;
                       

                            // The GUID is stored before Publish, so a start or status event raised
                            // during Publish already matches.
                            _ImportGUID = sEvent.ImportGUID;
                            _eventaggregator.GetEvent<ImportRequested>().Publish(sEvent);
                        }
                        catch (Exception e)
                        {

                            // Errors while building or publishing the request are caught and not
                            // shown to the user.
                            var a = e.Message.ToString();
                        }

                    });
                }
                return _ImportCommand;
            }
        }
        #endregion

        #region ExportCommand
        /// <summary>
        /// Exports the HazardousItem of every row now in Items, meaning exactly what the selected
        /// source shows, as an object list with no data table.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            var ooo = new System.Collections.Generic.List<System.Object>();
                            foreach (DatabaseItem h in _Items)
                            {

                                ooo.Add(h.Item);
                            }

                            var sEvent = new ExportEvent();
                            sEvent.DataTableToExport = null;
                            sEvent.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                            sEvent.ExportType = typeof(PriraVik.BusinessObjects.HazardousItem);
                            sEvent.ItemsToExport = ooo;
                            sEvent.ItemToExport = null;

                            _eventaggregator.GetEvent<ExportRequested>().Publish(sEvent);
                        }
                        catch (Exception e)
                        {
                            var a = e.Message.ToString();
                        }

                    });
                }
                return _ExportCommand;
            }
        }
        #endregion

        #region AddCommand

        /// <summary>
        /// Saves the entry form. If CurrentItem.Validate() returns any text, the save stops and
        /// that text is shown. In add mode (CanEditName true), the item is inserted with owner IDs
        /// taken from the source and appended to the grid. In edit mode, it is updated under
        /// _EditID and its row replaced in place. A successful save clears the form; provider
        /// errors appear as a Database Error message.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                    {

                        try
                        {
                            // Each read of CurrentItem builds a new HazardousItem from the bound
                            // fields, so the two Validate calls check equal copies.
                            if (CurrentItem.Validate().Length > 0)
                            {
                                Message m = new Message();
                                m.MessageContents = CurrentItem.Validate();
                                m.Title = "Invalid Entry";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }


                            _Database = (IHazMatProvider)_container.Resolve<IHazMatProvider>();

                            if (CanEditName)
                            {
                                int? UserId;
                                int? GroupId;
                                UserId = null;
                                GroupId = null;

                                // Owner IDs for the insert. Example: Group source 4 calls
                                // Insert(item, null, 4). User and GlobalUserGroup use the ID of
                                // the first User entry in the source list rather than the selected
                                // entry's ID, and Global passes neither ID.
                                switch (_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global:
                                        break;
                                    case DatabaseTypes.User:
                                    case DatabaseTypes.GlobalUserGroup:
                                        if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0)
                                            UserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                        break;

                                    case DatabaseTypes.Group:
                                        GroupId = _SelectedSecuredList.ID;
                                        break;
                                }

                                var di = CurrentItem;
                                // Insert returns the new record's DatabaseID, which is stored on
                                // the item before it is wrapped for the grid.
                                di.DatabaseID = _Database.Insert(di, UserId, GroupId);
                                var g = new DatabaseItem(di, true);

                                // The combined view labels new rows "User"; other views use the
                                // selected source's Name.
                                if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                                {
                                    g.Owner = "User";
                                }
                                else
                                {
                                    g.Owner = _SelectedSecuredList.Name;
                                }

                                Items.Add(g);
                            }
                            else
                            {
                                // The edit path keeps the row's position and owner label by
                                // finding the old row through _EditingID.
                                int ind = 0;
                                DatabaseItem dii;
                                String owner = "";
                                var di = CurrentItem;
                                di.DatabaseID = _EditID;
                                _Database.Update(di);
                                try
                                {
                                    // Single throws unless exactly one row matches. The catch then
                                    // leaves ind at 0 and owner empty, so the updated row is
                                    // inserted at the top with a blank owner label.
                                    ind = _Items.IndexOf(_Items.Single(k => k.ID == _EditingID));
                                    dii = Items[ind];

                                    owner = dii.Owner;
                                    Items.Remove(dii);

                                }
                                catch (Exception e)
                                {
                                }

                                dii = new DatabaseItem(di, true);
                                dii.Owner = owner;
                                Items.Insert(ind, dii);
                            }
                            // Runs after either path and returns the form to add mode.
                            ClearEntry();

                        }
                        catch (Exception e)
                        {
                            Message m = new Message();
                            m.MessageContents = e.Message.ToString();
                            m.Title = "Database Error";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);

                        }

                    });




                }
                return _AddCommand;
            }
        }
        #endregion


        /// <summary>
        /// Puts the form back in add mode: edit IDs cleared, ID field editable, button caption
        /// "Add", type UN and every field emptied. Focus goes to the ID field last. The CurrentItem
        /// setter, EditCommand and DuplicateCommand all call this, so any edit state must be set
        /// after it runs.
        /// </summary>
        private void ClearEntry()
        {
            ContactFocused = false;
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = null;
            _EditID = null;

            SelectedUnType = HazIdentificationType.UN;


            try
            {
                ID = "";

                UNIdentificationNumber = "";  
                TechnicalName = "";  
                Quantity = null;  
                // Both enum fields reset to their 0 value.
                UnitOfMeasure = 0;  
                PackingGroup = 0;  
                HazardousClass = "";  
                ShippingNameOfMaterial = "";  
                ExemptionNumber = "";  
                PackageQuantityAndType = "";
 
  
            }
            catch (Exception e)
            {
                var a = e.Message.ToString();
            }
            // Set after the fields are cleared, so focus moves to the ID field once the form is
            // empty.
            IDFocused = true;
        }

        /// <summary>
        /// Detaches every handler the constructor registered so the aggregator stops calling into
        /// this instance, then empties and drops the collections. Items is null afterwards, so a
        /// later LoadItems would throw at Items.Clear.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);
            if (Items != null) Items.Clear();
            if (SecuredSourceList != null) SecuredSourceList.Clear();
            if (_Statez != null) _Statez.Clear();
            Items = null;
            SecuredSourceList = null;
            _Statez = null;
        }

        #region ClearCommand

        /// <summary>
        /// Empties the form and leaves edit mode without saving.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            ClearEntry();

                        }
                        catch (Exception e)
                        {
                            var a = e.Message.ToString();
                        }

                    });
                }
                return _ClearCommand;
            }
        }

        #endregion



        #region DeleteAuxCommand
        /// <summary>
        /// Asks for confirmation, then deletes the row's item. DialogBoxService.Show runs inside
        /// DoWork, and the answer is read in RunWorkerCompleted; only Yes deletes from the provider
        /// and removes the row. A parameter that is not a DatabaseItem does nothing except clear
        /// the form.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(param =>
                    {

                        try
                        {
                            if (param is DatabaseItem)
                            {
                                var item = (DatabaseItem)param;
                                var di = (HazardousItem)item.Item;
                                _Database = (IHazMatProvider)_container.Resolve<IHazMatProvider>();

                                var db = new DialogBox() { Title = "Delete HazMat Item?", Message = "Are you sure you wish to delete  `" + di.ID + "`?" };
                                db.Buttons.Yes = true;
                                db.Buttons.No = true;
                                // Captured by both handlers: DoWork writes the answer and
                                // RunWorkerCompleted reads it after the worker ends.
                                var status = DialogBoxStatus.NotSet;

                                BackgroundWorker bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;     // we recv an event of percent complete
                                bw.WorkerSupportsCancellation = false;

                                bw.DoWork += (s, args) =>
                                {

                                    var bx = _container.Resolve<DialogBoxService>();
                                    status = bx.Show(db);
                                };

                                bw.RunWorkerCompleted += (s, args) =>
                                {
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        try
                                        {
                                            // An item with no DatabaseID is removed from the grid
                                            // only. Errors from the delete are caught, and the row
                                            // then stays.
                                            if (di.DatabaseID != null) _Database.Delete((int)di.DatabaseID);
                                            Items.Remove(item);
                                        }
                                        catch (Exception e)
                                        {


                                        }
                                    }
                                };
                                bw.RunWorkerAsync();

                            }
                        }
                        catch (Exception e)
                        {
                            var a = e.Message.ToString();
                        }
                        // Runs as soon as the worker starts, before the user answers the dialog.
                        ClearEntry();
                    });
                }
                return _DeleteCommand;
            }
        }
        #endregion

        #region EditCommand

        /// <summary>
        /// Loads the clicked row into the form and switches to update mode. The CurrentItem setter
        /// calls ClearEntry, which nulls _EditingID and _EditID, so those IDs, the caption and
        /// CanEditName are set after the assignment.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(param =>
                    {

                        try
                        {
                            if (param is DatabaseItem)
                            {
                                ClearEntry();
                                var di = (HazardousItem)((DatabaseItem)param).Item;
                                CurrentItem = di;
                                AddCommandButtonName = "Update";
                                _EditingID = ((DatabaseItem)param).ID;
                                _EditID = di.DatabaseID;
                                CanEditName = false;
                                ContactFocused = true;
                            }
                        }
                        catch (Exception e)
                        {
                            var a = e.Message.ToString();
                        }

                    });
                }
                return _EditCommand;
            }
        }
        #endregion

        #region DuplicateCommand

        /// <summary>
        /// Copies the clicked row into the form in add mode with the ID blanked, so saving inserts
        /// a new record instead of updating the source row.
        /// </summary>
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    _DuplicateCommand = new RelayCommand(param =>
                    {

                        try
                        {
                            if (param is DatabaseItem)
                            {
                                // IDFocused goes false before ClearEntry sets it true, so the
                                // focus property changes in both directions.
                                IDFocused = false;
                                ClearEntry();
                                CurrentItem = (HazardousItem)((DatabaseItem)param).Item;
                                // The copy needs its own ID; the DatabaseID is not carried over
                                // because the CurrentItem setter does not copy it.
                                ID = "";
                                IDFocused = true;
                                // Keeps AddCommand on the Insert path.
                                CanEditName = true;
                            }
                        }
                        catch (Exception e)
                        {
                            var a = e.Message.ToString();
                        }

                    });
                }
                return _DuplicateCommand;
            }
        }
        #endregion

        /// <summary>
        /// Bridges the form and a HazardousItem. The getter builds a new item from the fields on
        /// every read. The setter first calls ClearEntry, which ends edit mode, then copies the
        /// item's fields in; it does not copy DatabaseID and throws on null.
        /// </summary>
        private HazardousItem CurrentItem
        {
            get
            {
                var item = new HazardousItem();



                item.ExemptionNumber = ExemptionNumber;
                item.HazardousClass = HazardousClass;
                item.ID = ID;
                item.PackageQuantityAndType = PackageQuantityAndType;
                item.PackingGroup = PackingGroup;

                // An empty Quantity field leaves the item's Quantity unset instead of writing a
                // value.
                if (Quantity != null) item.Quantity = (double)Quantity;
                item.ShippingNameOfMaterial = ShippingNameOfMaterial;
                item.TechnicalName = TechnicalName;
                item.UNIdentificationNumber = UNIdentificationNumber;
                item.UnitOfMeasure = UnitOfMeasure;
                // The identification type comes from the selector, not from a text field.
                item.IdentificationType = SelectedUnType;

                return item;
            }
            set
            {
                ClearEntry();
                ExemptionNumber = value.ExemptionNumber;
                HazardousClass = value.HazardousClass;
                ID = value.ID;
                PackageQuantityAndType = value.PackageQuantityAndType;
                PackingGroup = value.PackingGroup;
                Quantity = value.Quantity;
                ShippingNameOfMaterial = value.ShippingNameOfMaterial;
                TechnicalName = value.TechnicalName;
                UNIdentificationNumber = value.UNIdentificationNumber;
                UnitOfMeasure = value.UnitOfMeasure;                
                SelectedUnType = value.IdentificationType;



            }
        }



        /// <summary>
        /// Bound form field; CurrentItem copies it to and from the item.
        /// </summary>
        public string UNIdentificationNumber
        {
            get
            {
                return _UNIdentificationNumber;
            }
            set
            {
                _UNIdentificationNumber = value;
                OnPropertyChanged("UNIdentificationNumber");
            }
        }


        public string TechnicalName
        {
            get
            {
                return _TechnicalName;
            }
            set
            {
                _TechnicalName = value;
                OnPropertyChanged("TechnicalName");
            }
        }


        /// <summary>
        /// Nullable so an empty quantity box maps to null, which ClearEntry also sets.
        /// </summary>
        public double? Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                _Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }


        /// <summary>
        /// Bound unit selection; ClearEntry resets it to the enum's 0 value.
        /// </summary>
        public PriraVik.BusinessObjects.Enums.HazardousMaterialUnitOfMeasure UnitOfMeasure
        {
            get
            {
                return _UnitOfMeasure;
            }
            set
            {
                _UnitOfMeasure = value;
                OnPropertyChanged("UnitOfMeasure");
            }
        }


        /// <summary>
        /// Bound packing group selection; ClearEntry resets it to the enum's 0 value.
        /// </summary>
        public PriraVik.BusinessObjects.Enums.HazardousMaterialPackingGroup PackingGroup
        {
            get
            {
                return _PackingGroup;
            }
            set
            {
                _PackingGroup = value;
                OnPropertyChanged("PackingGroup");
            }
        }


        public string HazardousClass
        {
            get
            {
                return _HazardousClass;
            }
            set
            {
                _HazardousClass = value;
                OnPropertyChanged("HazardousClass");
            }
        }


        public string ShippingNameOfMaterial
        {
            get
            {
                return _ShippingNameOfMaterial;
            }
            set
            {
                _ShippingNameOfMaterial = value;
                OnPropertyChanged("ShippingNameOfMaterial");
            }
        }


        public string ExemptionNumber
        {
            get
            {
                return _ExemptionNumber;
            }
            set
            {
                _ExemptionNumber = value;
                OnPropertyChanged("ExemptionNumber");
            }
        }


        public string PackageQuantityAndType
        {
            get
            {
                return _PackageQuantityAndType;
            }
            set
            {
                _PackageQuantityAndType = value;
                OnPropertyChanged("PackageQuantityAndType");
            }
        }


        /// <summary>
        /// The record's ID text, shown in the delete confirmation. DuplicateCommand blanks it, and
        /// it is not editable while CanEditName is false.
        /// </summary>
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Bound focus request for the ID field; ClearEntry and DuplicateCommand set it true.
        /// </summary>
        public bool IDFocused
        {
            get
            {
                return _IDFocused;
            }
            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        }

        /// <summary>
        /// Bound focus flag: EditCommand sets it true and ClearEntry resets it to false.
        /// </summary>
        public bool ContactFocused
        {
            get
            {
                return _ContactFocused;
            }
            set
            {
                _ContactFocused = value;
                OnPropertyChanged("ContactFocused");
            }
        }








    }
}
