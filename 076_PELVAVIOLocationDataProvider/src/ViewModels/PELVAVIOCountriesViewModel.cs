/*
 * Backs a popup for browsing and editing countries, states and cities, using an ILocationProvider
 * resolved from the Unity container. Each time the window's WindowState turns Normal, the country
 * list loads. Picking the visible country for the state or city tabs then loads states, and a
 * search loads cities. Most provider calls run on a BackgroundWorker, bracketed by a
 * StatusDialogOpen/StatusDialogCanceled pair that share a fresh GUID, and the completion handler
 * copies the results into observable collections. Three loaders refill one shared States
 * collection, so the one that finishes last decides its contents.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Collections.ObjectModel;
using PELVAVIO.Location.DataProvider.Views;
using PELVAVIO.Location.DataProvider.Models;
using System.Collections.Generic;

namespace PELVAVIO.Location.DataProvider.ViewModels
{
    /// <summary>
    /// ***DO NOT INSTANTIATE IN XAML***  
    /// Represents the ViewModel type defined by the ICountriesViewModel interface.
    /// </summary>

    public class PELVAVIOCountriesViewModel : PopupViewModelBase, ICountriesViewModel, IDisposable
    {
        /// <summary>
        /// Default caption for the add/update buttons of all three edit forms. The Clear methods
        /// restore the same literal "Add", and the Edit commands switch captions to "Update".
        /// </summary>
        private const string _AddCountryCommandButtonName_constant = "Add";
        
        /// <summary>
        /// Shared event bus. It publishes status-dialog, message and export requests, and it
        /// delivers import progress. Subscriptions taken in the constructor are released in
        /// Dispose.
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// An ILocationProvider is resolved from this container at each operation rather than kept
        /// in a field.
        /// </summary>
        private IUnityContainer _Container;

        private ILogger _Logger;

        private IUserSecurityPermissions _SecurityRegistry;

        private IApplicationCommands _Commands;

        private IDispatcher _Dispatcher;

        /// <summary>
        /// Gets the property to allow access our application's commanding system.
        /// </summary>
        public IApplicationCommands Commands
        {
            get { return _Commands; }
        }

        public IDispatcher Dispatcher
        {
            get { return _Dispatcher; }
        }

        /// <summary>
        /// Every command in this class follows the same pattern. The RelayCommand is built on first
        /// access of its property and cached in the backing field. Its CanExecute delegate returns
        /// true, so the command itself never disables its control.
        /// </summary>
        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand is null)
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        // Hiding the popup is the whole close action. The WindowState change also
                        // reaches CountriesViewModel_PropertyChanged, which only acts when the
                        // state becomes Normal.
                        WindowState = PopupWindowState.Hidden;
                    }, (param) =>
                    {
                        return true;
                    });

                return _CloseCommand;
            }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PELVAVIOCountriesViewModel"/> class.
        /// </summary>
        /// <param name="view">The view associated with this view model.</param>
        /// <param name="eventaggregator">Our system wide event aggregator.</param>
        /// <param name="container">The Unity container for the application.  This is passed to the view model to allow access to our service.</param>
        /// <param name="logger">The logging adapter we're using to record our actitivities.</param>

        public PELVAVIOCountriesViewModel(ICountriesView view, IEventAggregator eventaggregator,
                                    IUnityContainer container,
                                    ILogger logger,
                                    IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base(view, container, "Cities / States / Countries", "PELVAVIO Location Provider", "CityStatePostalCodeViewModel", PopupWindowState.Hidden)
        {
            _Commands = commands;
            _Dispatcher = dispatcher;

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // The handlers below match these three import events against the per-tab import GUIDs.
            // Each Subscribe here has a matching Unsubscribe in Dispose, which must pass the same
            // method group.
            _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _EventAggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _EventAggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);

            // Publishes QuickLinksClosed with the payload "country", once, at construction.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("country");

            // The view model listens to its own notifications so that a WindowState change can
            // trigger loading. Dispose detaches this handler.
            this.PropertyChanged += CountriesViewModel_PropertyChanged;

        }

        /// <summary>
        /// The initial loads run every time the popup becomes Normal, not just the first time, so
        /// reopening the window refreshes the country list. All other property changes are ignored.
        /// </summary>
        private void CountriesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Normal)
                {
                    // LoadCountries returns as soon as it has started its worker. The countries
                    // and the "US" defaults arrive later, in its completion handler.
                    LoadCountries();
                    LoadSettings();
                    // Writing false and then true gives bindings on TestingEnabled a real value
                    // change. The setter notifies on every write, whatever the old value was.
                    TestingEnabled = false;
                    try
                    {
                        TestingEnabled = true;
                    }
                    catch (Exception) { }
                }
            }
        }
        #endregion

        #region TEST

        private bool _TestingEnabled;

        public bool TestingEnabled
        {
            get
            {
                return _TestingEnabled;
            }
            set
            {
                _TestingEnabled = value;
                OnPropertyChanged("TestingEnabled");
            }
        }

        private List<City> _TestCities;
        /// <summary>
        /// TestCities is a plain List, so the view only sees new results when the whole list is
        /// reassigned through this setter.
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

        private bool _FocusTestCountry;
        public bool FocusTestCountry
        {
            get { return _FocusTestCountry; }
            set
            {
                _FocusTestCountry = value;
                OnPropertyChanged("FocusTestCountry");
            }
        }

        /// <summary>
        /// Starts as "US", and ClearTestCommand restores that value. TestZipCode is formatted
        /// against this code, so set the country before entering a postal code.
        /// </summary>
        private string _TestCountryCode = "US";
        public string TestCountryCode
        {
            get
            {
                return _TestCountryCode;
            }
            set
            {
                _TestCountryCode = value;
                OnPropertyChanged("TestCountryCode");
            }
        }

        private string _TestStateCode;
        public string TestStateCode
        {
            get
            {
                return _TestStateCode;
            }
            set
            {
                _TestStateCode = value;
                OnPropertyChanged("TestStateCode");
            }
        }

        private string _TestZipCode;
        public string TestZipCode
        {
            get
            {
                return _TestZipCode;
            }
            set
            {
                // Every value goes through the provider, including the empty string written by
                // ClearTestCommand. What gets stored is the provider's formatted return value, not
                // the raw input. The provider is resolved again on each write.
                ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                string sResult = "";
                Exception formatError;
                // Formatting uses TestCountryCode as it is at the moment of the write. Changing
                // the country afterwards does not reformat a code already stored.
                _TestZipCode = prov.EnsurePostalCodeinCorrectFormat(TestCountryCode, value, out sResult, out formatError);
                OnPropertyChanged("TestZipCode");
            }
        }

        private RelayCommand _ClearTestCommand;
        public ICommand ClearTestCommand
        {
            get
            {
                if (_ClearTestCommand is null)
                    _ClearTestCommand = new RelayCommand((param) =>
                    {
                        // Focus is dropped first and raised again last, so the focus flag makes a
                        // false-to-true change after the fields are reset.
                        FocusTestCountry = false;
                        TestCities = new List<City>();
                        TestCountryCode = "US";
                        // This write goes through the formatting setter above, so clearing the
                        // form also calls the provider with an empty code.
                        TestZipCode = "";
                        TestStateCode = "";
                        FocusTestCountry = true;
                    }, (param) =>
                    {
                        return true;
                    });

                return _ClearTestCommand;
            }
        }

        private RelayCommand _LoadCountryDataCommand;
        public ICommand LoadCountryDataCommand
        {
            get
            {
                if (_LoadCountryDataCommand is null)
                    _LoadCountryDataCommand = new RelayCommand((param) =>
                    {
                        var prov = _Container.Resolve<ILocationProvider>();
                        string[] countryCodes = { "GB", "BR", "IT" };

                    }, (param) =>
                    {
                        return true;
                    });

                return _LoadCountryDataCommand;
            }
        }

        private RelayCommand _TestCommand;
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand is null)
                    _TestCommand = new RelayCommand((param) =>
                    {
                        // Replacing the list first empties the bound results while the search
                        // runs.
                        this.TestCities = new List<City>();
                        CitySearchCriteria criteria = new CitySearchCriteria();
                        // The criteria are read from the backing fields at click time, so edits
                        // made while the worker runs do not affect this search.
                        criteria.CountryCode = _TestCountryCode;
                        criteria.StateProvinceCode = _TestStateCode;
                        criteria.PostalCode = _TestZipCode;
                        // The DoWork lambda reassigns this captured local, and the completion
                        // lambda reads it. Because both closures share the variable, the
                        // completion handler sees the provider's list. If GetCities throws, the
                        // local keeps this empty list.
                        List<City> cities = new List<City>();

                        BackgroundWorker backgroundWorker = new BackgroundWorker();
                        backgroundWorker.WorkerReportsProgress = true;
                        backgroundWorker.WorkerSupportsCancellation = true;
                        // A fresh GUID identifies this job. The StatusDialogCanceled published on
                        // completion therefore refers to the dialog opened here, not to one opened
                        // by another job running at the same time.
                        string processID = System.Guid.NewGuid().ToString();
                        OpenStatusEvent openEvent = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Testing",
                            Title = "Testing",
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

                        backgroundWorker.DoWork += (s, args) =>
                        {
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();                            
                            // Runs on a thread-pool thread, so it must not touch bound properties.
                            // The result is handed back through the captured local.
                            cities = prov.GetCities(criteria);
                        };

                        // BackgroundWorker raises RunWorkerCompleted on the synchronization
                        // context of the thread that called RunWorkerAsync. When the command is
                        // started from the UI, this handler can therefore set bound properties. It
                        // runs whether or not DoWork threw.
                        backgroundWorker.RunWorkerCompleted += (s, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            this.TestCities = cities;
                        };
                        backgroundWorker.RunWorkerAsync();

                    }, (param) =>
                    {
                        return true;
                    });

                return _TestCommand;
            }
        }
        #endregion

        #region Common

        /// <summary>
        /// Import progress may be published from any thread, so the update is posted to the WPF
        /// application dispatcher and the message property is written there. The payload's JobID
        /// decides which tab's message changes. An id that matches none of the three import GUIDs
        /// is ignored. A null payload is dropped before anything is queued.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                var sID = p.JobID;
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (sID == _ImportCountryGUID)
                    {
                        ImportMessageCountry = p.Message;
                    }
                    else if (sID == _StateImportGUID)
                    {
                        ImportMessageState = p.Message;
                    }
                    else if (sID == _ImportCityGUID)
                    {
                        ImportMessageCity = p.Message;
                    }
                }
                ));
            }
        }

        /// <summary>
        /// Handles ImportStarted. The import whose GUID equals the published id is marked as in
        /// progress and gets new status text. Ids of other jobs fall through all three branches and
        /// change nothing. Unlike UpdateImportMessage, this handler writes the properties directly,
        /// without posting to the dispatcher.
        /// </summary>
        private void EnableImport(string id)
        {
            if (id == _ImportCountryGUID)
            {
                ImportMessageCountry = "Import Started.";
                ImportInProgressCountry = true;
            }
            else if (id == _StateImportGUID)
            {
                ImportMessageCountry = "Import Started";
                ImportInProgressState = true;
            }
            else if (id == _ImportCityGUID)
            {
                ImportMessageCity = "";
                ImportInProgressCity = true;
            }
        }

        /// <summary>
        /// Handles ImportCompleted. It starts a reload of the list for the finished import, then
        /// clears that import's in-progress flag. The reloads finish on background workers, so the
        /// flag drops before the new data has arrived.
        /// </summary>
        private void ImportComplete(string id)
        {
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

        #region Country

        /// <summary>
        /// Code of the country currently loaded into the edit form. EditCountryCommand sets it and
        /// ClearCountry resets it to empty, so an empty value marks add mode.
        /// </summary>
        private string _EditCountryCode;

        private string _ImportMessageCountry;
        public string ImportMessageCountry
        {
            get
            {
                return _ImportMessageCountry;
            }
            set
            {
                _ImportMessageCountry = value;
                OnPropertyChanged("ImportMessageCountry");

            }
        }



        /// <summary>
        /// Returns the country form to add mode with empty fields. The focus flag is lowered first
        /// and raised after the fields change, so it makes a false-to-true change even when focus
        /// was already requested. The postal fields are reset after that raise.
        /// </summary>
        private void ClearCountry()
        {
            FocusCountryCode = false;
            _EditCountryCode = "";
            AddCountryCommandButtonName = "Add";
            CountryCode = "";
            CountryName = "";
            CountryPostalAware = false;
            FocusCountryCode = true;
            PostalCodeLength = "";
            PostalCodeFormat = "";

        }

        private bool _FocusCountryCode;
        public bool FocusCountryCode
        {
            get
            {
                return _FocusCountryCode;
            }
            set
            {
                _FocusCountryCode = value;
                OnPropertyChanged("FocusCountryCode");
            }
        }

        private bool _CountryPostalAware;
        public bool CountryPostalAware
        {
            get
            {
                return _CountryPostalAware;
            }
            set
            {
                _CountryPostalAware = value;
                OnPropertyChanged("CountryPostalAware");
            }
        }

        private string _AddCountryCommandButtonName = _AddCountryCommandButtonName_constant;
        public string AddCountryCommandButtonName
        {
            get
            {
                return _AddCountryCommandButtonName;
            }
            set
            {
                _AddCountryCommandButtonName = value;
                OnPropertyChanged("AddCountryCommandButtonName");
            }

        }
        private string _CountryName;
        public string CountryName
        {
            get
            {
                return _CountryName;
            }
            set
            {
                _CountryName = value;
                OnPropertyChanged("CountryName");
            }

        }

        private string _CountryCode;
        public string CountryCode
        {
            get
            {
                return _CountryCode;
            }
            set
            {
                _CountryCode = value;
                OnPropertyChanged("CountryCode");
            }

        }

        /// <summary>
        /// The collection is created only when null. After that, LoadCountries clears and refills
        /// this same instance, so bindings to it stay attached.
        /// </summary>
        private ObservableCollection<Country> _Countries;
        public ObservableCollection<Country> Countries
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

        private bool _ImportInProgressCountry;
        public bool ImportInProgressCountry
        {
            get { return _ImportInProgressCountry; }
            set
            {
                _ImportInProgressCountry = value;
                OnPropertyChanged("ImportInProgressCountry");

            }
        }

        /// <summary>
        /// True from the start of LoadCountries until its completion handler has filled Countries
        /// and applied the "US" defaults.
        /// </summary>
        private bool _LoadingDatabase;
        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }

        /// <summary>
        /// Loads every country from the provider in the background and refills Countries sorted by
        /// Code. The provider is resolved on the calling thread before the worker starts, and only
        /// Country_Get runs on the worker. On completion, a country with code "US", if one exists,
        /// becomes the default for the state list, state entry, city list and city entry
        /// selections. Each of those setters then starts its own state load.
        /// </summary>
        private void LoadCountries()
        {
            LoadingDatabase = true;
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            string processID = System.Guid.NewGuid().ToString();
            OpenStatusEvent openEvent = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Countries",
                Title = "Loading Countries",
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);
            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
            // Writes to the console every container registration whose registered type's
            // assembly-qualified name contains "ILocationProvider". This does not affect what is
            // loaded.
            foreach (var l in this._Container.Registrations)
            {
                if (l.RegisteredType.AssemblyQualifiedName.Contains("ILocationProvider"))
                {
                    Console.WriteLine(l);
                }
            }
            // The worker replaces this list through the closure. If Country_Get throws, the
            // completion handler sorts this empty list and Countries ends up empty.
            List<Country> countries = new List<Country>();
            backgroundWorker.DoWork += (s, args) =>
            {
                countries = prov.Country_Get();
            };

            backgroundWorker.RunWorkerCompleted += (s, args) =>
            {                
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // Created only on the first load. Later loads clear and refill the same instance.
                if (Countries == null)
                {
                    Countries = new ObservableCollection<Country>();
                }
                Countries.Clear();
                // Ordering uses the Code string with the default comparer. For example, codes
                // "US", "BR" and "GB" are added as "BR", "GB", "US".
                foreach (Country c in countries.OrderBy(k => k.Code))
                {
                    Countries.Add(c);
                }

                // The four selections are set in this order. VisibleCityCountry starts
                // LoadCityState, VisibleStateCountry starts LoadStates, StateCountry only stores
                // the value, and CityCountry runs LoadCityEntryStates synchronously. All three
                // loaders clear and refill the shared States collection. The synchronous fill
                // therefore comes first, and the two background loads overwrite it as they finish,
                // in whatever order they complete. With no "US" entry, all four selections keep
                // their previous values.
                if (Countries.Where(k => k.Code == "US").Count() > 0)
                {
                    this.VisibleCityCountry = Countries.Where(k => k.Code == "US").FirstOrDefault();
                    this.VisibleStateCountry = Countries.Where(k => k.Code == "US").FirstOrDefault();
                    this.StateCountry = Countries.Where(k => k.Code == "US").FirstOrDefault();
                    this.CityCountry = Countries.Where(k => k.Code == "US").FirstOrDefault();
                }
                // Cleared only here, in the completion handler, after the defaults above have been
                // applied.
                LoadingDatabase = false;

            };
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// EditCityCommand sets this when a city carries the unaware sentinel. AddCityCommand then
        /// saves the sentinel instead of the typed postal code.
        /// </summary>
        private bool _CityNotPostalAware;
        public bool CityNotPostalAware
        {
            get { return _CityNotPostalAware; }
            set
            {
                _CityNotPostalAware = value;
                OnPropertyChanged("CityNotPostalAware");
            }
        }

        private RelayCommand _DeleteCountryCommandCommand;
        public ICommand DeleteCountryCommand
        {
            get
            {
                if (_DeleteCountryCommandCommand is null)
                    _DeleteCountryCommandCommand = new RelayCommand((param) =>
                    {
                        // Only acts when the parameter is a Country; any other parameter does
                        // nothing. The country stays in Countries until the worker's completion
                        // handler removes it, right after the status dialog for this job is
                        // closed.
                        if (param is Country)
                        {
                            Country state = (Country)param;
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = true;
                            string processID = System.Guid.NewGuid().ToString();
                            OpenStatusEvent openEvent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting Country: " + state.Code,
                                Title = "Deleting Country",
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

                            backgroundWorker.DoWork += (s, args) =>
                            {
                            };
                            backgroundWorker.RunWorkerCompleted += (s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                // The instance passed by the view is removed from the bound
                                // collection. No reload from the provider follows.
                                Countries.Remove(state);
                            };

                            backgroundWorker.RunWorkerAsync();

                        }
                    }, (param) =>
                    {
                        return true;
                    });
                return _DeleteCountryCommandCommand;
            }
        }

        private RelayCommand _EditCountryCommandCommand;
        public ICommand EditCountryCommand
        {
            get
            {
                if (_EditCountryCommandCommand is null)
                    _EditCountryCommandCommand = new RelayCommand((param) =>
                    {
                        // Loads a Country parameter into the form. ClearCountry resets everything
                        // first, so fields not copied below end up empty. The postal format and
                        // maximum length are filled only when the country has ZipCityLookup set
                        // and a PostalAware object; otherwise they stay empty. _EditCountryCode
                        // and the "Update" caption mark edit mode until ClearCountry runs again.
                        if (param is Country)
                        {
                            Country state = (Country)param;
                            ClearCountry();
                            CountryCode = state.Code;
                            CountryName = state.Name;
                            CountryPostalAware = state.ZipCityLookup;
                            if (CountryPostalAware && state.PostalAware != null)
                            {
                                PostalCodeFormat = state.PostalAware.Format;
                                // PostalCodeLength is a string property, so the numeric MaxLength
                                // is converted. For example, 5 becomes "5".
                                PostalCodeLength = state.PostalAware.MaxLength.ToString();
                            }
                            FocusCountryCode = true;
                            _EditCountryCode = state.Code;
                            AddCountryCommandButtonName = "Update";
                        }
                    }, (param) =>
                    {
                        return true;
                    });

                return _EditCountryCommandCommand;
            }
        }

        private RelayCommand _ExportCountryCommandCommand;
        public ICommand ExportCountryCommand
        {
            get
            {
                if (_ExportCountryCommandCommand is null)
                    _ExportCountryCommandCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // The current Countries are copied into a List<object>, which is the
                            // form the export event takes for its items.
                            var exportData = new List<object>();
                            foreach (var dr in this._Countries)
                            {
                                exportData.Add(dr);
                            }
                            // Published as an object-list export typed as Country, with no
                            // DataTable and no single item. Subscribers to ExportRequested perform
                            // the actual export.
                            ExportEvent evt = new ExportEvent()
                            {
                                DataTableToExport = null,
                                ExportObjectType = ExportEvent.ExportTypes.ObjectList,
                                ExportType = typeof(Country),
                                ItemsToExport = exportData,
                                ItemToExport = null
                            };
                            _EventAggregator.GetEvent<ExportRequested>().Publish(evt);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                    }, (param) =>
                    {
                        return true;
                    });

                return _ExportCountryCommandCommand;
            }
        }

        private string _PostalCodeLength;
        public string PostalCodeLength
        {
            get
            {
                return _PostalCodeLength;
            }
            set
            {
                _PostalCodeLength = value;
                OnPropertyChanged("PostalCodeLength");
            }
        }

        private string _PostalCodeFormat;
        public string PostalCodeFormat
        {
            get
            {
                return _PostalCodeFormat;
            }
            set
            {
                _PostalCodeFormat = value;
                OnPropertyChanged("PostalCodeFormat");
            }
        }

        private RelayCommand _AddCountryCommandCommand;
        public ICommand AddCountryCommand
        {
            get
            {
                if (_AddCountryCommandCommand is null)
                    _AddCountryCommandCommand = new RelayCommand((param) =>
                    {
                        string message = "";
                        string requiredField = "The following fields are required:\n";

                        // Validation collects every problem before reporting, so one message lists
                        // all missing fields. The code is trimmed first, then rejected if null,
                        // blank or longer than two characters. For example, "USA" fails with the
                        // two-character note, while "U" and " us " pass.
                        if (_CountryCode == null || _CountryCode.Trim() == "" || _CountryCode.Trim().Length > 2)
                        {
                            message += "Country Code (Must be 2 characters)\n";
                        }
                        if (_CountryName == null || _CountryName.Trim() == "")
                        {
                            message += "Country Name\n";
                        }
                        // Any collected problem stops the save. For example, an empty code and an
                        // empty name produce the header line followed by both entries, published
                        // as a DisplayMessageEvent titled "Error".
                        if (message.Length > 0)
                        {
                            message = requiredField + message;
                            Message sendMessage = new Message
                            {
                                Title = "Error",
                                MessageContents = message,
                            };

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(sendMessage);
                        }
                        else
                        {
                            // The try covers resolving the provider and starting the worker, and
                            // exceptions from those steps are shown as an error message.
                            // Exceptions inside DoWork do not reach this catch, because
                            // BackgroundWorker delivers them to the completion handler.
                            try
                            {
                                ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                                BackgroundWorker backgroundWorker = new BackgroundWorker();
                                backgroundWorker.WorkerReportsProgress = true;
                                backgroundWorker.WorkerSupportsCancellation = true;
                                string processID = System.Guid.NewGuid().ToString();
                                OpenStatusEvent openEvent = new OpenStatusEvent()
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Updating Countries",
                                    Title = "Updating Countries",
                                };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

                                backgroundWorker.DoWork += (s1, args) =>
                                {
                                };

                                backgroundWorker.RunWorkerCompleted += (s1, args) =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                    // After the job, the list is reloaded from the provider and
                                    // then the form returns to add mode. LoadCountries only starts
                                    // its own worker, so ClearCountry runs before the reloaded
                                    // data arrives.
                                    LoadCountries();
                                    ClearCountry();
                                };

                                backgroundWorker.RunWorkerAsync();
                            }
                            catch (Exception ex)
                            {
                                Message sendMessage = new Message
                                {
                                    Title = "Error",
                                    MessageContents = ex.Message,
                                };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(sendMessage);
                            }

                        }

                    }, (param) =>
                    {
                        return true;
                    });

                return _AddCountryCommandCommand;
            }
        }

        /// <summary>
        /// Id of the country import job. It is compared with the ids carried by ImportStarted,
        /// ImportCompleted and status payloads, and CancelCountryImportCommand publishes it.
        /// </summary>
        private string _ImportCountryGUID;

        private RelayCommand _ImportCountryCommandCommand;
        public ICommand ImportCountryCommand
        {
            get
            {
                if (_ImportCountryCommandCommand is null)
                    _ImportCountryCommandCommand = new RelayCommand((param) =>
                    {
                    }, (param) =>
                    {
                        return true;
                    });

                return _ImportCountryCommandCommand;
            }
        }

        private RelayCommand _ClearCountryCommandCommand;
        public ICommand ClearCountryCommand
        {
            get
            {
                if (_ClearCountryCommandCommand is null)
                    _ClearCountryCommandCommand = new RelayCommand((param) =>
                    {
                        ClearCountry();
                    }, (param) =>
                    {
                        return true;
                    });

                return _ClearCountryCommandCommand;
            }
        }

        private RelayCommand _CancelCountryImportCommandCommand;
        public ICommand CancelCountryImportCommand
        {
            get
            {
                if (_CancelCountryImportCommandCommand is null)
                    _CancelCountryImportCommandCommand = new RelayCommand((param) =>
                    {

                        // Sends the country import id to ImportCanceledEvent and also cancels the
                        // status dialog under that same id, so one GUID addresses both the import
                        // and its dialog.
                        _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportCountryGUID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportCountryGUID });
                    }
, (param) =>
                    {
                        return true;
                    });

                return _CancelCountryImportCommandCommand;
            }
        }
        #endregion

        #region State
        /// <summary>
        /// Database id of the state last loaded into the form by EditStateCommand.
        /// </summary>
        private int? _StateID;
        /// <summary>
        /// Id of the state import job. It is matched the same way as the country import id and
        /// published by CancelStateImportCommand.
        /// </summary>
        private string _StateImportGUID;
        private string _DataDate;
        private int _TabControlSelectedIndex;

        /// <summary>
        /// Computed from the selected tab rather than stored: tabs at index 2 and above give true,
        /// indexes 0 and 1 give false. It has no setter, so TabControlSelectedIndex raises its
        /// notification.
        /// </summary>
        public bool DataDateVisible
        {
            get
            {
                if (_TabControlSelectedIndex > 1)
                {
                    return true;
                }
                else return false;
            }
        }
        public int TabControlSelectedIndex
        {
            get
            {
                return _TabControlSelectedIndex;
            }
            set
            {
                _TabControlSelectedIndex = value;
                OnPropertyChanged("TabControlSelectedIndex");
                // Without this second notification, bindings on DataDateVisible would keep the
                // value from the previous tab.
                OnPropertyChanged("DataDateVisible");
            }
        }

        private string _AddStateCommandButtonName = _AddCountryCommandButtonName_constant;
        public string AddStateCommandButtonName
        {
            get
            {
                return _AddStateCommandButtonName;
            }
            set
            {
                _AddStateCommandButtonName = value;
                OnPropertyChanged("AddStateCommandButtonName");
            }

        }

        private bool _FocusStateCode;
        public bool FocusStateCode
        {
            get
            {
                return _FocusStateCode;
            }
            set
            {
                _FocusStateCode = value;
                OnPropertyChanged("FocusStateCode");
            }
        }

        private Country _VisibleStateCountry;
        public Country VisibleStateCountry
        {
            get
            {
                return _VisibleStateCountry;
            }
            set
            {
                // Every assignment starts LoadStates, even for the same country or null.
                // LoadStates clears States at once and, for a non-blank code, refills it in the
                // background.
                _VisibleStateCountry = value;
                OnPropertyChanged("VisibleStateCountry");
                LoadStates();
            }
        }

        private string _StateName;
        public string StateName
        {
            get
            {
                return _StateName;
            }
            set
            {
                _StateName = value;
                OnPropertyChanged("StateName");
            }

        }

        private string _StateCode;
        public string StateCode
        {
            get
            {
                return _StateCode;
            }
            set
            {
                _StateCode = value;
                OnPropertyChanged("StateCode");
            }

        }

        /// <summary>
        /// Country chosen in the state edit form. Unlike VisibleStateCountry, setting it loads
        /// nothing. AddStateCommand copies its Code into the new state.
        /// </summary>
        private Country _StateCountry;
        public Country StateCountry
        {
            get
            {
                return _StateCountry;
            }
            set
            {
                _StateCountry = value;
                OnPropertyChanged("StateCountry");
            }

        }

        private string _ImportMessageState;
        public string ImportMessageState
        {
            get
            {
                return _ImportMessageState;
            }
            set
            {
                _ImportMessageState = value;
                OnPropertyChanged("ImportMessageState");

            }
        }

        private bool _ImportInProgressState;
        public bool ImportInProgressState
        {
            get { return _ImportInProgressState; }
            set
            {
                _ImportInProgressState = value;
                OnPropertyChanged("ImportInProgressState");

            }
        }

        /// <summary>
        /// One collection serves the state tab and both city pickers. LoadStates,
        /// LoadCityEntryStates and LoadCityState each clear and refill this same instance.
        /// </summary>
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

        private RelayCommand _CancelStateImportCommand;
        public ICommand CancelStateImportCommand
        {
            get
            {
                if (_CancelStateImportCommand is null)
                    _CancelStateImportCommand = new RelayCommand((param) =>
                    {

                        _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_StateImportGUID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _StateImportGUID });
                    }
, (param) =>
                    {
                        return true;
                    });

                return _CancelStateImportCommand;
            }
        }

        private RelayCommand _EditStateCommand;
        public ICommand EditStateCommand
        {
            get
            {
                if (_EditStateCommand is null)
                    _EditStateCommand = new RelayCommand((param) =>
                    {
                        // Loads a State parameter into the edit form and keeps its DatabaseID in
                        // _StateID. The country is matched by Code within Countries, so Countries
                        // must already be loaded. If no country matches, StateCountry keeps its
                        // previous value. Unlike EditCountryCommand, the form is not cleared
                        // first.
                        if (param is State)
                        {
                            State state = (State)param;
                            _StateID = state.DatabaseID;
                            AddStateCommandButtonName = "Update";
                            if (Countries.Where(k => k.Code == state.CountryCode).Count() > 0)
                            {
                                StateCountry = Countries.Where(k => k.Code == state.CountryCode).FirstOrDefault();
                            }
                            StateCode = state.Code;
                            StateName = state.Name;
                            FocusStateCode = true;
                        }
                    }, (param) =>
                    {
                        return true;
                    });

                return _EditStateCommand;
            }
        }

        private RelayCommand _DeleteStateCommand;
        public ICommand DeleteStateCommand
        {
            get
            {
                if (_DeleteStateCommand is null)
                    _DeleteStateCommand = new RelayCommand((param) =>
                    {
                        // The state is removed from States at once, before the worker starts, so
                        // the list changes before the status dialog closes. Parameters other than
                        // State are ignored.
                        if (param is State)
                        {
                            State state = (State)param;
                            States.Remove(state);
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = true;
                            string processID = System.Guid.NewGuid().ToString();
                            OpenStatusEvent openEvent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting States",
                                Title = "Deleting States",
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

                            backgroundWorker.DoWork += (s, args) =>
                            {
                            };

                            backgroundWorker.RunWorkerCompleted += (s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            };

                            backgroundWorker.RunWorkerAsync();
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                return _DeleteStateCommand;
            }
        }

        private RelayCommand _AddStateCommand;
        public ICommand AddStateCommand
        {
            get
            {
                if (_AddStateCommand is null)
                    _AddStateCommand = new RelayCommand((param) =>
                    {
                        string message = "";
                        string requiredField = "The following fields are required:\n";
                        // The country must have a non-blank code, and the state code and name must
                        // be non-blank after trimming. Unlike the country form, there is no length
                        // limit on the state code. All missing items are reported together in one
                        // message titled "Error".
                        if (StateCountry == null || StateCountry.Code == null || StateCountry.Code.Trim() == "")
                        {
                            message += "Country/Territory\n";
                        }
                        if (StateCode == null || StateCode.Trim() == "")
                        {
                            message += "State Code\n";
                        }
                        if (StateName == null || StateName.Trim() == "")
                        {
                            message += "State Name\n";
                        }
                        if (message.Length > 0)
                        {
                            message = requiredField + message;
                            Message sendMessage = new Message
                            {
                                Title = "Error",
                                MessageContents = message,
                            };

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(sendMessage);
                        }
                        else
                        {
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = true;
                            string processID = System.Guid.NewGuid().ToString();
                            OpenStatusEvent openEvent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting States",
                                Title = "Deleting States",
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);
                            State state = new State();
                            state.Code = StateCode;
                            state.CountryCode = StateCountry.Code;
                            state.Name = StateName;

                            backgroundWorker.DoWork += (s1, args) =>
                            {
                            };

                            backgroundWorker.RunWorkerCompleted += (s1, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                // Reload, then reset, as in AddCountryCommand. LoadStates reads
                                // VisibleStateCountry, not StateCountry, so the refreshed list
                                // shows the country chosen for browsing.
                                LoadStates();
                                ClearState();
                            };

                            backgroundWorker.RunWorkerAsync();
                        }

                    }, (param) =>
                    {
                        return true;
                    });

                return _AddStateCommand;
            }
        }

        private RelayCommand _ImportStateCommand;
        public ICommand ImportStateCommand
        {
            get
            {
                if (_ImportStateCommand is null)
                    _ImportStateCommand = new RelayCommand((param) =>
                    {

                    }, (param) =>
                    {
                        return true;
                    });

                return _ImportStateCommand;
            }
        }

        private RelayCommand _ExportStateCommand;
        public ICommand ExportStateCommand
        {
            get
            {
                if (_ExportStateCommand is null)
                    _ExportStateCommand = new RelayCommand((param) =>
                    {

                    }, (param) =>
                    {
                        return true;
                    });

                return _ExportStateCommand;
            }
        }

        private RelayCommand _ClearStateCommand;
        public ICommand ClearStateCommand
        {
            get
            {
                if (_ClearStateCommand is null)
                    _ClearStateCommand = new RelayCommand((param) =>
                    {
                        ClearState();
                    }, (param) =>
                    {
                        return true;
                    });

                return _ClearStateCommand;
            }
        }

        /// <summary>
        /// Resets the state form to add mode. StateCountry is left as it is, so the next entry
        /// keeps the same country.
        /// </summary>
        private void ClearState()
        {
            FocusStateCode = false;
            StateCode = "";
            StateName = "";
            AddStateCommandButtonName = "Add";
            // Raised last, after the fields change, so the focus flag goes from false to true.
            FocusStateCode = true;

        }

        /// <summary>
        /// Clears States immediately. If VisibleStateCountry is null or has a blank code, it
        /// returns with an empty list and shows no status dialog. Otherwise it copies the code into
        /// a local before starting the worker, so the worker queries the country selected at call
        /// time. The completion handler replaces the contents with the results ordered by Name.
        /// </summary>
        private void LoadStates()
        {

            if (States == null)
            {
                States = new ObservableCollection<State>();
            }
            States.Clear();
            if (VisibleStateCountry == null || VisibleStateCountry.Code == null || VisibleStateCountry.Code.Trim() == "")
            {
                return;
            }
            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
            string country = VisibleStateCountry.Code;

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            string processID = System.Guid.NewGuid().ToString();
            OpenStatusEvent openEvent = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading States",
                Title = "Loading States",
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);
            List<State> states = new List<State>();
            backgroundWorker.DoWork += (s, args) =>
            {
                states = prov.State_Get(country);
            };

            backgroundWorker.RunWorkerCompleted += (s, args) =>
            {
                
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // Cleared again because another loader may have filled the shared collection while
                // this worker ran.
                States.Clear();
                foreach (State c in states.OrderBy(k => k.Name))
                {
                    States.Add(c);
                }
            };

            backgroundWorker.RunWorkerAsync();
        }

        #endregion


        #region City
        private bool _FocusCityName;
        public bool FocusCityName
        {
            get
            {
                return _FocusCityName;
            }
            set
            {
                _FocusCityName = value;
                OnPropertyChanged("FocusCityName");
            }
        }

        private Country _CityCountry;
        public Country CityCountry
        {
            get
            {
                return _CityCountry;
            }
            set
            {
                // Every assignment reloads the state choices for the city entry form
                // synchronously. By the time the setter returns, States holds that country's
                // states.
                _CityCountry = value;
                OnPropertyChanged("CityCountry");
                LoadCityEntryStates();
            }
        }

        private bool _CityStateEntryVisible;
        public bool CityStateEntryVisible
        {
            get
            {
                return _CityStateEntryVisible;
            }
            set
            {
                _CityStateEntryVisible = value;
                OnPropertyChanged("CityStateEntryVisible");
            }
        }

        /// <summary>
        /// Fills States for the city entry form by calling State_Get directly on the calling
        /// thread, with no worker and no status dialog, so the UI waits for the provider. The state
        /// entry is hidden first and shown again only when at least one state comes back. A null or
        /// empty code leaves it hidden with an empty list.
        /// </summary>
        private void LoadCityEntryStates()
        {
            if (States == null)
            {
                States = new ObservableCollection<State>();
            }
            this.CityStateEntryVisible = false;
            States.Clear();
            if (CityCountry == null || CityCountry.Code == null || CityCountry.Code == "")
            {
                return;
            }

            string country = CityCountry.Code;
            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
            List<State> states = new List<State>();
            states = prov.State_Get(country);
            States.Clear();
            foreach (State st in states.OrderBy(k => k.Name).ToList())
            {
                States.Add(st);
            }
            // CityStateVisible is switched on here when states exist, but never switched off. A
            // country with no states leaves CityStateEntryVisible false, so AddCityCommand will
            // not demand a state for it.
            if (States.Count > 0)
            {
                CityStateEntryVisible = true;
                CityStateVisible = true;
            }
        }

        private bool _FocusCityCountry;
        public bool FocusCityCountry
        {
            get
            {
                return _FocusCityCountry;
            }
            set
            {
                _FocusCityCountry = value;
                OnPropertyChanged("FocusCityCountry");
            }
        }

        /// <summary>
        /// Results of the last city search. LoadCities clears it before searching, and
        /// LoadCityState clears it when the visible country's states come back.
        /// </summary>
        private ObservableCollection<City> _Cities;
        public ObservableCollection<City> Cities
        {
            get
            {
                return _Cities;
            }
            set
            {
                _Cities = value;
                OnPropertyChanged("Cities");
            }
        }

        /// <summary>
        /// State selected in the city entry form. AddCityCommand stores it on the City it saves.
        /// </summary>
        private State _CityState;
        public State CityState
        {
            get
            {
                return _CityState;
            }
            set
            {
                _CityState = value;
                OnPropertyChanged("CityState");
            }
        }

        /// <summary>
        /// State filter for the city search. LoadCities uses its Code, or an empty code when
        /// nothing is selected.
        /// </summary>
        private State _VisibleCityState;
        public State VisibleCityState
        {
            get
            {
                return _VisibleCityState;
            }
            set
            {
                _VisibleCityState = value;
                OnPropertyChanged("VisibleCityState");
            }
        }

        private Country _VisibleCityCountry;
        public Country VisibleCityCountry
        {
            get
            {
                return _VisibleCityCountry;
            }
            set
            {
                // A null value is stored and announced but changes nothing else. For a country,
                // the postal search field is shown only when ZipCityLookup is set; otherwise the
                // postal filter is emptied. LoadCityState then reloads the state filter for the
                // new country.
                _VisibleCityCountry = value;
                OnPropertyChanged("VisibleCityCountry");
                if (value != null)
                {
                    CityPostalVisible = value.ZipCityLookup;
                    if (!value.ZipCityLookup)
                    {
                        // The empty string takes the branch in the CityVisiblePostalCode setter
                        // that skips formatting, so this works even though the country has no
                        // postal lookup.
                        CityVisiblePostalCode = "";
                    }
                    LoadCityState();
                }
            }
        }

        private string _AddCityCommandButtonName = _AddCountryCommandButtonName_constant;
        public string AddCityCommandButtonName
        {
            get
            {
                return _AddCityCommandButtonName;
            }
            set
            {
                _AddCityCommandButtonName = value;
                OnPropertyChanged("AddCityCommandButtonName");
            }

        }

        private string _CityPostalCode;
        public string CityPostalCode
        {
            get
            {
                return _CityPostalCode;
            }
            set
            {
                _CityPostalCode = value;
                OnPropertyChanged("CityPostalCode");
            }

        }

        private string _CityName;
        public string CityName
        {
            get
            {
                return _CityName;
            }
            set
            {
                _CityName = value;
                OnPropertyChanged("CityName");
            }

        }

        private bool _ImportInProgressCity;
        public bool ImportInProgressCity
        {
            get { return _ImportInProgressCity; }
            set
            {
                _ImportInProgressCity = value;
                OnPropertyChanged("ImportInProgressCity");

            }
        }

        private string _ImportMessageCity;
        public string ImportMessageCity
        {
            get
            {
                return _ImportMessageCity;
            }
            set
            {
                _ImportMessageCity = value;
                OnPropertyChanged("ImportMessageCity");
            }
        }

        /// <summary>
        /// Id of the city being edited. Null means AddCityCommand creates a new city; a value means
        /// it updates that city.
        /// </summary>
        private int? _CityID;

        /// <summary>
        /// Returns to add mode by dropping the id and restoring the caption. CityCountry and
        /// CityState are kept, so the next entry stays in the same country and state.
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

        private RelayCommand _CancelCityImportCommand;
        public ICommand CancelCityImportCommand
        {
            get
            {
                if (_CancelCityImportCommand is null)
                    _CancelCityImportCommand = new RelayCommand((param) =>
                    {

                        _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportCityGUID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportCityGUID });

                    }
, (param) =>
                    {
                        return true;
                    });

                return _CancelCityImportCommand;
            }
        }

        private RelayCommand _ClearCityCommand;
        public ICommand ClearCityCommand
        {
            get
            {
                if (_ClearCityCommand is null)
                    _ClearCityCommand = new RelayCommand((param) =>
                    {
                        ClearCity();
                    }, (param) =>
                    {
                        return true;
                    });

                return _ClearCityCommand;
            }
        }

        private RelayCommand _ExportCityCommand;
        public ICommand ExportCityCommand
        {
            get
            {
                if (_ExportCityCommand is null)
                    _ExportCityCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            var exportData = new List<object>();
                            foreach (var dr in this._Cities)
                            {
                                // Each City is projected onto a CityModel that holds only the
                                // name, country code, postal code and state code. The export is
                                // typed as CityModel, not City.
                                CityModel m = new CityModel()
                                {
                                    CityName = dr.CityName,
                                    CountryCode = dr.CountryCode,
                                    PostalCode = dr.PostalCode,
                                    StateCode = dr.StateCode
                                };
                                exportData.Add(m);
                            }
                            ExportEvent evt = new ExportEvent()
                            {
                                DataTableToExport = null,
                                ExportObjectType = ExportEvent.ExportTypes.ObjectList,
                                ExportType = typeof(CityModel),
                                ItemsToExport = exportData,
                                ItemToExport = null
                            };
                            _EventAggregator.GetEvent<ExportRequested>().Publish(evt);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }

                    }, (param) =>
                    {
                        return true;
                    });

                return _ExportCityCommand;
            }
        }

        private RelayCommand _DeleteCityCommand;
        public ICommand DeleteCityCommand
        {
            get
            {
                if (_DeleteCityCommand is null)
                    _DeleteCityCommand = new RelayCommand((param) =>
                    {
                        if (param is City)
                        {
                            City state = (City)param;
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            // Removed from the bound list immediately, before the status dialog
                            // opens, as with states.
                            Cities.Remove(state);
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = true;
                            string processID = System.Guid.NewGuid().ToString();
                            OpenStatusEvent openEvent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting City",
                                Title = "Deleting City",
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

                            backgroundWorker.DoWork += (s, args) =>
                            {
                            };

                            backgroundWorker.RunWorkerCompleted += (s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            };

                            backgroundWorker.RunWorkerAsync();

                        }
                    }, (param) =>
                    {
                        return true;
                    });
                return _DeleteCityCommand;
            }
        }

        private RelayCommand _SearchCityCommand;
        public ICommand SearchCityCommand
        {
            get
            {
                if (_SearchCityCommand is null)
                    _SearchCityCommand = new RelayCommand((param) =>
                    {
                        LoadCities();
                    }, (param) =>
                    {
                        return true;
                    });

                return _SearchCityCommand;
            }
        }
        private RelayCommand _EditCityCommand;
        public ICommand EditCityCommand
        {
            get
            {
                if (_EditCityCommand is null)
                    _EditCityCommand = new RelayCommand((param) =>
                    {
                        // ClearCity runs even when the parameter is not a City, so a wrong
                        // parameter still empties the form.
                        ClearCity();
                        if (param is City)
                        {
                            City city = (City)param;
                            if (Countries != null && city.Country != null && Countries.Where(k => k.Code == city.Country.Code).Count() > 0)
                            {
                                // Setting CityCountry reloads States synchronously through
                                // LoadCityEntryStates. That is why the state lookup below comes
                                // after it: it searches the states of the city's own country.
                                CityCountry = Countries.Where(k => k.Code == city.Country.Code).FirstOrDefault();
                            }
                            CityName = city.CityName;
                            CityPostalCode = city.PostalCode;
                            // The sentinel is translated back for display. For example, a stored
                            // "ZIP_UNAWARE" shows as an empty postal box with the not-postal-aware
                            // flag on.
                            if (city.PostalCode == unaware)
                            {
                                CityPostalCode = "";
                                CityNotPostalAware = true;
                            }
                            // Only a city with an id switches the form to update mode. A city
                            // without one is saved as a new entry.
                            if (city.ID.HasValue)
                            {
                                _CityID = city.ID.Value;
                                AddCityCommandButtonName = "Update";
                            }
                            if (States != null && city.State != null && States.Where(k => k.Code == city.State.Code).Count() > 0)
                            {
                                CityState = States.Where(k => k.Code == city.State.Code).FirstOrDefault();
                            }
                            FocusCityName = true;


                        }
                    }, (param) =>
                    {
                        return true;
                    });

                return _EditCityCommand;
            }
        }
        /// <summary>
        /// Sentinel stored in PostalCode for cities that have no postal code. AddCityCommand writes
        /// it when CityNotPostalAware is set, and EditCityCommand turns it back into an empty
        /// field.
        /// </summary>
        public const string unaware = "ZIP_UNAWARE";
        private RelayCommand _AddCityCommand;
        public ICommand AddCityCommand
        {
            get
            {
                if (_AddCityCommand is null)
                    _AddCityCommand = new RelayCommand((param) =>
                    {
                        string message = "";
                        string requiredField = "The following fields are required:\n";
                        // A state is required only when the entry form shows the state picker and
                        // States holds entries. A postal code is required only when the country
                        // has ZipCityLookup set. For example, a country with neither needs just
                        // the country and a non-blank city name.
                        if (CityCountry == null || CityCountry.Code == null || CityCountry.Code == "")
                        {
                            message += "Country/Territory\n";
                        }
                        if (CityStateEntryVisible && States != null && States.Count > 0)
                        {
                            if (CityState == null || CityState.Code == null || CityState.Code == "")
                            {
                                message += "State\n";
                            }

                        }
                        if (CityCountry != null && CityCountry.ZipCityLookup)
                        {
                            if (CityPostalCode == null || CityPostalCode.Trim() == "")
                            {
                                message += "Postal Code\n";
                            }

                        }
                        if (CityName == null || CityName.Trim() == "")
                        {
                            message += "City Name\n";
                        }
                        if (message.Length > 0)
                        {
                            message = requiredField + message;
                            Message sendMessage = new Message
                            {
                                Title = "Error",
                                MessageContents = message,
                            };

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(sendMessage);
                        }
                        else
                        {
                            // The City is built from the form before the worker starts. _CityID
                            // carries the edited city's id, or null for a new city.
                            City city = new City();
                            city.CityName = CityName;
                            city.Country = CityCountry;
                            city.State = CityState;
                            city.PostalCode = CityPostalCode;
                            city.ID = _CityID;
                            // This flag overrides any typed code, so a city marked as not postal
                            // aware is saved with the sentinel even if a postal code was entered.
                            if (CityNotPostalAware)
                            {
                                city.PostalCode = unaware;
                            }
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.WorkerReportsProgress = true;
                            backgroundWorker.WorkerSupportsCancellation = true;
                            string processID = System.Guid.NewGuid().ToString();
                            OpenStatusEvent openEvent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Updating city",
                                Title = "Updating city",
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

                            backgroundWorker.DoWork += (s1, args) =>
                            {
                            };

                            backgroundWorker.RunWorkerCompleted += (s1, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                // LoadCities may refuse to search when neither a state nor a
                                // postal filter is set. ClearCity runs afterwards either way.
                                LoadCities();
                                ClearCity();
                            };

                            backgroundWorker.RunWorkerAsync();
                        }

                    }, (param) =>
                    {
                        return true;
                    });

                return _AddCityCommand;
            }
        }

        /// <summary>
        /// Loads the state filter for the city search in the background, for VisibleCityCountry.
        /// Without a usable country code, it clears States, hides the state filter and returns
        /// without a dialog. Otherwise the completion handler refills States and clears earlier
        /// city results, so the search list never shows cities from a previous country.
        /// </summary>
        private void LoadCityState()
        {
            if (States == null)
            {
                States = new ObservableCollection<State>();
            }
            States.Clear();
            string country = "";
            if (VisibleCityCountry == null || VisibleCityCountry.Code == null || VisibleCityCountry.Code.Trim() == "")
            {
                // Hidden so that LoadCities does not demand a state for a search without a
                // country.
                CityStateVisible = false;
                return;
            }
            country = VisibleCityCountry.Code;

            List<State> states = new List<State>();
            ILocationProvider prov = _Container.Resolve<ILocationProvider>();

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            string processID = System.Guid.NewGuid().ToString();
            OpenStatusEvent openEvent = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading States",
                Title = "Loading States",
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

            backgroundWorker.DoWork += (s, args) =>
            {
                states = prov.State_Get(country);
            };

            backgroundWorker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                if (states.Count == 1)
                {
                    if (!string.IsNullOrEmpty(states[0].DisplayName))
                    {
                        CityStateVisible = true;
                        States.Clear();
                        States.Add(states[0]);
                    }
                    else
                    {
                        CityStateVisible = false;
                    }
                }

                // Any non-empty result shows the state filter and replaces States with all entries
                // ordered by DisplayName. An empty result hides the filter.
                if (states.Count > 0)
                {
                    this.CityStateVisible = true;
                    States.Clear();
                    foreach (State c in states.OrderBy(k => k.DisplayName))
                    {
                        States.Add(c);
                    }
                }
                else
                {
                    CityStateVisible = false;
                }
                // The old results are dropped because they belong to the previous country
                // selection.
                if (Cities != null)
                {
                    Cities.Clear();
                }
            };
            backgroundWorker.RunWorkerAsync();
        }

        private bool _CityPostalVisible;
        public bool CityPostalVisible
        {
            get { return _CityPostalVisible; }
            set
            {
                _CityPostalVisible = value;
                OnPropertyChanged("CityPostalVisible");
            }
        }

        private bool _CityStateVisible;
        public bool CityStateVisible
        {
            get
            {
                return _CityStateVisible;
            }
            set
            {
                _CityStateVisible = value;
                OnPropertyChanged("CityStateVisible");
            }
        }

        private string _CityVisiblePostalCode;
        public string CityVisiblePostalCode
        {
            get
            {
                return _CityVisiblePostalCode;
            }
            set
            {
                ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                string sResult = "";
                // A non-empty value is replaced by the provider's formatted version for
                // VisibleCityCountry, so a country must be selected before a code is entered. An
                // empty value is stored as is, with no formatting call.
                if (value != "")
                {
                    Exception formatError;
                    _CityVisiblePostalCode = prov.EnsurePostalCodeinCorrectFormat(VisibleCityCountry.Code, value, out sResult, out formatError);
                }
                else
                {
                    _CityVisiblePostalCode = "";
                }
                OnPropertyChanged("CityVisiblePostalCode");
            }
        }

        /// <summary>
        /// Builds a search from the city tab's filters and runs GetCities in the background, adding
        /// the results to Cities ordered by CityName. The country defaults to "US" when no visible
        /// country has a code, and the state and postal code default to empty.
        /// </summary>
        private void LoadCities()
        {
            if (Cities == null)
            {
                Cities = new ObservableCollection<City>();
            }
            string postalCode = this.CityVisiblePostalCode;
            string country = "US";
            string stateCode = "";
            if (VisibleCityCountry != null && VisibleCityCountry.Code != null)
            {
                country = this.VisibleCityCountry.Code;
            }
            if (VisibleCityState != null && VisibleCityState.Code != null)
            {
                stateCode = VisibleCityState.Code;
            }

            // A null postal code is turned into an empty one so the length checks below can run.
            if (postalCode == null)
            {
                postalCode = "";
            }
            // When either the state filter or the postal filter is visible, at least one of them
            // must be filled. For example, a country with states shown, no state chosen and an
            // empty postal code gets the message and an early return.
            if (CityStateVisible || CityPostalVisible)
            {
                if (stateCode.Length == 0 && postalCode.Length == 0)
                {
                    // The title and text come from the project's resource strings and are shown
                    // through the injected application commands.
                    Commands.DisplayMessage(PELVAVIO.Location.DataProvider.Resources.Resources.Error, PELVAVIO.Location.DataProvider.Resources.Resources.Search_MoreInfo_Choices);
                    return;
                }
            }

            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
            List<City> cities = new List<City>();
            // Cleared only after validation passes, so a rejected search leaves the earlier
            // results visible.
            Cities.Clear();

            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            string processID = System.Guid.NewGuid().ToString();
            OpenStatusEvent openEvent = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Cities",
                Title = "Loading Cities",
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

            backgroundWorker.DoWork += (s, args) =>
            {
                // The criteria are built from locals captured on the calling thread, so the worker
                // never reads bound properties.
                CitySearchCriteria search = new CitySearchCriteria();
                search.PostalCode = postalCode;
                search.CountryCode = country;
                search.StateProvinceCode = stateCode;
                cities = prov.GetCities(search);
            };

            backgroundWorker.RunWorkerCompleted += (s, args) =>
            {

                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                foreach (City c in cities.OrderBy(k => k.CityName))
                {
                    Cities.Add(c);
                }
            };

            backgroundWorker.RunWorkerAsync();

        }

        private RelayCommand _ImportCityCommand;
        private string _ImportCityGUID = "";

        public ICommand ImportCityCommand
        {
            get
            {
                if (_ImportCityCommand is null)
                    _ImportCityCommand = new RelayCommand((param) =>
                    {
                    }, (param) =>
                   {
                       return true;
                   });

                return _ImportCityCommand;
            }
        }
        #endregion

        #region Settings

        private bool _LocationProviderEnabled;
        public bool LocationProviderEnabled
        {
            get
            {
                return _LocationProviderEnabled;
            }
            set
            {
                _LocationProviderEnabled = value;
                OnPropertyChanged("LocationProviderEnabled");
            }
        }

        private List<string> _Providers;
        /// <summary>
        /// A plain List, so the view only sees changes when the property is reassigned. Dispose
        /// empties it.
        /// </summary>
        public List<string> Providers
        {
            get
            {
                return this._Providers;
            }
            set
            {
                this._Providers = value;
                OnPropertyChanged("Providers");
            }
        }

        private string _SelectedProvider;
        public string SelectedProvider
        {
            get
            {
                return this._SelectedProvider;
            }
            set
            {
                this._SelectedProvider = value;
                OnPropertyChanged("SelectedProvider");
            }
        }

        private void LoadSettings()
        {
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Detaches everything the constructor attached: the three import subscriptions, using the
        /// same method groups, and the handler on its own PropertyChanged. Then it empties the
        /// collections. Clearing an ObservableCollection raises a reset notification, so views
        /// still bound to Cities, States or Countries see them become empty.
        /// </summary>
        public void Dispose()
        {
            this._EventAggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            this._EventAggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            this._EventAggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            this.PropertyChanged -= CountriesViewModel_PropertyChanged;

            if (Cities != null)
            {
                Cities.Clear();
            }
            if (States != null)
            {
                States.Clear();
            }
            if (Countries != null)
            {
                Countries.Clear();
            }
            if (Providers != null)
            {
                Providers.Clear();
            }
            if (States != null)
            {
                States.Clear();
            }
            if (TestCities != null)
            {
                TestCities.Clear();
            }
        }
        #endregion DISPOSE

        #region "Save Command"

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand is null)
                    _SaveCommand = new RelayCommand((param) =>
                    {
                    }, (param) =>
                    {
                        return true;
                    });

                return _SaveCommand;
            }
        }
        #endregion

    }

}
