/*
 * A WPF popup view model for editing one address. On close it publishes the address as either the
 * current sender's LTL shipping address or a third-party billing address, depending on the
 * ThirdPartyAccount flag. Property setters chain into one another: setting Country reloads the
 * state list, setting PostalCode starts a city lookup, and choosing a third-party account ID fills
 * the form from the loaded accounts. BackgroundWorker instances fetch accounts, cities and postal
 * lookups, and their completion handlers write the results back into the bound properties.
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
using PriraVik.Desktop.Shipping.Services;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.BusinessObjects.Shipping;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Popup view model whose bound properties form the address being edited; the three commands
    /// validate and publish it, reset it, or close the popup.
    /// </summary>
    public class LTLBillingAddressPopupViewModel : PopupViewModelBase, ILTLBillingAddressPopupViewModel
    {
        #region Public Properties
        private string _IDFieldLabelText = null;
        /// <summary>
        /// Caption for the ID field; the ThirdPartyAccount setter switches it between the
        /// third-party and sender wording.
        /// </summary>
        public string IDFieldLabelText
        {
            get { return _IDFieldLabelText; }
            set { _IDFieldLabelText = value; OnPropertyChanged("IDFieldLabelText"); }
        }

        private List<Sender> _Senders = null;
        public List<Sender> Senders
        {
            get { return _Senders; }
            set
            {
                _Senders = value;
                OnPropertyChanged("Senders");
            }
        }

        private Sender _Sender = null;
        /// <summary>
        /// Setting a sender copies the matching entry from Senders into the form by name. In the
        /// constructor, Senders is still null at this assignment, so LoadSender returns without
        /// touching any field.
        /// </summary>
        public Sender Sender
        {
            get { return _Sender; }
            set
            {
                _Sender = value;
                OnPropertyChanged("Sender");
                LoadSender(value.Name);
            }
        }

        /// <summary>
        /// Copies the first sender in Senders whose Name equals senderID into the form fields. If
        /// nothing matches, the fields are left unchanged. SetCountry goes through the Country
        /// setter, which reloads States. PostalCode is assigned last, so its city lookup runs
        /// against the country just chosen.
        /// </summary>
        private void LoadSender(string senderID)
        {
            if (Senders == null || Senders.Count == 0)
                return;
            Sender selectedSender = Senders.FirstOrDefault(k => k.Name == senderID);

            if (selectedSender != null)
            {
                AccountNumber = selectedSender.AccountNumber;
                CompanyName = selectedSender.Company;
                ContactName = selectedSender.Contact;
                Address1 = selectedSender.Address1;
                Address2 = selectedSender.Address2;
                City = selectedSender.City;
                SetState(selectedSender.State);
                SetCountry(selectedSender.Country);
                PostalCode = selectedSender.PostalCode;
                PhoneNumber = selectedSender.PhoneNumber.PhoneNumber;
            }
        }

        private string _ThirdPartyAccountID = null;
        /// <summary>
        /// Picking an ID loads that account before the new value is stored. Example: the field
        /// holds "[Select]" and the user picks "A1". LoadThirdPartyAccount("A1") calls Clear, which
        /// sets this property to "[Select]"; that matches the stored field, so nothing reloads. The
        /// account's fields are then filled in, and finally the field becomes "A1".
        /// </summary>
        public string ThirdPartyAccountID
        {
            get { return _ThirdPartyAccountID; }
            set
            {
                if (_ThirdPartyAccountID != value)
                    LoadThirdPartyAccount(value);
                _ThirdPartyAccountID = value;
                OnPropertyChanged("ThirdPartyAccountID");
            }
        }

        private bool _ThirdPartyAccount = false;
        /// <summary>
        /// True switches the popup to third-party mode and starts loading the user's third-party
        /// accounts in the background. False restores the sender wording but keeps any accounts
        /// already loaded.
        /// </summary>
        public bool ThirdPartyAccount
        {
            get { return _ThirdPartyAccount; }
            set { _ThirdPartyAccount = value; OnPropertyChanged("ThirdPartyAddress");
                if (value)
                {
                    BillingAddressHeader = "Third Party Billing Address";
                    IDFieldLabelText = "Third Party Account ID";
                    LoadThirdPartyAccounts();
                }
                else
                {
                    BillingAddressHeader = "LTL Shipping Address";
                    IDFieldLabelText = "Sender ID";
                }
                
                }
        }

        /// <summary>
        /// Accounts available for third-party billing, sorted by name once LoadThirdPartyAccounts
        /// finishes; the source for LoadThirdPartyAccount.
        /// </summary>
        private List<ThirdPartyAccount> _ThirdPartyAccounts = null;
        public List<ThirdPartyAccount> ThirdPartyAccounts
        {
            get { return _ThirdPartyAccounts; }
            set
            {
                _ThirdPartyAccounts = value;
                OnPropertyChanged("ThirdPartyAccounts");
            }
        }

        /// <summary>
        /// Names offered in the ID picker, with "[Select]" at index 0 once loading completes; Clear
        /// selects index 0.
        /// </summary>
        private List<string> _ThirdPartyAccountIDList = null;
        public List<string> ThirdPartyAccountIDList
        {
            get { return _ThirdPartyAccountIDList; }
            set
            {
                _ThirdPartyAccountIDList = value;
                OnPropertyChanged("ThirdPartyAccountIDList");
            }
        }

        private string _BillingAddressID = null;
        public string BillingAddressID
        {
            get { return _BillingAddressID; }
            set
            {
                _BillingAddressID = value;
                OnPropertyChanged("AddressID");
            }
        }

        private string _City = null;
        public string City
        {
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }

        private string _CompanyName = null;
        public string CompanyName
        {
            get { return _CompanyName; }
            set
            {
                _CompanyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        private string _Address1 = null;
        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }

        private string _Address2 = null;
        public string Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }

        private string _PostalCode = null;
        /// <summary>
        /// Each postal code change starts LookupCitySate with the current City as the preferred
        /// match. If the service returns that city, the lookup keeps it instead of replacing it
        /// with the first result.
        /// </summary>
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
                LookupCitySate(City ?? "");
            }
        }

        private string _AccountNumber = null;
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        private string _PhoneNumber = null;
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }

        private bool _SaveNewBillingAddress = false;
        public bool SaveNewBillingAddress
        {
            get { return _SaveNewBillingAddress; }
            set
            {
                _SaveNewBillingAddress = value;
                OnPropertyChanged("SaveNewBillingAddress");
            }
        }

        /// <summary>
        /// Plain property with no change notification; the constructor sets it to NONE.
        /// </summary>
        private FreightPayorRoleType _PayorRoleType; 
        public FreightPayorRoleType PayorRoleType
        {
            get { return _PayorRoleType; }
            set { _PayorRoleType = value; }
        }



        #endregion

        #region Constructor(s)
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Passes "Update Address", "Shipping" and "LTLBillingAddress" to the base popup, which
        /// starts closed. All collections are created before Clear runs, because Clear reads
        /// ThirdPartyAccountIDList.Count and States.Count. Setting Countries here calls
        /// CountryChanged, which returns early because Country is still null.
        /// </summary>
        public LTLBillingAddressPopupViewModel(ILTLBillingAddressPopupView view, IEventAggregator eventAggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Update Address",
           "Shipping", "LTLBillingAddress", PopupWindowState.Closed)
        {
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            //non hasValue types must be instantiated before clear
            Sender = new PriraVik.BusinessObjects.Sender();
            Senders = new List<Sender>();
            States = new ObservableCollection<State>();
            Countries = new List<Country>();
            ThirdPartyAccounts = new List<BusinessObjects.ThirdPartyAccount>();
            ContactName = "";
            PayorRoleType = FreightPayorRoleType.NONE;
            SaveNewBillingAddress = false;

            //hasValue types should be instatiated here
            ThirdPartyAccountIDList = new List<string>();
            
            // If the container cannot resolve ICityService, the popup still builds; city lookups
            // are then skipped instead of failing construction.
            try
            {
                _CityService = _container.Resolve<ICityService>();

                _CityServiceEnabled = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                _CityServiceEnabled = false;
            }
            // Clear sets Country to US, which loads the US state list through ILocationProvider
            // and selects its "Select" placeholder.
            Clear();
        }



        #endregion Constructor(s)

        #region CityService
        /// <summary>
        /// Set by the constructor; false means LookupCitySate does nothing after its postal-code
        /// check.
        /// </summary>
        private bool _CityServiceEnabled;
        private ICityService _CityService;

        /// <summary>
        /// Cities returned by the last lookup. When more than one city came back, a "[Select City]"
        /// entry sits first.
        /// </summary>
        private List<City> _CityNames = null;
        public List<City> CityNames
        {
            get { return _CityNames; }
            set { _CityNames = value; OnPropertyChanged("CityNames"); }
        }

        /// <summary>
        /// For US, BR, MX and CA, an empty postal code clears the city list and City without
        /// calling the service. Other countries are looked up even with no postal code. Any
        /// exception raised while setting up the lookup is swallowed, and the fields stay as they
        /// were.
        /// </summary>
        public void LookupCitySate(string originalCity = "")
        {

            try
            {
                string country = "";
                string postalCode = PostalCode ?? "";

                if (Country != null && Country.Code != null)
                    country = Country.Code;
                switch (country.ToUpper())
                {
                    case "US":
                    case "BR":
                    case "MX":
                    case "CA":
                        if (postalCode == null || postalCode.Length < 1)
                        {
                            CityNames = new List<City>();
                            City = "";
                            return;
                        }
                        break;
                }


                if (_CityServiceEnabled)
                {
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = true;

                    var c = new CitySearchCriteria();
                    c.CountryCode = country;
                    c.PostalCode = postalCode;
                    List<City> ci = new List<City>();
                    City defaultCity = null;
                    // Runs on the worker thread. If the service throws, ci stays the empty list,
                    // so the completion handler empties CityNames and leaves City as it was. The
                    // error text is shown through DisplayMessageEvent.
                    bw.DoWork += (s, args) =>
                    {
                        try
                        {
                            ci = _CityService.Get(c);
                            // Example: a postal code that maps to cities A and B in state X gives
                            // the list "[Select City]", A, B. The placeholder copies state X from
                            // the first result, so the state can still be set before a city is
                            // picked.
                            if (ci.Count > 1)
                            {
                                defaultCity = new PriraVik.BusinessObjects.City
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
                        catch (Exception ex)
                        {

                            Message message = new Message { Title = "City/State Lookup Error", MessageContents = ex.Message.ToString() };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    };

                    // Selects the first entry's state when it has a code, then its city name: the
                    // single city, or "[Select City]" when there are several.
                    bw.RunWorkerCompleted += (s, args) =>
                    {
                        CityNames = ci;
                        if (CityNames.Count > 0)
                        {
                            if (CityNames[0].StateCode != "")
                            { SetState(CityNames[0].StateCode); }

                            City = CityNames[0].CityName;
                        }

                        // Example: originalCity "a" matches the returned "A" case-insensitively,
                        // so City becomes "A", the upper-cased original, rather than the first
                        // entry.
                        if (originalCity != null && originalCity.Trim() != "")
                            if (CityNames.Where(k => k.CityName.ToUpper() == originalCity.ToUpper()).Count() > 0)
                                City = originalCity.ToUpper();
                        OnPropertyChanged("CityNames");
                    };

                    bw.RunWorkerAsync();
                }
            }
            catch (Exception)
            { }

        }
        #endregion CityService

        #region Validation Logic
        /// <summary>
        /// Returns "" when nothing is missing. Otherwise it returns the intro line followed by one
        /// line per empty field. A State whose Code is "" is the "Select" placeholder from
        /// LoadStateList, so leaving it selected counts as missing. Telephone is required only in
        /// third-party mode.
        /// </summary>
        private string ValidateShippingAddress()
        {
            string messages = "";
            string introMessage = "The following fields are required:\n";

            if (Address1 == "")
                messages += "Address1\n";

            if (City == "")
                messages += "City\n";

            if (State.Code == "")
                messages += "State\n";

            if (PostalCode == "")
                messages += "Postal Code\n";

            if (Country.Code == "")
                messages += "Country\n";

            if (ThirdPartyAccount && PhoneNumber == "")
                messages += "Telephone";

            if (messages != "")
                messages = introMessage + messages;

            return messages;

        }
        #endregion Validation Logic

        #region Commands

        RelayCommand _CloseCommand;
        /// <summary>
        /// Created on first access and reused.
        /// </summary>
        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        //Validate
                        string errors = ValidateShippingAddress();
                        // On a validation failure the errors are shown and the popup stays open;
                        // it closes only after an address is published.
                        if (errors != "")
                        {
                            Message message = new Message { Title = "Save Error", MessageContents = errors };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                        else
                        {
                            if (!ThirdPartyAccount)
                            {
                                // Sender mode: the edits are written onto CloneObject's result
                                // from the current sender. They go into the first entry of
                                // AdditionalAccounts, so that list needs at least one entry. The
                                // alternate mailing address is enabled before the sender is
                                // published with UpdateLTLShippingAddressEvent.
                                var currentSender = _container.Resolve<ICurrentSender>();
                                Sender selectedSender = new Sender();
                                selectedSender = currentSender.CurrentSender.CloneObject();
                                selectedSender.AdditionalAccounts[0].ShippingAddress.Company = CompanyName;
                                selectedSender.AdditionalAccounts[0].ShippingAddress.Contact = ContactName;
                                selectedSender.AdditionalAccounts[0].ShippingAddress.Address1 = Address1;
                                selectedSender.AdditionalAccounts[0].ShippingAddress.Address2 = Address2;
                                selectedSender.AdditionalAccounts[0].ShippingAddress.City = City;
                                selectedSender.AdditionalAccounts[0].ShippingAddress.State = State.Code;
                                selectedSender.AdditionalAccounts[0].ShippingAddress.Country = Country.Code;
                                selectedSender.AdditionalAccounts[0].ShippingAddress.PostalCode = PostalCode;
                                selectedSender.AlternateMailingAddress.Enabled = true;
                                selectedSender.PhoneNumber.PhoneNumber = PhoneNumber;
                                _eventaggregator.GetEvent<UpdateLTLShippingAddressEvent>().Publish(selectedSender);
                            }
                            else
                            {
                                // Third-party mode: the form, including AccountNumber, is copied
                                // into an LTLThirdPartyAddress and published with
                                // UpdateLTLBillingAddressEvent.
                                LTLThirdPartyAddress ltlThirdPartyAddress = new LTLThirdPartyAddress();

                                ltlThirdPartyAddress.AccountNumber = AccountNumber;
                                ltlThirdPartyAddress.Address1 = Address1;
                                ltlThirdPartyAddress.Address2 = Address2;
                                ltlThirdPartyAddress.City = City;
                                ltlThirdPartyAddress.CompanyName = CompanyName;
                                ltlThirdPartyAddress.ContactName = ContactName;
                                ltlThirdPartyAddress.Country = Country.Code;
                                ltlThirdPartyAddress.Phone.Number = PhoneNumber;
                                ltlThirdPartyAddress.State = State.Code;
                                ltlThirdPartyAddress.Zip = PostalCode;

                                _eventaggregator.GetEvent<UpdateLTLBillingAddressEvent>().Publish(ltlThirdPartyAddress);
                            }

                            WindowState = PopupWindowState.Closed;

                        }
                    }, (param) => true);
                }

                return _CloseCommand;
            }
        }

        RelayCommand _ClearCommand;
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        Clear();
                    }, (param) => true);
                }

                return _ClearCommand;
            }
        }

        /// <summary>
        /// Resets the form to an empty US address. Country is set before PostalCode, so the postal
        /// setter's lookup sees US with no postal code and just clears CityNames and City.
        /// States[0] after the country load is the "Select" placeholder. If the list is still
        /// empty, State is left as it was.
        /// </summary>
        private void Clear()
        {
            // Selecting index 0 puts the ID picker back on its first entry, "[Select]" once
            // accounts have loaded. Since this runs inside LoadThirdPartyAccount, that assignment
            // only reloads when the stored ID differs.
            if (ThirdPartyAccountIDList.Count > 0)
                ThirdPartyAccountID = ThirdPartyAccountIDList[0];
            ContactName = "";
            CompanyName = "";
            Address1 = "";
            Address2 = "";
            PhoneNumber = "";
            Country = new Country("US", "United States", true);
            PostalCode = "";
            if (CityNames != null)
                CityNames.Clear();
            City = "";
            if (States.Count > 0)
                State = States[0];
            AccountNumber = "";
            SaveNewBillingAddress = false;

        }

        RelayCommand _CancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Closes without validating or publishing, so edits stay in the view model
                    // until the next Clear or load.
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }

                return _CancelCommand;
            }
        }

        #endregion Commands

        /// <summary>
        /// Fills the form only when exactly one loaded account has this name; "[Select]" or an
        /// unknown name changes nothing. Clear runs first so fields from a previously loaded
        /// account do not carry over.
        /// </summary>
        private void LoadThirdPartyAccount(string name)
        {
            //Return if no thirdpartyaccounts are loaded
            if (ThirdPartyAccounts == null)
                return;

            //Return if Name is null
            if (name == null || name == "")
                return;

            if (ThirdPartyAccounts.Count((k) => k.Name == name) == 1)
            {
                Clear();
                ThirdPartyAccount selectedAccount = ThirdPartyAccounts.Single((k) => k.Name == name);
                AccountNumber = selectedAccount.AccountNumber;
                Address1 = selectedAccount.Address.Address1;
                Address2 = selectedAccount.Address.Address2;
                City = selectedAccount.Address.City;
                CompanyName = selectedAccount.Address.Company;
                ContactName = selectedAccount.Address.Contact;
                PhoneNumber = selectedAccount.PhoneNumber.PhoneNumber;
                // Setting Country reloads States. If no single country or state matches, Single
                // throws and the catch leaves the rest of this block undone. In that case State
                // stays on the placeholder, or on the old value if Country also failed.
                try
                {
                    Country = Countries.Single(k => k.Code == selectedAccount.Address.Country);
                    State = States.Single(k => k.CountryCode == selectedAccount.Address.Country && k.Code == selectedAccount.Address.State);

                }
                catch (Exception)
                { }

                // Set last so the city lookup runs with the account's country and prefers the
                // account's city.
                PostalCode = selectedAccount.Address.PostalCode;
            }
        }

        /// <summary>
        /// Builds the user ID and group IDs for the provider query only when an authenticated user
        /// resolves. Otherwise it passes a null ID and an empty group list. Both lists are emptied
        /// before the worker starts, so the old entries vanish while the query runs.
        /// </summary>
        private void LoadThirdPartyAccounts()
        {
            int? UserId = null;
            List<int> groups = new List<int>();

            IUser user = null;

            user = _container.Resolve<IUser>();

            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    UserId = user.UserId;

                    foreach (Group p in user.Groups)
                        if (p.GroupId.HasValue)
                            groups.Add(p.GroupId.Value);
                }
            }

            //Clear the thirdpartyLists
            if (_ThirdPartyAccounts == null)
                ThirdPartyAccounts = new List<ThirdPartyAccount>();
            ThirdPartyAccounts.Clear();
            if (_ThirdPartyAccountIDList == null)
                _ThirdPartyAccountIDList = new List<string>();
            _ThirdPartyAccountIDList.Clear();



            var bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;



            // Replaces the backing field directly from the worker thread and sorts the accounts by
            // name. No change notification is raised here; the completion handler raises it
            // through the ID list.
            bw.DoWork += (object s, DoWorkEventArgs args) =>
            {
                var _ThirdPartyAccountProvider = _container.Resolve<IThirdPartyAccountProvider>();

                if (_ThirdPartyAccountProvider != null)
                {
                    _ThirdPartyAccounts = _ThirdPartyAccountProvider.Get(UserId, groups, true);
                    _ThirdPartyAccounts = _ThirdPartyAccounts.OrderBy(k => k.Name).ToList();
                }
            };

            // Prepends "[Select]" and assigns a fresh list so the picker sees a new instance.
            // Selecting index 0 goes through the ID setter, which loads nothing unless an account
            // is actually named "[Select]".
            bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
            {
                foreach (var tpa in _ThirdPartyAccounts)
                {
                    _ThirdPartyAccountIDList.Add(tpa.Name);
                }

                _ThirdPartyAccountIDList.Insert(0, "[Select]");
                ThirdPartyAccountIDList = new List<string>(_ThirdPartyAccountIDList);
                ThirdPartyAccountID = _ThirdPartyAccountIDList[0];


            };
            bw.RunWorkerAsync();

        }

        private List<Country> _Countries = null;
        /// <summary>
        /// Assigning the list also reloads states for the already-selected country, if there is
        /// one.
        /// </summary>
        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
                CountryChanged();
            }
        }

        private ObservableCollection<State> _States = null;
        public ObservableCollection<State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }

        private string _ContactName = null;
        public string ContactName
        {
            get { return _ContactName; }
            set
            {
                _ContactName = value;
                OnPropertyChanged("ContactName");
            }
        }

        /// <summary>
        /// Set by LoadStateList: true only when the provider has no states for the selected
        /// country.
        /// </summary>
        private bool _StateEditable = false;
        public bool StateEditable
        {
            get { return _StateEditable; }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }

        /// <summary>
        /// Skips the reload when no country, or a country with an empty code, is selected.
        /// </summary>
        private void CountryChanged()
        {
            if (Country == null || Country.Code == "")
                return;

            LoadStateList(Country.Code);
        }

        private Country _Country = null;
        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                CountryChanged();
            }
        }

        private State _State = null;
        public State State
        {
            get { return _State; }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }
        private string _BillingAddressHeader = null;
        public string BillingAddressHeader
        {
            get { return _BillingAddressHeader; }
            set { _BillingAddressHeader = value; }
        }

        /// <summary>
        /// All states from the provider's last call; it is fetched again on every country change.
        /// </summary>
        private List<State> _Statez;

        /// <summary>
        /// Empties and refills the same ObservableCollection in place. Example: a country with
        /// three states yields four entries, with a "Select" placeholder of empty code first, and
        /// that placeholder becomes State. A country with no states leaves the list empty, leaves
        /// State unchanged and sets StateEditable. A null provider throws.
        /// </summary>
        private void LoadStateList(string code)
        {
            _States.Clear();

            var _GlobalProvider = _container.Resolve<ILocationProvider>();
            if (_GlobalProvider == null)
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
            _Statez = _GlobalProvider.State_Get();
            foreach (State state in _Statez.Where(k => k.CountryCode == code).OrderBy(k => k.Code))
                _States.Add(state);
            if (_States.Count > 0)
            {
                State ns = new State { Code = "", Name = "Select" };
                _States.Insert(0, ns);
                State = ns;
            }

            if (_States.Count == 0)
                StateEditable = true;
            else
                StateEditable = false;
        }

        /// <summary>
        /// Accepts either a code or, when longer than two characters, a name matched
        /// case-insensitively. A unique code match (compared upper-cased) is selected. Otherwise
        /// State falls back to the first entry if it was non-null. If the list is empty, a State
        /// built from the given code is added and selected, which is how countries without a state
        /// list keep a typed state. When State is null and the list is non-empty, nothing changes.
        /// </summary>
        private void SetState(string code)
        {
            //If a full state name is sent instead of the state, obtain the state code.
            if (code.Length > 2)
            {
                foreach (State state in States)
                {
                    if (code.ToUpper() == state.Name.ToUpper())
                    {
                        code = state.Code;
                        break;
                    }
                }
            }

            if (States.Count((k) => k.Code == code.ToUpper()) == 1)
            {
                State = States.Single(k => k.Code == code.ToUpper());
            }

            //Set default to first item in the list
            else if (State != null && States.Count > 0)
            {
                State = States[0];
            }
            else if (States.Count == 0)
            {
                State state = new State(code, "", "");
                States.Add(state);

                State = States[0];
            }
        }

        /// <summary>
        /// Same name-to-code step as SetState, but the code comparison here is case-sensitive. An
        /// unmatched code selects US when exactly one US entry exists; otherwise Country is left
        /// unchanged. Setting Country reloads States.
        /// </summary>
        private void SetCountry(string code)
        {
            //If a full country name is sent instead of the code, obtain the country code.
            if (code.Length > 2)
            {
                foreach (Country country in _Countries)
                {
                    if (code.ToUpper() == country.Name.ToUpper())
                    {
                        code = country.Code;
                        break;
                    }
                }
            }

            if (_Countries.Count(k => k.Code == code) == 1)
            {
                //Search the list and select the appropriate country

                Country = _Countries.Single(k => k.Code == code);
            }

            else if (_Countries.Count(k => k.Code == "US") == 1)
                Country = _Countries.Single(k => k.Code == "US");



        }

        RelayCommand _PostalCommand;
        /// <summary>
        /// Sends the current postal code, country, state and city to IPostalCodeService on a worker
        /// thread. Nothing changes unless the result is marked Selected.
        /// </summary>
        public System.Windows.Input.ICommand PostalCommand
        {
            get
            {
                if (_PostalCommand == null)
                {
                    _PostalCommand = new RelayCommand((param) =>
                    {
                        var postalService = _container.Resolve<IPostalCodeService>();
                        PostalCodeSelected results = new PostalCodeSelected();

                        var lookup = new PostalCodeLookup();

                        lookup.PostalCode = PostalCode;
                        lookup.CountryCode = Country.Code;
                        lookup.StateCode = State.Code;
                        lookup.CityName = City;


                        BackgroundWorker bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;



                        bw.DoWork += (object s, DoWorkEventArgs args) =>
                        {
                            results = postalService.Lookup(lookup);
                        };

                        bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                        {
                            if (results.Selected)
                            {
                                // Country goes first because its setter rebuilds States; SetState
                                // then picks from the new list.
                                SetCountry(results.CountryCode);
                                SetState(results.StateCode);
                                City = results.CityName;
                                // Writes the backing field and raises the notification itself, so
                                // the PostalCode setter's own lookup does not start. The single
                                // lookup on the next line prefers the returned city.
                                _PostalCode = results.PostalCode;
                                OnPropertyChanged("PostalCode");
                                LookupCitySate(results.CityName);
                            }
                        };
                        bw.RunWorkerAsync();
                    }, (param) => true);
                }

                return _PostalCommand;
            }
        }
    }
}
