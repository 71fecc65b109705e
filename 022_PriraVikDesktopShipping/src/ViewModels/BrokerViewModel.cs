/*
 * Backs a popup form for entering or picking a customs broker, then passes the result on through
 * Prism events. BrokerSelect converts between the form's separate fields and a BSO: reading it
 * builds a fresh BSO, and writing it clears the form and copies a BSO in. Setting BrokerName to a
 * non-empty value fills the form from the matching entry in Brokers. Choosing a Country rebuilds
 * States from the master StateList, so Country must be set before State. The Close command
 * publishes the current BSO and, when SaveNewBroker is on, publishes it a second time for storage.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using System;
using PriraVik.Desktop.Shipping.Views;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class BrokerViewModel : PopupViewModelBase, IBrokerViewModel
    {
        private string _Name;
        private string _PostalCode;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private string _AccountNumber;
        private string _EmailAddress;
        private string _PhoneNumber;
        private string _FaxNumber;
        private bool _EmailAlerts;
        private string _PagerNumber;
        /// <summary>
        /// FocusID is set to false and then back to true around form resets, so a bound view sees
        /// it change to true.
        /// </summary>
        private bool _FocusID;
        private string _city;
        private bool _SaveNewBroker;
        private string _BrokerID;

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                OnPropertyChanged("City");
            }
        }
        public bool FocusID
        {
            get { return _FocusID; }
            set
            {
                _FocusID = value;
                OnPropertyChanged("FocusID");
            }
        }
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        public string Company
        {
            get { return _Company; }
            set
            {
                _Company = value;
                OnPropertyChanged("Company");
            }
        }
        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        public string EmailAddress
        {
            get { return _EmailAddress; }
            set
            {
                _EmailAddress = value;
                OnPropertyChanged("EmailAddress");
            }
        }
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }
        public string FaxNumber
        {
            get { return _FaxNumber; }
            set
            {
                _FaxNumber = value;
                OnPropertyChanged("FaxNumber");
            }
        }
        public string PagerNumber
        {
            get { return _PagerNumber; }
            set
            {
                _PagerNumber = value;
                OnPropertyChanged("PagerNumber");
            }
        }
        public bool EmailAlerts
        {
            get { return _EmailAlerts; }
            set
            {
                _EmailAlerts = value;
                OnPropertyChanged("EmailAlerts");
            }
        }
        public BSO BrokerSelect
        {
            // Each read builds a new BSO from the current fields, so edits to the returned object
            // never flow back into the form. Country and State are copied as codes only when one
            // is selected, and BrokerID comes from BrokerName.
            get
            {
                BSO bso = new BSO();
                bso.IsEnabled = true;
                bso.AccountNumber = AccountNumber;
                bso.Address1 = Address1;
                bso.Address2 = Address2;
                bso.City = City;
                bso.BrokerCompany = Company;
                bso.BrokerName = Name;
                if (Country != null)
                    bso.Country = Country.Code;
                bso.Email = EmailAddress;
                bso.Fax = new Phone(FaxNumber);
                bso.BrokerID = BrokerName;
                bso.PagerNumber = new Phone(PagerNumber);
                bso.Phone = new Phone(PhoneNumber);
                if (State != null)
                    bso.State = State.Code;
                bso.Zip = PostalCode;
                return bso;
            }
            set
            {
                // A null value skips the copy but still raises the BrokerSelect change
                // notification.
                if (value != null)
                {
                    // Clearing first keeps fields the incoming BSO leaves empty from holding
                    // values of the previous broker.
                    Clear();
                    FocusID = false;
                    AccountNumber = value.AccountNumber;
                    Address1 = value.Address1;
                    Address2 = value.Address2;
                    City = value.City;
                    Company = value.BrokerCompany;
                    Name = value.BrokerName;
                    // Country must be assigned before State, because the Country setter rebuilds
                    // States and selects the Select placeholder. If a lookup finds zero or several
                    // matches, the exception is swallowed. Country then stays null, or State stays
                    // on the placeholder, or null when the country has no states.
                    try
                    {
                        Country = Countries.Single(k => k.Code == value.Country);
                        State = States.Single(k => k.CountryCode == value.Country && k.Code == value.State);
                    }
                    catch (Exception)
                    { }
                    EmailAddress = value.Email;
                    FaxNumber = value.Fax.CleanString();
                    PagerNumber = value.PagerNumber.CleanString();
                    PhoneNumber = value.Phone.CleanString();
                    PostalCode = value.Zip;
                    // FocusID went false at the start of this setter, so setting it true here
                    // raises a real change.
                    FocusID = true;
                    // BrokerName is assigned last because a name matching exactly one entry in
                    // Brokers makes LoadBroker clear the form and refill it from that Broker,
                    // replacing the fields copied above.
                    BrokerName = value.BrokerID;
                }
                OnPropertyChanged("BrokerSelect");
            }
        }
        public List<Broker> Brokers
        {
            get { return _Brokers; }
            set
            {
                _Brokers = value;
                OnPropertyChanged("Brokers");
            }
        }
        public bool SaveNewBroker
        {
            get
            {
                return _SaveNewBroker;
            }
            set
            {
                _SaveNewBroker = value;
                OnPropertyChanged("SaveNewBroker");
            }
        }

        private List<Broker> _Brokers;
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// The base call starts the popup hidden. Clear runs last so every text field starts as an
        /// empty string.
        /// </summary>
        public BrokerViewModel(IBrokerView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Broker Select", "Shipping", "BrokerSelect", PopupWindowState.Hide)
        {
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            BrokerSelect = new BSO();
            States = new ObservableCollection<State>();
            Countries = new List<Country>();
            Brokers = new List<Broker>();
            BrokerName = "";
            SaveNewBroker = false;
            Clear();
        }

        private List<State> _Statez;
        /// <summary>
        /// StateList is the master list of states for all countries; States holds only the chosen
        /// country's entries, copied from this list.
        /// </summary>
        public List<State> StateList
        {
            get { return _Statez; }
            set
            {
                _Statez = value;
                OnPropertyChanged("StateList");
            }
        }

        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                // Reading BrokerSelect twice yields two separate BSO objects with equal values:
                // one for the form's consumer and, when SaveNewBroker is set, one for storage. The
                // popup hides after both are published.
                if (_CloseCommand == null)
                    _CloseCommand = new RelayCommand(param => { this._eventaggregator.GetEvent<UpdateBrokerSelect>().Publish(BrokerSelect); if (SaveNewBroker) { this._eventaggregator.GetEvent<AddBrokerToDatabase>().Publish(BrokerSelect); } WindowState = PopupWindowState.Hide; }, param => true);
                return _CloseCommand;
            }
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param => { Clear(); }, param => true);
                return _ClearCommand;
            }
        }
        /// <summary>
        /// Setting Country to null makes CountryChanged return early, so States keeps its previous
        /// entries. Setting BrokerName to an empty string does not call LoadBroker. SaveNewBroker
        /// is reset, so each new entry must opt in to saving again.
        /// </summary>
        private void Clear()
        {
            FocusID = false;
            Name = "";
            PostalCode = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            AccountNumber = "";
            EmailAddress = "";
            PhoneNumber = "";
            FaxNumber = "";
            EmailAlerts = false;
            PagerNumber = "";
            Country = null;
            BrokerName = "";
            State = null;
            FocusID = true;
            SaveNewBroker = false;
            City = "";
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param => { this.WindowState = PopupWindowState.Hide; }, param => true);
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Fills the form only when exactly one Broker in Brokers has this Name; no match, or
        /// duplicate names, leave the form unchanged.
        /// </summary>
        private void LoadBroker(string name)
        {
            if (Brokers == null)
                return;
            if (name == null || name == "")
                return;
            if (Brokers.Count(k => k.Name == name) == 1)
            {
                Clear();
                Broker broker = Brokers.Single(k => k.Name == name);
                // Clear has just set BrokerName to empty, so the backing field is restored
                // directly; going through the property would call LoadBroker again.
                _BrokerName = broker.Name;
                AccountNumber = broker.AccountNumber;
                Address1 = broker.Address1;
                Address2 = broker.Address2;
                City = broker.City;
                Company = broker.Company;
                // The form's Name field receives the broker's Contact, while the broker's own Name
                // stays in BrokerName.
                Name = broker.Contact;
                try
                {
                    Country = Countries.Single(k => k.Code == broker.Country);
                    State = States.Single(k => k.CountryCode == broker.Country && k.Code == broker.State);
                }
                catch (Exception)
                { }
                EmailAddress = broker.Email.Address;
                FaxNumber = broker.Fax.CleanPhoneNumber;
                PagerNumber = broker.Pager.CleanPhoneNumber;
                PhoneNumber = broker.PhoneNumber.CleanPhoneNumber;
                PostalCode = broker.PostalCode;
            }
        }

        private List<Country> _Countries;
        public List<Country> Countries
        {
            get
            {
                return _Countries;
            }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
                // Replacing the country list also rebuilds States for the currently selected
                // Country.
                CountryChanged();
            }
        }

        private ObservableCollection<State> _States;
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

        private string _BrokerName;
        public string BrokerName
        {
            get
            {
                return _BrokerName;
            }
            set
            {
                _BrokerName = value;
                // A null or empty value only changes the name; any other value first tries to load
                // the matching broker, which may overwrite every field.
                if (value != null && value != "")
                   LoadBroker(value);
                OnPropertyChanged("BrokerName");
            }
        }
             
        /// <summary>
        /// Set by LoadStateList: true only when the chosen country has no entries in StateList.
        /// </summary>
        private bool _StateEditable;
        public bool StateEditable
        {
            get { return _StateEditable; }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }

        private void CountryChanged()
        {
            // A null Country, or one with an empty code, leaves States and State untouched.
            if (Country == null || Country.Code == "")
                return;
            LoadStateList(Country.Code);
        }

        private Country _Country;
        public Country Country
        {
            get
            {
                return _Country;
            }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                CountryChanged();
            }
        }

        private State _State;
        public State State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Refills the existing States collection in place, so views bound to that instance see the
        /// changes. Entries from StateList with the given country code are added in Code order.
        /// When any match, a "Select" placeholder with an empty Code goes first and becomes the
        /// selection. Example: three matching states give four entries, the placeholder selected
        /// and StateEditable false; none give an empty list and StateEditable true.
        /// </summary>
        private void LoadStateList(string code)
        {
            _States.Clear();
            foreach (State state in _Statez.Where(k => k.CountryCode == code).OrderBy(k => k.Code))
            {
                _States.Add(state);
            }
            if (_States.Count > 0)
            {
                State state = new State() { Code = "", Name = "Select" };
                _States.Insert(0, state);
                State = state;
            }
            if (_States.Count == 0)
                StateEditable = true;
            else
                StateEditable = false;
        }
    }
}
