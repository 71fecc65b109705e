/*
 * Backs a popup for searching the address book and sending a chosen address back to the screen
 * that asked for it. On construction it fills Addresses from the shared address book resolved from
 * the Unity container, so the list has entries before any search. SearchCommand turns the selected
 * search type, field and trimmed value into one criterion. It then queries IAddressBookProvider on
 * a BackgroundWorker and replaces Addresses when the worker completes. ShipCommand fetches the
 * provider's record for the chosen item when it has a DatabaseID, tags it with
 * RequestingModuleGUID and RequestingScreenGUID, and publishes it through the event aggregator
 * before closing. The payload copies whatever the two GUIDs hold at that moment, which is null if
 * they were never set.
 */
namespace PriraVik.Desktop.Client.ViewModels
{
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.Enums;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Authentication;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.Client.Views;
    using AddressSearchType = PriraVik.BusinessObjects.AddressSearchType;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    public class AddressBookLookupPopupViewModel : PopupViewModelBase, IAddressBookLookupPopupViewModel, IDisposable
    {
        /// <summary>
        /// Identify the screen and module that opened the popup; ShipCommand copies them into the
        /// payload's ScreenID and ModuleGUID.
        /// </summary>
        private string _RequestingScreenGUID;
        private string _RequestingModuleGUID;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<string> _SearchFields;
        private List<string> _SearchTypes;
        private string _SearchType;
        private string _SearchField;
        private string _SearchValue;
        private List<AddressBookItem> _Addresses;
        private ObservableCollection<AddressBookItem> _Addressses;
        private RelayCommand _SearchCommand;
        private RelayCommand _ShipCommand;
        /// <summary>
        /// Written into Address.LocationNumber of every item built by LoadInitalDatabase, so those
        /// items carry this text in that field; ShipCommand replaces such an item with the
        /// provider's record when it has a DatabaseID.
        /// </summary>
        private string _InitialLoadNotPopulated = "InitalLoadNotPopulated";
        /// <summary>
        /// The search strings set here must match the case labels in LoadAddressBook exactly,
        /// because a string that matches none falls back to Ends_With and the ID field there.
        /// LoadInitalDatabase runs last because it resolves from _Container, which is assigned
        /// above.
        /// </summary>
        public AddressBookLookupPopupViewModel(IAddressBookLookupPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) : base(view, container, "Search Address Book", "Shell", "AddressBookLookupFormMagicName", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            this.Addresses = new List<AddressBookItem>();
            this.Addressses = new ObservableCollection<AddressBookItem>();
            // Each type string matches a case of the first switch in LoadAddressBook and each
            // field string a case of the second, so renaming an entry here without changing its
            // switch makes it map to the default.
            List<string> types = new List<string>() { "Equals", "Like", "Not Equal", "Starts With", "Ends With" };
            List<string> fields = new List<string>() { "ID", "Contact", "Company", "Address 1", "Address 2", "City", "State", "Postal Code", "Country", "Phone", "Account" };
            this.SearchFields = fields;
            this.SearchTypes = types;
            this.SearchType = "Like";
            this.SearchField = "ID";
            // Empty rather than null because LoadAddressBook calls Trim on SearchValue.
            this.SearchValue = "";
            LoadInitalDatabase();
        }
        public string SearchType
        {
            get
            {
                return _SearchType;
            }
            set
            {
                _SearchType = value;
                OnPropertyChanged("SearchType");
            }
        }
        public string SearchField
        {
            get
            {
                return _SearchField;
            }
            set
            {
                _SearchField = value;
                OnPropertyChanged("SearchField");
            }
        }
        public string SearchValue
        {
            get
            {
                return _SearchValue;
            }
            set
            {
                _SearchValue = value;
                OnPropertyChanged("SearchValue");
            }
        }
        public List<AddressBookItem> Addresses
        {
            get
            {
                return _Addresses;
            }
            set
            {
                _Addresses = value;
                OnPropertyChanged("Addresses");
            }
        }
        public string RequestingModuleGUID
        {
            get
            {
                return _RequestingModuleGUID;
            }
            set
            {
                _RequestingModuleGUID = value;
                OnPropertyChanged("RequestingModuleGUID");
            }
        }

        public string RequestingScreenGUID
        {
            get
            {
                return _RequestingScreenGUID;
            }
            set
            {
                _RequestingScreenGUID = value;
                OnPropertyChanged("RequestingScreenGUID");
            }
        }
        public List<string> SearchTypes
        {
            get
            {
                return _SearchTypes;
            }
            set
            {
                _SearchTypes = value;
                OnPropertyChanged("SearchTypes");
            }
        }
        public List<string> SearchFields
        {
            get
            {
                return _SearchFields;
            }
            set
            {
                _SearchFields = value;
                OnPropertyChanged("SearchFields");
            }
        }
        public ObservableCollection<AddressBookItem> Addressses
        {
            get
            {
                return _Addressses;
            }
            set
            {
                _Addressses = value;
                OnPropertyChanged("Addressses");
            }
        }
 
        /// <summary>
        /// Clears and drops only the result list; the setter still raises a change notification for
        /// Addresses, so anything bound to it is told of the null.
        /// </summary>
        public void Dispose()
        {
            if (Addresses != null)
                Addresses.Clear();
            Addresses = null;
        }

        /// <summary>
        /// Builds the list shown before the first search from ISharedAddressBook. Only some fields
        /// are copied: Address2 is left out and AccountNumber is empty. DatabaseID keeps the shared
        /// entry's ID so that ShipCommand can later load the full record. If the shared book or its
        /// Addresses is null, Addresses stays as the constructor left it.
        /// </summary>
        private void LoadInitalDatabase()
        {
            List<AddressBookItem> sharedAddresses = new List<AddressBookItem>();
            ISharedAddressBook sharedAddressBook = this._Container.Resolve<ISharedAddressBook>();
            if (sharedAddressBook != null && sharedAddressBook.Addresses != null)
            {
                foreach (AdressBookLookupItem l in sharedAddressBook.Addresses)
                {
                    AddressBookItem adependancYOutside = new AddressBookItem()
                    {
                        AccountNumber = "",
                        DatabaseID = l.ID,
                        ID = l.Code,
                        Address = new Address()
                        {
                            Address1 = l.Address1,
                            City = l.City,
                            Company = l.Company,
                            Contact = l.Contact,
                            ID = l.Code,
                            Country = l.Country,
                            PostalCode = l.PostalCode,
                            State = l.State
                        }
                    };
                    adependancYOutside.Address.LocationNumber = _InitialLoadNotPopulated;
                    sharedAddresses.Add(adependancYOutside);
                }
                // Sorted by ID, which holds the shared entry's Code, using the default string
                // comparer; for example, codes B2, A10 and A9 come out as A10, A9, B2.
                Addresses = sharedAddresses.OrderBy(k => k.ID).ToList();
            }
        }
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    // Can always execute, and each invocation starts a new background search.
                    // Overlapping searches each replace Addresses when they finish, so the last
                    // one to complete wins.
                    _SearchCommand = new RelayCommand((param) =>
                    {
                        LoadAddressBook();
                    }, param => true);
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
                    _ShipCommand = new RelayCommand((param) =>
                    {
                        // A parameter of any other type is ignored and the popup stays open.
                        if (param is AddressBookItem)
                        {
                            AddressBookSearchSendToScreenPayload p = new AddressBookSearchSendToScreenPayload();
                            p.Address = ((AddressBookItem)param);
                            var addressBookProvider = this._Container.Resolve<IAddressBookProvider>();
                            if(addressBookProvider != null)
                            {
                                // An item with a DatabaseID, such as one from the initial load, is
                                // replaced by the provider's record; an item without one is sent
                                // as it is.
                                if(p.Address.DatabaseID.HasValue)
                                {
                                    p.Address = addressBookProvider.Get(p.Address.DatabaseID.Value);
                                }

                                p.ModuleGUID = this._RequestingModuleGUID;
                                p.ScreenID = this._RequestingScreenGUID;
                                this._EventAggregator.GetEvent<AddressBookSendAddressToScreen>().Publish(p);
                                // The popup closes only on this path; the error branch below
                                // leaves it open.
                                this.WindowState = PopupWindowState.Closed;
                            }
                            else
                            {
                                // With no provider resolved, nothing is published and only this
                                // message is shown.
                                Message errorMessage = new Message()
                                {
                                    Title = "Error",
                                    MessageContents = "Database provider is missing and we are unable to look up the address." 
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                            }
                        }
                    }, param => true);
                }
                return _ShipCommand;
            }
        }
 
        /// <summary>
        /// Builds one search criterion from the selected type, field and value and runs the
        /// provider query on a BackgroundWorker. The user ID and group IDs are passed only for an
        /// authenticated user; otherwise UserId is null and groups is empty. global is true in
        /// every case.
        /// </summary>
        private void LoadAddressBook()
        {
            int? UserId = null;
            bool global = true;
            List<int> groups = new List<int>();
            IUser _user = this._Container.Resolve<IUser>();
            if (_user != null)
            {
                if (_user.IsAuthenticated)
                {
                    UserId = _user.UserId;
                    // Groups without a GroupId are skipped.
                    foreach (Group g in _user.Groups)
                        if (g.GroupId.HasValue)
                            groups.Add(g.GroupId.Value);
                }
            }
            List<AddressBookItem> address = new List<AddressBookItem>();
            // Surrounding spaces are removed, so " Smith " is searched as "Smith".
            string value = SearchValue.Trim();
            // These defaults apply when SearchType or SearchField matches no case below; for
            // example, a SearchType of "Contains" searches with Ends_With on Third_Party_ID.
            SearchQualifier searchMatcher = SearchQualifier.Ends_With;
            AddressSearchType searchType = AddressSearchType.Third_Party_ID;

           
            switch (SearchType)
            {
                case "Equals":
                    searchMatcher = SearchQualifier.Equals;
                    break;
                case "Like":
                    searchMatcher = SearchQualifier.Like;
                    break;
                case "Not Equal":
                    searchMatcher = SearchQualifier.Not_Equal;
                    break;
                case "Starts With":
                    searchMatcher = SearchQualifier.Starts_With;
                    break;
                case "Ends With":
                    searchMatcher = SearchQualifier.Ends_With;
                    break;
            }
            switch (SearchField)
            {
                case "ID":
                    searchType = AddressSearchType.Third_Party_ID;
                    break;
                case "Contact":
                    searchType = AddressSearchType.Contact;
                    break;
                case "Company":
                    searchType = AddressSearchType.Company;
                    break;
                case "Address 1":
                    searchType = AddressSearchType.Address_1;
                    break;
                case "Address 2":
                    searchType = AddressSearchType.Address_2;
                    break;
                case "City":
                    searchType = AddressSearchType.City;
                    break;
                case "State":
                    searchType = AddressSearchType.State;
                    break;
                case "Postal Code":
                    searchType = AddressSearchType.Postal_Code;
                    break;
                case "Country":
                    searchType = AddressSearchType.Country;
                    break;
                case "Phone":
                    searchType = AddressSearchType.Phone_Number;
                    break;
                case "Account":
                    searchType = AddressSearchType.Account_Number;
                    break;
            }
            // For example, SearchType "Starts With", SearchField "Postal Code" and SearchValue "
            // 9021 " give Starts_With on Postal_Code with the value "9021".
            AddressSearchCriteria crit = new AddressSearchCriteria()
            {
                searchField = searchType,
                searchType = searchMatcher,
                value = value
            };

            List<AddressSearchCriteria> criteria = new List<AddressSearchCriteria>();
            criteria.Add(crit);
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;  // support progress notifications
            bw.WorkerSupportsCancellation = false;  // do not support cancelation

            // Runs on a thread-pool thread. If no provider resolves, address stays the empty list
            // from above. If Get throws, the exception goes into the completed handler's args,
            // which are not read, so Addresses becomes that empty list.
            bw.DoWork += new DoWorkEventHandler((s, args) =>
            {
                var dataProvider = this._Container.Resolve<IAddressBookProvider>();
                if (dataProvider != null)
                {
                    address = dataProvider.Get(criteria, AddressType.Sender, UserId, groups, global);
                }
            });
            // BackgroundWorker raises this on the synchronization context captured by
            // RunWorkerAsync, so when the search starts from the UI thread the Addresses change
            // notification is raised there.
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
            {
                this.Addresses = address;
            });
            bw.RunWorkerAsync();
        }
        /// <summary>
        /// A set-only way to choose the search type by enum. It maps each value to the display
        /// string used by SearchType, the reverse of the first switch in LoadAddressBook, and
        /// leaves SearchType unchanged for any other value.
        /// </summary>
        public SearchQualifier SearchQualifier
        {
            set
            {
                switch (value)
                {
                    case SearchQualifier.Equals:
                        this.SearchType = "Equals";
                        break;
                    case SearchQualifier.Not_Equal:
                        this.SearchType = "Not Equal";
                        break;
                    case SearchQualifier.Like:
                        this.SearchType = "Like";
                        break;
                    case SearchQualifier.Starts_With:
                        this.SearchType = "Starts With";
                        break;
                    case SearchQualifier.Ends_With:
                        this.SearchType = "Ends With";
                        break;
                }
            }
        }
    }
}
