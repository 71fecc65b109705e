/*
 * Backs a popup form that adds or edits one address book entry. Each form field is a property that
 * raises a change notice. When the window turns active, the fields are filled from a stored entry,
 * and on save they are written back through the address book provider after validation. Country,
 * state, postal code and city are linked: setting Country reloads the state list and the phone
 * mask, setting PostalCode starts a city lookup, and a city result can pick the state and the
 * city. Lookups, the country picker, address checking and the sender password prompt run off the
 * UI thread and apply their results through a dispatcher or a BackgroundWorker completion handler.
 * PELVAVIOInstalled and PriraVikInstalled are fixed at true and false, so each branch that tests
 * them takes the PELVAVIO side.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Desktop.Databases.Views;
using PriraVik.EULA.BusinessObjects;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Languages;
using Resources = PriraVik.Languages.Resources;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Passes the view, the container, the caption and two fixed strings to the popup base, and
    /// starts the popup in the Closed state; its own PropertyChanged handler later turns each
    /// activation into a form load.
    /// </summary>
    public class dbEditAddressesViewModel : PopupViewModelBase, IdbEditAddressPopupViewModel
    {
        #region " Events "
        private IEventAggregator _eventaggregator;
        #endregion

        #region " Container"
        private IUnityContainer _container;
        #endregion

        #region " Logging "
        private ILogger _Logger;
        #endregion

        #region " Security "
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region " Dispatcher "
        /// <summary>
        /// Resolved from the container in the constructor rather than injected. The PELVAVIO city
        /// lookup and the password prompt send their UI updates through it, while the PELVAVIO
        /// postal search uses Application.Current.Dispatcher instead.
        /// </summary>
        private IDispatcher _Dispatcher;
        #endregion Dispatcher

        #region " Constructor "
        /// <summary>
        /// Sets its defaults, announces QuickLinksClosed and tries to resolve the optional city
        /// service. Its own PropertyChanged handler is attached last, so no WindowState notice
        /// raised during construction reaches it and starts a load.
        /// </summary>
        public dbEditAddressesViewModel(IdbEditAddressView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) : base(view, container, Resources.DBCore.EditAddressCaption, "PELVAVIO New Install Wizard", "EditAddressBookItem", PopupWindowState.Closed)
        {
            this.Caption = Resources.DBCore.EditAddressCaption;
            // SelectedAddressType is compared against these same resource strings by the two
            // Visible getters, so the labels shown and the values tested stay in step.
            AddressTypes = new List<string>() { Resources.DBCore.PriraVik, Resources.DBCore.PELVAVIO };
            _eventaggregator = eventaggregator;
            _container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // State starts open for free typing; LoadStateList sets this to false once the chosen
            // country has listed states, and back to true when it has none.
            _StateEditable = true;
            // A null AddressID marks a new entry: LoadAddress then clears the form instead of
            // fetching one, and AddUpdate inserts instead of updating.
            AddressID = null;
            _Dispatcher = _container.Resolve<IDispatcher>();
            // With the installed flags fixed at true and false this evaluates to false, so
            // ShowAddressView starts false.
            ShowAddressView = (PELVAVIOInstalled && PriraVikInstalled) ? true : false;

            if (PriraVikInstalled)
            {
                // The starting type follows PriraVikInstalled, which always returns false here, so
                // PELVAVIO is chosen.
                SelectedAddressType = Resources.DBCore.PriraVik;
            }
            else
            {
                SelectedAddressType = Resources.DBCore.PELVAVIO;
            }
            // Published with the payload "Edit Address" as soon as the model is built, before any
            // window activation.
            _eventaggregator.GetEvent<QuickLinksClosed>().Publish("Edit Address");

            // The city service is optional. If resolving it throws, _CityServiceEnabled stays
            // false and both city lookups skip their search, leaving CityNames as it was.
            try
            {
                _CityService = _container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception)
            {
                _CityServiceEnabled = false;
            }

            // Reacts only to WindowState notices; see EditAddressesViewModel_PropertyChanged for
            // the load it starts.
            this.PropertyChanged += new PropertyChangedEventHandler(EditAddressesViewModel_PropertyChanged);
        }
        #endregion Constructor

        #region " ViewModels "

        #region " Dispose "
        /// <summary>
        /// Sets the bound lists to null through their setters, so each raises a change notice and
        /// bindings drop their items.
        /// </summary>
        public void Dispose()
        {
            Countries = null;
            CityNames = null;
            States = null;
            Countries = null;
        }
        #endregion Dispose

        #region " AddressTypes "
        /// <summary>
        /// The two labels offered for the address type, built in the constructor from resources.
        /// </summary>
        public List<string> AddressTypes { get; set; }
        #endregion AddressTypes

        #region " SelectedAddressType "
        private string _SelectedAddressType;
        /// <summary>
        /// Besides its own notice, raises notices for both Visible getters and the additional-items
        /// pair, so bindings re-read them; reading a Visible getter can in turn set FormWidth and a
        /// selection flag.
        /// </summary>
        public string SelectedAddressType
        {
            get
            {
                return _SelectedAddressType;
            }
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
        #endregion SelectedAddressType

        #region " ShowAddressView "
        private bool _ShowAddressView;
        public bool ShowAddressView
        {
            get { return _ShowAddressView; }
            set
            {
                _ShowAddressView = value;
                OnPropertyChanged("ShowAddressView");
            }
        }
        #endregion ShowAddressView

        #region " SenderSelected "
        private bool _SenderSelected = false;
        /// <summary>
        /// Follows the address type the user asked for and is set by the PELVAVIOAddressType setter
        /// at once, before a Sender password prompt has finished; IsSenderAccount shows whether the
        /// prompt passed.
        /// </summary>
        public bool SenderSelected
        {
            get
            {
                return _SenderSelected;
            }
            set
            {
                _SenderSelected = value;
                OnPropertyChanged("SenderSelected");
            }
        }
        #endregion SenderSelected

        #region " PELVAVIOVisible "
        /// <summary>
        /// A getter with side effects: each read can change FormWidth and PELVAVIOAddressSelected,
        /// so ValidateAddresss, which reads it, can also resize the form.
        /// </summary>
        public bool PELVAVIOVisible
        {
            get
            {
                // With no type chosen the section counts as visible; choosing PELVAVIO also sets
                // the form width to 400 and marks that address as selected.
                if (PELVAVIOInstalled)
                {

                    if (string.IsNullOrEmpty(SelectedAddressType))
                    {
                        return true;
                    }
                    else
                    {
                        if (SelectedAddressType == Resources.DBCore.PELVAVIO)
                        {
                            FormWidth = 400;
                            // No branch in this class sets this flag back to false, so it stays
                            // true after later reads that return false.
                            PELVAVIOAddressSelected = true;
                            return true;
                        }
                        return false;
                    }
                }
                return false;
            }
        }
        #endregion PELVAVIOVisible

        #region " PriraVikVisible "
        /// <summary>
        /// Because PriraVikInstalled is fixed at false, this getter returns false on every read and
        /// leaves FormWidth alone.
        /// </summary>
        public bool PriraVikVisible
        {
            get
            {
                // Same rule as PELVAVIOVisible, with a form width of 740.
                if (PriraVikInstalled)
                {
                    if (string.IsNullOrEmpty(SelectedAddressType))
                    {
                        return true;
                    }
                    else
                    {
                        if (SelectedAddressType == Resources.DBCore.PriraVik)
                        {
                            FormWidth = 740;
                            PriraVikAddressSelected = true;
                            return true;
                        }
                        return false;
                    }
                }
                return false;
            }
        }
        #endregion PriraVik

        #region " IsSenderAccount "
        private bool _IsSenderAccount;
        /// <summary>
        /// True only after a Sender type has passed the password prompt. A refused prompt clears
        /// it, and so does any other type set through the PELVAVIOAddressType setter.
        /// </summary>
        public bool IsSenderAccount
        {
            get
            {
                return _IsSenderAccount;
            }
            set
            {
                _IsSenderAccount = value;
                OnPropertyChanged("IsSenderAccount");
            }
        }
        #endregion IsSenderAccount

        #region " PELVAVIOAddressSelected "
        private bool _PELVAVIOAddressSelected;
        public bool PELVAVIOAddressSelected
        {
            get
            {
                return _PELVAVIOAddressSelected;
            }
            set
            {
                _PELVAVIOAddressSelected = value;
                OnPropertyChanged("PELVAVIOAddressSelected");
            }
        }
        #endregion PELVAVIOAddressSelected

        #region " PriraVikAddressSelected "
        private bool _PriraVikAddressSelected;
        public bool PriraVikAddressSelected
        {
            get
            {
                return _PriraVikAddressSelected;
            }
            set
            {
                _PriraVikAddressSelected = value;
                OnPropertyChanged("PriraVikAddressSelected");
            }
        }
        #endregion PriraVikAddressSelected

        #region " ButtonText "
        /// <summary>
        /// Starts as the Add label. LoadAddress switches it to Update when an existing entry is
        /// edited, and back to Add when the entry is cloned.
        /// </summary>
        private string _ButtonText = Resources.DBCore.Add;
        public string ButtonText
        {
            get
            {
                return _ButtonText;
            }
            set
            {
                _ButtonText = value;
                OnPropertyChanged("ButtonText");
            }
        }
        #endregion ButtonText

        #region " AddressBookType "
        private AddressType _AddressbookType;
        /// <summary>
        /// AddUpdate copies the backing field into the saved item's AddressType; no code in this
        /// class assigns the property.
        /// </summary>
        public AddressType AddressBookType
        {
            get
            {
                return _AddressbookType;
            }
            set
            {
                _AddressbookType = value;
                OnPropertyChanged("AddressBookType");
            }
        }
        #endregion Address Book type

        #region " FormWidth "
        private int _FormWidth;
        /// <summary>
        /// Written only by the Visible getters: 400 when PELVAVIO is chosen, 740 when PriraVik is
        /// chosen; otherwise it keeps the int default of 0.
        /// </summary>
        public int FormWidth
        {
            get
            {
                return _FormWidth;
            }
            set
            {
                _FormWidth = value;
                OnPropertyChanged("FormWidth");
            }
        }
        #endregion FormWidth

        #region " Add Address "
        private bool _AddAddress;
        public bool AddAddress
        {
            get
            {
                return _AddAddress;
            }
            set
            {
                _AddAddress = value;
                // The notice name comes from the running accessor. Its name is set_AddAddress, and
                // Substring(4) drops the four-character set_ prefix, which gives AddAddress.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion AddAddress

        #region " AddressID "
        private int? _AddressID;
        /// <summary>
        /// Database key of the entry being edited, or null for a new one. LoadAddress sets it back
        /// to null when cloning, so the save inserts a copy.
        /// </summary>
        public int? AddressID
        {
            get
            {
                return _AddressID;
            }
            set
            {
                _AddressID = value;
                OnPropertyChanged("AddressID");
            }
        }
        #endregion AddressID

        #region " PhoneMask "
        /// <summary>
        /// Applied as PhoneMask by the Country setter when the code is US or CA; every other
        /// country, and a null country, gets an empty mask.
        /// </summary>
        private string usPhoneMask = "(999) 000-0000";
        private string _PhoneMask;
        public string PhoneMask
        {
            get
            {
                return _PhoneMask;
            }
            set
            {
                _PhoneMask = value;
                OnPropertyChanged("PhoneMask");
            }
        }
        #endregion PhoneMask

        #region " PriraVikInstalled"
        /// <summary>
        /// Returns true when GetTypes.ReturnType finds a type for either the shipping or the rating
        /// view model name. Any exception, including one from resolving the commands, makes it
        /// return false.
        /// </summary>
        private bool IsPriraVikInstalled()
        {
            try
            {
                IApplicationCommands _AppCommands = _container.Resolve<IApplicationCommands>();
                var fetype = PriraVik.Client.Infrastructure.GetTypes.ReturnType(_AppCommands.ViewModelName_Shipping);
                var rtetype = PriraVik.Client.Infrastructure.GetTypes.ReturnType(_AppCommands.ViewModelName_Rating);
                // Both lookups must come back null for a false result; for example, if only the
                // rating type is found, rtetype is non-null and the method returns true.
                if (rtetype == null && fetype == null)
                    return false;
                return true;
            }
            catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Fixed at false; IsPriraVikInstalled above is not used by it.
        /// </summary>
        public bool PriraVikInstalled
        {
            get { return false; }
        }
        #endregion PriraVikInstalled

        #region " PELVAVIOInstalled"
        /// <summary>
        /// Fixed at true, so the postal command, the PostalCode setter and LoadAddress all take
        /// their PELVAVIO branch.
        /// </summary>
        public bool PELVAVIOInstalled
        {
            get { return true; }
        }
        #endregion PELVAVIOInstalled

        #region " Clone "
        private bool _Clone = false;
        /// <summary>
        /// When this is set before the window becomes active, LoadAddress copies the stored entry
        /// into the form but drops its key and ID, so the save creates a new entry.
        /// </summary>
        public bool Clone
        {
            get
            {
                return _Clone;
            }
            set
            {
                _Clone = value;
                OnPropertyChanged("Clone");
            }
        }
        #endregion Clone

        #region " PostalCommand "
        private RelayCommand _PostalCommand;
        /// <summary>
        /// Built once on first read and cached; the second delegate lets the command run at any
        /// time.
        /// </summary>
        public ICommand PostalCommand
        {
            get
            {
                if (_PostalCommand == null)
                {
                    _PostalCommand = new RelayCommand((param) =>
                    {
                        // PELVAVIOInstalled is fixed at true, so the PELVAVIO search is always
                        // used.
                        if (PELVAVIOInstalled)
                            PELVAVIOPostalSearch();
                        else
                            PriraVikPostalSearch();
                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _PostalCommand;
            }
        }

        #region " PELVAVIOPostalSearch "
        /// <summary>
        /// Searches through the named "PELVAVIO" postal service; the criteria are read before the
        /// task starts, with empty strings for missing values.
        /// </summary>
        private void PELVAVIOPostalSearch()
        {
            // Resolves the postal service registered under the name PELVAVIO rather than the
            // default registration that PriraVikPostalSearch uses.
            var postalService = _container.Resolve<IPostalCodeService>("PELVAVIO");
            // Starts as an empty reply, so the continuation still has an object to read when
            // Lookup throws.
            var results = new PostalCodeSelected();
            // The worker stores its exception here instead of letting it fault the task. The task
            // then counts as run to completion, so the OnlyOnRanToCompletion continuation still
            // runs and can log the error.
            Exception exOutput = null;
            Task.Run
                (
                () =>
                {
                    try
                    {
                        // The lookup object is built inside the task, so City, Country, PostalCode
                        // and State are the values current when the worker runs, and null values
                        // become empty strings.
                        results = postalService.Lookup(new PostalCodeLookup
                        {
                            CityName = City ?? "",
                            CountryCode = (Country != null) ? Country.Code : "",
                            PostalCode = PostalCode ?? "",
                            StateCode = (State != null) ? State.Code : ""
                        });
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                }
                ).ContinueWith((antecedent) =>
                {
                    // Field updates go back to the UI thread because the setters raise change
                    // notices that the view is bound to.
                    Application.Current.Dispatcher.BeginInvoke((Action)
                    (
                        () =>
                        {
                            // A selection sets the country first, since the Country setter
                            // reloads the state list; a two-letter state code then picks the
                            // matching state.
                            if (results.Selected)
                            {
                                SetCountry(results.CountryCode);
                                if (results.StateCode != null && results.StateCode.Length == 2)
                                {
                                    SetState(results.StateCode);
                                }

                                // Setting PostalCode through its setter already starts a city
                                // lookup with no preferred city. The call after it starts a second
                                // lookup that passes the returned city name, so that name can be
                                // kept as the chosen city.
                                City = results.CityName ?? "";
                                PostalCode = results.PostalCode;
                                LookupCitySatePELVAVIO(results.CityName);
                            }
                        }
                    ));

                    // The log entry is written from the continuation's thread, possibly before the
                    // dispatched UI step has run. It is written at Information level under the
                    // wizard's category.
                    if (exOutput != null)
                    {
                        string MethodName = System.Reflection.MethodInfo.GetCurrentMethod().Name;
                        this._Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO New Install Wizard", Priority.None, 0, TraceEventType.Information);
                    }
                }
                , TaskContinuationOptions.OnlyOnRanToCompletion
                );
        }
        #endregion

        #region " PriraVikPostalSearch "
        /// <summary>
        /// Uses the default postal service registration and a BackgroundWorker. It builds the
        /// criteria on the calling thread and reads Country.Code and State.Code directly, so both
        /// Country and State must be set before it runs.
        /// </summary>
        private void PriraVikPostalSearch()
        {
            var postalService = _container.Resolve<IPostalCodeService>();
            var results = new PostalCodeSelected();

            PostalCodeLookup lookup = new PostalCodeLookup();
            lookup.PostalCode = PostalCode;
            lookup.CountryCode = Country.Code;
            lookup.StateCode = State.Code;
            lookup.CityName = City;

            // When started from the UI thread, the worker raises RunWorkerCompleted on that
            // thread, so the completion handler can set bound fields directly.
            BackgroundWorker bwMessageWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            bwMessageWorker.DoWork += new DoWorkEventHandler(
            delegate (object s, DoWorkEventArgs args)
            {
                // If Lookup throws, DoWork ends and the completion handler still runs; results
                // then still holds the empty reply created above.
                results = postalService.Lookup(lookup);
            });

            bwMessageWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object s, RunWorkerCompletedEventArgs args)
            {
                if (results.Selected)
                {
                    SetCountry(results.CountryCode);
                    // SetState runs for any code here, while the PELVAVIO search calls it only for
                    // two-letter codes.
                    SetState(results.StateCode);
                    City = results.CityName;
                    // Writes the backing field and raises the notice by hand, so the setter's
                    // automatic city lookup is skipped and only the explicit lookup two lines down
                    // runs.
                    _PostalCode = results.PostalCode;
                    OnPropertyChanged("PostalCode");
                    LookupCitySatePriraVik(results.CityName);
                }
            });

            bwMessageWorker.RunWorkerAsync();
        }
        #endregion PriraVikPostalSearch
        #endregion PostalCommand

        #region " CountryCommand "
        private RelayCommand _CountryCommand;
        /// <summary>
        /// Runs the country lookup service on a worker and applies the pick when the worker
        /// completes.
        /// </summary>
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand((param) =>
                    {
                        BackgroundWorker bwCountrySelect = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                        CountryLookupInformation lookup = new CountryLookupInformation();
                        // Preset to canceled, so if resolving the service or FindCountry throws,
                        // the completion handler sees a canceled lookup and leaves Country as it
                        // was.
                        lookup.Canceled = true;
                        bwCountrySelect.DoWork += new DoWorkEventHandler(
                        delegate (object s, DoWorkEventArgs args)
                        {
                            ICountryLookupService service = _container.Resolve<ICountryLookupService>();
                            lookup = service.FindCountry();
                        });

                        bwCountrySelect.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate (object s, RunWorkerCompletedEventArgs args)
                        {
                            if (lookup != null && !lookup.Canceled)
                            {
                                // Goes through SetCountry, so the state list and phone mask are
                                // refreshed for the picked country.
                                SetCountry(lookup.CountryCode);
                            }
                        });

                        bwCountrySelect.RunWorkerAsync();

                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _CountryCommand;
            }
        }
        #endregion CountryCommand

        #region " EditAddressesViewModel_PropertyChanged "
        /// <summary>
        /// Each time WindowState becomes Active, the form is reloaded. Focus is dropped, a worker
        /// waits 200 ms, then focus is set again and LoadAddress fills the fields.
        /// </summary>
        void EditAddressesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Active)
                {
                    BackgroundWorker bwLoadValues = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                    bwLoadValues.DoWork += new DoWorkEventHandler(
                    delegate (object s, DoWorkEventArgs args)
                    {
                        IDFocused = false;
                        // The wait runs on the worker, so the UI thread stays free. IDFocused
                        // changes from false to true across the wait, so a binding that reacts to
                        // a change of value sees one even if it was true before.
                        System.Threading.Thread.Sleep(200);
                    });

                    bwLoadValues.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate (object s, RunWorkerCompletedEventArgs args)
                    {
                        IDFocused = true;
                        LoadAddress();
                    });
                    bwLoadValues.RunWorkerAsync();
                }
            }
        }
        #endregion

        #region " CityNames "
        /// <summary>
        /// Filled by the city lookups. When more than one city matches, the first entry is a
        /// SelectCity placeholder.
        /// </summary>
        private List<City> _CityNames;
        public List<City> CityNames
        {
            get { return _CityNames; }
            set
            {
                _CityNames = value;
                OnPropertyChanged("CityNames");
            }
        }
        #endregion CityNames

        #region " LookupCitySate "
        /// <summary>
        /// Records whether ICityService resolved in the constructor. It gates both lookups,
        /// including the PELVAVIO one, which queries ILocationProvider instead of _CityService.
        /// </summary>
        private bool _CityServiceEnabled;
        private ICityService _CityService;

        #region " LookupCitySatePELVAVIO "
        /// <summary>
        /// Fills CityNames from ILocationProvider for the current country and postal code, then
        /// picks the first city and, for US and CA, its state; a non-empty originalCity then
        /// replaces the chosen city. The PostalCode setter calls it with no city; the postal search
        /// and LoadAddress pass one.
        /// </summary>
        public void LookupCitySatePELVAVIO(string originalCity = "")
        {
            try
            {
                // Resolved before any check, so if resolving fails the outer catch swallows the
                // exception and the method does nothing.
                var pelvavioCityService = _container.Resolve<ILocationProvider>();
                string country = "";
                // This local shadows the property and holds its value, or an empty string when the
                // property is null.
                string PostalCode = this.PostalCode ?? "";
                if (_Country != null && _Country.Code != null)
                    country = _Country.Code;

                string CountryCode = country.ToUpper();
                // For these four countries an empty postal code clears the city list and the city,
                // then stops. Other countries still search; for example, GB with no postal code
                // still queries the provider with an empty code.
                if (CountryCode == "US" ||
                        CountryCode == "BR" ||
                        CountryCode == "MX" ||
                        CountryCode == "CA")
                {

                    // The coalescing above rules out null, so only the length test decides this
                    // branch.
                    if (PostalCode == null || PostalCode.Length < 1)
                    {
                        CityNames = new List<City>();
                        City = "";
                        return;
                    }
                }

                // With the city service unavailable, nothing is searched and CityNames keeps what
                // it had.
                if (_CityServiceEnabled)
                {
                    var search = new CitySearchCriteria();
                    search.CountryCode = country;
                    // The code is upper-cased and trimmed before the search; for example, " k1a
                    // 0b1 " is sent as "K1A 0B1".
                    search.PostalCode = PostalCode.ToUpper().Trim();

                    var cityResults = new List<City>();
                    City defaultCity = null;
                    // A failure inside the inner try is shown to the user as a message. Only an
                    // exception raised while publishing that message reaches exOutput and the log.
                    Exception exOutput = null;
                    Task.Run
                        (
                        () =>
                        {
                            try
                            {
                                try
                                {
                                    cityResults = pelvavioCityService.GetCities(search);
                                    // With two or more cities, a placeholder labeled SelectCity
                                    // that copies the first result's state goes first; a single
                                    // city gets no placeholder, so it is picked directly. For
                                    // example, results [A, B] become [SelectCity, A, B], and City
                                    // is then set to the placeholder text.
                                    if (cityResults.Count > 1)
                                    {
                                        defaultCity = new City()
                                        {
                                            CountryCode = country,
                                            StateCode = cityResults[0].StateCode,
                                            StateID = cityResults[0].StateID,
                                            StateName = cityResults[0].StateName,
                                            CityName = Resources.DBCore.SelectCity
                                        };
                                        cityResults.Insert(0, defaultCity);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Message Message = new Message
                                    {
                                        Title = Resources.DBCore.CityStateLookupError,
                                        MessageContents = ex.Message.ToString()
                                    };

                                    // Published from the worker thread. When GetCities throws,
                                    // cityResults stays the empty list it started as, so the UI
                                    // step clears CityNames.
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                }
                            }
                            catch (Exception ex)
                            {
                                exOutput = ex;

                            }
                        }
                        ).ContinueWith((antecedent) =>
                        {
                            _Dispatcher.BeginInvoke((Action)
                            (
                                () =>
                                {
                                    // The results are copied into a new list, so CityNames
                                    // receives a new instance rather than the list the worker
                                    // filled.
                                    var tmp = new List<City>();
                                    foreach (var key in cityResults)
                                    {
                                        tmp.Add(key);
                                    }
                                    CityNames = tmp;

                                    if (CityNames != null && CityNames.Count > 0)
                                    {
                                        // The state is taken from the first entry only when it has
                                        // a non-empty state code and the country is US or CA; for
                                        // other countries the current state stays.
                                        if (CityNames[0].StateCode != "")
                                            if (Country != null)
                                            {
                                                if (Country.Code == "US" || Country.Code == "CA")
                                                {
                                                    SetState(CityNames[0].StateCode);                                                    
                                                }
                                            }
                                        // When a placeholder was added, this puts the SelectCity
                                        // text into City, which the PriraVik validation rules
                                        // treat as no city.
                                        City = CityNames[0].CityName;
                                    }

                                    // The city passed in is upper-cased here but kept as given in
                                    // the PriraVik lookup.
                                    if (originalCity != null && originalCity.Trim() != "")
                                        City = originalCity.ToUpper();

                                    // Raised again after City may have changed, so the city list
                                    // is re-read once the chosen city has been settled.
                                    OnPropertyChanged("CityNames");
                                }
                            ));

                            if (exOutput != null)
                            {
                                string MethodName = System.Reflection.MethodInfo.GetCurrentMethod().Name;
                                this._Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO New Install Wizard", Priority.None, 0, TraceEventType.Information);
                            }
                        }
                        , TaskContinuationOptions.OnlyOnRanToCompletion
                        );
                }
            }
            catch (Exception) { }
        }
        #endregion LookupCitySatePELVAVIO

        #region " LookupCitySatePriraVik "
        /// <summary>
        /// Same rules as the PELVAVIO lookup, but uses the city service through a BackgroundWorker
        /// and sets the state from the result for every country.
        /// </summary>
        public void LookupCitySatePriraVik(string originalCity = "")
        {
            try
            {
                string country = "";
                // Shadows the property as in the PELVAVIO lookup, holding its value or an empty
                // string.
                string PostalCode = this.PostalCode ?? "";
                if (_Country != null && _Country.Code != null)
                    country = _Country.Code;

                string CountryCode = country.ToUpper();
                if (CountryCode == "US" ||
                        CountryCode == "BR" ||
                        CountryCode == "MX" ||
                        CountryCode == "CA")
                {

                    if (PostalCode == null || PostalCode.Length < 1)
                    {
                        CityNames = new List<City>();
                        City = "";
                        return;
                    }
                }

                if (_CityServiceEnabled)
                {
                    BackgroundWorker bw = null;

                    bw = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    var search = new CitySearchCriteria();
                    search.CountryCode = country;
                    // Unlike the PELVAVIO lookup, the postal code is sent as it is, without
                    // upper-casing or trimming.
                    search.PostalCode = PostalCode;

                    var cityResults = new List<City>();
                    City defaultCity = null;
                    bw.DoWork += new DoWorkEventHandler(
                        delegate (object s, DoWorkEventArgs args)
                        {
                            try
                            {

                                // Queries the city service resolved in the constructor rather than
                                // ILocationProvider.
                                cityResults = _CityService.Get(search);
                                if (cityResults.Count > 1)
                                {
                                    defaultCity = new City()
                                    {
                                        CountryCode = country,
                                        StateCode = cityResults[0].StateCode,
                                        StateID = cityResults[0].StateID,
                                        StateName = cityResults[0].StateName,
                                        CityName = Resources.DBCore.SelectCity
                                    };
                                    // The same placeholder rule as the PELVAVIO lookup: two or
                                    // more results get a SelectCity entry first.
                                    cityResults.Insert(0, defaultCity);
                                }

                            }
                            catch (Exception ex)
                            {
                                Message Message = new Message
                                {
                                    Title = Resources.DBCore.CityStateLookupError,
                                    MessageContents = ex.Message.ToString()
                                };

                                // Published from the worker thread; cityResults stays the empty
                                // list when Get throws.
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                            }
                        });
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate (object s, RunWorkerCompletedEventArgs args)
                        {
                            // The worker's list is assigned directly; the completion handler runs
                            // on the thread that started the worker.
                            CityNames = cityResults;

                            if (CityNames.Count > 0)
                            {
                                if (CityNames[0].StateCode != "")
                                    SetState(CityNames[0].StateCode);
                                City = CityNames[0].CityName;
                            }

                            if (originalCity != null && originalCity.Trim() != "")
                                City = originalCity;

                            OnPropertyChanged("CityNames");
                        });

                    bw.RunWorkerAsync();

                }

            }
            catch (Exception) { }
        }
        #endregion LookupCitySatePriraVik

        #endregion LookupCitySate

        #region " AdditionalItemsFound "
        private bool _AdditionalItemsFound;
        /// <summary>
        /// Also raises AdditionalItemsVisible, since that property is computed from this flag.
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
        #endregion AdditionalItemsFound

        #region " AdditionalItemsVisible "
        /// <summary>
        /// True only when the PriraVik section is visible and additional items were found.
        /// </summary>
        public bool AdditionalItemsVisible
        {
            get
            {
                // With PriraVikInstalled fixed at false, PriraVikVisible is false, so this returns
                // false whatever AdditionalItemsFound holds.
                return PriraVikVisible && AdditionalItemsFound;
            }
        }
        #endregion AdditionalItemsVisible

        #region " CheckAddressCommand "
        private string _AddressCheckGUID;
        private RelayCommand _CheckAddress;
        /// <summary>
        /// Checks the typed address with IAddressVerificationService on a worker while a status
        /// dialog is shown. The dialog is closed by publishing StatusDialogCanceled with the same
        /// job GUID, and a successful reply overwrites the address fields and the residential flag.
        /// </summary>
        public ICommand CheckAddressCommand
        {
            get
            {
                if (_CheckAddress == null)
                {
                    _CheckAddress = new RelayCommand((param) =>
                    {
                        try
                        {
                            _AddressCheckGUID = Guid.NewGuid().ToString();
                            Address address = new Address();
                            address.Address1 = Address1;
                            address.Address2 = Address2;
                            address.City = City;
                            // Country.Code and State.Code are read directly. A null Country or
                            // State throws here, and the catch below swallows it before the status
                            // dialog opens.
                            address.Country = Country.Code;
                            address.PostalCode = PostalCode;
                            address.State = State.Code;
                            address.ID = ID;

                            IAddressVerificationService checkAddressService = _container.Resolve<IAddressVerificationService>();
                            BackgroundWorker bwMessageWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                            // processID ties the open and close events together; the completion
                            // handler sends the same value to close the dialog.
                            string processID = Guid.NewGuid().ToString();
                            // The dialog is opened without a cancel option and titled with the
                            // CheckingAddress text.
                            OpenStatusEvent evnt = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = Resources.DBCore.CheckingAddress, Title = Resources.DBCore.CheckingAddress };
                            _eventaggregator.GetEvent<StatusDialogOpen>().Publish(evnt);

                            AddressVerificationSelectionReply results = new AddressVerificationSelectionReply();
                            bwMessageWorker.DoWork += new DoWorkEventHandler(
                            delegate (object s, DoWorkEventArgs args)
                            {
                                results = checkAddressService.CheckAndDisplayAddress(address);
                            });

                            bwMessageWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                            delegate (object s, RunWorkerCompletedEventArgs args)
                            {
                                // The dialog is closed first, whatever the outcome, including when
                                // CheckAndDisplayAddress threw and results is still the empty
                                // reply.
                                _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                                // Statuses other than Success and Error change nothing, so the
                                // typed address stays as it was.
                                if (results.Status == AddressVerificationSelection.Success)
                                {
                                    Address1 = results.Addresses.address1;
                                    Address2 = results.Addresses.address2;
                                    City = results.Addresses.city;
                                    // Country is set before the state, because the Country setter
                                    // reloads the state list that SetState searches.
                                    SetCountry(results.Addresses.country);
                                    SetState(results.Addresses.state);
                                    // Writes the backing field plus a manual notice, so the
                                    // PostalCode setter does not start a city lookup that could
                                    // replace the verified city.
                                    _PostalCode = results.Addresses.zip;
                                    OnPropertyChanged("PostalCode");

                                    // Any residential status other than Residential clears the
                                    // flag.
                                    if (results.Addresses.residentialStatus == ResidentialType.Residential)
                                    {
                                        Residential = true;
                                    }
                                    else
                                    {
                                        Residential = false;
                                    }
                                }
                                else if (results.Status == AddressVerificationSelection.Error)
                                {
                                    // The completed handler is outside the try in the command,
                                    // so the error is shown as a message here.
                                    Message Message = new Message
                                    {
                                        Title = Resources.DBCore.AddressBookError,
                                        MessageContents = results.Message
                                    };
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                }
                            });
                            bwMessageWorker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    });
                }
                return _CheckAddress;
            }
        }
        #endregion CheckAddressCommand

        #region " ID "
        private bool _IDFocused;
        /// <summary>
        /// Set by the activation handler, LoadAddress and Clear; each of these leaves it true when
        /// it finishes.
        /// </summary>
        public bool IDFocused
        {
            get
            {
                return _IDFocused;
            }
            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        }

        #region " LoadAddress "
        /// <summary>
        /// Fetches the entry named by AddressID through IAdddressBookProvider2, fills the form,
        /// then sets the key and button text for edit or clone. With no AddressID it only clears
        /// the form.
        /// </summary>
        private void LoadAddress()
        {
            if (this.AddressID != null)
            {
                // The key is saved first, because LoadAddress(item) calls Clear, which sets
                // AddressID to null; the edit branch puts it back from this copy.
                int tmpAddressID = (int)AddressID;
                var provider = this._container.Resolve<IAdddressBookProvider2>();
                AddressBookItem item = provider.Get((int)AddressID);
                LoadAddress(item);

                // Cloning drops the key and ID so AddUpdate inserts. For example, entry 42 opened
                // with Clone set is saved as a new entry, and 42 is left as it was.
                if (Clone)
                {
                    AddressID = null;
                    ID = "";
                    IDFocused = true;
                    ButtonText = Resources.DBCore.Add;
                }
                else
                {
                    ButtonText = Resources.DBCore.Update;
                    AddressID = tmpAddressID;
                }
            }
            else
            {
                Clear();
                IDFocused = true;
            }
        }

        /// <summary>
        /// Clears the form, then copies every stored field in; a null item leaves the form cleared.
        /// Country is set first because its setter reloads the state list that SetState searches.
        /// </summary>
        private void LoadAddress(AddressBookItem item)
        {
            Clear();
            if (item != null)
            {
                SetCountry(item.Address.Country);
                ID = item.ID;
                Contact = item.Address.Contact;
                Company = item.Address.Company;
                Address1 = item.Address.Address1;
                Address2 = item.Address.Address2;
                Address3 = item.Address.Address3;
                City = item.Address.City;
                AccountNumber = item.AccountNumber;
                // FaxNumber, PhoneNumber, Email, OtherEmail1 and OtherEmail2 are read without null
                // checks, so the item must carry all of them.
                FaxNumber = item.FaxNumber.CleanPhoneNumber;
                PhoneNumber = item.PhoneNumber.CleanPhoneNumber;
                PhoneNumberExtension = item.PhoneNumber.CleanExtension;
                // Writes the backing field so the setter starts no lookup here; the explicit
                // lookup below runs instead and passes the stored city.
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
                PELVAVIOAccountType = item.PELVAVIOAccountType;
                PELVAVIOAddressType = item.PELVAVIOAddressType;
                PELVAVIOAccountNumber = item.PELVAVIOAccountNumber;
                // PELVAVIOInstalled is fixed at true, so the PELVAVIO lookup runs, and its result
                // arrives later on the dispatcher.
                if (PELVAVIOInstalled)
                {
                    LookupCitySatePELVAVIO(City);
                }
                else
                {
                    LookupCitySatePriraVik(City);
                }
                // For US, BR, MX or CA with an empty postal code, the lookup clears City before it
                // returns, so the stored city is put back here. A later async result can still
                // replace it with the upper-cased city.
                City = item.Address.City;                
                OnPropertyChanged("City");
                // Set again after the lookup call; a state chosen by the async city result still
                // lands afterwards.
                SetState(item.Address.State);
            }


        }
        #endregion LoadAddress

        #endregion Id

        #region " Countries "
        private List<Country> _Countries;
        /// <summary>
        /// The list SetCountry searches. Clear applies the locale's country only when this list has
        /// entries.
        /// </summary>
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
            }
        }
        #endregion Countries

        #region " State "
        /// <summary>
        /// Looks up the code among the listed states of the current country. Without a single match
        /// it builds a bare State holding only the code, so a code from a verifier or a stored
        /// entry is still kept.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                // Single throws on zero or several matches, and a null _Country or _States also
                // throws here, so all of these cases go to the catch.
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception)
            {
                State tmpState = new PriraVik.BusinessObjects.State();
                tmpState.Code = code;
                State = tmpState;
                OnPropertyChanged("State");
                OnPropertyChanged("State.Code");
            }
        }
        private PriraVik.BusinessObjects.State _State;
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
        #endregion State

        #region " Country "
        /// <summary>
        /// Picks the country with this code from Countries. With no match, duplicate matches or no
        /// list it assigns an empty Country, whose setter still reloads the states and clears the
        /// phone mask.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception)
            {
                Country = new Country();
            }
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
                // LoadStateList filters by _Country.Code, so the backing field must be assigned
                // before it is called.
                if (value != null)
                {
                    LoadStateList(value.Code);
                }

                if (value != null)
                {
                    // Only US and CA get the phone mask; MX, for example, gets an empty mask even
                    // though validation requires a postal code for it.
                    if (value.Code == "US" || value.Code == "CA")
                    {
                        PhoneMask = usPhoneMask;
                    }
                    else
                        PhoneMask = "";
                }
                else
                    PhoneMask = "";
            }
        }
        #endregion Country

        #region " TaxID "
        private string _TaxID;
        /// <summary>
        /// AddUpdate copies this only after the item's own Validate has passed, so Validate does
        /// not see it.
        /// </summary>
        public string TaxID
        {
            get
            {
                return _TaxID;
            }
            set
            {
                _TaxID = value;
                OnPropertyChanged("TaxID");
            }
        }
        #endregion TaxID

        #region " TaxIDType "
        private PriraVik.BusinessObjects.Enums.TaxIDTypes _TaxIDType;
        public PriraVik.BusinessObjects.Enums.TaxIDTypes TaxIDType
        {
            get
            {
                return _TaxIDType;
            }
            set
            {
                _TaxIDType = value;
                OnPropertyChanged("TaxIDType");
            }
        }
        #endregion TaxIDType

        #region " BrokerID "
        private string _BrokerID;
        public string BrokerID
        {
            get
            {
                return _BrokerID;
            }
            set
            {
                _BrokerID = value;
                OnPropertyChanged("BrokerID");
            }
        }
        #endregion BrokerID

        #region " LocationNumber "
        private string _LocationNumber;
        public string LocationNumber
        {
            get
            {
                return _LocationNumber;
            }
            set
            {
                _LocationNumber = value;
                OnPropertyChanged("LocationNumber");
            }
        }
        #endregion LocationNumber

        #region " EmailAddress "
        private string _EmailAddress;
        /// <summary>
        /// Clear resets this to empty and the two email enums to default_Language and HTML.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                return _EmailAddress;
            }
            set
            {
                _EmailAddress = value;
                OnPropertyChanged("EmailAddress");
            }
        }
        #endregion EmailAddress

        #region " EmailAddressLanguage "
        private PriraVik.BusinessObjects.Enums.EmailLanguage _EmailAddressLanguage;
        public PriraVik.BusinessObjects.Enums.EmailLanguage EmailAddressLanguage
        {
            get
            {
                return _EmailAddressLanguage;
            }
            set
            {
                _EmailAddressLanguage = value;
                OnPropertyChanged("EmailAddressLanguage");
            }
        }
        #endregion EmailAddressLanguage

        #region " EmailAddressFormat "
        private PriraVik.BusinessObjects.Enums.EmailFormat _EmailAddressFormat;
        public PriraVik.BusinessObjects.Enums.EmailFormat EmailAddressFormat
        {
            get
            {
                return _EmailAddressFormat;
            }
            set
            {
                _EmailAddressFormat = value;
                OnPropertyChanged("EmailAddressFormat");
            }
        }
        #endregion EmailAddressFormat

        #region " DutiesAndTaxesAccountNumber "
        private string _DutiesAndTaxesAccountNumber;
        public string DutiesAndTaxesAccountNumber
        {
            get
            {
                return _DutiesAndTaxesAccountNumber;
            }
            set
            {
                _DutiesAndTaxesAccountNumber = value;
                OnPropertyChanged("DutiesAndTaxesAccountNumber");
            }
        }
        #endregion DutiesAndTaxesAccountNumber

        #region " OtherEmailAddress1 "
        private string _OtherEmailAddress1;
        public string OtherEmailAddress1
        {
            get
            {
                return _OtherEmailAddress1;
            }
            set
            {
                _OtherEmailAddress1 = value;
                OnPropertyChanged("OtherEmailAddress1");
            }
        }
        #endregion OtherEmailAddress1

        #region " OtherEmailAddress1Language "
        private PriraVik.BusinessObjects.Enums.EmailLanguage _OtherEmailAddress1Language;
        public PriraVik.BusinessObjects.Enums.EmailLanguage OtherEmailAddress1Language
        {
            get
            {
                return _OtherEmailAddress1Language;
            }
            set
            {
                _OtherEmailAddress1Language = value;
                OnPropertyChanged("OtherEmailAddress1Language");
            }
        }
        #endregion OtherEmailAddress1Language

        #region " OtherEmailAddress1Format "
        private PriraVik.BusinessObjects.Enums.EmailFormat _OtherEmailAddress1Format;
        public PriraVik.BusinessObjects.Enums.EmailFormat OtherEmailAddress1Format
        {
            get
            {
                return _OtherEmailAddress1Format;
            }
            set
            {
                _OtherEmailAddress1Format = value;
                OnPropertyChanged("OtherEmailAddress1Format");
            }
        }
        #endregion OtherEmailAddress1Format

        #region " OtherEmailAddress2 "
        private string _OtherEmailAddress2;
        public string OtherEmailAddress2
        {
            get
            {
                return _OtherEmailAddress2;
            }
            set
            {
                _OtherEmailAddress2 = value;
                OnPropertyChanged("OtherEmailAddress2");
            }
        }
        #endregion OtherEmailAddress2

        #region " OtherEmailAddress2Language "
        private PriraVik.BusinessObjects.Enums.EmailLanguage _OtherEmailAddress2Language;
        public PriraVik.BusinessObjects.Enums.EmailLanguage OtherEmailAddress2Language
        {
            get
            {
                return _OtherEmailAddress2Language;
            }
            set
            {
                _OtherEmailAddress2Language = value;
                OnPropertyChanged("OtherEmailAddress2Language");
            }
        }
        #endregion OtherEmailAddress2Language

        #region "OtherEmailAddress2Format "
        private PriraVik.BusinessObjects.Enums.EmailFormat _OtherEmailAddress2Format;
        public PriraVik.BusinessObjects.Enums.EmailFormat OtherEmailAddress2Format
        {
            get
            {
                return _OtherEmailAddress2Format;
            }
            set
            {
                _OtherEmailAddress2Format = value;
                OnPropertyChanged("OtherEmailAddress2Format");
            }
        }
        #endregion OtherEmailAddress2Format

        #region " VerificationCompleted "
        private bool _VerificationCompleted;
        /// <summary>
        /// Reset to false by Clear; AddUpdate saves every item with AddressVerified set to false
        /// whatever this holds.
        /// </summary>
        public bool VerificationCompleted
        {
            get
            {
                return _VerificationCompleted;
            }
            set
            {
                _VerificationCompleted = value;
                OnPropertyChanged("VerificationCompleted");
            }
        }
        #endregion VerificationCompleted

        #region " ShipperRecipientRelated "
        private bool _ShipperRecipientRelated;
        public bool ShipperRecipientRelated
        {
            get
            {
                return _ShipperRecipientRelated;
            }
            set
            {
                _ShipperRecipientRelated = value;
                OnPropertyChanged("ShipperRecipientRelated");
            }
        }
        #endregion ShipperRecipientRelated

        #region " PhoneNumberExtension "
        private string _PhoneNumberExtension;
        public string PhoneNumberExtension
        {
            get
            {
                return _PhoneNumberExtension;
            }
            set
            {
                _PhoneNumberExtension = value;
                OnPropertyChanged("PhoneNumberExtension");
            }
        }
        #endregion PhoneNumberExtension

        #region " PhoneNumber "
        private string _PhoneNumber;
        /// <summary>
        /// LoadAddress fills this from the stored CleanPhoneNumber, and AddUpdate saves it as the
        /// item's PhoneNumber.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return _PhoneNumber;
            }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }
        #endregion PhoneNumber

        #region " FaxNumber "
        private string _FaxNumber;
        public string FaxNumber
        {
            get
            {
                return _FaxNumber;
            }
            set
            {
                _FaxNumber = value;
                OnPropertyChanged("FaxNumber");
            }
        }
        #endregion FaxNumber

        #region " AccountNumber "
        private string _AccountNumber;
        public string AccountNumber
        {
            get
            {
                return _AccountNumber;
            }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        #endregion AccountNumber

        #region " Residential "
        /// <summary>
        /// Overwritten by a successful address check and saved with the address by AddUpdate.
        /// </summary>
        private bool _Residential;
        public bool Residential
        {
            get
            {
                return _Residential;
            }
            set
            {
                _Residential = value;
                OnPropertyChanged("Residential");
            }
        }
        #endregion Residential

        #region " ID "
        private string _ID;
        /// <summary>
        /// The ID checks in ValidateAddresss differ: the PriraVik rules trim it, while the PELVAVIO
        /// rules only test for null or empty.
        /// </summary>
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }
        #endregion ID

        #region " PELVAVIOAccountNumber "
        private string _PELVAVIOAccountNumber;
        public string PELVAVIOAccountNumber
        {
            get
            {
                return _PELVAVIOAccountNumber;
            }
            set
            {
                _PELVAVIOAccountNumber = value;
                OnPropertyChanged("PELVAVIOAccountNumber");
            }
        }
        #endregion PELVAVIOAccountNumber

        #region " PELVAVIOAccountTypes "
        /// <summary>
        /// Builds a new list on each read from every enum value, skipping repeats that
        /// Enum.GetValues returns when two names share a value, and removes Unknown so it cannot be
        /// chosen.
        /// </summary>
        public List<PriraVik.BusinessObjects.Enums.PELVAVIOAccountType> PELVAVIOAccountTypes
        {
            get
            {
                List<PriraVik.BusinessObjects.Enums.PELVAVIOAccountType> values = new List<PriraVik.BusinessObjects.Enums.PELVAVIOAccountType>();
                foreach (PELVAVIOAccountType accountType in Enum.GetValues(typeof(PELVAVIOAccountType)))
                {
                    if (!values.Contains(accountType)) values.Add(accountType);
                }
                values.Remove(PriraVik.BusinessObjects.Enums.PELVAVIOAccountType.Unknown);
                return values;
            }
        }

        #endregion PELVAVIOAccountTypes

        #region " PELVAVIOAddressType "
        private PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes _PELVAVIOAddressType;
        /// <summary>
        /// The setter does not store the value itself. PasswordProtectEditSender stores it at once
        /// for non-Sender types, and for Sender only after a successful password prompt.
        /// </summary>
        public PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes PELVAVIOAddressType
        {
            get
            {
                return _PELVAVIOAddressType;

            }
            set
            {
                // SenderSelected is set right after this call returns, while a Sender value may
                // still be waiting on the prompt.
                PasswordProtectEditSender(value);
                if (value == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender)
                {
                    SenderSelected = true;
                }
                else
                {
                    SenderSelected = false;
                }

            }
        }

        /// <summary>
        /// For Sender, shows the password box on a worker task and applies the outcome on the
        /// dispatcher. Allowed stores Sender and sets IsSenderAccount; refused keeps the previous
        /// type and clears IsSenderAccount. Either way the PELVAVIOAddressType notice is raised, so
        /// a bound selector returns to the stored value.
        /// </summary>
        private void PasswordProtectEditSender(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes value)
        {
            if (value == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender)
            {
                bool allow = false;
                var pwdser = _container.Resolve<ICICPasswordBoxService>();
                Exception exOutput = null;
                Task.Run
                    (
                    () =>
                    {
                        try
                        {
                            // If Show throws, allow stays false, so the error counts as a refusal
                            // and is logged by the continuation.
                            allow = pwdser.Show();
                        }
                        catch (Exception ex)
                        {
                           exOutput = ex;
                            
                        }
                    }
                    ).ContinueWith((antecedent) =>
                    {
                        _Dispatcher.BeginInvoke((Action)
                        (
                            () =>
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
                                OnPropertyChanged("PELVAVIOAddressType");
                            }
                        ));

                        if (exOutput != null)
                        {
                            string MethodName = System.Reflection.MethodInfo.GetCurrentMethod().Name;
                            this._Logger.Log(MethodName + Environment.NewLine + exOutput.Message, "PELVAVIO New Install Wizard", Priority.None, 0, TraceEventType.Information);
                        }
                    }
                    , TaskContinuationOptions.OnlyOnRanToCompletion
                    );
            }
            else
            {
                // Types other than Sender are stored right away, with no prompt.
                _PELVAVIOAddressType = value;
                OnPropertyChanged("PELVAVIOAddressType");
                IsSenderAccount = false;
            }
        }
        #endregion PELVAVIOAcccountType

        #region " PELVAVIOAcccountType "
        private PriraVik.BusinessObjects.Enums.PELVAVIOAccountType _PELVAVIOAccountType;
        /// <summary>
        /// AddUpdate saves this only for Sender entries and stores None for any other type.
        /// </summary>
        public PriraVik.BusinessObjects.Enums.PELVAVIOAccountType PELVAVIOAccountType
        {
            get
            {
                return _PELVAVIOAccountType;
            }
            set
            {
                _PELVAVIOAccountType = value;
                OnPropertyChanged("PELVAVIOAccountType");
            }
        }
        #endregion PELVAVIOAcccountType

        #region " PELVAVIOAddressTypes "
        /// <summary>
        /// Unlike the account types, no value is removed, so None is offered; ValidateAddresss
        /// rejects None on save.
        /// </summary>
        public List<PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes> PELVAVIOAddressTypes
        {
            get
            {
                List<PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes> values = new List<PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes>();
                foreach (PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes addressType in Enum.GetValues(typeof(PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes)))
                {
                    if (!values.Contains(addressType)) values.Add(addressType);
                }
                return values;
            }
        }
        #endregion PELVAVIOAddressTypes

        #region " Contact "
        private string _Contact;
        public string Contact
        {
            get
            {
                return _Contact;
            }
            set
            {
                _Contact = value;
                OnPropertyChanged("Contact");
            }
        }
        #endregion Contact

        #region " Company "
        private string _Company;
        public string Company
        {
            get
            {
                return _Company;
            }
            set
            {
                _Company = value;
                OnPropertyChanged("Company");
            }
        }
        #endregion Company

        #region " Address1 "
        private string _Address1;
        public string Address1
        {
            get
            {
                return _Address1;
            }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }
        #endregion Address1

        #region " Address2 "
        private string _Address2;
        public string Address2
        {
            get
            {
                return _Address2;
            }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }
        #endregion Address2

        #region " Address3 "
        private string _Address3;
        public string Address3
        {
            get
            {
                return _Address3;
            }
            set
            {
                _Address3 = value;
                OnPropertyChanged("Address3");
            }
        }
        #endregion Address3

        #region " Address4 "
        private string _Address4;
        public string Address4
        {
            get
            {
                return _Address4;
            }
            set
            {
                _Address4 = value;
                OnPropertyChanged("Address4");
            }
        }
        #endregion Address4

        #region " City "
        private string _City;
        /// <summary>
        /// Assigned by the lookups, the address check and LoadAddress; the city lookups may replace
        /// it with a placeholder or an upper-cased name.
        /// </summary>
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }
        #endregion City

        #region " PostalCode "
        private string _PostalCode;
        /// <summary>
        /// Each assignment through the setter starts a city lookup when a country is set. Code that
        /// fills the postal code from a stored or verified value writes _PostalCode directly to
        /// avoid this.
        /// </summary>
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
                if (Country != null)
                {
                    if (PELVAVIOInstalled)
                        LookupCitySatePELVAVIO();
                    else
                        LookupCitySatePriraVik();
                }
            }
        }
        #endregion PostalCode

        #region " Clear "
        /// <summary>
        /// Resets every field inside one try block. If a step throws, for example when Countries or
        /// States is null, the assignments after it are skipped, but IDFocused is still set after
        /// the catch.
        /// </summary>
        public void Clear()
        {
            try
            {
                AddressID = null;
                ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                Address3 = "";
                Address4 = "";
                City = "";
                PELVAVIOAccountType = PriraVik.BusinessObjects.Enums.PELVAVIOAccountType.None;
                // Clear leaves the address type as it is, so clearing the form asks for no
                // password; Sender is set only through the setter, which asks for it.
                PELVAVIOAccountNumber = "";
                // Written through the backing field so clearing starts no city lookup.
                _PostalCode = "";
                OnPropertyChanged("PostalCode");
                CityNames = new List<City>();
                City = "";
                // When countries are loaded, the locale's country is applied, which also reloads
                // the state list read further down.
                if (_Countries.Count > 0)
                {
                    SetCountryCode();
                }
                Residential = false;
                AccountNumber = "";
                PhoneNumber = "";
                FaxNumber = "";
                PhoneNumberExtension = "";
                LocationNumber = "";
                EmailAddress = "";
                EmailAddressLanguage = PriraVik.BusinessObjects.Enums.EmailLanguage.default_Language;
                EmailAddressFormat = EmailFormat.HTML;
                DutiesAndTaxesAccountNumber = "";
                OtherEmailAddress1 = "";
                OtherEmailAddress1Language = PriraVik.BusinessObjects.Enums.EmailLanguage.default_Language;
                OtherEmailAddress1Format = PriraVik.BusinessObjects.Enums.EmailFormat.HTML;
                VerificationCompleted = false;
                ShipperRecipientRelated = false;
                OtherEmailAddress2 = "";
                OtherEmailAddress2Format = EmailFormat.HTML;
                OtherEmailAddress2Language = PriraVik.BusinessObjects.Enums.EmailLanguage.default_Language;
                BrokerID = "";
                TaxID = "";
                if (_States.Count > 0)
                {
                    // Picks the entry with an empty code, such as the blank one LoadStateList
                    // inserts. Single throws if there is none or more than one, and the catch then
                    // ends the reset.
                    State = _States.Single(k => k.Code == "");
                }
                else
                {
                    // With no listed states, the selection becomes a new State with nothing set.
                    State = new PriraVik.BusinessObjects.State();
                }
            }
            catch(Exception ex)
            {
                ex.Message.ToString();
            }
            IDFocused = true;
        }
        #endregion Clear

        #region " ClearCommand "
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Runs Clear and swallows anything it lets through; Clear also catches its own errors.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            Clear();
                        }
                        catch (Exception) { }
                    });
                }
                return _ClearCommand;
            }
        }
        #endregion ClearCommand

        #region " UpdateCommand "
        private RelayCommand _UpdateCommand;
        /// <summary>
        /// Runs AddUpdate and swallows anything it lets through; AddUpdate shows its own validation
        /// and save errors as messages.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            AddUpdate();
                        }
                        catch (Exception) { }
                    });
                }
                return _UpdateCommand;
            }
        }
        #endregion UpdateCommand

        #region " Result "
        private string _Result;
        public string Result
        {
            get
            {
                return _Result;
            }
            set
            {
                _Result = value;
                OnPropertyChanged("Result");
            }
        }
        #endregion Result

        #region " ValidateAddresss "
        /// <summary>
        /// Collects one line per failed rule, then shows them together in a single message and
        /// returns false, which stops AddUpdate before anything is saved.
        /// </summary>
        private bool ValidateAddresss()
        {
            string ErrorVal = "";

            // The PriraVik rules run when that view is visible, otherwise the PELVAVIO rules; the
            // Visible getters also set the form width and selection flags as they are read.
            if (PriraVikVisible)
            {
                // Contact and Company are alternatives: the contact message is added only when
                // both are blank, so a company name alone passes.
                if ((Contact == null || Contact.Trim() == ""))
                {
                    if (Company == null || Company.Trim() == "")
                        ErrorVal += Resources.DBCore.PriraVikAddressValidation_ContactRequried + Environment.NewLine;
                }

                if (ID == null || ID.Trim() == "")
                {
                    ErrorVal += Resources.DBCore.PriraVikAddressValidation_IDRequired + Environment.NewLine;
                }

                if (Address1 == null || Address1.Trim() == "")
                {
                    ErrorVal += Resources.DBCore.PriraVikAddressValidation_Address1Required + Environment.NewLine;
                }

                // Rejects the city placeholder in both a fixed text form and the localized
                // SelectCity form, so a lookup placeholder left in City fails here.
                if (City == null || City.Trim() == "" || City.Contains("[Select City]") || City.Contains(Resources.DBCore.SelectCity))
                {
                    ErrorVal += Resources.DBCore.PriraVikAddressValidation_CityRequired + Environment.NewLine;
                }


                if (PhoneNumber == null || PhoneNumber.Trim() == "")
                {
                    ErrorVal += Resources.DBCore.PriraVikAddressValidation_PhoneNumberRequired + Environment.NewLine;
                }

                if (Country == null)
                {
                    ErrorVal += Resources.DBCore.PriraVikAddressValidation_CountryRequired + Environment.NewLine;
                }
                else
                {
                    // Postal code and state are required only for US, MX and CA; BR, which the
                    // city lookups also treat as needing a postal code, is not included.
                    if (Country.Code == "US" || Country.Code == "MX" || Country.Code == "CA")
                    {
                        if (PostalCode == null || PostalCode.Trim() == "")
                        {
                            ErrorVal += Resources.DBCore.PriraVikAddressValidation_PostalCodeRequired + Environment.NewLine;
                        }

                        if (State == null || State.Code == null || State.Code.Trim() == "")
                        {
                            ErrorVal += Resources.DBCore.PriraVikAddressValidation_StateRequired + Environment.NewLine;
                        }
                    }
                }
            }
            else if (PELVAVIOVisible)
            {

                // The PELVAVIO rules test for empty strings without trimming, so an ID made of
                // spaces passes here, unlike under the PriraVik rules.
                if (ID == null || ID == "")
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_IDRequired + Environment.NewLine;
                }

                if (PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.None)
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_AddressType + Environment.NewLine;
                }

                // Sender entries also need an account type, an account number and, further down, a
                // phone number.
                if (PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender && PELVAVIOAccountType == PELVAVIOAccountType.None)
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddress_AccountType + Environment.NewLine;
                }

                if (PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender && string.IsNullOrEmpty(PELVAVIOAccountNumber))
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_AccountNumber + Environment.NewLine;
                }

                // An empty country code counts as no country.
                if (Country == null || Country.Code == "")
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_Country + Environment.NewLine;
                    if (Country != null)
                        Country.Code = "";

                }

                if (Company == null || Company == "")
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_CompanyRequired + Environment.NewLine;
                }

                if (Address1 == null || Address1 == "")
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_Address1Required + Environment.NewLine;
                }

                if (City == null || City == "")
                {
                    ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_CityRequired + Environment.NewLine;
                }


                if (PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender)
                {
                    if (PhoneNumber == null || PhoneNumber == "")
                    {
                        ErrorVal += Resources.DBCore.PELVAVIOAddressValidation_PhoneRequired + Environment.NewLine;
                    }
                }


            }


            // Any failed rule blocks the save; the message uses the same title for both rule sets.
            if (ErrorVal.Length > 0)
            {
                Message Message = new Message
                {
                    Title = Resources.DBCore.PriraVikAddressValidation_ErrorTitle,
                    MessageContents = ErrorVal
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                return false;
            }
            return true;
        }
        #endregion ValidateAddress

        #region " AddUpdate "
        /// <summary>
        /// After ValidateAddresss passes, copies the form into a new AddressBookItem, replacing
        /// null strings with empty ones. The item then validates itself, and the method updates
        /// when AddressID is set or inserts otherwise; only a successful save closes the window.
        /// </summary>
        private void AddUpdate()
        {
            if (ValidateAddresss())
            {
                try
                {
                    var provider = _container.Resolve<IAdddressBookProvider2>();

                    AddressBookItem item = new AddressBookItem();
                    item.DatabaseID = this.AddressID;
                    item.AccountNumber = this.AccountNumber ?? "";
                    item.AddressType = this._AddressbookType;

                    item.Address = new Address();
                    item.Address.Address1 = this.Address1 ?? "";
                    item.Address.Address2 = this.Address2 ?? "";
                    item.Address.Address3 = this.Address3 ?? "";
                    item.Address.City = this.City ?? "";
                    item.Address.Company = this.Company ?? "";
                    item.Address.Contact = this.Contact ?? "";
                    // Both rule sets reject a null Country. If neither runs, a null Country throws
                    // here and the catch below reports it as an address book error.
                    item.Address.Country = Country.Code ?? "";
                    item.Address.LocationNumber = this.LocationNumber ?? "";
                    item.Address.PostalCode = this.PostalCode ?? "";
                    item.Address.Residential = this.Residential;

                    // A null State is saved as an empty state code.
                    if (State == null)
                        item.Address.State = "";
                    else
                        item.Address.State = State.Code ?? "";

                    item.TaxIDType = this.TaxIDType;

                    // Every save marks the item as unverified, even after a successful address
                    // check.
                    item.AddressVerified = false;
                    item.BrokerID = this.BrokerID ?? "";
                    item.DutiesAndTaxesAccountNumber = this.DutiesAndTaxesAccountNumber;

                    item.Email = new EmailAddress();
                    item.Email.Address = this.EmailAddress ?? "";
                    item.Email.Format = this.EmailAddressFormat;
                    item.Email.Language = this.EmailAddressLanguage;

                    item.AddressBookExtendedInformation = new List<KeyValuePair<string, string>>();
                    item.FaxNumber = new Telephone();
                    item.FaxNumber.PhoneNumber = this.FaxNumber ?? "";

                    item.ID = this.ID;

                    item.OtherEmail1 = new EmailAddress();
                    item.OtherEmail1.Address = this.OtherEmailAddress1 ?? "";
                    item.OtherEmail1.Format = this.OtherEmailAddress1Format;
                    item.OtherEmail1.Language = this.OtherEmailAddress1Language;

                    item.OtherEmail2 = new EmailAddress();
                    item.OtherEmail2.Address = this.OtherEmailAddress2 ?? "";
                    item.OtherEmail2.Format = this.OtherEmailAddress2Format;
                    item.OtherEmail2.Language = this.OtherEmailAddress2Language;

                    item.PhoneNumber = new Telephone();
                    item.PhoneNumber.PhoneNumber = this.PhoneNumber ?? "";
                    item.PhoneNumber.Extension = this.PhoneNumberExtension ?? "";

                    item.ShipperRecipientRelated = ShipperRecipientRelated;
                    item.PELVAVIOAddressType = this.PELVAVIOAddressType;
                    // The account type is saved only for Sender entries; other types store None
                    // whatever the form shows.
                    if (this.PELVAVIOAddressType == PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Sender) item.PELVAVIOAccountType = this.PELVAVIOAccountType;
                    else item.PELVAVIOAccountType = PELVAVIOAccountType.None;
                    item.PELVAVIOAccountNumber = this.PELVAVIOAccountNumber ?? "";

                    // Item-level validation can still reject the entry. Its message is shown under
                    // the AddressMissingData title, and the window stays open.
                    string ErrorVal = item.Validate();
                    if (ErrorVal.Length > 0)
                    {
                        Message Message = new Message
                        {
                            MessageContents = ErrorVal,
                            Title = Resources.DBCore.AddressMissingData
                        };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                    }
                    else
                    {
                        // TaxID is copied only after item validation, so Validate checks the item
                        // without it.
                        item.TaxID = TaxID;
                        int? shipperUserID = null;
                        int? shipperGroupID = null;

                        // Both owner IDs are null on every save, and the insert path passes the
                        // same null values to Insert.
                        item.UserID = null;
                        item.GroupID = null;
                        if (this.AddressID != null)
                        {
                            provider.Update(item, true);
                        }
                        else
                        {
                            item.UserID = shipperUserID;
                            item.GroupID = shipperGroupID;
                            provider.Insert(item, shipperUserID, shipperGroupID);
                            item.UserID = shipperUserID;
                            item.GroupID = shipperGroupID;
                        }

                        // Closing through WindowState happens only after a successful update or
                        // insert. A thrown error leaves the popup open with its message.
                        WindowState = PopupWindowState.Closed;
                    }
                }
                catch (Exception ex)
                {
                    Message Message = new Message
                    {
                        MessageContents = Resources.DBCore.ErrorUpdatingAddressbook + "\n" + ex.Message.ToString(),
                        Title = Resources.DBCore.AddressBookError
                    };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(Message);

                }
            }
        }

        #endregion UpdateCommand

        #region " States "
        private ObservableCollection<State> _States;
        /// <summary>
        /// The list the state picker binds to, holding only the current country's states plus the
        /// blank entry. StateList and LoadStateList fill it in place rather than replacing it.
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

        private List<State> _FullStateList;
        /// <summary>
        /// Setting StateList stores the full multi-country list that LoadStateList filters later,
        /// and copies all of it into States. The getter returns a copy of States, not the full
        /// list.
        /// </summary>
        public List<State> StateList
        {
            get
            {
                return _States.ToList();
            }
            set
            {
                _FullStateList = value;
                // States is created on first use so that LoadStateList can clear and refill it
                // later.
                if (_States == null)
                    States = new ObservableCollection<State>();
                _States.Clear();
                foreach (State item in value)
                    _States.Add(item);
            }
        }

        #region " StateEditable "
        private bool _StateEditable;
        public bool StateEditable
        {
            get
            {
                return _StateEditable;
            }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }
        #endregion StateEditable

        /// <summary>
        /// Refills States with the full list's entries for the current country, sorted by code,
        /// then puts a blank Select entry first and selects it. For example, a country with states
        /// B and A ends as [Select, A, B] with Select chosen.
        /// </summary>
        private void LoadStateList(string code)
        {
            // Requires StateList to have been set, since _States and _FullStateList are read
            // without null checks.
            _States.Clear();
            foreach (var item in _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.Code))
            {
                _States.Add(item);
            }

            if (_States.Count > 0)
            {
                State Blank = new State();
                Blank.Code = "";
                Blank.Name = "Select";
                _States.Insert(0, Blank);
                State = Blank;
            }

            // A country with no listed states leaves the list empty, opens the state for free
            // typing and selects an empty State.
            if (_States.Count == 0)
            {
                StateEditable = true;
                State = new State();
            }
            else
            {
                StateEditable = false;
            }
        }
        #endregion States

        #region " SetCountryCode "
        /// <summary>
        /// Applies the country reported by ILocaleService, so a cleared form starts on the locale's
        /// country with its state list and phone mask.
        /// </summary>
        private void SetCountryCode()
        {

            ILocaleService Locale = _container.Resolve<ILocaleService>();
            this.SetCountry(Locale.CountryCode);
        }
        #endregion SetCountryCode

        #endregion ViewModels

    }
}
