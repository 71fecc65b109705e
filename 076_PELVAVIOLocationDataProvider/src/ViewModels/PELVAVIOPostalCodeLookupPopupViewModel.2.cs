/*
 * Drives a popup where the user narrows country, state, city and postal code, runs a city search
 * in the background, and reports the outcome to other modules through the event aggregator. Set
 * prepares each opening: it loads the caller's values, marks the popup as unanswered and starts a
 * search at once. Choosing a city publishes a completion with the city's routing and depot data,
 * then closes the popup. Closing any other way lets the WindowState handler publish a blank,
 * unselected completion. Changing Country clears the entered fields and rebuilds the state list
 * from the full list loaded at construction.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PELVAVIO.Location.DataProvider.Events;
using System.Collections.ObjectModel;
using System.Windows;

namespace PELVAVIO.Location.DataProvider.ViewModels
{
    /// <summary>
    /// View model for the postal code lookup popup; it publishes exactly one
    /// PELVAVIOPostalSearchCompletedEvent per opening, either the chosen city or a blank result
    /// when closed without a choice.
    /// </summary>
    public class PELVAVIOPostalCodeLookupPopupViewModel : PopupViewModelBase, IPostalCodeLookupPopupViewModel, IDisposable
    {
        IApplicationCommands _Commands;
        public IApplicationCommands Commands { get { return _Commands; } }
        IDispatcher _Dispatcher;
        public IDispatcher Dispatcher { get { return _Dispatcher; } }

        /// <summary>
        /// Dependencies are stored before LoadCountryList and LoadStates run, because both resolve
        /// ILocationProvider from _Container. A failure to load countries therefore surfaces as an
        /// exception from this constructor.
        /// </summary>
        public PELVAVIOPostalCodeLookupPopupViewModel(PELVAVIO.Location.DataProvider.Views.IPostalCodeLookupPopupView view, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator, Microsoft.Practices.Unity.IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher) : base(view, container, Resources.Resources.PopupTitle, "PELVAVIO Location Provider", "PostalCodeLookup", PopupWindowState.Closed)
        {
            _Commands = commands;
            _Dispatcher = dispatcher;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Listening to its own PropertyChanged lets the view model react when WindowState
            // becomes Closed, whatever closed the popup.
            base.PropertyChanged += new PropertyChangedEventHandler(PostalCodeLookupPopupViewModel_PropertyChanged);
            _States = new ObservableCollection<State>();
            _Countries = new List<Country>();
            _CityNames = new List<City>();
            TestCities = new List<City>();
            _FullStateList = new List<State>();
            LoadCountryList();
            // LoadCountryList has already filled _FullStateList; this call asks the provider for
            // the states again and replaces that list.
            LoadStates();
            // The city field stays hidden until the Country setter runs with a country whose code
            // is not empty.
            CityVisible = false;

            _CityServiceEnabled = true;
        }

        /// <summary>
        /// Empties the collections and drops every reference except _States, which is cleared but
        /// kept. After this, setting Country fails, because LoadStateList reads the nulled
        /// _FullStateList.
        /// </summary>
        public void Dispose()
        {
            if (_States != null)
                _States.Clear();
            if (_Countries != null)
                _Countries.Clear();
            _Countries = null;
            if (_CityNames != null)
                _CityNames.Clear();
            _CityNames = null;

            if (TestCities != null)
                TestCities.Clear();
            TestCities = null;

            if (_FullStateList != null)
                _FullStateList.Clear();
            _FullStateList = null;
        }

        private bool _CityServiceEnabled;

        private List<State> _FullStateList;

        /// <summary>
        /// Loads the states of all countries; LoadStateList later filters this list down to the
        /// current country.
        /// </summary>
        private void LoadStates()
        {
            var provider = _Container.Resolve<ILocationProvider>();
            _FullStateList = provider.State_Get();
        }

        #region Properties

        /// <summary>
        /// Starts true, so a Closed notification before any Set call publishes nothing. Set turns
        /// it false, and SelectCommand turns it back to true just before closing.
        /// </summary>
        private bool _Selected = true; // just a flag when this is closed without a selection

        // Previously acquired using the constructor
        private IEventAggregator _EventAggregator;
        private Microsoft.Practices.Unity.IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Acts only when WindowState changes to Closed. The blank completion has an empty city,
        /// state and postal code, country "US" and Selected false, and carries UniqueID so the
        /// requester can tell which lookup ended without a choice.
        /// </summary>
        private void PostalCodeLookupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Closed)
            {
                // if this is closed return an invalid message
                if (!_Selected)
                {// we did close this without selecting
                    PELVAVIOPostalSearchCompletedEvent message = _EventAggregator.GetEvent<PELVAVIOPostalSearchCompletedEvent>();
                    PELVAVIOPostalCodeCompletion completion = new PELVAVIOPostalCodeCompletion();
                    completion.UniqueID = UniqueID;
                    completion.CityName = "";
                    completion.CountryCode = "US";
                    completion.PostalCode = "";
                    completion.Selected = false;
                    completion.StateCode = "";
                    message.Publish(completion);
                    // Resetting the flag keeps a later Closed notification from publishing a
                    // second blank completion for the same opening.
                    _Selected = true;
                }
            }
        }

        /// <summary>
        /// City and PostalCode are blanked first. SetCountry then runs the Country setter, which
        /// clears the fields again and rebuilds States; only after that can SetState find the code
        /// among that country's states. A null country code falls back to "US".
        /// </summary>
        public void Set(PostalCodeLookup p, string id)
        {
            UniqueID = id;
            City = "";
            PostalCode = "";
            if (p.CountryCode != null)
                SetCountry(p.CountryCode);
            else
                SetCountry("US");
            if (p.StateCode != null)
                SetState(p.StateCode);

            // The SelectCity placeholder text is not taken as a city name, so it never reaches the
            // search criteria.
            if (p.CityName != null && p.CityName != Resources.Resources.SelectCity)
                City = p.CityName;
            // This goes through the PostalCode setter, which reformats a non-empty code for the
            // country chosen above. The country must be set first because the setter reads
            // Country.Code.
            if (p.PostalCode != null)
                PostalCode = p.PostalCode;

            this.CountryEnabled = p.CountryEnabled;
            // From here until a city is chosen, closing the popup publishes the blank completion.
            _Selected = false;
            // Searches straight away with the values the caller passed in.
            SearchCommand.Execute(null);
        }

        bool _ShowRoutingData;
        public bool ShowRoutingData
        {
            get { return _ShowRoutingData; }
            set { _ShowRoutingData = value; OnPropertyChanged("ShowRoutingData"); }
        }

        RelayCommand _ShowRoutingCommand;
        public System.Windows.Input.ICommand ShowRoutingCommand
        {
            get
            {
                if (_ShowRoutingCommand == null)
                {
                    // Raises a change notice for ShowRoutingData without changing its value, so
                    // bindings read the property again.
                    _ShowRoutingCommand = new RelayCommand(param => { OnPropertyChanged("ShowRoutingData"); }, param => true);
                }
                return _ShowRoutingCommand;
            }
        }

        string _UniqueID;
        public string UniqueID { get { return _UniqueID; } private set { _UniqueID = value; } }

        List<City> _TestCities;
        public List<City> TestCities { get { return _TestCities; } set { _TestCities = value; OnPropertyChanged("TestCities"); } }

        RelayCommand _ClearCommand;
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Keeps the country and its state list but sets State to null, so not even
                        // the placeholder state stays selected.
                        ClearFields();
                    }, param => true);
                }
                return _ClearCommand;
            }
        }

        bool _CountryEnabled;
        public bool CountryEnabled { get { return _CountryEnabled; } set { _CountryEnabled = value; OnPropertyChanged("CountryEnabled"); } }

        RelayCommand _SearchCommand;
        public System.Windows.Input.ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(param =>
                    {
                        // The criteria are built here on the calling thread, before the worker
                        // starts. Later changes to the fields, including the State replacement
                        // inside DoWork, do not alter what is searched.
                        var locationService = _Container.Resolve<ILocationProvider>();

                        CitySearchCriteria search = new CitySearchCriteria();
                        if (Country != null)
                            search.CountryCode = Country.Code;
                        if (State != null)
                            search.StateProvinceCode = State.Code;
                        // Only non-null values are copied, and postal code and city are trimmed,
                        // so " 12345 " is searched as "12345".
                        if (PostalCode != null)
                            search.PostalCode = PostalCode.Trim();
                        if (City != null)
                            search.CityName = City.Trim();
                            
                        var workerLoadData = new BackgroundWorker();
                        workerLoadData.WorkerReportsProgress = true;
                        workerLoadData.WorkerSupportsCancellation = true;
                        // This GUID ties the status dialog opened below to the cancel message sent
                        // when the worker completes.
                        string processID = Guid.NewGuid().ToString();

                        var statusEvent = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = PELVAVIO.Location.DataProvider.Resources.Resources.SearchingDatabase,
                            Title = PELVAVIO.Location.DataProvider.Resources.Resources.FindingCities
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);

                        workerLoadData.DoWork += new DoWorkEventHandler((s, args) =>
                        {
                            // Runs on the worker thread. When the state list or the postal code
                            // field is shown, a search needs a state code, a postal code or a
                            // city. For example, US with the placeholder state (code "") and both
                            // text fields empty shows the Search_MoreInfo message and returns
                            // without calling GetCities.
                            if (StateVisible || PostalCodeEditable)
                            {
                                // A null State is replaced first so that State.Code can be read in
                                // the check below.
                                if (State == null)
                                {
                                    State = new State();
                                }
                                if (string.IsNullOrEmpty(State.Code) && string.IsNullOrEmpty(PostalCode) && string.IsNullOrEmpty(City))
                                {
                                    Commands.DisplayMessage(PELVAVIO.Location.DataProvider.Resources.Resources.Error, PELVAVIO.Location.DataProvider.Resources.Resources.Search_MoreInfo);
                                    return;
                                }
                            }
                            // The result is assigned on the worker thread, so the TestCities
                            // change notice is also raised from that thread.
                            TestCities = locationService.GetCities(search);
                        });

                        workerLoadData.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                        {
                            // Closes the status dialog whether the search ran, returned early or
                            // threw. An exception from DoWork arrives here in args.Error and is
                            // shown as a message.
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            if (args.Error != null)
                            {
                                Commands.DisplayMessage(PELVAVIO.Location.DataProvider.Resources.Resources.Error, args.Error.Message);
                            }
                        });

                        // Returns at once; results arrive later through TestCities.
                        workerLoadData.RunWorkerAsync();

                    }, param => true);
                }
                return _SearchCommand;
            }
        }

        RelayCommand _SelectCommand;
        public System.Windows.Input.ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand(param =>
                    {
                        // Anything that is not a City, including null, is ignored, and the popup
                        // stays open.
                        if (param != null && param is City)
                        {
                            City city = (City)param;
                            var message = _EventAggregator.GetEvent<PELVAVIOPostalSearchCompletedEvent>();
                            PELVAVIOPostalCodeCompletion completion = new PELVAVIOPostalCodeCompletion();
                            completion.UniqueID = UniqueID;
                            completion.CityName = city.CityName;
                            completion.CountryCode = city.CountryCode;
                            completion.PostalCode = city.PostalCode;
                            completion.Selected = true;
                            completion.StateCode = city.StateCode;
                            completion.Cluster = city.Cluster;
                            completion.Zone = city.Zone;

                            completion.DomDestinationDepotAlpha = city.DomDestinationDepotAlpha;
                            completion.DomDestinationDepotNumeric = city.DomDestinationDepotNumeric;
                            completion.DomOriginDepotAlpha = city.DomOriginDepotAlpha;
                            completion.DomOriginDepotNumeric = city.DomOriginDepotNumeric;
                            completion.IntDestinationDepotAlpha = city.IntDestinationDepotAlpha;
                            completion.IntDestinationDepotNumeric = city.IntDestinationDepotNumeric;
                            completion.IntOriginDepotAlpha = city.IntOriginDepotAlpha;
                            completion.IntOriginDepotNumeric = city.IntOriginDepotNumeric;
                            completion.PostalCodeMask = city.PostalCodeMask;
                            completion.PostalCodeStart = city.PostalCodeStart;
                            completion.PostalCodeEnd = city.PostalCodeEnd;

                            message.Publish(completion);
                            // The flag must be set before closing: setting WindowState triggers
                            // the Closed handler, which would otherwise publish a blank completion
                            // right after this one.
                            _Selected = true;
                            WindowState = PopupWindowState.Closed;
                        }
                    }, param => true);
                }
                return _SelectCommand;
            }
        }

        RelayCommand _CloseCommand;
        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        // Marks this opening as unanswered, so the Closed handler publishes the
                        // blank completion.
                        _Selected = false;
                        WindowState = PopupWindowState.Closed;
                    }, param => true);
                }
                return _CloseCommand;
            }
        }

        List<Country> _Countries;
        public List<Country> Countries { get { return _Countries; } set { _Countries = value; OnPropertyChanged("Countries"); } }

        private void LoadCountryList()
        {
            try
            {
                var provider = _Container.Resolve<ILocationProvider>();
                if (provider == null) throw new Exception(Resources.Resources.MissingCountryProvider);
                // Countries are sorted by code and a placeholder with an empty code goes first.
                // For provider codes "US" and "CA", the list becomes placeholder, "CA", "US".
                var list = provider.Country_Get().OrderBy(k => k.Code).ToList();
                list.Insert(0, new Country() { Code = "", Name = Resources.Resources.SelectCountry, ZipCityLookup = false });
                Countries = list;
                // Also loads the full state list, so LoadStateList can filter it as soon as a
                // country is set.
                _FullStateList = provider.State_Get();
                CountryEnabled = true;
            }
            catch (Exception ex)
            {
                // Any failure, including the null provider above, is rethrown as a new exception.
                // Its text is MissingCountryProvider, two line breaks and the original message;
                // the original exception object is not attached.
                throw new Exception(Resources.Resources.MissingCountryProvider + "\n\n" + ex.Message.ToString());
            }
        }

        public void SetState(string code)
        {
            try
            {
                // Single needs exactly one state of the current country with this code. No match,
                // several matches or a null _Country all throw and land in the catch.
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception)
            {
                // Falls back to a new State holding only the code, so a code missing from the list
                // still reaches the search criteria.
                State ns = new State();
                ns.Code = code;
                State = ns;
                OnPropertyChanged("State");
                OnPropertyChanged("State.Code");
            }
        }

        Country _Country;
        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                // Clearing happens on every assignment, even when the same country is set again,
                // so State, City, PostalCode and the results are reset.
                ClearFields();
                // LoadStateList filters by _Country.Code, which was assigned above and equals
                // value.Code. Value must not be null, because its Code is read here.
                LoadStateList(value.Code);
                // The postal code field is editable only for countries flagged ZipCityLookup. This
                // flag also decides whether SearchCommand insists on some input.
                PostalCodeEditable = value.ZipCityLookup;
                // The empty-code placeholder country hides the city field; any other country shows
                // it.
                if (String.IsNullOrEmpty(_Country.Code))
                {
                    CityVisible = false;
                }
                else
                {
                    CityVisible = true;
                }
            }
        }

        private void ClearFields()
        {
            // PostalCode = "" goes through the setter, which resolves the provider but skips
            // reformatting for empty text.
            State = null;
            City = "";
            PostalCode = "";
            TestCities = new List<City>();
        }

        public void SetCountry(string code)
        {
            try
            {
                // No match or duplicate codes make Single throw, and the catch then selects a new,
                // empty Country instead. Either way the Country setter runs and rebuilds the state
                // list.
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception)
            {
                Country = new Country();
            }
        }

        RelayCommand _CountryCommand;
        public System.Windows.Input.ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand(param =>
                    {
                        var countryData = new BackgroundWorker();
                        countryData.WorkerReportsProgress = true;
                        countryData.WorkerSupportsCancellation = false;
                        var lookup = new CountryLookupInformation();
                        // Starting as canceled means nothing is applied if FindCountry throws
                        // before lookup is assigned.
                        lookup.Canceled = true;
                        countryData.DoWork += new DoWorkEventHandler((s, args) =>
                        {
                            // Runs on the worker thread, so a slow FindCountry call does not block
                            // the thread that ran the command.
                            var countryService = _Container.Resolve<ICountryLookupService>();
                            lookup = countryService.FindCountry();
                        });
                        countryData.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                        {
                            // A null result, or one flagged as canceled, leaves the current
                            // country unchanged. Otherwise SetCountry clears the fields and
                            // reloads the states for the chosen code.
                            if (lookup != null && !lookup.Canceled)
                            {
                                SetCountry(lookup.CountryCode);
                            }
                        });

                        countryData.RunWorkerAsync();

                    }, param => true);
                }
                return _CountryCommand;
            }
        }
               
        ObservableCollection<State> _States;
        public ObservableCollection<State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }

        public List<State> StateList
        {
            get
            {
                // Returns a copy of States, so changing the returned list does not change the
                // collection itself.
                return this.States.ToList();
            }
            set
            {
                // Replaces the full list and fills States with every given state, without the
                // country filter or placeholder that LoadStateList applies. Value must not be
                // null, since it is enumerated below.
                _FullStateList = value;
                if (States == null)
                {
                    States = new ObservableCollection<State>();
                }
                States.Clear();
                foreach (State s in value)
                {
                    States.Add(s);
                }
            }
        }

        State _State;
        public State State
        {
            get { return _State; }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }

        bool _StateEditable;
        public bool StateEditable
        {
            get
            { return _StateEditable; }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }

        bool _StateVisible;
        public bool StateVisible
        {
            get
            { return _StateVisible; }
            set
            {
                _StateVisible = value;
                OnPropertyChanged("StateVisible");
            }
        }

        bool _CityVisible;
        public bool CityVisible
        {
            get
            { return _CityVisible; }
            set
            {
                _CityVisible = value;
                OnPropertyChanged("CityVisible");
            }
        }

        bool _PostalCodeEditable;
        public bool PostalCodeEditable
        {
            get
            { return _PostalCodeEditable; }
            set
            {
                _PostalCodeEditable = value;
                OnPropertyChanged("PostalCodeEditable");
            }
        }

        private void LoadStateList(string code)
        {
            // assumes countries have been loaded

            if (_States == null)
            {
                _States = new ObservableCollection<State>();
            }
            // Clears in place rather than replacing the collection, so anything holding this
            // ObservableCollection sees the change through its collection notifications.
            _States.Clear();

            // find states that have this country code

            var l = _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.DisplayName);
            // Requires _FullStateList to be loaded. Only states of the current country are taken,
            // ordered by DisplayName.
            foreach (State st in l)
            {
                _States.Add(st);
            }
            // With no states for the country, the list stays empty and the state field is hidden.
            // State keeps its current value, which is null when this is called from the Country
            // setter after ClearFields.
            if (_States.Count == 0)
            {
                StateVisible = false;
            }
            else
            {
                // Otherwise a placeholder with an empty code goes first and is selected. That
                // empty code is what makes SearchCommand ask for more input when postal code and
                // city are also empty.
                State ns = new State();
                ns.Code = "";
                ns.Name = Resources.Resources.Select;
                _States.Insert(0, ns);
                State = ns;
                StateVisible = true;
            }
        }

        
        List<City> _CityNames;
        public List<City> CityNames { get { return _CityNames; } set { _CityNames = value; OnPropertyChanged("CityNames"); } }

        string _City;
        public string City { get { return _City; } set { _City = value; OnPropertyChanged("City"); } }

        string _PostalCode;
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                // The provider is resolved on every assignment, including the empty ones from
                // ClearFields.
                var provider = _Container.Resolve<ILocationProvider>();
                string errorMessage = "";
                if (!string.IsNullOrEmpty(value))
                {
                    Exception exception;
                    // A non-empty value is stored as the provider returns it for Country.Code, so
                    // Country must be set first. The error message and exception outputs are not
                    // examined here.
                    _PostalCode = provider.EnsurePostalCodeinCorrectFormat(Country.Code, value, out errorMessage, out exception);
                }
                else
                {
                    // Null and empty both store "", so after any assignment PostalCode is never
                    // null.
                    _PostalCode = "";
                }

                OnPropertyChanged("PostalCode");
            }
        }

        #endregion
    }
}
