/*
 * Edits one shipping address in a popup. It keeps an Address object, mirrors its key fields into
 * bindable properties, and on save can write it to the address book before publishing it back to
 * the shipping or returns screen. An address can arrive from an address-book search result, from
 * the UK address finder, or from typing an ID, company or contact that matches the loaded
 * address-book list; a match starts a background fetch by database ID. Postal code, city and
 * country lookups run on Task.Run, and their results are marshalled back through a dispatcher
 * before any bound property is touched. The visibility and enabled flags are recomputed whenever
 * the current Address raises PropertyChanged, so they depend on the Address setter moving that
 * subscription to each new object. Save, Cancel and Clear each end by resetting to a fresh Address
 * of the same type.
 */
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;

using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;

using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Views;

using Logging = PriraVik.Client.Infrastructure.Adapters.Logging;
using Languages = PriraVik.Languages;
using Enums = PELVAVIO.Shipping.BusinessObjects.Enums;

using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The base constructor starts the popup in the Closed state. Save and Cancel both set
    /// WindowState back to Closed, and both end in Clear, so the same instance can be reopened for
    /// the next address.
    /// </summary>
    public class EditAddressPopupViewModel : PopupViewModelBase, IEditAddressPopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        /// <summary>
        /// This tag is passed to the address search form and compared against every incoming search
        /// payload. A payload carrying any other ScreenID is ignored, so results meant for other
        /// screens never reach this popup.
        /// </summary>
        private const string SCREEN_ID = "PELVAVIO_SHIPPING_EDIT_ADDRESS";
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The order of these steps matters. _Address is created first because later setters write
        /// into Address. The location provider is resolved before LoadCountryList, which calls it.
        /// If resolution failed, the provider is null, so LoadCountryList throws the
        /// location-provider message and construction fails.
        /// </summary>
        public EditAddressPopupViewModel(IEditAddressPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Address", "PELVAVIO Shipping", "PELVAVIO_EDIT_Address", PopupWindowState.Closed)
        {
            _Address = new Address();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The async continuations use this dispatcher to run their work on the UI thread.
            // LoadAddresses marshals through Application.Current.Dispatcher instead.
            _dispatcher = _Container.Resolve<IDispatcher>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _SharedAddressBook = _Container.Resolve<ISharedAddressBook>();
            _AddressProvider = _Container.Resolve<IAdddressBookProvider2>();
            _ShipmentValidation = _Container.Resolve<ITNTShipmentValidation>();
            States = new ObservableCollection<State>();
            ResolveCityService();
            LoadCountryList();
            this.PropertyChanged += new PropertyChangedEventHandler(EditAddressPopupViewModel_PropertyChanged);
            // The backing field starts as true. This assignment turns labels off and raises the
            // change notification for the view.
            DisplayLabels = false;
            AddressIDs = new ObservableCollection<string>();
            // Search results reach SetAddress; the event's payload type decides which overload
            // runs. UK finder selections reach UKAddressFound. Both handlers run on this instance
            // for its whole lifetime.
            _EventAggregator.GetEvent<PELVAVIOAddressesSendAddressToScreen>().Subscribe(SetAddress);
            _EventAggregator.GetEvent<UKAddressSelectedEvent>().Subscribe(UKAddressFound);
        }

        public bool ShowEmail { get { return _ShowEmail; } set { _ShowEmail = value; this.OnPropertyChanged("ShowEmail"); } }

        public bool FromReturns { get { return _FromReturns; } set { _FromReturns = value; this.OnPropertyChanged("FromReturns"); } }

        public bool IsSenderUKNational { get { return _IsSenderUKNational; } set { _IsSenderUKNational = value; this.OnPropertyChanged("IsSenderUKNational"); } }

        /// <summary>
        /// This property resolves a new instance from the container on every access instead of
        /// caching one. Save reads it twice, once for the before hook and once for the after hook.
        /// </summary>
        private IIntegrationHelper _LinkIntegration
        {
            get { return _Container.Resolve<IIntegrationHelper>(); }
        }
		
		public bool AddCheckboxVisible { get { return _AddCheckboxVisible; } set { _AddCheckboxVisible = value; this.OnPropertyChanged("AddCheckboxVisible"); } }
		
		public bool UpdateCheckboxVisible { get { return _UpdateCheckboxVisible; } set { _UpdateCheckboxVisible = value; this.OnPropertyChanged("UpdateCheckboxVisible"); } }
		
		public bool AddAddress { get { return _AddAddress; } set { _AddAddress = value; this.OnPropertyChanged("AddAddress"); } }
		
		public bool UpdateAddress { get { return _UpdateAddress; } set { _UpdateAddress = value; this.OnPropertyChanged("UpdateAddress"); } }
		
		public string ShipScreenUniqueID { get { return _ShipScreenUniqueID; } set { _ShipScreenUniqueID = value; this.OnPropertyChanged("ShipScreenUniqueID"); } }
		
		public List<City> CityNames
        {
            get { return _CityNames; }
            set { _CityNames = value; this.OnPropertyChanged("CityNames"); }
        }

        public bool AccountNumberAllowed
        {
            get { return _AccountNumberAllowed; }
            set { _AccountNumberAllowed = value; this.OnPropertyChanged("AccountNumberAllowed"); }
        }

        public bool AccountNumberAllowed2
        {
            get { return _AccountNumberAllowed2; }
            set { _AccountNumberAllowed2 = value; this.OnPropertyChanged("AccountNumberAllowed2"); }
        }

        /// <summary>
        /// The country drives the state UI. For US the state list is rebuilt and then StateEditable
        /// is forced to false, which overrides whatever FilterStateList chose. Any other country,
        /// or null, makes state free text. The two visibility helpers read StateEditable, so they
        /// must run after it is set. Address.Country receives the trimmed, upper-cased code. The
        /// placeholder entry has an empty code, so selecting it leaves Address.Country unchanged.
        /// </summary>
        public Country SelectedCountry
        {
            get
            {
                return _SelectedCountry;
            }
            set
            {
                _SelectedCountry = value;
                this.OnPropertyChanged("SelectedCountry");
                if (value != null && value.Code == "US")
                {
                    FilterStateList();
                    StateEditable = false;
                }
                else
                    StateEditable = true;
                SetAccountNumberVisibility();
                SetMobilePhoneVisibility();

                if (value != null && !string.IsNullOrEmpty(value.Code))
                {
                    if (Address != null)
                        Address.Country = value.Code.Trim().ToUpper();
                    
                }
            }
        }

        public bool DisplayWatermark
        {
            get { return _DisplayWatermark; }
            set
            {
                _DisplayWatermark = value;
                this.OnPropertyChanged("DisplayWatermark");
            }
        }

        public bool DisplayLabels
        {
            get { return _DisplayLabels; }
            set
            {
                _DisplayLabels = value;
                this.OnPropertyChanged("DisplayLabels");
            }
        }

        /// <summary>
        /// A state code is copied into Address.State only if it does not parse as an integer. A
        /// numeric code such as "12", or a null state, leaves Address.State as it was. SetStateCode
        /// writes the raw code directly, so numeric codes reach the address only that way.
        /// </summary>
        public State SelectedState { 
            get 
            {
                return _State;
            }
            set
            {
                _State = value;
                this.OnPropertyChanged("SelectedState");
                int i;
                if (value != null && !int.TryParse(value.Code,out i))
                    _Address.State = value == null ? null : value.Code;
            } 
        }

        /// <summary>
        /// SelectedCountry, FilterStateList and the visibility helpers all read and write this
        /// flag. True means free-text state. False means a fixed US pick-list.
        /// </summary>
        public bool StateEditable
        {
            get { return _StateEditable;        }
            set
            {
                _StateEditable = value;
                this.OnPropertyChanged("StateEditable");
            }
        }

        public ObservableCollection<State> States { 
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
        /// The PropertyChanged subscription moves from the old object to the new one, so the
        /// derived flags follow whichever Address is current. Replacing the object does not itself
        /// recompute those flags; they change only when the new Address raises its next property
        /// change. UpdateCaption runs here and reads the new object's AddressType.
        /// </summary>
        public Address Address
        {
            get { return _Address; }
            set
            {
                if (_Address != null)
                    _Address.PropertyChanged -= _Address_PropertyChanged;
                _Address = value;
                OnPropertyChanged("Address");
                UpdateCaption();
                if (value != null)
                    _Address.PropertyChanged += _Address_PropertyChanged;
            }
        }

        public bool UKPostalVisible { get { return _UKPostalVisible; } set { _UKPostalVisible = value; this.OnPropertyChanged("UKPostalVisible"); } }

        public bool EmailNotify { get { return _EmailNotify; } set { _EmailNotify = value; this.OnPropertyChanged("EmailNotify"); } }

        public bool CountryEnabled { get { return _CountryEnabled; } set { _CountryEnabled = value; this.OnPropertyChanged("CountryEnabled"); } }

        public bool ShowMobilePhone { get { return _ShowMobilePhone; } set { _ShowMobilePhone = value; this.OnPropertyChanged("ShowMobilePhone"); } }

        public bool ShowMobilePhone2 { get { return _ShowMobilePhone2; } set { _ShowMobilePhone2 = value; this.OnPropertyChanged("ShowMobilePhone2"); } }

        /// <summary>
        /// Fills the popup from an address-book item. AddressID is set first, and its setter
        /// fetches that ID through LoadAddress when it differs from the current value. The fetch
        /// ends back in this method with the same ID, so the second pass sees no change and does
        /// not fetch again. The ID, company and contact setters write into the current Address,
        /// which is replaced further down.
        /// </summary>
        public void SetAddress(AddressBookItem q)
        {
            AddressBookItem q1 = q;
            AddressID = q1.ID;
            Company = q1.Address.Company;
            Contact = q1.Address.Contact;
            if (Countries == null)
                Countries = new List<Country>();
            string c = "";
            string s = "";
            if (q1 != null && !string.IsNullOrEmpty(q1.Address.Country))
            {
                c = q1.Address.Country.Trim().ToUpper();
            }
            if (q1 != null && !string.IsNullOrEmpty(q1.Address.State))
            {
                s = q1.Address.State.Trim().ToUpper();
            }
            // A UK-national sender is pinned to GB whatever country the item carries. State is
            // applied only for US.
            if (IsSenderUKNational)
                c = "GB";
            // Both calls are queued on the dispatcher. They run after this method returns, and so
            // they act on the new Address assigned below.
            SetCountryCode(c);
            if (c == "US")
            {
                SetStateCode(s);
            }
            // The new Address takes its values from the item through the copy constructor. The
            // database ID is copied separately, and only when the item has one.
            Address address = new Address(q1);
            Address = address;
            if (q.DatabaseID.HasValue)
                Address.DatabaseID = q.DatabaseID.Value;
            // Rebuilds the ID, company and contact suggestion lists for this address type. The
            // lists appear later, once the UI thread runs the queued update.
            if (q.PELVAVIOAddressType != PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.None)
            {
                LoadAddresses(q.PELVAVIOAddressType);
            }
            // An item with no street line, city, company or contact counts as a new entry. The add
            // checkbox shows, except for CollectAndDeliver, and the update checkbox is hidden. Any
            // other item counts as an existing entry, which can be offered for update only when
            // CanEdit is true.
            if (q1 == null || (string.IsNullOrEmpty(q1.Address.Address1) &&
            string.IsNullOrEmpty(q1.Address.City) &&
            string.IsNullOrEmpty(q1.Address.Company) &&
            string.IsNullOrEmpty(q1.Address.Contact)
            ))
            {
                AddCheckboxVisible = q1.PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.CollectAndDeliver ? false : true;
                UpdateCheckboxVisible = false;
            }
            else
            {
                AddCheckboxVisible = false;
                UpdateCheckboxVisible = CanEdit ? true : false;
            }

            // The type is set on the new Address after it replaces the old one. The caption was
            // already built during that replacement. Account number editing is turned off only for
            // CollectAndDeliver items.
            Address.AddressType = EnumHelpers.ConvertBackPELVAVIOAddressType(q1.PELVAVIOAddressType);
            CanEditAccountNumber = q1.PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.CollectAndDeliver ? false : true;

        }

        public ObservableCollection<AddressBookItem> AddressBook
        {
            get { return _AddressBook; }
            set
            {
                _AddressBook = value;
                this.OnPropertyChanged("AddressBook");
            }
        }

        /// <summary>
        /// The comparison reads the old value through the getter, so the lookup has to run before
        /// the backing field changes. For example, with the current ID "ABC", typing "XYZ" calls
        /// LoadAddress("XYZ"). Typing "ABC" again, or an empty value, loads nothing. In every case
        /// the value is also written to Address.ID.
        /// </summary>
        public string AddressID
        {
            get { return _AddressID; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                   if (AddressID != value)
                       LoadAddress(value, Address.AddressType);
                _AddressID = value;
                Address.ID = value;
                this.OnPropertyChanged("AddressID");
            }
        }

        public ObservableCollection<string> AddressIDs { 
            get { return _AddressIDs; } 
            set { _AddressIDs = value; this.OnPropertyChanged("AddressIDs"); }
        }

        /// <summary>
        /// A company name starts a lookup only when contact and ID are both empty strings and no UK
        /// finder result is being applied. The backing fields start as null, and null does not
        /// equal "", so these lookups fire only after Clear or another assignment has set them to
        /// empty.
        /// </summary>
        public string Company
        {
            get { return _Company; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    if (Company != value && Contact == "" && AddressID == "" && !_LoadingAddress)
                        LoadAddress(value, Address.AddressType, "COMPANY");
                _Company = value;
                Address.CompanyName = value;
                this.OnPropertyChanged("Company");
            }
        }
        
        public ObservableCollection<string> Companies
        {
            get { return _Companies; }
            set { _Companies = value; this.OnPropertyChanged("Companies"); }
        }

        /// <summary>
        /// Works like the company lookup but matches on contact name, and needs company and ID to
        /// be empty. It does not check _LoadingAddress, because UKAddressFound never sets Contact.
        /// </summary>
        public string Contact
        {
            get { return _Contact; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    if (Contact != value && Company == "" && AddressID == "")
                        LoadAddress(value, Address.AddressType, "CONTACT");
                _Contact = value;
                Address.ContactName = value;
                this.OnPropertyChanged("Contact");
            }
        }

        public ObservableCollection<string> Contacts
        {
            get { return _Contacts; }
            set { _Contacts = value; this.OnPropertyChanged("Contacts"); }
        }

        /// <summary>
        /// Builds four parallel lists from the shared address book, keeping only entries of the
        /// requested type: items, IDs, companies and contacts. Each item carries only code,
        /// database ID, company and contact. That is enough for LoadAddress to match a typed value
        /// and then fetch the full record by database ID. A null shared book gives four empty
        /// lists.
        /// </summary>
        private void LoadAddresses(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes type)
        {
            var addrs = new ObservableCollection<string>();
            var companies = new ObservableCollection<string>();
            var contacts = new ObservableCollection<string>();
            var add = new ObservableCollection<AddressBookItem>();
            if (_SharedAddressBook != null)
            {
                foreach (AdressBookLookupItem k in _SharedAddressBook.Addresses)
                {
                    AddressBookItem q = new AddressBookItem();
                    q.ID = k.Code;
                    q.DatabaseID = k.ID;
                    q.Address.Company = k.Company;
                    q.Address.Contact = k.Contact;
                    if (k.PELVAVIOAddressType == type)
                    {
                        add.Add(q);
                        addrs.Add(q.ID);
                        companies.Add(q.Address.Company);
                        contacts.Add(q.Address.Contact);
                    }
                }
            }
            // The bound collections are swapped for new ones on the UI thread rather than changed
            // in place, so each swap raises a single property change.
            Application.Current.Dispatcher.BeginInvoke((Action)delegate()
            {
                AddressIDs = addrs;
                Companies = companies;
                Contacts = contacts;
                AddressBook = add;
            });
        }

        public bool AddressIDEnabled { get { return _AddressIDEnabled; } set { _AddressIDEnabled = value; this.OnPropertyChanged("AddressIDEnabled"); } }

        /// <summary>
        /// Turns a typed value into a database ID and fetches the full record in the background. By
        /// ID the match must be unique: no match returns silently, and two or more shows the
        /// multiple-address message and returns. By company or contact the first match wins. Only
        /// the typed value is trimmed and both sides are upper-cased, so typing " abc " matches a
        /// stored "ABC".
        /// </summary>
        private void LoadAddress(string code, Enums.PELVAVIOAddressTypes t, string field = "ID")
        {
            if (_AddressBook == null)
                return;
            if (string.IsNullOrEmpty(code))
                return;
            int? id = null;
            int Found = _AddressBook.Count(k => k.ID.ToUpper() == code.Trim().ToUpper());
            if (field.ToUpper() == "ID")
            {
                Found = _AddressBook.Count(k => k.ID.ToUpper() == code.Trim().ToUpper());
                if (Found == 1)
                    id = _AddressBook.Single(k => k.ID.ToUpper() == code.Trim().ToUpper()).DatabaseID;
                else
                {
                    if (Found > 1)
                    {
                        var title = Languages.Resources.Resources.Error_MultipleAddressTitle;
                        var msg = Languages.Resources.Resources.Error_MultipleAddresses;
                        _Commands.DisplayMessage(title, msg);
                    }
                    return;
                }
            }
            else if (field.ToUpper() == "COMPANY")
            {
                Found = _AddressBook.Count(k => k.Address.Company.ToUpper() == code.Trim().ToUpper());
                if (Found > 0)
                    id = _AddressBook.FirstOrDefault(k => k.Address.Company.ToUpper() == code.Trim().ToUpper()).DatabaseID;
                else
                    return;
            }
            else if (field.ToUpper() == "CONTACT")
            {
                Found = _AddressBook.Count(k => k.Address.Contact.ToUpper() == code.Trim().ToUpper());
                if (Found > 0)
                    id = _AddressBook.FirstOrDefault(k => k.Address.Contact.ToUpper() == code.Trim().ToUpper()).DatabaseID;
                else
                    return;
            }
            // The fetch runs off the UI thread. If Get throws, the exception is kept and q stays
            // the blank item created here, so the continuation still passes that blank item on
            // before it logs the message.
            AddressBookItem q = new AddressBookItem();
            Exception exOutput = null;
            Task.Run(
               () =>
               {
                   try
                   {
                       q = _AddressProvider.Get(id.Value);
                       q.PELVAVIOAddressType = EnumHelpers.ConvertPELVAVIOAddressType(t);
                   }
                   catch (Exception ex)
                   {
                       exOutput = ex;
                   }
               })
              .ContinueWith((antecedent) =>
              {
                  // The result goes through the payload overload with this screen's own ID. It is
                  // therefore applied on the dispatcher in the same way as an external search
                  // result.
                  SetAddress(new PELVAVIOAddressesSearchSendToScreenPayload()
                  {
                      Address = q,
                      ScreenID = SCREEN_ID,
                      ModuleGUID = ""
                  });
                  if (exOutput != null)
                  {
                      var methodname = MethodBase.GetCurrentMethod().Name;
                      _Logger.Log(methodname
                                  + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Logging.Priority.None, 0, Logging.TraceEventType.Information);
                  }
              }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Queued on the dispatcher, so the country changes after the caller has finished. The
        /// match is exact and case-sensitive. A code that is not in Countries leaves the selection
        /// unchanged. SetAddress upper-cases its code before calling; the other callers pass the
        /// code as they received it.
        /// </summary>
        private void SetCountryCode(string cntyCode)
        {
            _dispatcher.BeginInvoke((Action)(() =>
            {
                if (Countries.Count(k => k.Code == cntyCode) > 0)
                    SelectedCountry = Countries.First(k => k.Code == cntyCode);
            }));
        }

        /// <summary>
        /// Writes the raw code to Address.State first, then selects the matching State if the
        /// current list contains it. The SelectedState setter writes the code again only when it is
        /// not numeric.
        /// </summary>
        private void SetStateCode(string stateCode)
        {
            _dispatcher.BeginInvoke((Action)(() =>
            {
                Address.State = stateCode;
                if (States != null && States.Count(k => k.Code == stateCode) > 0)
                    SelectedState = States.FirstOrDefault(k => k.Code == stateCode);
            }));
        }

        /// <summary>
        /// Each command here is created on first access, reused afterwards, and always executable.
        /// From the returns flow the search covers all address types (NONE) instead of only the
        /// current one.
        /// </summary>
        public ICommand SearchAddressCommand
        {
            get
            {
                if (_SearchAddressCommand == null)
                {
                    _SearchAddressCommand = new RelayCommand(param =>
                    {
                        if (FromReturns)
                            SearchAddress(Enums.PELVAVIOAddressTypes.NONE);
                        else
                            SearchAddress(Address.AddressType);
                    },
                    param => { return true; });
                }
                return _SearchAddressCommand;
            }
        }

        public bool CanEdit
        {
            get { return _CanEdit; }
            set
            {
                _CanEdit = value;
                this.OnPropertyChanged("CanEdit");
            }
        }

        public bool CanEditAccountNumber
        {
            get { return _CanEditAccountNumber; }
            set
            {
                _CanEditAccountNumber = value;
                this.OnPropertyChanged("CanEditAccountNumber");
            }
        }

        private void SearchAddress(Enums.PELVAVIOAddressTypes t)
        {
            ITNTAddressBookLookup addrIUP = _Container.Resolve<ITNTAddressBookLookup>();
            // SelectedCountry must not be null here. Its code and the UK-national flag are passed
            // to the search form along with SCREEN_ID, the tag that SetAddress(payload) checks
            // when a result comes back.
            addrIUP.DisplaySearchForm(EnumHelpers.ConvertPELVAVIOAddressType(t), SCREEN_ID, SelectedCountry.Code, IsSenderUKNational, false , false);
        }

        /// <summary>
        /// The type is applied to the current Address before SetAddress(item) replaces it. The
        /// AddressID lookup that SetAddress triggers therefore uses the incoming address type, not
        /// the previous one.
        /// </summary>
        private void SetAddress(PELVAVIOAddressesSearchSendToScreenPayload t)
        {
            if (t.ScreenID == SCREEN_ID)
            {
                _dispatcher.BeginInvoke(
                    (Action)(() =>
                    {
                        Address.AddressType = EnumHelpers.ConvertBackPELVAVIOAddressType(t.Address.PELVAVIOAddressType);
                        SetAddress(t.Address);
                    }
                    ));
            }
        }

        /// <summary>
        /// There are two account-number flags, one per state layout. AccountNumberAllowed is for
        /// the fixed state pick-list and AccountNumberAllowed2 is for free-text state. Both require
        /// a Sender or Receiver address, and since they test opposite values of StateEditable, at
        /// most one is true.
        /// </summary>
        private void SetAccountNumberVisibility()
        {
            if (_Address != null && !StateEditable && (_Address.AddressType == Enums.PELVAVIOAddressTypes.Sender || _Address.AddressType == Enums.PELVAVIOAddressTypes.Receiver))
                AccountNumberAllowed = true;
            else
                AccountNumberAllowed = false;
            if (_Address != null && StateEditable && (_Address.AddressType == Enums.PELVAVIOAddressTypes.Sender || _Address.AddressType == Enums.PELVAVIOAddressTypes.Receiver))
                AccountNumberAllowed2 = true;
            else
                AccountNumberAllowed2 = false;
        }

        /// <summary>
        /// Uses the same two-layout split as the account number flags, for AlternateDelivery and
        /// Receiver addresses. ShowMobilePhone and ShowMobilePhone2 are never true together.
        /// </summary>
        private void SetMobilePhoneVisibility()
        {
            if (_Address != null && !StateEditable && (_Address.AddressType == Enums.PELVAVIOAddressTypes.AlternateDelivery || _Address.AddressType == Enums.PELVAVIOAddressTypes.Receiver))
                ShowMobilePhone = true;
            else
                ShowMobilePhone = false;
            if (_Address != null && StateEditable && (_Address.AddressType == Enums.PELVAVIOAddressTypes.AlternateDelivery || _Address.AddressType == Enums.PELVAVIOAddressTypes.Receiver))
                ShowMobilePhone2 = true;
            else
                ShowMobilePhone2 = false;
        }

        /// <summary>
        /// Runs on every property change of the current Address and recomputes all derived flags
        /// from its state. The flags cover account number and mobile phone visibility, UK postal
        /// search (GB only), whether country is editable, whether email shows, the checkboxes for
        /// senders, and whether the ID field is enabled.
        /// </summary>
        private void _Address_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetAccountNumberVisibility();
            SetMobilePhoneVisibility();
            if (_Address != null && _Address.Country == "GB")
            {
                UKPostalVisible = true;
            }
            else
            {
                UKPostalVisible = false;
            }

            // Country is locked for alternate delivery or pickup addresses, when editing is not
            // allowed, and for a UK-national sender, whose country SetAddress pins to GB.
            if (_Address.AddressType == Enums.PELVAVIOAddressTypes.AlternateDelivery || _Address.AddressType == Enums.PELVAVIOAddressTypes.AlternatePickup || !CanEdit || IsSenderUKNational)
                CountryEnabled = false;
            else
                CountryEnabled = true;

            if (_Address.AddressType == Enums.PELVAVIOAddressTypes.AlternatePickup)
                ShowEmail = false;
            else
                ShowEmail = true;

            // For a sender, every property change resets the checkboxes to update-only (subject to
            // CanEdit), replacing the choice SetAddress made.
            if (_Address != null && _Address.AddressType == Enums.PELVAVIOAddressTypes.Sender)
            {
                AddCheckboxVisible = false;
                UpdateCheckboxVisible = CanEdit ? true : false;
            }
            // The ID can be typed only while the address is still empty. Once anything is filled
            // in, the ID field is disabled.
            AddressIDEnabled = _Address.IsEmpty ? true : false;

            // A postal code change re-runs the city lookup with the current city. If that city is
            // in the returned list it stays selected, together with its routing.
            if (e.PropertyName == "PostalCode")
            {
                if (!string.IsNullOrEmpty(Address.Country))
                {
                    Country c = _Countries.First(k => k.Code == Address.Country);
                    if (c != null)
                    {
                        LookupCitySate(Address.City);
                    }
                }
            }
            
        }

        /// <summary>
        /// Opens the UK address finder with the current postal code filled in. UKAddressFound,
        /// which the constructor subscribes to UKAddressSelectedEvent, applies a chosen address.
        /// </summary>
        public ICommand UKPostalCommand
        {
            get
            {
                if (_UKPostalCommand == null)
                {
                    _UKPostalCommand = new RelayCommand(param =>
                    {
                        var v = _Container.Resolve<UKAddressFinderPopupViewModel>();
                        v.PostalCode = Address.PostalCode;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(v);
                    },
                    param => { return true; });
                }
                return _UKPostalCommand;
            }

        }

        /// <summary>
        /// Copies the finder's lines into the current Address and creates one first if none exists.
        /// _LoadingAddress is set around these writes so the Company assignment does not start an
        /// address-book lookup by company name. A null or empty business name leaves the company as
        /// it is, and a null payload is ignored.
        /// </summary>
        private void UKAddressFound(UKAddress td)
        {
            if (td != null)
            {
                _LoadingAddress = true;
                if (Address == null)
                    Address = new Address();
                Address.Address1 = td.Address1;
                Address.Address2 = td.Address2;
                Address.Address3 = td.Address3;
                Address.City = td.Town;
                Address.PostalCode = td.PostalCode;
                if (td.BusinessName != null && td.BusinessName != "")
                {
                    Address.CompanyName = td.BusinessName;
                    Company = td.BusinessName;
                }
                _LoadingAddress = false;
            }
        }

        /// <summary>
        /// True only while UKAddressFound is writing fields. The Company setter reads it to skip
        /// its lookup.
        /// </summary>
        private bool _LoadingAddress;

        /// <summary>
        /// US states are fetched from the location provider once and then kept in _FullStateList.
        /// Each call builds a new States collection and clears the selection. The list is sorted by
        /// name when the first code parses as an integer, otherwise by code. An empty list makes
        /// state free text with a blank State selected.
        /// </summary>
        private void FilterStateList()
        {
            if (_States == null)
                States = new ObservableCollection<State>();
            States.Clear();
            if (_FullStateList == null)
                _FullStateList = _CityService.State_Get("US");
            if (_FullStateList.Count() > 0)
            {
                int n = 0;
                if (int.TryParse(_FullStateList.FirstOrDefault().Code, out n))
                    States = new ObservableCollection<State>(_FullStateList.OrderBy(k => k.Name));
                else
                    States = new ObservableCollection<State>(_FullStateList.OrderBy(k => k.Code));
                SelectedState = null;
            }
            // This reads the backing field, which by this point is the newly built collection
            // whenever states were found.
            if (_States.Count == 0)
            {
                StateEditable = true;
                SelectedState = new State();
            }
            else
                StateEditable = false;
        }

        public bool IDFocused
        {
            get { return _IDFocused; }
            set
            {
                _IDFocused = value;
                this.OnPropertyChanged("IDFocused");
            }
        }

        public List<Country> Countries
        {
            get { return _Countries; }
            set { _Countries = value; this.OnPropertyChanged("Countries"); }
        }

        private void EditAddressPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Countries are sorted by code, and a placeholder with an empty code and the localized
        /// prompt is put at index 0; Clear selects that entry. Any failure, including a null
        /// provider after resolution failed, is rethrown with the location-provider message.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                Countries = _CityService.Country_Get().OrderBy(k => k.Code).ToList();
                Countries.Insert(0, new Country()
                {
                    Code = "",
                    Name = Languages.Resources.Resources.SelectCountry,
                    ZipCityLookup = false
                });
            }
            catch (Exception ex)
            {
                throw new Exception(Languages.Resources.Resources.LocationProviderMissing + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resolution errors are swallowed, leaving _CityService null. LoadCountryList, which the
        /// constructor calls next, then turns that into an exception.
        /// </summary>
        private void ResolveCityService()
        {
            _CityServiceEnabled = false;
            try
            {
                _CityService = _Container.Resolve<ILocationProvider>();
                _CityServiceEnabled = _CityService != null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a lookup from the current address. It falls back to SelectedCountry when the
        /// address has no country, and to SelectedState when it has no state. The service call runs
        /// in the background. On the UI thread, a selected result is written into the address,
        /// country and state are selected again, and the city list is refreshed with the chosen
        /// city kept.
        /// </summary>
        private void SearchPostal()
        {
            var pst = _Container.Resolve<IPostalCodeService>("PELVAVIO");
            var result = new PostalCodeSelected();
            Exception exOutput = null;
            Task.Run(
                 () =>
            {
                try
                {
                    var q = new PostalCodeLookup();
                    // "[Select City]" is the placeholder row that LookupCitySate inserts, so it is
                    // sent as an empty city rather than as a real name.
                    q.CityName = Address.City == null || Address.City == "[Select City]" ? "" : Address.City;
                    q.CountryCode = !string.IsNullOrEmpty(Address.Country) ? Address.Country : SelectedCountry.Code;
                    q.PostalCode = Address.PostalCode == null ? "" : Address.PostalCode;
                    q.StateCode = Address.State == null ? (SelectedState.Code == null ? "" : SelectedState.Code) : Address.State;
                    q.CountryEnabled = this.CountryEnabled;
                    result = pst.Lookup(q);
                }
                catch (Exception e)
                {
                    exOutput = e;
                }
            }).ContinueWith((antecedent) =>
            {
                _dispatcher.BeginInvoke((Action)(() =>
                {
                    if (result.Selected)
                    {
                        // Null state, country and city from the service become empty strings. The
                        // postal code is taken exactly as returned.
                        Address.State = result.StateCode == null ? "" : result.StateCode;
                        Address.Country = result.CountryCode == null ? "" : result.CountryCode;
                        Address.City = result.CityName == null ? "" : result.CityName;
                        Address.PostalCode = result.PostalCode;
                        SetCountryCode(result.CountryCode);
                        SetStateCode(result.StateCode == null ? "" : result.StateCode);
                        LookupCitySate(result.CityName);
                    }
                }
                ));
                // This log call runs as soon as the dispatcher work has been queued. It does not
                // wait for that work to finish.
                if (exOutput != null)
                {
                    var methodname = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(methodname 
                                + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Logging.Priority.None, 0, Logging.TraceEventType.Information);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Fetches cities for the selected country and postal code. On the UI thread it fills
        /// CityNames and copies a city name and four depot routing values into the address: from
        /// originalCity when it is in the list (case-insensitive), otherwise from the first row.
        /// The outer catch covers only the synchronous setup. Background failures are logged and
        /// shown as a message, and CityNames is left unchanged.
        /// </summary>
        public void LookupCitySate(string originalCity = "")
        {
            try
            {
                string postalCode = Address.PostalCode == null ? "" : Address.PostalCode;
                string country = "";
                if (SelectedCountry != null)
                    country = SelectedCountry.Code == null ? "" : SelectedCountry.Code;
                var c = new CitySearchCriteria();
                c.CountryCode = country;
                c.PostalCode = postalCode;

                List<City> ci = new List<City>();
                City defaultCity = null;
                Exception ex1 = null;
                Task.Run(() =>
                    {
                        try
                        {
                            ci = _CityService.GetCities(c);
                            // With more than one city, a "[Select City]" row carrying the first
                            // city's state is put first. For example, two results plus
                            // originalCity "springfield" give [Select City], Springfield,
                            // Shelbyville, and the address ends on Springfield with its routing.
                            // No row is added if the service already returned one.
                            if (ci.Count > 1)
                            {
                                if (!ci.Any(k=>k.CityName=="[Select City]"))
                                {
                                    defaultCity = new City()
                                    {
                                        CountryCode = country,
                                        StateCode = ci[0].StateCode,
                                        StateID = ci[0].StateID,
                                        StateName = ci[0].StateName,
                                        CityName = "[Select City]"
                                    };
                                    ci.Insert(0, defaultCity);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            ex1 = ex;
                        }


                    }).ContinueWith((antecedent) => _dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (ex1 != null)
                        {
                            string title = "City/State Lookup Error", e = ex1.Message;
                            _Logger.Log(title + e, "PELVAVIO Shipping", Logging.Priority.None, 0, Logging.TraceEventType.Information);
                            _Commands.DisplayMessage(title, e);
                        }
                        else
                        {
                            CityNames = ci;
                            // c.PostalCode holds the code captured when the lookup started. It is
                            // written back only when it differs, which avoids raising PostalCode
                            // and re-entering this lookup from the Address handler.
                            if (Address.PostalCode != c.PostalCode)
                            {
                                Address.PostalCode = c.PostalCode;
                            }
                            if (CityNames.Count > 0)
                            {
                                // For US results the state list is re-sorted by display name, and
                                // the state of the first row is selected. When there were several
                                // cities the first row is the placeholder, which carries the first
                                // real city's state.
                                if (CityNames[0].StateCode != "" && Address.Country == "US")
                                {
                                    States = new ObservableCollection<State>(States.OrderBy(k => k.DisplayName));
                                    if (States != null && States.Count(k => k.Code == CityNames[0].StateCode) > 0)
                                        SelectedState = States.First(k => k.Code == CityNames[0].StateCode);
                                }
                                Address.City = CityNames[0].CityName;
                                Address.Routing.DomDestinationDepotAlpha = CityNames[0].DomDestinationDepotAlpha;
                                Address.Routing.DomDestinationDepotNumeric = CityNames[0].DomDestinationDepotNumeric;
                                Address.Routing.DomOriginDepotAlpha = CityNames[0].DomOriginDepotAlpha;
                                Address.Routing.DomOriginDepotNumeric = CityNames[0].DomOriginDepotNumeric;
                            }

                            // A city that is not in the returned list leaves the first row's
                            // city and routing in place.
                            if (originalCity != null && originalCity.Trim() != "" && CityNames.Any(k => k.CityName.ToUpper() == originalCity.ToUpper()))
                            {
                                Address.City = CityNames.FirstOrDefault(k => k.CityName.ToUpper() == originalCity.ToUpper()).CityName;
                                Address.Routing.DomDestinationDepotAlpha = CityNames.First(k => k.CityName.ToUpper() == originalCity.ToUpper()).DomDestinationDepotAlpha;
                                Address.Routing.DomDestinationDepotNumeric = CityNames.First(k => k.CityName.ToUpper() == originalCity.ToUpper()).DomDestinationDepotNumeric;
                                Address.Routing.DomOriginDepotAlpha = CityNames.First(k => k.CityName.ToUpper() == originalCity.ToUpper()).DomOriginDepotAlpha;
                                Address.Routing.DomOriginDepotNumeric = CityNames.First(k => k.CityName.ToUpper() == originalCity.ToUpper()).DomOriginDepotNumeric;
                            }

                            OnPropertyChanged("CityNames");
                        }
                    })), TaskContinuationOptions.OnlyOnRanToCompletion);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs the postal code service lookup and applies a selected result through SearchPostal.
        /// </summary>
        public ICommand PostalCommand
        {
            get
            {
                if (_PostalCommand == null)
                {
                    _PostalCommand = new RelayCommand(param =>
                    {
                        SearchPostal();
                    },
                    param => { return true; });
                }
                return _PostalCommand;
            }
        }

        /// <summary>
        /// Resets to a blank address of the same type and leaves the popup open.
        /// </summary>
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
                    param => { return true; });
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Lets the user pick a country through the lookup service and applies the choice through
        /// SetCountryCode.
        /// </summary>
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand(param =>
                    {
                        SearchCountry();
                    },
                    param => { return true; });
                }
                return _CountryCommand;
            }
        }

        /// <summary>
        /// Closes without writing to the address book and without publishing anything.
        /// </summary>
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
                    param => { return true; });
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Saves and publishes the address to the owning screen, then clears the popup.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        Save();
                    },
                    param => { return true; });
                }
                return _SaveCommand;
            }
        }

        private bool _CityServiceEnabled;
        private ILocationProvider _CityService;
        /// <summary>
        /// Cached US state list. It is filled on the first US selection and reused by every later
        /// FilterStateList call.
        /// </summary>
        private List<State> _FullStateList;
        private List<Country> _Countries;
        private bool _ShowEmail;
        private bool _FromReturns;
        private bool _IsSenderUKNational;
        private bool _IDFocused;
        private Address _Address;
        private IDispatcher _dispatcher;
        private ObservableCollection<State> _States;
        private bool _StateEditable;
        private State _State;
        private Country _SelectedCountry;
        private bool _AccountNumberAllowed;
        private List<City> _CityNames;
        private IApplicationCommands _Commands;
        private ISharedAddressBook _SharedAddressBook;
        private IAdddressBookProvider2 _AddressProvider;
        private ITNTShipmentValidation _ShipmentValidation;
		private bool _AddCheckboxVisible;
		private bool _UpdateCheckboxVisible;
        private bool _DisplayLabels = true;
        private bool _DisplayWatermark = true;
        private bool _AddAddress;
        private bool _UpdateAddress;
        private string _ShipScreenUniqueID;
        private bool _AccountNumberAllowed2;
        private bool _UKPostalVisible;
        private bool _EmailNotify;
        private bool _CountryEnabled;
        private bool _ShowMobilePhone;
        private bool _ShowMobilePhone2;
        private ObservableCollection<AddressBookItem> _AddressBook;
        private string _AddressID;
        private ObservableCollection<string> _AddressIDs;
        private string _Company;
        private ObservableCollection<string> _Companies;
        private string _Contact;
        private ObservableCollection<string> _Contacts;
        private bool _AddressIDEnabled;
        private RelayCommand _SearchAddressCommand;
        private bool _CanEdit;
        private bool _CanEditAccountNumber;
        private RelayCommand _UKPostalCommand;
        private RelayCommand _PostalCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CountryCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
        /// <summary>
        /// Removes the handler that the constructor attached to this object's own PropertyChanged
        /// event.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged -= EditAddressPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Builds the caption from localized strings, for example Edit + Sender + Address for a
        /// sender. A type without a case leaves the middle empty, which gives two spaces between
        /// the words. It is called only from the Address setter, so a type assigned later to the
        /// same object is not shown until the next replacement.
        /// </summary>
        private void UpdateCaption()
        {
            this.Caption = Languages.Resources.Resources.Edit + " ";
            if(Address != null)
            {
                switch(Address.AddressType)
                {
                    case Enums.PELVAVIOAddressTypes.AlternateDelivery:
                        Caption += Languages.Resources.Resources.AddressType_AlternateDelivery;
                        break;

                    case Enums.PELVAVIOAddressTypes.AlternatePickup:
                        Caption += Languages.Resources.Resources.AddressType_AlternatePickup;
                        break;

                    case Enums.PELVAVIOAddressTypes.Receiver:
                        Caption += Languages.Resources.Resources.AddressType_Recipient;
                        break;

                    case Enums.PELVAVIOAddressTypes.Sender:
                        Caption += Languages.Resources.Resources.AddressType_Sender;
                        break;
                }
            }

            Caption = Caption + " " + Languages.Resources.Resources.Address;
        }

        /// <summary>
        /// The order matters. ID, company and contact are blanked while the old Address is still
        /// current, so the setters write into the object about to be dropped, and because each
        /// value is empty no lookup fires. Country then resets to the first entry. A new Address
        /// keeps the old type, and a locked country is restored from the old address through the
        /// dispatcher.
        /// </summary>
        private void Clear()
        {
            Address a = Address;
            AddressID = "";
            Company = "";
            Contact = "";
            UpdateCheckboxVisible = false;
            AddCheckboxVisible = true;
            if (Countries.Count > 0)
                SelectedCountry = Countries[0];
            else
                SelectedCountry = null;
            Address = new Address();
            Address.AddressType = a.AddressType;
            if(!CountryEnabled)
                SetCountryCode(a.Country);
            
            EmailNotify = false;
        }

        /// <summary>
        /// The address is replaced before Clear runs, so Clear takes its type and country from a
        /// new blank Address instead of the one being edited.
        /// </summary>
        private void Cancel()
        {
            Address = new Address();
            this.WindowState = PopupWindowState.Closed;
            Clear();
        }

        /// <summary>
        /// Does nothing when no logger was injected. By default it logs at low priority as
        /// information.
        /// </summary>
        private void Log(string message, Logging.Priority priority = Logging.Priority.Low, Logging.TraceEventType trace = Logging.TraceEventType.Information, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Shipping", priority, logNumber, trace);
            }
        }
        
        /// <summary>
        /// Copies the selected country, and the selected state when a state list exists, into the
        /// address. Only when Add or Update was ticked does it build an address-book item and write
        /// it. Integrations can cancel that write through the before event. Errors while writing
        /// are shown as a message and do not stop the address being published to the screen.
        /// </summary>
        private void Save()
        {
            IAdddressBookProvider2 _dataprovideraddressbook = _Container.Resolve<IAdddressBookProvider2>();
            AddressBookItem q = new AddressBookItem();
            if (SelectedCountry != null)
                Address.Country = SelectedCountry.Code;
            if (States != null && States.Count > 0)
            {
                if (SelectedState != null)
                    Address.State = SelectedState.Code;
            }
            Address.Enabled = true;
            if (AddAddress || UpdateAddress)
            {
                try
                {
                    q.PELVAVIOAddressType = EnumHelpers.ConvertPELVAVIOAddressType(Address.AddressType);
                    q.ID = Address.ID;
                    q.PELVAVIOAccountNumber = Address.AccountNumber;
                    q.PELVAVIOAccountType = EnumHelpers.ConvertPELVAVIOAccountType(Address.AccountType);
                    q.Address.Address1 = Address.Address1;
                    q.Address.Address2 = Address.Address2;
                    q.Address.Address3 = Address.Address3;
                    q.Address.City = Address.City;
                    q.Address.Company = Address.CompanyName;
                    q.Address.Contact = Address.ContactName;
                    q.Address.Country = Address.Country;
                    q.Address.PostalCode = Address.PostalCode;
                    // State is stored in the item only for US, Canada and Mexico. For any other
                    // country the item's state is left as it was created.
                    if (Address.Country == "US" || Address.Country == "CA" || Address.Country == "MX")
                        q.Address.State = Address.State;
                    q.PhoneNumber.PhoneNumber = Address.Telephone;
                    q.TaxID = Address.TaxID;
                    q.Email.Address = Address.EmailAddress;
                    q.DatabaseID = Address.DatabaseID;
                    q.CellPhoneNumber.PhoneNumber = Address.CellPhoneNumber;
                    bool save = true;
                    var d = new Dictionary<string, object>();
                    d.Add("Object", q);
                    d.Add("ADDRESS_TYPE", Address.AddressType);
                    // The dictionary passes the item and the address type to the integration
                    // hooks. A false result cancels the write and the after event, but not the
                    // publish further down.
                    var result = _LinkIntegration.FireBeforeEvent(d, "PELVAVIO_BEFORE_ADDRESS_BOOK_UPDATED");
                    if (!result)
                    {
                        Log("update address book canceled by integration");
                        save = false;
                    }
                    if (save)
                    {
                        // When the update checkbox is visible, the stored row with this DatabaseID
                        // is deleted and a new row inserted. The returned ID therefore replaces
                        // the old one and is copied back into the address.
                        if (UpdateCheckboxVisible)
                        {
                            var olditem = _dataprovideraddressbook.Get(q.DatabaseID.Value);
                            if (olditem != null)
                                _dataprovideraddressbook.Delete(olditem.DatabaseID.Value);
                        }
                        q.DatabaseID = _dataprovideraddressbook.Insert(q, null, null);
                        _LinkIntegration.FireAfterEvent(d, "pelvavio_AFTER_ADDRESS_BOOK_UPDATE");
                    }
                }
                catch (Exception exc)
                {
                    Message m = new Message()
                    {
                        Title = Languages.Resources.Resources.ErrorUpdatingAddressBook,
                        MessageContents = exc.Message
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }

            }
            // Only an item that received a database ID changes the address's DatabaseID.
            if(q.DatabaseID.HasValue)
                Address.DatabaseID = q.DatabaseID.Value;

            this.WindowState = PopupWindowState.Closed;
            // The returns flow gets its own event and no email-notify flag. Both payloads carry
            // ShipScreenUniqueID to identify the target shipping view.
            if (FromReturns)
            {
                _EventAggregator.GetEvent<UpdateReturnAddressEvent>().Publish(new PELVAVIO.Shipping.GUI.Events.UpdateAddressPayload()
                {
                    Address = this.Address,
                    AddressType = this.Address.AddressType,
                    ShippingViewUniqueID = this.ShipScreenUniqueID
                });
            }
            else
            {
                _EventAggregator.GetEvent<UpdateAddressEvent>().Publish(new PELVAVIO.Shipping.GUI.Events.UpdateAddressPayload()
                {
                    Address = this.Address,
                    AddressType = this.Address.AddressType,
                    ShippingViewUniqueID = this.ShipScreenUniqueID,
                    EmailNotify = this.EmailNotify
                });
            }

            // Clear runs only after publishing, and it resets the popup for the next address.
            Clear();
        }

        /// <summary>
        /// The result starts marked as canceled, so a service that throws leaves that default in
        /// place.
        /// </summary>
        private void SearchCountry()
        {
            ICountryLookupService svc = _Container.Resolve<ICountryLookupService>();
            var c = new CountryLookupInformation();
            c.Canceled = true;
            Task.Run(() =>
            {
                try
                {
                    c = svc.FindCountry();
                }
                catch (Exception)
                {
                }
            }).ContinueWith((antecedent) =>
            {
                // The continuation does not check Canceled. It passes the returned code, with null
                // turned into an empty string, to SetCountryCode, which changes the selection only
                // when Countries has an entry with exactly that code.
                SetCountryCode(c.CountryCode == null ? "" : c.CountryCode);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }
    }

}
