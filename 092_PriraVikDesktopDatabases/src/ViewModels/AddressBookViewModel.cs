using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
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
using AddressSearchType = PriraVik.Desktop.Databases.Models.AddressSearchType;
using SearchQualifier = PriraVik.Desktop.Databases.Models.SearchQualifier;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// The Address Book screen (three menu entries): lists the addresses of the chosen user, group
    /// or global book through the address book provider, searches them, and opens the edit popup
    /// to add, edit or duplicate an entry; deletes and purges entries.
    /// </summary>
    public class AddressBookViewModel : ViewModelBase, IAddressBookViewModel, IDisposable
    {
        private const string SecurityKey = "AddressBook_0FE24D79-6092-44FC-89A6-B38280DE57F3";

        private readonly IEventAggregator _eventaggregator;
        private readonly IUnityContainer _container;
        private readonly ILogger _logger;
        private readonly IUserSecurityPermissions _securityRegistry;
        private string _PurgeID;

        public AddressBookViewModel(IAddressBookView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Address Book")
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            Addresses = new ObservableCollection<AddressBookItemz>();
            SearchType = AddressSearchType.Company;
            SearchQualifier = SearchQualifier.Contains;
            SearchValue = "";

            _eventaggregator.GetEvent<AddressesAddedEvent>().Subscribe(AddressChanged, ThreadOption.PublisherThread, true);
            _eventaggregator.GetEvent<AddressesUpdatedEvent>().Subscribe(AddressChanged, ThreadOption.PublisherThread, true);
            _eventaggregator.GetEvent<AddressesDeletedEvent>().Subscribe(AddressChanged, ThreadOption.PublisherThread, true);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);

            // Selecting the first book loads it.
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container);
            if (SecuredSourceList != null && SecuredSourceList.Count > 0) SelectedSecuredList = SecuredSourceList[0];
        }

        public void Dispose()
        {
            _eventaggregator.GetEvent<AddressesAddedEvent>().Unsubscribe(AddressChanged);
            _eventaggregator.GetEvent<AddressesUpdatedEvent>().Unsubscribe(AddressChanged);
            _eventaggregator.GetEvent<AddressesDeletedEvent>().Unsubscribe(AddressChanged);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);
        }

        #region Lists

        private ObservableCollection<AddressBookItemz> _Addresses;
        public ObservableCollection<AddressBookItemz> Addresses
        {
            get { return _Addresses; }
            set { _Addresses = value; OnPropertyChanged("Addresses"); }
        }

        private AddressBookItemz _SelectedAddress;
        public AddressBookItemz SelectedAddress
        {
            get { return _SelectedAddress; }
            set { _SelectedAddress = value; OnPropertyChanged("SelectedAddress"); }
        }

        private ObservableCollection<DatabaseType> _SecuredSourceList;
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get { return _SecuredSourceList; }
            set { _SecuredSourceList = value; OnPropertyChanged("SecuredSourceList"); }
        }

        private DatabaseType _SelectedSecuredList;
        public DatabaseType SelectedSecuredList
        {
            get { return _SelectedSecuredList; }
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadAddresses();
            }
        }

        private bool _CanAdd;
        public bool CanAdd
        {
            get { return _CanAdd; }
            set { _CanAdd = value; OnPropertyChanged("CanAdd"); }
        }

        private bool _CanEdit;
        public bool CanEdit
        {
            get { return _CanEdit; }
            set { _CanEdit = value; OnPropertyChanged("CanEdit"); }
        }

        private bool _AddressBookLoading;
        public bool AddressBookLoading
        {
            get { return _AddressBookLoading; }
            set { _AddressBookLoading = value; OnPropertyChanged("AddressBookLoading"); }
        }

        #endregion

        #region Search

        public Array SearchTypes { get { return EnumValues.Of(typeof(AddressSearchType)); } }
        public Array SearchQualifiers { get { return Enum.GetValues(typeof(SearchQualifier)); } }

        private AddressSearchType _SearchType;
        public AddressSearchType SearchType
        {
            get { return _SearchType; }
            set { _SearchType = value; OnPropertyChanged("SearchType"); }
        }

        private SearchQualifier _SearchQualifier;
        public SearchQualifier SearchQualifier
        {
            get { return _SearchQualifier; }
            set { _SearchQualifier = value; OnPropertyChanged("SearchQualifier"); }
        }

        private string _SearchValue;
        public string SearchValue
        {
            get { return _SearchValue; }
            set { _SearchValue = value; OnPropertyChanged("SearchValue"); }
        }

        private RelayCommand _SearchCommand;
        public ICommand SearchCommand
        {
            get { return _SearchCommand ?? (_SearchCommand = new RelayCommand(param => LoadAddresses(), param => true)); }
        }

        private RelayCommand _ClearSearchCommand;
        public ICommand ClearSearchCommand
        {
            get { return _ClearSearchCommand ?? (_ClearSearchCommand = new RelayCommand(param => { SearchValue = ""; LoadAddresses(); }, param => true)); }
        }

        /// <summary>
        /// The provider's search criteria for the screen's search: none when the search value is
        /// empty or the search field is None.
        /// </summary>
        public List<AddressSearchCriteria> SearchCriteria()
        {
            var criteria = new List<AddressSearchCriteria>();
            if (SearchType == AddressSearchType.None || string.IsNullOrWhiteSpace(SearchValue)) return criteria;
            var field = (BusinessObjects.AddressSearchType)Enum.Parse(typeof(BusinessObjects.AddressSearchType), SearchType.ToString());
            BusinessObjects.SearchQualifier qualifier;
            switch (SearchQualifier)
            {
                case SearchQualifier.NotEqual: qualifier = BusinessObjects.SearchQualifier.Not_Equal; break;
                case SearchQualifier.StartsWith: qualifier = BusinessObjects.SearchQualifier.Starts_With; break;
                case SearchQualifier.EndsWith: qualifier = BusinessObjects.SearchQualifier.Ends_With; break;
                case SearchQualifier.Contains: qualifier = BusinessObjects.SearchQualifier.Like; break;
                default: qualifier = BusinessObjects.SearchQualifier.Equals; break;
            }
            criteria.Add(new AddressSearchCriteria(field, qualifier, SearchValue));
            return criteria;
        }

        #endregion

        #region Load

        private void AddressChanged(AddressBookItem item)
        {
            LoadAddresses();
        }

        /// <summary>
        /// Reads the selected book (global, user, group, or the user's own with its groups and the
        /// globals) with the current search, and fills Addresses.
        /// </summary>
        public void LoadAddresses()
        {
            if (SelectedSecuredList == null) return;
            var provider = _container.Resolve<IAddressBookProvider>();
            var sItem = DatabaseSecurity.GetItemSecurity(_container, SecurityKey, SelectedSecuredList, SecuredSourceList.ToList());
            CanAdd = sItem.CanAdd;
            CanEdit = sItem.CanEdit;

            var criteria = SearchCriteria();
            int? user = null;
            List<int> groups = new List<int>();
            bool globals = false;
            switch (SelectedSecuredList.SelectedType)
            {
                case DatabaseTypes.Global: globals = true; break;
                case DatabaseTypes.GlobalUserGroup: user = sItem.UserID; groups = sItem.Groups ?? new List<int>(); globals = true; break;
                case DatabaseTypes.Group: groups.Add(SelectedSecuredList.ID); break;
                case DatabaseTypes.User: user = sItem.UserID; break;
            }

            AddressBookLoading = true;
            try
            {
                List<AddressBookItem> items = criteria.Count > 0
                    ? provider.Get(criteria, AddressType.Address, user, groups, globals)
                    : provider.Get(AddressType.Address, user, groups, globals);
                Addresses.Clear();
                foreach (var a in items ?? new List<AddressBookItem>())
                    Addresses.Add(new AddressBookItemz { Address = a });
            }
            catch (Exception ex)
            {
                _logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Error);
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "Address Book", MessageContents = ex.Message });
            }
            AddressBookLoading = false;
        }

        #endregion

        #region Add / Edit / Duplicate / Delete

        private RelayCommand _AddAddressCommand;
        public ICommand AddAddressCommand
        {
            get { return _AddAddressCommand ?? (_AddAddressCommand = new RelayCommand(param => OpenEditor(null, false), param => CanAdd)); }
        }

        private RelayCommand _EditAddressCommand;
        public ICommand EditAddressCommand
        {
            get { return _EditAddressCommand ?? (_EditAddressCommand = new RelayCommand(param => { var a = ItemOf(param); if (a != null) OpenEditor(a.DatabaseID, false); }, param => true)); }
        }

        private RelayCommand _DuplicateAddressCommand;
        public ICommand DuplicateAddressCommand
        {
            get { return _DuplicateAddressCommand ?? (_DuplicateAddressCommand = new RelayCommand(param => { var a = ItemOf(param); if (a != null) OpenEditor(a.DatabaseID, true); }, param => CanAdd)); }
        }

        private RelayCommand _DeleteAddressCommand;
        public ICommand DeleteAddressCommand
        {
            get { return _DeleteAddressCommand ?? (_DeleteAddressCommand = new RelayCommand(param => Delete(ItemOf(param)), param => CanEdit)); }
        }

        private AddressBookItem ItemOf(object param)
        {
            if (param is AddressBookItemz) return ((AddressBookItemz)param).Address;
            if (param is AddressBookItem) return (AddressBookItem)param;
            return SelectedAddress == null ? null : SelectedAddress.Address;
        }

        /// <summary>
        /// Opens the edit popup on the chosen book: a new entry (no id), an entry to update, or a
        /// copy that is saved as a new entry.
        /// </summary>
        private void OpenEditor(int? id, bool clone)
        {
            var editor = _container.Resolve<EditAddressesViewModel>();
            // The editor reads its country and state lists and loads none itself.
            var locations = _container.Resolve<ILocationProvider>();
            editor.Countries = locations.Country_Get().OrderBy(k => k.Code).ToList();
            editor.Countries.Insert(0, new Country { Code = "", Name = "Select Country", ZipCityLookup = false });
            editor.StateList = locations.State_Get();
            editor.AddressBookType = AddressType.Address;
            editor.DatabaseUserType = SelectedSecuredList;
            editor.Clone = clone;
            editor.AddAddress = id == null || clone;
            editor.AddressID = id;
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(editor);
        }

        /// <summary>
        /// Asks, then deletes the entry through the provider; the provider's delete event reloads
        /// the list.
        /// </summary>
        private void Delete(AddressBookItem item)
        {
            if (item == null || !item.DatabaseID.HasValue) return;
            var db = new DialogBox { Title = "Delete Address?", Message = "Are you sure you wish to delete `" + item.ID + "`?" };
            db.Buttons.Yes = true;
            db.Buttons.No = true;
            DialogBoxStatus answer = DialogBoxStatus.Loading;
            var bw = new BackgroundWorker();
            bw.DoWork += (s, args) => { answer = _container.Resolve<DialogBoxService>().Show(db); };
            bw.RunWorkerCompleted += (s, args) =>
            {
                if (answer != DialogBoxStatus.Yes) return;
                try
                {
                    _container.Resolve<IAddressBookProvider>().Delete(item.DatabaseID.Value);
                    LoadAddresses();
                }
                catch (Exception ex)
                {
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "Address Book", MessageContents = ex.Message });
                }
            };
            bw.RunWorkerAsync();
        }

        #endregion

        #region Purge

        private RelayCommand _PurgeCommand;
        public ICommand PurgeCommand
        {
            get
            {
                return _PurgeCommand ?? (_PurgeCommand = new RelayCommand(param =>
                {
                    _PurgeID = Guid.NewGuid().ToString();
                    var pu = _container.Resolve<PurgeDatabasePopupViewModel>();
                    pu.PurgeID = _PurgeID;
                    pu.DatabaseName = "Address Book";
                    pu.SetDatabase(SelectedSecuredList.ID, SelectedSecuredList.SelectedType);
                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(pu);
                }, param => CanEdit));
            }
        }

        private void Purge(PurgeDatabasePayload p)
        {
            if (p == null || p.EventID != _PurgeID) return;
            var database = (IImportableProvider)_container.Resolve<IAddressBookProvider>();
            switch (p.DeleteType.SelectedType)
            {
                case DatabaseTypes.Global:
                case DatabaseTypes.GlobalUserGroup: database.PurgeSource(null, null, PELVAVIOAddressTypes.NONE); break;
                case DatabaseTypes.Group: database.PurgeSource(null, p.DeleteType.ID, PELVAVIOAddressTypes.NONE); break;
                case DatabaseTypes.User: database.PurgeSource(p.DeleteType.ID, null, PELVAVIOAddressTypes.NONE); break;
            }
            LoadAddresses();
        }

        #endregion
    }
}
