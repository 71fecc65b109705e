/*
 * Backs the Importer of Record popup, where each screen field is a property that raises a change
 * notification. Picking a country refills the state list from FullStateList and puts a blank
 * "Select" entry first, or lets the state be typed when that country has no states. Entering a
 * business code fills every field from the first matching record in IORS, and choosing a broker
 * name copies that broker's phone from Brokers. The IOR property converts in both directions
 * between the fields and a shipping ImporterOfRecord; Save reads it, marks it enabled, publishes
 * it through UpdateIOREvent and closes the window. FullStateList, Countries, IORS and Brokers must
 * be assigned before the lookups that read them run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Client.Infrastructure.Models;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// IORPopupViewModel is the ViewModel class that drives the Importer of Record popup.
    /// It holds the importer, address and broker fields and publishes the entered record on save.
    /// </summary>
    public class IORPopupViewModel : PopupViewModelBase, IIORPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Every state of every country; LoadStateList filters it by the selected country's code.
        /// </summary>
        List<State> _FullStateList;
        private List<Country> _Countries;
        private ObservableCollection<State> _States;
        private bool _StateEditable;
        private string _ID;
        private string _PostalCode;
        private string _City;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private string _AccountNumber;
        private string _PhoneNumber;
        private string _PhoneNumberExtension;
        private State _State;
        private Country _Country;
        private string _TaxID;
        private bool _ContactFocused;
        private string _BrokerPhone;
        /// <summary>
        /// Searched by the BrokerName setter, which compares trimmed upper-case names.
        /// </summary>
        List<Broker> _Brokers;
        private string _BusinessCode;
        /// <summary>
        /// Stored records that LoadIOR searches by exact business code.
        /// </summary>
        private List<ImporterOfRecord> _IORS;
        private ObservableCollection<string> _BrokerNames;
        private string _BrokerName;
        private string _ThirdPartyAccount;
        /// <summary>
        /// Free-text state, which the IOR getter sends when the state is editable or no State is
        /// selected.
        /// </summary>
        private string _StateCode;

        /// <summary>
        /// IORPopupViewModel constructor
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public IORPopupViewModel(
                                    IIORPopupView view,
                                    IEventAggregator eventaggregator,
                                    IUnityContainer container,
                                    ILogger logger,
                                    IUserSecurityPermissions securityRegistry
                                    ) : base(view, container, "Importer of Record", "Shipping", "IORScreen", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // At this point Countries is still null, so ClearEntry stops at its country step and
            // catches the exception; only the fields reset before that step become empty strings.
            ClearEntry();
        }


		#region Countries
		/// <summary>
		/// ViewModel Binding property that returns the FullStateList List
		/// </summary>
		public List<State> FullStateList
		{
			get { return _FullStateList; }
			// Raises no notification; the list is read only when LoadStateList runs, so it must be
			// assigned before Country is set.
			set { _FullStateList = value;}
		}

		/// <summary>
		/// Gets or sets the list of countries.
		/// </summary>
		public List<Country> Countries
		{
			get { return _Countries; }
			set
			{
				_Countries = value;
				OnPropertyChanged("Countries");
			}
		}

		#endregion



		#region States

		/// <summary>
		/// ViewModel Binding property that returns the States List
		/// </summary>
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

        /// <summary>
        /// True only when the selected country has no states in FullStateList, so the state is
        /// typed into StateCode instead of picked from States.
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
		/// Loads the list of states into the state list based on the country that is currently selected.
		/// If the list is empty the state can be typed in, otherwise it is picked from the list.
		/// </summary>
		/// <param name="code">Code corresponds to the selected country code</param>
		private void LoadStateList(string code)
		{
			// Any exception, such as one from a null FullStateList, is swallowed; the list may
			// then be left cleared and StateEditable unchanged.
			try
			{
				// The collection is created through the property on first use so the view is
				// notified; after that the same instance is cleared and refilled.
				if (_States == null) States = new ObservableCollection<State>();
				_States.Clear();

				// Filters by the selected Country's code and sorts by state code; for example, a
				// country's states AB and AA are added as AA, AB.
				foreach (State s in _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.Code))
				{
					_States.Add(s);
				}

				if (_States.Count > 0)
				{
					// add an empty state
                    State s = new State { Code = "", Name = "Select" };
					// The blank entry goes first and is selected, so a country with states starts
					// with no real state chosen, and the IOR getter then sends an empty code.
					_States.Insert(0, s);
					State = s;

				}
                
                    // A country with no states leaves the list empty and turns typing on.
                    if (_States.Count == 0)
                        StateEditable = true;
                    else
                        StateEditable = false;

                OnPropertyChanged("States");
            }
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Gets or sets the selected State
		/// </summary>
		public State State
		{
			get { return _State; }
			set
			{
				_State = value;
				OnPropertyChanged("State");
			}
		}

		#endregion

		#region Country Changed

		/// <summary>
		/// Gets or sets the selected Country
		/// </summary>
		public Country Country
		{
			get { return _Country; }
			set
			{
                _Country = value;
                OnPropertyChanged("Country");
                // The FirstOrDefault lookups in LoadIOR and the IOR setter can pass null when the
                // saved country code is not in Countries; the state list is then left as it is.
                if (value != null)
                    LoadStateList(value.Code);
            }
		}
        #endregion


        
        public string TaxID
        {
            get { return _TaxID; }
            set
            {
                _TaxID = value;
                OnPropertyChanged("TaxID");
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
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }


        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }
        public string Contact
        {
            get { return _Contact; }
            set
            {
                _Contact = value;
                OnPropertyChanged("Contact");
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
        public string City
        {
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged("City");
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


        public bool ContactFocused
        {
            get { return _ContactFocused; }
            set
            {
                _ContactFocused = value;
                OnPropertyChanged("ContactFocused");
            }
        }

        public string BrokerPhone
        {
            get { return _BrokerPhone; }
            set
            {
                _BrokerPhone = value;
                OnPropertyChanged("BrokerPhone");
            }
        }

        public List<Broker> Brokers
        {
            get { return _Brokers;}
            // Raises no notification; the list is read only when a non-blank BrokerName is set, so
            // it must be assigned by then.
            set { _Brokers = value; }
        }

        public string BusinessCode
        {
            get
            {
                return _BusinessCode;
            }

            set
            {
                // Ignores an unchanged value and the empty string, so emptying the box does not
                // reload; null still passes, and LoadIOR then only clears the fields.
                if ((_BusinessCode != value) && (value != ""))
                {
                    _BusinessCode = value;
                    OnPropertyChanged("BusinessCode");

                    LoadIOR(_BusinessCode);
                }
            }
        }

        private void LoadIOR(string s)
        {
            // ClearEntry blanks _BusinessCode, so the code being looked up is written back right
            // after, through the field so the setter is not entered again.
            ClearEntry();
            _BusinessCode = s;
            OnPropertyChanged("BusinessCode");

            // A null, empty or whitespace code leaves the popup cleared.
            if ((s == null) || (s.Trim() == "")) return;

                // Exact, case-sensitive match that requires IORS to be assigned; when several
                // records share a code only the first is used, and when none match the fields stay
                // cleared.
                if (_IORS.Count(k => k.BusinessCode == s) > 0)
                {
                    var matchingTables = _IORS.Where(k => k.BusinessCode == s);
                    ImporterOfRecord x = matchingTables.First();
                    // Setting Country first rebuilds States, so the State lookup below searches
                    // the new country's list; if the code is not in Countries, Country becomes
                    // null and the list is not rebuilt, while StateCode still carries the stored
                    // value.
                    Country = (_Countries.FirstOrDefault(k => k.Code == x.Country));
                    Contact = x.Contact;
                    Company = x.Company;
                    Address1 = x.Address1;
                    Address2 = x.Address2;
                    PostalCode = x.PostalCode;
                    City = x.City;
                    StateCode = x.State;
                    State = (States.FirstOrDefault(k => k.CountryCode == x.Country && k.Code == x.State));
                    PhoneNumber = x.PhoneNumber.CleanPhoneNumber;
                    AccountNumber = x.AccountNumber;
                    ThirdPartyAccount = x.ThirdPartyAccountNumber;
                    TaxID = x.TaxID;
                    // The broker lookup this triggers may set BrokerPhone, but the next assignment
                    // overwrites it with the record's own broker phone.
                    BrokerName = x.BrokerName;
                    BrokerPhone = x.BrokerPhoneNumber.CleanPhoneNumber;
                }

            
        }

        public List<ImporterOfRecord> IORS
        {
            get { return _IORS; }
            set
            {
                _IORS=value;
                OnPropertyChanged("IORS");
            }
        }


        public ObservableCollection<string> BrokerNames
        {
            get { return _BrokerNames; }
            set
            {
                _BrokerNames = value;
                OnPropertyChanged("BrokerNames");
            }
        }


        public string BrokerName
        {
            get
            {
                return _BrokerName;
            }

            set
            {
                _BrokerName = value;
                OnPropertyChanged("BrokerName");


                // A null or blank name skips the lookup, so the null set by ClearEntry never reads
                // Brokers. The match ignores case and surrounding spaces: " ab " finds a broker
                // named "AB". With no match, BrokerPhone keeps its current value.
                if ((value != null) && (value.Trim() != ""))
                if (_Brokers.Count(k => k.Name.ToUpper().Trim() == value.ToUpper().Trim()) > 0)
                {
                    Broker c = _Brokers.FirstOrDefault(k => k.Name.ToUpper().Trim() == value.ToUpper().Trim());
                    BrokerPhone = c.PhoneNumber.CleanPhoneNumber;
                }
            }
        }

        public string ThirdPartyAccount
        {
            get { return _ThirdPartyAccount; }
            set
            {
                _ThirdPartyAccount = value;
                OnPropertyChanged("ThirdPartyAccount");
            }
        }

		/// <summary>
		/// Clears all contact and address fields.
		/// </summary>
		private void ClearEntry()
        {
            // Resets every field to its empty state; each step raises its own change notification.
            ContactFocused = false;
            try
            {

            	ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                City = "";
                StateCode = "";
                PostalCode = "";

                // Defaults to the country coded "US", which also rebuilds States; Single throws if
                // no entry or several entries have that code, and the catch then skips every later
                // reset.
                if (_Countries.Count > 0)
                    Country = _Countries.Single(k => k.Code == "US");
                AccountNumber = "";
                PhoneNumber = "";
                TaxID = "";
                ThirdPartyAccount = "";
                // Set to null rather than empty so the BrokerName setter skips its lookup.
                BrokerName = null;
                BrokerPhone = "";

                // Written through the field so the BusinessCode setter does not call LoadIOR,
                // which itself calls this method.
                _BusinessCode = "";
                OnPropertyChanged("BusinessCode");

                if (_States.Count > 0)
                {
                    // Selects the blank "Select" entry that LoadStateList inserted; Single throws
                    // if no entry or more than one has an empty code.
                    State = _States.Single(k => k.Code == "");
                }

            }
            catch (Exception ExWhatHappened)
            {

                string W= ExWhatHappened.Message.ToString();

            }
            // Sits outside the try, so it runs even when a reset step throws.
            FocusStart = true;
        }



        /// <summary>
        /// Builds a new record from the screen fields on every read. A null Country is sent as "".
        /// If a step throws, the record is returned with only the fields set before the
        /// failure.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.ImporterOfRecord  IOR
        {
            get
            {
                PriraVik.BusinessObjects.Shipping.ImporterOfRecord  x = new PriraVik.BusinessObjects.Shipping.ImporterOfRecord();
                try
                {
                    x.AccountNumber = AccountNumber;
                    x.Address1 = Address1;
                    x.Address2 = Address2;
                    // A null BrokerName, as left by ClearEntry, is sent as an empty string.
                    if (BrokerName == null)
                        x.BrokerName = "";
                    else
                        x.BrokerName = BrokerName;
                    // Both phones are built from the raw field text.
                    x.Phone = new PriraVik.BusinessObjects.Shipping.Phone(PhoneNumber);
                    x.BrokerPhone = new  PriraVik.BusinessObjects.Shipping.Phone(BrokerPhone);
                    x.BusinessCode = BusinessCode;
                    x.City = City;
                    x.CompanyName = Company;
	                x.ContactName = Contact;
	                x.Country = Country != null ? Country.Code : "";
	                x.Zip = PostalCode;
                    // A picked State wins while the list is in use, and the blank "Select" entry
                    // sends ""; StateCode is used when the state is typed or nothing is picked.
                    if (StateEditable==false && State!=null)
                        x.State = State.Code;
                    else
                        x.State = StateCode;
                    x.TaxID = TaxID;
                    x.ThirdPartyAccountNumber = ThirdPartyAccount;
                }
                catch (Exception q)
                {
                    string v= q.Message;
                }
                return x;
            }

            set
            {
                // Starts from a cleared popup, so a null value leaves it empty.
                ClearEntry();
                if (value == null) return;

                // Assigned to the field so the setter's LoadIOR does not replace the incoming
                // record with one from IORS.
                _BusinessCode = value.BusinessCode;
                OnPropertyChanged("BusinessCode");

                // The field assignment skips the broker lookup; BrokerPhone comes from the record
                // just below.
                _BrokerName = value.BrokerName;
                OnPropertyChanged("BrokerName");

                AccountNumber = value.AccountNumber;
                Address1 = value.Address1;
                Address2 = value.Address2;
                BrokerPhone = value.BrokerPhone.CleanString();
                City = value.City;
                Company = value.CompanyName;
                Contact = value.ContactName;

                // Rebuilds States for this country before the state lookup; an unknown code gives
                // a null Country and leaves the list as it was.
                Country = _Countries.FirstOrDefault(k=>k.Code==value.Country);

                // Number and extension are joined with no separator, so "123" and "45" give
                // "12345".
                PhoneNumber = value.Phone.Number + value.Phone.Extension;
                PostalCode = value.Zip;
                // Kept as text so the state survives even when no list entry matches.
                StateCode = value.State;
                State = null;
                // Must match both code and country; the result is null when the country has no
                // state list.
                State = States.FirstOrDefault(k => k.Code == value.State && k.CountryCode == value.Country);
                TaxID = value.TaxID;


                
                ThirdPartyAccount = value.ThirdPartyAccountNumber;
                // Notified again once all fields are set, including the State.DisplayName path.
                OnPropertyChanged("State");
                OnPropertyChanged("State.DisplayName");
            }
        }



		/// <summary>
		/// Gets and Sets the StateCode.
		/// </summary>
		public string StateCode
		{
			get { return _StateCode; }
			set
			{
				_StateCode = value;
				OnPropertyChanged("StateCode");
			}
		}

        #region "Commands"

        private ICommand _SaveCommand;
        /// <summary>
        /// Command to handle the click of the button save.  Publishes the entered Importer of Record
        /// through the eventAggregator and pushes the popup window to the closed state.
        /// </summary>
        public ICommand SaveCommand
		{
			get
			{
				if (_SaveCommand == null)
				{
					// Created on first read and reused after that; it can always execute.
					_SaveCommand = new RelayCommand(
						(param) =>
						{
							// Each read of IOR builds a new record from the current fields, so the
							// published record is a snapshot taken at click time.
							var ior = IOR;
							// Saved records are marked enabled before publishing.
							ior.IsEnabled = true;
							_EventAggregator.GetEvent<UpdateIOREvent>().Publish(ior);

							// The window closes only after publishing, and the fields are left as
							// entered.
							WindowState = PopupWindowState.Closed;


						}
						, (param) => true);
				}
				return _SaveCommand;
			}
		}

		private ICommand _CancelCommand;
		/// <summary>
		/// Command that pushes PopupWindowState into the closed state.  Does not save or publish.
		/// </summary>
		public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            // Only closes the window; the fields keep what was entered.
                            WindowState = PopupWindowState.Closed;
                        }
                        , (param) => true);
                }
                return _CancelCommand;
            }
        }
        private ICommand _ClearCommand;
        /// <summary>
        /// Command to handle the click of the button Clear.  This clears out all fields and restores them to their base state.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        (param) =>
                        {
                            // Resets the fields but leaves the window open.
                            ClearEntry();
                        }
                        , (param) => true);
                }

                return _ClearCommand;
            }
        }

        #endregion
    }


}
