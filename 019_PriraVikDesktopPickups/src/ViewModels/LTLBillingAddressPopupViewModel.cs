/*
 * Holds the editable fields of a popup where a freight billing address is entered, and hands the
 * finished address to the rest of the application through the event aggregator. Picking a country
 * repopulates the state choices from a master state list and decides whether a state must be typed
 * or chosen. The Close command publishes the address only when the payor role is not NONPAYER,
 * while Cancel just hides the popup. Clear resets the form and runs from the constructor as well
 * as from its own command.
 */
using PriraVik.Desktop.Pickups.Interfaces;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Pickups.Events;
using PriraVik.Desktop.Pickups.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using LTLBillingAddress = PriraVik.BusinessObjects.Shipping.RecipientAddress;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Pickups.ViewModels
{
    public class LTLBillingAddressPopupViewModel : PopupViewModelBase, ILTLBillingAddressPopupViewModel
    {
        #region Private variables
        /// <summary>
        /// Backing fields for the bound text properties; each setter raises a change notification
        /// under the property's own name.
        /// </summary>
        private string _PostalCode, _CompanyName, _Address1, _Address2, _AccountNumber, _PhoneNumber, _City;
        private bool _SaveNewBillingAddress;
        private string _BillingAddressID;
        private List<PriraVik.BusinessObjects.Address> _LTLBillingAddresses;
        private FreightShipmentRoleType _PayorRoleType;
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        #endregion

        #region Public Properties
        public string BillingAddressID
        {
            get { return _BillingAddressID; }
            set
            {
                _BillingAddressID = value;
                OnPropertyChanged("AddressID");
            }
        }
        public string City
        {
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }
        public string CompanyName
        {
            get { return _CompanyName; }
            set
            {
                _CompanyName = value;
                OnPropertyChanged("CompanyName");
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
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }
        /// <summary>
        /// Only replacing the list raises a notification, because a List&lt;T&gt; does not report
        /// items added to it.
        /// </summary>
        public List<PriraVik.BusinessObjects.Address> LTLBillingAddresses
        {
            get { return _LTLBillingAddresses; }
            set
            {
                _LTLBillingAddresses = value;
                OnPropertyChanged("LTLBillingAddresses");
            }
        }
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
        /// Raises no change notification. Its value decides whether CloseCommand publishes an
        /// address.
        /// </summary>
        public FreightShipmentRoleType PayorRoleType
        {
            get { return _PayorRoleType; }
            set { _PayorRoleType = value; }
        }
        #endregion

        /// <summary>
        /// The base receives the view, the container, a title and two further names, and the popup
        /// starts closed.
        /// </summary>
        public LTLBillingAddressPopupViewModel(ILTLBillingAddressPopupView view, IEventAggregator eventAggregator
            , IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "LTL Billing Address", "Pickups", "LTLBillingAddress"
            , PopupWindowState.Closed)
        {
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            // States must exist before anything reaches LoadStateList, which clears it in place
            // instead of replacing it.
            States = new ObservableCollection<State>();
            Countries = new List<Country>();
            LTLBillingAddresses = new List<PriraVik.BusinessObjects.Address>();
            ContactName = "";
            // With NONPAYER as the default, Close publishes nothing until a caller sets another
            // role.
            PayorRoleType = FreightShipmentRoleType.NONPAYER;
            SaveNewBillingAddress = false;
            // Clear assigns a fresh Country, which runs CountryChanged.
            Clear();

        }

        /// <summary>
        /// This is the master list of states for every country. Setting it does not refresh States;
        /// the filtering happens only when Country or Countries is assigned.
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


        #region commands
        /// <summary>
        /// Close command
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                // Each command is created on first access and cached, so bindings share one
                // instance. CanExecute always returns true.
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {


                        // A payer copies the form into a RecipientAddress (aliased
                        // LTLBillingAddress) for subscribers. A non-payer only closes the popup.
                        if (this.PayorRoleType != FreightShipmentRoleType.NONPAYER)
                        {
                            LTLBillingAddress _LTLBillingAddress = new LTLBillingAddress();
                            _LTLBillingAddress.AccountNumber = this.AccountNumber;
                            _LTLBillingAddress.Address1 = this.Address1;
                            _LTLBillingAddress.Address2 = this.Address2;
                            _LTLBillingAddress.City = this.City;
                            _LTLBillingAddress.CompanyName = this.CompanyName;
                            // Country and State must be non-null here. Clear and LoadStateList
                            // always assign objects rather than null, so the form keeps them set.
                            _LTLBillingAddress.Country = this.Country.Code; ;
                            _LTLBillingAddress.Phone.Number = this.PhoneNumber;
                            _LTLBillingAddress.State = this.State.Code;
                            _LTLBillingAddress.Zip = this.PostalCode;

                            // Subscribers to UpdateLTLBillingAddressEvent receive the new address
                            // object built from the current field values.
                            _eventaggregator.GetEvent<UpdateLTLBillingAddressEvent>().Publish(_LTLBillingAddress);
                        }
                        // The window closes in both branches, after any publish.
                        this.WindowState = PopupWindowState.Closed;


                    }, param => true); 
                }
                return _CloseCommand;
            }
        }
        /// <summary>
        /// Clear command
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
                    }, param => true);
                }
                return _ClearCommand;
            }
        }


        /// <summary>
        /// Resets the entered fields and SaveNewBillingAddress. PayorRoleType, BillingAddressID and
        /// LTLBillingAddresses are left as they are.
        /// </summary>
        private void Clear()
        {
            ContactName = "";
            CompanyName = "";
            Address1 = "";
            Address2 = "";
            PhoneNumber = "";
            // This goes through the Country setter, so CountryChanged runs for the new empty
            // Country.
            Country = new Country();
            State = new State();
            PostalCode = "";
            AccountNumber = "";
            SaveNewBillingAddress = false;
            City = "";
        }

        /// <summary>
        /// Cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Closes the popup without publishing, so the entered values are not sent
                    // anywhere.
                    _CancelCommand = new RelayCommand(param =>
                    {
                        this.WindowState = PopupWindowState.Closed;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }
        #endregion
        #region COUNTRY/STATE
        private RelayCommand _CloseCommand, _ClearCommand, _CancelCommand;
        private string _ContactName;
        private Country _Country;
        /// <summary>
        /// Replacing the country list also reapplies the current country's states.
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
        public ObservableCollection<State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }
        public string ContactName
        {
            get { return _ContactName; }
            set
            {
                _ContactName = value;
                OnPropertyChanged("ContactName");
            }
        }
        private List<State> _Statez;
        private List<Country> _Countries;
        private ObservableCollection<State> _States;
        private bool _StateEditable;

        /// <summary>
        /// True only when the selected country has no states in StateList, so the user types a
        /// state instead of choosing one.
        /// </summary>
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
        /// Skips the reload when no country is set or its code is empty, leaving States unchanged.
        /// </summary>
        private void CountryChanged()
        {
            if (this.Country == null || Country.Code == "")
                return;
            this.LoadStateList(Country.Code);

        }
        public Country Country
        {
            get { return this._Country; }
            set
            {
                this._Country = value;
                OnPropertyChanged("Country");
                CountryChanged();
            }
        }
        private State _State;
        public State State
        {
            get { return _State; }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }
        /// <summary>
        /// Unlike most properties here, this setter raises no change notification.
        /// </summary>
        private string _BillingAddressHeader;
        public string BillingAddressHeader
        {
            get { return _BillingAddressHeader; }
            set
            {
                _BillingAddressHeader = value;
            }
        }
        /// <summary>
        /// Rebuilds States in place so the bound collection instance never changes. It reads
        /// _Statez, so StateList must be assigned before a country with a non-empty code is set.
        /// </summary>
        private void LoadStateList(string code)
        {

            _States.Clear();
            // The country's states are kept and sorted by code. For example, three matching states
            // leave three entries before the placeholder is added.
            foreach (State k in _Statez.Where(k => k.CountryCode == code).OrderBy(k => k.Code))
            {
                _States.Add(k);
            }
            if (_States.Count > 0)
            {
                // A "Select" entry with an empty code goes first and becomes the selection, giving
                // four entries in that example and a non-editable state.
                State _State = new State() { Code = "", Name = "Select" };
                _States.Insert(0, _State);
                State = _State;

            }
            else
                State = new State();
            // This runs after the placeholder insert, so Count is zero only when no state matched
            // the country.
            if (_States.Count == 0)
                StateEditable = true;
            else
                StateEditable = false;

        }
        #endregion
    }
}
