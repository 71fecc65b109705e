/*
 * Backs a popup for keeping the country, state and city lists of a location provider, plus a test
 * search through a city service. Setting WindowState to Visible loads the countries. When "US" is
 * among them, it becomes the default for the state and city pickers, and those property setters
 * load the matching state lists. Saves, deletes and loads run on a BackgroundWorker between a
 * StatusDialogOpen and a StatusDialogCanceled event that share a fresh GUID. Import requests store
 * their job GUID so that later ImportStarted, status and completed events can be matched to the
 * country, state or city tab. The Edit commands set an ID or code that switches the matching Add
 * command to update, and the Clear methods reset it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// This class is used to add / Edit countries 
    /// </summary>
    public class CountriesViewModel : PopupViewModelBase, ICountriesViewModel, IDisposable
    {
        #region fields / objects

        /// <summary>
        /// Carries every message this view model sends or receives: status dialog open and close,
        /// import and export requests, import progress and error messages.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// The Unity container is asked for a fresh ILocationProvider at the start of each
        /// operation, and also supplies the import storage providers, the city service and the
        /// lookup settings.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Stays null until the popup has been shown once and ICityService has resolved;
        /// TestCommand's worker calls Get on it.
        /// </summary>
        private ICityService _CityService;
        private RelayCommand _CloseCommand;
        private bool _TestingEnabled;
        private List<City> _TestCities;
        /// <summary>
        /// Default country for the test search; ClearTestCommand sets it back to "US".
        /// </summary>
        private string _TestCountryCode = "US";
        private string _TestZipCode;
        private string _TestStateCode;
        private bool _FocusTestCountry;
        private RelayCommand _ClearTestCommand;
        private RelayCommand _TestCommand;

        #region Countries

        /// <summary>
        /// Set true by EnableImport and false by ImportComplete, but only when the job ID matches
        /// _ImportCountryGUID.
        /// </summary>
        private bool _ImportInProgressCountry;
        private ObservableCollection<Country> _Countries;
        private string _CountryCode;
        private string _CountryName;
        /// <summary>
        /// A non-empty value means the country form is editing an existing country, so
        /// AddCountryCommand calls Country_Update instead of Country_Insert. EditCountryCommand
        /// sets it; ClearCountry and the update worker empty it.
        /// </summary>
        private string _EditCountryCode;
        private bool _CountryPostalAware;
        private bool _FocusCountryCode;
        /// <summary>
        /// Caption of the country save button; it reads "Update" while _EditCountryCode is set and
        /// "Add" otherwise.
        /// </summary>
        private string _AddCountryCommandButtonName = "Add";
        private string _ImportMessageCountry;
        private bool _LoadingDatabase;
        /// <summary>
        /// When true, AddCityCommand stores the unaware marker as the city's postal code in place
        /// of whatever was typed.
        /// </summary>
        private bool _CityNotPostalAware;

        private RelayCommand _DeleteCountryCommandCommand;
        private RelayCommand _EditCountryCommandCommand;
        private RelayCommand _ExportCountryCommandCommand;
        private string _PostalCodeFormat;
        /// <summary>
        /// Kept as text for binding; AddCountryCommand parses it into PostalAware.MaxLength and
        /// uses 20 when parsing fails.
        /// </summary>
        private string _PostalCodeLength;
        private RelayCommand _AddCountryCommandCommand;
        /// <summary>
        /// GUID of the most recent country import request; UpdateImportMessage, EnableImport,
        /// ImportComplete and CancelCountryImportCommand all compare against it or send it.
        /// </summary>
        private string _ImportCountryGUID;
        #endregion

        #region States
        private string _AddStateCommandButtonName="Add";
        private ObservableCollection<State> _States;
        private bool _ImportInProgressState;
        private string _ImportMessageState;
        /// <summary>
        /// Country chosen in the state entry form; AddStateCommand takes the new state's
        /// CountryCode from it.
        /// </summary>
        private Country _StateCountry;
        private string _StateCode;
        private string _StateName;
        /// <summary>
        /// Country whose states fill the States list; its setter reloads that list.
        /// </summary>
        private Country _VisibleStateCountry;
        private bool _FocusStateCode;
        /// <summary>
        /// Database ID of the state being edited, or null when adding. When it holds a value,
        /// AddStateCommand deletes that row before inserting the form values.
        /// </summary>
        private int? _StateID;
        #endregion

        #region Cities
        private bool _ImportInProgressCity;
        private string _ImportMessageCity;
        /// <summary>
        /// Database ID of the city being edited; when it holds a value, AddCityCommand calls
        /// City_Update with it instead of City_Insert.
        /// </summary>
        private int? _CityID;
        private string _CityName;
        private string _CityPostalCode;
        /// <summary>
        /// Country filter for the city list; its setter also sets postal visibility and loads
        /// CityStates.
        /// </summary>
        private Country _VisibleCityCountry;
        /// <summary>
        /// Optional state filter that LoadCities uses when no postal code filter is entered.
        /// </summary>
        private State _VisibleCityState;
        /// <summary>
        /// States of VisibleCityCountry, filled asynchronously by LoadCityState for the city list
        /// filter.
        /// </summary>
        private ObservableCollection<State> _CityStates;
        /// <summary>
        /// States of CityCountry, filled synchronously by LoadCityEntryStates for the city entry
        /// form.
        /// </summary>
        private ObservableCollection<State> _CityEntryStates;
        private Country _CityCountry;
        private State _CityState;
        private string _AddCityCommandButtonName = "Add";
        /// <summary>
        /// Marker stored in a city's PostalCode when the city has no postal code. EditCityCommand
        /// turns it back into an empty postal code and sets CityNotPostalAware.
        /// </summary>
        public const string unaware = "ZIP_UNAWARE";

      
        /// <summary>
        /// Mirrors ZipCityLookup of the last non-null VisibleCityCountry.
        /// </summary>
        private bool _CityPostalVisible;
        private bool _CityStateVisible;
        
        /// <summary>
        /// Postal code filter for LoadCities. A non-empty value takes precedence over the state
        /// filter.
        /// </summary>
        private string _CityVisiblePostalCode;
        private bool _FocusCityName;
        private bool _CityStateEntryVisible;
        /// <summary>
        /// Rows shown in the city list; LoadCities refills this same collection instead of
        /// replacing it.
        /// </summary>
        private ObservableCollection<CityStateCountryPair> _Cities;
        private bool _FocusCityCountry;
        #endregion

        #region Lookup Settings

        /// <summary>
        /// These three lookup settings are written to the system-level LookupSettings by
        /// SaveCommand.
        /// </summary>
        private bool _LocationProviderEnabled;
        private List<string> _Providers;
        private string _SelectedProvider;

        #endregion

        #endregion

        #region Constructor/ Destructor


        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="view">Countries view</param>
        /// <param name="eventaggregator"> Passed in event aggregator</param>
        /// <param name="container">Passed in Unity container</param>
        /// <param name="logger"> Passed in client logger</param>
        /// <param name="securityRegistry">User security permissions</param>
        public CountriesViewModel(ICountriesView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base((IView)view, container, "Cities / States / Countries", "Databases", "CityStatePostalCodeViewModel", PopupWindowState.Hidden)
        {
            // The collaborators are stored for the view model's lifetime; Dispose undoes the
            // subscriptions made below with the same aggregator.
            _EventAggregator = eventaggregator;
            _Container = container;

            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // The three import handlers react only to job IDs this view model stored when it
            // requested an import, so events from other jobs pass through unchanged.
            _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _EventAggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _EventAggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            // Announces QuickLinksClosed once, at construction, with a fixed string payload.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("contry");

            // The base constructor starts the popup Hidden, so nothing loads here; data loading
            // waits for the WindowState change handled below.
            this.PropertyChanged += new PropertyChangedEventHandler(CountriesViewModel_PropertyChanged);
        }

        /// <summary>
        /// Reacts only to WindowState becoming Visible, so every reopening reloads the countries,
        /// and through them the US state and city lists. Hiding the popup triggers nothing.
        /// </summary>
        private void CountriesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Visible)
                {
                    LoadCountries();
                    LoadSettings();
                    // Testing is switched off first and on again only if ICityService resolves. If
                    // resolution throws, the exception is caught, TestingEnabled stays false and
                    // _CityService keeps whatever value it had.
                    TestingEnabled = false;
                    try
                    {
                        _CityService = _Container.Resolve<ICityService>();
                        TestingEnabled = true;
                    }

                    catch (Exception)
                    {
                      
                    }
                }
            }
        }

        #endregion

        #region import status

        /// <summary>
        /// Shows the import status message for the matching import
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload payload)
        {
            // A null payload is ignored.
            if (payload != null)
            {
                // The job ID is read before dispatching so the queued action compares a fixed
                // value.
                var id = payload.JobID;
                // BeginInvoke queues the update on the application dispatcher, so the bound
                // message properties change on the UI thread whatever thread published the status.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The branches are tried in country, state, city order; the first stored GUID
                    // equal to the job ID receives the message, and an ID matching none of them
                    // changes nothing.
                    if (id == _ImportCountryGUID)
                        ImportMessageCountry = payload.Message;
                    else if (id == _StateImportGUID)
                        ImportMessageState = payload.Message;
                    else if (id == _ImportCityGUID)
                        ImportMessageCity = payload.Message;
                }));
            }
        }

        /// <summary>
        /// Marks the matching import as running
        /// </summary>
        private void EnableImport(string id)
        {
            // Marks only the tab whose stored import GUID equals the started job's ID. The city
            // tab gets an empty message instead of a started text.
            if (id == _ImportCountryGUID)
            {
                ImportMessageCountry = "Import Started.";
                ImportInProgressCountry = true;
            }
            else if (id == _StateImportGUID)
            {
                ImportMessageState = "Import Started";
                ImportInProgressState = true;
            }
            else if (id == _ImportCityGUID)
            {
                ImportMessageCity = "";
                ImportInProgressCity = true;
            }
        }

        /// <summary>
        /// Reloads the data of the finished import
        /// </summary>
        private void ImportComplete(string id)
        {
            // Each branch reloads its own list before clearing the in-progress flag. A completed
            // country import reloads the countries, and that resets the state and city pickers to
            // US when present.
            if (id == _ImportCountryGUID)
            {
                LoadCountries();
                ImportInProgressCountry = false;
            }
            else if (id == _StateImportGUID)
            {
                LoadStates();
                ImportInProgressState = false;
            }
            else if (id == _ImportCityGUID)
            {
                LoadCities();
                ImportInProgressCity = false;
            }
        }

        #endregion

        #region properties

        #region testing properties 

        /// <summary>
        /// True only after ICityService has resolved during the latest show of the popup.
        /// </summary>
        public bool TestingEnabled
        {
            get { return _TestingEnabled; }
            set
            {
                _TestingEnabled = value;
                OnPropertyChanged("TestingEnabled");
            }
        }
        /// <summary>
        /// Holds TestCommand's results. List&lt;City&gt; raises no change events of its own, so the
        /// code assigns a new list to this property each time.
        /// </summary>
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
        /// ClearTestCommand sets this false and then true, so each clear produces a real
        /// false-to-true change for the view.
        /// </summary>
        public bool FocusTestCountry
        {
            get { return _FocusTestCountry; }
            set
            {
                _FocusTestCountry = value;
                OnPropertyChanged("FocusTestCountry");
            }
        }
        public string TestCountryCode
        {
            get { return _TestCountryCode; }
            set
            {
                _TestCountryCode = value;
                OnPropertyChanged("TestCountryCode");
            }
        }
        public string TestStateCode
        {
            get { return _TestStateCode; }
            set
            {
                _TestStateCode = value;
                OnPropertyChanged("TestStateCode");
            }
        }
        public string TestZipCode
        {
            get { return _TestZipCode; }
            set
            {
                _TestZipCode = value;
                OnPropertyChanged("TestZipCode");
            }
        }

        #endregion

        #region cities properties
        
        /// <summary>
        /// Reads "Update" after EditCityCommand loads a city that has a database ID, and "Add"
        /// after ClearCity.
        /// </summary>
        public string AddCityCommandButtonName
        {
            get { return _AddCityCommandButtonName; }
            set { _AddCityCommandButtonName = value; OnPropertyChanged("AddCityCommandButtonName"); }
        }
        /// <summary>
        /// Postal code typed in the city form. AddCityCommand requires it when CityCountry has
        /// ZipCityLookup, unless other fields fail first.
        /// </summary>
        public string CityPostalCode
        {
            get { return _CityPostalCode; }
            set { _CityPostalCode = value; OnPropertyChanged("CityPostalCode"); }
        }
        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; OnPropertyChanged("CityName"); }
        }
       
        /// <summary>
        /// Replaced only when still null; LoadCityEntryStates otherwise clears and refills the same
        /// collection.
        /// </summary>
        public ObservableCollection<State> CityEntryStates
        {
            get { return _CityEntryStates; }
            set { _CityEntryStates = value; OnPropertyChanged("CityEntryStates"); }
        }
        public bool FocusCityName
        {
            get { return _FocusCityName; }
            set { _FocusCityName = value; OnPropertyChanged("FocusCityName"); }
        }
        /// <summary>
        /// Every assignment, including null or the same country, reloads CityEntryStates
        /// synchronously. EditCityCommand depends on this order: it sets the country first and then
        /// picks the state from the refreshed list.
        /// </summary>
        public Country CityCountry
        {
            get { return _CityCountry; }
            set
            {
                _CityCountry = value;
                OnPropertyChanged("CityCountry");
                LoadCityEntryStates();
            }
        }
        /// <summary>
        /// True only when the entry country returned at least one state. AddCityCommand uses it to
        /// decide whether a state is required and whether the selected state is attached.
        /// </summary>
        public bool CityStateEntryVisible
        {
            get { return _CityStateEntryVisible; }
            set { _CityStateEntryVisible = value; OnPropertyChanged("CityStateEntryVisible"); }
        }

        /// <summary>
        /// Unlike the other loaders, this one calls the provider on the calling thread and opens no
        /// status dialog, so the state list is complete as soon as CityCountry's setter returns.
        /// </summary>
        private void LoadCityEntryStates()
        {
            if (CityEntryStates == null)
                CityEntryStates = new ObservableCollection<State>();
            // The picker is hidden and emptied before anything else, so a missing country, or a
            // country with no states, leaves it hidden and empty.
            CityStateEntryVisible = false;
            CityEntryStates.Clear();
            // A null country or an empty code leaves the list empty; whitespace is not trimmed
            // here, unlike in LoadCityState.
            if (CityCountry == null || CityCountry.Code == null || CityCountry.Code == "")
            { }
            else
            {

                var country = CityCountry.Code;
                var provider = _Container.Resolve<ILocationProvider>();
                var states = new List<State>();
                // The empty list created above is replaced by the provider's result.
                states = provider.State_Get(country);
                CityEntryStates.Clear();
                // Entry states are ordered by Name, while the filter list in LoadCityState is
                // ordered by DisplayName.
                foreach (var item in states.OrderBy(k => k.Name))
                {
                    CityEntryStates.Add(item);
                }
                if (CityEntryStates.Count > 0)
                {
                    CityStateEntryVisible = true;
                }
            }
        }

        public bool FocusCityCountry
        {
            get { return _FocusCityCountry; }
            set { _FocusCityCountry = value; OnPropertyChanged("FocusCityCountry"); }
        }
        public ObservableCollection<CityStateCountryPair> Cities
        {
            get { return _Cities; }
            set { _Cities = value; OnPropertyChanged("Cities"); }
        }
        public ObservableCollection<State> CityStates
        {
            get { return _CityStates; }
            set { _CityStates = value; OnPropertyChanged("CityStates"); }
        }
        /// <summary>
        /// Selected state in the city form. EditCityCommand sets it only when the city's state code
        /// is found in CityEntryStates; otherwise it keeps its previous value.
        /// </summary>
        public State CityState
        {
            get { return _CityState; }
            set
            {
                _CityState = value;
                OnPropertyChanged("CityState");
            }
        }
        /// <summary>
        /// State filter for the city list; setting it does not reload the list until
        /// SearchCityCommand runs.
        /// </summary>
        public State VisibleCityState
        {
            get { return _VisibleCityState; }
            set
            {
                _VisibleCityState = value;
                OnPropertyChanged("VisibleCityState");
            }
        }
        /// <summary>
        /// A null assignment stores null but leaves CityPostalVisible and CityStates as they were.
        /// A country sets postal visibility from its ZipCityLookup and starts an asynchronous
        /// CityStates load; the city list itself waits for SearchCityCommand.
        /// </summary>
        public Country VisibleCityCountry
        {
            get { return _VisibleCityCountry; }
            set
            {
                _VisibleCityCountry = value;
                OnPropertyChanged("VisibleCityCountry");
                if (value != null)
                {
                    CityPostalVisible = value.ZipCityLookup;
                    LoadCityState();
                }
            }
        }
        public bool CityPostalVisible
        {
            get { return _CityPostalVisible; }
            set { _CityPostalVisible = value; OnPropertyChanged("CityPostalVisible"); }
        }
        public bool CityStateVisible
        {
            get { return _CityStateVisible; }
            set { _CityStateVisible = value; OnPropertyChanged("CityStateVisible"); }
        }
        public string CityVisiblePostalCode
        {
            get { return _CityVisiblePostalCode; }
            set { _CityVisiblePostalCode = value; OnPropertyChanged("CityVisiblePostalCode"); }
        }
        /// <summary>
        /// Set by EnableImport and cleared by ImportComplete for the job stored in _ImportCityGUID.
        /// </summary>
        public bool ImportInProgressCity
        {
            get { return _ImportInProgressCity; }
            set { this._ImportInProgressCity = value; OnPropertyChanged("ImportInProgressCity"); }
        }
        public string ImportMessageCity
        {
            get { return _ImportMessageCity; }
            set { this._ImportMessageCity = value; OnPropertyChanged("ImportMessageCity"); }
        }

        #endregion

        #region States properties
       

        #region Country
        
        /// <summary>
        /// ClearState and EditStateCommand raise this to move focus to the state code box;
        /// ClearState first sets it false so each call is a real change.
        /// </summary>
        public bool FocusStateCode
        {
            get { return _FocusStateCode; }
            set { _FocusStateCode = value; OnPropertyChanged("FocusStateCode"); }
        }


        /// <summary>
        /// Every assignment reloads States, and a null or blank country code simply leaves the list
        /// empty.
        /// </summary>
        public Country VisibleStateCountry
        {
            get { return this._VisibleStateCountry; }
            set
            {
                this._VisibleStateCountry = value;
                this.OnPropertyChanged("VisibleStateCountry");
                LoadStates();
            }
        }
        public string StateName
        {
            get { return this._StateName; }
            set { this._StateName = value; OnPropertyChanged("StateName"); }
        }

        public string StateCode
        {
            get { return this._StateCode; }
            set { this._StateCode = value; OnPropertyChanged("StateCode"); }
        }

        /// <summary>
        /// Used only by the entry form. Changing it does not reload the States list, which follows
        /// VisibleStateCountry.
        /// </summary>
        public Country StateCountry
        {
            get { return this._StateCountry; }
            set { this._StateCountry = value; OnPropertyChanged("StateCountry"); }
        }
        public string ImportMessageState
        {
            get { return _ImportMessageState; }
            set { this._ImportMessageState = value; OnPropertyChanged("ImportMessageState"); }
        }
        public bool ImportInProgressState
        {
            get { return _ImportInProgressState; }
            set { this._ImportInProgressState = value; OnPropertyChanged("ImportInProgressState"); }
        }
        #endregion


        #endregion

        #region Countries

        /// <summary>
        /// Set to a fixed text by EnableImport and to status texts by UpdateImportMessage for the
        /// country import job.
        /// </summary>
        public string ImportMessageCountry
        {
            get { return _ImportMessageCountry; }
            set { this._ImportMessageCountry = value; OnPropertyChanged("ImportMessageCountry"); }
        }
        #region Methods


        /// <summary>
        /// Clears out the country stuff
        /// </summary>
        private void ClearCountry()
        {
            // Focus is set false before the fields reset and true at the end, so the view sees a
            // change and can return focus to the country code box.
            FocusCountryCode = false;
            // Emptying the edit code puts AddCountryCommand back into insert mode.
            _EditCountryCode = "";
            AddCountryCommandButtonName = "Add";
            CountryCode = "";
            CountryName = "";
            CountryPostalAware = false;
            FocusCountryCode = true;
            PostalCodeLength = "";
            PostalCodeFormat = "";
        }




        #endregion

        #region properties
       
        public bool FocusCountryCode
        {
            get { return _FocusCountryCode; }
            set { _FocusCountryCode = value; OnPropertyChanged("FocusCountryCode"); }
        }
        /// <summary>
        /// Bound to the country's ZipCityLookup flag; AddCountryCommand also copies it into
        /// PostalAware.Enabled.
        /// </summary>
        public bool CountryPostalAware
        {
            get { return _CountryPostalAware; }
            set { _CountryPostalAware = value; OnPropertyChanged("CountryPostalAware"); }
        }
        /// <summary>
        /// Set by EditCityCommand when a stored city carries the unaware marker, and reset by
        /// ClearCity.
        /// </summary>
        public bool CityNotPostalAware
        {
            get { return _CityNotPostalAware; }
            set { _CityNotPostalAware = value; OnPropertyChanged("CityNotPostalAware"); }
        }

       

        public string AddCountryCommandButtonName
        {
            get { return _AddCountryCommandButtonName; }
            set { _AddCountryCommandButtonName = value; OnPropertyChanged("AddCountryCommandButtonName"); }
        }
        public string CountryName
        {
            get { return _CountryName; }
            set { _CountryName = value; OnPropertyChanged("CountryName"); }
        }

        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; OnPropertyChanged("CountryCode"); }
        }
        /// <summary>
        /// LoadCountries clears and refills this collection, and the Edit commands look countries
        /// up in it by code.
        /// </summary>
        public ObservableCollection<Country> Countries
        {
            get { return _Countries; }
            set { _Countries = value; OnPropertyChanged("Countries"); }
        }
        public bool ImportInProgressCountry
        {
            get { return _ImportInProgressCountry; }
            set { this._ImportInProgressCountry = value; OnPropertyChanged("ImportInProgressCountry"); }
        }

        /// <summary>
        /// True from the start of LoadCountries until its completion handler has refilled the list.
        /// </summary>
        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set { this._LoadingDatabase = value; OnPropertyChanged("LoadingDatabase"); }
        }

        /// <summary>
        /// Load all countries
        /// </summary>
        private void LoadCountries()
        {
            // The loading flag goes up on the UI thread before the worker starts, and the
            // completion handler lowers it.
            LoadingDatabase = true;
            var bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // The same GUID opens the status dialog here and closes it in the completion handler,
            // which pairs the two events for this job.
            var processID = System.Guid.NewGuid().ToString();

            OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Countries", Title = "Loading Countries" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);




            // The provider is resolved on the calling thread, so the worker only runs Country_Get.
            var pro = _Container.Resolve<ILocationProvider>();
            // Closed over by both handlers. DoWork replaces it with the provider's list, and
            // RunWorkerCompleted reads it afterwards. If Country_Get throws, the list stays empty,
            // so the grid is emptied and the dialog still closes.
            List<Country> countries = new List<Country>();

            bw.DoWork += (s, args) =>
            {
                countries = pro.Country_Get();
            };
            bw.RunWorkerCompleted += (s, args) =>
                {
                    // The dialog is closed first, before the collection is rebuilt.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    if (Countries == null)
                        Countries = new ObservableCollection<Country>();
                    // Clearing and refilling keeps the same collection instance, so bindings that
                    // already hold it see the new rows.
                    Countries.Clear();
                    // Countries are listed in code order.
                    foreach (Country c in countries.OrderBy(k => k.Code))
                    {
                        Countries.Add(c);
                    }
                    // The US defaults apply only when a country coded "US" exists.
                    // VisibleCityCountry starts the CityStates load, VisibleStateCountry reloads
                    // States, and CityCountry reloads the entry states synchronously. Without a US
                    // entry, every picker keeps its earlier value.
                    if (Countries.Count(k => k.Code == "US") > 0)
                    {

                        VisibleCityCountry = Countries.FirstOrDefault(k => k.Code == "US");
                        VisibleStateCountry = Countries.FirstOrDefault(k => k.Code == "US");

                        StateCountry = Countries.FirstOrDefault(k => k.Code == "US");
                        CityCountry = Countries.FirstOrDefault(k => k.Code == "US");
                    }
                    LoadingDatabase = false;
                };
            
            bw.RunWorkerAsync();

        }


        #endregion

        #endregion


        #endregion

        #region commands

        #region Countries


        /// <summary>
        /// Delete country
        /// </summary>
        public ICommand DeleteCountryCommand
        {
            get
            {
                // Each command property builds its RelayCommand on first access and returns the
                // same instance afterwards; its can-execute delegate is fixed to true.
                if (_DeleteCountryCommandCommand == null)
                {
                    _DeleteCountryCommandCommand = new RelayCommand(
                        param =>
                        {
                            // A parameter that is not a Country does nothing.
                            if (param is Country)
                            {
                                Country currentCountry = (Country)param;
                                var provider = _Container.Resolve<ILocationProvider>();

                                var bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;
                                var processID = System.Guid.NewGuid().ToString();

                                // The country's code appears in the status text, and the GUID ties
                                // this dialog to its closing event.
                                OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Deleting Country: " + currentCountry.Code, Title = "Deleting Country" };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);


                                bw.DoWork += (s, args) =>
                                {
                                    // Countries are deleted by code, not by a database ID.
                                    provider.Country_Delete(currentCountry.Code);
                                };
                                bw.RunWorkerCompleted += (s, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                    // The row leaves the bound list only in the completion
                                    // handler, after the worker has finished, unlike states and
                                    // cities, which are removed before their workers start.
                                    Countries.Remove(currentCountry);
                                };
                                bw.RunWorkerAsync();
                            }
                        }, param => true);
                }
                return _DeleteCountryCommandCommand;
            }
        }
        /// <summary>
        /// Edit Country command
        /// </summary>
        public ICommand EditCountryCommand
        {
            get
            {
                if (_EditCountryCommandCommand == null)
                {
                    _EditCountryCommandCommand = new RelayCommand(
                        param =>
                        {
                            // A parameter that is not a Country does nothing.
                            if (param is Country)
                            {
                                Country currentCountry = (Country)param;
                                // Clearing first matters: without it, the postal length and format
                                // of a previously edited country would stay in the form when this
                                // country has no postal data.
                                ClearCountry();
                                CountryCode = currentCountry.Code;
                                CountryName = currentCountry.Name;
                                CountryPostalAware = currentCountry.ZipCityLookup;
                                // The postal fields are filled only when lookup is on and
                                // PostalAware is present; otherwise ClearCountry has left them
                                // empty.
                                if (CountryPostalAware && currentCountry.PostalAware != null)
                                {
                                    PostalCodeFormat = currentCountry.PostalAware.Format;
                                    // MaxLength is shown as text; AddCountryCommand parses it
                                    // back, so a value of 10 appears as "10" and is saved as 10.
                                    PostalCodeLength = currentCountry.PostalAware.MaxLength.ToString();
                                }
                                FocusCountryCode = true;
                                // Storing the code switches AddCountryCommand to Country_Update,
                                // and the caption below shows that mode.
                                _EditCountryCode = currentCountry.Code;
                                AddCountryCommandButtonName = "Update";
                            }
                        }, param => true);
                }
                return _EditCountryCommandCommand;
            }
        }
        /// <summary>
        /// Export Country Command
        /// </summary>
        public ICommand ExportCountryCommand
        {
            get
            {
                if (_ExportCountryCommandCommand == null)
                {
                    _ExportCountryCommandCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                //Export
                                var toExport = new System.Collections.Generic.List<object>();
                                // Exports every loaded country as a Country object, not a
                                // selection; the list is read from the backing field.
                                foreach (Country item in this._Countries)
                                {
                                    toExport.Add(item);
                                }
                                var payload = new ExportEvent();
                                // Only ItemsToExport is filled: the data table and single-item
                                // slots are null and the object type is ObjectList, with Country
                                // given as the item type.
                                payload.DataTableToExport = null;
                                payload.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                                payload.ExportType = typeof(Country);
                                payload.ItemsToExport = toExport;
                                payload.ItemToExport = null;
                                _EventAggregator.GetEvent<ExportRequested>().Publish(payload);
                            }
                            catch (Exception ex)
                            {
                                // The exception's message is read into a local and the exception
                                // goes no further.
                                var message = ex.Message.ToString();
                            }
                        }, param => true);

                }
                return _ExportCountryCommandCommand;
            }
        }
        /// <summary>
        /// Country postal code length, for validation
        /// </summary>
        public string PostalCodeLength
        {
            // Free text; AddCountryCommand falls back to 20 when it is not a valid integer.
            get { return _PostalCodeLength; }
            set { _PostalCodeLength = value; OnPropertyChanged("PostalCodeLength"); }
        }
        /// <summary>
        ///  Country postal code format
        /// </summary>
        public string PostalCodeFormat
        {
            get { return _PostalCodeFormat; }
            set { _PostalCodeFormat = value; OnPropertyChanged("PostalCodeFormat"); }
        }

        /// <summary>
        /// Add a country
        /// </summary>
        public ICommand AddCountryCommand
        {
            get
            {
                if (_AddCountryCommandCommand == null)
                {
                    _AddCountryCommandCommand = new RelayCommand(
                        param =>
                        {
                            // All validation failures are gathered into one message, so the user
                            // sees every missing field at once.
                            var errormessage = "";
                            var requiredFields = "The following fields are required:\n";
                            // The length check uses the trimmed code. "USA" fails (length 3) and
                            // "U" passes, but the Country saved later receives the untrimmed field
                            // value.
                            if (_CountryCode == null || _CountryCode.Trim() == "" || _CountryCode.Trim().Length > 2)
                            {
                                errormessage += "Country Code (Must be 2 characters)" + "\n";
                            }
                            if (_CountryName == null || _CountryName.Trim() == "")
                            {
                                errormessage += "Country Name" + "\n";
                            }

                            // With only the name missing, for example, the message shown is the
                            // required-fields header followed by "Country Name" on its own line,
                            // and nothing is saved.
                            if (errormessage.Length > 0)
                            {
                                errormessage = requiredFields + errormessage;
                                PriraVik.Client.Infrastructure.Message showMessage = new Message { Title = "Error", MessageContents = errormessage };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(showMessage);
                            }
                            else
                            {
                                // This try covers only the setup on the UI thread, such as
                                // resolving the provider and opening the dialog. Exceptions thrown
                                // inside DoWork come back through args.Error instead.
                                try
                                {
                                    var provider = _Container.Resolve<ILocationProvider>();
                                    var bw = new BackgroundWorker();
                                    bw.WorkerReportsProgress = true;
                                    bw.WorkerSupportsCancellation = true;
                                    var processID = System.Guid.NewGuid().ToString();
                                    OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Updating Countries", Title = "Updating Countries" };
                                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);
                                    bw.DoWork += (s1, args) =>
                                    {
                                        // The Country is built inside DoWork, so it takes the form
                                        // fields as they are when the worker runs.
                                        var c = new Country();
                                        c.Code = _CountryCode;
                                        c.Name = _CountryName;
                                        c.ZipCityLookup = _CountryPostalAware;
                                        // TryParse sets i to 0 when it fails, so the fallback is
                                        // assigned again. "" gives 20, "abc" gives 20 and "9"
                                        // gives 9.
                                        int i = 20;
                                        if (!int.TryParse(_PostalCodeLength, out i))
                                            i = 20;
                                        // PostalAware is created even when lookup is off; its
                                        // Enabled flag then carries false.
                                        c.PostalAware = new PostalAware();
                                        c.PostalAware.Enabled = _CountryPostalAware;
                                        c.PostalAware.Format = _PostalCodeFormat;
                                        c.PostalAware.MaxLength = i;
                                        // Update mode is chosen by a non-empty edit code. The code
                                        // is emptied on the worker right after the update, so the
                                        // next save inserts.
                                        if (_EditCountryCode != null && _EditCountryCode != "")
                                        {

                                            provider.Country_Update(c);
                                            _EditCountryCode = "";
                                        }
                                        else
                                        {
                                            provider.Country_Insert(c);
                                        }

                                    }
                                    ;
                                    bw.RunWorkerCompleted += (s1, args) =>
                                    {
                                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                        // On error, the message is shown and the handler returns
                                        // before the reload and clear, so the form keeps what the
                                        // user entered.
                                        if (args.Error != null)
                                        {
                                            PriraVik.Client.Infrastructure.Message showError = new Message { Title = "Error", MessageContents = args.Error.Message };
                                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(showError);
                                            return;
                                        }
                                        // After a successful save, the list is reloaded, which
                                        // also resets the pickers to US, and the form is cleared.
                                        LoadCountries();
                                        ClearCountry();
                                    };
                                    bw.RunWorkerAsync();
                                }
                                catch (Exception ex)
                                {
                                    PriraVik.Client.Infrastructure.Message showMessage = new Message { Title = "Error", MessageContents = ex.Message };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(showMessage);
                                }
                            }
                        }, param => true);
                }
                return _AddCountryCommandCommand;
            }
        }

        /// <summary>
        /// Import countries
        /// </summary>
        public ICommand ImportCountryCommand
        {
            get
            {
                if (_ImportCountryCommandCommand == null)
                {
                    _ImportCountryCommandCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {

                                // The import is described by its row model type, a target name, a
                                // non-blocking flag and a storage provider resolved from the
                                // container.
                                var payload = new ImportEvent();
                                payload.ImportDataType = typeof(PriraVik.Desktop.Databases.Models.CountryImportModel);
                                payload.ImportableDatabase = "Countries";
                                payload.WaitForExitBlockingMessage = false;
                                payload.StorageProvider = _Container.Resolve<CountryImport>();
                                // The GUID is stored before Publish, so any ImportStarted, status
                                // or completed event for this job is recognised even if it arrives
                                // during the Publish call.
                                this._ImportCountryGUID = payload.ImportGUID;
                                _EventAggregator.GetEvent<ImportRequested>().Publish(payload);

                            }
                            catch (Exception ex)
                            {
                                // Failures while building or publishing the request are caught
                                // here, and only their message is read.
                                var message = ex.Message.ToString();
                            }
                        }, param => true);
                }
                return _ImportCountryCommandCommand;
            }
        }
        private RelayCommand _ImportCountryCommandCommand;
        /// <summary>
        /// CLear country info
        /// </summary>
        public ICommand ClearCountryCommand
        {
            get
            {
                if (_ClearCountryCommandCommand == null)
                {
                    _ClearCountryCommandCommand = new RelayCommand(
                        param =>
                        {
                            // The same reset that runs after a successful save and at the start of
                            // an edit.
                            ClearCountry();

                        }, param => true);

                }
                return _ClearCountryCommandCommand;
            }
        }

        /// <summary>
        /// Cancel country import
        /// </summary>
        public ICommand CancelCountryImportCommand
        {
            get
            {
                if (_CancelCountryImportCommandCommand == null)
                {
                    _CancelCountryImportCommandCommand = new RelayCommand(
                        param =>
                        {
                            // Both events carry the stored GUID of the latest country import, so
                            // only that job is cancelled and only its status dialog is closed.
                            _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportCountryGUID);
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportCountryGUID });
                        }, param => true);
                }
                return _CancelCountryImportCommandCommand;
            }
        }
        private RelayCommand _ClearCountryCommandCommand;
        private RelayCommand _CancelCountryImportCommandCommand;
        #endregion

        #region States

        #region Attributes
        /// <summary>
        /// LoadStates clears and refills this collection, and DeleteStateCommand removes rows from
        /// it.
        /// </summary>
        public ObservableCollection<State> States
        {
            get { return this._States; }
            set { this._States = value; OnPropertyChanged("States"); }
        }

        private RelayCommand _CancelStateImportCommand;
        /// <summary>
        /// Cancel state import command
        /// </summary>
        public ICommand CancelStateImportCommand
        {
            get
            {
                if (_CancelStateImportCommand == null)
                {
                    _CancelStateImportCommand = new RelayCommand(
                        param =>
                        {
                            // Uses the latest state import's GUID for both the import cancellation
                            // and the status dialog.
                            _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_StateImportGUID);
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _StateImportGUID });
                        }, param => true);
                }
                return _CancelStateImportCommand;
            }
        }

        private RelayCommand _EditStateCommand;
        /// <summary>
        /// Update or Edit command
        /// </summary>
        public ICommand EditStateCommand
        {
            get
            {
                if (_EditStateCommand == null)
                {
                    _EditStateCommand = new RelayCommand(
                        param =>
                        {
                            // A parameter that is not a State does nothing.
                            if (param is State)
                            {
                                var currentState = (State)param;
                                // The ID is kept so that the next save replaces this row; a state
                                // without an ID leaves _StateID null, and saving then inserts.
                                _StateID = currentState.DatabaseID;
                                AddStateCommandButtonName = "Update";
                                // The entry country follows the state only when that country is in
                                // the loaded Countries; otherwise the previous StateCountry stays.
                                if (Countries.Count(k => k.Code == currentState.CountryCode) > 0)
                                {
                                    StateCountry = Countries.FirstOrDefault(k => k.Code == currentState.CountryCode);
                                }
                                StateCode = currentState.Code;
                                StateName = currentState.Name;
                                FocusStateCode = true;
                            }
                        }, param => true);
                }
                return _EditStateCommand;
            }
        }
        private RelayCommand _DeleteStateCommand;
        /// <summary>
        /// Delete state command
        /// </summary>
        public ICommand DeleteStateCommand
        {
            get
            {
                if (_DeleteStateCommand == null)
                {
                    _DeleteStateCommand = new RelayCommand(
                        param =>
                        {
                            if (param is State)
                            {
                                var currentState = (State)param;
                                // The row is removed from the list before the worker starts, so it
                                // disappears at once.
                                States.Remove(currentState);



                                var provider = _Container.Resolve<ILocationProvider>();
                                var bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;
                                var processID = System.Guid.NewGuid().ToString();
                                OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Deleting States", Title = "Deleting States" };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);
                                bw.DoWork += (s, args) =>
                                {
                                    // A state without a database ID leaves the list without any
                                    // provider call.
                                    if (currentState.DatabaseID.HasValue)
                                        provider.State_Delete(currentState.DatabaseID.Value);
                                }
                                ;
                                bw.RunWorkerCompleted += (s, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                };
                                bw.RunWorkerAsync();
                            }
                        }, param => true);
                }
                return _DeleteStateCommand;
            }
        }
        private RelayCommand _AddStateCommand;

        /// <summary>
        /// Add state command
        /// </summary>
        public ICommand AddStateCommand
        {
            get
            {
                if (_AddStateCommand == null)
                {
                    _AddStateCommand = new RelayCommand(
                        param =>
                        {
                            var errormessage = "";
                            var requiredFields = "The following fields are required:\n";
                            // The three checks run independently, so all missing fields are
                            // reported together.
                            if (StateCountry == null || StateCountry.Code == null || StateCountry.Code.Trim() == "")
                                errormessage += "Country/Territory" + "\n";
                            if (StateCode == null || StateCode.Trim() == "")
                                errormessage += "State Code" + "\n";
                            if (StateName == null || StateName.Trim() == "")
                                errormessage += "State Name" + "\n";
                            if (errormessage.Length > 0)
                            {
                                errormessage = requiredFields + errormessage;
                                PriraVik.Client.Infrastructure.Message showMessage = new Message { Title = "Error", MessageContents = errormessage };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(showMessage);
                            }
                            else
                            {


                                var provider = _Container.Resolve<ILocationProvider>();
                                var bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;
                                var processID = System.Guid.NewGuid().ToString();
                                OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Deleting States", Title = "Deleting States" };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);
                                // The State is built on the UI thread from the current form values
                                // before the worker starts.
                                var st = new State();
                                st.Code = StateCode;
                                st.CountryCode = StateCountry.Code;
                                st.Name = StateName;
                                bw.DoWork += (s1, args) =>
                                {
                                    // An edit is carried out as State_Delete of the stored ID
                                    // followed by State_Insert of the form values. The state's ID
                                    // after an edit is whatever the insert produces.
                                    if (_StateID.HasValue)
                                        provider.State_Delete(_StateID.Value);
                                    provider.State_Insert(st);
                                }
                                ;
                                bw.RunWorkerCompleted += (s1, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                    // The reload uses VisibleStateCountry, so a state saved under
                                    // a different entry country does not appear in the current
                                    // list. ClearState then returns the form to Add mode.
                                    LoadStates();
                                    ClearState();
                                };
                                bw.RunWorkerAsync();



                            }
                        }, param => true);
                }
                return _AddStateCommand;
            }
        }
        private RelayCommand _ImportStateCommand;
        /// <summary>
        /// Import state command
        /// </summary>
        public ICommand ImportStateCommand
        {
            get
            {
                if (_ImportStateCommand == null)
                {
                    _ImportStateCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {

                                var payload = new ImportEvent();
                                // StateImportModel is also the row type ExportStateCommand
                                // produces, so an exported file has the same shape the import
                                // expects.
                                payload.ImportDataType = typeof(PriraVik.Desktop.Databases.Models.StateImportModel);
                                payload.ImportableDatabase = "States";
                                payload.WaitForExitBlockingMessage = false;
                                payload.StorageProvider = _Container.Resolve<StateImport>();
                                // Stored before Publish for the same reason as the country import
                                // GUID.
                                this._StateImportGUID = payload.ImportGUID;

                                _EventAggregator.GetEvent<ImportRequested>().Publish(payload);

                            }
                            catch (Exception ex)
                            {
                                var message = ex.Message.ToString();
                            }


                        }, param => true);
                }
                return _ImportStateCommand;
            }
        }
        /// <summary>
        /// Null until the first state import is requested.
        /// </summary>
        private string _StateImportGUID;
        private RelayCommand _ExportStateCommand;
        /// <summary>
        /// Export state command
        /// </summary>
        public ICommand ExportStateCommand
        {
            get
            {
                if (_ExportStateCommand == null)
                {
                    _ExportStateCommand = new RelayCommand(
                        param =>
                        {
                            // Each loaded state is converted to a StateImportModel, with Code
                            // going into StateCode, to match the import row type.
                            var toExport = new System.Collections.Generic.List<object>();
                            foreach (State item in this._States)
                            {
                                var s = new StateImportModel();
                                s.CountryCode = item.CountryCode;
                                s.Name = item.Name;
                                s.StateCode = item.Code;
                                toExport.Add(s);
                            }
                            var payload = new ExportEvent();
                            payload.DataTableToExport = null;
                            payload.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                            payload.ExportType = typeof(StateImportModel);
                            payload.ItemsToExport = toExport;
                            payload.ItemToExport = null;
                            _EventAggregator.GetEvent<ExportRequested>().Publish(payload);

                        }, param => true);
                }
                return _ExportStateCommand;
            }
        }
        private RelayCommand _ClearStateCommand;
        /// <summary>
        /// Clear state info
        /// </summary>
        public ICommand ClearStateCommand
        {
            get
            {
                if (_ClearStateCommand == null)
                {
                    _ClearStateCommand = new RelayCommand(
                        param =>
                        {
                            // ClearState keeps StateCountry, so several states can be entered for
                            // one country in a row.
                            ClearState();
                        }, param => true);
                }
                return _ClearStateCommand;
            }
        }
        #endregion

        #region methods



        /// <summary>
        /// Clears out the state 
        /// </summary>
        private void ClearState()
        {
            // Focus goes false and then true so the view sees a change; clearing _StateID returns
            // saving to insert mode.
            FocusStateCode = false;
            _StateID = null;
            StateCode = "";
            StateName = "";
            AddStateCommandButtonName = "Add";
            FocusStateCode = true;
        }




        /// <summary>
        /// Loads all states for a country
        /// </summary>
        private void LoadStates()
        {
            // The list is emptied at once, so states of the previous country vanish even when no
            // load follows.
            if (States == null)
                States = new ObservableCollection<State>();
            States.Clear();

            // A missing or blank country ends the method here, before any status dialog opens.
            if (VisibleStateCountry == null || VisibleStateCountry.Code == null || VisibleStateCountry.Code.Trim() == "")
            {
                return;
            }
            var provider = _Container.Resolve<ILocationProvider>();
            // The code is copied into a local so the worker uses the country chosen at call time.
            var country = VisibleStateCountry.Code;

            var bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            var processID = System.Guid.NewGuid().ToString();

            OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading States", Title = "Loading States" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);

            var states = new List<State>();
            bw.DoWork += (s, args) =>
            {
                states = provider.State_Get(country);
            };
            bw.RunWorkerCompleted += (s, args) =>
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    // Results are added in Name order after the dialog closes.
                    foreach (var item in states.OrderBy(k => k.Name))
                    {
                        States.Add(item);
                    }
                };
            
            bw.RunWorkerAsync();
          
           
           
        }
        #endregion

        #region properties
       
        /// <summary>
        /// Reads "Update" while _StateID is set by EditStateCommand and "Add" after ClearState.
        /// </summary>
        public string AddStateCommandButtonName
        {
            get { return _AddStateCommandButtonName; }
            set { _AddStateCommandButtonName = value; OnPropertyChanged("AddStateCommandButtonName"); }
        }
       
       
        #endregion

        #endregion

        #region Cities
        #region commands

        private RelayCommand _CancelCityImportCommand;
        public ICommand CancelCityImportCommand
        {
            get
            {
                if (_CancelCityImportCommand == null)
                {
                    _CancelCityImportCommand = new RelayCommand(
                        param =>
                        {
                            // _ImportCityGUID starts as an empty string, so before any city import
                            // both events carry "".
                            _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportCityGUID);
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportCityGUID });
                        }, param => true);
                }
                return _CancelCityImportCommand;
            }
        }
        private RelayCommand _ClearCityCommand;
        public ICommand ClearCityCommand
        {
            get
            {
                if (_ClearCityCommand == null)
                {
                    _ClearCityCommand = new RelayCommand(
                        param =>
                        {
                            // Resets the city form fields but keeps the chosen country and state.
                            ClearCity();
                        }, param => true);
                }
                return _ClearCityCommand;
            }
        }
        private RelayCommand _ExportCityCommand;
        public ICommand ExportCityCommand
        {
            get
            {
                if (_ExportCityCommand == null)
                {
                    _ExportCityCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                var toExport = new System.Collections.Generic.List<object>();
                                // Each row is flattened to a CityModel, the same type
                                // ImportCityCommand imports. A city stored with the unaware marker
                                // is exported with that marker as its postal code.
                                foreach (CityStateCountryPair item in this._Cities)
                                {
                                    // This reads Country.Code and State.Code; a row with a null
                                    // country or state throws, and the catch below takes the
                                    // exception.
                                    var cityStateCountry = new CityModel { CityName = item.CityName, CountryCode = item.Country.Code, PostalCode = item.PostalCode, StateCode = item.State.Code };
                                    toExport.Add(cityStateCountry);
                                }
                                var payload = new ExportEvent();
                                payload.DataTableToExport = null;
                                payload.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                                payload.ExportType = typeof(CityModel);
                                payload.ItemsToExport = toExport;
                                payload.ItemToExport = null;
                                _EventAggregator.GetEvent<ExportRequested>().Publish(payload);
                            }
                            catch (Exception ex)
                            {
                                var message = ex.Message.ToString();
                            }
                        }, param => true);

                }
                return _ExportCityCommand;
            }
        }
        private RelayCommand _DeleteCityCommand;
        public ICommand DeleteCityCommand
        {
            get
            {
                if (_DeleteCityCommand == null)
                {
                    _DeleteCityCommand = new RelayCommand(
                        param =>
                        {
                            // A parameter that is not a CityStateCountryPair does nothing.
                            if (param is CityStateCountryPair)
                            {
                                var pair = (CityStateCountryPair)param;
                                var provider = _Container.Resolve<ILocationProvider>();
                                // The row leaves the list before the worker starts, as with
                                // states.
                                Cities.Remove(pair);
                                var bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;
                                var processID = System.Guid.NewGuid().ToString();
                                OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Deleting City", Title = "Deleting City" };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);
                                bw.DoWork += (s, args) =>
                                {
                                    // A city without a database ID is removed only from the list.
                                    if (pair.DatabaseID.HasValue)
                                        provider.City_Delete(pair.DatabaseID.Value);
                                }
                                ;
                                bw.RunWorkerCompleted += (s, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                };
                                bw.RunWorkerAsync();
                            }
                        }, param => true);
                }
                return _DeleteCityCommand;
            }
        }
        private RelayCommand _SearchCityCommand;
        public ICommand SearchCityCommand
        {
            get
            {
                if (_SearchCityCommand == null)
                {
                    _SearchCityCommand = new RelayCommand(
                        param =>
                        {
                            // Runs LoadCities with the current filters: postal code first, then
                            // state, then country.
                            LoadCities();
                        }, param => true);
                }
                return _SearchCityCommand;
            }
        }
        private RelayCommand _EditCityCommand;
        public ICommand EditCityCommand
        {
            get
            {
                if (_EditCityCommand == null)
                {
                    _EditCityCommand = new RelayCommand(
                        param =>
                        {
                            // The form is cleared before the type check, so even an invalid
                            // parameter resets it.
                            ClearCity();
                            if (param is CityStateCountryPair)
                            {
                                var item = (CityStateCountryPair)param;
                                if (Countries != null && item.Country != null && Countries.Count(k => k.Code == item.Country.Code) > 0)
                                {
                                    // Setting CityCountry reloads CityEntryStates synchronously,
                                    // and the state lookup further down relies on that refreshed
                                    // list.
                                    CityCountry = Countries.FirstOrDefault(k => k.Code == item.Country.Code);
                                }
                                CityName = item.CityName;
                                CityPostalCode = item.PostalCode;
                                // The unaware marker is shown as an empty postal code with the
                                // not-postal-aware flag set, and AddCityCommand turns it back into
                                // the marker.
                                if (item.PostalCode == unaware)
                                {
                                    CityPostalCode = "";
                                    CityNotPostalAware = true;
                                }
                                // A city without an ID keeps Add mode, so saving it inserts a new
                                // row.
                                if (item.DatabaseID.HasValue)
                                {
                                    _CityID = item.DatabaseID.Value;
                                    AddCityCommandButtonName = "Update";
                                }
                                // The state is matched by code among the entry states of the newly
                                // set country.
                                if (CityEntryStates != null && item.State != null && CityEntryStates.Count(k => k.Code == item.State.Code) > 0)
                                {
                                    CityState = CityEntryStates.FirstOrDefault(k => k.Code == item.State.Code);
                                }
                                FocusCityName = true;
                            }

                        }, param => true);
                }
                return _EditCityCommand;
            }
        }
        private RelayCommand _AddCityCommand;
        public ICommand AddCityCommand
        {
            get
            {
                if (_AddCityCommand == null)
                {
                    _AddCityCommand = new RelayCommand(
                        param =>
                        {
                            var errormessage = "";
                            var requiredFields = "The following fields are required:\n";
                            // All checks append to one message, so every missing field is listed
                            // together.
                            if (CityCountry == null || CityCountry.Code == null || CityCountry.Code == "")
                            {
                                errormessage += "Country/Territory" + "\n";
                            }
                            // A state is required only when the entry state picker is visible and
                            // CityStates, the filter list for VisibleCityCountry, holds at least
                            // one state.
                            if (CityStateEntryVisible )
                                if ( CityStates != null && CityStates.Count > 0 && (CityState == null || CityState.Code == null || CityState.Code == ""))
                            errormessage += "State" + "\n";
                            // A postal code is required when the entry country has ZipCityLookup
                            // on; whitespace counts as missing.
                            if (CityCountry != null && CityCountry.ZipCityLookup && (CityPostalCode == null || CityPostalCode.Trim() == ""))
                                errormessage += "Postal Code" + "\n";
                            if (CityName == null || CityName.Trim() == "")
                                errormessage += "City Name" + "\n";

                            if (errormessage.Length > 0)
                            {
                                errormessage = requiredFields + errormessage;
                                PriraVik.Client.Infrastructure.Message showMessage = new Message { Title = "Error", MessageContents = errormessage };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(showMessage);
                            }
                            else
                            {
                                // The pair is built on the UI thread from the form before the
                                // worker starts.
                                var city = new CityStateCountryPair();
                                city.CityName = CityName;
                                city.Country = CityCountry;
                                // With no state picker showing, an empty State object is attached
                                // instead of the selection.
                                if (CityStateEntryVisible)
                                    city.State = CityState;
                                else
                                    city.State = new State(); // no postal aware states anymore.
                                city.PostalCode = CityPostalCode;
                                city.DatabaseID = _CityID;
                                // The marker replaces any typed postal code when the
                                // not-postal-aware flag is set.
                                if (CityNotPostalAware)
                                {
                                    city.PostalCode = unaware;
                                }
                                var provider = _Container.Resolve<ILocationProvider>();
                                var bw = new BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = true;
                                var processID = System.Guid.NewGuid().ToString();
                                OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Updating city", Title = "Updating city" };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);
                                bw.DoWork += (s1, args) =>
                                {
                                    // A stored ID means an update of that row; otherwise a new row
                                    // is inserted.
                                    if (_CityID.HasValue)
                                        provider.City_Update(city, _CityID.Value);
                                    else
                                        provider.City_Insert(city);

                                }
                                ;
                                bw.RunWorkerCompleted += (s1, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                    // The list reloads with the current filters and the form
                                    // returns to Add mode.
                                    LoadCities();
                                    ClearCity();
                                };
                                bw.RunWorkerAsync();
                            }

                        }, param => true);
                }
                return _AddCityCommand;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// The country and state selections are kept, so the next city can be entered for the same
        /// place.
        /// </summary>
        private void ClearCity()
        {
            FocusCityName = false;
            _CityID = null;
            AddCityCommandButtonName = "Add";
            CityName = "";
            CityPostalCode = "";
            FocusCityName = true;
            CityNotPostalAware = false;
        }
        
       

        private void LoadCityState()
        {
            // The filter states are emptied at once, before the asynchronous load.
            if (CityStates == null)
                CityStates = new ObservableCollection<State>();
            CityStates.Clear();
            string country = "";
            // A missing or blank country hides the state filter, and no load starts.
            if (VisibleCityCountry == null || VisibleCityCountry.Code == null || VisibleCityCountry.Code.Trim() == "")
            {
                CityStateVisible = false;
            }
            else
            {

                country = VisibleCityCountry.Code;
                var states=new List<State>();
                var provider = _Container.Resolve<ILocationProvider>();
                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                var processID = System.Guid.NewGuid().ToString();

                OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading States", Title = "Loading States" };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);

                bw.DoWork += (s, args) =>
                {
                    states = provider.State_Get(country);
                };
                bw.RunWorkerCompleted += (s, args) =>
                    {
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                        // The filter picker shows only when the country has at least one state,
                        // and the states are listed in DisplayName order.
                        if (states.Count > 0)
                        {
                            CityStateVisible = true;
                            CityStates.Clear();
                            foreach (var item in states.OrderBy(k => k.DisplayName))
                            {
                                CityStates.Add(item);
                            }
                        }
                        else
                        {
                            CityStateVisible = false;
                        }
                    };
                
                    bw.RunWorkerAsync();

            }
        }
        /// <summary>
        /// The filters are read into locals on the UI thread, so the worker's query uses the values
        /// present when the search started.
        /// </summary>
        private void LoadCities()
        {
            if (Cities == null)
                Cities = new ObservableCollection<CityStateCountryPair>();
            var postalCode = CityVisiblePostalCode;
            // With no filter country, the search falls back to "US".
            var country = "US";
            var state = "";
            if (VisibleCityCountry != null && VisibleCityCountry.Code != null)
                country = VisibleCityCountry.Code;
            if (VisibleCityState != null && VisibleCityState.Code != null)
                state = VisibleCityState.Code;
            // A null postal filter is treated as empty, so the search falls through to the state
            // or country query.
            if (postalCode == null)
                postalCode = "";
            var provider = _Container.Resolve<ILocationProvider>();
            var cities = new List<CityStateCountryPair>();
            // The visible rows are cleared at once, and the results are appended when the worker
            // completes.
            Cities.Clear();
            var bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            var processID = System.Guid.NewGuid().ToString();

            OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Cities", Title = "Loading Cities" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);
            
            bw.DoWork += (s, args) =>
                {
                    // A postal code filter wins over the state filter. For example, country "CA"
                    // with state "ON" and no postal code calls City_GetByState("CA", "ON"), while
                    // entering "12345" calls City_GetByZip("12345", "CA") and ignores the state.
                    if (postalCode == "")
                    {
                        if (state == "")
                        {
                            cities = provider.City_GetByCountry(country);
                        }
                        else
                        {
                            cities = provider.City_GetByState(country, state);
                        }
                    }
                    else
                    {
                        cities = provider.City_GetByZip(postalCode, country);
                    }
                };
            bw.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // Results are appended in CityName order after the status dialog closes.
                foreach (var item in cities.OrderBy(k => k.CityName))
                {
                    Cities.Add(item);
                }
            };
            
            bw.RunWorkerAsync();

           
           
        }

        #endregion

        #region commands

        private RelayCommand _ImportCityCommand;
        /// <summary>
        /// Starts empty, not null, unlike the other two import GUIDs.
        /// </summary>
        private string _ImportCityGUID="";
        /// <summary>
        /// Import cities command
        /// </summary>
        public ICommand ImportCityCommand
        {
            get
            {
                if (_ImportCityCommand == null)
                {
                    _ImportCityCommand = new RelayCommand(
                        param =>
                        {
                            var payload = new ImportEvent();
                            // CityModel is also the row type produced by ExportCityCommand.
                            payload.ImportDataType = typeof(PriraVik.Desktop.Databases.Models.CityModel);
                            payload.ImportableDatabase = "Cities";
                            payload.WaitForExitBlockingMessage = false;
                            payload.StorageProvider = _Container.Resolve<CityImport>();
                            // Stored before Publish, so events for this job are recognised by the
                            // handlers.
                            this._ImportCityGUID = payload.ImportGUID;
                            _EventAggregator.GetEvent<ImportRequested>().Publish(payload);
                        }, param => true);
                }
                return _ImportCityCommand;
            }
        }
        #endregion

        #endregion

        #region Lookup Settings

        public bool LocationProviderEnabled
        {
            get { return _LocationProviderEnabled; }
            set { _LocationProviderEnabled = value; OnPropertyChanged("LocationProviderEnabled"); }
        }

        /// <summary>
        /// The list of provider names offered for SelectedProvider; Dispose clears it.
        /// </summary>
        public List<string> Providers
        {
            get { return _Providers; }
            set { _Providers = value; OnPropertyChanged("Providers"); }
        }
        public string SelectedProvider
        {
            get { return _SelectedProvider; }
            set { _SelectedProvider = value; OnPropertyChanged("SelectedProvider"); }
        }

        /// <summary>
        /// The body is empty, so showing the popup leaves LocationProviderEnabled, Providers and
        /// SelectedProvider as they are.
        /// </summary>
        private void LoadSettings()
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The same handler methods passed to Subscribe are passed here, so the aggregator
            // stops calling this instance.
            _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _EventAggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _EventAggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            // A new delegate for the same method on the same instance compares equal, so this
            // removal detaches the handler added in the constructor.
            this.PropertyChanged -= new PropertyChangedEventHandler(CountriesViewModel_PropertyChanged);
            // The bound collections are emptied so views still holding them show nothing.
            if (Cities != null)
                Cities.Clear();
            if (CityEntryStates != null)
                CityEntryStates.Clear();
            if (CityStates != null)
                CityStates.Clear();
            if (Countries != null)
                Countries.Clear();
            if (Providers !=null)
            Providers.Clear();
            if (States != null)
                States.Clear();
            if (TestCities != null)
                TestCities.Clear();
        }

        #endregion

        #endregion

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            // The settings collection is resolved by name, and nothing happens
                            // unless it is a LookupSettings.
                            var cs = _Container.Resolve<ISettingsCollection>("City/State/Zip Lookup");
                            if (cs is LookupSettings)
                            {
                                var settings = (LookupSettings)cs;
                                // The system-level settings are loaded first, so values other than
                                // Provider and Enabled are saved back unchanged.
                                settings.Load(SettingsImplementationLevel.System, "");
                                settings.Provider = SelectedProvider;
                                settings.Enabled = LocationProviderEnabled;
                                settings.Save(SettingsImplementationLevel.System, "");
                            }
                        }, param => true);
                }
                return _SaveCommand;
            }
        }

        #region commands

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                        param =>
                        {

                            // Hiding triggers no reload, because the WindowState handler acts only
                            // on Visible; the next show reloads everything.
                            WindowState = PopupWindowState.Hidden;

                        }, param => true);
                }
                return _CloseCommand;
            }
        }


        public ICommand ClearTestCommand
        {
            get
            {
                if (_ClearTestCommand == null)
                {
                    _ClearTestCommand = new RelayCommand(
                        param =>
                        {
                            // Focus is toggled around the reset so the country box receives focus
                            // again, and the country returns to "US".
                            FocusTestCountry = false;
                            TestCities = new List<City>();
                            TestCountryCode = "US";
                            TestZipCode = "";
                            TestStateCode = "";

                            FocusTestCountry = true;
                        }, param => true);
                }
                return _ClearTestCommand;
            }
        }
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand(
                        param =>
                        {
                            // Earlier results are replaced at once, so the old list is gone while
                            // the search runs.
                            TestCities = new List<City>();
                            // The criteria are read from the backing fields when the command runs.
                            var cs = new CitySearchCriteria();
                            cs.CountryCode = _TestCountryCode;
                            cs.StateProvinceCode = _TestStateCode;
                            cs.PostalCode = _TestZipCode;
                            var searchResults = new List<City>();

                            var bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;
                            var processID = System.Guid.NewGuid().ToString();

                            OpenStatusEvent payload = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Testing", Title = "Testing" };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(payload);

                            bw.DoWork += (s, args) =>  
                            {
                                // The search runs on the worker through the city service resolved
                                // when the popup was shown.
                                searchResults = this._CityService.Get(cs);
                            };
                            bw.RunWorkerCompleted += (s, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                                    // The worker's list is assigned through the property, so the
                                    // view receives a change notification for the new results.
                                    TestCities = searchResults;
                                };

                            bw.RunWorkerAsync();
                        }, param => true);
                }
                return _TestCommand;
            }
        }
        #endregion



    }


    #endregion


}
