/*
 * Backs a WPF editor for broker address records: a list filtered by security scope, an entry form,
 * and import, export, purge and city/state lookup. The constructor resolves services from the
 * Unity container, loads countries and states, subscribes to Prism events and, by setting
 * SelectedSecuredList, starts the first load. LoadItems queries the provider on a BackgroundWorker
 * and fills Items when it finishes, while the form fields are separate properties that CurrentItem
 * folds into or spreads out of a BO.Broker. AddCommand inserts or updates depending on
 * CanEditName, and import and purge events are matched to this instance by a GUID it stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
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
using BO = PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Dispose removes the event-aggregator subscriptions the constructor adds and empties the
    /// bound collections.
    /// </summary>
    public class BrokerViewModel : ViewModelBase, IBrokerViewModel, IDisposable
    {
        #region Private Properties

        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        IUserSecurityPermissions _securityRegistry;
        RelayCommand _ImportCommand;
        RelayCommand _ExportCommand;
        RelayCommand _AddCommand;
        RelayCommand _DeleteCommand;
        RelayCommand _EditCommand;
        RelayCommand _DuplicateCommand;
        RelayCommand _ClearCommand;
        RelayCommand _PurgeCommand;
        /// <summary>
        /// GUID created by PurgeCommand and compared with PurgeDatabasePayload.EventID, so only the
        /// purge this instance requested is run here.
        /// </summary>
        string _PurgeID;
        ObservableCollection<DatabaseItem> _Items;
        bool _CanEdit;
        bool _CanAdd;
        /// <summary>
        /// True means the form is in add mode; EditCommand sets it false so AddCommand updates the
        /// record instead of inserting one.
        /// </summary>
        bool _CanEditName = true;
        ObservableCollection<DatabaseType> _SecuredSourceList;
        DatabaseType _SelectedSecuredList;
        string _AddCommandButtonName = "Add";
        /// <summary>
        /// _EditingID is the DatabaseItem.ID of the row under edit, used to find and replace that
        /// row after an update; _EditID is the broker's DatabaseID handed to the provider.
        /// </summary>
        string _EditingID;
        private Client.Infrastructure.DataProviders.IBrokerProvider _Database;
        /// <summary>
        /// Records whether ICityService resolved in the constructor; when false, LookupCitySate
        /// does nothing beyond the empty-postal-code reset.
        /// </summary>
        bool _CityServiceEnabled;
        ICityService _CityService;
        List<BO.City> _CityNames;
        private ObservableCollection<BO.State> _States;
        bool _StateEditable;
        private RelayCommand _CountryCommand;
        private string _ImportMessage;
        private bool _ImportInProgress;
        private RelayCommand _CancelImportCommand;
        /// <summary>
        /// Distinct country codes found in the full state list, in first-seen order.
        /// </summary>
        private List<string> _UniqueCountries;
        private int? _EditID = null;
        /// <summary>
        /// Every state from the location provider; LoadStateList filters it per country, so it has
        /// to be loaded before Country is first set.
        /// </summary>
        private List<BO.State> _FullStateList;
        private List<BO.Country> _Countries;
        private string _ID;
        private string _PostalCode;
        private string _City;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private bool _Residential;
        private string _AccountNumber;
        private string _PhoneNumber;
        private string _FaxNumber;
        private string _PagerNumber;
        private string _PhoneNumberExtension;
        private BO.Country _Country;
        private string _EmailAddress;
        private EmailLanguage _EmailAddressLanguage;
        private EmailFormat _EmailAddressFormat;
        private string _TaxID;
        private BO.State _State;
        List<BO.State> _Statez;
        bool _CancelCommandVisible = true;
        /// <summary>
        /// Focus flags bound to the view; their setters raise a change on every assignment, even
        /// when the value is the same.
        /// </summary>
        private bool _IDFocused = false;
        private bool _ContactFocused = false;
        #endregion

        #region Constructor

        public BrokerViewModel(IBrokerView view,
         IEventAggregator eventaggregator,
         IUnityContainer container,
         PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
         IUserSecurityPermissions securityRegistry)
            : base(view, container, "Broker Database")
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            // Items has to exist before any load, because LoadItems clears and refills this
            // collection rather than replacing it.
            Items = new ObservableCollection<DatabaseItem>();
            // A failed resolve only disables city lookup instead of stopping construction.
            try
            {
                _CityService = _container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception)
            {
                _CityServiceEnabled = false;
            }
            _StateEditable = true;

            // Load Country List & states
            LoadCountryList();
            // When US is in the country list, LoadCountryList already set it, and the Country
            // setter loaded the US states; this call rebuilds the same list.
            LoadStateList("US");

            // ImportComplete reloads only for the import this instance started; the LoadItems
            // subscription further down reloads after any import completes, and a call arriving
            // while another load runs is dropped by the LoadingDatabase guard.
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            _eventaggregator.GetEvent<Events.PurgeDatabaseEvent>().Subscribe(Purge);
            // SelectedSecuredList is still null here, so this call stops after resolving the
            // provider and clearing CanAdd; the real first load comes from PopulateUserGroupList.
            LoadItems();
            ClearEntry();
            // Setup Security combo box
            PopulateUserGroupList();
            ClearEntry();
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(LoadItems);
        }

        #endregion

        #region Statements

        /// <summary>
        /// Load the country list and the full state list from the location provider
        /// </summary>
        private void LoadCountryList()
        {
            // Any failure, including a null provider, is rethrown as a new exception whose message
            // appends the inner message, so a missing provider makes the constructor fail.
            try
            {
                ILocationProvider provider = _container.Resolve<ILocationProvider>();
                if (provider == null) throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");

                // Load countries
                Countries = provider.Country_Get();
                // Sorted by code, then a placeholder with an empty code is put first; SetCountry
                // and ClearEntry look countries up by exact code, so an empty code selects the
                // placeholder.
                Countries = Countries.OrderBy(k => k.Code).ToList();
                Countries.Insert(0, new BO.Country() { Code = "", Name = "Select Country", ZipCityLookup = false });

                // Get unique list of country codes
                _UniqueCountries = new List<string>();
                // Loaded before SetCountry below, because the Country setter calls LoadStateList,
                // which filters this list.
                _FullStateList = provider.State_Get();

                // Example: states whose country codes are US, US, CA, US give [US, CA].
                foreach (var item in _FullStateList)
                {
                    if (!_UniqueCountries.Contains(item.CountryCode))
                        _UniqueCountries.Add(item.CountryCode);
                }

                SetCountry("US");
            }
            catch (Exception ex)
            {
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework." + "\n\n" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The returned list needs at least one entry; the first becomes the selection, and its
        /// setter runs LoadItems and ClearEntry.
        /// </summary>
        void PopulateUserGroupList(IUser user = null)
        {
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container, user);
            SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// Compares the completed job id with _ImportGUID so other imports do not reload this list
        /// or clear its busy state.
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
        /// The string parameter lets this method be subscribed directly to ImportCompleted.
        /// </summary>
        void LoadItems(string loadID = "")
        {
            // A call made while a load is running is dropped, not queued. A selection change
            // during the load is reloaded when that load finishes.
            if (LoadingDatabase) return;
            // CanAdd stays false until the security check below runs, and remains false if the
            // provider or the selection is missing.
            CanAdd = false;
            _Database = _container.Resolve<IBrokerProvider>();
            if (_Database == null)
            {
                Message m = new Message();
                m.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";

                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }

            // Happens during construction, before PopulateUserGroupList sets a selection.
            if (SelectedSecuredList == null)
            {
                return;
            }

            // Resolves the caller's rights for the chosen scope; the result also carries the
            // UserID and Groups used by the queries and the per-row editable check.
            PriraVik.Desktop.Databases.Models.SelectedSecuredItem item =
                DatabaseSecurity.GetItemSecurity(_container, "BrokersAdmin_4A46D7187080_", SelectedSecuredList, SecuredSourceList.ToList());
            CanEdit = item.CanEdit;
            CanAdd = item.CanAdd;
            // Cleared before the worker starts, so the grid is empty while the query runs.
            Items.Clear();

            BackgroundWorker   worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            // Replaced inside DoWork; if the query throws, it stays empty and the completion
            // handler adds no rows.
            List<BO.Broker> brokers = new List<BO.Broker>();
            // Set synchronously, so a second LoadItems call before the worker finishes returns at
            // the guard.
            LoadingDatabase = true;
            // Remembers which scope this load is for, to detect a selection change while it runs.
            DatabaseType loadedSelection = SelectedSecuredList;
            worker.DoWork += (s, args) =>
            {

                // The third argument is true for Global and GlobalUserGroup and false for Group
                // and User; Group queries by the selected entry's ID, while User and
                // GlobalUserGroup use the UserID from the security item.
                switch (SelectedSecuredList.SelectedType)
                {
                    case DatabaseTypes.Global:
                        brokers = _Database.Get(null, new List<int>(), true);
                        break;
                    case DatabaseTypes.GlobalUserGroup:
                        brokers = _Database.Get(item.UserID, item.Groups, true);
                        break;
                    case DatabaseTypes.Group:
                        List<int> groups = new List<int>();
                        groups.Add(_SelectedSecuredList.ID);
                        brokers = _Database.Get(null, groups, false);
                        break;
                    case DatabaseTypes.User:
                        brokers = _Database.Get(item.UserID, new List<int>(), false);
                        break;
                }
            };

            // When the worker was started from the UI thread, this handler runs back on it, which
            // lets it change the bound Items collection directly.
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (args.Error != null)
                {
                    Message m = new Message();
                    m.MessageContents = args.Error.Message.ToString();
                    m.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
                foreach (BO.Broker bc in brokers)
                {
                    // Editability of each row is decided by the security item from the row's owner
                    // ids and the selected scope.
                    bool editable = item.GlobalUserGroupEditable(SelectedSecuredList.SelectedType,
                        bc.UserID, bc.GroupID);
                    // Owner label: UserID wins over GroupID, the id is looked up among the
                    // security list's User or Group entries, and a row with neither id is Global.
                    // Example: UserID 7 with no User entry of ID 7 shows Illegal User Access.
                    string owner = "Global";
                    if (bc.UserID.HasValue)
                    {
                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == bc.UserID.Value) > 0)
                        {
                            owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == bc.UserID.Value).ToList()[0].DisplayName;
                        }
                        else
                        {
                            owner = "Illegal User Access";
                        }
                    }
                    else if (bc.GroupID.HasValue)
                    {
                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == bc.GroupID.Value) > 0)
                        {
                            owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == bc.GroupID.Value).ToList()[0].DisplayName;
                        }
                        else
                        {
                            owner = "Illegal Group Access";
                        }
                    }

                    DatabaseItem dItem = new DatabaseItem(bc, editable);
                    dItem.Owner = owner;
                    Items.Add(dItem);
                }
                LoadingDatabase = false;
                // Example: the user switches from group A to group B during A's load; B's call
                // returns at the guard, and here the remembered A differs from B, so B is loaded
                // now.
                if (loadedSelection != SelectedSecuredList) LoadItems();
            };
            worker.RunWorkerAsync();
        }
        #endregion

        #region Properties

        public bool CanEdit
        {
            get { return _CanEdit; }
            set { _CanEdit = value; OnPropertyChanged("CanEdit"); }
        }

        public bool CanAdd
        {
            get { return _CanAdd; }
            set { _CanAdd = value; OnPropertyChanged("CanAdd"); }
        }

        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get { return _SecuredSourceList; }
            set { _SecuredSourceList = value; OnPropertyChanged("SecuredSourceList"); }
        }

        /// <summary>
        /// Every assignment, even of the same entry, reloads the list and resets the form.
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

        bool _LoadingDatabase;
        /// <summary>
        /// True while a LoadItems worker runs; LoadItems returns at once while it is set.
        /// </summary>
        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set { _LoadingDatabase = value; OnPropertyChanged("LoadingDatabase"); }
        }

        public ObservableCollection<DatabaseItem> Items
        {
            get { return _Items; }
            set { _Items = value; OnPropertyChanged("Items"); }
        }

        /// <summary>
        /// Caption of the save button: Add in add mode, Update after EditCommand.
        /// </summary>
        public string AddCommandButtonName
        {
            get { return _AddCommandButtonName; }
            set { _AddCommandButtonName = value; OnPropertyChanged("AddCommandButtonName"); }
        }

        public bool CanEditName
        {
            get { return _CanEditName; }
            set { _CanEditName = value; OnPropertyChanged("CanEditName"); }
        }

        /// <summary>
        /// Integration
        /// </summary>
        string _ImportGUID;

        /// <summary>
        /// Builds an ImportEvent for brokers whose target owner follows the selected scope,
        /// remembers its ImportGUID and publishes ImportRequested; the ImportStarted,
        /// ImportStatusUpdateEvent and ImportCompleted handlers match on that GUID.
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
                            ImportEvent e = new ImportEvent();
                            e.ImportDataType = typeof(BO.Broker);
                            e.ImportableDatabase = "Brokers";
                            e.WaitForExitBlockingMessage = false;
                            
                            switch (_SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Global:
                                    e.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                    break;
                                case DatabaseTypes.GlobalUserGroup:
                                    // GlobalUserGroup imports into the first User entry of the
                                    // security list; with no User entry, or a null id, it falls
                                    // back to Global.
                                    if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                    {
                                        e.GroupUserGlobal = ImportSecuirtyLevel.User;
                                        e.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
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

                            // The as cast yields null when the broker provider does not implement
                            // IImportableProvider.
                            e.StorageProvider = _container.Resolve<IBrokerProvider>() as IImportableProvider;

                            // Stored before publishing, so an ImportStarted event raised while
                            // ImportRequested is handled already matches.
                            _ImportGUID = e.ImportGUID;
                            _eventaggregator.GetEvent<ImportRequested>().Publish(e);
                        }
                        catch (Exception ex)
                        {
                            // Failures while building or publishing the request are caught and not
                            // reported to the user.
                            string s = ex.Message.ToString();
                        }
                    });
                }
                return _ImportCommand;
            }
        }

        /// <summary>
        /// Export Databse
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
                            // Exports the brokers of the rows currently loaded, so the export
                            // covers only the selected scope.
                            List<object> items = new List<object>();
                            foreach (DatabaseItem i in _Items)
                            {
                                items.Add(i.Item);
                            }

                            
                                ExportEvent ev = new ExportEvent()
                                {
                                    DataTableToExport = null, // No table to export
                                    ExportObjectType = ExportEvent.ExportTypes.ObjectList,
                                    ExportType = typeof(BO.Broker), // Type is broker
                                    ItemsToExport = items, // List of brokers to export
                                    ItemToExport = null, // Single item (no item)
                                };

                                _eventaggregator.GetEvent<ExportRequested>().Publish(ev);
                            
                        }
                        catch (Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                    });
                }
                return _ExportCommand;
            }
        }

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
                            // Validate returns error text; an empty string means the form is
                            // valid, otherwise the text is shown as the message.
                            if (CurrentItem.Validate().Length > 0)
                            {
                                Message m = new Message();
                                m.MessageContents = CurrentItem.Validate();
                                m.Title = "Invalid Entry";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }

                            // Resolved again for each save rather than relying on the instance
                            // from the last load.
                            _Database = _container.Resolve<IBrokerProvider>();
                            // Add
                            if (CanEditName)
                            {

                                // Add mode. Owner of the new record: none for Global, the first
                                // User entry's ID for User and GlobalUserGroup, the selected
                                // entry's ID for Group.
                                int? userID = null;
                                int? groupID = null;
                                switch (_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global:
                                        break;
                                    case DatabaseTypes.User:
                                    case DatabaseTypes.GlobalUserGroup:
                                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0) userID = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                        break;
                                    case DatabaseTypes.Group:
                                        groupID = _SelectedSecuredList.ID;
                                        break;
                                }

                                BO.Broker newBroker = CurrentItem;
                                // Insert returns the new DatabaseID, stored on the broker so later
                                // edits and deletes can address it.
                                newBroker.DatabaseID = _Database.Insert(newBroker, userID, groupID);
                                DatabaseItem nItem = new DatabaseItem(newBroker, true);
                                // The new row is marked editable; its owner label is User for
                                // GlobalUserGroup and otherwise the selected entry's Name.
                                if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                                {
                                    nItem.Owner = "User";
                                }
                                else
                                {
                                    nItem.Owner = _SelectedSecuredList.Name;
                                }

                                Items.Add(nItem);
                               
                            }

                            // Edit
                            else
                            {
                                // Edit mode: the form is saved over the record whose DatabaseID
                                // EditCommand stored in _EditID.
                                int index = 0;
                                DatabaseItem nItem;
                                BO.Broker newBroker = CurrentItem;
                                newBroker.DatabaseID = _EditID;
                                string owner = "";
                                _Database.Update(newBroker);
                                // Finds the grid row by _EditingID and removes it, keeping its
                                // index and owner. If no row or more than one matches, Single
                                // throws, the error is ignored, and the updated row goes in at
                                // index 0 with an empty owner.
                                try
                                {
                                    index = _Items.IndexOf(_Items.Single(k => k.ID == _EditingID));
                                    nItem = Items[index];
                                    owner = nItem.Owner;
                                    Items.Remove(nItem);
                                }
                                catch (Exception)
                                {
                                }
                                // Inserting at the old index keeps the row's position in the grid.
                                nItem = new DatabaseItem(newBroker, true);
                                nItem.Owner = owner;
                                Items.Insert(index, nItem);
                            }

                           

                            // Back to add mode with an empty form after either path.
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            // Errors from the provider, such as from Insert or Update, are shown
                            // as a Database Error message and leave the form as it was.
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
        /// Resets the form to add mode: clears both edit ids, restores the Add caption, blanks
        /// every field, sets the country from the locale and selects the placeholder state, then
        /// focuses the ID field.
        /// </summary>
        void ClearEntry()
        {
            ContactFocused = false;
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = null;
            _EditID = null;
            // Clear Edit Boxes
            try
            {
                ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                City = "";
                // Written to the field so the PostalCode setter's city lookup does not run; the
                // change is still announced.
                _PostalCode = "";
                OnPropertyChanged("PostalCode");
                City = "";
                CityNames = new List<BO.City>();
                // Sets Country from ILocaleService, which reloads States for that country; the
                // State reset below depends on this having run first.
                SetCountryCode();
                Residential = false;
                AccountNumber = "";
                PhoneNumber = "";
                FaxNumber = "";
                PhoneNumberExtension = "";
                PagerNumber = "";
                EmailAddress = "";
                EmailAddressLanguage = EmailLanguage.en;
                EmailAddressFormat = EmailFormat.Text;
                TaxID = "";
                // Single expects exactly one empty-code state, the placeholder LoadStateList
                // inserts. Without states, a blank State is used, matching LoadStateList's
                // free-entry mode.
                if (_States.Count > 0) 
                    State = _States.Single(k => k.Code == "");
                
                else State = new BO.State();
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining resets and is ignored; the ID field still gets
                // focus.
                string d = ex.Message.ToString();
            }
            IDFocused = true;
        }

        /// <summary>
        /// Clear all entries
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
                            // Errors from the reset are caught and ignored.
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                    });
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Delete the item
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
                            // Takes the grid row as the command parameter; any other parameter
                            // only clears the form.
                            if (param is DatabaseItem)
                            {
                                DatabaseItem item = (DatabaseItem)param;
                                BO.Broker di = (BO.Broker)item.Item;

                                // Raise Confirmation Box for delete item
                                _Database = _container.Resolve<IBrokerProvider>();

                                DialogBox db = new DialogBox();
                                db.Title = "Delete Broker?";
                                db.Message = "Are you sure you wish to delete the address `" + di.Name + "`?";
                                db.Buttons.Yes = true;
                                db.Buttons.No = true;

                                // Starts as Cancel, so a failing dialog call leaves the record in
                                // place.
                                DialogBoxStatus status = DialogBoxStatus.Cancel;
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;

                                // DialogBoxService.Show is called on the worker thread; the answer
                                // is read in the completion handler.
                                worker.DoWork += (s, args) =>
                                {
                                    DialogBoxService dialogService = _container.Resolve<DialogBoxService>();
                                    status = dialogService.Show(db);
                                };

                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        // Attempt to remove the item - if an exception is thrown do not remove the item.
                                        try
                                        {
                                            // Records without a DatabaseID are only removed from
                                            // the grid. If Delete throws, Remove is skipped and
                                            // the row stays.
                                            if (di.DatabaseID.HasValue) _Database.Delete(di.DatabaseID.Value);
                                            Items.Remove(item);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                };

                                worker.RunWorkerAsync();
                            }
                        }
                        catch (Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                        // Runs right after the worker starts, before the user answers, so the form
                        // is cleared whether or not the delete goes ahead.
                        ClearEntry();
                    });
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Edit Single Item
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Loads the chosen row into the form and switches to update mode: the Update
                    // caption, CanEditName false so AddCommand does not insert, and the two ids
                    // AddCommand needs to update the record and replace the row.
                    _EditCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                // CurrentItem's setter also calls ClearEntry, so the form is reset
                                // before the row's values are copied in.
                                ClearEntry();
                                BO.Broker item = (BO.Broker)((DatabaseItem)param).Item;
                                CurrentItem = item;
                                AddCommandButtonName = "Update";
                                _EditingID = ((DatabaseItem)param).ID;
                                _EditID = item.DatabaseID;
                                CanEditName = false;
                                // Focus goes to Contact because the ID field is locked while
                                // editing.
                                ContactFocused = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            string a = ex.Message.ToString();
                        }
                    });
                }
                return _EditCommand;
            }
        }

        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    // Shows the country lookup on a worker thread and applies the chosen code with
                    // SetCountry, which also reloads the states.
                    _CountryCommand = new RelayCommand(param =>
                    {
                        DialogBoxStatus status = DialogBoxStatus.Cancel;
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;
                        CountryLookupInformation lookup = new CountryLookupInformation();
                        // Preset to canceled, so if resolving or calling the service throws in
                        // DoWork, the country is left unchanged; a null result is also ignored.
                        lookup.Canceled = true;
                        worker.DoWork += (s, args) =>
                        {
                            ICountryLookupService dialogCountryService = _container.Resolve<ICountryLookupService>();
                            lookup = dialogCountryService.FindCountry();
                        };

                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            if ((lookup != null) && !lookup.Canceled)
                            {
                                SetCountry(lookup.CountryCode);
                            }
                        };

                        worker.RunWorkerAsync();
                    }, param => true);
                }
                return _CountryCommand;
            }
        }

        /// <summary>
        /// Looks up cities for the current country and postal code and fills CityNames, State and
        /// City once the lookup returns. A non-blank originalCity is put back as City afterwards,
        /// so a saved or typed name is not replaced by the first match.
        /// </summary>
        public void LookupCitySate(string originalCity="")
        {
            try
            {
                string country = "";
                string postalCode = PostalCode;
                if (postalCode == null) postalCode = "";
                if (_Country != null)
                    if (_Country.Code != null)
                        country = _Country.Code;
                // For US, BR, MX and CA an empty postal code clears the city choices and City
                // without a lookup; other countries are looked up even with an empty postal code.
                switch (country.ToUpper())
                {
                    case "US":
                    case "BR":
                    case "MX":
                    case "CA":
                        if (postalCode == null || postalCode.Length < 1)
                        {
                            CityNames = new List<BO.City>();
                            City = "";
                            return;
                        }
                        break;
                    default:
                        break;
                }
                if (_CityServiceEnabled)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    // Criteria are built from values read now, so edits made while the worker runs
                    // do not change this lookup.
                    CitySearchCriteria c = new CitySearchCriteria();

                    c.CountryCode = country;
                    c.PostalCode = postalCode;
                    List<BO.City> cityList = new List<BO.City>();
                    BO.City defItem = null;
                    worker.DoWork += (s, args) =>
                    {
                        try
                        {
                            // Find City Names
                            cityList = _CityService.Get(c);
                            // With several matches a [Select City] entry is put first, copying the
                            // first match's state so the state can still be set. Example: three
                            // cities give a list of four, and City becomes [Select City] unless
                            // originalCity is given.
                            if (cityList.Count > 1)
                            {
                                defItem = new BO.City() { CountryCode = country, StateCode = cityList[0].StateCode, StateID = cityList[0].StateID, StateName = cityList[0].StateName, CityName = "[Select City]" };
                                cityList.Insert(0, defItem);
                            }
                        }
                        catch (Exception ex)
                        {
                            // When the service call throws, cityList stays the empty list created
                            // above, so the completion handler clears the choices.
                            Message m = new Message();
                            m.Title = "City/State Lookup Error";
                            m.MessageContents = ex.Message.ToString();
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    };

                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        // With a single match, City becomes that city directly.
                        CityNames = cityList;
                        if (CityNames.Count > 0)
                        {
                            // The state is changed only when the first entry has a non-empty state
                            // code.
                            if (CityNames[0].StateCode != "")
                            {
                                SetState(CityNames[0].StateCode);
                            }
                            City = CityNames[0].CityName;
                        }
                        if ((originalCity != null) && (originalCity.Trim() != "")) City = originalCity;
                        OnPropertyChanged("CityNames");
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            { }
        }

        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            // Ignores status for other jobs; the message is set through the application
            // dispatcher, so its change notification is raised on the UI thread whatever thread
            // published the update.
            if ((p != null) && (p.JobID == _ImportGUID))
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ImportMessage = p.Message;
                }), null);
            }
        }

        private void EnableImport(string id)
        {
            // Shows the busy state only for the import whose GUID this instance published.
            if (_ImportGUID == id)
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

        public string ImportMessage
        {
            get { return _ImportMessage; }
            set { _ImportMessage = value; OnPropertyChanged("ImportMessage"); }
        }

        public bool ImportInProgress
        {
            get { return _ImportInProgress; }
            set { _ImportInProgress = value; OnPropertyChanged("ImportInProgress"); }
        }

        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    // Publishes cancellation for the current _ImportGUID on two events; this
                    // command does not reset ImportInProgress itself.
                    _CancelImportCommand = new RelayCommand(param =>
                    {
                        _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                    }, param => true);
                }
                return _CancelImportCommand;
            }
        }

        #endregion

        #region DataGridProperties
        public List<BO.Country> Countries
        {
            get { return _Countries; }
            set { _Countries = value; OnPropertyChanged("Countries"); }
        }

        /// <summary>
        /// Rebuilds States for one country from _FullStateList. With no matching states the list
        /// stays empty and a blank State is typed freely; otherwise the states, sorted by code,
        /// follow a selected Select placeholder with an empty code, and the state is picked from
        /// the list only.
        /// </summary>
        void LoadStateList(string code)
        {
            string cc = code.Trim().ToUpper();
            // Cleared and refilled rather than replaced, so a bound combo box keeps the same
            // collection.
            if (States == null) States = new ObservableCollection<BO.State>();
            States.Clear();


            int c = _FullStateList.Count(k => k.CountryCode == code);


            // A country with no known states leaves the list empty and lets the user type the
            // state freely, starting from a blank State.
            if (c < 1)
            {
                State = new BO.State();
                StateEditable = true;
            }
            else
            {


                List<BO.State> stateList = new List<BO.State>();
                stateList = _FullStateList.Where(k => k.CountryCode == code).OrderBy(k => k.Code).ToList();

                foreach (BO.State s in stateList)
                {
                    _States.Add(s);
                }

                // Example: five states for the country give six entries, the first being the
                // Select placeholder.
                if (_States.Count > 0)
                {
                    BO.State si = new BO.State() { Code = "", Name = "Select" };
                    _States.Insert(0, si);
                    State = si;
                }
                if (_States.Count == 0)
                {
                    State = new BO.State();
                    StateEditable = true;
                }
                else StateEditable = false;
                OnPropertyChanged("States");
            }
        }

        public ObservableCollection<BO.State> States
        {
            get { return _States; }
            set { _States = value; OnPropertyChanged("States"); }
        }

        public bool StateEditable
        {
            get { return _StateEditable; }
            set { _StateEditable = value; OnPropertyChanged("StateEditable"); }
        }

        /// <summary>
        /// Selects the state with this code in the current country after upper-casing and trimming
        /// it; no match leaves State as it was. If anything throws, for example on a null code or a
        /// null Country, State becomes a new entry carrying the code.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                code = code.ToUpper().Trim();
                // If the selected code exists...
                if (_States.Count(k => (k.CountryCode == _Country.Code) && (k.Code == code)) > 0)
                {
                    var item = _States.FirstOrDefault(k => k.CountryCode == _Country.Code && k.Code == code);
                    State = item;
                }
            }
            catch (Exception ex)
            {
                var item = new BO.State();
                item.Code = code;
                State = item;
            }
        }

        /// <summary>
        /// Selects the country with exactly this code; no match or more than one makes Single throw
        /// and a new empty BO.Country is set instead. Either way the Country setter reloads States.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception ex)
            {
                Country = new BO.Country();
            }
        }

        /// <summary>
        /// Release event subscriptions and clear collections
        /// </summary>
        public void Dispose()
        {
            // Each Unsubscribe pairs with a Subscribe in the constructor using the same handler.
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<Events.PurgeDatabaseEvent>().Unsubscribe(Purge);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(LoadItems);
            // Collections are emptied before being dropped; the setters announce the null values
            // to any bound view.
            if (CityNames != null) CityNames.Clear();
            if (Countries != null) Countries.Clear();
            if (Items != null) Items.Clear();
            if (SecuredSourceList != null) SecuredSourceList.Clear();
            if (States != null) States.Clear();
            if (_Statez != null) _Statez.Clear();
            CityNames = null;
            Countries = null;
            Items = null;
            SecuredSourceList = null;
            States = null;
            _Statez = null;
        }
        /// <summary>
        /// Purge Database
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand(param =>
                    {
                        // A fresh GUID per request ties the popup's later PurgeDatabaseEvent to
                        // this instance; the popup is given the current scope's ID and type.
                        _PurgeID = Guid.NewGuid().ToString();
                        PurgeDatabasePopupViewModel vm = _container.Resolve<PurgeDatabasePopupViewModel>();
                        vm.PurgeID = _PurgeID;
                        vm.DatabaseName = "Brokers";
                        vm.SetDatabase(_SelectedSecuredList.ID, _SelectedSecuredList.SelectedType);
                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    }, param => true);
                }
                return _PurgeCommand;
            }
        }
        public bool CancelCommandVisible
        {
            get { return _CancelCommandVisible; }
            set { _CancelCommandVisible = value; OnPropertyChanged("CancelCommandVisible"); }
        }
        /// <summary>
        /// Runs the purge the popup confirmed, only when its EventID equals this instance's latest
        /// _PurgeID.
        /// </summary>
        private void Purge(Events.PurgeDatabasePayload p)
        {
            if (p != null)
            {
                if (p.EventID == _PurgeID)
                {
                    IImportableProvider database = _container.Resolve<IBrokerProvider>() as IImportableProvider;

                    int? UserId;
                    int? GroupId;
                    bool Global = false;
                    UserId = null;
                    GroupId = null;

                    // Group and User purge only that owner's records; every other scope, including
                    // GlobalUserGroup, is purged as Global with no owner.
                    switch (p.DeleteType.SelectedType)
                    {
                        case DatabaseTypes.Group:
                            GroupId = p.DeleteType.ID;
                            break;

                        case DatabaseTypes.User:
                            UserId = p.DeleteType.ID;
                            break;

                        default:
                            Global = true;
                            UserId = null;
                            GroupId = null;
                            break;
                    }

                    // Reuses the import busy display and hides the cancel button, since this
                    // worker does not support cancellation.
                    ImportInProgress = true;
                    ImportMessage = "Purging Database";
                    CancelCommandVisible = false;

                    try
                    {
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;
                        worker.DoWork += (s, args) =>
                        {
                            // Exactly one of the two calls runs: the default branch sets Global
                            // with both ids null, and the other branches set one id and leave
                            // Global false.
                            if (Global) database.PurgeSource(null, null, AddressType.Broker);
                            if (UserId != null || GroupId != null) database.PurgeSource(UserId, GroupId, AddressType.Broker);
                        };
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            // Restores the busy display, reports any error, and reloads so the
                            // grid shows what remains.
                            ImportInProgress = false;
                            ImportMessage = "";
                            CancelCommandVisible = true;
                            if (args.Error != null)
                            {
                                Message m = new Message();
                                m.MessageContents = args.Error.Message.ToString();
                                m.Title = "Database Error";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            LoadItems();
                        };
                        worker.RunWorkerAsync();
                    }
                    catch (Exception)
                    {
                        // Reached only if creating or starting the worker throws; errors inside
                        // DoWork arrive in RunWorkerCompleted instead.
                        ImportInProgress = false;
                        ImportMessage = "Purging Database";
                        CancelCommandVisible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Replaced, not modified, by LookupCitySate and ClearEntry; after a lookup its first entry
        /// drives City and State.
        /// </summary>
        public List<BO.City> CityNames
        {
            get { return _CityNames; }
            set { _CityNames = value; OnPropertyChanged("CityNames"); }
        }
        #endregion

        #region Local Stuff
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    // Copies a row into the form as a new entry: ID is blanked and the form stays
                    // in add mode, so AddCommand inserts a separate record.
                    _DuplicateCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                // IDFocused goes false and later true, so the bound value changes
                                // and the ID field gets focus.
                                IDFocused = false;
                                ClearEntry();
                                CurrentItem = (BO.Broker)((DatabaseItem)param).Item;
                                ID = "";
                                IDFocused = true;
                                CanEditName = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            string a = ex.Message.ToString();
                        }
                    });
                }
                return _DuplicateCommand;
            }
        }

        /// <summary>
        /// Builds a new BO.Broker from the form fields on each read; DatabaseID is left for the
        /// caller to set. Country must not be null, and State is stored as its upper-cased code or
        /// an empty string.
        /// </summary>
        BO.Broker CurrentItem
        {
            get
            {
                BO.Broker nItem = new BO.Broker();
                nItem.AccountNumber = AccountNumber;
                nItem.Address1 = Address1;
                nItem.Address2 = Address2;
                nItem.City = City;
                nItem.Company = Company;
                nItem.Contact = Contact;
                nItem.Country = Country.Code;
                nItem.Email.Address = EmailAddress;
                nItem.Email.Format = EmailAddressFormat;
                nItem.Email.Language = EmailAddressLanguage;
                nItem.Fax.PhoneNumber = FaxNumber;
                nItem.Name = ID;
                nItem.Pager.PhoneNumber = PagerNumber;
                nItem.PhoneNumber.PhoneNumber = PhoneNumber;
                nItem.PhoneNumber.Extension = PhoneNumberExtension;
                nItem.PostalCode = PostalCode;
                if (State == null)
                    nItem.State = "";
                else
                {
                    nItem.State = State.Code;
                    if (nItem.State == null) nItem.State = "";
                    else nItem.State = nItem.State.ToUpper();
                }
                nItem.TaxID = TaxID;
                return nItem;
            }

            // Spreads a broker into the form. ClearEntry runs first, then SetCountry so States
            // holds that country's states before SetState matches against them; PostalCode goes
            // straight to the field to skip the setter's lookup, and LookupCitySate gets the saved
            // city so its later result restores it.
            set
            {
                ClearEntry();
                SetCountry(value.Country);
                AccountNumber = value.AccountNumber;
                Address1 = value.Address1;
                Address2 = value.Address2;
                City = value.City;
                Company = value.Company;
                Contact = value.Contact;
                EmailAddress = value.Email.Address;
                EmailAddressFormat = value.Email.Format;
                EmailAddressLanguage = value.Email.Language;
                FaxNumber = value.Fax.PhoneNumber;
                ID = value.Name;
                PagerNumber = value.Pager.PhoneNumber;
                PhoneNumber = value.PhoneNumber.PhoneNumber;
                PhoneNumberExtension = value.PhoneNumber.Extension;
                TaxID = value.TaxID;
                SetState(value.State);
                _PostalCode = value.PostalCode;
                OnPropertyChanged("PostalCode");
                LookupCitySate(value.City);
                // Set now as well, since the lookup result arrives later.
                City = value.City;
            }

        }
        #endregion

        #region ObservablePropertyPlates

        public string PagerNumber
        {
            get { return _PagerNumber; }
            set { _PagerNumber = value; OnPropertyChanged("PagerNumber"); }
        }

        public BO.State State
        {
            get { return _State; }
            set { _State = value; OnPropertyChanged("State"); }
        }

        public BO.Country Country
        {
            get { return _Country; }
            // Every non-null assignment reloads States and resets State, so State has to be set
            // after Country.
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                if (value != null) LoadStateList(value.Code);
            }
        }

        public string TaxID
        {
            get { return _TaxID; }
            set { _TaxID = value; OnPropertyChanged("TaxID"); }
        }

        public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value; OnPropertyChanged("EmailAddress"); }
        }

        public EmailLanguage EmailAddressLanguage
        {
            get { return _EmailAddressLanguage; }
            set { _EmailAddressLanguage = value; OnPropertyChanged("EmailAddressLanguage"); }
        }

        public EmailFormat EmailAddressFormat
        {
            get { return _EmailAddressFormat; }
            set { _EmailAddressFormat = value; OnPropertyChanged("EmailAddressFormat"); }
        }

        public string PhoneNumberExtension
        {
            get { return _PhoneNumberExtension; }
            set { _PhoneNumberExtension = value; OnPropertyChanged("PhoneNumberExtension"); }
        }

        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; OnPropertyChanged("PhoneNumber"); }
        }

        public string FaxNumber
        {
            get { return _FaxNumber; }
            set { _FaxNumber = value; OnPropertyChanged("FaxNumber"); }
        }

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; OnPropertyChanged("AccountNumber"); }
        }

        public bool Residential
        {
            get { return _Residential; }
            set { _Residential = value; OnPropertyChanged("Residential"); }
        }

        public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        public string Contact
        {
            get { return _Contact; }
            set { _Contact = value; OnPropertyChanged("Contact"); }
        }

        public string Company
        {
            get { return _Company; }
            set { _Company = value; OnPropertyChanged("Company"); }
        }

        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; OnPropertyChanged("Address1"); }
        }

        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; OnPropertyChanged("Address2"); }
        }

        public string City
        {
            get { return _City; }
            set { _City = value; OnPropertyChanged("City"); }
        }

        public string PostalCode
        {
            get { return _PostalCode; }
            // Each assignment starts a city lookup and passes the current City, so a city already
            // filled in survives it while CityNames and possibly State come from the lookup.
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
                string city;
                city = City;
                if (city == null) city = "";
                LookupCitySate(city);
            }
        }

        /// <summary>
        /// Takes the country code from ILocaleService; a code not in the list leaves a blank
        /// Country through SetCountry's fallback.
        /// </summary>
        private void SetCountryCode()
        {
            ILocaleService service = _container.Resolve<ILocaleService>();
            SetCountry(service.CountryCode);
        }
        #endregion

        public bool IDFocused
        {
            get { return _IDFocused; }
            set { _IDFocused = value; OnPropertyChanged("IDFocused"); }
        }

        public bool ContactFocused
        {
            get { return _ContactFocused; }
            set { _ContactFocused = value; OnPropertyChanged("ContactFocused"); }
        }
    }
}
