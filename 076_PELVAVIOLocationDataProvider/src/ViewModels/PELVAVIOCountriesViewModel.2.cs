/*
 * Drives a popup for maintaining countries, states and cities through an ILocationProvider that is
 * resolved from the Unity container each time it is needed. Opening the popup loads the country
 * list on a BackgroundWorker. When that load completes, US becomes the default country for the
 * state tab, the state form, the city form and the city search, and three of those setters start
 * state loaders in turn. Each background job opens a status dialog through the event aggregator
 * under a fresh GUID and closes it by publishing StatusDialogCanceled with that GUID when the
 * worker completes. Import start, progress and completion events are routed to the country, state
 * or city panel by comparing their job ID with stored import GUIDs. One States collection is
 * refilled by three loaders, so whichever finishes last decides what it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Input;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PELVAVIO.Location.DataProvider.Views;
using PriraVik.BusinessObjects;
using PELVAVIO.Location.DataProvider.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Location.DataProvider.ViewModels
{
    /// <summary>
    /// Most properties here simply store the value and raise PropertyChanged under their own name;
    /// the setters that also start loads or normalize input are noted where they appear. Commands
    /// are RelayCommands created on first read of their property, and the can-execute delegates
    /// shown here all return true, so the bound buttons stay enabled whatever the form contains.
    /// </summary>
    public class PELVAVIOCountriesViewModel : PopupViewModelBase, ICountriesViewModel
    {

        #region Constructor
        /// <summary>
        /// Dependencies handed in by the constructor and kept for the life of the view model;
        /// commands and loaders read them long after construction.
        /// </summary>
        private IEventAggregator _EventAggregator = null;
        /// <summary>
        /// Used as a service locator: ILocationProvider is resolved from it at the point of use (in
        /// commands, loaders and even the postal-code setters) rather than once here, so each
        /// operation works with whatever instance the container returns at that moment.
        /// </summary>
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;
        private IApplicationCommands _Commands = null;
        private IDispatcher _Dispatcher = null;
        /// <summary>
        /// Exposed for bindings and used by LoadCities to show its validation message through
        /// DisplayMessage, whereas the commands report their errors through DisplayMessageEvent.
        /// </summary>
        public IApplicationCommands Commands { get { return _Commands; } }
        public IDispatcher Dispatcher { get { return _Dispatcher; } }
        /// <summary>
        /// Backing field for CloseCommand; the getter builds the RelayCommand on the first read and
        /// hands back the same instance afterwards, a pattern repeated by every command property in
        /// this class.
        /// </summary>
        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // Closing is expressed purely as a WindowState change;
                    // CountriesViewModel_PropertyChanged sees it but does nothing, because it acts
                    // only when the new state is Open.
                    _CloseCommand = new RelayCommand((param) => { WindowState = PopupWindowState.Closed; },
                                                      (param) => { return true; });
                }
                return _CloseCommand;
            }
        }

        /// <summary>
        /// The view, the container and the display strings go to PopupViewModelBase, and the popup
        /// starts Closed, so nothing is loaded during construction; data loading waits until
        /// WindowState becomes Open.
        /// </summary>
        public PELVAVIOCountriesViewModel(ICountriesView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base(view, container, "Cities / States / Countries", "PELVAVIO Location Provider", "CityStatePostalCodeViewModel", PopupWindowState.Closed)
        {
            _Commands = commands;
            _Dispatcher = dispatcher;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Import progress, start and completion notifications are routed by job ID to the
            // country, state or city panel; Dispose removes these three subscriptions again.
            _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _EventAggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _EventAggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            // Announces QuickLinksClosed with the key "country" as soon as the view model is
            // constructed, before the popup is opened.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("country");
            // The view model listens to its own PropertyChanged so it can react when the popup is
            // opened; Dispose detaches this handler.
            PropertyChanged += CountriesViewModel_PropertyChanged;
        }

        /// <summary>
        /// Runs for every property change but acts only when WindowState turns Open, so each
        /// reopening of the popup reloads the country list from the provider and repeats the
        /// default selections made by LoadCountries.
        /// </summary>
        private void CountriesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "WindowState") && (this.WindowState == PopupWindowState.Open))
            {
                // LoadCountries returns as soon as its worker has started; the country list and
                // the US defaults arrive later, in its completion handler.
                LoadCountries();
                LoadSettings();
                TestingEnabled = false;
                try
                {
                    TestingEnabled = true;
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion

        #region test data
        /// <summary>
        /// Test panel state: it lets the user run a city lookup against the provider with any
        /// country, state and postal code and see the resulting list.
        /// </summary>
        private bool _TestingEnabled = false;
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
        /// Result list of the test lookup; TestCommand replaces it with an empty list at the start
        /// and with the found cities on completion.
        /// </summary>
        private List<City> _TestCities = null;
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
        /// Focus flag for the test country field; ClearTestCommand drops it and raises it again so
        /// the view can move focus back there.
        /// </summary>
        private bool _FocusTestCountry = false;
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
        /// Defaults to US. The TestZipCode setter reads this value when it normalizes, so the
        /// country should be set before the postal code.
        /// </summary>
        private string _TestCountryCode = "US";
        public string TestCountryCode
        {
            get { return _TestCountryCode; }
            set
            {
                _TestCountryCode = value;
                OnPropertyChanged("TestCountryCode");
            }
        }

        private string _TestStateCode = null;
        public string TestStateCode
        {
            get { return _TestStateCode; }
            set
            {
                _TestStateCode = value;
                OnPropertyChanged("TestStateCode");
            }
        }
        private string _TestZipCode = null;
        public string TestZipCode
        {
            get { return _TestZipCode; }
            set
            {
                // The setter does not keep the raw input. It asks the provider to reformat the
                // value for TestCountryCode, stores the returned string and discards the error
                // text and exception outputs. The stored value can therefore differ from what was
                // typed, and the change notification pushes the normalized form back to the bound
                // field. An empty string is also passed to the provider.
                ILocationProvider tester = _Container.Resolve<ILocationProvider>();
                string error = "";
                Exception exception;
                string normalizedzip = tester.EnsurePostalCodeinCorrectFormat(TestCountryCode, value, out error, out exception);
                _TestZipCode = normalizedzip;
                OnPropertyChanged("TestZipCode");
            }
        }

        private RelayCommand _ClearTestCommand;
        public ICommand ClearTestCommand
        {
            get
            {
                if (_ClearTestCommand == null)
                {
                    _ClearTestCommand = new RelayCommand((param) =>
                    {
                        // FocusTestCountry is set false first and true last, so a binding on it
                        // sees a real change and can move focus back to the country field even if
                        // the flag was already true.
                        FocusTestCountry = false;
                        TestCities = new List<City>();
                        // The country is reset before the postal code so that the empty postal
                        // code is normalized against US rather than the previous test country.
                        TestCountryCode = "US";
                        TestZipCode = "";
                        TestStateCode = "";
                        FocusTestCountry = true;

                    },
                                                      (param) => { return true; });
                }
                return _ClearTestCommand;
            }
        }
        private RelayCommand _LoadCountryDataCommand;
        public ICommand LoadCountryDataCommand
        {
            get
            {
                if (_LoadCountryDataCommand == null)
                {
                    _LoadCountryDataCommand = new RelayCommand((param) =>
                    {
                        ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                        var countries = new string[] { "GB", "BR", "IT" };
                    },
                                                      (param) => { return true; });
                }
                return _LoadCountryDataCommand;
            }
        }
        private RelayCommand _TestCommand;
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand((param) =>
                    {
                        // Earlier results are emptied at once so the list does not show stale
                        // cities while the search runs.
                        TestCities = new List<City>();
                        // The criteria are copied from the backing fields on the UI thread before
                        // the worker starts, so edits made while the search runs do not change
                        // this query.
                        var testparams = new CitySearchCriteria();
                        testparams.CountryCode = _TestCountryCode;
                        testparams.StateProvinceCode = _TestStateCode;
                        testparams.PostalCode = _TestZipCode;
                        var cities = new List<City>();
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        // A fresh GUID ties the StatusDialogOpen request to the
                        // StatusDialogCanceled published on completion, so the matching status
                        // dialog is closed. Each BackgroundWorker job in this class follows the
                        // same open/close pattern with its own GUID.
                        string processID = Guid.NewGuid().ToString();
                        OpenStatusEvent e = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Testing",
                            Title = "Testing"
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                        worker.DoWork += ((s, args) =>
                        {
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            // GetCities runs on the worker thread and replaces the captured cities
                            // variable; the completion handler reads that same variable.
                            cities = prov.GetCities(testparams);
                        });
                        // BackgroundWorker raises RunWorkerCompleted on the starting thread when
                        // that thread has a synchronization context, which lets this handler set
                        // bound properties when the command was invoked from the UI. If GetCities
                        // throws, the exception goes to args.Error, this handler still runs, and
                        // TestCities receives the empty list created above.
                        worker.RunWorkerCompleted += ((s, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            TestCities = cities;

                        });
                        worker.RunWorkerAsync();

                    },
                                                      (param) => { return true; });
                }
                return _TestCommand;
            }
        }



        #endregion

        #region Country
        /// <summary>
        /// Sentinel stored as a city's PostalCode when the city has no postal code of its own.
        /// AddCityCommand writes it when CityNotPostalAware is set, and EditCityCommand turns it
        /// back into an empty field with that flag set.
        /// </summary>
        public const string unaware = "ZIP_UNAWARE";
        /// <summary>
        /// Handles ImportStatusUpdateEvent, ignoring a null payload. The job ID is read now, but it
        /// is compared with the three stored import GUIDs inside the dispatched action, so the
        /// comparison uses the GUID values current when the UI thread runs it. A job ID that
        /// matches none of them is dropped.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                string id = p.JobID;
                // BeginInvoke queues the update onto the application's UI dispatcher without
                // waiting, so the bound message properties change on the UI thread whichever
                // thread published the status.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (id == this._ImportCountryGUID)
                                this.ImportMessageCountry = p.Message;
                            else if (id == this._StateImportGUID)
                                this.ImportMessageState = p.Message;
                            else if (id == this._ImportCityGUID)
                                this.ImportMessageCity = p.Message;
                        }), null);
            }
        }
        /// <summary>
        /// Handles ImportStarted: the published ID is compared with the country, state and city
        /// import GUIDs, and the matching panel is put into its in-progress state. Other IDs are
        /// ignored.
        /// </summary>
        private void EnableImport(string id)
        {
            if (id == this._ImportCountryGUID)
            {
                this.ImportMessageCountry = "Import Started.";
                this.ImportInProgressCountry = true;
            }
            else if (id == this._StateImportGUID)
            {
                this.ImportMessageCountry = "Import Started";
                this.ImportInProgressState = true;
            }
            else if (id == this._ImportCityGUID)
            {
                this.ImportMessageCity = "";
                this.ImportInProgressCity = true;
            }
        }
        /// <summary>
        /// Handles ImportCompleted: the panel whose import GUID matches is reloaded from the
        /// provider and its in-progress flag is cleared. Unlike UpdateImportMessage, this handler
        /// runs the reload directly in the subscriber call and not through the dispatcher.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == this._ImportCountryGUID)
            {
                LoadCountries();
                this.ImportInProgressCountry = false;
            }
            else if (id == this._StateImportGUID)
            {
                LoadStates();
                this.ImportInProgressState = false;
            }
            else if (id == this._ImportCityGUID)
            {
                LoadCities();
                this.ImportInProgressCity = false;
            }

        }
        private string _ImportMessageCountry;
        public string ImportMessageCountry
        {
            get { return _ImportMessageCountry; }
            set
            {
                _ImportMessageCountry = value;
                OnPropertyChanged("ImportMessageCountry");
            }
        }

        /// <summary>
        /// Code of the country loaded by EditCountryCommand; ClearCountry empties it when the form
        /// returns to add mode.
        /// </summary>
        private string _EditCountryCode;
        /// <summary>
        /// Returns the country form to add mode: the code, name and postal settings are emptied and
        /// the button caption goes back to "Add". FocusCountryCode is set false at the start and
        /// true again part-way through, so the focus binding sees a change even if the flag was
        /// already true.
        /// </summary>
        private void ClearCountry()
        {
            this.FocusCountryCode = false;
            this._EditCountryCode = "";
            this.AddCountryCommandButtonName = "Add";
            this.CountryCode = "";
            this.CountryName = "";
            this.CountryPostalAware = false;
            this.FocusCountryCode = true;
            PostalCodeLength = "";
            PostalCodeFormat = "";
        }

        private bool _FocusCountryCode = false;
        public bool FocusCountryCode
        {
            get { return _FocusCountryCode; }
            set
            {
                _FocusCountryCode = value;
                OnPropertyChanged("FocusCountryCode");
            }
        }
        /// <summary>
        /// Mirrors Country.ZipCityLookup in the edit form; EditCountryCommand fills in the postal
        /// format and length only when it is true.
        /// </summary>
        private bool _CountryPostalAware = false;
        public bool CountryPostalAware
        {
            get { return _CountryPostalAware; }
            set
            {
                _CountryPostalAware = value;
                OnPropertyChanged("CountryPostalAware");
            }
        }
        /// <summary>
        /// Caption of the country form's submit button: "Add" in add mode and "Update" after
        /// EditCountryCommand has loaded a country.
        /// </summary>
        private string _AddCountryCommandButtonName = "Add";
        public string AddCountryCommandButtonName
        {
            get { return _AddCountryCommandButtonName; }
            set
            {
                _AddCountryCommandButtonName = value;
                OnPropertyChanged("AddCountryCommandButtonName");
            }
        }

        private string _CountryName = null;
        public string CountryName
        {
            get { return _CountryName; }
            set
            {
                _CountryName = value;
                OnPropertyChanged("CountryName");
            }
        }
        private string _CountryCode = null;
        public string CountryCode
        {
            get { return _CountryCode; }
            set
            {
                _CountryCode = value;
                OnPropertyChanged("CountryCode");
            }
        }
        /// <summary>
        /// Sorted country list shared by the country grid and the four country pickers;
        /// LoadCountries creates it on first use and afterwards refills it in place.
        /// </summary>
        private ObservableCollection<Country> _Countries = null;
        public ObservableCollection<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        private bool _ImportInProgressCountry = false;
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
        /// True from the start of LoadCountries until its completion handler has repopulated
        /// Countries.
        /// </summary>
        private bool _LoadingDatabase = false;
        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }
        private void LoadCountries()
        {
            LoadingDatabase = true;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Countries",
                Title = "Loading Countries"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
            // The provider is resolved on the calling thread before the worker starts; DoWork then
            // uses the captured instance.
            ILocationProvider pro = _Container.Resolve<ILocationProvider>();
            // Writes to the console each container registration whose registered type's
            // assembly-qualified name contains "ILocationProvider"; this has no effect on the
            // loaded data.
            foreach (var reg in _Container.Registrations)
            {
                if (reg.RegisteredType.AssemblyQualifiedName.Contains("ILocationProvider"))
                {
                    Console.WriteLine(reg);
                }
            }
            var countries = new List<Country>();
            worker.DoWork += ((s, args) =>
            {
                countries = pro.Country_Get();

            });
            // Runs after Country_Get returns. Countries is created once and then cleared and
            // refilled in place, so views bound to the collection keep the same instance and see
            // the change through its collection notifications.
            worker.RunWorkerCompleted += ((s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                if (Countries == null) Countries = new ObservableCollection<Country>();
                Countries.Clear();
                // Countries are added in ascending Code order, e.g. BR, GB, IT, US.
                foreach (var c in countries.OrderBy(k => k.Code))
                {
                    Countries.Add(c);
                }

                // When US is in the list, it becomes the default for the city search, the state
                // list, the state form and the city form. The setters have side effects:
                // VisibleCityCountry starts LoadCityState and VisibleStateCountry starts
                // LoadStates, both on workers, while CityCountry runs LoadCityEntryStates
                // synchronously. All three refill the shared States collection, so its final
                // contents depend on which load finishes last. Without US, the earlier selections
                // are left as they are.
                if (Countries.Count(k => k.Code == "US") > 0)
                {
                    VisibleCityCountry = Countries.FirstOrDefault(k => k.Code == "US");
                    VisibleStateCountry = Countries.FirstOrDefault(k => k.Code == "US");
                    StateCountry = Countries.FirstOrDefault(k => k.Code == "US");
                    CityCountry = Countries.FirstOrDefault(k => k.Code == "US");
                }

                LoadingDatabase = false;
            });
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Set when the city being edited carries the ZIP_UNAWARE sentinel; AddCityCommand then
        /// stores the sentinel instead of CityPostalCode, and ClearCity resets the flag.
        /// </summary>
        private bool _CityNotPostalAware = false;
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
                if (_DeleteCountryCommandCommand == null)
                {
                    _DeleteCountryCommandCommand = new RelayCommand((param) =>
                    {
                        // Parameters that are not Country objects are ignored, so a binding that
                        // passes something else does nothing.
                        if (param is PriraVik.BusinessObjects.Country)
                        {
                            Country c = (PriraVik.BusinessObjects.Country)param;
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;
                            string processID = Guid.NewGuid().ToString();
                            OpenStatusEvent e = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting Country: " + c.Code,
                                Title = "Deleting Country"
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                            worker.DoWork += ((s, args) =>
                            {

                            });
                            // The country is removed from the local Countries list in the
                            // completion handler, after the status dialog has been told to close.
                            worker.RunWorkerCompleted += ((s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                Countries.Remove(c);

                            });
                            worker.RunWorkerAsync();
                        }

                    },
                    (param) => { return true; });
                }
                return _DeleteCountryCommandCommand;
            }
        }

        private RelayCommand _EditCountryCommandCommand;
        public ICommand EditCountryCommand
        {
            get
            {
                if (_EditCountryCommandCommand == null)
                {
                    _EditCountryCommandCommand = new RelayCommand((param) =>
                    {

                        if (param is Country)
                        {
                            Country c = (Country)param;
                            // ClearCountry runs first so that a postal format and length left from
                            // an earlier edit do not remain when the selected country has no
                            // postal settings.
                            ClearCountry();

                            this.CountryCode = c.Code;
                            this.CountryName = c.Name;
                            CountryPostalAware = c.ZipCityLookup;
                            // The postal format and maximum length are copied only for countries
                            // with ZipCityLookup and a non-null PostalAware block; for example, a
                            // MaxLength of 5 appears in the form as the text "5".
                            if (CountryPostalAware)
                            {
                                if (c.PostalAware != null)
                                {
                                    PostalCodeFormat = c.PostalAware.Format;
                                    PostalCodeLength = c.PostalAware.MaxLength.ToString();
                                }
                            }

                            // The edited code is remembered and the caption switched to Update, so
                            // the form now reads as editing an existing country.
                            this.FocusCountryCode = true;
                            _EditCountryCode = c.Code;
                            this.AddCountryCommandButtonName = "Update";
                        }

                    },
                                                      (param) => { return true; });
                }
                return _EditCountryCommandCommand;
            }
        }
        private RelayCommand _ExportCountryCommandCommand;
        public ICommand ExportCountryCommand
        {
            get
            {
                if (_ExportCountryCommandCommand == null)
                {
                    _ExportCountryCommandCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // The countries are copied into a List<object> because ItemsToExport
                            // takes untyped items; ExportType tells the receiver to treat them as
                            // Country.
                            List<object> items = new List<object>();
                            // _Countries is null until the first LoadCountries has completed.
                            // Enumerating it then throws, and the catch below ends the command
                            // without publishing an export.
                            foreach (Country c in _Countries)
                            {
                                items.Add(c);
                            }

                            // For a selection-list export, DataTableToExport and ItemToExport are
                            // left null and the rows travel in ItemsToExport.
                            ExportEvent e = new ExportEvent();
                            e.DataTableToExport = null;
                            e.ExportObjectType = PriraVik.Client.Infrastructure.Events.ExportEvent.ExportTypes.SELECTION_LIST;
                            e.ExportType = typeof(PriraVik.BusinessObjects.Country);
                            e.ItemsToExport = items;
                            e.ItemToExport = null;
                            _EventAggregator.GetEvent<ExportRequested>().Publish(e);
                        }
                        catch (Exception ex)
                        {
                            var ms = ex.Message.ToString();
                        }
                    },
                                                      (param) => { return true; });
                }
                return _ExportCountryCommandCommand;
            }
        }
        /// <summary>
        /// Kept as text for the bound field: EditCountryCommand fills it from PostalAware.MaxLength
        /// and ClearCountry empties it.
        /// </summary>
        private string _PostalCodeLength = "";
        public string PostalCodeLength
        {
            get { return _PostalCodeLength; }
            set
            {
                _PostalCodeLength = value;
                OnPropertyChanged("PostalCodeLength");
            }
        }
        private string _PostalCodeFormat = "";
        public string PostalCodeFormat
        {
            get { return _PostalCodeFormat; }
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
                if (_AddCountryCommandCommand == null)
                {
                    _AddCountryCommandCommand = new RelayCommand((param) =>
                    {
                        //ADD Commands
                        var mandatory = "";
                        var mandatorystart = "The following fields are required:\n";
                        // Every failing field is collected before anything is reported. The code
                        // is trimmed before it is checked, so " GB " passes while "GBR" (three
                        // characters) and a blank code fail. When both the code and the name fail,
                        // the message is the header line followed by both entries on separate
                        // lines.
                        if (_CountryCode == null || (_CountryCode.Trim() == "") || _CountryCode.Trim().Length > 2)
                        {
                            mandatory += "Country Code (Must be 2 characters)\n";
                        }
                        if (_CountryName == null || (_CountryName.Trim() == ""))
                        {
                            mandatory += "Country Name\n";
                        }
                        if (mandatory.Length > 0)
                        {
                            mandatory = mandatorystart + mandatory;
                            Message emes = new Message()
                            {
                                Title = "Error",
                                MessageContents = mandatory
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(emes);
                            // Returning here leaves the form as it is so the user can correct the
                            // fields; no status dialog is opened.
                            return;
                        }
                        // Resolving the provider or starting the worker can throw; such errors are
                        // shown through DisplayMessageEvent and do not escape the command.
                        try
                        {
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;
                            string processID = Guid.NewGuid().ToString();
                            OpenStatusEvent e = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Updating Countries",
                                Title = "Updating Countries"
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                            worker.DoWork += ((s1, args) =>
                            {
                            });
                            // On completion the country list is reloaded from the provider, which
                            // also reapplies the US defaults, and the form is reset to add mode.
                            worker.RunWorkerCompleted += ((s1, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                LoadCountries();
                                ClearCountry();
                            });
                            worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            Message emessage = new Message()
                            {
                                Title = "Error",
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(emessage);
                        }
                    },
                                                      (param) => { return true; });
                }
                return _AddCountryCommandCommand;
            }
        }
        /// <summary>
        /// Job ID of the country import, compared by string equality in the import event handlers
        /// and sent by the cancel command.
        /// </summary>
        private string _ImportCountryGUID;
        private RelayCommand _ImportCountryCommandCommand;
        public ICommand ImportCountryCommand
        {
            get
            {
                if (_ImportCountryCommandCommand == null)
                {
                    _ImportCountryCommandCommand = new RelayCommand((param) =>
                    {
                    },
                                                      (param) => { return true; });
                }
                return _ImportCountryCommandCommand;
            }
        }
        private RelayCommand _ClearCountryCommandCommand;
        public ICommand ClearCountryCommand
        {
            get
            {
                if (_ClearCountryCommandCommand == null)
                {
                    _ClearCountryCommandCommand = new RelayCommand((param) =>
                    {
                        ClearCountry();
                    },
                                                      (param) => { return true; });
                }
                return _ClearCountryCommandCommand;
            }
        }
        private RelayCommand _CancelCountryImportCommandCommand;
        public ICommand CancelCountryImportCommand
        {
            get
            {
                if (_CancelCountryImportCommandCommand == null)
                {
                    _CancelCountryImportCommandCommand = new RelayCommand((param) =>
                    {
                        // Two notifications carry the same GUID: ImportCanceledEvent announces
                        // that the import job is cancelled, and StatusDialogCanceled closes the
                        // status dialog registered under that job ID.
                        _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportCountryGUID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportCountryGUID });
                    },
                                                      (param) => { return true; });
                }
                return _CancelCountryImportCommandCommand;
            }
        }
        #endregion

        #region State

        /// <summary>
        /// DatabaseID of the state loaded by EditStateCommand.
        /// </summary>
        private int? _StateID;
        private string _StateImportGUID;
        private string _DataDate;
        private int _TabControlSelectedIndex = 0;
        /// <summary>
        /// Computed from the selected tab: true for index 2 and above (the third tab onward) and
        /// false for indexes 0 and 1.
        /// </summary>
        public bool DataDateVisible
        {
            get
            {
                if (TabControlSelectedIndex > 1)
                    return true;
                return false;
            }
        }
        public int TabControlSelectedIndex
        {
            get { return _TabControlSelectedIndex; }
            set
            {
                _TabControlSelectedIndex = value;
                OnPropertyChanged("TabControlSelectedIndex");
                // DataDateVisible has no setter of its own, so the tab index setter also raises
                // its change notification; without it the binding would keep the old visibility.
                OnPropertyChanged("DataDateVisible");
            }
        }

        private string _AddStateCommandButtonName = "Add";
        public string AddStateCommandButtonName
        {
            get { return _AddStateCommandButtonName; }
            set
            {
                _AddStateCommandButtonName = value;
                OnPropertyChanged("AddStateCommandButtonName");
            }
        }
        private bool _FocusStateCode = false;
        public bool FocusStateCode
        {
            get { return _FocusStateCode; }
            set
            {
                _FocusStateCode = value;
                OnPropertyChanged("FocusStateCode");
            }
        }
        /// <summary>
        /// Country that filters the state tab's list, separate from StateCountry, which belongs to
        /// the add/edit form.
        /// </summary>
        private Country _VisibleStateCountry = null;

        public Country VisibleStateCountry
        {
            get { return _VisibleStateCountry; }
            set
            {
                _VisibleStateCountry = value;
                OnPropertyChanged("VisibleStateCountry");
                // Assigning a country reloads the state list at once, even when the same country
                // is assigned again, because the setter does not compare with the previous value.
                LoadStates();

            }
        }
        private string _StateName = null;
        public string StateName
        {
            get { return _StateName; }
            set
            {
                _StateName = value;
                OnPropertyChanged("StateName");
            }
        }
        private string _StateCode = null;
        public string StateCode
        {
            get { return _StateCode; }
            set
            {
                _StateCode = value;
                OnPropertyChanged("StateCode");
            }
        }
        /// <summary>
        /// Country chosen in the state add/edit form; AddStateCommand builds the new state with
        /// this country's code.
        /// </summary>
        private Country _StateCountry = null;
        public Country StateCountry
        {
            get { return _StateCountry; }
            set
            {
                _StateCountry = value;
                OnPropertyChanged("StateCountry");
            }
        }


        private string _ImportMessageState;
        public string ImportMessageState
        {
            get { return _ImportMessageState; }
            set
            {
                _ImportMessageState = value;
                OnPropertyChanged("ImportMessageState");
            }
        }

        private bool _ImportInProgressState = false;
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
        /// This collection is shared: the state tab (LoadStates), the city entry form
        /// (LoadCityEntryStates) and the city search filter (LoadCityState) each clear and refill
        /// it.
        /// </summary>
        private ObservableCollection<PriraVik.BusinessObjects.State> _States = null;
        public ObservableCollection<PriraVik.BusinessObjects.State> States
        {
            get { return _States; }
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
                if (_CancelStateImportCommand == null)
                {
                    _CancelStateImportCommand = new RelayCommand((param) =>
                    {
                        // Same cancellation pattern as the country import, using the state
                        // import's job ID for both the cancel notice and the status dialog.
                        _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_StateImportGUID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _StateImportGUID });
                    },
                                                      (param) => { return true; });
                }
                return _CancelStateImportCommand;
            }
        }

        private RelayCommand _EditStateCommand;
        public ICommand EditStateCommand
        {
            get
            {
                if (_EditStateCommand == null)
                {
                    _EditStateCommand = new RelayCommand((param) =>
                    {
                        if (param is State)
                        {
                            State state = (State)param;
                            // Remembering the DatabaseID and switching the caption to Update mark
                            // the form as editing an existing state.
                            _StateID = state.DatabaseID;
                            AddStateCommandButtonName = "Update";
                            // StateCountry is set to the instance already in Countries with a
                            // matching code, so the selection refers to an item of the bound list.
                            // If no country matches, the form keeps its current country.
                            if (Countries.Count(k => k.Code == state.CountryCode) > 0)
                            {
                                StateCountry = Countries.FirstOrDefault(k => k.Code == state.CountryCode);
                            }
                            StateCode = state.Code;
                            StateName = state.Name;
                            FocusStateCode = true;
                        }
                    },
                                                      (param) => { return true; });
                }
                return _EditStateCommand;
            }
        }
        private RelayCommand _DeleteStateCommand;
        public ICommand DeleteStateCommand
        {
            get
            {
                if (_DeleteStateCommand == null)
                {
                    _DeleteStateCommand = new RelayCommand((param) =>
                    {
                        if (param is State)
                        {
                            State state = (State)param;

                            // Unlike country deletion, the state is taken out of the visible list
                            // straight away, before the worker starts.
                            States.Remove(state);
                            
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;
                            string processID = Guid.NewGuid().ToString();
                            OpenStatusEvent e = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting States",
                                Title = "Deleting States"
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                            worker.DoWork += ((s, args) =>
                            {
                               
                            });
                            worker.RunWorkerCompleted += ((s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                            });
                            worker.RunWorkerAsync();
                        }

                    },
                                                      (param) => { return true; });
                }
                return _DeleteStateCommand;
            }
        }
        private RelayCommand _AddStateCommand;
        public ICommand AddStateCommand
        {
            get
            {
                if (_AddStateCommand == null)
                {
                    _AddStateCommand = new RelayCommand((param) =>
                    {
                        //ADD Commands
                        string processID;
                        var mandatory = "";
                        var mandatorystart = "The following fields are required:\n";
                        // The three required fields are checked independently. For example, with a
                        // country selected but a blank code and name, the message lists "State
                        // Code" and "State Name" under the header. Whitespace-only input counts as
                        // blank because each value is trimmed before the comparison.
                        if (StateCountry == null || StateCountry.Code == null || (StateCountry.Code.Trim() == "")) mandatory += "Country/Territory\n";
                        if (StateCode == null || (StateCode.Trim() == "")) mandatory += "State Code\n";
                        if (StateName == null || (StateName.Trim() == "")) mandatory += "State Name\n";
                        if (mandatory.Length > 0)
                        {
                            mandatory = mandatorystart + mandatory;
                            Message emg = new Message()
                            {
                                Title = "Error",
                                MessageContents = mandatory
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(emg);
                            return;
                        }
                        ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        processID = Guid.NewGuid().ToString();
                        OpenStatusEvent e = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Deleting States",
                            Title = "Deleting States"
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                        // The new State is built on the UI thread from the current form values, so
                        // later edits to the form do not change it.
                        var state = new State();
                        state.Code = StateCode;
                        state.CountryCode = StateCountry.Code;
                        state.Name = StateName;
                        worker.DoWork += ((s1, args) =>
                        {

                        });
                        // Completion reloads the list for VisibleStateCountry, which may differ
                        // from the country the state was entered under, and then resets the form.
                        worker.RunWorkerCompleted += ((s1, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            LoadStates();
                            ClearState();
                        });
                        worker.RunWorkerAsync();
                    },
                                                      (param) => { return true; });
                }
                return _AddStateCommand;
            }
        }
        private RelayCommand _ImportStateCommand;
        public ICommand ImportStateCommand
        {
            get
            {
                if (_ImportStateCommand == null)
                {
                    _ImportStateCommand = new RelayCommand((param) =>
                    {
                    },
                                                      (param) => { return true; });
                }
                return _ImportStateCommand;
            }
        }
        private RelayCommand _ExportStateCommand;
        public ICommand ExportStateCommand
        {
            get
            {
                if (_ExportStateCommand == null)
                {
                    _ExportStateCommand = new RelayCommand((param) =>
                    {
                    },
                                                      (param) => { return true; });
                }
                return _ExportStateCommand;
            }
        }
        private RelayCommand _ClearStateCommand;
        public ICommand ClearStateCommand
        {
            get
            {
                if (_ClearStateCommand == null)
                {
                    _ClearStateCommand = new RelayCommand((param) =>
                    {
                        ClearState();
                    },
                                                      (param) => { return true; });
                }
                return _ClearStateCommand;
            }
        }
        /// <summary>
        /// Returns the state form to add mode. StateCountry is left as it was so that several
        /// states can be entered for the same country in a row, and FocusStateCode is toggled false
        /// then true to trigger focus again.
        /// </summary>
        private void ClearState()
        {
            this.FocusStateCode = false;
            this.StateCode = "";
            this.StateName = "";
            this.AddStateCommandButtonName = "Add";
            this.FocusStateCode = true;
        }

        /// <summary>
        /// Fills the state tab's list for VisibleStateCountry. States is emptied immediately; with
        /// no country, or a null or blank code, it stays empty and no worker starts.
        /// </summary>
        private void LoadStates()
        {
            if (States == null) States = new ObservableCollection<State>();
            States.Clear();
            if ((VisibleStateCountry == null) || (VisibleStateCountry.Code == null) || (VisibleStateCountry.Code.Trim() == "")) // No Country Selected
                return;
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();
            // The country code is copied before the worker starts, so a later change of selection
            // does not alter this query.
            var countrycode = VisibleStateCountry.Code;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading States",
                Title = "Loading States"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
            var states = new List<State>();
            worker.DoWork += ((s, args) =>
            {
                states = provider.State_Get(countrycode);
            });
            // Completion clears States again before adding the result sorted by Name, so anything
            // another loader put into the shared collection in the meantime is replaced. For
            // example, if LoadCityState finishes first and this handler later, the state tab's
            // list is what remains.
            worker.RunWorkerCompleted += ((s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                States.Clear();
                foreach (var c in states.OrderBy(k => k.Name))
                {
                    States.Add(c);
                }
            });
            worker.RunWorkerAsync();
        }
        #endregion

        #region city


        private bool _FocusCityName = false;
        public bool FocusCityName
        {
            get { return _FocusCityName; }
            set
            {
                _FocusCityName = value;
                OnPropertyChanged("FocusCityName");
            }
        }
        private Country _CityCountry = null;
        public Country CityCountry
        {
            get { return _CityCountry; }
            set
            {
                _CityCountry = value;
                OnPropertyChanged("CityCountry");
                // Selecting the city form's country reloads the states synchronously through
                // LoadCityEntryStates, so when this setter returns, States already holds that
                // country's states and CityState can be matched against them.
                LoadCityEntryStates();
            }
        }

        /// <summary>
        /// Shows the state picker of the city entry form; LoadCityEntryStates hides it while
        /// loading and shows it when the chosen country has states.
        /// </summary>
        private bool _CityStateEntryVisible = false;
        public bool CityStateEntryVisible
        {
            get { return _CityStateEntryVisible; }
            set
            {
                _CityStateEntryVisible = value;
                OnPropertyChanged("CityStateEntryVisible");
            }
        }
        /// <summary>
        /// Loads states for the city entry form on the calling thread, with no worker and no status
        /// dialog. The entry state picker is hidden while loading. When at least one state comes
        /// back, both the entry picker and the search state picker are shown; a country with no
        /// states leaves the list empty and the entry picker hidden.
        /// </summary>
        private void LoadCityEntryStates()
        {
            if (States == null) States = new ObservableCollection<State>();
            CityStateEntryVisible = false;
            States.Clear();
            if ((CityCountry == null) || (CityCountry.Code == null) || (CityCountry.Code == "")) // No Country Selected
                return;
            var countrycode = CityCountry.Code;
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();
            var states = new List<State>();
            states = provider.State_Get(countrycode);
            States.Clear();
            foreach (var c in states.OrderBy(k => k.Name))
            {
                States.Add(c);
            }
            if (States.Count > 0)
            {
                CityStateEntryVisible = true;
                CityStateVisible = true; // Same time as entry form.
            }

        }
        private bool _FocusCityCountry = false;
        public bool FocusCityCountry
        {
            get { return _FocusCityCountry; }
            set
            {
                _FocusCityCountry = value;
                OnPropertyChanged("FocusCityCountry");
            }
        }
        private ObservableCollection<City> _Cities = null;
        public ObservableCollection<City> Cities
        {
            get { return _Cities; }
            set
            {
                _Cities = value;
                OnPropertyChanged("Cities");
            }
        }

        /// <summary>
        /// State chosen in the city add/edit form; VisibleCityState is the separate state filter
        /// that LoadCities reads.
        /// </summary>
        private State _CityState = null;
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
        /// State filter of the city search; LoadCities sends its Code, or an empty string when it
        /// is unset.
        /// </summary>
        private State _VisibleCityState = null;
        public State VisibleCityState
        {
            get { return _VisibleCityState; }
            set
            {
                _VisibleCityState = value;
                OnPropertyChanged("VisibleCityState");
            }
        }

        private Country _VisibleCityCountry = null;
        public Country VisibleCityCountry
        {
            get { return _VisibleCityCountry; }
            set
            {
                _VisibleCityCountry = value;
                OnPropertyChanged("VisibleCityCountry");
                // Assigning null stores the value and raises the notification but starts nothing
                // else. For a real country, the postal search field is shown only when the country
                // has ZipCityLookup; otherwise the postal filter is cleared first, so LoadCities
                // does not search by a code the field no longer shows. LoadCityState then rebuilds
                // the state filter for the new country.
                if (value != null)
                {
                    CityPostalVisible = value.ZipCityLookup;
                    if (!(value.ZipCityLookup))
                    {
                        // Assigning an empty string goes through the setter's empty branch, which
                        // skips the provider.
                        CityVisiblePostalCode = "";
                    }
                    LoadCityState();
                }
            }
        }
        private string _AddCityCommandButtonName = "Add";
        public string AddCityCommandButtonName
        {
            get { return _AddCityCommandButtonName; }
            set
            {
                _AddCityCommandButtonName = value;
                OnPropertyChanged("AddCityCommandButtonName");
            }
        }

        /// <summary>
        /// Postal code in the city form. Unlike CityVisiblePostalCode, it is stored exactly as
        /// entered, without normalization.
        /// </summary>
        private string _CityPostalCode = null;
        public string CityPostalCode
        {
            get { return _CityPostalCode; }
            set
            {
                _CityPostalCode = value;
                OnPropertyChanged("CityPostalCode");
            }
        }
        private string _CityName = null;
        public string CityName
        {
            get { return _CityName; }
            set
            {
                _CityName = value;
                OnPropertyChanged("CityName");
            }
        }

        private bool _ImportInProgressCity = false;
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
            get { return _ImportMessageCity; }
            set
            {
                _ImportMessageCity = value;
                OnPropertyChanged("ImportMessageCity");
            }
        }
        /// <summary>
        /// Job ID of the city import, matched by the import event handlers. It starts as an empty
        /// string, whereas the country and state import IDs start as null.
        /// </summary>
        private string _ImportCityGUID = "";
        /// <summary>
        /// ID of the city being edited. Null leaves the City built by AddCityCommand without an ID,
        /// and ClearCity resets it.
        /// </summary>
        private int? _CityID = null;
        /// <summary>
        /// Returns the city form to add mode while keeping CityCountry and CityState, so
        /// consecutive entries stay in the same country and state. CityNotPostalAware is reset
        /// after the focus toggle.
        /// </summary>
        private void ClearCity()
        {
            this.FocusCityName = false;
            this._CityID = null;
            this.AddCityCommandButtonName = "Add";
            this.CityName = "";
            this.CityPostalCode = "";
            this.FocusCityName = true;
            this.CityNotPostalAware = false;
        }
        private RelayCommand _CancelCityImportCommand;
        public ICommand CancelCityImportCommand
        {
            get
            {
                if (_CancelCityImportCommand == null)
                {
                    _CancelCityImportCommand = new RelayCommand((param) =>
                    {
                        // Same cancellation pattern as the other imports, using the city import's
                        // job ID.
                        _EventAggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportCityGUID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportCityGUID });
                    },
                                                      (param) => { return true; });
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
                    _ClearCityCommand = new RelayCommand((param) =>
                    {
                        ClearCity();
                    },
                                                      (param) => { return true; });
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
                    _ExportCityCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            List<object> items = new List<object>();
                            // Each City is flattened into a CityModel that carries just the name,
                            // country code, postal code and state code, and the export is typed as
                            // CityModel rather than City. When Cities is still null, the foreach
                            // throws and the catch ends the command without an export.
                            foreach (City c in _Cities)
                            {
                                CityModel cm = new CityModel()
                                {
                                    CityName = c.CityName,
                                    CountryCode = c.CountryCode,
                                    PostalCode = c.PostalCode,
                                    StateCode = c.StateCode
                                };
                                items.Add(cm);
                            }

                            ExportEvent e = new ExportEvent();
                            e.DataTableToExport = null;
                            e.ExportObjectType = PriraVik.Client.Infrastructure.Events.ExportEvent.ExportTypes.SELECTION_LIST;
                            e.ExportType = typeof(CityModel);
                            e.ItemsToExport = items;
                            e.ItemToExport = null;
                            _EventAggregator.GetEvent<ExportRequested>().Publish(e);
                        }
                        catch (Exception ex)
                        {
                            var ms = ex.Message.ToString();
                        }
                    },
                                                      (param) => { return true; });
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
                    _DeleteCityCommand = new RelayCommand((param) =>
                    {
                        if (param is City)
                        {
                            City c = (City)param;
                            ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                            // The city leaves the visible list immediately, before the worker
                            // starts.
                            Cities.Remove(c);
                            
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;
                            string processID = Guid.NewGuid().ToString();
                            OpenStatusEvent e = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting City",
                                Title = "Deleting City"
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                            worker.DoWork += ((s, args) =>
                            {

                            });
                            worker.RunWorkerCompleted += ((s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                            });
                            worker.RunWorkerAsync();
                        }

                    },
                    (param) => { return true; });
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
                    _SearchCityCommand = new RelayCommand((param) =>
                    {
                        // Searching uses the current filters (VisibleCityCountry, VisibleCityState
                        // and CityVisiblePostalCode) through LoadCities.
                        LoadCities();
                    },
                                                      (param) => { return true; });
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
                    _EditCityCommand = new RelayCommand((param) =>
                    {
                        // ClearCity runs first, even for a parameter that is not a City, so the
                        // form is back in add mode before anything is copied in.
                        ClearCity();
                        if (param is City)
                        {
                            City c = (City)param;


                            // Setting CityCountry runs LoadCityEntryStates synchronously, which
                            // refills States for the city's country, so the CityState lookup below
                            // searches that country's states. The guards cover a list not loaded
                            // yet, a city without a Country, and a code missing from Countries; in
                            // those cases CityCountry stays as it was.
                            if ((Countries != null) && (c.Country != null) && (Countries.Count(k => k.Code == c.Country.Code) > 0))
                            {
                                CityCountry = Countries.FirstOrDefault(k => k.Code == c.Country.Code);
                            }
                            CityName = c.CityName;
                            CityPostalCode = c.PostalCode;
                            // A city stored with the ZIP_UNAWARE sentinel is shown with an empty
                            // postal code and the not-postal-aware flag set, reversing what
                            // AddCityCommand does.
                            if (c.PostalCode == unaware)
                            {
                                CityPostalCode = "";
                                CityNotPostalAware = true;
                            }
                            // Only a city that carries an ID switches the form to Update; without
                            // one the form stays in the add mode set by ClearCity.
                            if (c.ID != null)
                            {
                                _CityID = c.ID.Value;
                                AddCityCommandButtonName = "Update";
                            }
                            if ((States != null) && (c.State != null) && (States.Count(k => k.Code == c.State.Code) > 0))
                                CityState = States.FirstOrDefault(k => k.Code == c.State.Code);

                            FocusCityName= true;

                        }

                    },
                                                      (param) => { return true; });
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
                    _AddCityCommand = new RelayCommand((param) =>
                    {
                        //ADD Commands
                        var mandatory = "";
                        var mandatorystart = "The following fields are required:\n";
                        string processID;
                        // A country is required. A state is required only when the entry state
                        // picker is visible and States has entries. A postal code is required when
                        // the chosen country has ZipCityLookup, and the city name is required. For
                        // example, a ZipCityLookup country with states, no state picked, a blank
                        // postal code and a filled-in name gives the header followed by "State"
                        // and "Postal Code".
                        if ((CityCountry == null) || (CityCountry.Code == null) || (CityCountry.Code == ""))
                        {
                            mandatory += "Country/Territory\n";
                        }

                        if (CityStateEntryVisible)
                            if ((States != null) && (States.Count > 0) && ((CityState == null) || (CityState.Code == null) || (CityState.Code == ""))) mandatory += "State\n";


                        if ((CityCountry != null) && (CityCountry.ZipCityLookup) && ((CityPostalCode == null) || (CityPostalCode.Trim() == "")))
                            mandatory += "Postal Code\n";
                        if ((CityName == null) || (CityName.Trim() == "")) mandatory += "City Name\n";
                        if (mandatory.Length > 0)
                        {
                            mandatory = mandatorystart + mandatory;
                            Message emg = new Message()
                            {
                                Title = "Error",
                                MessageContents = mandatory
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(emg);
                            return;
                        }

                        // The City is put together on the UI thread from the form. Its ID comes
                        // from _CityID, so null describes a new city while a value carries over
                        // the ID of the city being edited.
                        City c = new City();
                        c.CityName = CityName;
                        c.Country = CityCountry;
                        c.State = CityState;
                        c.PostalCode = CityPostalCode;
                        c.ID = _CityID;
                        // The sentinel replaces any postal code that was typed while
                        // CityNotPostalAware is set.
                        if (CityNotPostalAware)
                        {
                            c.PostalCode = unaware;
                        }

                        ILocationProvider prov = _Container.Resolve<ILocationProvider>();
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        processID = Guid.NewGuid().ToString();
                        OpenStatusEvent e = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Updating city",
                            Title = "Updating city"
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
                        worker.DoWork += ((s1, args) =>
                        {

                        });
                        // Completion reruns the current search, which shows a validation message
                        // instead when the LoadCities filters are incomplete, and then resets the
                        // form.
                        worker.RunWorkerCompleted += ((s1, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            LoadCities();
                            ClearCity();
                        });
                        worker.RunWorkerAsync();

                    },
                                                      (param) => { return true; });
                }
                return _AddCityCommand;
            }
        }

        /// <summary>
        /// Rebuilds the state filter of the city search for VisibleCityCountry. States is emptied
        /// right away; with no usable country, the search state picker is hidden and nothing is
        /// loaded.
        /// </summary>
        private void LoadCityState()
        {
            if (States == null) States = new ObservableCollection<State>();
            States.Clear();
            string country = "";
            if ((VisibleCityCountry == null) || (VisibleCityCountry.Code == null) || (VisibleCityCountry.Code.Trim() == "")) // No Country Selected
            {
                CityStateVisible = false;
                return;
            }
            // The code is copied to a local before the worker starts, so changing the selection
            // during the load does not affect this query.
            country = VisibleCityCountry.Code;
            // Resolve a location provider instance from the container
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();
            var states = new List<State>();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading States",
                Title = "Loading States"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
            worker.DoWork += ((s, args) =>
            {
                states = provider.State_Get(country);
            });
            worker.RunWorkerCompleted += ((s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                if (states.Count == 1)
                {
                    if (!(string.IsNullOrEmpty(states[0].DisplayName)))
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
                // A non-empty result shows the search state picker and fills States sorted by
                // DisplayName; an empty result hides the picker.
                if (states.Count > 0)
                {
                    CityStateVisible = true;
                    States.Clear();
                    foreach (var c in states.OrderBy(k => k.DisplayName))
                    {
                        States.Add(c);
                    }

                }
                else
                {
                    CityStateVisible = false;
                }
                // Results of an earlier city search are cleared because they belong to the
                // previous country.
                if (Cities != null)
                {
                    Cities.Clear();
                }

            });
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// Shows the postal code filter of the city search; the VisibleCityCountry setter copies it
        /// from the country's ZipCityLookup.
        /// </summary>
        private bool _CityPostalVisible = false;
        public bool CityPostalVisible
        {
            get { return _CityPostalVisible; }
            set
            {
                _CityPostalVisible = value;
                OnPropertyChanged("CityPostalVisible");
            }
        }
        /// <summary>
        /// Shows the state filter of the city search. LoadCityState and LoadCityEntryStates set it,
        /// and LoadCities uses it to decide whether a filter value is required.
        /// </summary>
        private bool _CityStateVisible = false;
        public bool CityStateVisible
        {
            get { return _CityStateVisible; }
            set
            {
                _CityStateVisible = value;
                OnPropertyChanged("CityStateVisible");
            }
        }
        private string _CityVisiblePostalCode = null;
        public string CityVisiblePostalCode
        {
            get { return _CityVisiblePostalCode; }
            set
            {
                // Non-empty input is replaced by the provider's normalized form for
                // VisibleCityCountry, with the error and exception outputs discarded, so
                // VisibleCityCountry must be set beforehand or reading its Code throws. An empty
                // string is stored as it is without calling the provider; null is not equal to ""
                // and so goes to the provider.
                ILocationProvider tester = _Container.Resolve<ILocationProvider>();
                string error = "";
                if (value != "")
                {
                    Exception exception;
                    string normalizedzip = tester.EnsurePostalCodeinCorrectFormat(VisibleCityCountry.Code, value, out error, out exception);
                    _CityVisiblePostalCode = normalizedzip;
                }
                else
                {
                    _CityVisiblePostalCode = "";
                }
                OnPropertyChanged("CityVisiblePostalCode");
            }
        }
        /// <summary>
        /// Searches cities with the current filters. The country falls back to US when none is
        /// selected, and a missing state or postal value becomes an empty string.
        /// </summary>
        private void LoadCities()
        {
            if (Cities == null) Cities = new ObservableCollection<City>();
            string postalCode = this.CityVisiblePostalCode;
            string country = "US";
            string stateCode = "";
            if ((VisibleCityCountry != null) && (VisibleCityCountry.Code != null)) country = VisibleCityCountry.Code;
            if ((VisibleCityState != null) && (VisibleCityState.Code != null)) stateCode = VisibleCityState.Code;
            if (postalCode == null) postalCode = "";
            // When the country shows a state or postal filter, at least one of them must be
            // filled. For example, with VisibleCityState unset and an empty postal code, the
            // resource message is displayed and no search runs. Countries with neither filter
            // visible can be searched by country alone.
            if ((CityStateVisible || CityPostalVisible) &&
                ((stateCode.Length == 0) && (postalCode.Length == 0)))
            {
                Commands.DisplayMessage(Resources.Resources.Error, Resources.Resources.Search_MoreInfo_Choices);
                return;
            }
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();

            var cities = new List<City>();
            // Existing results are removed before the worker starts; completion appends the found
            // cities sorted by CityName.
            Cities.Clear();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Cities",
                Title = "Loading Cities"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
            // The criteria are built inside DoWork from locals captured on the UI thread, so the
            // worker does not read bound properties.
            worker.DoWork += ((s, args) =>
            {
                CitySearchCriteria p = new CitySearchCriteria();
                p.PostalCode = postalCode;
                p.CountryCode = country;
                p.StateProvinceCode = stateCode;
                cities = provider.GetCities(p);

            });
            worker.RunWorkerCompleted += ((s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                foreach (var c in cities.OrderBy(k => k.CityName))
                {
                    Cities.Add(c);
                }

            });
            worker.RunWorkerAsync();
        }
        private RelayCommand _ImportCityCommand;
        public ICommand ImportCityCommand
        {
            get
            {
                if (_ImportCityCommand == null)
                {
                    _ImportCityCommand = new RelayCommand((param) =>
                    {
                    },
                                                      (param) => { return true; });
                }
                return _ImportCityCommand;
            }
        }

        #endregion

        #region provider
        /// <summary>
        /// Bindable provider selection state: an enable flag, the list of provider names and the
        /// chosen name.
        /// </summary>
        private bool _LocationProviderEnabled = false;
        public bool LocationProviderEnabled
        {
            get { return _LocationProviderEnabled; }
            set
            {
                _LocationProviderEnabled = value;
                OnPropertyChanged("LocationProviderEnabled");
            }
        }
        private List<string> _Providers = null;
        public List<string> Providers
        {
            get { return _Providers; }
            set
            {
                _Providers = value;
                OnPropertyChanged("Providers");
            }
        }
        private string _SelectedProvider = null;
        public string SelectedProvider
        {
            get { return _SelectedProvider; }
            set
            {
                _SelectedProvider = value;
                OnPropertyChanged("SelectedProvider");
            }
        }
        private void LoadSettings()
        {
            SettingsImplementationLevel l = default(SettingsImplementationLevel);
        }
        #endregion

        /// <summary>
        /// Detaches the three aggregator handlers and the PropertyChanged handler registered in the
        /// constructor, then empties the held collections. The collection objects themselves stay
        /// referenced by the view model.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _EventAggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _EventAggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            this.PropertyChanged -= CountriesViewModel_PropertyChanged;
            if (Cities != null) Cities.Clear();
            if (States != null) States.Clear();
            if (Countries != null) Countries.Clear();
            if (Providers != null) Providers.Clear();
            if (States != null) States.Clear();
            if (TestCities != null) TestCities.Clear();
        }

        #region save (not used)
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand((param) =>
                    {
                    },
                                                      (param) => { return true; });
                }
                return _SaveCommand;
            }
        }
        #endregion
    }
}
