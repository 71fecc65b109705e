/*
 * Lets the user pick address book entries into a named group and then either save the group to the
 * database or pass the picked list back to a caller as an ad hoc group. Rows are first copied from
 * a shared in-memory address book, and later replaced by searches that run on a background task.
 * The picked rows live in GroupAddresses, kept unique by DatabaseID through Add and Remove.
 * Callers are expected to call SetGroup before the popup is maximized, because maximizing reloads
 * the group's members. Minimizing without a successful save publishes an EditGroupCompletedEvent
 * marked as cancelled, and the _Saved flag decides which case applies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects.Enums;
using Logger = PriraVik.Client.Infrastructure.Adapters.Logging.ILogger;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Authentication;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Client.Infrastructure.DataProviders;
using DBCore = PriraVik.Languages.Resources.DBCore;
using Resources = PriraVik.Languages.Resources.Resources;
using SearchQualifier = PriraVik.BusinessObjects.SearchQualifier;
using AddressSearchType = PriraVik.Desktop.Databases.Models.AddressSearchType;
namespace PriraVik.Desktop.Databases.ViewModels
{
    ///<summary>
    ///ViewModel for the SelectGroupAddresses
    ///</summary>  
    public class SelectGroupAddressesPopupViewModel : PopupViewModelBase, ISelectGroupAddressesPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Logger _Logger;
        private IDispatcher _Dispatcher;
        private IApplicationCommands _Commands;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Requesting GUIDs are only stored and exposed through properties; nothing in this class
        /// reads them back.
        /// </summary>
        private string _RequestingScreenGUID;
        private string _RequestingModuleGUID;
        private string _NotificationGUID;
        private List<EnumListItem> _SearchTypes;
        private List<EnumListItem> _SearchQualifiers;
        /// <summary>
        /// Localized display labels for the search fields; they are assigned at construction from
        /// the resource classes.
        /// </summary>
        private string _NoFilter = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.SearchQualifier_NoFilter;
        private string _ID = Resources.ID_Description;
        private string _Company = Resources.Company;
        private string _Contact = Resources.Contact;
        private string _Address1 = Resources.Address1;
        private string _Address2 = Resources.Address2;
        private string _City = Resources.City;
        private string _State = Resources.State;
        private string _PostalCode = Resources.AddressSearchType_PostalCode;
        private string _Country = Resources.AddressSearchType_Country;
        private string _Phone = Resources.AddressSearchType_Phone;
        private string _AccountNumber = Resources.AccountNumber;

        /// <summary>
        /// Localized display labels for the search qualifiers.
        /// </summary>
        private string _Like = Resources.SearchQualifier_Like;
        private string _EndsWith = Resources.SearchQualifier_EndsWith;
        private string _StartsWith = Resources.SearchQualifier_StartsWith;
        private string _Equals = Resources.SearchQualifier_Equal;
        private string _NotEqual = Resources.SearchQualifier_NotEqual;

        private SearchQualifier _SearchQualifier;
        private AddressSearchType _SearchType;
        private string _SearchValue;
        private List<AddressBookItem> _Addresses;
        /// <summary>
        /// A second, observable address collection, separate from the Addresses list that searches
        /// fill.
        /// </summary>
        private ObservableCollection<AddressBookItem> _Addressses;
        private string _ViewGuid;
        /// <summary>
        /// Set only after a successful save, so that the following minimize is not reported as a
        /// cancel; Cancel resets it to false.
        /// </summary>
        private bool _Saved = false;
        private bool _Clone;
        /// <summary>
        /// When true, Save publishes the picked addresses to the caller instead of writing a group
        /// to the database.
        /// </summary>
        private bool _AdHocGroup;
        private string _GroupName;
        private string _GroupDescription;
        /// <summary>
        /// Null for a new group; when it holds a value and Clone is false, Save updates that group
        /// instead of inserting a new one.
        /// </summary>
        private int? _GroupID;
        private bool _BoolSearchField;
        private bool _TextSearchField;
        private ObservableCollection<AddressBookItem> _GroupAddresses;
        /// <summary>
        /// Marker written into LocationNumber on every item built from the shared address book, so
        /// those rows can be told apart from rows a search returned.
        /// </summary>
        private string _InitialLoadNotPopulated = "InitalLoadNotPopulated";
        private List<PELVAVIOAddressTypes> _AddressTypes;

        public bool Clone { get { return _Clone; } set { _Clone = value; OnPropertyChanged("Clone"); } }
        public string ViewGuid { get { return _ViewGuid; } set { _ViewGuid = value; OnPropertyChanged("ViewGuid"); } }

        #region CONSTRUCTOR

        /// <summary>
        /// The base popup starts Minimized. The dispatcher and command services come from the
        /// container rather than from parameters.
        /// </summary>
        public SelectGroupAddressesPopupViewModel(ISelectGroupAddressesPopupView view, IEventAggregator eventaggregator, IUnityContainer container, Logger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Create Group", "Databases", "SelectOrCreateGroup", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Dispatcher = container.Resolve<IDispatcher>();
            _Commands = container.Resolve<IApplicationCommands>();
            Addresses = new List<AddressBookItem>();
            Addressses = new ObservableCollection<AddressBookItem>();
            _NotificationGUID = Guid.NewGuid().ToString();
            // Uses the localized address groups caption instead of the title string passed to the
            // base constructor.
            this.Caption = DBCore.Menu_AddressGroups;

            List<string> Qualifiers = new List<string>() { _Equals, _Like, _NotEqual, _StartsWith, _EndsWith };
            List<string> SearchFieldNames = new List<string>() { _NoFilter, _ID, _Contact, _Company, _Address1, _Address2, _City, _State, _PostalCode, _Country, _Phone, _AccountNumber };
            // Both drop-down lists come straight from EnumHelper, one entry per enum value, with
            // no filtering.
            SearchTypes = GetAllowedEnumList(typeof(AddressSearchType));
            SearchQualifiers = GetAllowedEnumList(typeof(Models.SearchQualifier));
            // Defaults to a Like qualifier with no search field, so a search run right away has no
            // criteria and returns the unfiltered book.
            SearchQualifier = BusinessObjects.SearchQualifier.Like;
            SearchType = AddressSearchType.None;

            SearchValue = "";

            AddressTypes = new List<PELVAVIOAddressTypes>();

            // Five address types are listed, in this fixed order.
            AddressTypes.Add(PELVAVIOAddressTypes.Recipient);
            AddressTypes.Add(PELVAVIOAddressTypes.Shipper);
            AddressTypes.Add(PELVAVIOAddressTypes.Origin);
            AddressTypes.Add(PELVAVIOAddressTypes.Destination);
            AddressTypes.Add(PELVAVIOAddressTypes.ThirdParty);

            GroupAddresses = new ObservableCollection<AddressBookItem>();
            GroupName = "";
            GroupDescription = "";
            AdHocGroup = false;
            GroupID = null;
            Clone = false;

            // The shared book is copied before the PropertyChanged handler is attached, so the
            // property changes made during construction never reach the window-state logic.
            LoadInitalDatabase();
            PropertyChanged += SelectGroupAddressesPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Reacts only to WindowState changes. A minimize with _Saved false sends a cancel payload
        /// that still carries the current picked items, and a maximize reloads the group's members.
        /// </summary>
        private void SelectGroupAddressesPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Minimized && _Saved == false)
            {
                _EventAggregator.GetEvent<EditGroupCompletedEvent>().Publish(new EditGroupCompletedPayload { Cancel = true, EventID = ViewGuid, Error = "", Items = GroupAddresses.ToList<AddressBookItem>() });
            }
            else if (e.PropertyName == "WindowState" && WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Maximized)
            {
                // Passes GroupID 0 as well, but LoadGroup queries only when the ID is greater than
                // zero, so 0 leaves the list as it is.
                if (GroupID.HasValue && GroupID.Value > -1)
                {
                    LoadGroup();
                }
            }
        }

        /// <summary>
        /// Reads the group's member addresses asynchronously and replaces GroupAddresses with them
        /// on the UI thread.
        /// </summary>
        private void LoadGroup()
        {
            if (GroupID > 0)
            {
                try
                {
                    var provider = _Container.Resolve<IAddressGroupProvider>();

                    // Only starts the request; the continuation below handles the result on a
                    // thread pool thread.
                    var result = provider.GetAddressesAsync((int)GroupID);
                    result.ContinueWith(r =>
                    {
                        try
                        {
                        if (r != null)
                        {
                            var dbResult = r.Result;
                            // A null result and a false Status are both turned into exceptions, so
                            // the catch below logs them and shows one error message.
                            if (dbResult == null) { throw new Exception("No records returned from the database."); }
                            if (!dbResult.Status) { throw new Exception(dbResult.Message, new Exception(dbResult.DetailedError)); }

                            // GroupAddresses is bound to the view, so it is cleared and refilled
                            // on the dispatcher rather than on the continuation's thread.
                            _Dispatcher.BeginInvoke((Action)(() =>
                            {
                                if (GroupAddresses == null) GroupAddresses = new ObservableCollection<AddressBookItem>();
                                GroupAddresses.Clear();
                                foreach (var item in dbResult.Result)
                                {
                                    GroupAddresses.Add(item);
                                }
                            }), null);
                        }
                        }
                        catch (Exception ex)
                        {
                            _Logger.Log("LoadGroup" + System.Environment.NewLine + ex.Message, "Databases", Priority.Low, 0, TraceEventType.Error);
                            _Dispatcher.BeginInvoke((Action)(() => { _Commands.DisplayMessage(DBCore.Error, ex.Message); }), null);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);

                }
                catch (Exception ex)
                {
                    var mn = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(mn + System.Environment.NewLine + ex.Message, "Databases", Priority.Low, 0, TraceEventType.Error);
                    _Commands.DisplayMessage(DBCore.Error, ex.Message);
                }
            }
        }

        /// <summary>
        /// Copies name, description and ID from an existing group. With duplicate true, Clone makes
        /// Save insert a new group even though GroupID is set. A null group changes only Clone.
        /// </summary>
        public void SetGroup(AddressGroup g, bool duplicate = false)
        {
            Clone = duplicate;
            if (g != null)
            {
                GroupName = g.Name ?? "";
                GroupDescription = g.Description ?? "";
                GroupID = g.DatabaseID;
            }
        }

        #endregion

        #region PROPERTIES

        public bool AdHocGroup { get { return _AdHocGroup; } set { _AdHocGroup = value; OnPropertyChanged("AdHocGroup"); } }
        public string GroupName { get { return _GroupName; } set { _GroupName = value; OnPropertyChanged("GroupName"); } }
        public string GroupDescription { get { return _GroupDescription; } set { _GroupDescription = value; OnPropertyChanged("GroupDescription"); } }
        public int? GroupID { get { return _GroupID; } set { _GroupID = value; OnPropertyChanged("GroupID"); } }

        /// <summary>
        /// Removes every picked item that shares the given item's DatabaseID, so duplicates cannot
        /// survive. Two null IDs count as equal, so a null-ID item removes all other null-ID items.
        /// </summary>
        private void Remove(AddressBookItem item)
        {
            if (item != null)
            {
                if (GroupAddresses.Count(k => k.DatabaseID == item.DatabaseID) > 0)
                {
                    var itemsToRemove = GroupAddresses.Where(k => k.DatabaseID == item.DatabaseID).ToList<AddressBookItem>();
                    foreach (var itm in itemsToRemove)
                    {
                        GroupAddresses.Remove(itm);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the item only when no picked item has the same DatabaseID. Because null equals null
        /// for nullable ints, at most one item with a null ID can be added.
        /// </summary>
        private void Add(AddressBookItem item)
        {
            if (item != null)
            {
                if (GroupAddresses.Count(k => k.DatabaseID == item.DatabaseID) < 1)
                    GroupAddresses.Add(item);
            }
        }

        /// <summary>
        /// Runs on a background task from SaveCommand and blocks on each asynchronous call. It
        /// reports failures by throwing, and SaveCommand catches the exception and shows its
        /// message.
        /// </summary>
        private void Save()
        {
            // An ad hoc group skips the database and hands the picked items to whoever listens for
            // EditGroupCompletedEvent, with Cancel set to false.
            if (AdHocGroup)
            {
                _EventAggregator.GetEvent<EditGroupCompletedEvent>().Publish(new EditGroupCompletedPayload { Cancel = false, EventID = ViewGuid, Error = "", Items = GroupAddresses.ToList<AddressBookItem>() });
                _Saved = true;
            }
            else
            {
                var provider = _Container.Resolve<IAddressGroupProvider>();
                // An existing group is updated unless it is being cloned. For example, GroupID 7
                // with Clone false calls UpdateAsync, while the same ID with Clone true goes to
                // InsertAsync.
                if (GroupID != null && !Clone)
                {
                    _Commands.StatusDialogUpdate("Updating group details");
                    var r = provider.UpdateAsync(MyGroup).GetAwaiter().GetResult();
                    if (!r.Status) throw new Exception(r.Message, new Exception(r.DetailedError));
                    // The address list is written against the record ID the provider returns, not
                    // against GroupID. On an insert that is the new group's ID.
                    var id = r.RecordID;
                    _Commands.StatusDialogUpdate("Inserting addresses into group.");
                    var output = provider.UpdateAddressesInGroupAsync(id, DatabaseIDs).GetAwaiter().GetResult();
                    if (!output.Status) throw new Exception(output.Message, new Exception(output.DetailedError));
                }
                else
                {
                    _Commands.StatusDialogUpdate("Inserting group details");
                    // MyGroup still carries GroupID as its DatabaseID when cloning. The provider
                    // receives that value along with two null arguments.
                    var r = provider.InsertAsync(MyGroup, null, null).GetAwaiter().GetResult();
                    if (!r.Status) throw new Exception(r.Message, new Exception(r.DetailedError));
                    var id = r.RecordID;
                    _Commands.StatusDialogUpdate("Inserting addresses into group.");
                    var output = provider.UpdateAddressesInGroupAsync(id, DatabaseIDs).GetAwaiter().GetResult();
                    if (!output.Status) throw new Exception(output.Message, new Exception(output.DetailedError));
                }
                // Set here and again by SaveCommand's continuation, so the minimize that follows a
                // save does not publish a cancel.
                _Saved = true;
            }
        }

        /// <summary>
        /// Builds a fresh AddressGroup on every read from the current name, description and ID,
        /// turning null text into empty strings.
        /// </summary>
        private AddressGroup MyGroup
        {
            get
            {
                var g = new AddressGroup();
                g.DatabaseID = GroupID;
                g.Description = GroupDescription ?? "";
                g.Name = GroupName ?? "";
                return g;
            }
        }

        /// <summary>
        /// Collects the distinct non-null DatabaseIDs in list order. For example, items with IDs 5,
        /// null, 5 and 9 give the list 5, 9.
        /// </summary>
        private List<int> DatabaseIDs
        {
            get
            {
                List<int> v = new List<int>();
                if (GroupAddresses != null)
                {
                    foreach (var item in GroupAddresses)
                    {
                        if (item != null && item.DatabaseID.HasValue && v.Contains(item.DatabaseID.Value) == false)
                        {
                            v.Add(item.DatabaseID.Value);
                        }
                    }
                }
                return v;
            }
        }

        private void InsertGroup()
        {
            Exception exOutput = null;
            Task.Run(() =>
            {
                try
                {
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith(antecedent =>
            {
                _Dispatcher.BeginInvoke((Action)(() =>
                {
                }), null);
                if (exOutput != null)
                {
                    var mn = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(mn + System.Environment.NewLine + exOutput.Message, "Databases", Priority.Low, 0, TraceEventType.Error);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Clears _Saved before minimizing, so the window-state handler publishes a cancel payload.
        /// </summary>
        private void Cancel()
        {
            _Saved = false;
            WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Minimized;
        }

        /// <summary>
        /// Replaces the picked collection with a new empty one and resets the search, which also
        /// hides the search fields. It then reloads the unfiltered address book.
        /// </summary>
        private void Clear()
        {
            GroupAddresses = new ObservableCollection<AddressBookItem>();
            SearchType = AddressSearchType.None;
            SearchValue = "";
            LoadAddressBook();
        }

        public SearchQualifier SearchQualifier { get { return _SearchQualifier; } set { _SearchQualifier = value; OnPropertyChanged("SearchQualifier"); } }

        /// <summary>
        /// Besides storing the field, the setter decides which search input the view shows and
        /// clears values that do not suit the chosen field.
        /// </summary>
        public AddressSearchType SearchType
        {
            get { return _SearchType; }
            set
            {
                _SearchType = value;
                OnPropertyChanged("SearchType");

                // No field selected: both inputs are hidden and the search text is emptied.
                if (value == AddressSearchType.None)
                {
                    BoolSearchField = false;
                    TextSearchField = false;
                    SearchValue = "";
                }
                else
                {
                    BoolSearchField = false;
                    TextSearchField = true;
                    // Any real field uses the text input, so the bool-style values Yes, No and All
                    // are cleared from it.
                    if (SearchValue == "Yes" || SearchValue == "No" || SearchValue == "All") SearchValue = "";
                }
            }
        }

        public bool BoolSearchField { get { return _BoolSearchField; } set { _BoolSearchField = value; OnPropertyChanged("BoolSearchField"); } }
        public bool TextSearchField { get { return _TextSearchField; } set { _TextSearchField = value; OnPropertyChanged("TextSearchField"); } }

        public string SearchValue { get { return _SearchValue; } set { _SearchValue = value; OnPropertyChanged("SearchValue"); } }

        public ObservableCollection<AddressBookItem> GroupAddresses { get { return _GroupAddresses; } set { _GroupAddresses = value; OnPropertyChanged("GroupAddresses"); } }
        public List<AddressBookItem> Addresses { get { return _Addresses; } set { _Addresses = value; OnPropertyChanged("Addresses"); } }
        public string RequestingModuleGUID { get { return this._RequestingModuleGUID; } set { this._RequestingModuleGUID = value; OnPropertyChanged("RequestingModuleGUID"); } }
        public string RequestingScreenGUID { get { return this._RequestingScreenGUID; } set { this._RequestingScreenGUID = value; OnPropertyChanged("RequestingScreenGUID"); } }
        public List<EnumListItem> SearchQualifiers { get { return _SearchQualifiers; } set { _SearchQualifiers = value; OnPropertyChanged("SearchTypes"); } }
        public List<EnumListItem> SearchTypes { get { return _SearchTypes; } set { _SearchTypes = value; OnPropertyChanged("SearchFields"); } }
        public ObservableCollection<AddressBookItem> Addressses { get { return _Addressses; } set { _Addressses = value; OnPropertyChanged("Addressses"); } }
        public List<PELVAVIOAddressTypes> AddressTypes { get { return _AddressTypes; } set { _AddressTypes = value; OnPropertyChanged("AddressTypes"); } }

        /// <summary>
        /// Detaching the handler means a later minimize no longer publishes a cancel event.
        /// </summary>
        public void Dispose()
        {
            if(Addresses != null)
            Addresses.Clear();
            Addresses = null;
            PropertyChanged -= SelectGroupAddressesPopupViewModel_PropertyChanged;
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Builds AddressBookItem rows from the shared address book, copying only the ID, code and
        /// main address fields. It then sorts them by code. If the shared book or its list is null,
        /// Addresses keeps its empty list.
        /// </summary>
        private void LoadInitalDatabase()
        {
            var itemList = new List<AddressBookItem>();
            var sharedItems = _Container.Resolve<ISharedAddressBook>();
            if (sharedItems != null && sharedItems.Addresses != null)
            {
                foreach (var item in sharedItems.Addresses)
                {
                    var ab = new AddressBookItem()
                    {
                        AccountNumber = "",
                        DatabaseID = item.ID,
                        ID = item.Code,
                        Address = new Address()
                        {
                            Address1 = item.Address1,
                            City = item.City,
                            Company = item.Company,
                            Contact = item.Contact,
                            ID = item.Code,
                            Country = item.Country,
                            PostalCode = item.PostalCode,
                            State = item.State
                        }
                    };
                    ab.Address.LocationNumber = _InitialLoadNotPopulated;
                    itemList.Add(ab);
                }
                // Ordering is by the code string, so for example "A10" sorts before "A2".
                Addresses = itemList.OrderBy(k => k.ID).ToList();
            }
        }

        /// <summary>
        /// The command is created once, cached in its field and always executable; it reruns the
        /// address search.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(param =>
                        {
                            LoadAddressBook();
                        },
                        param => true);
                }
                return _SearchCommand;
            }
        }

        public ICommand ShipCommand
        {
            get
            {
                if (_ShipCommand == null)
                {
                    _ShipCommand = new RelayCommand(param =>
                        {
                        },
                        param => true);
                }
                return _ShipCommand;
            }
        }

        private void LoadEnums()
        {
        }

        /// <summary>
        /// Returns EnumHelper's list unchanged for the given enum type.
        /// </summary>
        private List<EnumListItem> GetAllowedEnumList(Type t)
        {

            var values = EnumHelper.GetEnumList(t);

            return values;
        }

        /// <summary>
        /// Each status helper publishes its event through the application dispatcher. The same
        /// process ID links an opened dialog to its later updates and its close.
        /// </summary>
        private void OpenStatus(string message, string title, string processID)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent { JobGUID = processID, AllowCancel = false, Message = message, Title = title });
            }));
        }

        private void UpdateStatus(string processId, string message)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage { JobGUID = processId, Message = message });
            }));
        }

        private void CloseStatus(string processId)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processId });
            }));
        }

        /// <summary>
        /// Searches the address book on a background task and replaces Addresses with the rows
        /// found, showing a status dialog while the search runs.
        /// </summary>
        private void LoadAddressBook()
        {
            bool UseSearchField = true;
            int? UserID = null;
            List<int> GroupIDs = new List<int>();
            string processID = Guid.NewGuid().ToString();

            var user = _Container.Resolve<IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    UserID = user.UserId;
                    foreach (var group in user.Groups)
                        if (group.GroupId.HasValue)
                            GroupIDs.Add(group.GroupId.Value);
                }
            }

            List<AddressBookItem> addresses = new List<AddressBookItem>();
            // Only the trimmed text is sent as the search value; the SearchValue property itself
            // keeps the untrimmed text.
            var temp = SearchValue.Trim();
            // Any field other than the enum's zero value enables the filter, and the None case in
            // the switch turns it off again.
            UseSearchField = SearchType != 0;
            // Each view-model search type is mapped to the business-object search field of the
            // same name. Values the switch does not list fall back to AddressID.
            var searchField = BusinessObjects.AddressSearchType.AddressID;
            switch (SearchType)
            {
                case AddressSearchType.AccountNumber:
                    searchField = BusinessObjects.AddressSearchType.AccountNumber;
                    break;

                case AddressSearchType.Address1:
                    searchField = BusinessObjects.AddressSearchType.Address1;
                    break;

                case AddressSearchType.AddressID:
                    searchField = BusinessObjects.AddressSearchType.AddressID;
                    break;

                case AddressSearchType.City:
                    searchField = BusinessObjects.AddressSearchType.City;
                    break;

                case AddressSearchType.Company:
                    searchField = BusinessObjects.AddressSearchType.Company;
                    break;

                case AddressSearchType.Contact:
                    searchField = BusinessObjects.AddressSearchType.Contact;
                    break;

                case AddressSearchType.Country:
                    searchField = BusinessObjects.AddressSearchType.Country;
                    break;

                case AddressSearchType.None:
                    UseSearchField = false;
                    break;

                case AddressSearchType.Phone:
                    searchField = BusinessObjects.AddressSearchType.Phone;
                    break;

                case AddressSearchType.PostalCode:
                    searchField = BusinessObjects.AddressSearchType.PostalCode;
                    break;

                case AddressSearchType.State:
                    searchField = BusinessObjects.AddressSearchType.State;
                    break;
            }

            List<AddressBookItem> address = new List<AddressBookItem>();

            List<AddressSearchCriteria> searchCriterias = new List<AddressSearchCriteria>();
            if (UseSearchField)
            {
                var sc = new AddressSearchCriteria();
                sc.searchField = searchField;
                // Converts the qualifier by its name into the SearchQualifier type the criteria
                // expect.
                sc.searchType = (SearchQualifier)Enum.Parse(typeof(SearchQualifier), SearchQualifier.ToString());
                sc.value = temp;
                searchCriterias.Add(sc);
            }

            var provider = _Container.Resolve<IAddressBookProvider>();

            // Opened before the task starts and closed in the continuation, using the same process
            // ID.
            OpenStatus(Resources.Loading_Items, Resources.Loading, processID);

            Exception exOutput = null;
            // If the provider throws, address keeps its empty list, so the view is shown an empty
            // result and the error is only logged.
            Task.Run(() =>
            {
                try
                {
                    var dbResult = provider.Get(searchCriterias, BusinessObjects.Enums.AddressType.Address, null, new List<int>(), true);
                    address = dbResult;
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith(antecedent =>
            {
                // The continuation runs after the task has finished, so address is already final
                // when the dispatcher assigns it to the bound list.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    Addresses = address;
                }));
                CloseStatus(processID);
                if (exOutput != null)
                {
                    var mn = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(mn + System.Environment.NewLine + exOutput.Message, "Databases", Priority.Low, 0, TraceEventType.Error);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        #endregion

        #region COMMANDS

        /// <summary>
        /// Accepts only AddressBookItem parameters and ignores null or other types; adding an item
        /// twice has no effect because Add checks the DatabaseID.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                        {
                            if (param != null)
                            {
                                if (param is AddressBookItem)
                                {
                                    Add((AddressBookItem)param);
                                }
                            }
                        },
                        param => true);
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Accepts only AddressBookItem parameters and ignores null or other types.
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                if (_RemoveCommand == null)
                {
                    _RemoveCommand = new RelayCommand(param =>
                        {
                            if (param != null)
                            {
                                if (param is AddressBookItem)
                                {
                                    Remove((AddressBookItem)param);
                                }
                            }
                        },
                        param => true);
                }
                return _RemoveCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                        {
                            Clear();
                        },
                        param => true);
                }
                return _ClearCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                        {
                            Cancel();
                        },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Opens a status dialog, runs Save off the UI thread and keeps any exception it throws.
        /// Then, on the dispatcher, it closes the dialog and either minimizes the popup or shows
        /// the error.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                        {
                            Exception ex = null;
                            _Commands.StatusDialogOpen("Saving Group", "Saving Group");
                            Task.Run(() =>
                            {
                                try
                                {
                                    Save();
                                }
                                catch (Exception ex1)
                                {
                                    ex = ex1;
                                }
                            }).ContinueWith(antecedent =>
                            {
                                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    _Commands.StatusDialogClose();
                                    if (ex == null)
                                    {
                                        // _Saved is set before the window is minimized, because
                                        // the minimize triggers the handler that checks this flag.
                                        _Saved = true;
                                        WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Minimized;
                                    }
                                    else
                                    {
                                        // On failure the popup stays open with its picked items,
                                        // so the user can try again.
                                        _Commands.DisplayMessage(DBCore.Error, ex.Message);
                                    }
                                }));
                            }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        },
                        param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Backing fields for the lazily created commands; each property creates its command on
        /// first read and returns the same instance afterwards.
        /// </summary>
        private ICommand _SearchCommand;
        private ICommand _ShipCommand;
        private ICommand _AddCommand;
        private ICommand _RemoveCommand;
        private ICommand _ClearCommand;
        private ICommand _CancelCommand;
        private ICommand _SaveCommand;

        #endregion

    }
}
