/*
 * Drives a location lookup popup. A caller passes a partial address to Set, and the view model
 * fills country and state lists from an ILocationProvider resolved from the Unity container. It
 * then runs a city search on a BackgroundWorker while a status dialog is shown. Picking a row
 * publishes the full city record with its routing and depot data, while closing after Set without
 * a pick publishes an empty record; both carry the caller's id. The _Selected flag ties Set, the
 * commands and the WindowState handler together, and a country change clears the inputs, rebuilds
 * the state list and decides which fields show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Security;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using BusinessObjects = PriraVik.BusinessObjects;
namespace PELVAVIO.Location.DataProvider.ViewModels
{
    /// <summary>
    /// Lookup popup for cities and postal codes. Each opening sends one
    /// PELVAVIOPostalSearchCompletedEvent tagged with the caller's UniqueID. It carries either the
    /// chosen city or an empty, unselected entry.
    /// </summary>
    public class PELVAVIOPostalCodeLookupPopupViewModel : PopupViewModelBase, IPostalCodeLookupPopupViewModel, IDisposable
    {
        private BusinessObjects.State _State;
        private ObservableCollection<BusinessObjects.State> _States;
        private BusinessObjects.Country _Country;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        private bool _CityServiceEnabled;
        /// <summary>
        /// All states for all countries from the provider; LoadStateList filters this into _States
        /// for the current country.
        /// </summary>
        private List<BusinessObjects.State> _FullStateList;
        private List<BusinessObjects.Country> _Countries;

        private bool _StateEditable;
        private bool _StateVisible;
        private bool _CityVisible;
        private bool _PostalCodeEditable;
        private string _City;

        private string _PostalCode;

        /// <summary>
        /// Starts true so a close before any Set call publishes nothing. Set and CloseCommand
        /// turn it false; SelectCommand and the close handler turn it back to true.
        /// </summary>
        private bool _Selected = true;

        private bool _ShowRoutingData;
        private RelayCommand _ShowRoutingCommand;
        private string _UniqueID;
        /// <summary>
        /// Results of the latest city search, shown as the rows the user can pick.
        /// </summary>
        private System.Collections.Generic.List<BusinessObjects.City> _TestCities;
        private RelayCommand _ClearCommand;
        private bool _CountryEnabled;
        private RelayCommand _SearchCommand;
        private RelayCommand _SelectCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _CountryCommand;
        public IApplicationCommands Commands => _Commands;
        public IDispatcher Dispatcher => _Dispatcher;
        /// <summary>
        /// LoadCountryList rewraps any provider failure, so a missing or failing ILocationProvider
        /// makes construction throw with the MissingCountryProvider text.
        /// </summary>
        public PELVAVIOPostalCodeLookupPopupViewModel(Views.IPostalCodeLookupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base(view, container, Resources.Resources.PopupTitle, "PELVAVIO Location Provider", "PostalCodeLookup", PopupWindowState.Collapsed)
        {
            _Commands = commands;
            _Dispatcher = dispatcher;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Hooked before the loads below so the close handler sees every WindowState change.
            PropertyChanged += new PropertyChangedEventHandler(PostalCodeLookupPopupViewModel_PropertyChanged);

            _States = new ObservableCollection<BusinessObjects.State>();
            _Countries = new List<BusinessObjects.Country>();
            _CityNames = new List<BusinessObjects.City>();
            TestCities = new List<BusinessObjects.City>();
            _FullStateList = new List<BusinessObjects.State>();

            // Countries must be loaded before any Set call, because SetCountry looks codes up in
            // this list.
            LoadCountryList();
            LoadStates();

            // Hidden until a country with a non-empty code is chosen; from then on the Country
            // setter controls it.
            CityVisible = false;
            _CityServiceEnabled = true;


        }
        /// <summary>
        /// _States is emptied but kept, and the other four lists are emptied and set to null, so
        /// LoadStateList would then meet a null _FullStateList.
        /// </summary>
        public void Dispose()
        {

            if (_States != null)
            {
                _States.Clear();
            }
            if (_Countries != null)
            {
                _Countries.Clear();
            }
            _Countries = null;

            if (_CityNames != null)
            {
                _CityNames.Clear();
            }
            _CityNames = null;

            if (TestCities != null)
            {
                TestCities.Clear();
            }
            TestCities = null;

            if (_FullStateList != null)
            {
                _FullStateList.Clear();
            }
            _FullStateList = null;

        }
        /// <summary>
        /// Refills _FullStateList with every state from the provider; the visible States collection
        /// changes only when LoadStateList runs for a country.
        /// </summary>
        private void LoadStates()
        {
            var locationService = _Container.Resolve<ILocationProvider>();
             List<BusinessObjects.State> Countries = new List<BusinessObjects.State>();
            _FullStateList = locationService.State_Get();


        }
        void PostalCodeLookupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs on every close (Collapsed, the frame's X Closed, Minimized), but only an opening
            // without a selection produces the empty result.
            if (e.PropertyName == "WindowState")
            {
                // Collapsed, Closed and Minimized all count as a close; any other window state
                // leaves the flag untouched.
                if (WindowState == PopupWindowState.Collapsed || WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Minimized)
                {
                    // False only between a Set or CloseCommand and the next pick or close.
                    if (_Selected == false)
                    {
                        var completedEvent = _EventAggregator.GetEvent<Events.PELVAVIOPostalSearchCompletedEvent>();
                        Events.PELVAVIOPostalCodeCompletion args = new Events.PELVAVIOPostalCodeCompletion();
                        args.UniqueID = UniqueID;
                        args.CityName = "";
                        // The empty result always reports US as its country, whatever country was
                        // showing.
                        args.CountryCode = "US";
                        args.PostalCode = "";
                        args.Selected = false;
                        args.StateCode = "";
                        completedEvent.Publish(args);

                        // Reset so a later close does not publish a second time.
                        _Selected = true;
                    }
                }
            }
        }
        /// <summary>
        /// p must be non-null. The country is applied first because the Country setter clears city
        /// and postal code, and PostalCode formatting reads Country.Code. Example: CountryCode
        /// null, StateCode "CA", CityName "Reno" selects US, looks for CA under it, sets the city,
        /// then searches at once.
        /// </summary>
        public void Set(PostalCodeLookup p,string id)
        {
            UniqueID = id;

            City = "";
            PostalCode = "";

            if (p.CountryCode != null)
            {
                SetCountry(p.CountryCode);
            }
            else
            {
                SetCountry("US");
            }

            if (p.StateCode != null)
            {
                // An unknown code still becomes a new State carrying only that code, so the search
                // below filters by it anyway.
                SetState(p.StateCode);
            }

            if (p.CityName != null)
            {
                // The SelectCity prompt text counts as no city, so City stays empty.
                if (p.CityName != Resources.Resources.SelectCity)
                {
                    City = p.CityName;
                }
            }
            if (p.PostalCode != null)
            {
                // Goes through the PostalCode setter, so the stored value is the provider's
                // formatted form rather than the string passed in.
                PostalCode = p.PostalCode;
            }

            CountryEnabled = p.CountryEnabled;

            // Arms the close handler: until a row is picked, any close publishes the empty result
            // for this UniqueID.
            _Selected = false;
            // Searches immediately with what was passed; when a state list or postal entry is
            // shown and state, city and postal code are all empty, the worker shows
            // Search_MoreInfo instead of querying.
            SearchCommand.Execute(null);

        }
        public bool ShowRoutingData
        {
            get
            {

                return _ShowRoutingData;
            }
            set
            {

                _ShowRoutingData = value;
                OnPropertyChanged("ShowRoutingData");
            }
        }
        /// <summary>
        /// Leaves ShowRoutingData unchanged and only raises its change notification, so bindings
        /// read the current value again.
        /// </summary>
        public ICommand ShowRoutingCommand
        {
            get
            {
                if (_ShowRoutingCommand == null)
                {
                    _ShowRoutingCommand = new RelayCommand(param => {
                        OnPropertyChanged("ShowRoutingData");
                    }, param => true);
                }

                return _ShowRoutingCommand;
            }
        }
        /// <summary>
        /// Only Set assigns it; both result events echo it so the opener can tell which request a
        /// result answers.
        /// </summary>
        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            private set
            {
                _UniqueID = value;
            }
        }
        /// <summary>
        /// Replaced as a whole and never edited in place; the search worker assigns it from its own
        /// thread.
        /// </summary>
        public List<BusinessObjects.City> TestCities
        {
            get
            {
                return _TestCities;
            }
            set
            {
                _TestCities = value;
                OnPropertyChanged("TestCities");
            }
        }
        /// <summary>
        /// Empties state, city, postal code and results, but keeps the country and its state list.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param => {
                        ClearFields();
                    }, param => true);
                }
                return _ClearCommand;
            }
        }
        public bool CountryEnabled
        {
            get
            {
                return _CountryEnabled;
            }
            set
            {
                _CountryEnabled = value;
                OnPropertyChanged("CountryEnabled");
            }
        }
        public ICommand SearchCommand

        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(param => {
                        var locationService = _Container.Resolve<ILocationProvider>();

                        // The criteria are copied from the inputs on the UI thread before the
                        // worker starts, so edits made during a search do not affect it; postal
                        // code and city are trimmed, e.g. " 1234 " becomes "1234".
                        var search = new CitySearchCriteria();
                        if (Country != null)
                        {
                            search.CountryCode = Country.Code;

                        }
                        if (State != null)
                        {
                            search.StateProvinceCode = State.Code;
                        }
                        if (PostalCode != null)
                            search.PostalCode = PostalCode.Trim();
                        if (City != null)
                            search.CityName = City.Trim();

                        System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = true;

                        // The same GUID opens the status dialog here and closes it on completion,
                        // which pairs the two events.
                        string processID = Guid.NewGuid().ToString();

                        var statusEvent = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = Resources.Resources.SearchingDatabase,
                            Title = Resources.Resources.FindingCities,
                        };
                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(statusEvent);


                        bw.DoWork += (object s, DoWorkEventArgs args) =>
                        {
                            // The guard applies only when a state list or postal entry is offered;
                            // otherwise the search runs even with every field empty.
                            if (StateVisible || PostalCodeEditable)
                            {
                                // A missing State is replaced by an empty one so the Code test
                                // cannot hit null; this assignment happens on the worker thread.
                                if (State == null)
                                {
                                    State = new BusinessObjects.State();
                                }

                                // Example: for a country that has states, right after Set with no
                                // state, city or postal code, the blank state is selected and all
                                // three are empty, so the provider is not called and TestCities
                                // keeps its earlier contents.
                                if (string.IsNullOrEmpty(State.Code) && string.IsNullOrEmpty(PostalCode) && string.IsNullOrEmpty(City))
                                {
                                    Commands.DisplayMessage(Resources.Resources.Error, Resources.Resources.Search_MoreInfo);
                                    return;
                                }
                            }
                            // An exception from GetCities surfaces as args.Error in
                            // RunWorkerCompleted rather than escaping here.
                            TestCities = locationService.GetCities(search);

                        };

                        bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) => {
                            // Closes the status dialog on every outcome: results, early return or
                            // error.
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });
                            if (args.Error != null)
                            {
                                // On failure the result list is emptied so cities from an earlier
                                // search are no longer offered.
                                TestCities = new List<BusinessObjects.City>();
                                Commands.DisplayMessage(Resources.Resources.Error, args.Error.Message);
                            }


                        };
                        bw.RunWorkerAsync();

                    }, param => true);
                }
                return _SearchCommand;

            }
        }
        /// <summary>
        /// The parameter must be a BusinessObjects.City; null or any other type is ignored and the
        /// popup stays open.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand(param => {
                        if (param != null)
                        {
                            if (param is BusinessObjects.City)
                            {
                                BusinessObjects.City city = (BusinessObjects.City)param;
                                var completedEvent = _EventAggregator.GetEvent<Events.PELVAVIOPostalSearchCompletedEvent>();
                                Events.PELVAVIOPostalCodeCompletion args = new Events.PELVAVIOPostalCodeCompletion();
                                args.UniqueID = UniqueID;
                                args.CityName = city.CityName;
                                args.CountryCode = city.CountryCode;
                                args.PostalCode = city.PostalCode;
                                args.Selected = true;
                                args.StateCode = city.StateCode;
                                args.Cluster = city.Cluster;
                                args.Zone = city.Zone;
                                args.DomDestinationDepotAlpha = city.DomDestinationDepotAlpha;
                                args.DomDestinationDepotNumeric = city.DomDestinationDepotNumeric;
                                args.DomOriginDepotAlpha = city.DomOriginDepotAlpha;
                                args.DomOriginDepotNumeric = city.DomOriginDepotNumeric;
                                args.IntDestinationDepotAlpha = city.IntDestinationDepotAlpha;
                                args.IntDestinationDepotNumeric = city.IntDestinationDepotNumeric;
                                args.IntOriginDepotAlpha = city.IntOriginDepotAlpha;
                                args.IntOriginDepotNumeric = city.IntOriginDepotNumeric;
                                args.PostalCodeMask = city.PostalCodeMask;
                                args.PostalCodeStart = city.PostalCodeStart;
                                args.PostalCodeEnd = city.PostalCodeEnd;
                                completedEvent.Publish(args);
                                // Set before collapsing: the close handler reads this flag when
                                // the WindowState change is raised, and while it is false it would
                                // follow this result with an empty one.
                                _Selected = true;

                                WindowState = PopupWindowState.Collapsed;
                            }
                        }
                    }, param => true);
                }
                return _SelectCommand;
            }
        }
        /// <summary>
        /// Clearing the flag first makes the close handler publish the empty result, even if Set
        /// was never called.
        /// </summary>
        public ICommand CloseCommand

        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param => {
                        _Selected = false;
                        WindowState = PopupWindowState.Collapsed;
                    }, param => true);
                }
                return _CloseCommand;
            }
        }

        #region Countries
        public List<BusinessObjects.Country> Countries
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

        /// <summary>
        /// Orders countries by Code and adds a blank-coded SelectCountry entry at index 0 with
        /// ZipCityLookup off, so choosing it hides the city field and disables postal entry. Any
        /// failure, including a null provider, is rethrown as a new Exception holding
        /// MissingCountryProvider plus the caught exception's message.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider locationService = _Container.Resolve<ILocationProvider>();
                if (locationService == null)
                {
                    throw new Exception(Resources.Resources.MissingCountryProvider);
                }

                //Get list of countries, sorted and add blank
                List<BusinessObjects.Country> countries = locationService.Country_Get().OrderBy(k => k.Code).ToList();

                countries.Insert(0, new BusinessObjects.Country() { Code = "", Name = Resources.Resources.SelectCountry, ZipCityLookup = false });

                Countries = countries;
                _FullStateList = locationService.State_Get();

                CountryEnabled = true;
            }
            catch (Exception exc)
            {
                throw new Exception(Resources.Resources.MissingCountryProvider + "\n\n" + exc.Message.ToString());
            }
        }
        /// <summary>
        /// Picks the state with this code under the current country. With no match or more than
        /// one, Single throws and a new State holding only the code is used, so the code is kept
        /// even when the list lacks it.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception)
            {
                State = new BusinessObjects.State() { Code = code };
                OnPropertyChanged("State");
                // Raised in addition to the setter's own notification, so bindings on the nested
                // path refresh too.
                OnPropertyChanged("State.Code");

            }
        }
        /// <summary>
        /// value must be non-null, since its Code and ZipCityLookup are read. _Country is stored
        /// first because LoadStateList filters by it, and ClearFields runs before the rebuild so
        /// the blank state that LoadStateList selects is not wiped out again.
        /// </summary>
        public BusinessObjects.Country Country
        {
            get
            {
                return _Country;
            }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                ClearFields();
                LoadStateList(value.Code);
                // Postal entry follows the country's ZipCityLookup flag.
                PostalCodeEditable = value.ZipCityLookup;
                if (string.IsNullOrEmpty(_Country.Code))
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
            State = null;
            City = "";
            PostalCode = "";
            TestCities = new List<BusinessObjects.City>();

        }
        /// <summary>
        /// An unknown or duplicated code makes Single throw; the fallback is a freshly constructed
        /// Country, passed through the same setter cascade.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception)
            {
                Country = new BusinessObjects.Country();
            }
        }
        /// <summary>
        /// Runs the country lookup service off the UI thread and applies its answer when the worker
        /// completes.
        /// </summary>
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand(param => {
                    System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;
                        CountryLookupInformation lookup = new CountryLookupInformation();

                        // Defaults to cancelled, so a lookup that throws before returning leaves
                        // the country unchanged; the worker's Error is never inspected.
                        lookup.Canceled = true;
                        bw.DoWork += (object s, DoWorkEventArgs args) =>
                        {

                            ICountryLookupService countryLookupService = _Container.Resolve<ICountryLookupService>();
                            lookup = countryLookupService.FindCountry();


                            };

                        bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) => {
                            // A null result from FindCountry is ignored as well.
                            if (lookup != null)
                            {
                                if (lookup.Canceled == false)
                                {
                                    // Completion runs back on the thread that started the worker,
                                    // so the country cascade happens there rather than on the
                                    // worker.
                                    SetCountry(lookup.CountryCode);
                                }
                            }
                        };
                        bw.RunWorkerAsync();


                    }, param => true);
                }
                return _CountryCommand;

            }
        }

        public ObservableCollection<BusinessObjects.State> States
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
        /// Get returns a copy of States. Set replaces _FullStateList with the given list and
        /// refills States with all of it, unfiltered and without the blank entry; a null value
        /// throws in the loop.
        /// </summary>
        public List<BusinessObjects.State> StateList
        {
            get
            {
                return States.ToList();
            }
            set
            {
                _FullStateList = value;

                if (States == null)
                {
                    States = new ObservableCollection<BusinessObjects.State>();
                }
                States.Clear();
                foreach(var s in value)
                {
                    States.Add(s); }


            }
        }
        public BusinessObjects.State State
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
        /// The current state code normalised: a null State or null code gives "", otherwise the
        /// code is trimmed and upper-cased, e.g. " ny " gives "NY".
        /// </summary>
        private string _StateCode
        {
            get
            {
                if (State == null)
                {
                    return "";
                }
                else
                {
                    if (State.Code == null)
                    {
                        return "";
                    }
                    else
                    {

                        return State.Code.Trim().ToUpper();
                    }
                }
            }
        }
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
        /// <summary>
        /// Written by LoadStateList and read by the search guard, so it also decides whether an
        /// empty search is refused.
        /// </summary>
        public bool StateVisible
        {
            get
            {
                return _StateVisible;
            }
            set
            {
                _StateVisible = value;
                OnPropertyChanged("StateVisible");
            }
        }
        public bool CityVisible
        {
            get
            {
                return _CityVisible;
            }
            set
            {
                _CityVisible = value;
                OnPropertyChanged("CityVisible");
            }
        }
        public bool PostalCodeEditable
        {
            get
            {
                return _PostalCodeEditable;
            }
            set
            {
                _PostalCodeEditable = value;
                OnPropertyChanged("PostalCodeEditable");
            }
        }


        /// <summary>
        /// Rebuilds _States in place for _Country, sorted by DisplayName; _FullStateList must be
        /// non-null. Example: three matching states give four entries, with a blank one at index 0
        /// that becomes the selection, and StateVisible turns true. With no match the list stays
        /// empty and hidden, and State keeps whatever value ClearFields gave it.
        /// </summary>
        private void LoadStateList(string code)
        {
            if (_States == null)
            {
                _States = new ObservableCollection<BusinessObjects.State>();
            }
            _States.Clear();



            foreach (var s in _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.DisplayName))
            {
                _States.Add(s);
            }

            if (_States.Count == 0)
            {
                StateVisible = false;

            }
            else
            {
                var blankstate = new BusinessObjects.State() { Code = "", Name = Resources.Resources.Select };
                _States.Insert(0, blankstate);
                State = blankstate;
                StateVisible = true;
            }
        }

        #endregion
        #region Cities
        private List<BusinessObjects.City> _CityNames;
        public List<BusinessObjects.City> CityNames
        {
            get
            {
                return _CityNames;
            }
            set
            {
                _CityNames = value;
                OnPropertyChanged("CityNames");
            }
        }
        /// <summary>
        /// Stored exactly as typed; trimming happens only when a search copies it into the
        /// criteria.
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
        #endregion
        #region Postal
        /// <summary>
        /// A non-empty value is reformatted by the provider for the current country, so Country
        /// must already be set, and the message output is discarded. Null or empty becomes "",
        /// which lets ClearFields reset it without a country.
        /// </summary>
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                var provider = _Container.Resolve<ILocationProvider>();
                string msg = "";
                if (!String.IsNullOrEmpty(value))
                {
                    _PostalCode = provider.EnsurePostalCodeinCorrectFormat(Country.Code, value, out msg, out _);
                }
                else
                {
                    _PostalCode = "";
                }
                OnPropertyChanged("PostalCode");
            }
        }
        #endregion

    }


}
