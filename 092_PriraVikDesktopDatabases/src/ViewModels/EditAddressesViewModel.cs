/*
 * Drives a popup that adds, edits or clones one address book entry, shown as either a PriraVik
 * form or a PELVAVIO form depending on which products the constructor finds installed. When
 * WindowState turns to Opened, a short delay runs and LoadAddress then either fills every bound
 * property from the entry with AddressID or resets them through Clear. Changing Country rebuilds
 * the State list from _FullStateList and sets the phone mask. Changing PostalCode starts a
 * background city lookup that fills CityNames and then sets City and State. Service calls run on
 * BackgroundWorker or Task.Run threads and apply their results on the UI thread, so SetCountry has
 * to come before SetState because a country change replaces the selected State. UpdateCommand
 * validates the active form, builds an AddressBookItem, inserts or updates it for the global,
 * group or user scope, and closes the popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
using PostalCodeLookup = PriraVik.Client.Infrastructure.Services.PostalCodeLookup;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AddressType = PriraVik.BusinessObjects.Enums.AddressType;
using City = PriraVik.BusinessObjects.City;
using EmailAddress = PriraVik.BusinessObjects.EmailAddress;
using EmailFormat = PriraVik.BusinessObjects.Enums.EmailFormat;
using EmailLanguage = PriraVik.BusinessObjects.Enums.EmailLanguage;
using Message = PriraVik.Client.Infrastructure.Message;
using State = PriraVik.BusinessObjects.State;
using Task = System.Threading.Tasks.Task;
using TaskContinuationOptions = System.Threading.Tasks.TaskContinuationOptions;
using TaxIDTypes = PriraVik.BusinessObjects.Enums.TaxIDTypes;
using PELVAVIOAccountType = PriraVik.BusinessObjects.Enums.PELVAVIOAccountType;
using PELVAVIOAddressTypes = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes;
using Thread = System.Threading.Thread;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Popup view model whose public properties are bound to the edit address view. Most setters
    /// raise PropertyChanged with their own name, but Country, PostalCode and PELVAVIOAddressType
    /// also reload states, start a city lookup or open a password prompt, so assigning a property
    /// is not always a plain store.
    /// </summary>
    public class EditAddressesViewModel : PopupViewModelBase, IEditAddressPopupViewModel, IDisposable
    {
        #region private members

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _Logger;

        private IUserSecurityPermissions _SecurityRegistry;

        private string _SelectedAddressType;
        private bool _ShowAddressView;
        private bool _SenderSelected;
        private bool _PriraVikAddressSelected;
        private bool _PELVAVIOAddressSelected;
        private bool _IsSenderAccount;
        /// <summary>
        /// Every state of every country, as last handed to StateList. LoadStateList filters this
        /// list by the current country code to refill _States, so it must be set before any Country
        /// is assigned.
        /// </summary>
        private List<State> _FullStateList;
        /// <summary>
        /// Copied into AddressBookItem.AddressType by AddUpdate; only the AddressBookType setter
        /// changes it.
        /// </summary>
        private AddressType _AddressbookType;
        private int _FormWidth;
        private bool _AddAddress;
        /// <summary>
        /// Null means the form adds a new entry and AddUpdate inserts it; a value means LoadAddress
        /// fetches that entry and AddUpdate updates it.
        /// </summary>
        private int? _AddressID;
        private string _PhoneMask;
        private bool _PriraVikInstalled;
        private bool _PELVAVIOInstalled;
        /// <summary>
        /// Read by LoadAddress after the entry has loaded. When true, the loaded data is kept but
        /// AddressID and ID are dropped, so saving inserts a copy.
        /// </summary>
        private bool _Clone;
        /// <summary>
        /// The save button starts as Add; LoadAddress switches it to Update only when an existing
        /// entry is edited rather than cloned.
        /// </summary>
        private string _ButtonText = DBCore.Add;
        /// <summary>
        /// Mask applied by the Country setter when the code is US or CA; every other country, and a
        /// null country, gets an empty mask.
        /// </summary>
        private string usPhoneMask = "(999) 000-0000";

        private bool _IDFocused;
        private string _ID;
        private string _PostalCode;
        private string _City;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private string _Address3;
        private string _Address4;
        private bool _Residential;
        private string _AccountNumber;
        private string _CellPhoneNumber;
        private string _PhoneNumber;
        private string _FaxNumber;
        private string _PhoneNumberExtension;
        private string _LocationNumber;
        private State _State;
        private BusinessObjects.Country _Country;
        private string _EmailAddress;
        private EmailLanguage _EmailAddressLanguage;
        private EmailFormat _EmailAddressFormat;
        private string _OtherEmailAddress1;
        private EmailLanguage _OtherEmailAddress1Language;
        private EmailFormat _OtherEmailAddress1Format;
        private string _OtherEmailAddress2;
        private EmailFormat _OtherEmailAddress2Format;
        private EmailLanguage _OtherEmailAddress2Language;
        private bool _VerificationCompleted;
        private bool _ShipperRecipientRelated;
        private string _DutiesAndTaxesAccountNumber;
        private string _TaxID;
        private string _BrokerID;
        /// <summary>
        /// Decides in AddUpdate, through its SelectedType and ID, whether the saved entry is global
        /// or belongs to a group or a user.
        /// </summary>
        private DatabaseType _DatabaseUserType;
        private TaxIDTypes _TaxIDType;
        private string _PELVAVIOAccountNumber;
        private PELVAVIOAddressTypes _PELVAVIOAddressType;
        private PELVAVIOAccountType _PELVAVIOAccountType;
        private string _Result;

        #endregion private members

        #region constructors

        /// <summary>
        /// Stores the services, works out which forms can be shown, preselects one and loads the
        /// AddressBook extended-data options. The popup starts Closed; address data loads only
        /// later, when WindowState changes to Opened.
        /// </summary>
        public EditAddressesViewModel(Views.IEditAddressView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, DBCore.EditAddressCaption, "Databases", "EditAddressBookItem", PopupWindowState.Closed)
        {
            Caption = DBCore.EditAddressCaption;
            AddressTypes = new List<string> { DBCore.PriraVik, DBCore.PELVAVIO };
            NotificationRequest = new InteractionRequest<Notification>();
            _eventaggregator = eventaggregator;
            _container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Written to the field, so no change notification fires during construction;
            // LoadStateList later sets it through the property.
            _StateEditable = true;
            // Starts in add mode. LoadAddress fetches an existing entry only if AddressID holds a
            // value when WindowState turns to Opened.
            AddressID = null;

            // Dispatcher used by the PELVAVIO city lookup and by the sender password prompt to
            // apply their results on the UI thread.
            _Dispatcher = container.Resolve<IDispatcher>();

            PELVAVIOInstalled = container.Resolve<ITNTInstalled>().PELVAVIOInstalled;
            // Found by looking up the shipping and rating view model types by name; see
            // IsPriraVikInstalled.
            PriraVikInstalled = IsPriraVikInstalled();

            // The PriraVik/PELVAVIO selector is shown only when both products are present. Otherwise
            // the single installed form is preselected below, with PriraVik preferred.
            if (PELVAVIOInstalled && PriraVikInstalled) ShowAddressView = true; else ShowAddressView = false;

            if (PriraVikInstalled) SelectedAddressType = DBCore.PriraVik;
            else SelectedAddressType = DBCore.PELVAVIO;

            _eventaggregator.GetEvent<QuickLinksClosed>().Publish("Edit Address");

            // A failed resolve is not fatal. It only sets _CityServiceEnabled to false, which
            // stops both city lookups from calling their services.
            try
            {
                _CityService = container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception _Ex)
            {
                _CityServiceEnabled = false;
            }

            // Must run before Clear or LoadAddress, because both iterate AdditionalOptions.
            LoadAdditionalPreferences();

            // Subscribed last, so the property changes made above do not reach the handler; only
            // the later WindowState change to Opened does.
            PropertyChanged += EditAddressesViewModel_PropertyChanged;
        }

        #endregion constructors

        #region public members

        /// <summary>
        /// Raised by AddUpdate when AddressBookItem.Validate reports missing data, alongside the
        /// DisplayMessageEvent it publishes.
        /// </summary>
        public InteractionRequest<Microsoft.Practices.Prism.Interactivity.InteractionRequest.Notification>
            NotificationRequest { get; private set; }

        public List<string> AddressTypes { get; set; }

        /// <summary>
        /// Besides its own name, the setter raises the visibility and additional-item properties.
        /// This makes bindings re-run the PELVAVIOVisible and PriraVikVisible getters, together
        /// with their FormWidth side effects.
        /// </summary>
        public string SelectedAddressType
        {
            get { return _SelectedAddressType; }
            set
            {
                _SelectedAddressType = value;
                OnPropertyChanged("SelectedAddressType");
                OnPropertyChanged("PELVAVIOVisible");
                OnPropertyChanged("PriraVikVisible");
                OnPropertyChanged("AdditionalItemsFound");
                OnPropertyChanged("AdditionalItemsVisible");
            }
        }

        public bool ShowAddressView
        {
            get { return _ShowAddressView; }
            set
            {
                _ShowAddressView = value;
                OnPropertyChanged("ShowAddressView");
            }
        }

        /// <summary>
        /// Follows the last value assigned to PELVAVIOAddressType. That setter sets it at once,
        /// before the sender password prompt has answered.
        /// </summary>
        public bool SenderSelected
        {
            get { return _SenderSelected; }
            set
            {
                _SenderSelected = value;
                OnPropertyChanged("SenderSelected");
            }
        }

        /// <summary>
        /// This getter has side effects. When the PELVAVIO form is selected it sets FormWidth to
        /// 400 and marks PELVAVIOAddressSelected. Bindings re-read it whenever SelectedAddressType
        /// changes.
        /// </summary>
        public bool PELVAVIOVisible
        {
            get
            {
                if (PELVAVIOInstalled)
                {
                    if (string.IsNullOrEmpty(SelectedAddressType)) return true;
                    else if (SelectedAddressType == DBCore.PELVAVIO)
                    {
                        FormWidth = 400;
                        PELVAVIOAddressSelected = true;
                        return true;
                    }
                    else return false;
                }
                else return false;
            }
        }

        /// <summary>
        /// Reading this getter sets FormWidth to 740 for the PriraVik form. The same happens when
        /// AdditionalItemsVisible or ValidateAddresss reads it.
        /// </summary>
        public bool PriraVikVisible
        {
            get
            {
                if (PriraVikInstalled)
                {
                    if (string.IsNullOrEmpty(SelectedAddressType)) return true;
                    else if (SelectedAddressType == DBCore.PriraVik)
                    {
                        FormWidth = 740;
                        PriraVikAddressSelected = true;
                        return true;
                    }
                    else return false;
                }
                else return false;
            }
        }

        /// <summary>
        /// Set true only when the sender password prompt in PasswordProtectEditSender returns true;
        /// any other address type, or a refused prompt, sets it false.
        /// </summary>
        public bool IsSenderAccount
        {
            get { return _IsSenderAccount; }
            set
            {
                _IsSenderAccount = value;
                OnPropertyChanged("IsSenderAccount");
            }
        }

        /// <summary>
        /// Set true only by the PELVAVIOVisible getter when the PELVAVIO form is the selected one.
        /// </summary>
        public bool PELVAVIOAddressSelected
        {
            get { return _PELVAVIOAddressSelected; }
            set
            {
                _PELVAVIOAddressSelected = value;
                OnPropertyChanged("PELVAVIOAddressSelected");
            }
        }

        public bool PriraVikAddressSelected
        {
            get { return _PriraVikAddressSelected; }
            set
            {
                _PriraVikAddressSelected = value;
                OnPropertyChanged("PriraVikAddressSelected");
            }
        }

        public string ButtonText
        {
            get { return _ButtonText; }
            set
            {
                _ButtonText = value;
                OnPropertyChanged("ButtonText");
            }
        }

        public AddressType AddressBookType
        {
            get { return _AddressbookType; }
            set
            {
                _AddressbookType = value;
                OnPropertyChanged("AddressBookType");
            }
        }

        /// <summary>
        /// Width for the view: 400 for the PELVAVIO form and 740 for the PriraVik form, both
        /// written by the visibility getters.
        /// </summary>
        public int FormWidth
        {
            get { return _FormWidth; }
            set
            {
                _FormWidth = value;
                OnPropertyChanged("FormWidth");
            }
        }

        public bool AddAddress
        {
            get { return _AddAddress; }
            set
            {
                _AddAddress = value;
                // The setter's method name is set_AddAddress, so cutting off the first four
                // characters raises PropertyChanged for AddAddress. This gives the same name the
                // other setters pass as a literal.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// LoadAddress sets this again after Clear has reset it, so edit mode survives the loading
        /// of the entry.
        /// </summary>
        public int? AddressID
        {
            get { return _AddressID; }
            set
            {
                _AddressID = value;
                OnPropertyChanged("AddressID");
            }
        }

        /// <summary>
        /// Input mask of the phone fields; only the Country setter writes it.
        /// </summary>
        public string PhoneMask
        {
            get { return _PhoneMask; }
            set
            {
                _PhoneMask = value;
                OnPropertyChanged("PhoneMask");
            }
        }

        /// <summary>
        /// Reports PriraVik as present when at least one of the shipping and rating view model
        /// types can be found by name. Any exception, including a failure to resolve
        /// IApplicationCommands, counts as not installed.
        /// </summary>
        private bool IsPriraVikInstalled()
        {
            try
            {
                IApplicationCommands commands = _container.Resolve<IApplicationCommands>();
                Type shippingType = GetTypes.ReturnType(commands.ViewModelName_Shipping);
                Type ratingType = GetTypes.ReturnType(commands.ViewModelName_Rating);
                if (ratingType == null && shippingType == null) return false;
                return true;
            }
            catch (Exception _Ex)
            {
                return false;
            }
        }

        public bool PriraVikInstalled
        {
            get { return _PriraVikInstalled; }
            set
            {
                _PriraVikInstalled = value;
                OnPropertyChanged("PriraVikInstalled");
            }
        }

        public bool PELVAVIOInstalled
        {
            get { return _PELVAVIOInstalled; }
            set
            {
                _PELVAVIOInstalled = value;
                OnPropertyChanged("PELVAVIOInstalled");
            }
        }

        public bool Clone
        {
            get { return _Clone; }
            set
            {
                _Clone = value;
                OnPropertyChanged("Clone");
            }
        }

        /// <summary>
        /// Drops the references to the country, city, state and extended-data lists so the bound
        /// view releases them; other fields are left as they are.
        /// </summary>
        public void Dispose()
        {
            this.Countries = null;
            this.CityNames = null;
            this.States = null;
            this.Countries = null;
            this.AdditionalOptions = null;
        }

        #endregion public members

        #region commands

        private ICommand _PostalCommand;

        public ICommand PostalCommand
        {
            get
            {
                if (_PostalCommand == null)
                {
                    // Created on first read and cached, so the view always binds to the same
                    // command instance; CanExecute always returns true.
                    _PostalCommand = new RelayCommand(
                        param =>
                        {
                            // The service follows which product is installed, not which form is
                            // selected. When PELVAVIO is installed, its search is always used.
                            if (_PELVAVIOInstalled)
                            {
                                PELVAVIOPostalSearch();
                            }
                            else
                            {
                                PriraVikPostalSearch();
                            }
                        },
                        param => true);
                }
                return _PostalCommand;
            }
        }

        /// <summary>
        /// Looks up the postal code with the PELVAVIO-named postal service on a pool thread. If the
        /// user picked a result, it then applies that result's country, state, city and postal code
        /// on the UI thread.
        /// </summary>
        private void PELVAVIOPostalSearch()
        {
            IPostalCodeService pst = _container.Resolve<IPostalCodeService>("PELVAVIO");

            // Assigned in advance so the UI-thread callback still has an object to test when
            // Lookup throws; in that case exOutput holds the exception for logging.
            PostalCodeSelected result = new PostalCodeSelected();
            Exception exOutput = null;

            Task.Run(() =>
            {
                try
                {
                    // The lookup object is built inside the task, so City, Country, PostalCode and
                    // State are read on the pool thread when the task starts; null values become
                    // empty strings.
                    result = pst.Lookup(new PostalCodeLookup()
                    {
                        CityName = City ?? "",
                        CountryCode = Country != null ? Country.Code : "",
                        PostalCode = PostalCode ?? "",
                        StateCode = State != null ? State.Code : ""
                    });
                }
                catch (Exception _Ex)
                {
                    exOutput = _Ex;
                }
            })
            .ContinueWith(antecedent =>
            {
                // The task body catches every exception, so the task always ends as
                // RanToCompletion and this continuation runs. The property changes are queued to
                // the application dispatcher because bound properties must change on the UI
                // thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (result.Selected)
                    {
                        // Country goes first: its setter reloads the state list and selects the
                        // placeholder, which would otherwise overwrite the state set below.
                        SetCountry(result.CountryCode);

                        // Only two-letter state codes are applied. A missing or longer code leaves
                        // the State that the country change above selected.
                        if (result.StateCode != null && result.StateCode.Length == 2)
                        {
                            SetState(result.StateCode);
                        }

                        City = result.CityName ?? "";

                        // Assigned through the property, so the setter itself starts a city lookup
                        // with no preferred city. The explicit call below starts a second lookup
                        // that keeps the returned city name.
                        PostalCode = result.PostalCode;

                        LookupCitySatePELVAVIO(result.CityName);
                    }
                }));

                // Logging runs on the continuation's thread and may happen before or after the
                // queued UI update; it records only the exception message.
                if (exOutput != null)
                {
                    string strMethodName = MethodBase.GetCurrentMethod().Name;

                    _Logger.Log(strMethodName + Environment.NewLine + exOutput.Message,
                        "Databases", Priority.None, 0, TraceEventType.Error);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Same flow as the PELVAVIO search, but uses the default IPostalCodeService registration
        /// and a BackgroundWorker. The worker's completed handler runs on the thread that called
        /// RunWorkerAsync when that thread has a UI synchronization context.
        /// </summary>
        private void PriraVikPostalSearch()
        {
            IPostalCodeService postalService = _container.Resolve<IPostalCodeService>();

            PostalCodeSelected results = new PostalCodeSelected();

            // Country and State are dereferenced here on the calling thread, so both must be
            // non-null. The PELVAVIO search substitutes "" instead.
            PostalCodeLookup lookup = new PostalCodeLookup
            {
                PostalCode = PostalCode,
                CountryCode = Country.Code,
                StateCode = State.Code,
                CityName = City
            };

            BackgroundWorker worker = new BackgroundWorker
            {
                WorkerReportsProgress = true, // (optional) for ReportProgress
                WorkerSupportsCancellation = false
            };

            worker.DoWork += (s, args) =>
            {
                // There is no try here. BackgroundWorker captures an exception from Lookup into
                // the completed event's args.Error, which the handler does not read, and results
                // keeps its initial object.
                results = postalService.Lookup(lookup);
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                if (results.Selected)
                {
                    // Country before State, for the same reason as in the PELVAVIO search.
                    SetCountry(results.CountryCode);
                    SetState(results.StateCode);
                    City = results.CityName;
                    // The field is written directly and the change raised by hand, so the
                    // PostalCode setter does not start its own lookup. The explicit call below
                    // then runs a single lookup with the returned city.
                    _PostalCode = results.PostalCode;
                    OnPropertyChanged("PostalCode");
                    LookupCitySatePriraVik(results.CityName);
                }
            };

            worker.RunWorkerAsync();
        }

        private ICommand _CountryCommand;

        /// <summary>
        /// Opens the country lookup service on a worker thread. Unless it returns null or a
        /// canceled result, it selects the chosen country, which also reloads the states and the
        /// phone mask.
        /// </summary>
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand(
                        param =>
                        {
                            BackgroundWorker worker = new BackgroundWorker
                            {
                                WorkerReportsProgress = true, // (optional) for ReportProgress
                                WorkerSupportsCancellation = false
                            };
                            CountryLookupInformation lookup = new CountryLookupInformation();
                            // Starts out canceled, so if FindCountry throws, lookup keeps this
                            // object and the completed handler applies nothing.
                            lookup.Canceled = true;
                            worker.DoWork += (s, args) =>
                            {
                                ICountryLookupService lookupService = _container.Resolve<ICountryLookupService>();
                                lookup = lookupService.FindCountry();
                            };

                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (lookup != null && !lookup.Canceled)
                                {
                                    SetCountry(lookup.CountryCode);
                                }
                            };

                            worker.RunWorkerAsync();
                        },
                        param => true);
                }
                return _CountryCommand;
            }
        }

        /// <summary>
        /// False when ICityService could not be resolved in the constructor. Then both
        /// LookupCitySate methods skip their service call and change CityNames and City only in the
        /// empty-postal-code case.
        /// </summary>
        private bool _CityServiceEnabled;

        private ICityService _CityService;

        /// <summary>
        /// Reacts only to the popup opening. The worker clears IDFocused, waits 200 ms, then sets
        /// it true again and loads the entry, so a focus binding sees a fresh false-to-true change
        /// each time the popup opens.
        /// </summary>
        private void EditAddressesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Opened)
            {
                BackgroundWorker worker = new BackgroundWorker
                {
                    WorkerReportsProgress = true, // (optional) for ReportProgress
                    WorkerSupportsCancellation = false
                };

                worker.DoWork += (s, args) =>
                {
                    IDFocused = false;
                    Thread.Sleep(200);
                };

                worker.RunWorkerCompleted += (s, args) =>
                {
                    IDFocused = true;
                    // LoadAddress runs in the completed handler, after the 200 ms delay, on the UI
                    // thread when the open came from it.
                    LoadAddress();
                };

                worker.RunWorkerAsync();
            }
        }

        private List<City> _CityNames;

        /// <summary>
        /// Items of the city picker. The lookups replace it with a new list rather than changing it
        /// in place, and Clear resets it to an empty list.
        /// </summary>
        public List<City> CityNames
        {
            get { return _CityNames; }
            set
            {
                _CityNames = value;
                OnPropertyChanged("CityNames");
            }
        }

        /// <summary>
        /// Fills CityNames for the current country and postal code from the PELVAVIO location
        /// provider on a pool thread. On the UI thread it then selects a city and, for US and CA, a
        /// state. A non-blank originalCity wins over the default selection. Errors raised before
        /// the task starts, such as a failed resolve, end the method silently.
        /// </summary>
        public void LookupCitySatePELVAVIO(string originalCity = "")
        {
            try
            {
                ILocationProvider pelvavioCityService = _container.Resolve<ILocationProvider>();
                string country = "";
                string postalCode = PostalCode;
                if (postalCode == null) postalCode = "";
                if (_Country != null && _Country.Code != null) country = _Country.Code;
                // A postal code is required for these four countries: without one, the picker and
                // City are emptied and no service call is made. Every other country goes on to
                // search with whatever postal code is present, including an empty one.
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

                // Both lookups depend on ICityService having resolved in the constructor. The
                // PELVAVIO lookup does not itself use _CityService, yet it is skipped as well when
                // that resolve failed.
                if (_CityServiceEnabled)
                {
                    CitySearchCriteria citySearch = new CitySearchCriteria();
                    citySearch.CountryCode = country;
                    // The postal code is sent upper-cased and trimmed, so " ab1 2cd " is searched
                    // as "AB1 2CD"; the PriraVik lookup sends it unchanged.
                    citySearch.PostalCode = postalCode.ToUpper().Trim();

                    List<City> citiesNames = new List<City>();
                    City defaultCity = null;

                    Exception exOutput = null;

                    Task.Run(() =>
                    {
                        try
                        {
                            try
                            {
                                citiesNames = pelvavioCityService.GetCities(citySearch);
                                // With two or more matches, a prompt entry is put first, named
                                // DBCore.SelectCity and carrying the first match's state. Example:
                                // three cities come back, CityNames gets four entries, and City
                                // becomes the prompt text, which ValidateAddresss rejects until a
                                // real city is chosen. A single match becomes the selected city
                                // directly.
                                if (citiesNames.Count > 1)
                                {
                                    defaultCity = new City();
                                    defaultCity.CountryCode = country;
                                    defaultCity.StateCode = citiesNames[0].StateCode;
                                    defaultCity.StateID = citiesNames[0].StateID;
                                    defaultCity.StateName = citiesNames[0].StateName;
                                    defaultCity.CityName = DBCore.SelectCity;
                                    citiesNames.Insert(0, defaultCity);
                                }
                            }
                            catch (Exception _Ex)
                            {
                                // A failing provider call shows a CityStateLookupError message. It
                                // leaves citiesNames as the initial empty list, so the picker ends
                                // up empty.
                                Message exMessage = new Message
                                {
                                    Title = DBCore.CityStateLookupError,
                                    MessageContents = _Ex.Message.ToString()
                                };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(exMessage);
                            }
                        }
                        catch (Exception _Ex)
                        {
                            exOutput = _Ex;
                        }
                    })
                    .ContinueWith(antecedent =>
                    {
                        //Let's wait for the resolution before applying
                        _Dispatcher.BeginInvoke(new Action(() =>
                         {
                             // The matches are copied into a fresh list so CityNames receives a
                             // new instance. The explicit notification below raises CityNames
                             // again after City has been set.
                             var result = new List<City>();
                             foreach (City city in citiesNames)
                             {
                                 result.Add(city);
                             }

                             CityNames = result;
                             if (CityNames != null && CityNames.Count > 0)
                             {
                                 // The PELVAVIO lookup applies the state only for US and CA. The
                                 // PriraVik lookup below applies any non-empty state code.
                                 if (CityNames[0].StateCode != "" && Country != null && (Country.Code == "US" || Country.Code == "CA"))
                                 {
                                     SetState(CityNames[0].StateCode);
                                 }
                                 // The first entry is selected: the prompt entry when several
                                 // cities matched, or the only city.
                                 City = CityNames[0].CityName;
                             }
                             // A caller-supplied city overrides the default selection, upper-cased
                             // here. The PriraVik lookup keeps its original case.
                             if (originalCity != null && originalCity.Trim() != "") City = originalCity.ToUpper();

                             OnPropertyChanged("CityNames");
                         }));

                        if (exOutput != null)
                        {
                            string strMethodName = MethodBase.GetCurrentMethod().Name;

                            _Logger.Log(strMethodName + Environment.NewLine + exOutput.Message,
                                "Databases", Priority.None, 0, TraceEventType.Error);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
            catch (Exception _Ex)
            { }
        }

        /// <summary>
        /// PriraVik counterpart of LookupCitySatePELVAVIO, using the injected ICityService on a
        /// BackgroundWorker. It applies any non-empty state code of the first entry, not only for
        /// US and CA, and keeps originalCity in its own case.
        /// </summary>
        public void LookupCitySatePriraVik(string originalCity = "")
        {
            try
            {
                string country = "";
                string postalCode = PostalCode;
                if (postalCode == null) postalCode = "";
                if (_Country != null && _Country.Code != null) country = _Country.Code;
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
                    BackgroundWorker worker = new BackgroundWorker
                    {
                        WorkerReportsProgress = true, // (optional) for ReportProgress
                        WorkerSupportsCancellation = true
                    };

                    CitySearchCriteria citySearch = new CitySearchCriteria();
                    citySearch.CountryCode = country;
                    // Unlike the PELVAVIO lookup, the postal code is passed as typed, without
                    // trimming or upper-casing.
                    citySearch.PostalCode = postalCode;

                    List<City> citiesNames = new List<City>();
                    City defaultCity = null;

                    worker.DoWork += (s, args) =>
                    {
                        try
                        {
                            citiesNames = _CityService.Get(citySearch);
                            // Same prompt entry as the PELVAVIO lookup. With exactly one city, no
                            // prompt is inserted and that city is selected.
                            if (citiesNames.Count > 1)
                            {
                                defaultCity = new City();
                                defaultCity.CountryCode = country;
                                defaultCity.StateCode = citiesNames[0].StateCode;
                                defaultCity.StateID = citiesNames[0].StateID;
                                defaultCity.StateName = citiesNames[0].StateName;
                                defaultCity.CityName = DBCore.SelectCity;
                                citiesNames.Insert(0, defaultCity);
                            }
                        }
                        catch (Exception _Ex)
                        {
                            Message exMessage = new Message
                            {
                                Title = DBCore.CityStateLookupError,
                                MessageContents = _Ex.Message.ToString()
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(exMessage);
                        }
                    };

                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        // The service's list becomes CityNames as returned, prompt entry included.
                        CityNames = citiesNames;
                        if (CityNames.Count > 0)
                        {
                            if (CityNames[0].StateCode != "")
                            {
                                SetState(CityNames[0].StateCode);
                            }
                            City = CityNames[0].CityName;
                        }
                        // Applied after the default selection, so a caller that passes the saved
                        // city name keeps that name even when the lookup picked another one.
                        if (originalCity != null && originalCity.Trim() != "") City = originalCity;

                        OnPropertyChanged("CityNames");
                    };

                    worker.RunWorkerAsync();
                }
            }
            catch (Exception _Ex)
            { }
        }

        private bool _AdditionalItemsFound;

        /// <summary>
        /// True when at least one extended-data item of the AddressBook group exists; the setter
        /// also raises AdditionalItemsVisible.
        /// </summary>
        public bool AdditionalItemsFound
        {
            get { return _AdditionalItemsFound; }
            set
            {
                _AdditionalItemsFound = value;
                OnPropertyChanged("AdditionalItemsFound");
                OnPropertyChanged("AdditionalItemsVisible");
            }
        }

        public bool AdditionalItemsVisible
        {
            // Additional items show only on the PriraVik form, and only when at least one
            // AddressBook item exists.
            get { return PriraVikVisible && AdditionalItemsFound; }
        }

        /// <summary>
        /// Builds one AdditionalItemValue per extended-data item in the AddressBook group.
        /// LoadAddress marks these options from a saved entry, Clear resets them, and AddUpdate
        /// writes back those whose IsSet is true.
        /// </summary>
        private void LoadAdditionalPreferences()
        {
            AdditionalOptions = new ObservableCollection<AdditionalItemValue>();
            IExtendedData extDataService = _container.Resolve<IExtendedData>();
            foreach (ExtendedDataItem item in extDataService.Items.Where(k => k.GroupingKey ==
                BusinessObjects.ExtendedDataGroupingKeys.AddressBook))
            {
                AdditionalOptions.Add(new AdditionalItemValue(item));
            }
            // Assigned to the field, not the property, so no PropertyChanged handler is attached
            // to this placeholder.
            _SelectedAdditionalItem = new AdditionalItemValue();

            if (AdditionalOptions == null || AdditionalOptions.Count < 1)
                AdditionalItemsFound = false;
            else
                AdditionalItemsFound = true;
        }

        private ICommand _CheckAddress;

        private string _AddressCheckGUID;

        /// <summary>
        /// Sends the current address to the verification service on a worker thread while a status
        /// dialog is shown. A successful result is copied back into the form. Any exception while
        /// preparing the request, such as a null Country or State, is caught, and the check does
        /// not start.
        /// </summary>
        public ICommand CheckAddressCommand
        {
            get
            {
                if (_CheckAddress == null)
                {
                    _CheckAddress = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                _AddressCheckGUID = Guid.NewGuid().ToString();

                                BusinessObjects.Address address = new BusinessObjects.Address();
                                address.Address1 = Address1;
                                address.Address2 = Address2;
                                address.City = City;
                                address.Country = Country.Code;
                                address.PostalCode = PostalCode;
                                address.State = State.Code;
                                address.ID = ID;
                                IAddressVerificationService checkAddressService = _container.Resolve<IAddressVerificationService>();

                                BackgroundWorker worker = new BackgroundWorker
                                {
                                    WorkerReportsProgress = true, // (optional) for ReportProgress
                                    WorkerSupportsCancellation = true
                                };

                                // The same identifier opens the status dialog here and closes it
                                // in the completed handler, which pairs the two events.
                                var processID = Guid.NewGuid().ToString();
                                var status = new OpenStatusEvent
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = DBCore.CheckingAddress,
                                    Title = DBCore.CheckingAddress,
                                };
                                _eventaggregator.GetEvent<StatusDialogOpen>().Publish(status);

                                BusinessObjects.AddressVerificationSelectionReply results = new BusinessObjects.AddressVerificationSelectionReply();
                                worker.DoWork += (s, args) =>
                                {
                                    // The service call runs off the UI thread. The status dialog
                                    // was opened without a cancel option, so it stays up until
                                    // this call returns.
                                    results = checkAddressService.CheckAndDisplayAddress(address);
                                };

                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    // Closed first, whatever the outcome, so the dialog never
                                    // stays open after an error.
                                    _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                                    // Success copies the corrected address over the form, Error
                                    // shows the service message, and any other status changes
                                    // nothing.
                                    if (results.Status == BusinessObjects.AddressVerificationSelection.Success)
                                    {
                                        Address1 = results.Addresses.address1;
                                        Address2 = results.Addresses.address2;
                                        City = results.Addresses.city;
                                        // Country before State, because the country change reloads
                                        // the state list and resets State.
                                        SetCountry(results.Addresses.country);
                                        SetState(results.Addresses.state);
                                        // Written to the field with a manual notification, so the
                                        // PostalCode setter does not start a city lookup that
                                        // could replace City.
                                        _PostalCode = results.Addresses.zip;
                                        OnPropertyChanged("PostalCode");
                                        if (results.Addresses.residentialStatus == BusinessObjects.ResidentialType.RESIDENTIAL)
                                            Residential = true;
                                        else Residential = false;
                                    }
                                    else if (results.Status == BusinessObjects.AddressVerificationSelection.Error)
                                    {
                                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(new Message
                                        {
                                            Title = DBCore.CheckingAddress,
                                            MessageContents = results.Message
                                        });
                                    }
                                };

                                worker.RunWorkerAsync();
                            }
                            catch (Exception _Ex)
                            {
                                string ss = _Ex.Message.ToString();
                            }
                        });
                }
                return _CheckAddress;
            }
        }

        /// <summary>
        /// Runs when the popup opens. With an AddressID, the entry is fetched and loaded, and the
        /// form is then set to update it or, when Clone is true, to add a copy. Without one, the
        /// form is cleared for a new entry.
        /// </summary>
        private void LoadAddress()
        {
            if (AddressID != null)
            {
                // Kept in a local because LoadAddress(item) calls Clear, which sets AddressID to
                // null. Example: AddressID 42 is nulled during loading, restored to 42 below for
                // an edit, and left null for a clone.
                int addressID = (int)AddressID;
                IAdddressBookProvider2 provider = _container.Resolve<IAdddressBookProvider2>();
                BusinessObjects.AddressBookItem item = provider.Get((int)AddressID);
                LoadAddress(item);
                if (!Clone)
                {
                    ButtonText = DBCore.Update;
                    AddressID = addressID;
                }
                else
                {
                    // A clone keeps every loaded field except its identity, so saving goes through
                    // Insert and the user must enter a new ID.
                    AddressID = null;
                    ID = "";
                    IDFocused = true;
                    ButtonText = DBCore.Add;
                }
            }
            else
            {
                Clear();
                IDFocused = true;
            }
        }

        /// <summary>
        /// Copies a saved AddressBookItem into the bound properties after clearing the form; a null
        /// item leaves the form cleared. The steps are ordered around the side effects of the
        /// Country, PostalCode and PELVAVIOAddressType setters.
        /// </summary>
        private void LoadAddress(BusinessObjects.AddressBookItem item)
        {
            Clear();
            if (item != null)
            {
                // Country first, so the state list for that country is loaded before SetState
                // runs.
                SetCountry(item.Address.Country);
                ID = item.ID;
                Contact = item.Address.Contact;
                Company = item.Address.Company;
                Address1 = item.Address.Address1;
                Address2 = item.Address.Address2;
                Address3 = item.Address.Address3;
                City = item.Address.City;
                AccountNumber = item.AccountNumber;
                FaxNumber = item.FaxNumber.CleanPhoneNumber;
                PhoneNumber = item.PhoneNumber.CleanPhoneNumber;
                PhoneNumberExtension = item.PhoneNumber.CleanExtension;

                CellPhoneNumber = item.CellPhoneNumber.CleanPhoneNumber;
                // Field write with a manual notification, so the PostalCode setter does not start
                // a lookup here; a single lookup runs further down.
                _PostalCode = item.Address.PostalCode;
                OnPropertyChanged("PostalCode");
                Residential = item.Address.Residential;
                SetState(item.Address.State);
                LocationNumber = item.Address.LocationNumber;

                EmailAddress = item.Email.Address;
                EmailAddressFormat = item.Email.Format;
                EmailAddressLanguage = item.Email.Language;

                TaxIDType = item.TaxIDType;
                OtherEmailAddress1 = item.OtherEmail1.Address;
                OtherEmailAddress1Format = item.OtherEmail1.Format;
                OtherEmailAddress1Language = item.OtherEmail1.Language;

                OtherEmailAddress2 = item.OtherEmail2.Address;
                OtherEmailAddress2Format = item.OtherEmail2.Format;
                OtherEmailAddress2Language = item.OtherEmail2.Language;

                TaxID = item.TaxID;
                ShipperRecipientRelated = item.ShipperRecipientRelated;
                DutiesAndTaxesAccountNumber = item.DutiesAndTaxesAccountNumber;

                BrokerID = item.BrokerID;

                // Assigning PELVAVIOAddressType goes through PasswordProtectEditSender. A saved
                // Sender entry therefore shows the password box, and its type is stored only if
                // that prompt returns true.
                PELVAVIOAccountType = item.PELVAVIOAccountType;
                PELVAVIOAddressType = item.PELVAVIOAddressType;
                PELVAVIOAccountNumber = item.PELVAVIOAccountNumber;
                // Starts an asynchronous city lookup with the saved city as the preferred choice,
                // so the finished lookup selects that name again instead of the prompt entry.
                if (_PELVAVIOInstalled) LookupCitySatePELVAVIO(City);
                else LookupCitySatePriraVik(City);

                // City and State are set again at once because the lookup result arrives later.
                // Until then the form shows the saved values, and running SetState after the
                // country is loaded keeps the saved state.
                City = item.Address.City;
                OnPropertyChanged("City");

                SetState(item.Address.State);
                // Marks each extended-data option whose key appears in the saved entry and copies
                // its value. Saved keys with no matching option are ignored, and a key that
                // matches several options sets them all.
                foreach (KeyValuePair<string, string> exItem in item.AddressBookExtendedInformation)
                {
                    foreach (AdditionalItemValue additionalitem in AdditionalOptions.Where(k => k.Item.UniqueKey == exItem.Key))
                    {
                        additionalitem.IsSet = true;
                        additionalitem.Value = exItem.Value;
                    }
                }
            }
        }

        private AdditionalItemValue _SelectedAdditionalItem;

        /// <summary>
        /// Moves the PropertyChanged subscription from the old item to the new one, so edits inside
        /// the selected item are raised again as a change of SelectedAdditionalItem.
        /// </summary>
        public AdditionalItemValue SelectedAdditionalItem
        {
            get { return _SelectedAdditionalItem; }

            set
            {
                if (_SelectedAdditionalItem != null) _SelectedAdditionalItem.PropertyChanged -= _SelectedAdditionalItem_PropertyChanged;
                _SelectedAdditionalItem = value;
                if (_SelectedAdditionalItem != null) _SelectedAdditionalItem.PropertyChanged += _SelectedAdditionalItem_PropertyChanged;
                OnPropertyChanged("SelectedAdditionalItem");
            }
        }

        private void _SelectedAdditionalItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("SelectedAdditionalItem");
        }

        public ObservableCollection<AdditionalItemValue> AdditionalOptions { get; set; }

        private List<BusinessObjects.Country> _Countries;

        public List<BusinessObjects.Country> Countries { get { return _Countries; } set { _Countries = value; OnPropertyChanged("Countries"); } }

        /// <summary>
        /// Selects the State of the current country that has the given code. When there is no
        /// single match (the code is not in the list, appears twice, or the lists are not loaded),
        /// a bare State holding only the code is used instead, so "ZZ" still shows as the code with
        /// no named state behind it.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception _Ex)
            {
                State newState = new State();
                newState.Code = code;
                State = newState;
                OnPropertyChanged("State");
                OnPropertyChanged("State.Code");
            }
        }

        /// <summary>
        /// Selects the country with this code from Countries. No match, a duplicate code or an
        /// unset list gives a new empty Country instead. Either way, the Country setter then
        /// reloads the states and the phone mask.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception _Ex)
            {
                Country = new BusinessObjects.Country();
            }
        }

        /// <summary>
        /// Focus flag for the ID field; the open handler, LoadAddress and Clear set it so the view
        /// sees a change.
        /// </summary>
        public bool IDFocused
        {
            get { return _IDFocused; }
            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        }

        /// <summary>
        /// Plain store with no notification; AddUpdate reads it at save time.
        /// </summary>
        public DatabaseType DatabaseUserType
        {
            get { return _DatabaseUserType; }
            set { _DatabaseUserType = value; }
        }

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
        /// Each assignment refreshes the dependent state list and phone mask. A null value skips
        /// the state reload, leaving the previous state list in place, and clears the mask.
        /// </summary>
        public BusinessObjects.Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                // LoadStateList filters by _Country.Code, which was assigned just above, so the
                // code passed here and the code used to filter are the same value.
                if (value != null) LoadStateList(value.Code);
                if (value != null && (value.Code == "US" || value.Code == "CA"))
                {
                    PhoneMask = usPhoneMask;
                }
                else
                {
                    PhoneMask = "";
                }
            }
        }

        public string TaxID
        {
            get { return _TaxID; }
            set
            {
                _TaxID = value;
                OnPropertyChanged("TaxID");
            }
        }

        public TaxIDTypes TaxIDType
        {
            get { return _TaxIDType; }
            set
            {
                _TaxIDType = value;
                OnPropertyChanged("TaxIDType");
            }
        }

        public string BrokerID
        {
            get { return _BrokerID; }
            set
            {
                _BrokerID = value;
                OnPropertyChanged("BrokerID");
            }
        }

        public string LocationNumber
        {
            get { return _LocationNumber; }
            set
            {
                _LocationNumber = value;
                OnPropertyChanged("LocationNumber");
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

        public EmailLanguage EmailAddressLanguage
        {
            get { return _EmailAddressLanguage; }
            set
            {
                _EmailAddressLanguage = value;
                OnPropertyChanged("EmailAddressLanguage");
            }
        }

        public EmailFormat EmailAddressFormat
        {
            get { return _EmailAddressFormat; }
            set
            {
                _EmailAddressFormat = value;
                OnPropertyChanged("EmailAddressFormat");
            }
        }

        public string DutiesAndTaxesAccountNumber
        {
            get { return _DutiesAndTaxesAccountNumber; }
            set
            {
                _DutiesAndTaxesAccountNumber = value;
                OnPropertyChanged("DutiesAndTaxesAccountNumber");
            }
        }

        public string OtherEmailAddress1
        {
            get { return _OtherEmailAddress1; }
            set
            {
                _OtherEmailAddress1 = value;
                OnPropertyChanged("OtherEmailAddress1");
            }
        }

        public EmailLanguage OtherEmailAddress1Language
        {
            get { return _OtherEmailAddress1Language; }
            set
            {
                _OtherEmailAddress1Language = value;
                OnPropertyChanged("OtherEmailAddress1Language");
            }
        }

        public EmailFormat OtherEmailAddress1Format
        {
            get { return _OtherEmailAddress1Format; }
            set
            {
                _OtherEmailAddress1Format = value;
                OnPropertyChanged("OtherEmailAddress1Format");
            }
        }

        public string OtherEmailAddress2
        {
            get { return _OtherEmailAddress2; }
            set
            {
                _OtherEmailAddress2 = value;
                OnPropertyChanged("OtherEmailAddress2");
            }
        }

        public EmailLanguage OtherEmailAddress2Language
        {
            get { return _OtherEmailAddress2Language; }
            set
            {
                _OtherEmailAddress2Language = value;
                OnPropertyChanged("OtherEmailAddress2Language");
            }
        }

        public EmailFormat OtherEmailAddress2Format
        {
            get { return _OtherEmailAddress2Format; }
            set
            {
                _OtherEmailAddress2Format = value;
                OnPropertyChanged("OtherEmailAddress2Format");
            }
        }

        public bool VerificationCompleted
        {
            get { return _VerificationCompleted; }
            set
            {
                _VerificationCompleted = value;
                OnPropertyChanged("VerificationCompleted");
            }
        }

        public bool ShipperRecipientRelated
        {
            get { return _ShipperRecipientRelated; }
            set
            {
                _ShipperRecipientRelated = value;
                OnPropertyChanged("ShipperRecipientRelated");
            }
        }

        public string PhoneNumberExtension
        {
            get { return _PhoneNumberExtension; }
            set
            {
                _PhoneNumberExtension = value;
                OnPropertyChanged("PhoneNumberExtension");
            }
        }

        public string CellPhoneNumber
        {
            get { return _CellPhoneNumber; }
            set
            {
                _CellPhoneNumber = value;
                OnPropertyChanged("CellPhoneNumber");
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

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        public bool Residential
        {
            get { return _Residential; }
            set
            {
                _Residential = value;
                OnPropertyChanged("Residential");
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

        public string PELVAVIOAccountNumber
        {
            get { return _PELVAVIOAccountNumber; }
            set
            {
                _PELVAVIOAccountNumber = value;
                OnPropertyChanged("PELVAVIOAccountNumber");
            }
        }

        /// <summary>
        /// The setter does not store the value itself; PasswordProtectEditSender stores it,
        /// possibly later. SenderSelected follows the requested value at once.
        /// </summary>
        public PELVAVIOAddressTypes PELVAVIOAddressType
        {
            get { return _PELVAVIOAddressType; }
            set
            {
                PasswordProtectEditSender(value);
                if (value == BusinessObjects.Enums.PELVAVIOAddressTypes.Sender) SenderSelected = true;
                else SenderSelected = false;
            }
        }

        /// <summary>
        /// Non-sender types are stored at once and clear IsSenderAccount. Sender opens the password
        /// box on a pool thread. Afterwards, on the UI thread, Sender is stored and IsSenderAccount
        /// set only if the box returned true; a refusal or an exception keeps the previous type.
        /// </summary>
        private void PasswordProtectEditSender(PELVAVIOAddressTypes value)
        {
            if (value == BusinessObjects.Enums.PELVAVIOAddressTypes.Sender)
            {
                bool allow = false;
                ICICPasswordBoxService passwordBox = _container.Resolve<ICICPasswordBoxService>();
                Exception exOutput = null;

                Task.Run(() =>
                {
                    try
                    {
                        allow = passwordBox.Show();
                    }
                    catch (Exception _Ex)
                    {
                        exOutput = _Ex;
                    }
                })
                .ContinueWith(antecedent =>
                {
                    _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (allow)
                        {
                            _PELVAVIOAddressType = value;
                            IsSenderAccount = true;
                        }
                        else
                        {
                            IsSenderAccount = false;
                        }
                        // Raised in both outcomes, so a view that already shows Sender goes back
                        // to the stored type after a refusal.
                        OnPropertyChanged("PELVAVIOAddressType");
                    }));

                    if (exOutput != null)
                    {
                        string strMethodName = MethodBase.GetCurrentMethod().Name;

                        _Logger.Log(strMethodName + Environment.NewLine + exOutput.Message,
                            "Databases", Priority.None, 0, TraceEventType.Error);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
            else
            {
                _PELVAVIOAddressType = value;
                OnPropertyChanged("PELVAVIOAddressType");
                IsSenderAccount = false;
            }
        }

        public PELVAVIOAccountType PELVAVIOAccountType
        {
            get { return _PELVAVIOAccountType; }
            set
            {
                _PELVAVIOAccountType = value;
                OnPropertyChanged("PELVAVIOAccountType");
            }
        }

        /// <summary>
        /// Builds a fresh list of every distinct value of the enum on each read, leaving out
        /// Unknown. The Contains check drops the repeats that Enum.GetValues returns when two names
        /// share one value.
        /// </summary>
        public List<PELVAVIOAccountType> PELVAVIOAccountTypes
        {
            get
            {
                List<PELVAVIOAccountType> accountTypes = new List<PELVAVIOAccountType>();
                foreach (object accountType in Enum.GetValues(typeof(PELVAVIOAccountType)))
                {
                    if (!accountTypes.Contains((PELVAVIOAccountType)accountType)) accountTypes.Add((PELVAVIOAccountType)accountType);
                }
                accountTypes.Remove(BusinessObjects.Enums.PELVAVIOAccountType.Unknown);
                return accountTypes;
            }
        }

        /// <summary>
        /// Built the same way as PELVAVIOAccountTypes, but all values are kept, including None,
        /// which ValidateAddresss rejects.
        /// </summary>
        public List<PELVAVIOAddressTypes> PELVAVIOAddressTypes
        {
            get
            {
                List<PELVAVIOAddressTypes> addressTypes = new List<PELVAVIOAddressTypes>();
                foreach (object addressType in Enum.GetValues(typeof(PELVAVIOAddressTypes)))
                {
                    if (!addressTypes.Contains((PELVAVIOAddressTypes)addressType)) addressTypes.Add((PELVAVIOAddressTypes)addressType);
                }
                return addressTypes;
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

        public string Address3
        {
            get { return _Address3; }
            set
            {
                _Address3 = value;
                OnPropertyChanged("Address3");
            }
        }

        public string Address4
        {
            get { return _Address4; }
            set
            {
                _Address4 = value;
                OnPropertyChanged("Address4");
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

        /// <summary>
        /// Typing a postal code starts a city lookup for the current country with no preferred
        /// city. Code that must not trigger a lookup writes _PostalCode and raises the change
        /// itself.
        /// </summary>
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
                // With no Country set, no lookup runs.
                if (Country != null)
                {
                    if (_PELVAVIOInstalled) LookupCitySatePELVAVIO("");
                    else LookupCitySatePriraVik("");
                }
            }
        }

        /// <summary>
        /// Resets every bound field to its empty or default value for a new entry, applies the
        /// locale's country and selects the state placeholder. An exception stops the reset at that
        /// point and is discarded; IDFocused is set true either way.
        /// </summary>
        public void Clear()
        {
            try
            {
                // Nulling AddressID puts the form into add mode; when editing, LoadAddress
                // restores it afterwards.
                AddressID = null;
                ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                Address3 = "";
                Address4 = "";
                City = "";
                PELVAVIOAccountType = BusinessObjects.Enums.PELVAVIOAccountType.None;
                // Receiver goes through the setter without a password prompt, since only Sender
                // asks for one.
                PELVAVIOAddressType = BusinessObjects.Enums.PELVAVIOAddressTypes.Receiver;
                PELVAVIOAccountNumber = "";
                _PostalCode = "";
                OnPropertyChanged("PostalCode");
                CityNames = new List<City>();
                City = "";
                // Only when countries are loaded. The locale's country is applied through
                // SetCountry, which also loads that country's state list.
                if (_Countries.Count > 0) SetCountryCode();
                Residential = false;
                AccountNumber = "";
                PhoneNumber = "";
                FaxNumber = "";
                PhoneNumberExtension = "";
                LocationNumber = "";
                EmailAddress = "";
                EmailAddressLanguage = EmailLanguage.English;
                EmailAddressFormat = EmailFormat.HTML;
                DutiesAndTaxesAccountNumber = "";
                OtherEmailAddress1 = "";
                OtherEmailAddress1Language = EmailLanguage.English;
                OtherEmailAddress1Format = EmailFormat.HTML;
                VerificationCompleted = false;
                ShipperRecipientRelated = false;
                OtherEmailAddress2 = "";
                OtherEmailAddress2Format = EmailFormat.HTML;
                OtherEmailAddress2Language = EmailLanguage.English;
                BrokerID = "";
                TaxID = "";
                if (_States.Count > 0)
                {
                    // Selects the "Select" placeholder that LoadStateList inserted with an empty
                    // code. Single throws, and so ends the reset, if there is no such entry or
                    // more than one.
                    State = _States.Single(k => k.Code == "");
                }
                else
                {
                    State = new State();
                }
                // Every extended-data option is unset and emptied, so AddUpdate saves none of them
                // until they are chosen again.
                foreach (AdditionalItemValue additionalitem in AdditionalOptions)
                {
                    additionalitem.IsSet = false;
                    additionalitem.Value = "";
                }
            }
            catch (Exception _Ex)
            {
                string ss = _Ex.Message.ToString();
            }
            IDFocused = true;
        }

        private ICommand _ClearCommand;

        /// <summary>
        /// Runs Clear; any exception is discarded.
        /// </summary>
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
                                Clear();
                            }
                            catch (Exception _Ex)
                            { }
                        });
                }
                return _ClearCommand;
            }
        }

        private ICommand _UpdateCommand;

        /// <summary>
        /// Saves through AddUpdate; exceptions that escape its own handling are discarded.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                AddUpdate();
                            }
                            catch (Exception _Ex)
                            { }
                        });
                }
                return _UpdateCommand;
            }
        }

        /// <summary>
        /// Set by the NotificationRequest callback in AddUpdate once the user has been shown the
        /// missing-data notice.
        /// </summary>
        public string Result
        {
            get { return _Result; }
            set
            {
                _Result = value;
                OnPropertyChanged("Result");
            }
        }

        /// <summary>
        /// Checks the required fields of the visible form and collects one message per failure,
        /// each ending in a new line. All messages are shown together in one DisplayMessageEvent.
        /// Returns true only when nothing was collected.
        /// </summary>
        private bool ValidateAddresss()
        {
            string errors = "";
            // PriraVik rules are tested first. When both forms count as visible (empty selection),
            // only the PriraVik checks apply.
            if (PriraVikVisible)
            {
                if ((Contact == null || Contact.Trim() == "") && (Company == null || Company.Trim() == ""))
                {
                    errors = errors + DBCore.PriraVikAddressValidation_ContactRequried + Environment.NewLine;
                }
                if (ID == null || ID.Trim() == "")
                    errors = errors + DBCore.PriraVikAddressValidation_IDRequired + Environment.NewLine;
                if (Address1 == null || Address1.Trim() == "")
                    errors = errors + DBCore.PriraVikAddressValidation_Address1Required + Environment.NewLine;
                // The prompt entry inserted by the city lookups counts as no city; the literal
                // "[Select City]" is rejected as well as the resource text.
                if (City == null || City.Trim() == "" || City.Contains("[Select City]") || City.Contains(DBCore.SelectCity))
                {
                    errors = errors + DBCore.PriraVikAddressValidation_CityRequired + Environment.NewLine;
                }
                if (PhoneNumber == null || PhoneNumber.Trim() == "")
                {
                    errors = errors + DBCore.PriraVikAddressValidation_PhoneNumberRequired + Environment.NewLine;
                }
                if (Country == null)
                {
                    errors = errors + DBCore.PriraVikAddressValidation_CountryRequired + Environment.NewLine;
                }
                else
                {
                    // Postal code and state are required only for US, MX and CA. Example: a US
                    // address with an empty postal code and the "Select" placeholder state, whose
                    // code is empty, collects both messages.
                    if (Country.Code == "US" || Country.Code == "MX" || Country.Code == "CA")
                    {
                        if (PostalCode == null || PostalCode.Trim() == "")
                            errors = errors + DBCore.PriraVikAddressValidation_PostalCodeRequired + Environment.NewLine;
                        if (State == null || State.Code == null || State.Code.Trim() == "")
                            errors = errors + DBCore.PriraVikAddressValidation_StateRequired + Environment.NewLine;
                    }
                }
            }
            else if (PELVAVIOVisible)
            {
                // PELVAVIO checks do not trim, so a value of spaces passes. Account type, account
                // number and phone are required only for senders.
                if (ID == null || ID == "")
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_IDRequired + Environment.NewLine;
                }
                if (PELVAVIOAddressType == BusinessObjects.Enums.PELVAVIOAddressTypes.None)
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_AddressType + Environment.NewLine;
                }
                if (PELVAVIOAddressType == BusinessObjects.Enums.PELVAVIOAddressTypes.Sender && PELVAVIOAccountType == BusinessObjects.Enums.PELVAVIOAccountType.None)
                {
                    errors = errors + DBCore.PELVAVIOAddress_AccountType + Environment.NewLine;
                }
                if (PELVAVIOAddressType == BusinessObjects.Enums.PELVAVIOAddressTypes.Sender && string.IsNullOrEmpty(PELVAVIOAccountNumber))
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_AccountNumber + Environment.NewLine;
                }
                if (Country == null || Country.Code == "")
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_Country + Environment.NewLine;
                    Country.Code = "";
                }
                if (Company == null || Company == "")
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_CompanyRequired + Environment.NewLine;
                }
                if (Address1 == null || Address1 == "")
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_Address1Required + Environment.NewLine;
                }
                if (City == null || City == "")
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_CityRequired + Environment.NewLine;
                }
                if (PELVAVIOAddressType == BusinessObjects.Enums.PELVAVIOAddressTypes.Sender && (PhoneNumber == null || PhoneNumber == ""))
                {
                    errors = errors + DBCore.PELVAVIOAddressValidation_PhoneRequired + Environment.NewLine;
                }
            }

            // All failures are shown under the PriraVik validation title, whichever form was
            // checked.
            if (errors.Length > 0)
            {
                Message validationMessage = new Message
                {
                    Title = DBCore.PriraVikAddressValidation_ErrorTitle,
                    MessageContents = errors
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(validationMessage);
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Saves the form. It validates it, maps every bound property into a new AddressBookItem
        /// with nulls turned into empty strings, runs the item's own Validate, then updates or
        /// inserts for the chosen scope and closes the popup. Failures are shown as messages and
        /// leave the popup open.
        /// </summary>
        private void AddUpdate()
        {
            // A failed form check has already shown its messages; nothing is saved.
            if (!ValidateAddresss()) return;

            try
            {
                IAdddressBookProvider2 provider = _container.Resolve<IAdddressBookProvider2>();
                BusinessObjects.AddressBookItem item = new BusinessObjects.AddressBookItem();
                // Null for a new entry; the same value decides between Update and Insert below.
                item.DatabaseID = AddressID;
                item.AccountNumber = AccountNumber ?? "";
                item.AddressType = _AddressbookType;
                item.Address = new BusinessObjects.Address();
                item.Address.Address1 = Address1 ?? "";
                item.Address.Address2 = Address2 ?? "";
                item.Address.Address3 = Address3 ?? "";
                item.Address.City = City ?? "";
                item.Address.Company = Company ?? "";
                item.Address.Contact = Contact ?? "";
                item.Address.Country = Country.Code ?? "";
                item.Address.LocationNumber = LocationNumber ?? "";
                item.Address.PostalCode = PostalCode ?? "";
                item.Address.Residential = Residential;
                if (State == null) item.Address.State = "";
                else item.Address.State = State.Code ?? "";
                item.TaxIDType = TaxIDType;
                // Every save marks the entry as not verified, even right after CheckAddressCommand
                // has succeeded.
                item.AddressVerified = false;
                item.BrokerID = BrokerID ?? "";
                item.DutiesAndTaxesAccountNumber = DutiesAndTaxesAccountNumber;
                item.Email = new BusinessObjects.EmailAddress();
                item.Email.Address = EmailAddress ?? "";
                item.Email.Format = EmailAddressFormat;
                item.Email.Language = EmailAddressLanguage;
                item.AddressBookExtendedInformation = new List<KeyValuePair<string, string>>();
                string errors;
                // Only options the user has set are saved, as pairs of the option's unique key and
                // its value.
                foreach (AdditionalItemValue additionalitem in AdditionalOptions)
                {
                    if (additionalitem.IsSet)
                    {
                        KeyValuePair<string, string> exItem = new KeyValuePair<string, string>(additionalitem.Item.UniqueKey, additionalitem.Value);
                        item.AddressBookExtendedInformation.Add(exItem);
                    }
                }
                item.FaxNumber = new BusinessObjects.Telephone();
                item.FaxNumber.PhoneNumber = FaxNumber ?? "";
                item.ID = ID;
                item.OtherEmail1 = new BusinessObjects.EmailAddress();
                item.OtherEmail1.Address = OtherEmailAddress1 ?? "";
                item.OtherEmail1.Format = OtherEmailAddress1Format;
                item.OtherEmail1.Language = OtherEmailAddress1Language;
                item.OtherEmail2 = new BusinessObjects.EmailAddress();
                item.OtherEmail2.Address = OtherEmailAddress2 ?? "";
                item.OtherEmail2.Format = OtherEmailAddress2Format;
                item.OtherEmail2.Language = OtherEmailAddress2Language;
                item.PhoneNumber = new BusinessObjects.Telephone();
                item.PhoneNumber.PhoneNumber = PhoneNumber ?? "";
                item.PhoneNumber.Extension = PhoneNumberExtension ?? "";
                item.CellPhoneNumber = new BusinessObjects.Telephone();
                item.CellPhoneNumber.PhoneNumber = CellPhoneNumber ?? "";
                item.ShipperRecipientRelated = ShipperRecipientRelated;
                item.PELVAVIOAddressType = PELVAVIOAddressType;
                // The account type is kept only for senders; any other address type saves None.
                if (PELVAVIOAddressType == BusinessObjects.Enums.PELVAVIOAddressTypes.Sender) item.PELVAVIOAccountType = PELVAVIOAccountType;
                else item.PELVAVIOAccountType = BusinessObjects.Enums.PELVAVIOAccountType.None;
                item.PELVAVIOAccountNumber = PELVAVIOAccountNumber ?? "";

                // Validate runs before TaxID is assigned below, so it sees the item without a tax
                // ID.
                errors = item.Validate();
                if (errors.Length > 0)
                {
                    Message errorMessage = new Message
                    {
                        MessageContents = errors,
                        Title = DBCore.AddressMissingData
                    };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                    // The same error text is both published as a message and raised as an
                    // interaction notification, and the popup stays open.
                    NotificationRequest.Raise(new Notification { Content = errors, Title = DBCore.AddressMissingData },
                        cb =>
                        {
                            Result = "The user was notified of error";
                        });
                }
                else
                {
                    item.TaxID = TaxID;
                    int? userID = null;
                    int? groupID = null;
                    item.UserID = null;
                    item.GroupID = null;
                    // Global leaves both IDs null; Group and User fill the matching ID from
                    // DatabaseUserType.ID. Example: scope Group with ID 7 saves GroupID 7 and
                    // UserID null.
                    switch (_DatabaseUserType.SelectedType)
                    {
                        case DatabaseTypes.Global:
                            break;
                        case DatabaseTypes.Group:
                            item.GroupID = _DatabaseUserType.ID;
                            groupID = _DatabaseUserType.ID;
                            break;
                        case DatabaseTypes.User:
                            item.UserID = _DatabaseUserType.ID;
                            userID = _DatabaseUserType.ID;
                            break;
                    }

                    // Edits go through Update; new entries and clones go through Insert, with the
                    // scope IDs also passed separately.
                    if (AddressID.HasValue)
                    {
                        provider.Update(item, true);
                    }
                    else
                    {
                        item.UserID = userID;
                        item.GroupID = groupID;
                        provider.Insert(item, userID, groupID);
                        item.UserID = userID;
                        item.GroupID = groupID;
                    }
                    // The popup closes only after a successful save.
                    WindowState = PopupWindowState.Closed;
                }
            }
            catch (Exception _Ex)
            {
                // Exceptions from the provider or from building the item end here, shown as one
                // error message with the exception text.
                Message exMessage = new Message
                {
                    MessageContents = DBCore.ErrorUpdatingAddressbook + "\n" + _Ex.Message.ToString(),
                    Title = DBCore.AddressBookError
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(exMessage);
            }
        }

        /// <summary>
        /// Backing list of the state picker. LoadStateList and StateList refill it in place, so it
        /// must exist before either runs.
        /// </summary>
        private ObservableCollection<State> _States;
        public ObservableCollection<State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }

        /// <summary>
        /// The getter returns a copy of the current states. The setter keeps the given list as the
        /// full set that LoadStateList filters, and shows all of it until a Country is assigned.
        /// </summary>
        public List<State> StateList
        {
            get
            {
                return States.ToList();
            }
            set
            {
                _FullStateList = value;
                if (States == null)
                    States = new ObservableCollection<State>();
                States.Clear();
                foreach (State state in value)
                    States.Add(state);
            }
        }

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

        /// <summary>
        /// Refills the picker with the current country's states, sorted by code. When any exist, a
        /// "Select" entry with an empty code is put first and selected, and the picker is not
        /// editable. With none, State becomes an empty State and StateEditable turns on. Example:
        /// three states give four entries, with "Select" selected.
        /// </summary>
        private void LoadStateList(string code)
        {
            _States.Clear();
            foreach (BusinessObjects.State state in _FullStateList.Where(k =>
                k.CountryCode == _Country.Code).OrderBy(k => k.Code))
            {
                _States.Add(state);
            }

            if (_States.Count > 0)
            {
                State defaultState = new State()
                {
                    Code = "",
                    Name = "Select"
                };
                _States.Insert(0, defaultState);
                State = defaultState;
            }

            if (_States.Count == 0)
            {
                StateEditable = true;
                State = new State();
            }
            else StateEditable = false;
        }

        /// <summary>
        /// Applies the country code from the locale service; Clear uses this as the default country
        /// for a new entry.
        /// </summary>
        private void SetCountryCode()
        {
            ILocaleService locale = _container.Resolve<ILocaleService>();
            SetCountry(locale.CountryCode);
        }

        /// <summary>
        /// Resolved once in the constructor; the PELVAVIO postal search uses
        /// Application.Current.Dispatcher instead.
        /// </summary>
        private IDispatcher _Dispatcher;

        #endregion commands
    }
}
