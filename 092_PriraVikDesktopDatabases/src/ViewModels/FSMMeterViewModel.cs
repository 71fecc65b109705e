/*
 * Backs a WPF database screen for CafeMeter records, resolved through IFSMCafeAccountProvider. It
 * loads rows for the selected user, group or global list on a BackgroundWorker and fills an entry
 * form. It inserts, updates, deletes and duplicates records, and starts imports and exports
 * through the event aggregator. The constructor loads countries and states, subscribes to import
 * events, picks the first secured list (which starts the first row load) and fills the sender
 * list. Row and sender loads share LoadingDatabase and _ReloadPending, so a load requested while
 * one runs is replayed when it ends. CanEditName decides whether AddCommand inserts the form's
 * CafeMeter or updates the record loaded by EditCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Every bound property below raises OnPropertyChanged on each set, including when the value is
    /// unchanged.
    /// </summary>
    public class FSMMeterViewModel : ViewModelBase, IFSMMeterViewModel, IDisposable
    {
        #region Variables
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// Id of the import this instance last requested; started, status and completed events that
        /// carry another id are ignored.
        /// </summary>
        private string _ImportGUID;
        /// <summary>
        /// Row ID (DatabaseItem.ID) of the row being edited, used by AddCommand to find and replace
        /// that row; null outside edit mode.
        /// </summary>
        private string _EditingID;
        /// <summary>
        /// Database id of the record being edited, copied onto the CafeMeter passed to Update; null
        /// outside edit mode.
        /// </summary>
        private int? _EditID;
        /// <summary>
        /// Resolved again from the container before each use rather than kept from construction.
        /// </summary>
        private IFSMCafeAccountProvider _Database;
        private List<State> _Statez;
        /// <summary>
        /// Every state from the location provider; LoadStateList filters it by the current Country.
        /// </summary>
        private List<State> _FullStateList;
        /// <summary>
        /// After LoadSenders runs, index 0 holds the "Select Sender" placeholder and the fetched
        /// senders follow it.
        /// </summary>
        private ObservableCollection<PriraVik.BusinessObjects.Sender> _Senders;
        private PriraVik.BusinessObjects.Sender _SelectedSender;
        #endregion

        #region Properties
        public ObservableCollection<PriraVik.BusinessObjects.Sender> Senders
        {
            get { return _Senders; }
            set { _Senders = value; OnPropertyChanged("Senders"); }
        }
        public PriraVik.BusinessObjects.Sender SelectedSender
		{
			get { return _SelectedSender; }
			set
			{
				_SelectedSender = value; OnPropertyChanged("SelectedSender");
				// A null sender is stored and announced but leaves the form fields as they were.
				if (_SelectedSender != null)
				{
					AccountNumber = value.AccountNumber;
					Address1 = value.Address1;
					Address2 = value.Address2;
					City = value.City;
					Contact = value.Contact;
					Company = value.Company;
					// SetCountry runs before SetState because setting Country rebuilds the state
					// list that SetState searches.
					SetCountry(value.Country);
					SetState(value.State);
					EmailAddress = value.Email.Address;
					PhoneNumber = value.PhoneNumber.PhoneNumber;
					PhoneNumberExtension = value.PhoneNumber.Extension;
					PostalCode = value.PostalCode;
					Residential = value.Residential;
				}
			}
		}
		#endregion

		#region Contructors
		/// <summary>
		/// Order matters here: countries and the full state list must exist before LoadStateList
		/// and ClearEntry read them, Items and Senders must exist before LoadItems, LoadSenders and
		/// ClearEntry touch them, and PopulateUserGroupList must run before LoadSenders, which
		/// iterates SecuredSourceList.
		/// </summary>
		public FSMMeterViewModel(IFSMMeterView view, IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "FSM Cafe Accounts Database")
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;

            Items = new ObservableCollection<DatabaseItem>();
            _StateEditable = true;
            LoadCountryList();
            // LoadCountryList has already selected a country through SetCountry, and LoadStateList
            // filters by that Country.
            LoadStateList("US");
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            Senders = new ObservableCollection<PriraVik.BusinessObjects.Sender>();

            // SelectedSecuredList is still null here, so this call only sets CanAdd to false and
            // checks that the provider resolves; rows are first fetched when PopulateUserGroupList
            // sets the selection.
            LoadItems();
            // Senders is still empty at this point, so this reset skips the sender step.
            ClearEntry();
            PopulateUserGroupList();
			LoadSenders();
            // If LoadSenders added its placeholder, this second reset selects it before blanking
            // the fields.
            ClearEntry();
            // Each import handler compares the event's id with _ImportGUID, so imports started
            // elsewhere do not change this screen.
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
        }
        #endregion

        #region Command Functions
        /// <summary>
        /// The assignment is posted to the UI dispatcher with BeginInvoke, so the bound property is
        /// set on the UI thread whichever thread published the payload, and the handler returns
        /// without waiting.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                if (p.JobID == _ImportGUID)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action((() => { ImportMessage = p.Message; })), null);
                }
            }
        }
        /// <summary>
        /// Marks the import as running once the import subsystem reports that this screen's import
        /// id started.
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
        /// Clears the import message and flag without comparing the id to _ImportGUID.
        /// </summary>
        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }
        #endregion

		#region Command Properties
		private string _ImportMessage;
        /// <summary>
        /// Progress text for this screen's import, written by EnableImport, UpdateImportMessage and
        /// DisableImport.
        /// </summary>
        public string ImportMessage
        {
            get { return _ImportMessage; }
            set { _ImportMessage = value; OnPropertyChanged("ImportMessage"); }
        }

        private bool _ImportInProgress;
        /// <summary>
        /// Set true by EnableImport and false by ImportComplete, each only for this screen's import
        /// id.
        /// </summary>
        public bool ImportInProgress
        {
            get { return _ImportInProgress; }
            set { _ImportInProgress = value; OnPropertyChanged("ImportInProgress"); }
        }

        private RelayCommand _CancelImportCommand;
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    // Always executable; it publishes both cancel events for _ImportGUID, which is
                    // still null if ImportCommand has not run.
                    _CancelImportCommand = new RelayCommand(
                            param =>
                            {
                                    _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                                    _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                            },
                            param => true
                    );
                }
                return _CancelImportCommand;
            }
        }
        /// <summary>
        /// This method validates the sender list and repopulates it.
        /// </summary>
		private void LoadSenders()
		{
			
			// When the sender provider does not resolve, Senders is left as it was and no load
			// starts.
			PriraVik.Client.Infrastructure.DataProviders.ISenderProvider _senders = _container.Resolve<PriraVik.Client.Infrastructure.DataProviders.ISenderProvider>();

            
            if (_senders != null)
			{
                int? users = null;
                BackgroundWorker b = new BackgroundWorker();
                b.WorkerReportsProgress = true;
                b.WorkerSupportsCancellation = true;
                // The list is rebuilt from scratch and the placeholder is added right away, so
                // ClearEntry can select it before the fetch ends.
                Senders.Clear();
                Senders.Add(new PriraVik.BusinessObjects.Sender() { Name = "Select Sender" });
                users = null;
                List<int> groups = new List<int>();
                // Splits the secured lists into one user id and a list of group ids; with several
                // User entries the last one wins. Example: entries Global, User 7, Group 3, Group
                // 9 give users 7 and groups [3, 9].
                foreach (var g in SecuredSourceList)
                {
                    if (g.SelectedType == DatabaseTypes.User) users = g.ID;
                    else if (g.SelectedType == DatabaseTypes.Group) groups.Add(g.ID);

                }
                List<PriraVik.BusinessObjects.Sender> itemz = new List<PriraVik.BusinessObjects.Sender>();
                // While LoadingDatabase is true, LoadItems waits. A list change made during the
                // sender fetch reloads Items once the fetch ends.
                LoadingDatabase = true;
                // Runs on a thread-pool thread and only assigns the captured itemz; Senders is
                // touched only in the completion handler.
                b.DoWork += (s, args) =>
                {
                    itemz = _senders.Get(users, groups, true);
                };
                // Raised on the UI thread when the worker was started from it. If Get threw,
                // BackgroundWorker passes the exception in args.Error and itemz stays the empty
                // list, so only the placeholder remains and the flag is still cleared.
                b.RunWorkerCompleted += (s, args) =>
                {
                    foreach (PriraVik.BusinessObjects.Sender item in itemz)
                    {
                        Senders.Add(item);
                    }
                    LoadingDatabase = false;
                    if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                };
                b.RunWorkerAsync();
			}

		}
		#endregion

		#region Command Functions
		/// <summary>
		/// Fills Countries sorted by code, then inserts a blank-code "Select Country" entry at
		/// index 0 after the sort so it stays first.
		/// </summary>
		private void LoadCountryList()
        {
            try
            {
                PriraVik.Client.Infrastructure.DataProviders.ILocationProvider s = _container.Resolve<PriraVik.Client.Infrastructure.DataProviders.ILocationProvider>();

                if (s == null) throw new Exception("The country provider is missing and returned null. Validate that the data provider is loaded in the framework.");
                Countries = s.Country_Get();
                Countries = Countries.OrderBy(k => k.Code).ToList();
                Countries.Insert(0, new PriraVik.BusinessObjects.Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
                // Stored before SetCountry because the Country setter calls LoadStateList, which
                // enumerates _FullStateList.
                _FullStateList= s.State_Get();
                SetCountry("US");
            }
            catch (Exception ex)
            {
                // Any failure in the block, not only a missing provider, is rethrown with this
                // text plus the original message, so it surfaces from the constructor.
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + ex.Message.ToString());
            }
            

        }
        #endregion

        #region Command Properties
        private ObservableCollection<DatabaseType> _SecuredSourceList;
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get { return _SecuredSourceList; }
            set { _SecuredSourceList = value; OnPropertyChanged("SecuredSourceList"); }
        }

        private DatabaseType _SelectedSecuredList;
        /// <summary>
        /// Each change reloads the rows for the new list and resets the form, which also leaves
        /// edit mode.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get { return _SelectedSecuredList; }
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadItems();
                ClearEntry();
            }
        }
        /// <summary>
        /// Indexing the first entry needs DatabaseSecurity to return at least one; selecting it
        /// starts the first row load through the SelectedSecuredList setter.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(this._container, u);
            SelectedSecuredList = SecuredSourceList[0];
        }
        #endregion

        #region Command Functions
        /// <summary>
        /// Reloads rows after this screen's import so the imported records appear; other ids are
        /// ignored.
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
        /// This method tries to load the database based on what type of data it is allowed to access
        /// </summary>
        private void LoadItems(string loadingID = "")
        {
            // Only one load runs at a time. A call made while a load is running is remembered and
            // runs once that load ends.
            if (LoadingDatabase) { _ReloadPending = true; return; }
            // Adding stays disabled unless the security lookup below runs, so a missing provider
            // or a null selection leaves CanAdd false.
            CanAdd = false;

            _Database = _container.Resolve<IFSMCafeAccountProvider>();
            // A missing provider is reported through DisplayMessageEvent and no rows are loaded.
            if (_Database == null)
            {
                Message m = new Message();
                m.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
            else
            {

                if (SelectedSecuredList == null)
                {
                }
                else
                {
                    // Permissions for the selected list; besides CanEdit and CanAdd, sItem
                    // supplies the user id, the group ids and the per-row edit check used below.
                    var sItem = DatabaseSecurity.GetItemSecurity(_container, "WebServicesAdmin_31DDBC9E2F76_", SelectedSecuredList, SecuredSourceList.ToList());
                    CanEdit = sItem.CanEdit;
                    CanAdd = sItem.CanAdd;

                    // Rows are cleared at once and refilled only when the worker completes, so the
                    // grid is empty during the fetch.
                    Items.Clear();
                    BackgroundWorker b = new BackgroundWorker();

                    b.WorkerReportsProgress = true;
                    b.WorkerSupportsCancellation = true;
                    List<CafeMeter> itemz = new List<CafeMeter>();
                    LoadingDatabase = true;
                    b.DoWork += (s, args) =>
                    {
                        // Chooses the query from the list type: Global passes no user and no
                        // groups, GlobalUserGroup passes the user and groups from sItem, Group
                        // passes only the selected group id, and User passes sItem.UserID. The
                        // third argument is true for the first two and false for the others. Any
                        // other type leaves itemz empty.
                        switch (SelectedSecuredList.SelectedType)
                        {
                            case DatabaseTypes.Global:
                                itemz = _Database.Get(null, new List<int>(), true);
                                break;
                            case DatabaseTypes.GlobalUserGroup:
                                itemz = _Database.Get(sItem.UserID, sItem.Groups, true);
                                break;
                            case DatabaseTypes.Group:
                                List<int> Groups = new List<int>();
                                Groups.Add(_SelectedSecuredList.ID);
                                itemz = _Database.Get(null, Groups, false);
                                break;
                            case DatabaseTypes.User:
                                itemz = _Database.Get(sItem.UserID, new List<int>(), false);
                                break;
                        }
                    };
                    // Wraps each fetched CafeMeter in a DatabaseItem with its own edit flag from
                    // sItem and an Owner label looked up in SecuredSourceList.
                    b.RunWorkerCompleted += (s, args) =>
                    {
                        foreach (var i in itemz)
                        {
                            var CanE = sItem.GlobalUserGroupEditable(this.SelectedSecuredList.SelectedType, i.UserID, i.GroupID);

                            // UserID is tested before GroupID, so a record with both is labelled
                            // by its user. Example: UserID 7 with a User entry of ID 7 takes that
                            // entry's DisplayName, UserID 12 with no such entry becomes "Illegal
                            // User Access", and a record with neither id keeps "Global".
                            string Owner = "Global";
                            if (i.UserID.HasValue)
                            {
                                if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == i.UserID.Value) > 0)
                                {
                                    // If several entries match, the first one's DisplayName is
                                    // used.
                                    Owner = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == i.UserID.Value).ToList()[0].DisplayName;
                                }
                                else
                                {
                                    Owner = "Illegal User Access";
                                }
                            }
                            else if (i.GroupID.HasValue)
                            {
                                if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == i.GroupID.Value) > 0)
                                {
                                    Owner = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == i.GroupID.Value).ToList()[0].DisplayName;
                                }
                                else
                                {
                                    Owner = "Illegal Group Access";
                                }
                            }

                            DatabaseItem d = new DatabaseItem(i, CanE);
                            d.Owner = Owner;
                            Items.Add(d);
                        }
                        // A request that arrived during this load, such as a list change, runs
                        // now; it clears Items again and fetches afresh.
                        LoadingDatabase = false;
                        if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                    };
                    b.RunWorkerAsync();
                }
            }
        }
        #endregion

        #region Command Properties
        private bool _CanEdit;
        public bool CanEdit
        {
            get { return _CanEdit; }
            set { _CanEdit = value; OnPropertyChanged("CanEdit"); }
        }
        private bool _CanAdd;
        public bool CanAdd
        {
            get { return _CanAdd; }
            set { _CanAdd = value; OnPropertyChanged("CanAdd"); }
        }
        private bool _LoadingDatabase;
        /// <summary>
        /// Records that LoadItems was called while a load ran; the completion handlers in LoadItems
        /// and LoadSenders consume it.
        /// </summary>
        private bool _ReloadPending;
        /// <summary>
        /// Shared by the row and sender loads; whichever worker completes first sets it back to
        /// false.
        /// </summary>
        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set { _LoadingDatabase = value; OnPropertyChanged("LoadingDatabase"); }
        }
        private ObservableCollection<DatabaseItem> _Items;
        public ObservableCollection<DatabaseItem> Items
        {
            get { return _Items; }
            set { _Items = value; OnPropertyChanged("Items"); }
        }
        /// <summary>
        /// Button label: "Add" in add mode, "Update" while EditCommand has a row loaded.
        /// </summary>
        private string _AddCommandButtonName = "Add";
        public string AddCommandButtonName
        {
            get { return _AddCommandButtonName; }
            set { _AddCommandButtonName = value; OnPropertyChanged("AddCommandButtonName"); }
        }
        /// <summary>
        /// True means AddCommand inserts a new record; false, set by EditCommand, means it updates
        /// the loaded one.
        /// </summary>
        private bool _CanEditName = true;
        public bool CanEditName
        {
            get { return _CanEditName; }
            set { _CanEditName = value; OnPropertyChanged("CanEditName"); }

        }
        #endregion

        #region Command Properties
        private RelayCommand _ImportCommand;
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(
                                param =>
                                {
                                    try
                                    {
                                        PriraVik.Client.Infrastructure.Events.ImportEvent e = new ImportEvent();
                                        e.ImportDataType = typeof(PriraVik.BusinessObjects.CafeMeter);
                                        e.ImportableDatabase = "FSM Cafe Accounts";
                                        e.WaitForExitBlockingMessage = false;
                                        // Maps the selected list to an import security level and,
                                        // for a user or group, the owning id.
                                        switch (_SelectedSecuredList.SelectedType)
                                        {
                                            case DatabaseTypes.Global:
                                                e.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                                break;
                                            case DatabaseTypes.GlobalUserGroup:
                                                // For GlobalUserGroup the first User entry in
                                                // SecuredSourceList owns the import; with no User
                                                // entry, or no id, the import is Global.
                                                if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                                {
                                                    e.GroupUserGlobal = ImportSecuirtyLevel.User;
                                                    e.GroupUserId = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                                    if (!e.GroupUserId.HasValue) e.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                                }
                                                else
                                                {
                                                    e.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                                }
                                                break;
                                            case DatabaseTypes.Group:
                                                e.GroupUserGlobal = ImportSecuirtyLevel.Group;
                                                e.GroupUserId = _SelectedSecuredList.ID;
                                                break;
                                            case DatabaseTypes.User:
                                                e.GroupUserGlobal = ImportSecuirtyLevel.User;
                                                e.GroupUserId = _SelectedSecuredList.ID;
                                                break;
                                        }
                                        // The cast throws when the provider does not implement
                                        // IImportableProvider; like any error in this block, it is
                                        // caught below and the command ends without a message.
                                        e.StorageProvider = (IImportableProvider)_container.Resolve<PriraVik.Client.Infrastructure.DataProviders.IFSMCafeAccountProvider>();
                                        // Stored before Publish so that started, status and
                                        // completed events raised during or after publishing
                                        // already match this id.
                                        _ImportGUID = e.ImportGUID;
                                        _eventaggregator.GetEvent<ImportRequested>().Publish(e);
                                    }
                                    catch (Exception ex)
                                    {
                                        string a = ex.Message.ToString();

                                    }
                                }
                        );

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
                    _ExportCommand = new RelayCommand(
                                param =>
                                {
                                    try
                                    {
                                        List<object> l = new List<object>();
                                        // Exports the CafeMeter behind each row currently in
                                        // Items, in display order; since Items is emptied when a
                                        // load starts, exporting during a load sends an empty
                                        // list.
                                        foreach (var i in this._Items)
                                        {
                                            l.Add(i.Item);
                                        }
                                        ExportEvent ev = new ExportEvent();
                                        ev.DataTableToExport = null;
                                        // Only ItemsToExport is filled, with ExportObjectType set
                                        // to ObjectList; the table and single-item fields are
                                        // null.
                                        ev.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                                        ev.ExportType = typeof(CafeMeter);
                                        ev.ItemsToExport = l;
                                        ev.ItemToExport = null;
                                        _eventaggregator.GetEvent<ExportRequested>().Publish(ev);
                                    }
                                    catch (Exception ex)
                                    {
                                        string a = ex.Message.ToString();

                                    }
                                }
                        );

                }
                return _ExportCommand;
            }
        }

        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                            param =>
                            {
                                try
                                {
                                    // A non-empty result from Validate blocks the save and is
                                    // shown as the message. CurrentItem builds a new CafeMeter on
                                    // each read, so each Validate call checks a fresh copy of the
                                    // same fields.
                                    if (CurrentItem.Validate(true).Length > 0)
                                    {
                                        Message m = new Message();
                                        m.MessageContents = CurrentItem.Validate(true);
                                        m.Title = "Invalid Entry";
                                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                        return;
                                    }
                                    _Database = _container.Resolve<IFSMCafeAccountProvider>();
                                    // Add mode inserts a new record; edit mode, entered through
                                    // EditCommand, updates the record whose id is in _EditID.
                                    if (CanEditName)
                                    {
                                        int? UserID = null;
                                        int? GroupID = null;
                                        // Owner ids for the insert: Global stores neither, User
                                        // and GlobalUserGroup store the ID of the first User entry
                                        // in SecuredSourceList if one exists (not necessarily the
                                        // selected entry), and Group stores the selected group id.
                                        switch (_SelectedSecuredList.SelectedType)
                                        {
                                            case DatabaseTypes.Global:
                                                break;
                                            case DatabaseTypes.User:
                                            case DatabaseTypes.GlobalUserGroup:
                                                if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0) UserID = this._SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                                break;
                                            case DatabaseTypes.Group:
                                                GroupID = _SelectedSecuredList.ID;
                                                break;
                                        }

                                        CafeMeter i = CurrentItem;
                                        // Insert returns the new record's database id, kept on the
                                        // item so a later edit or delete of this row can reach the
                                        // record.
                                        i.DatabaseID = _Database.Insert(i, UserID, GroupID);
                                        // The new row is added locally as editable without a
                                        // reload; its Owner is "User" for GlobalUserGroup,
                                        // otherwise the selected list's Name.
                                        DatabaseItem d = new DatabaseItem(i, true);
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
                                    else
                                    {
                                        int index = 0;
                                        string o = "";
                                        CafeMeter i = CurrentItem;
                                        // Puts the stored database id on the freshly built item so
                                        // Update targets the loaded record.
                                        i.DatabaseID = _EditID;
                                        _Database.Update(i);
                                        try
                                        {
                                            // Finds the edited row by _EditingID to replace it in
                                            // place. Example: the row at index 4 is removed and
                                            // the updated row is inserted at 4 with the same
                                            // Owner. If no row, or more than one, matches, Single
                                            // throws, the catch leaves index 0 and an empty Owner,
                                            // and the updated row goes to the top.
                                            index = _Items.IndexOf(_Items.Single(k => k.ID == _EditingID));
                                            DatabaseItem di = _Items[index];
                                            o = di.Owner;
                                            Items.Remove(di);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        DatabaseItem newd = new DatabaseItem(i, true);
                                        newd.Owner = o;
                                        Items.Insert(index, newd);
                                    }
                                    // Returns the form to add mode only after a successful save;
                                    // on an error the entry stays in the form.
                                    ClearEntry();

                                }
                                catch (Exception ex)
                                {
                                    // Provider and database errors from insert or update are shown
                                    // as a "Database Error" message.
                                    Message m = new Message();
                                    m.MessageContents = ex.Message.ToString();
                                    m.Title = "Database Error";
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);

                                }
                            });
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Resets the form to add mode: clears the edit ids, selects the first sender, blanks the
        /// text fields and picks US with the blank state.
        /// </summary>
        private void ClearEntry(bool testServer = true)
        {
            // ContactFocused goes false here and true at the end, so each reset raises a false and
            // then a true notification for it.
            ContactFocused = false;
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = null;
            _EditID = null;
            try
            {
                // Selecting a sender copies its fields into the form, so it runs before the
                // blanking below, which then overwrites them.
                if (Senders.Count > 0) SelectedSender = Senders[0];
                ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                City = "";
                PostalCode = "";
                if (_Countries.Count > 0)
                {
                    // Single needs exactly one US entry; setting Country rebuilds States and
                    // selects its placeholder. An exception anywhere in this try stops the
                    // remaining resets, and ContactFocused is still set afterwards.
                    Country = _Countries.Single(k => k.Code == "US");
                }
                Residential = false;
                AccountNumber = "";
                PhoneNumber = "";
                PhoneNumberExtension = "";
                EmailAddress = "";
                MeterNumber = "";
                if (_States.Count > 0)
                {
                    // Selects the blank-code "Select" entry that LoadStateList inserts whenever
                    // the country has states.
                    State = _States.Single(k => k.Code == "");
                }
            }
            catch (Exception ex)
            {
                string a = ex.Message.ToString();
            }
            ContactFocused = true;
        }
        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                            param =>
                            {
                                try
                                {
                                    // Resets the form and leaves edit mode; the same reset the
                                    // other commands use.
                                    ClearEntry();
                                }
                                catch (Exception ex)
                                {
                                    string a = ex.Message.ToString();

                                }
                            }
                        );

                }
                return _ClearCommand;
            }
        }
        private RelayCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                            param =>
                            {
                                try
                                {
                                    // Only a DatabaseItem parameter deletes anything.
                                    if (param is DatabaseItem)
                                    {
                                        DatabaseItem item = (DatabaseItem)param;
                                        CafeMeter s = (CafeMeter)item.Item;
                                        _Database = _container.Resolve<IFSMCafeAccountProvider>();
                                        // The record is deleted only when it has a database id,
                                        // and the row is removed either way; if Delete throws, the
                                        // row stays because removal comes after it.
                                        if (s.DatabaseID.HasValue) _Database.Delete(s.DatabaseID.Value);
                                        Items.Remove(item);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string a = ex.Message.ToString();
                                }
                                // Outside the try, so the form is reset after every attempt,
                                // including a failed one or a wrong parameter.
                                ClearEntry();
                            }
                        );

                }
                return _DeleteCommand;
            }
        }
        private RelayCommand _EditCommand;
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                            param =>
                            {
                                try
                                {
                                    if (param is DatabaseItem)
                                    {
                                        // ClearEntry and the CurrentItem setter both reset
                                        // _EditingID, _EditID, CanEditName and the button label,
                                        // so the edit state is set only after the item is loaded.
                                        ClearEntry();
                                        CafeMeter s = (CafeMeter)((DatabaseItem)param).Item;
                                        CurrentItem = s;
                                        AddCommandButtonName = "Update";
                                        // _EditingID locates the grid row later, while _EditID is
                                        // the database id passed to Update.
                                        _EditingID = ((DatabaseItem)param).ID;
                                        _EditID = s.DatabaseID;
                                        CanEditName = false;
                                        ContactFocused = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string a = ex.Message.ToString();
                                }
                            }
                        );

                }
                return _EditCommand;
            }
        }
        private RelayCommand _DuplicateCommand;
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    _DuplicateCommand = new RelayCommand(
                            param =>
                            {
                                try
                                {
                                    if (param is DatabaseItem)
                                    {
                                        // Loads the row into the form but stays in add mode with
                                        // ID and MeterNumber blanked, so Add inserts a new record
                                        // instead of updating the source.
                                        IDFocused = false;
                                        ClearEntry();
                                        CurrentItem = (CafeMeter)((DatabaseItem)param).Item;
                                        ID = "";
                                        // IDFocused goes false then true around the reload,
                                        // raising a fresh true notification for the view.
                                        IDFocused = true;
                                        CanEditName = true;
                                        MeterNumber = "";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string a = ex.Message.ToString();
                                }
                            }
                        );

                }
                return _DuplicateCommand;
            }
        }
        #endregion

        #region Command Properties
        /// <summary>
        /// Converts between the form fields and a CafeMeter; the getter builds a new object on
        /// every read and copies account, meter, address and phone fields but not EmailAddress or
        /// Residential.
        /// </summary>
        private CafeMeter CurrentItem
        {
            get
            {
                CafeMeter f = new CafeMeter();
                f.Account = AccountNumber;
                f.Meter = MeterNumber;
                f.Address.Address1 = Address1;
                f.Address.Address2 = Address2;
                f.Address.City = City;
                f.Address.Company = Company;
                f.Address.Contact = Contact;
                // Reads Country.Code and State.Code; SetCountry and SetState put empty objects in
                // place on failure, so these are not null after those calls.
                f.Address.Country  = Country.Code;
                f.Address.PostalCode = PostalCode;
                f.Address.State = State.Code;
                f.PhoneNumber.PhoneNumber = PhoneNumber;
                f.PhoneNumber.Extension = PhoneNumberExtension;
                return f;
            }
            set
            {
                // ClearEntry runs first, then Country before State, because the Country setter
                // rebuilds States and SetState searches that list.
                ClearEntry();
                SetCountry(value.Address.Country);
                SetState(value.Address.State);
                AccountNumber = value.Account;
                MeterNumber = value.Meter;
                Address1 = value.Address.Address1;
                Address2 = value.Address.Address2;
                City = value.Address.City;
                Company = value.Address.Company;
                Contact = value.Address.Contact;
                PhoneNumber = value.PhoneNumber.PhoneNumber;
                PhoneNumberExtension = value.PhoneNumber.Extension;
                PostalCode = value.Address.PostalCode;
            }
        }
        private ObservableCollection<State> _States;
        public ObservableCollection<State> States
        {
            get { return _States; }
            set { _States = value; OnPropertyChanged("States"); }
        }
        /// <summary>
        /// After LoadStateList runs, this is true only when the current country has no listed
        /// states.
        /// </summary>
        private bool _StateEditable;
        public bool StateEditable
        {
            get { return _StateEditable; }
            set { _StateEditable = value; OnPropertyChanged("StateEditable"); }
        }
        private void LoadStateList(string code)
        {
            
            // Fills _States in place, so the view sees item changes through the collection rather
            // than through a States property change.
            if (_States == null) _States = new ObservableCollection<State>();
            _States.Clear();
            // Keeps the states whose CountryCode equals the current Country's code, sorted by
            // code.
            foreach (PriraVik.BusinessObjects.State i in _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.Code))
            {
                _States.Add(i);
            }
            // Example: a country with three listed states gives four entries, with the "Select"
            // placeholder first and selected, and StateEditable false; a country with none leaves
            // the list empty, sets an empty State and makes StateEditable true.
            if (_States.Count > 0)
            {
                State s = new PriraVik.BusinessObjects.State() { Code = "", Name = "Select" };
                 _States.Insert(0, s);
                State = s;
            }
            if (_States.Count == 0) State = new PriraVik.BusinessObjects.State();
            if (_States.Count == 0) StateEditable = true; else StateEditable = false;
        }
        /// <summary>
        /// Sorted by code, with the blank-code "Select Country" entry first, as built by
        /// LoadCountryList.
        /// </summary>
        private List<Country> _Countries;
        public List<Country> Countries
        {
            get { return _Countries; }
            set { _Countries = value; OnPropertyChanged("Countries"); }
        }
		public void SetState(string code)
		{
			try
			{
				// Needs exactly one state matching both the current country and the code; no
				// match, or several, falls back to a new empty State instead of throwing.
				State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
			}
			catch (Exception)
			{
				State = new State();
			}
		}
		public void SetCountry(string code)
		{
			try
			{
				// The same fallback applies to countries; the Country setter then rebuilds the
				// state list for the chosen or empty country.
				Country = _Countries.Single(k => k.Code == code);
			}
			catch (Exception)
			{
				Country = new PriraVik.BusinessObjects.Country();
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Removes the aggregator handlers the constructor added, then empties the collections and
		/// sets their properties to null.
		/// </summary>
		public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            if (Countries != null) Countries.Clear();
            if (Items != null) Items.Clear();
            if (States != null) States.Clear();
            if (Senders != null) Senders.Clear();
            if (_Statez != null) _Statez.Clear();
            if (SecuredSourceList != null) SecuredSourceList.Clear();
            Countries = null;
            Items = null;
            States = null;
            Senders = null;
            _Statez = null;
            SecuredSourceList = null;
        }
        #endregion

        private string _MeterNumber;
        public string MeterNumber
        {
            get { return _MeterNumber; }
            set { _MeterNumber = value; OnPropertyChanged("MeterNumber"); }
        }
        private State _State;
        public State State
        {
            get { return _State; }
            set { _State = value; OnPropertyChanged("State"); }
        }
        private Country _Country;
        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value; OnPropertyChanged("Country");
                // Each non-null change rebuilds States and resets State to the placeholder or an
                // empty State, so Country must be set before State; a null value is stored without
                // rebuilding.
                if (value != null) LoadStateList(value.Code);
            }
        }
        private string _EmailAddress;
        public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; OnPropertyChanged("EmailAddress"); }
        }
        private string _PhoneNumberExtension;
        public string PhoneNumberExtension
        {
            get { return _PhoneNumberExtension; }
            set { _PhoneNumberExtension = value; OnPropertyChanged("PhoneNumberExtension"); }
        }
        
        private string _PhoneNumber;
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; OnPropertyChanged("PhoneNumber"); }
        }
        private string _AccountNumber;
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; OnPropertyChanged("AccountNumber"); }
        }


		private bool _Residential;
		public bool Residential
		{
			get { return _Residential; }
			set { _Residential = value; OnPropertyChanged("Residential"); }
		}

		private string _ID;
		public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }
        private string _Contact;
        public string Contact
        {
            get { return _Contact; }
            set { _Contact = value; OnPropertyChanged("Contact"); }
        }
        private string _Company;
        public string Company
        {
            get { return _Company; }
            set { _Company = value; OnPropertyChanged("Company"); }
        }
        private string _Address1;
        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; OnPropertyChanged("Address1"); }
        }
        private string _Address2;
        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; OnPropertyChanged("Address2"); }
        }
        private string _City;
        public string City
        {
            get { return _City; }
            set { _City = value; OnPropertyChanged("City"); }
        }
        private string _PostalCode;
        public string PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value; OnPropertyChanged("PostalCode"); }
        }



        private bool _IDFocused;
        public bool IDFocused
        {
            get { return _IDFocused; }
            set { _IDFocused = value; OnPropertyChanged("IDFocused"); }
        }
        private bool _ContactFocused;
        public bool ContactFocused
        {
            get { return _ContactFocused; }
            set { _ContactFocused = value; OnPropertyChanged("ContactFocused"); }
        }
    }
}
