/*
 * Backs a location finder screen. It holds the search form's fields, runs a single address search
 * on a background worker and fills a result collection. It also runs saved batch profiles, whose
 * per-record results arrive through Prism event aggregator events. Country, state and city fields
 * are linked: choosing a country rebuilds the state list, and changing a postal code looks up
 * matching cities through an optional service. Status dialogs, messages, export, print and batch
 * runs are requested by publishing events, and the batch handlers act only on events whose job ID
 * matches the one stored when the current batch was started.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Locator;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Locator.Events;
using PriraVik.Desktop.Locator.Models;
using PriraVik.Desktop.Locator.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using LocationType = PriraVik.Desktop.Locator.Models.LocationType;
using ServiceType = PriraVik.Desktop.Locator.Models.ServiceType;
using RedirectToHoldLocationType = PriraVik.Desktop.Locator.Models.RedirectToHoldLocationType;
using RadiusUnits = PriraVik.Desktop.Locator.Models.RadiusUnits;
using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;

namespace PriraVik.Desktop.Locator.ViewModels
{
    public class LocatorViewModel : ViewModelBase, ILocatorViewModel, IDisposable
    {
        #region Class Variables

        /// <summary>
        /// Set once in the constructor; the event aggregator carries every outgoing request and
        /// every incoming batch notification handled here.
        /// </summary>
        private readonly IEventAggregator _eventaggregator;
        private readonly IUnityContainer _container;
        private readonly ILogger _logger;
        private readonly IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Read from the container after the form is initialised and handed to the locator service
        /// on every single search.
        /// </summary>
        private WSSettings _webServieSettings;
        /// <summary>
        /// Backing field for MapVisible, which is true only when a map service could be resolved at
        /// construction; MapCommand also checks it before doing anything.
        /// </summary>
        private bool _MapVisible;
        public bool MapVisible
        {
            get { return _MapVisible; }
            set { _MapVisible = value; OnPropertyChanged("MapVisible"); }
        }



        #region Search Buttons

        private RelayCommand _CancelCommand;
        private RelayCommand _MapCommand;

        #endregion

        #region Search Requirements - Address Information

        /// <summary>
        /// Default search type, which Clear restores on every reset.
        /// </summary>
        private PriraVik.BusinessObjects.Locator.LocationSearchType _SearchType = PriraVik.BusinessObjects.Locator.LocationSearchType.AnyLocationByAddress;
        private String _PhoneNumber;

        private String _Address1;

        private String _Address2;

        private String _City;

        private String _PostalCode;

        private bool _StateEditable;
        private bool _FocusAddress1;
        
        private ObservableCollection<LocationResultItem> _Locations;

        #endregion

        #region Optional Parameters

        private bool _HoldAtLocation;

        private bool _GroundHoldAtLocation;

        private bool _DangerousGoods;

        private bool _SaturdayService;

        private bool _PackingSupplies;

        private bool _PackingServices;

        private bool _ReturnsSystem;

        private RedirectToHoldLocationType _RedirectToHoldLocation;

        #endregion

        #region Varible List Data

        private State _State;


        private Country _Country;

        /// <summary>
        /// Every state of every country, loaded once by LoadCountryList; LoadStateList copies the
        /// current country's entries from here into States.
        /// </summary>
        private List<State> _Statez;

        private List<Country> _Countries;

        /// <summary>
        /// The list bound to the view: the current country's states sorted by code, headed by a
        /// "Select" entry whenever the country has any states.
        /// </summary>
        private ObservableCollection<State> _States;

        #endregion

        #region Search Parameters

        private LocationType _LocationType;

        private ServiceType _ServiceType;


        private Radius _Radius;

        private RadiusUnits _RadiusUnits;

        private String _RowCount;

        #endregion

        #region City / State Lookup Service

        /// <summary>
        /// True only when the city service resolved at construction; without it LookupCitySate does
        /// not query anything.
        /// </summary>
        private bool _CityServiceEnabled;

        private ICityService _CityService;

        private List<City> _CityNames;

        #endregion

        private bool _CopyAndPrint;
        private bool _HoldVisible;
        /// <summary>
        /// A new value for each single search; it pairs the status dialog opened for that search
        /// with the close request sent when the search ends.
        /// </summary>
        private String _processID;

        #endregion

        #region Event Work

        #region Main Button Commands
        private RelayCommand _SearchCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _PrintCommand;
        #endregion

        private String _batchJOBGUID;

        #endregion
        #region Batch Stuff
        private RelayCommand _BatchCommand;
        private RelayCommand _RunBatchCommand;
        private bool _CancelVisible;
        private BatchResultsGridInformation _BatchInfo;
        private ObservableCollection<BatchItem> _Batches;
        private BatchItem _SelectedBatch;
        private bool _BatchProgressBarVisible;
        private String _BatchProgressBarMessage;
        /// <summary>
        /// ID of the batch started most recently; every batch event handler ignores events that
        /// carry any other ID.
        /// </summary>
        private string _batchProcessingGUID;
        private int? _BatchMaxRecordCount;
        /// <summary>
        /// Count of records reported for the current batch, reset to zero when that batch reports
        /// it has started.
        /// </summary>
        private int _BatchRecordCount;
        /// <summary>
        /// Total taken from a "records found" status message and shown as the denominator of the
        /// progress text.
        /// </summary>
        private string _BatchRowCount;
        private bool _BatchDisplayMessage = false;
        #endregion

        /// <summary>
        /// Order matters here: the country and state lists must be loaded before Clear, because
        /// Clear selects the single country coded "US" and that selection fills States from the
        /// loaded states. A failure to load countries propagates out of the constructor. Optional
        /// services are probed before the form is initialised, and the batch events are subscribed
        /// last.
        /// </summary>
        public LocatorViewModel(ILocatorView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Find Locations")
        {
            #region Class Variables
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            _Statez = new List<State>();
            Countries = new List<Country>();
            States = new ObservableCollection<State>();
            Locations = new ObservableCollection<LocationResultItem>();
            HoldVisible = true;

            #endregion
            #region <<< MAP SERVICE  >>>

            MapVisible = false;
            // The resolved instance is not kept; resolving only tests whether a map service is
            // registered, and MapCommand resolves it again on use. A failed resolve hides the map
            // feature instead of failing construction.
            try {
                IMapAddresss map = _container.Resolve<IMapAddresss>();
                MapVisible = true;
            }
            catch (Exception Ex) {
                MapVisible = false;
            }

            #endregion
            #region <<< CITY/STATE LOOKUP SERVICE  >>>

            // The city service is optional; when it cannot be resolved, later postal code changes
            // do not trigger city lookups.
            try
            {
                _CityService = _container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception ex)
            {
                _CityServiceEnabled = false;
            }

            #endregion

            #region <<< FORM INITIALIZATION   >>>
            _Radius = new Radius();
            _RadiusUnits = RadiusUnits.MI;
            LoadCountryList();
            // Starts the background load of batch profiles; the picker fills in only when that
            // worker completes.
            LoadBatches();
            Clear();
            #endregion

            #region <<< SETTINGS    >>>
            _webServieSettings = WebServiceSettings.GetSettings(_container);
            #endregion
            #region <<< BATCH SETTINGS >>>
            // Each of these handlers filters by the current batch job ID, so events from other
            // jobs are ignored; Dispose must unsubscribe these same five handlers.
            _eventaggregator.GetEvent<ReloadBatchListEvent>().Subscribe(LoadBatches);
            _eventaggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _eventaggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            _eventaggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _eventaggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(BatchStatusUpdate);
            #endregion
        }

        #region Main Button Commands

        #region CANCEL

        /// <summary>
        /// Like the other commands here, this one is created on first access, cached in its field,
        /// and can always execute.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Hides the cancel button and shows a cancelling message at once; a cancel
                        // request is published only after a batch has been started, and it carries
                        // that batch's ID.
                        CancelVisible = false;
                        BatchProgressBarMessage = "Canceling";
                        if (_batchProcessingGUID != null)
                        {
                            BatchProgressBarMessage = "Canceling";
                            _eventaggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
                        }
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion

        #region MapCommand

        public ICommand MapCommand
        {
            get
            {
                if (_MapCommand == null)
                {
                    _MapCommand = new RelayCommand(param =>
                    {
                        // Acts only on a result row, and only when a map service was found at
                        // construction; any other parameter is ignored.
                        if (param != null && param is LocationResultItem && MapVisible)
                        {
                            LocationResultItem item = (LocationResultItem)param;
                            IMapAddresss map = _container.Resolve<IMapAddresss>();
                            // Builds an address from the row's own fields, with empty contact and
                            // company, and hands it to the map service.
                            Address add = new Address()
                            {
                                Address1 = item.Address1,
                                Address2 = item.Address2,
                                City = item.City,
                                Contact = "",
                                Company = "",
                                Country = item.Country,
                                PostalCode = item.Zip,
                                State = item.State,
                            };
                            map.MapAddress(add);
                        }
                    }, param => true);
                }
                return _MapCommand;
            }
        }

        #endregion

        #endregion

        #region <<<  STANDARD METHODS    >>>

        /// <summary>
        /// Restores every search field and option to its default and empties the results. Setting
        /// Country selects the single country coded "US", which throws if the loaded list has none
        /// or several. Through its setter this rebuilds the state list and clears City. The later
        /// empty PostalCode then clears the city list again without calling the lookup service for
        /// that country.
        /// </summary>
        public void Clear()
        {
            CityNames = new List<City>();
            // FocusAddress1 goes false here and true at the end, so the view sees a change to true
            // on every clear.
            FocusAddress1 = false;
            PhoneNumber = "";
            Address1 = "";
            Address2 = "";
            City = "";
            Country = Countries.Single(k => k.Code == "US");
            PostalCode = "";
            SearchType = LocationSearchType.AnyLocationByAddress;
            HoldAtLocation = false;
            GroundHoldAtLocation = false;
            DangerousGoods = false;
            SaturdayService = false;
            PackingSupplies = false;
            PackingServices = false;
            ReturnsSystem = false;
            CopyAndPrint = false;
            RedirectToHoldLocation = RedirectToHoldLocationType.None;
            ServiceType = ServiceType.None;
            LocationType = LocationType.None;
            Radius = new Radius();
            // A fresh grid information object drops the batch columns and the extra export fields
            // left by an earlier batch.
            BatchInfo = new BatchResultsGridInformation();
            Locations.Clear();
            FocusAddress1 = true;
        }

        public bool HoldAtLocation
        {
            get { return _HoldAtLocation; }
            set
            {
                _HoldAtLocation = value;
                OnPropertyChanged("HoldAtLocation");
            }
        }

        public bool GroundHoldAtLocation
        {
            get { return _GroundHoldAtLocation; }
            set
            {
                _GroundHoldAtLocation = value;
                OnPropertyChanged("GroundHoldAtLocation");
            }
        }

        public bool DangerousGoods
        {
            get { return _DangerousGoods; }
            set
            {
                _DangerousGoods = value;
                OnPropertyChanged("DangerousGoods");
            }
        }

        public bool SaturdayService
        {
            get { return _SaturdayService; }
            set
            {
                _SaturdayService = value;
                OnPropertyChanged("SaturdayService");
            }
        }

        public bool PackingSupplies
        {
            get { return _PackingSupplies; }
            set
            {
                _PackingSupplies = value;
                OnPropertyChanged("PackingSupplies");
            }
        }

        public bool PackingServices
        {
            get { return _PackingServices; }
            set
            {
                _PackingServices = value;
                OnPropertyChanged("PackingServices");
            }
        }

        public bool ReturnsSystem
        {
            get { return _ReturnsSystem; }
            set
            {
                _ReturnsSystem = value;
                OnPropertyChanged("ReturnsSystem");
            }
        }

        // defines which hold location/s to return with search results
        public RedirectToHoldLocationType RedirectToHoldLocation
        {
            get
            {
                return _RedirectToHoldLocation;
            }
            set
            {
                _RedirectToHoldLocation = value;
                OnPropertyChanged("RedirectToHoldLocation");
                // Hold-at-location options are shown only while no redirect-to-hold type is
                // chosen.
                if (value == RedirectToHoldLocationType.None) HoldVisible = true;
                else HoldVisible = false;
            }
        }

        public LocationType LocationType
        {
            get
            {
                return _LocationType;
            }
            set
            {
                _LocationType = value;
                OnPropertyChanged("LocationType");
            }
        }

        public Radius Radius
        {
            get { return _Radius; }
            set
            {
                _Radius = value;
                OnPropertyChanged("Radius");
            }
        }

        public RadiusUnits RadiusUnits
        {
            get { return _RadiusUnits; }
            set
            {
                _RadiusUnits = value;
                // The cast converts by underlying numeric value, so the view enum and the business
                // enum must keep matching values; the units are written into the Radius object
                // held at the time.
                Radius.Units = (PriraVik.BusinessObjects.Locator.RadiusUnits)value;
                OnPropertyChanged("RadiusUnits");
            }
        }

        public ServiceType ServiceType
        {
            get
            {
                return _ServiceType;
            }
            set
            {
                _ServiceType = value;
                OnPropertyChanged("ServiceType");
            }
        }

        public LocationSearchType SearchType
        {
            get { return _SearchType; }
            set
            {
                _SearchType = value;
                OnPropertyChanged("SearchType");
            }
        }

        public ObservableCollection<LocationResultItem> Locations
        {
            get { return _Locations; }
            set
            {
                // Moves the collection-changed handler from the old collection to the new one, so
                // RowCount tracks whichever collection is current; the replacement itself does not
                // recompute RowCount.
                if (_Locations != null)
                    _Locations.CollectionChanged -= _Locations_CollectionChanged;
                _Locations = value;
                if (_Locations != null)
                    _Locations.CollectionChanged += _Locations_CollectionChanged;

                _Locations = value;
                OnPropertyChanged("Locations");
            }
        }

        void _Locations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Produces text such as "3 rows" after every add, remove or clear on the current
            // collection.
            RowCount = Locations.Count.ToString() + " rows";
        }

        public string RowCount
        {
            get { return _RowCount; }
            set
            {
                _RowCount = value;
                OnPropertyChanged("RowCount");
            }
        }

        public bool FocusAddress1
        {
            get { return _FocusAddress1; }
            set
            {
                _FocusAddress1 = value;
                OnPropertyChanged("FocusAddress1");
            }
        }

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
                // A null country leaves the state list as it was; otherwise the list is rebuilt
                // for the new country, which relies on _Country already holding the new value.
                if (value != null)
                {
                    LoadStateList(value.Code);
                }
            }
        }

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

        public bool StateEditable
        {
            get { return _StateEditable; }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }

        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
                // The lookup is given an empty original city, so whenever it finds cities it
                // selects the first entry of the resulting list.
                string originalCity = string.Empty;
                if (originalCity == null)
                    originalCity = "";
                LookupCitySate(originalCity);
            }
        }

        public List<City> CityNames
        {
            get { return _CityNames; }
            set { _CityNames = value; OnPropertyChanged("CityNames"); }
        }

    
        /// <summary>
        /// Looks up cities for the current postal code and country on a background worker. When the
        /// worker finishes, it fills CityNames, picks City and sets State from the first entry's
        /// state code. When originalCity is non-blank, that text is kept as City instead of the
        /// first entry. Each call starts its own worker, so with several quick calls the one that
        /// completes last decides the lists.
        /// </summary>
        public void LookupCitySate(string originalCity = "")
        {
            // An exception while preparing or starting the lookup is swallowed here, leaving the
            // fields as they were.
            try
            {
                string countryCode = "";
                string postalCode = PostalCode;

                // Check to see if the postal code should be checked on change
                if (postalCode == null)
                    postalCode = "";

                if (_Country != null && _Country.Code != null)
                    countryCode = _Country.Code;

                // For these four country codes, compared in upper case, an empty postal code
                // clears the city list and City and skips the service. Other countries, including
                // no selected country, go on to the lookup even with an empty code.
                if (new string[] { "US", "BR", "MX", "CA" }.Contains(countryCode.ToUpper()) && (postalCode == null || postalCode.Length < 1))
                {
                    CityNames = new List<City>();
                    City = "";
                    return;
                }


                // Without the city service nothing further happens, and the city and state fields
                // keep their current values.
                if(_CityServiceEnabled)
                {
                BackgroundWorker cityWorker = new BackgroundWorker();
                cityWorker.WorkerReportsProgress = true;
                cityWorker.WorkerSupportsCancellation = true;
                CitySearchCriteria criteria = new CitySearchCriteria();
                criteria.CountryCode = countryCode;
                criteria.PostalCode = postalCode;
                List<City> cities = new List<City>();
                City city = null;
                // Runs off the UI thread; a service failure is shown as a message and leaves
                // cities as the empty list created above.
                cityWorker.DoWork += (s, args) =>
                {
                    try
                    {
                        cities = _CityService.Get(criteria);
                    }
                    catch (Exception ex) {
                            Message msg = new Message() { Title = "City/State Lookup Error", MessageContents = ex.Message.ToString() };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                };
                // RunWorkerCompleted is raised on the synchronization context captured when
                // RunWorkerAsync was called, so a lookup started from the UI updates these
                // properties on the UI thread.
                cityWorker.RunWorkerCompleted += (s, args) =>
                {
                    CityNames = cities;

                    // Example: two cities in state TX with no original city give the list [Select
                    // City], first city, second city. City becomes "[Select City]" and State is
                    // set from TX. A single city is selected directly, with no placeholder.
                    if (CityNames.Count > 1)
                    {
                        // if the city name was sent into the process, then dont add [Select City] and set the City varible to the city, otherwise add in the [Select City] option
                        if (originalCity == null || originalCity.Trim() == "")
                        {
                            City cs = new City();
                            cs.StateCode = CityNames[0].StateCode;
                            cs.CityName = "[Select City]";
                            CityNames.Insert(0, cs);
                        }
                    }

                    if (CityNames.Count > 0)
                    {
                        if (originalCity == null || originalCity.Trim() == "")
                        {
                            City = CityNames[0].CityName;
                        }
                        else
                        {
                            City = originalCity;       
                        }
                        SetState(CityNames[0].StateCode);
                    }

                    // CityNames was assigned before the insert above, and inserting into a List
                    // raises no notification, so this explicit notice makes the view pick up the
                    // placeholder.
                    OnPropertyChanged("CityNames");
                };
                cityWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Selects the entry in States for the current country with the given code. If there is not
        /// exactly one such entry, or no country is set, the exception is caught and a new State
        /// carrying only that code is selected instead. This way a looked-up state code still
        /// reaches the search request.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception ex)
            {
                State s = new State();
                s.Code = code;
                State = s;
            }
        }

        public String City
        {
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }

        public String Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }

        public String Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }

        public String PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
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

        #endregion

        #region <<<  VARIBLE DATA LISTS   >>>

        /// <summary>
        /// Rebuilds States for the selected country and resets the city fields. The filter uses
        /// _Country.Code rather than the parameter, and the Country setter passes the same code
        /// after assigning _Country. Countries with states get a selected "Select" entry with an
        /// empty code at the top and a fixed state list. Countries with none make the state
        /// editable and fetch a city list for the whole country.
        /// </summary>
        private void LoadStateList(string code)
        {
            _States.Clear();
            // The field is reset without notification; the notification at the end of the method
            // publishes it, and this empty list is why the count test below passes in the no-state
            // path.
            _CityNames = new List<City>();
            City = "";
            foreach (State ctry in _Statez.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.Code))
            {
                _States.Add(ctry);
            }

            if (_States.Count > 0)
            {
                State st = new State() { Code = "", Name="Select"};
                _States.Insert(0,st );
                State = st;
            }

            if (_States.Count == 0)
            {
                StateEditable = true;
                if (CityNames.Count == 0)
                {
                    LookupCityNames(code);
                }
            }
            else StateEditable = false;
            OnPropertyChanged("CityNames");
        }

        /// <summary>
        /// Fetches city and state pairs for a whole country on a background worker, for countries
        /// that have no state list. On completion the names are deduplicated in first-seen order
        /// and given empty state codes. The list is published only when more than one pair came
        /// back, headed by "[Select City]", which becomes City. For example, two pairs both named A
        /// give [Select City], A.
        /// </summary>
        private void LookupCityNames(string countryCode)
        {
            try
            {
                BackgroundWorker cityWorker = new BackgroundWorker();
                cityWorker.WorkerReportsProgress = true;
                cityWorker.WorkerSupportsCancellation = true;
                // A failed resolve lands in the outer catch, which shows a message and logs the
                // full exception.
                ILocationProviderNonpostalAwareCityNames players = _container.Resolve<ILocationProviderNonpostalAwareCityNames>();
                List<String> cityList = new List<string>();
                List<CityStateCountryPair> cities = new List<CityStateCountryPair>();
                List<City> cityHold = new List<City>();
                cityWorker.DoWork += (s, args) =>
                {
                    try
                    {
                        cities = players.City_GetByCountry(countryCode);
                    }
                    catch (Exception ex) {
                        Message msg = new Message() { Title = "CityNames Lookup Error", MessageContents = ex.Message.ToString() };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                };
                cityWorker.RunWorkerCompleted += (s, args) =>
                {

                    if(cities.Count > 0) 
                    {
                        for(int i =0;i<cities.Count;i++) 
                        {
                            if (!cityList.Contains(cities[i].CityName))
                            {
                                City cs = new City();
                                cs.StateCode = "";
                                cs.CityName = cities[i].CityName;
                                cityList.Add(cities[i].CityName);
                                cityHold.Add(cs);
                            }
                        }
                         if (cities.Count >1)
                        {
                            City cs = new City();
                            cs.StateCode = "";
                            cs.CityName = "[Select City]";
                            cityHold.Insert(0,cs);
                            CityNames = cityHold;
                            City = CityNames[0].CityName;
                        }
                    }
                   
                };
                cityWorker.RunWorkerAsync();
            }
            catch (Exception ex) {
                Message msg = new Message() { Title = "Error- LookupCityNames", MessageContents = ex.Message };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                // Logged at the highest priority with the Information trace type, under the
                // screen's title.
                _logger.Log(ex.ToString(), "Find Locations", Priority.Highest, 0,
                                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
            }
        }

        /// <summary>
        /// Loads all countries and puts a "Select Country" entry at the top, with an empty code and
        /// no zip-city lookup. It also loads every state for later per-country filtering. Any
        /// failure, including a provider resolved as null, is rethrown with the provider-missing
        /// text plus the original message, so the constructor fails.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider cp = _container.Resolve<ILocationProvider>();
                if (cp == null) throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
                Countries = cp.Country_Get();
                Countries.Insert(0, new Country() { Code = "", Name = "Select Country", ZipCityLookup = false });

                _Statez = cp.State_Get();
            }
            catch (Exception ex)
            {
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + ex.Message.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Removes the five handlers subscribed in the constructor, matched by the same method
        /// groups, so the aggregator stops delivering batch events to this instance; then it
        /// empties the lists and drops the batch grid information.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(LoadBatches);
            _eventaggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            _eventaggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
            _eventaggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            _eventaggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(BatchStatusUpdate);
            if (_Statez != null)
                _Statez.Clear();
            if (Countries != null)
                Countries.Clear();
            if (States != null)
                States.Clear();
            if (Locations != null)
                Locations.Clear();
   
            BatchInfo = null;
        }

        public bool CopyAndPrint
        {
            get { return _CopyAndPrint; }
            set
            {
                _CopyAndPrint = value;
                OnPropertyChanged("CopyAndPrint");
            }
        }

        #region << COUNTRIES >>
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

        public bool HoldVisible
        {
            get { return _HoldVisible; }
            set { _HoldVisible = value; OnPropertyChanged("HoldVisible"); }
        }

        #region EVENT HANDLING - SINGLE LOCATION FUNCTIONS

        #region SEARCH
        /// <summary>
        /// Runs one search. It checks that the transaction store and a locator provider are
        /// available, builds a request from the form, opens a status dialog and calls the provider
        /// on a background worker. The dialog is closed with the same process ID whether the call
        /// threw, returned an error reply or succeeded.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(param =>
                    {
                        _processID = Guid.NewGuid().ToString();

                        // Replacing the collection discards results from any earlier search or
                        // batch; new rows are added to this instance when the worker completes.
                        Locations = new ObservableCollection<LocationResultItem>();
                        // Failures while building or starting the search, such as no country being
                        // selected, are caught here and shown with their stack trace.
                        try
                        {
                            ITransactionStore transact = _container.Resolve<ITransactionStore>();
                            if (transact == null)
                            {
                                Message msg = new Message();
                                msg.Title = "Transaction Store Missing";
                                msg.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;
                            }
                            // The provider is looked up by interface type and cast; a missing
                            // provider comes back null and is reported below.
                            IFindLocations locationService = (IFindLocations)transact.ResolveTransacationProvider(typeof(IFindLocations));

                            if (locationService == null)
                            {
                                Message msg = new Message();
                                msg.Title = "PriraVik Locator Service";
                                msg.MessageContents = "The PriraVik locator service is missing, please verify the module is in the framework.";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;
                            }

                            LocatorRequest request = new LocatorRequest();

                            // A single search asks for at most 20 locations.
                            request.MaximumNumberReturned = 20;

                            request.Address1 = Address1;
                            request.City = City;
                            request.CountryCode = Country.Code;

                            request.PhoneNumber = PhoneNumber;

                            request.SearchType = SearchType;

                            request.Radius = Radius;

                            // The "Select" placeholder has an empty code, so both it and having no
                            // state send an empty state.
                            if (State == null || State.Code == null)
                                request.State = "";
                            else
                                request.State = State.Code;

                            request.Zip = PostalCode;

                            // The view's enums are mapped case by case, by name, to the business
                            // enums. A location type or redirect type outside the listed cases
                            // leaves the request's value as constructed, while any other service
                            // type becomes None.
                            switch (LocationType)
                            {
                                case LocationType.PriraVikAuthorizedShipCenter:
                                    request.LocationType = PriraVik.BusinessObjects.Locator.LocationType.PriraVikAuthorizedShipCenter;
                                    break;
                                case LocationType.None:
                                    request.LocationType = PriraVik.BusinessObjects.Locator.LocationType.None;
                                    break;
                                case LocationType.SelfService:
                                    request.LocationType = PriraVik.BusinessObjects.Locator.LocationType.SelfService;
                                    break;
                                case LocationType.Staffed:
                                    request.LocationType = PriraVik.BusinessObjects.Locator.LocationType.Staffed;
                                    break;
                            }

                            switch (ServiceType)
                            {
                                case ServiceType.Express:
                                    request.Carrier = PriraVik.BusinessObjects.Locator.ServiceType.Express;
                                    break;
                                case ServiceType.Ground:
                                    request.Carrier = PriraVik.BusinessObjects.Locator.ServiceType.Ground;
                                    break;
                                case ServiceType.Home:
                                    request.Carrier = PriraVik.BusinessObjects.Locator.ServiceType.Home;
                                    break;
                                case ServiceType.Freight:
                                    request.Carrier = PriraVik.BusinessObjects.Locator.ServiceType.Freight;
                                    break;
                                default:
                                    request.Carrier = PriraVik.BusinessObjects.Locator.ServiceType.None;
                                    break;
                            }

                            switch (RedirectToHoldLocation)
                            {
                                case RedirectToHoldLocationType.None: request.RedirectToHoldLocation = PriraVik.BusinessObjects.Locator.RedirectToHoldLocationType.None;
                                    break;
                                case RedirectToHoldLocationType.EXPRESS: request.RedirectToHoldLocation = PriraVik.BusinessObjects.Locator.RedirectToHoldLocationType.EXPRESS;
                                    break;
                                case RedirectToHoldLocationType.GROUND: request.RedirectToHoldLocation = PriraVik.BusinessObjects.Locator.RedirectToHoldLocationType.GROUND;
                                    break;
                                case RedirectToHoldLocationType.HOMEDELIVERY: request.RedirectToHoldLocation = PriraVik.BusinessObjects.Locator.RedirectToHoldLocationType.HOMEDELIVERY;
                                    break;

                            }

                            request.GroundHoldAtLocation = GroundHoldAtLocation;
                            request.HoldAtLocation = HoldAtLocation;
                            request.PackingServices = PackingServices;
                            request.PackingSupplies = PackingSupplies;
                            request.ReturnsSystem = ReturnsSystem;
                            request.SaturdayService = SaturdayService;
                            // The same-state restriction is always off, and SearchRowIndex marks
                            // the request as an interactive search rather than a batch row.
                            request.SearchSameStateOnly = false;
                            request.DangerousGoods = DangerousGoods;
                            request.SearchRowIndex = "User Search";
                            request.CopyAndPrintCenter = CopyAndPrint;

                            LocationReply reply = new LocationReply();

                            #region <<< Background Thread >>>
                            OpenStatusEvent msgevent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = _processID,
                                Message = "Finding Locations",
                                Title = "Finding Locations"
                            };

                            _eventaggregator.GetEvent<StatusDialogOpen>().Publish(msgevent);

                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;
                            // The reply is captured in the closure and read back in the completion
                            // handler; an exception thrown here reaches that handler as
                            // args.Error.
                            bw.DoWork += (s, args) =>
                            {
                                    // Passes the settings read in the constructor along with the
                                    // container, logger and aggregator.
                                    reply = locationService.FindLocations(request, _container, _logger, _eventaggregator, _webServieSettings, "");
                            };
                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                if (args.Error != null)
                                {
                                    Message msg = new Message();
                                    msg.Title = "Location Service Error";
                                    msg.MessageContents = args.Error.Message;
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                                else if (reply.Error)
                                {
                                    Message msg = new Message();
                                    msg.Title = "Error";
                                    msg.MessageContents = reply.Messages;
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                                }
                                else
                                {
                                    // Each returned location becomes a result row with index 0.
                                    foreach (Location loc in reply.Locations)
                                    {
                                        LocationResultItem item = new LocationResultItem(request, loc, 0);
                                        Locations.Add(item);
                                    }

                                }

                                StatusCancel e = new StatusCancel
                                {
                                    JobGUID = _processID
                                };
                                _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(e);
                            };
                            bw.RunWorkerAsync();
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Message msg = new Message();
                            msg.Title = "Location Service Error";
                            msg.MessageContents = ex.Message + "\n" + ex.StackTrace;
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    }, param => true);
                }
                return _SearchCommand;
            }
        }
        #endregion

        #region CLEAR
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
        #endregion

        #region Export
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(param =>
                    {
                        // Copies the rows into an object list and adds the extra import-value
                        // fields gathered in BatchInfo, so rows exported after a batch can carry
                        // their source fields.
                        List<object> Results = new List<object>();
                        foreach (LocationResultItem i in Locations)
                        {
                            Results.Add(i);
                        }
                        ExportEvent e;
                            e = new ExportEvent
                                        {
                                            DataTableToExport = null,
                                            ExportObjectType = ExportEvent.ExportTypes.Objects,
                                            ExportType = typeof(LocationResultItem),
                                            AdditionalExportFields = BatchInfo.ImportValuesToExportOrPrint,
                                            ItemsToExport = Results,
                                            ItemToExport = null
                                        };
                        
                        _eventaggregator.GetEvent<ExportRequested>().Publish(e);
                    }, param => true);
                }
                return _ExportCommand;
            }
        }
        #endregion

        #region PRint
        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(param =>
                    {
                        // Prints the same rows that export uses, but without the extra
                        // import-value fields.
                        PrintEvent e = new PrintEvent();
                        e.DataTableToExport = null;
                        List<object> Results = new List<object>();
                        foreach (LocationResultItem i in Locations)
                        {
                            Results.Add(i);
                        }
                        e.ExportType = typeof(LocationResultItem);
                        e.ItemToExport = null;
                        e.ItemsToExport = Results;
                        e.PrintObjectType = PrintEvent.PrintTypes.Objects;
                        _eventaggregator.GetEvent<PrintRequested>().Publish(e);
                    }, param => true);
                }
                return _PrintCommand;
            }
        }
        #endregion
        #endregion

        #region BATCHING

        #region Commands
        /// <summary>
        /// Command Button to batch
        /// </summary>
        public ICommand BatchCommand
        {
            get
            {
                if (_BatchCommand == null)
                {
                    _BatchCommand = new RelayCommand(param =>
                    {
                        // Asks for the batch editor restricted to this single grouping ID, then
                        // resets the form.
                        EditBatchPayload payload = new EditBatchPayload();
                        payload.AllowedGroupingIDs.Add("LocatorGroup_607A825F-A620-4EF6-AE27-79B9A3A26280");
                        _eventaggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(payload);
                        Clear();
                    }, param => true);
                }
                return _BatchCommand;
            }
        }

        public ICommand RunBatchCommand
        {
            get
            {
                if (_RunBatchCommand == null)
                {
                    _RunBatchCommand = new RelayCommand(param =>
                    {

                        #region <<< Run Batch Selection Logic >>>
                        // Without a selected batch the command does nothing.
                        if (_SelectedBatch != null)
                        {
                            BatchDisplayMessage = true;
                            BatchMaxRecordCount = null;
                            CancelVisible = true;
                            // A new job ID for each run; the batch event handlers accept only
                            // events that carry it.
                            _batchProcessingGUID = Guid.NewGuid().ToString();

                            Locations.Clear();
                            // Clearing rows and grid information here means BatchRecordProcessed
                            // starts appending to an empty result list.
                            BatchInfo = new BatchResultsGridInformation();

                            BatchRunEventArgs e = new BatchRunEventArgs();
                            // The batch counts as runnable only when a new integration instance
                            // exists for the batch's parent ID and it has at least one wizard
                            // batch matching the batch's type GUID; otherwise an error message is
                            // shown and nothing is published.
                            IIntegrationWizardEngine wizEngine = _container.Resolve<IIntegrationWizardEngine>();
                            e.WizardMappings = wizEngine.GetNewIntegrationInstance(SelectedBatch.ParentID);
                            int mappingCount = 0;
                            if (e.WizardMappings != null)
                            {
                                List<string> filters = new List<string>();
                                filters.Add(_SelectedBatch.TypeGUID);

                                var exportbatches = e.WizardMappings.GetWizardBatches(filters);
                                mappingCount = exportbatches.Count;
                            }

                            if (mappingCount < 1)
                            {
                                Message msg = new Message();
                                msg.Title = "Error";
                                msg.MessageContents = "Error running batch.  The batch file does not contain any mappings.";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                            else
                            {
                                // The run is non-blocking, so the screen stays usable while
                                // records arrive through BatchItemProcessed.
                                e.BlockingStatusDialogBox = false;
                                e.BatchTypeGUID = e.WizardMappings.ImportMappingTypeGUID;
                                e.UniqueJOBId = _batchProcessingGUID;

                                _eventaggregator.GetEvent<BatchRunEvent>().Publish(e);
                            }
                        }
                        #endregion
                    }, param => true);
                }
                return _RunBatchCommand;
            }
        }
        #endregion

        #region PROPERTIES
        public bool CancelVisible
        {
            get
            {
                return _CancelVisible;
            }
            set { _CancelVisible = value; OnPropertyChanged("CancelVisible"); }
        }

        public BatchResultsGridInformation BatchInfo
        {
            get { return _BatchInfo; }
            set
            {
                _BatchInfo = value;
                OnPropertyChanged("BatchInfo");
            }
        }

        /// <summary>
        /// Reloads the batch picker; the string parameter gives the method the shape needed to
        /// subscribe to ReloadBatchListEvent. Integration items for shipment export whose batch
        /// provider is the locator provider are collected on the calling thread and used to extend
        /// batch descriptions. The wizard batches themselves are read on a background worker while
        /// a status dialog is open.
        /// </summary>
        private void LoadBatches(string callerName = "")
        {
            try
            {
                // The collection is created once and cleared on later reloads, so bindings keep
                // the same instance.
                if (Batches == null) Batches = new ObservableCollection<BatchItem>();
                Batches.Clear();
                IIntegrationWizardEngine wizard;
                wizard = _container.Resolve<IIntegrationWizardEngine>();
                List<IntegrationServiceItem> MappingOptions = new List<IntegrationServiceItem>();
                IIntegrationService services = _container.Resolve<IIntegrationService>();
                if (services != null) {
                    foreach (var item in services.IntegrationItems) {
                        if (item.ProcessType == IntegrationProcessType.ShipmentExport && item.BatchProvider is LocatorBatchProvider) MappingOptions.Add(item);
                    }
                }

                #region <<< Run Batch Worker to Load the List of Batch Names >>>
                BackgroundWorker BatchListWorker = new BackgroundWorker();
                BatchListWorker.WorkerReportsProgress = true;
                BatchListWorker.WorkerSupportsCancellation = true;
                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent msgevent = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Batch Profiles",
                    Title = "Loading Batches"
                };
                _eventaggregator.GetEvent<StatusDialogOpen>().Publish(msgevent);
                var itms = new List<BatchItem>();
                BatchListWorker.DoWork += (s, args) =>
                {
                    // A failure while reading batches is swallowed, so the picker shows whatever
                    // rows were collected before it.
                    try
                    {
                        if (wizard != null)
                        {
                            List<string> Filters = new List<string>();
                            Filters.Add("DALSAVELLocator5A9BA66C-D7F6-46BD-8787-9FD29EAF13E6");
                            List<IntegrationWizardItem> wizardItem = wizard.GetWizardBatches(Filters);
                            if (wizardItem != null)
                            {
                                foreach (IntegrationWizardItem item in wizardItem)
                                {
                                    // Each entry of a wizard item's BatchMappings becomes one
                                    // picker row: the key is the row's database ID, the value its
                                    // type GUID, and the wizard item's database ID its parent. For
                                    // example, a wizard item with two mappings yields two rows
                                    // sharing a ParentID.
                                    foreach (var k in item.BatchMappings)
                                    {
                                        var itm = new BatchItem();
                                        itm.ParentID = (int)item.DatabaseID;
                                        itm.DatabaseID = k.Key;
                                        itm.TypeGUID = k.Value;
                                        itm.Description = item.Name;
                                        // When an integration item has that type GUID, the first
                                        // such item's description is appended to the wizard item's
                                        // name.
                                        if (MappingOptions.Count(l => l.IntegrationGUID == k.Value) > 0)
                                        {
                                            var child = MappingOptions.FirstOrDefault(l => l.IntegrationGUID == k.Value);
                                            itm.Description = item.Name + " " + child.Description;
                                        }
                                        itms.Add(itm);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string err = ex.Message.ToString();
                    }
                };
                // Closes the status dialog, adds the rows sorted by description and selects the
                // first one, if any.
                BatchListWorker.RunWorkerCompleted += (s, args) =>
                {
                    StatusCancel e = new StatusCancel
                    {
                        JobGUID = processID
                    };
                    _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(e);

                    foreach (var k in itms.OrderBy(k => k.Description))
                    {
                        Batches.Add(k);
                    }
                    if (Batches.Count > 0)
                    {
                        SelectedBatch = Batches[0];
                    }
                };
                BatchListWorker.RunWorkerAsync();
                #endregion
            }
            catch (Exception ex)
            {
                string err = ex.Message.ToString();
            }
        }

        public ObservableCollection<BatchItem> Batches
        {
            get { return _Batches; }
            set
            {
                _Batches = value;
                OnPropertyChanged("Batches");
            }
        }

        public BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
            }
        }

        public bool BatchProgressBarVisible
        {
            get { return _BatchProgressBarVisible; }
            set { _BatchProgressBarVisible = value; OnPropertyChanged("BatchProgressBarVisible"); }
        }

        public string BatchProgressBarMessage
        {
            get { return _BatchProgressBarMessage; }
            set { _BatchProgressBarMessage = value; OnPropertyChanged("BatchProgressBarMessage"); }
        }

        public bool BatchDisplayMessage
        {
            get { return _BatchDisplayMessage; }
            set { _BatchDisplayMessage = value; OnPropertyChanged("BatchDisplayMessage"); }
        }

        public int? BatchMaxRecordCount
        {
            get
            {
                return _BatchMaxRecordCount;
            }
            set
            {
                _BatchMaxRecordCount = value;
                OnPropertyChanged("BatchMaxRecordCount");
            }
        }
        #endregion

        // Event watching Logging
        private void BatchStarted(string s)
        {
            // Reacts only to the current job; resetting the count here makes the progress text
            // start from zero once the job reports that it started.
            if (s == _batchProcessingGUID)
            {
                BatchProgressBarVisible = true;
                BatchProgressBarMessage = "Starting Batch. Please wait....";
                BatchRecordCount = 0;
            }
        }

        public int BatchRecordCount
        {
            get { return _BatchRecordCount; }
            set
            {
                _BatchRecordCount = value;
                OnPropertyChanged("BatchRecordCount");
            }
        }

        /// <summary>
        /// Handles one processed record of the current job. It counts the record and updates
        /// progress text such as "Processed record: 3 of 120". It then appends the record's
        /// location rows, each tagged with the record's index (0 when none), so BatchComplete can
        /// restore record order.
        /// </summary>
        private void BatchRecordProcessed(PriraVik.Client.Infrastructure.BatchService.BatchReply r)
            {
            if (r.BatchGUID == _batchProcessingGUID) 
            {
                List<LocationResultItem> locations = new List<LocationResultItem>();
                BatchRecordCount++;
                BatchProgressBarMessage = "Processed record: " + BatchRecordCount.ToString() + " of " + BatchRowCount;
                if (r.Output != null && r.Output is List<LocationResultItem>)
                {
                    locations = (List<LocationResultItem>)r.Output;
                    int index = 0;
                    if (r.Index != null)
                    {
                        index = r.Index.Value;
                    }
                    LocationReply reply = new LocationReply();
                    // Invoke runs the additions synchronously on the UI dispatcher, so the bound
                    // collection is changed on the UI thread whichever thread raised the event.
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        foreach (var location in locations)
                        {
                            location.Index = index;
                            Locations.Add(location);
                        }
                    }));

                }
            }
        }

        private void LoadColumnsAfter(LocationReply reply)           
        {
            if (BatchInfo.Columns == null)
                BatchInfo.Columns = new ObservableCollection<DataGridColumn>();
            BatchInfo.Columns.Clear();
            BatchInfo.ImportValuesToExportOrPrint.Clear();
            for (int i = 0; i < reply.ImportValues.Count; i++)
            {
                string h = reply.ImportValues[i].Description;
                if (h.Contains("⇒"))
                {
                    h = h.Replace("⇒",".");
                    h = h.Split(System.Convert.ToChar("."))[1];
                }
                if (h.Contains("->"))
                {
                    h = h.Replace("->", ".");
                    h = h.Split(System.Convert.ToChar("."))[1];
                }
                _eventaggregator.GetEvent<AddBatchColumnEvent>().Publish(new AddColumnPayload() { Header = h, BindingPath = "ImportValues[" + i.ToString() + "].Value", Index = i });
                BatchInfo.ImportValuesToExportOrPrint.Add(new PriraVik.Client.Infrastructure.Events.AdditionalExportField() { Description = h, FieldPath = "ImportValuesToExportOrPrint->" + reply.ImportValues[i].Description });
                
            }
            
            BatchRunEventArgs e = new BatchRunEventArgs();
            IIntegrationWizardEngine wizEngine = _container.Resolve<IIntegrationWizardEngine>();
            e.WizardMappings = wizEngine.GetNewIntegrationInstance(SelectedBatch.ParentID);
        }

        /// <summary>
        /// For the current job, sorts the rows by record index and rebuilds the collection, hides
        /// the progress bar and reports how many records were processed.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            if (e.JobID == _batchProcessingGUID)
            {
                // ToList takes a snapshot, so clearing Locations below does not empty the sequence
                // being re-added. OrderBy is stable, so rows from one record keep their order;
                // indexes 2, 0, 1 become 0, 1, 2.
                var ordered = Locations.ToList().OrderBy(k => k.Index);

                // BeginInvoke queues the rebuild without waiting, so the completion message below
                // can be published before the sorted rows appear.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                Locations.Clear();
                                foreach (var l in ordered)
                                {
                                    Locations.Add(l);
                                }
                            }));

                BatchProgressBarVisible = false;
                Message msg = new Message();
                msg.Title = "Find Locations Batch Complete";
                msg.MessageContents = BatchRecordCount.ToString() + " records processed.";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
            
        }
        public string BatchRowCount
        {
            get { return _BatchRowCount; }
            set
            {
                _BatchRowCount = value;
                OnPropertyChanged("BatchRowCount");
            }
        }
        
        private void BatchStatusUpdate(BatchStatusUpdateArgs s)
        {
            // Only non-null status updates for the current job are considered; a message
            // containing "records found", in any letter case, sets BatchRowCount.
            if (s != null && s.JobID == _batchProcessingGUID)
            {
                string msg = s.Message;
                if (msg.ToUpper().Contains("RECORDS FOUND"))
                {
                    // The last 14 characters are dropped and the rest trimmed; for the
                    // 17-character text "120 Records Found" that leaves "120".
                    BatchRowCount = msg.Substring(0, msg.Length - 14).Trim();
                }
                else if (msg.ToUpper().Contains("WRITEBACK"))
                {
                    return;
                }
                else if (msg.ToUpper().Contains("EXPORTING"))
                {
                    msg = "Exporting Shipment Data...";
                }

            }
        }
        #endregion
    }
}
