/*
 * Drives a postal code lookup popup. The constructor loads countries and every state from the
 * location provider. Setting Country narrows the state list to that country, and SearchCommand
 * fills TestCities with distinct cities found on a background worker. Set primes the fields from a
 * PostalCodeLookup, clears _Selected and starts a search. The answer returns through
 * PostalSearchCompletedEvent keyed by UniqueID: SelectCommand publishes the picked city, and the
 * close handler publishes an empty result only while _Selected is false. LookupCitySate is a
 * separate path that asks an optional city service for cities by country and postal code.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Languages;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public class PostalCodeLookupPopupViewModel : PopupViewModelBase, IPostalCodeLookupPopupViewModel
    {
        #region Declarations

        /// <summary>
        /// Starts true, so closing the popup before Set has been called publishes nothing. Set
        /// clears it, and SelectCommand and the close handler set it back.
        /// </summary>
        bool _Selected = true;

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        /// <summary>
        /// True only when ICityService resolved in the constructor; LookupCitySate does no query
        /// while it is false.
        /// </summary>
        private bool _CityServiceEnabled = false;
        private ICityService _CityService = null;

        /// <summary>
        /// Every state the provider returned, for all countries; LoadStateList filters it by
        /// country into _States.
        /// </summary>
        List<State> _FullStateList = null;
        private List<Country> _Countries = null;

        private bool _StateEditable = false;
        private State _State = null;
        private ObservableCollection<State> _States = null;
        private Country _Country = null;
        private string _City = null;
        private string _PostalCode = null;
        private string _UniqueID = null;

        /// <summary>
        /// Results of SearchCommand; each search replaces the whole list rather than adding to it.
        /// </summary>
        private List<City> _TestCities = null;
        /// <summary>
        /// Backs SearchCommand and is built on first access.
        /// </summary>
        RelayCommand _TestCommand = null;
        RelayCommand _SelectCommand = null;
        RelayCommand _CloseCommand = null;
        RelayCommand _CountryCommand = null;
        /// <summary>
        /// Results of LookupCitySate, exposed as CityNames.
        /// </summary>
        private List<City> _CityNames = null;

        #endregion

        #region Constructor 

        public PostalCodeLookupPopupViewModel(IPostalCodeLookupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Postal Code Lookup", "Databases", "PostalCodeLookup", PopupWindowState.Validate)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Listening to its own notifications lets the handler react when WindowState becomes
            // Closed.
            base.PropertyChanged += PostalCodeLookupPopupViewModel_PropertyChanged;

            _States = new ObservableCollection<State>();
            _Countries = new List<Country>();
            _CityNames = new List<City>();
            // Assigned through the property, so TestCities raises a change notification even
            // during construction.
            TestCities = new List<City>();
            _FullStateList = new List<State>();

            // load country list
            LoadCountryList();
            // Reloads _FullStateList from State_Get; _States stays empty until Country is set.
            LoadStates();

            // lookup city service
            try
            {
                // Resolve throws when no ICityService is registered. The catch turns that into a
                // disabled city lookup instead of a failed constructor.
                _CityService = container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception)
            {
                _CityServiceEnabled = false;
                // do nothing, service is optional
            }
        }

        /// <summary>
        /// Empties the lists and nulls most of them. _States is cleared but kept, so anything bound
        /// to States sees an empty collection.
        /// </summary>
        public void Dispose()
        {
            if (_States != null) _States.Clear();
            if (_Countries != null) _Countries.Clear();
            _Countries = null;
            if (_CityNames != null) _CityNames.Clear();
            _CityNames = null;
            if (TestCities != null) TestCities.Clear();
            TestCities = null;
            if (_FullStateList != null) _FullStateList.Clear();
            _FullStateList = null;
        }

        /// <summary>
        /// Replaces _FullStateList with every state from the location provider and leaves the
        /// country-filtered _States untouched.
        /// </summary>
        private void LoadStates()
        {
            ILocationProvider _locationProvider = _Container.Resolve<ILocationProvider>();
            List<State> states = new List<State>();
            _FullStateList = _locationProvider.State_Get();
        }

        private void PostalCodeLookupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The popup closes by moving to Closed, from Select, Close and its frame alike.
            // Only a close with _Selected still false publishes an empty result with Selected =
            // false, so the caller always hears back once.
            if (e.PropertyName =="WindowState" && WindowState == PopupWindowState.Closed)
            {
                if (_Selected == false)
                {
                    // The empty result still carries UniqueID so the caller can match it. The
                    // country is always "US" and the other fields are blank.
                    _EventAggregator.GetEvent<PostalSearchCompletedEvent>().Publish(new PostalCodeCompletion()
                    {
                        UniqueID = UniqueID,
                        CityName = "",
                        CountryCode = "US",
                        PostalCode = "",
                        Selected = false,
                        StateCode = ""
                    });
                    // Reset so a repeated Closed notification cannot publish a second empty
                    // result.
                    _Selected = true;
                }
            }
        }


        #endregion

        /// <summary>
        /// SetCountry must run before SetState, because Country's setter rebuilds _States for that
        /// country and SetState searches _States. A state set first would be overwritten by the
        /// "Select" entry.
        /// </summary>
        public void Set(PostalCodeLookup p, string id)
        {
            UniqueID = id;
            City = "";
            PostalCode = "";

            // A null country code falls back to "US".
            if (p.CountryCode != null) SetCountry(p.CountryCode);
            else SetCountry("US");

            if (p.StateCode != null) SetState(p.StateCode);

            // The "[Select City]" placeholder counts as no city, so the field stays blank.
            if (p.CityName != null && p.CityName != "[Select City]") City = p.CityName;
            if (p.PostalCode != null) PostalCode = p.PostalCode;
            // Cleared only after the fields are set; from here on a close without a selection
            // sends the empty result.
            _Selected = false;

            // Run Search Criteria
            SearchCommand.Execute(null);
        }

        /// <summary>
        /// The caller's id, echoed in every published PostalCodeCompletion so the reply can be
        /// matched to its request.
        /// </summary>
        public string UniqueID
        {
            get { return _UniqueID; }
            private set { _UniqueID = value; }
        }

        public List<City> TestCities
        {
            get { return _TestCities; }
            set
            {
                _TestCities = value;
                OnPropertyChanged("TestCities");
            }
        }

        /// <summary>
        /// Copies Country, State and PostalCode into locals on the UI thread before the worker
        /// starts. The provider is then queried by country, state and postal code; empty strings
        /// stand for values that were not set.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(param =>
                    {
                        /// --- perform the initial query
                        ILocationProvider provider = _Container.Resolve<ILocationProvider>();

                        /// --- set the params for the database connection
                        string countryCode = "";
                        string stateCode = "";
                        string postalCode = "";
                        string cityName = "";

                        /// --- strip off spaces in case specified by the user

                        if (Country != null) countryCode = Country.Code;
                        if (State != null) stateCode = State.Code;
                        if (PostalCode != null) postalCode = PostalCode.Trim();
                        if (City != null) cityName = City.Trim();

                        /// --- get the cities and only the distinct ones
                        TestCities = new List<City>();
                        List<City> cities = new List<City>();

                        /// --- set up the background worker
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;

                        /// --- display the dialog box
                        String processID = System.Guid.NewGuid().ToString();
                        OpenStatusEvent e = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Searching Database",
                            Title = "Finding Cities",
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);

                        /// --- thread for the query
                        worker.DoWork += (s, args) =>
                        {
                            // Runs on the worker thread and only fills the local cities list; the
                            // bound property is assigned in RunWorkerCompleted.
                            List<CityStateCountryPair> list = provider.City_Get(countryCode, stateCode, postalCode);

                            foreach (var n in list)
                            {
                                City c = new City();
                                c.PostalCode = n.PostalCode;
                                c.StateCode = n.State.Code;
                                c.CityName = n.CityName;
                                c.CountryCode = n.Country.Code;

                                // Keeps the first of any rows equal in all four fields. For
                                // example, two provider rows for the same city, state, country and
                                // postal code give one City, while the same city under two postal
                                // codes gives two.
                                if (cities.Count(k => k.CityName == c.CityName && k.CountryCode == c.CountryCode && k.PostalCode == c.PostalCode && k.StateCode == c.StateCode) < 1)
                                {
                                    cities.Add(c);
                                }

                            }
                        };

                        /// --- callback from when completed
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            /// --- Close the query window
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                            {
                                JobGUID = processID
                            });
                            // RunWorkerCompleted fires even when DoWork throws, so the status
                            // dialog still closes and TestCities gets whatever was gathered before
                            // the error.
                            TestCities = cities;
                        };

                        worker.RunWorkerAsync();

                    },
                    param => true
                );
                }
                return _TestCommand;
            }
        }

        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    // Only a City parameter has any effect; a null or other parameter leaves the
                    // popup open and publishes nothing.
                    _SelectCommand = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            if (param is City)
                            {
                                City c = (City)param;

                                _EventAggregator.GetEvent<PostalSearchCompletedEvent>().Publish(new PostalCodeCompletion()
                                {
                                    UniqueID = UniqueID,
                                    CityName = c.CityName,
                                    CountryCode = c.CountryCode,
                                    PostalCode = c.PostalCode,
                                    Selected = true,
                                    StateCode = c.StateCode
                                });

                                // Set before WindowState becomes Closed, so the close handler does
                                // not follow the chosen city with an empty result.
                                _Selected = true;
                                WindowState = PopupWindowState.Closed;
                            }
                        }
                    },
                    param => true
                );
                }
                return _SelectCommand;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        // Forces the empty "not selected" result when the window moves to
                        // Closed, even if something was picked earlier.
                        _Selected = false;
                        WindowState = PopupWindowState.Closed;
                    },
                    param => true
                );
                }
                return _CloseCommand;
            }
        }

        #region Country Code and Related Controls

        #region Country Code

        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        /// <summary>
        /// Any failure, including one from the provider calls, is rethrown with the
        /// provider-missing message, so the constructor fails with it.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider provider = _Container.Resolve<ILocationProvider>();
                if (provider == null)
                    throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");



                // Sorted by code, with a placeholder whose code is empty at index 0.
                // SetCountry("") therefore selects the placeholder.
                List<Country> list = provider.Country_Get().OrderBy(k => k.Code).ToList();
                list.Insert(0, new Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
                Countries = list;
                // Fills _FullStateList here as well, before LoadStates runs.
                _FullStateList = provider.State_Get();
            }
            catch (Exception e2)
            {
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + e2.Message.ToString());
            }
        }

        public void SetState(string code)
        {
            try
            {
                // Single throws when no state or more than one state matches, or when _Country is
                // null. The catch then builds a State that holds only the given code, so a code
                // missing from the list is still kept.
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception)
            {
                State n = new State();
                n.Code = code;
                State = n;
                OnPropertyChanged("State");
                OnPropertyChanged("State.Code");
            }
        }

        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                // Reads value.Code, so assigning null throws. _Country is assigned first because
                // LoadStateList filters on _Country.Code.
                LoadStateList(value.Code);
            }
        }

        public void SetCountry(string code)
        {
            try
            {
                // A code that is unknown or appears more than once falls back to a new, empty
                // Country, which still rebuilds the state list.
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception)
            {
                Country = new Country();
            }
        }


        /// <summary>
        /// Command to perform when country button is pressed
        /// </summary>
        /// <value>The country command.</value>
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    // FindCountry runs on the worker thread and SetCountry runs in the completion
                    // handler. lookup starts as canceled, so the country is unchanged if Resolve
                    // or FindCountry throws or if the user cancels.
                    _CountryCommand = new RelayCommand(param =>
                    {
                        DialogBoxStatus result = DialogBoxStatus.None;

                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;

                        CountryLookupInformation lookup = new CountryLookupInformation() { Canceled = true };

                        worker.DoWork += (sender, args) =>
                        {
                            ICountryLookupService provider = _Container.Resolve<ICountryLookupService>();
                            lookup = provider.FindCountry();
                        };

                        worker.RunWorkerCompleted += (sender, args) =>
                        {
                            if (lookup != null && !lookup.Canceled)
                            {
                                SetCountry(lookup.CountryCode);
                            }
                        };

                        worker.RunWorkerAsync();

                    },
                    param => true
                );
                }
                return _CountryCommand;
            }
        }

        #endregion

        #region State Code - CacheGuid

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
        /// The getter returns a copy of States. The setter replaces _FullStateList and shows all
        /// the given states unfiltered until Country is set again.
        /// </summary>
        public List<State> StateList
        {
            get
            {
                var states = States.ToList<PriraVik.BusinessObjects.State>();
                return states;
            }
            set
            {
                _FullStateList = value; // all the states we have access to!
                if (States == null) States = new ObservableCollection<State>();
                States.Clear();
                foreach (var c in value)
                    States.Add(c);
            }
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
        /// Trimmed, upper-case state code, or "" when there is no State or code.
        /// </summary>
        private string _StateCode
        {
            get
            {
                if (State == null) return "";
                if (State.Code == null) return "";
                return State.Code.Trim().ToUpper();
            }
        }

        /// <summary>
        /// Trimmed, upper-case country code, or "" when there is no Country or code.
        /// </summary>
        private string _CountryCode
        {
            get
            {
                if (Country == null) return "";
                if (Country.Code == null) return "";
                return Country.Code.Trim().ToUpper();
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

        /// <summary>
        /// Filters on _Country.Code, not on the argument. Example: a country with states CA and AL
        /// gives "Select", AL, CA with "Select" chosen and StateEditable false. A country with no
        /// states gives an empty list, a blank State and StateEditable true, so the state can be
        /// typed.
        /// </summary>
        private void LoadStateList(string code)
        {
            if (_States == null) _States = new ObservableCollection<PriraVik.BusinessObjects.State>();
            _States.Clear();

            var sublist = _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.Code);
            foreach (State s in sublist)
            {
                _States.Add(s);
            }
            if (_States.Count > 0)
            {
                State s = new State() { Code = "", Name = "Select" };
                _States.Insert(0, s);
                State = s;
            }
            if (_States.Count == 0)
            {
                StateEditable = true;
                State = new State();
            }
            else
                StateEditable = false;
        }

        #endregion

        #region City Name

        public List<City> CityNames
        {
            get { return _CityNames; }
            set
            {
                _CityNames = value;
                OnPropertyChanged("CityNames");
            }
        }

        public void LookupCitySate(string originalCity = "")
        {
            try
            {
                // lookup the city, 
                // searching the city service

                /// --- do not process some calls
                string country = "";
                string postalCode = PostalCode ?? "";
                if (_Country != null && _Country.Code != null) country = _Country.Code;
                // For US, BR, MX and CA, an empty postal code clears CityNames and City and
                // returns without a query. Other countries are queried even with an empty postal
                // code.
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



                if (_CityServiceEnabled == true)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;

                    CitySearchCriteria c = new CitySearchCriteria();
                    c.CountryCode = country;
                    c.PostalCode = postalCode;

                    List<City> ci = new List<City>();
                    City defaultCity = null; ;

                    worker.DoWork += (s, args) =>
                    {
                        try
                        {

                            ci = _CityService.Get(c);
                            // With more than one match, a placeholder City that has no CityName
                            // but the first result's state goes in front, so the list opens on a
                            // blank city in the right state. With exactly one match, that city
                            // comes first and is filled in.
                            if (ci.Count > 1)
                            {
                                defaultCity = new City()
                                {
                                    CountryCode = country,
                                    StateCode = ci[0].StateCode,
                                    StateID = ci[0].StateID,
                                    StateName = ci[0].StateName
                                };
                                ci.Insert(0, defaultCity);
                            }
                        }
                        catch (Exception e)
                        {
                            /// --- write a message, do not throw an exception
                            Message msg = new Message()
                            {
                                Title = "City/State Lookup Error",
                                MessageContents = e.Message.ToString()
                            };
                            // If Get throws, ci remains the empty list it started as, so the
                            // completion handler only clears CityNames.
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    };

                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        // Runs after DoWork: the first entry's state is applied when it has one,
                        // and City takes the first entry's name, which is null for the
                        // placeholder.
                        CityNames = ci;
                        if (CityNames.Count > 0)
                        {
                            if (CityNames[0].StateCode != "")
                            {
                                SetState(CityNames[0].StateCode);
                            }
                            City = CityNames[0].CityName;
                        }

                        // A non-blank originalCity overrides the city taken from the results.
                        if (originalCity != null && originalCity.Trim() != "") City = originalCity; // let the user change the LastCity name!

                        OnPropertyChanged("CityNames");
                    };

                    worker.RunWorkerAsync();
                }
            }
            catch (Exception)
            {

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

        #endregion

        #region Postal Code

        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        #endregion

        #endregion
    }
}
