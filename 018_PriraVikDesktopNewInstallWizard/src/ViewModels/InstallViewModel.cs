/*
 * Runs a first-run setup wizard whose screens are EULA, features and activation codes, database,
 * updates, printers, MIBEVIO migration, accounts and basic profile, moving between them by setting
 * the Selected flags on ScreenStateModel and skipping some screens based on the user's choices.
 * Progress is kept in an InstallerStatus that the constructor loads and each completed step saves.
 * On the next start, LoadStatus reads it back so the wizard reopens at the right screen, and saved
 * product codes and EULA acceptance are written to the database once the database step is
 * recorded. Country, locale and date format are read from ILocaleService at startup and written
 * back on forward moves. Server, sender, login and confirmation calls run on BackgroundWorker
 * threads and report back through their completion handlers; other modules are reached through the
 * Unity container and Prism events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.MIBEVIO.Events;
using PriraVik.Desktop.MIBEVIO.ViewModels;
using PriraVik.Desktop.NewInstallWizard.Events;
using PriraVik.Desktop.NewInstallWizard.Models;
using PriraVik.Desktop.NewInstallWizard.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.NewInstallWizard.ViewModels
{
    /// <summary>
    /// View model for the install wizard. The constructor runs a fixed load sequence, and several
    /// of its steps read state that earlier steps create, so the order of those calls matters.
    /// </summary>
    public class InstallViewModel : ViewModelBase, IInstallViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Feature choices. Navigation, module removal and the required product codes all read
        /// them, and the constructor assigns them before anything else uses them.
        /// </summary>
        private InstallFeaturesModel _ModulesToInstall;

        /// <summary>
        /// Descriptors for the activation codes that each feature needs. InitProductCodes builds
        /// them once and hands them to ProductCodeModel as features are chosen or dropped.
        /// </summary>
        private ProductCodeNeededModel _CoreProductCode;
        private ProductCodeNeededModel _ShippingProductCode;
        private ProductCodeNeededModel _PickupsProductCode;
        private ProductCodeNeededModel _PTDProductCode;
        /// <summary>
        /// Saved step flags. Each completed step sets one or more flags and calls Save, and
        /// LoadStatus, InsertProductCodes and InsertEULA read them when the wizard starts again.
        /// </summary>
        private InstallerStatus _InstalleStatus;
        private DatabaseConfigurationModel _Databases;
        private bool _ProductCodesMissing;

        /// <summary>
        /// LoadStatus sets this from the saved MIBEVIOMigrationExecuted flag by writing the field
        /// directly, so no change notification fires at startup; MIBEVIOMigrationCompleted also
        /// sets it. When true, moving forward from the MIBEVIO screen goes straight to accounts.
        /// </summary>
        private bool _MIBEVIOHasBeenMigrated;

        public bool MIBEVIOHasBeenMigrated
        {
            get { return _MIBEVIOHasBeenMigrated; }
            set
            {
                _MIBEVIOHasBeenMigrated = value;
                OnPropertyChanged("MIBEVIOHasBeenMigrated");
            }
        }

        /// <summary>
        /// Starts true, so unless the view clears it, the first forward move from the MIBEVIO
        /// screen starts a migration.
        /// </summary>
        private bool _MigrateMIBEVIO = true;

        public bool MigrateMIBEVIO
        {
            get { return _MigrateMIBEVIO; }
            set
            {
                _MigrateMIBEVIO = value;
                OnPropertyChanged("MigrateMIBEVIO");
            }
        }

        private PrinterSetupModel _Printers;

        public PrinterSetupModel Printers
        {
            get { return _Printers; }
            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }
        private bool _MIBEVIOInstalled;
        public bool MIBEVIOInstalled
        {
            get { return _MIBEVIOInstalled; }
            set
            {
                _MIBEVIOInstalled = value;
                OnPropertyChanged("MIBEVIOInstalled");
            }
        }
        /// <summary>
        /// Reports MIBEVIO as installed only when MIBEVIOHelper.MetersPath is non-empty and a file
        /// exists at that path. A null or empty path, a missing file, or any exception while
        /// reading the path all give false.
        /// </summary>
        public void CheckMIBEVIOInstalled()
        {
            try
            {
                string path = MIBEVIOHelper.MetersPath;
                if (String.IsNullOrEmpty(path))
                {
                    MIBEVIOInstalled = false;
                }
                else
                {
                    if (File.Exists(path))
                    {
                        MIBEVIOInstalled = true;
                    }
                    else
                    {
                        MIBEVIOInstalled = false;
                    }
                }
            }
            catch (Exception)
            {
                MIBEVIOInstalled = false;
            }
        }

        public DatabaseConfigurationModel Databases
        {
            get { return _Databases; }
            set
            {
                _Databases = value;
                OnPropertyChanged("Databases");
            }
        }

        public bool ProductCodesMissing
        {
            get { return _ProductCodesMissing; }
            set { _ProductCodesMissing = value; }
        }
        private bool _EULAAccepted;

        private ModuleVersion _CurrentEULAVersion;
        private RelayCommand _AddServerCommand;
        /// <summary>
        /// Default format; loadLocaleAndCountry's deferred action replaces it with the saved
        /// format, or with this same pattern when the saved one is blank.
        /// </summary>
        private string _DateFormat = "MM/dd/yyyy";


        private List<Sender> _Senders;

        private RelayCommand _AddAccountCommand;

        private RelayCommand _ConfigureCommand;
        private RelayCommand _ExitNewInstallCommand;
        private string _ProductCodeAccountNumber;
        private RelayCommand _InstallSQLLocalDBCommand;

        private List<Country> _Countries = null;

        private RelayCommand _ChangeSelectedScreenCommand;
        private bool _AdvancedInstall;
        private List<Locale> _Locales;
        private ProductCodeActivationModel _ProductCodeModel;
        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        private Country _Country = null;
        /// <summary>
        /// The setter calls SetEULA on every assignment, even when the value is unchanged, so each
        /// assignment can publish a ChangeEULAEvent.
        /// </summary>
        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                SetEULA();
            }
        }

        /// <summary>
        /// Chooses the EULA file for the current country and publishes it. It uses "US" when
        /// Country is null, takes the first mapping for the country code, falls back to the first
        /// "US" mapping, and publishes nothing when neither exists. Any exception is swallowed, so
        /// the previously shown EULA stays.
        /// </summary>
        private void SetEULA()
        {
            try
            {

                string countryCode = "US";
                if (Country != null)
                {
                    countryCode = Country.Code;
                }
                PriraVik.EULA.BusinessObjects.Models.EULAToCountry eulaMaps = new PriraVik.EULA.BusinessObjects.Models.EULAToCountry();
                // Example: the "Select Country" placeholder has Code "", so unless a mapping is
                // keyed by "", the US mapping is published.
                if (eulaMaps.EULAs.Count(k => k.CountryCode == countryCode) > 0)
                {
                    string loadEula = eulaMaps.EULAs.FirstOrDefault(k => k.CountryCode == countryCode).EULAFile;
                    _EventAggregator.GetEvent<ChangeEULAEvent>().Publish(loadEula);
                }
                else if (eulaMaps.EULAs.Count(k => k.CountryCode == "US") > 0)
                {
                    string loadEula = eulaMaps.EULAs.FirstOrDefault(k => k.CountryCode == "US").EULAFile;
                    _EventAggregator.GetEvent<ChangeEULAEvent>().Publish(loadEula);
                }
            }
            catch (System.Exception)
            { }
        }

        private Locale _SelectedLocale;
        public Locale SelectedLocale
        {
            get { return _SelectedLocale; }
            set
            {
                _SelectedLocale = value;
                OnPropertyChanged("SelectedLocale");
            }
        }
        /// <summary>
        /// Reloads the saved settings from ILocaleService and fills in defaults for blank values:
        /// date format "MM/dd/yyyy", language "EN", locale "", country "US". It then matches a
        /// Locale from Locales, which loadCountryList must already have filled.
        /// </summary>
        private void loadLocaleAndCountry()
        {
            ILocaleService service = _Container.Resolve<ILocaleService>();

            service.Reload();
            string languageCode = service.LanguageCode;
            string localeCode = service.LocaleCode;
            string dateFormat = service.DateFormat;
            string countryCode = service.CountryCode;

            //Set date format to default
            if (dateFormat == null || dateFormat.Trim() == "")
            {
                dateFormat = "MM/dd/yyyy";
            }

            //Set language and locale codes to default
            if (languageCode == null || languageCode.Trim() == "")
            {
                languageCode = "EN";
            }
            // A whitespace-only locale code becomes "", so it matches Locales entries whose
            // LocaleCode is empty.
            if (localeCode == null || localeCode.Trim() == "")
            {
                localeCode = "";
            }
            if (String.IsNullOrEmpty(countryCode))
            {
                countryCode = "US";
            }

            Locale savedLocale = new Locale();

            // Both codes must match. Otherwise it uses the first "EN" entry, and if there is none,
            // an empty Locale.
            if (Locales.Count(k => k.LanguageCode == languageCode && k.LocaleCode == localeCode) > 0)
            {
                savedLocale = Locales.FirstOrDefault(k => k.LanguageCode == languageCode && k.LocaleCode == localeCode);
            }
            else if (Locales.Count(k => k.LanguageCode == "EN") > 0)
            {
                savedLocale = Locales.FirstOrDefault(k => k.LanguageCode == "EN");
            }
            // The assignments are queued on the UI dispatcher instead of running inline, so during
            // the constructor the country and locale chosen by loadCountryList remain in place.
            // The country changes only if the saved code is in Countries, and that change calls
            // SetEULA again.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.Countries != null && this.Countries.Count(k => k.Code == countryCode) > 0)
                {
                    this.Country = Countries.First(k => k.Code == countryCode);
                }
                this.SelectedLocale = savedLocale;
                this.DateFormat = dateFormat;
            }));

        }

        /// <summary>
        /// Writes the current choices back through ILocaleService. The placeholder country's empty
        /// code is saved as "US", and a null SelectedLocale is saved as language "EN" with an empty
        /// locale code.
        /// </summary>
        private void saveLocaleAndCountry()
        {
            string languageCode = "";
            string localeCode = "";
            string countryCode = "US";
            if (this.Country != null && !String.IsNullOrEmpty(this.Country.Code))
            {
                countryCode = this.Country.Code;
            }
            if (this.SelectedLocale != null)
            {
                languageCode = this.SelectedLocale.LanguageCode;
                localeCode = this.SelectedLocale.LocaleCode;
            }
            else
            {
                languageCode = "EN";
                localeCode = "";
            }
            ILocaleService service = _Container.Resolve<ILocaleService>();
            service.Set(countryCode, languageCode, localeCode, this.DateFormat);
        }

        /// <summary>
        /// Builds Locales, sorted by Description, and selects the first "EN" locale. It then builds
        /// Countries: loads them from ILocationProvider, optionally filters them, sorts them by
        /// Code, and puts a "Select Country" placeholder first. Finally it selects US when present,
        /// otherwise the first entry.
        /// </summary>
        private void loadCountryList()
        {
            Locales loc = new Locales();
            Locales = loc.Load().OrderBy(k => k.Description).ToList();
            SelectedLocale = new Locale();
            if (Locales.Count(k => k.LanguageCode == "EN") > 0)
            {
                SelectedLocale = Locales.First(k => k.LanguageCode == "EN");
            }

            try
            {
                ILocationProvider provider = _Container.Resolve<ILocationProvider>();
                Countries = provider.Country_Get();

                if (Convert.ToInt32(new string(_Container.Resolve<IApplicationCommands>().ShellVersionNumber.Where(char.IsDigit).ToArray())) >= 3122)
                {

                    try
                    {
                        List<Country> FilteredCountries = new List<Country>();
                        // The allowed-codes service is found by its type name. Both the instance
                        // and its AllowedCountryCodes list are obtained by reflection, so any
                        // failure along the way is logged at low priority and the unfiltered list
                        // is kept.
                        Type t = GetTypes.ReturnType("PriraVik.Client.Infrastructure.Services.IEULAAllowedCountries");
                        object instance = _Container.Resolve(t);
                        List<string> codes = (List<string>)t.GetProperty("AllowedCountryCodes").GetValue(instance);
                        // Join keeps the countries whose Code appears in codes. A code listed
                        // twice yields that country twice, and codes with no matching country are
                        // dropped.
                        FilteredCountries = Countries.Join(
                            codes,
                            x => x.Code,
                            y => y,
                            (x, y) => x).ToList();

                        Countries = FilteredCountries;
                    }
                    catch (Exception ex)
                    {
                        _Logger.Log(ex.Message, "New Install Wizard", Priority.Low, 0, TraceEventType.Information);
                    }
                }

                Countries = Countries.OrderBy(k => k.Code).ToList();
                // The placeholder has an empty Code. saveLocaleAndCountry turns that into "US",
                // and SetEULA looks it up as "".
                Countries.Insert(0, new Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
            }
            catch (Exception)
            {
                // If the country list cannot be loaded, the wizard still offers a single United
                // States entry, without the placeholder.
                Countries = new List<Country>();
                Countries.Insert(0, new Country() { Code = "US", Name = "United States", ZipCityLookup = false });
            }

            // With the normal list this picks US when present, otherwise the placeholder at index
            // 0. Assigning Country calls SetEULA.
            if (Countries.Count(k => k.Code == "US") > 0)
            {
                Country = Countries.Find(k => k.Code == "US");
            }
            else
            {
                Country = Countries[0];
            }
        }

        public List<Locale> Locales
        {
            get { return _Locales; }
            set { _Locales = value; }
        }

        public string DateFormat
        {
            get { return _DateFormat; }
            set
            {
                _DateFormat = value;
                OnPropertyChanged("DateFormat");
            }
        }

        public ProductCodeActivationModel ProductCodeModel
        {
            get { return _ProductCodeModel; }
            set { _ProductCodeModel = value; }
        }

        /// <summary>
        /// Choices shown in the engine picker. The three strings below also act as the identity of
        /// each choice, because SelectedEngine is compared to them by equality.
        /// </summary>
        public List<string> ShippingEngines { get; set; }
        /// <summary>
        /// MoveNextAfterFinish saves the chosen display text, and on restart
        /// ScreenStateModel_PropertyChanged treats any saved text containing "OFFLINE" as this
        /// engine. Rewording these strings therefore changes how saved values are read.
        /// </summary>
        private string _FSMS = "Offline -  PriraVik Ship Manager Server";
        private string _WSDL = "Online  -  PriraVik Web Services";
        private string _Select = "Select PriraVik Shipping Provider";
        private string _SelectedEngine;
        /// <summary>
        /// The load steps are in dependency order. Countries must exist before
        /// loadLocaleAndCountry, and ProductCodeModel before ModulesToInstall.Load, LoadStatus and
        /// the PropertyChanged handlers. _SelectedEngine must be set before LoadStatus calls
        /// ToUpper on it, and _CurrentEULAVersion before InsertEULA.
        /// </summary>
        public InstallViewModel(IInstallView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "New Install Wizard")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            ScreenStateModel = new ScreenStateModel();
            ModulesToInstall = new InstallFeaturesModel();
            // Starts as an empty list so the EngineSelected and FSMSTextVisible getters have a
            // list to count until LoadServers completes.
            Servers = new List<FSMSServer>();
            Printers = new PrinterSetupModel(_EventAggregator, _Container, _Logger, _SecurityRegistry);
            // InitProductCodes reads MIBEVIOInstalled to decide whether the core activation code
            // is required, so this check must come first.
            CheckMIBEVIOInstalled();
            InitProductCodes();
            _InstalleStatus = new InstallerStatus();
            _InstalleStatus.Load();

            // loadLocaleAndCountry looks up Locales and Countries, which loadCountryList fills.
            loadCountryList();
            loadLocaleAndCountry();

            ShippingEngines = new List<string>();
            ShippingEngines.Add(_Select);
            ShippingEngines.Add(_FSMS);
            ShippingEngines.Add(_WSDL);

            // Written to the field directly, so no change notification fires here. LoadStatus
            // later reads this value.
            _SelectedEngine = _Select;
            // Attached before ModulesToInstall.Load. If Load raises PropertyChanged, the handler
            // runs and needs ProductCodeModel and _Databases, both created before that call.
            ModulesToInstall.PropertyChanged += ModulesToInstall_PropertyChanged;
            LoadEULAs();
            Databases = new DatabaseConfigurationModel(_EventAggregator, _Container, _Logger); //need to load this before modules to install.
            //can't select installed and also have installed databases to work with.
            //set this first, load second to overwrite.
            ModulesToInstall.Load();
            // When the database screen is hidden, the wizard always works against an existing
            // database.
            if (!ModulesToInstall.DatabaseVisible)
            {
                Databases.ExistingDatabase = true;
            }
            // Restores codes entered on an earlier run, so LoadStatus can check them with
            // CheckProductCodes.
            ProductCodeModel.LoadSaved();

            // UpdateDatabase reloads servers or senders when another screen reports a change, and
            // MIBEVIOMigrationCompleted moves to the accounts screen once migration ends.
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(UpdateDatabase);
            _EventAggregator.GetEvent<MIBEVIOMigrationCompletedEvent>().Subscribe(MIBEVIOMigrationCompleted);
            // LoadStatus reads MIBEVIOInstalled, AdvancedInstall and ProductCodeModel, so
            // CheckMIBEVIOInstalled, InitProductCodes and the loads above must run first.
            LoadStatus();
            // Both loads finish asynchronously, so Servers and Senders are empty lists until their
            // workers complete.
            LoadServers();
            LoadSenders();
            // Hides quick links, menu bar and tabs while the wizard runs. Exit and
            // MoveNextAfterFinish show them again.
            ChangeCoreVisiblitity(false);
            // Attached after LoadStatus, so the screen changes LoadStatus makes do not run the
            // engine defaulting in ScreenStateModel_PropertyChanged.
            ScreenStateModel.PropertyChanged += ScreenStateModel_PropertyChanged;

            // InsertEULA compares the machine's accepted version with this value, so it must be
            // assigned before InsertEULA runs.
            _CurrentEULAVersion = new ModuleVersion(0, 0, 0, 4);
            InsertProductCodes();
            InsertEULA();
            var temp = _Container.Resolve<IApplicationCommands>();
        }
        /// <summary>
        /// Deletes the stored EULA acceptances for this machine name; any failure is ignored.
        /// </summary>
        private void CleanProductCodesEULAs()
        {
            try
            {
                var provider = _Container.Resolve<PriraVik.EULA.BusinessObjects.DataProviders.IEULAProvider>();
                provider.DeleteMachine(Environment.MachineName);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs only after a restart in which both the database and product-code steps were
        /// recorded. It copies each saved code missing from the database, matched by ProductCode,
        /// with EmployeeID "000000". A failure is shown as an error message, not thrown.
        /// </summary>
        private void InsertProductCodes()
        {
            try
            {
                if (_InstalleStatus.Databases && _InstalleStatus.ProductCodes)
                {
                    IProductCodeProvider pp = _Container.Resolve<IProductCodeProvider>();
                    List<ProductCodes> codes = pp.Get();

                    SavedProductCodes saved = new SavedProductCodes();
                    saved.Load();

                    // Example: if the database already holds a saved code, that code is skipped; a
                    // saved code not present in the database is inserted.
                    foreach (ProductCodes c in saved.ProductCodes)
                    {
                        if (codes.Count(lk => lk.ProductCode == c.ProductCode) < 1)
                        {
                            c.EmployeeID = "000000";
                            pp.Insert(c);
                        }
                    }


                    // When MIBEVIO is installed, a fixed migration code record is also inserted
                    // under the core module's ID.
                    if (MIBEVIOInstalled)
                    {
                        ProductCodes migratePC = new ProductCodes();
                        migratePC.AccountNumber = "123456789";
                        migratePC.ModuleName = "Toolbox Core MIBEVIO Migration";
                        migratePC.EmployeeID = "000000";
                        migratePC.ProductCode = "ATF-XXXX-XXXX-XXXX-XXXX";
                        migratePC.SolutionID = "E12B68E1-5D10-4FF0-832C-1EBB95925187";
                        pp.Insert(migratePC);
                    }
                }

            }
            catch (Exception ex)
            {
                Message message = new Message();
                message.Title = "Error";
                message.MessageContents = "Error installing product codes after restart. " + Environment.NewLine + ex.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }

        }


        /// <summary>
        /// Once the database and EULA steps are recorded, adds an acceptance record for this
        /// machine and the EULA group whenever the stored accepted version's text differs from
        /// _CurrentEULAVersion. Errors are ignored, so a failed insert is retried on the next
        /// start.
        /// </summary>
        private void InsertEULA()
        {
            if (_InstalleStatus.Databases && _InstalleStatus.EULA)
            {
                try
                {
                    string EULAGROUPID = "FATCore-1fa0c6723ba7";
                    PriraVik.EULA.BusinessObjects.DataProviders.IEULAProvider provider = _Container.Resolve<PriraVik.EULA.BusinessObjects.DataProviders.IEULAProvider>();
                    ModuleVersion version = provider.AcceptedVersion(Environment.MachineName, EULAGROUPID);
                    if (version.TextValue != _CurrentEULAVersion.TextValue)
                    {
                        provider.Insert(new PriraVik.EULA.BusinessObjects.AcceptedEULA()
                        {
                            AcceptedDate = DateTime.Now,
                            EULAGroupID = EULAGROUPID,
                            EULAID = "73ac92ff-7b00-45e1-9b1b-7c1f350a9f86",
                            MachineName = Environment.MachineName,
                            Title = "PriraVik Automation Toolbox EULA",
                            Version = (_CurrentEULAVersion)
                        });
                    }
                }
                catch (Exception)
                { }
            }
        }
        /// <summary>
        /// Runs on every screen-state change: the default engine is the selection prompt when
        /// Shipping is chosen and no engine has been picked yet, and online web services otherwise,
        /// but an engine saved on an earlier run always overrides it.
        /// </summary>
        private void ScreenStateModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ModulesToInstall.Shipping)
            {
                if (this._SelectedEngine != _FSMS && this._SelectedEngine != _WSDL)
                {
                    this._SelectedEngine = _Select;
                }
            }
            else
            {
                this._SelectedEngine = _WSDL;
            }

            if (_InstalleStatus != null && _InstalleStatus.ShippingEngine != null && _InstalleStatus.ShippingEngine.Trim() != "")
            {
                if (_InstalleStatus.ShippingEngine.ToUpper().Contains("OFFLINE"))
                {
                    this.SelectedEngine = _FSMS;
                }
                else
                {
                    this.SelectedEngine = _WSDL;
                }
            }
        }

        /// <summary>
        /// Shows or hides the shell's quick links, menu bar and tabs together by publishing the
        /// same value to all three events.
        /// </summary>
        private void ChangeCoreVisiblitity(bool status)
        {
            _EventAggregator.GetEvent<SetQuickLinksVisiblity>().Publish(status);
            _EventAggregator.GetEvent<SetMenuBarVisiblity>().Publish(status);
            _EventAggregator.GetEvent<SetTabsVisiblity>().Publish(status);
        }

        /// <summary>
        /// True for online web services. Offline server mode counts as selected only when at least
        /// one server is loaded. The selection prompt, or any other text, is false.
        /// </summary>
        public bool EngineSelected
        {
            get
            {
                if (_SelectedEngine == _WSDL)
                {
                    return true;
                }
                else if (_SelectedEngine == _FSMS)
                {
                    if (Servers.Count < 1)
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // The assigned value is ignored. Assigning here only raises a change notification, so
            // bindings re-read the getter.
            set
            {
                OnPropertyChanged("EngineSelected");
            }
        }

        /// <summary>
        /// Opens the add-server screen. UpdateDatabase reloads Servers when a DatabaseUpdateEvent
        /// names FSMS_SERVER.
        /// </summary>
        public ICommand AddServerCommand
        {
            get
            {
                if (_AddServerCommand == null)
                {
                    _AddServerCommand = new RelayCommand(
                        param =>
                        {
                            IAddFSMSDatabaseItem addFSMS = _Container.Resolve<IAddFSMSDatabaseItem>();
                            addFSMS.ShowAddAccountScreen();
                        },
                        param =>
                        {
                            return true;
                        }
                    );
                }
                return _AddServerCommand;
            }
        }
        /// <summary>
        /// Only the names "FSMS_SERVER" and "SENDER" trigger a reload. Other names are ignored, and
        /// reload errors are swallowed.
        /// </summary>
        private void UpdateDatabase(DatabaseUpdatePayload p)
        {
            try
            {
                if (p.DatabaseName == "FSMS_SERVER")
                {
                    LoadServers();
                }
                else if (p.DatabaseName == "SENDER")
                {
                    LoadSenders();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Opens the add-account screen. A later DatabaseUpdateEvent naming SENDER reloads Senders.
        /// </summary>
        public ICommand AddAccountCommand
        {
            get
            {
                if (_AddAccountCommand == null)
                {
                    _AddAccountCommand = new RelayCommand(
                                            param =>
                                            {
                                                IAddAccountDatabaseItem addAccount = _Container.Resolve<IAddAccountDatabaseItem>();
                                                addAccount.ShowAddAccountScreen();
                                            },
                                            param =>
                                            {
                                                return true;
                                            }
                                                );
                }
                return _AddAccountCommand;
            }
        }
        /// <summary>
        /// Records the configuration step as done and saves it before opening the basic
        /// configuration view. That view is found by its interface name string and shown by calling
        /// ShowBasicView() by name through IApplicationCommands.
        /// </summary>
        public ICommand ConfigureCommand
        {
            get
            {
                if (_ConfigureCommand == null)
                {
                    _ConfigureCommand = new RelayCommand(
                        param =>
                        {
                            IApplicationCommands ac = _Container.Resolve<IApplicationCommands>();
                            _InstalleStatus.Configuration = true;
                            _InstalleStatus.Save();
                            Object obj = ac.GetContainerObject("PriraVik.MIBEVIO.BasicHandling.GUI.ViewModels.IBasicConfigPopupViewModel");
                            ac.CallMethod("ShowBasicView()", obj);
                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }
                return _ConfigureCommand;
            }
        }

        /// <summary>
        /// Replaces Senders with an empty list at once, then fetches all senders on a worker
        /// thread. The completion handler assigns the result, which raises two notifications, the
        /// first with null. If the fetch throws, 'all' stays the empty list it started as.
        /// </summary>
        private void LoadSenders()
        {
            this.Senders = new List<Sender>();
            try
            {
                ISenderProvider db = _Container.Resolve<ISenderProvider>();
                List<Sender> all = new List<Sender>();
                BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                bw.DoWork += (s, args) =>
                {
                    all = db.Get(null, new List<int> { }, true);
                };

                bw.RunWorkerCompleted += (s, args) =>
                {
                    this.Senders = null;
                    this.Senders = all;
                };

                bw.RunWorkerAsync();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Same pattern as LoadSenders for offline servers. The completion handler also re-raises
        /// EngineSelected and FSMSTextVisible, because both depend on the server count. If the
        /// fetch throws, Servers ends up as the empty list.
        /// </summary>
        private void LoadServers()
        {
            try
            {
                List<FSMSServer> srv = new List<FSMSServer>();
                this.Servers = srv;
                IFSMSServerProvider db = _Container.Resolve<IFSMSServerProvider>();
                BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                bw.DoWork += (s, args) =>
                {
                    srv = db.Get(null, new List<int> { }, true);
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    this.Servers = null;
                    this.Servers = srv;
                    EngineSelected = true;
                    FSMSTextVisible = true;
                };

                bw.RunWorkerAsync();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Turns saved step flags into screen flags. The blocks run from the earliest step to the
        /// latest, so when several flags are true, the Selected assignment from the later step
        /// comes last. For example, with EULA, ProductCodes, Databases and Updates saved, MIBEVIO
        /// installed and no advanced install, the last selection made is MIBEVIOSelected.
        /// </summary>
        private void LoadStatus()
        {
            _MIBEVIOHasBeenMigrated = _InstalleStatus.MIBEVIOMigrationExecuted;
            if (_InstalleStatus.AdvancedFeatures)
            {
                AdvancedInstall = true;
            }
            // Both the saved step flag and the separately stored acceptance must hold before the
            // wizard skips the EULA screen.
            if (_InstalleStatus.EULA && Models.EULAAccepted.IsAccepted)
            {
                EULAAccepted = true;
                this.ScreenStateModel.Features = true;
                this.ScreenStateModel.FeaturesSelected = true;
            }
            if (_InstalleStatus.ProductCodes)
            {
                // CheckProductCodes returns the invalid codes as text. A non-empty result sends
                // the user back to features, and an empty result goes on to the database screen.
                if (ProductCodeModel.CheckProductCodes().Length > 0)
                {
                    this.ScreenStateModel.Features = true;
                    this.ScreenStateModel.FeaturesSelected = true;
                }
                else
                {
                    this.ScreenStateModel.Database = true;
                    this.ScreenStateModel.DatabaseSelected = true;
                }
            }
            if (_InstalleStatus.Configuration)
            {
                this.ScreenStateModel.BasicProfile = true;
            }
            if (_InstalleStatus.MIBEVIOMigration)
            {
                ScreenStateModel.MIBEVIO = true;
            }
            // A recorded database step also sets the default integration setting and default
            // profile. Those calls are not guarded here, so an exception from them stops the
            // constructor.
            if (_InstalleStatus.Databases)
            {
                this.ScreenStateModel.Update = true;
                this.ScreenStateModel.UpdateSelected = true;

                this.ScreenStateModel.MIBEVIO = true;
                this.ScreenStateModel.BasicProfile = true;

                this.SetDefaultIntegration();
                this.SetDefaultProfile();
            }
            if (_InstalleStatus.Updates)
            {
                this.ScreenStateModel.Printers = true;
                this.ScreenStateModel.Accounts = true;
                this.ScreenStateModel.MIBEVIO = true;
                // After updates, advanced installs resume at printers; otherwise the wizard
                // resumes at MIBEVIO when installed, or at accounts.
                if (AdvancedInstall)
                {
                    this.ScreenStateModel.PrintersSelected = true;
                }
                else if (MIBEVIOInstalled)
                {
                    this.ScreenStateModel.MIBEVIOSelected = true;
                }
                else
                {
                    this.ScreenStateModel.AccountsSelected = true;
                }
            }
            if (_InstalleStatus.Printers)
            {

                if (MIBEVIOInstalled)
                {
                    this.ScreenStateModel.MIBEVIO = true;
                    this.ScreenStateModel.MIBEVIOSelected = true;
                }
                else
                {
                    this.ScreenStateModel.Accounts = true;
                    this.ScreenStateModel.AccountsSelected = true;
                }
            }
            if (_InstalleStatus.Databases)
            {
                this.ScreenStateModel.Database = true;
            }
            // With accounts done, the shell's quick links, menu bar and tabs are shown again; they
            // were hidden in the constructor just before this call.
            if (_InstalleStatus.Accounts)
            {
                _EventAggregator.GetEvent<SetQuickLinksVisiblity>().Publish(true);
                _EventAggregator.GetEvent<SetMenuBarVisiblity>().Publish(true);
                _EventAggregator.GetEvent<SetTabsVisiblity>().Publish(true);
            }
            // At this point _SelectedEngine is still the selection prompt, which does not contain
            // "FSMS", so any saved engine sets online web services here.
            // ScreenStateModel_PropertyChanged later reads the saved text for "OFFLINE".
            if (_InstalleStatus.ShippingEngine != null && _InstalleStatus.ShippingEngine.Trim() != "")
            {
                if (this.SelectedEngine.ToUpper().Contains("FSMS"))
                {
                    this.SelectedEngine = _FSMS;
                }
                else
                {
                    this.SelectedEngine = _WSDL;
                }
            }
        }

        /// <summary>
        /// Stores the DatabaseID of the first profile that the provider returns as the default user
        /// profile name. With no profiles, the setting is left unchanged.
        /// </summary>
        private void SetDefaultProfile()
        {
            ObservableCollection<Profile> all = new ObservableCollection<Profile>();
            var user = _Container.Resolve<IUser>();
            List<PriraVik.BusinessObjects.UserProfile.Profile> profiles = new List<PriraVik.BusinessObjects.UserProfile.Profile>();
            IProfileProvider profileProvider = _Container.Resolve<IProfileProvider>();
            profiles = profileProvider.Get(null, new List<int> { }, true);
            DefaultUserProfileEnabledSettings defaultsettings = _Container.Resolve<DefaultUserProfileEnabledSettings>();
            if (profiles.Count > 0)
            {
                defaultsettings.DefaultUserProfileName = profiles[0].DatabaseID;
            }
        }

        /// <summary>
        /// Loads the application-level integration settings, sets one item, found by its key, to
        /// the default wizard integration, and saves them at the same level.
        /// </summary>
        private void SetDefaultIntegration()
        {
            SettingsImplementationLevel stype = SettingsImplementationLevel.Application;
            IntegrationSettings integrationSetting = _Container.Resolve<IntegrationSettings>();
            integrationSetting.Load(stype);
            integrationSetting.GetSettingItem("E87384DB-CEC7-485F-A774-221C94876FC9").Value = "Wizard: Default Integration Wizard";
            integrationSetting.Save(stype);
        }

        /// <summary>
        /// Sorts by title, then newest version, then newest publish date, and shows the first
        /// entry. For example, titles A v2, A v1 and B v3 give A v2. An empty catalog leaves EULA
        /// null.
        /// </summary>
        private void LoadEULAs()
        {
            EULACatalog loc = new EULACatalog();
            loc.Load();
            List<EulaItem> eulas = loc.Eulas.OrderBy(k => k.Title).ThenByDescending(k => k.Version).ThenByDescending(k => k.PublishDate).ToList();
            if (eulas.Count > 0)
            {
                EULA = eulas[0];
            }
        }

        /// <summary>
        /// Builds the four activation-code descriptors and ProductCodeModel. Only the core code is
        /// registered here, and only when MIBEVIO is not installed.
        /// ModulesToInstall_PropertyChanged adds or removes the other codes.
        /// </summary>
        private void InitProductCodes()
        {
            _CoreProductCode = new ProductCodeNeededModel();
            _CoreProductCode.ModuleID = "E12B68E1-5D10-4FF0-832C-1EBB95925187";
            _CoreProductCode.ModuleName = "Toolbox Core Features";
            _CoreProductCode.CheckCode = "ATF";

            _PickupsProductCode = new ProductCodeNeededModel();
            _PickupsProductCode.ModuleID = "d4229764-867d-4933-a012-618e6daa5704";
            _PickupsProductCode.ModuleName = "Pickups";
            _PickupsProductCode.CheckCode = "AUT";

            _ShippingProductCode = new ProductCodeNeededModel();
            _ShippingProductCode.ModuleID = "389CF5CA-434F-4B22-96D1-F85C2D7516DB";
            _ShippingProductCode.ModuleName = "Shipping";
            _ShippingProductCode.CheckCode = "AAB";

            _PTDProductCode = new ProductCodeNeededModel();
            _PTDProductCode.ModuleID = "3E51EB9B-4F90-4D31-90FC-C1E9D23B452F";
            _PTDProductCode.ModuleName = "Pick Ticket Designer";
            _PTDProductCode.CheckCode = "C";

            ProductCodeModel = new ProductCodeActivationModel(_EventAggregator, this._Container, this._Logger, this._SecurityRegistry);
            if (!MIBEVIOInstalled)
            {
                ProductCodeModel.AddRemoveProductCode(_CoreProductCode, false);
            }
        }

        /// <summary>
        /// Runs on any change to the feature choices. It passes each of the three feature codes to
        /// AddRemoveProductCode with the negation of its feature flag, so a chosen feature's code
        /// is passed with false. It then saves the choices and forces an existing database when the
        /// database screen is hidden.
        /// </summary>
        private void ModulesToInstall_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ProductCodeModel.AddRemoveProductCode(_ShippingProductCode, !ModulesToInstall.Shipping);
            ProductCodeModel.AddRemoveProductCode(_PickupsProductCode, !ModulesToInstall.Pickups);
            ProductCodeModel.AddRemoveProductCode(_PTDProductCode, !ModulesToInstall.PickTicketDesigner);

            ModulesToInstall.Save();

            if (!ModulesToInstall.DatabaseVisible)
            {
                _Databases.ExistingDatabase = true;
            }

        }

        /// <summary>
        /// Shows the login box on a worker thread and leaves the wizard through Exit only when Show
        /// returns true; otherwise nothing changes.
        /// </summary>
        public ICommand ExitNewInstallCommand
        {
            get
            {
                if (_ExitNewInstallCommand == null)
                {
                    _ExitNewInstallCommand = new RelayCommand(
                        param =>
                        {
                            bool login = false;
                            ICICPasswordBoxService cicLogin = _Container.Resolve<ICICPasswordBoxService>();
                            BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                            bw.DoWork += (s, args) =>
                            {
                                login = cicLogin.Show();
                            };

                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                if (login)
                                {
                                    Exit();
                                }
                            };

                            bw.RunWorkerAsync();

                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }
                return _ExitNewInstallCommand;
            }
        }

        /// <summary>
        /// Marks every step done except Configuration, copies the current AdvancedInstall choice
        /// and saves. It then closes all open modules and shows the shell's quick links, menu bar
        /// and tabs. The shipping engine is not saved here.
        /// </summary>
        private void Exit()
        {
            this._InstalleStatus.Accounts = true;
            this._InstalleStatus.Databases = true;
            this._InstalleStatus.EULA = true;
            this._InstalleStatus.ProductCodes = true;
            this._InstalleStatus.Printers = true;
            this._InstalleStatus.Updates = true;
            this._InstalleStatus.Welcome = true;
            this._InstalleStatus.AdvancedFeatures = AdvancedInstall;
            this._InstalleStatus.MIBEVIOMigration = true;
            this._InstalleStatus.Save();
            ICoreScreenModuleService screens = _Container.Resolve<ICoreScreenModuleService>();
            screens.CloseAllModules();
            ChangeCoreVisiblitity(true);
        }
        public string ProductCodeAccountNumber
        {
            get { return _ProductCodeAccountNumber; }
            set
            {
                _ProductCodeAccountNumber = value;
                OnPropertyChanged("ProductCodeAccountNumber");
            }
        }

        public ICommand InstallSQLLocalDBCommand
        {
            get
            {
                if (_InstallSQLLocalDBCommand == null)
                {
                    _InstallSQLLocalDBCommand = new RelayCommand(
                        param =>
                        {
                        },
                        param =>
                        {
                            return true;
                        }
                        );
                }
                return _InstallSQLLocalDBCommand;
            }
        }

        private void CleanFolder(string folder)
        {
            // Does nothing unless folder is an existing directory; only files ending
            // in ".xml", in any case, are deleted, and files that cannot be deleted are skipped.
            if (!Directory.Exists(folder)) { return; }
            string[] files = Directory.GetFiles(folder);
            foreach (string file in files)
            {
                if (file.ToUpper().EndsWith(".XML"))
                {
                    TryDelete(file);
                }
            }
        }

        /// <summary>
        /// Navigation command. A parameter of "PREV", trimmed and in any case, moves back; any
        /// other value, or null, moves forward. The branches test the Selected flags in a fixed
        /// order, so if several are true, the first one checked decides the move.
        /// </summary>
        public ICommand ChangeSelectedScreenCommand
        {
            get
            {
                if (_ChangeSelectedScreenCommand == null)
                    _ChangeSelectedScreenCommand = new RelayCommand(
                        param =>
                        {
                            string dir = "";
                            if (param != null)
                            {
                                dir = param.ToString().Trim().ToUpper();
                            }
                            // Updated on every move but held only in memory until a forward branch
                            // calls Save. Backward moves never save it.
                            _InstalleStatus.AdvancedFeatures = AdvancedInstall;
                            if (dir == "PREV")
                            {
                                // Moving back from the EULA screen does nothing.
                                if (!this.ScreenStateModel.EULASelected)
                                {
                                    if (this.ScreenStateModel.FeaturesSelected)
                                    {
                                        this.ScreenStateModel.EULASelected = true;
                                    }
                                    else if (this.ScreenStateModel.DatabaseSelected)
                                    {
                                        this.ScreenStateModel.FeaturesSelected = true;
                                    }
                                    else if (this.ScreenStateModel.PrintersSelected)
                                    {
                                        this.ScreenStateModel.UpdateSelected = true;
                                    }
                                    else if (this.ScreenStateModel.AccountsSelected)
                                    {
                                        // From accounts, the back move goes to MIBEVIO when
                                        // installed, else to printers for advanced installs, else
                                        // to updates. This mirrors the forward path through those
                                        // screens.
                                        if (MIBEVIOInstalled)
                                        {
                                            this.ScreenStateModel.MIBEVIOSelected = true;
                                        }
                                        else if (AdvancedInstall)
                                        {
                                            this.ScreenStateModel.PrintersSelected = true;
                                        }
                                        else
                                        {
                                            this.ScreenStateModel.UpdateSelected = true;
                                        }
                                    }
                                    else if (this.ScreenStateModel.UpdateSelected)
                                    {
                                        // From updates, the back move goes to the database screen
                                        // only when it is visible; otherwise it goes back to
                                        // features.
                                        if (ModulesToInstall.DatabaseVisible)
                                        {
                                            this.ScreenStateModel.DatabaseSelected = true;
                                        }
                                        else
                                        {
                                            this.ScreenStateModel.FeaturesSelected = true;
                                        }
                                    }
                                    else if (this.ScreenStateModel.MIBEVIOSelected)
                                    {
                                        if (AdvancedInstall)
                                        {
                                            this.ScreenStateModel.PrintersSelected = true;
                                        }
                                        else
                                        {
                                            this.ScreenStateModel.UpdateSelected = true;
                                        }
                                    }
                                    else if (this.ScreenStateModel.BasicProfileSelected)
                                    {
                                        this.ScreenStateModel.AccountsSelected = true;
                                    }
                                }
                            }
                            else
                            {
                                // Leaving the EULA screen records both the welcome and EULA steps
                                // in one save.
                                if (this.ScreenStateModel.EULASelected)
                                {
                                    ScreenStateModel.FeaturesSelected = true;

                                    _InstalleStatus.Welcome = true;
                                    _InstalleStatus.EULA = true;
                                    _InstalleStatus.Save();

                                }
                                else if (this.ScreenStateModel.MIBEVIOSelected)
                                {
                                    // Starts migration only once; the saved flag stops a second
                                    // run after a restart. Moving on to accounts happens when
                                    // MIBEVIOMigrationCompletedEvent arrives.
                                    if (MigrateMIBEVIO && !this.MIBEVIOHasBeenMigrated)
                                    {
                                        _InstalleStatus.MIBEVIOMigrationExecuted = true;
                                        _InstalleStatus.Save();
                                        IMigrationUIViewModel modal = _Container.Resolve<IMigrationUIViewModel>();
                                        modal.Migrate();
                                    }
                                    else
                                    {
                                        SelectAccountTab();
                                    }
                                }
                                else if (this.ScreenStateModel.BasicProfileSelected)
                                {
                                    // Finishing returns before saveLocaleAndCountry.
                                    // MoveNextAfterFinish saves the status and returns control to
                                    // the shell.
                                    this.MoveNextAfterFinish();
                                    return;
                                }
                                else if (this.ScreenStateModel.FeaturesSelected)
                                {
                                    // Any invalid code keeps the user on features and shows the
                                    // codes in a message. With all codes valid, the product-code
                                    // step is saved before the database screen opens.
                                    string invalidCodes = ProductCodeModel.CheckProductCodes();
                                    if (invalidCodes.Length > 0)
                                    {
                                        Message message = new Message();
                                        message.Title = "Invalid Activation Code";
                                        message.MessageContents = invalidCodes;
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                    }
                                    else
                                    {
                                        _InstalleStatus.ProductCodes = true;
                                        _InstalleStatus.Save();
                                        ScreenStateModel.Database = true;
                                        ScreenStateModel.DatabaseSelected = true;

                                        // With the database screen hidden, the database step is
                                        // recorded at once and the wizard jumps ahead to updates.
                                        if (!ModulesToInstall.DatabaseVisible)
                                        {
                                            Databases.ExistingDatabase = true;
                                            _InstalleStatus.Databases = true;
                                            _InstalleStatus.Save();
                                            ScreenStateModel.Update = true;
                                            ScreenStateModel.UpdateSelected = true;
                                            ScreenStateModel.MIBEVIO = true;
                                        }
                                    }

                                }
                                else if (this.ScreenStateModel.DatabaseSelected)
                                {
                                    // ConfigureDatabase returns true on every path it contains, so
                                    // an exception thrown from Save is what stops the step.
                                    if (ConfigureDatabase())
                                    {
                                        _InstalleStatus.Databases = true;
                                        _InstalleStatus.Save();
                                        ScreenStateModel.Update = true;
                                        ScreenStateModel.UpdateSelected = true;
                                        ScreenStateModel.MIBEVIO = true;
                                    }
                                }
                                else if (this.ScreenStateModel.UpdateSelected)
                                {
                                    // Deletes the cached .xml files in the online catalog folder.
                                    // The update step is then saved, unchosen modules are removed,
                                    // and the image catalog is trimmed before the update dialog is
                                    // requested. The screen does not change here.
                                    CleanFolder(Paths.OnlineCatalogPath);

                                    _InstalleStatus.Updates = true;
                                    _InstalleStatus.Save();
                                    RemoveUnwantedModules();
                                    MakeItDownloadSomethingSmall();
                                    _EventAggregator.GetEvent<WriteDatabaseMigrationFlags>().Publish("New Install Wizard");
                                    _EventAggregator.GetEvent<RequestApplicationUpdateDialog>().Publish("updates");
                                }
                                else if (this.ScreenStateModel.PrintersSelected)
                                {
                                    try
                                    {
                                        // If Printers.Save throws, the outer catch keeps the user
                                        // on the printers screen. If only the status save fails,
                                        // the move still goes ahead.
                                        Printers.Save();
                                        try
                                        {
                                            this._InstalleStatus.Printers = true;
                                            this._InstalleStatus.Save();
                                        }
                                        catch (Exception) { }

                                        if (MIBEVIOInstalled)
                                        {
                                            this.ScreenStateModel.MIBEVIO = true;
                                            this.ScreenStateModel.MIBEVIOSelected = true;
                                        }
                                        else
                                        {
                                            SelectAccountTab();
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                else if (this.ScreenStateModel.AccountsSelected)
                                {
                                    // With at least one sender, the wizard goes straight to
                                    // configuration. Otherwise it asks for confirmation on a
                                    // worker thread and moves only on Yes; any other answer stays
                                    // on accounts.
                                    if (Senders.Count > 0)
                                    {
                                        SelectConfigurationTab();
                                    }
                                    else
                                    {
                                        DialogBox db = new DialogBox { Title = "Finish?", Message = "Are you sure you wish to finish the install process before adding an account?" };
                                        db.Buttons.Yes = true;
                                        db.Buttons.No = true;
                                        DialogBoxStatus status = DialogBoxStatus.Cancel;

                                        BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                                        bw.DoWork += (s, args) =>
                                        {
                                            DialogBoxService dbService = _Container.Resolve<DialogBoxService>();
                                            status = dbService.Show(db);
                                        };

                                        bw.RunWorkerCompleted += (s, args) =>
                                        {
                                            if (status == DialogBoxStatus.Yes)
                                            {
                                                SelectConfigurationTab();
                                            }
                                        };

                                        bw.RunWorkerAsync();
                                    }
                                }
                                // Runs after every forward move except finishing, including moves
                                // that did not change screen.
                                saveLocaleAndCountry();
                            }
                        },
                        param =>
                        {
                            return true;
                        });
                return _ChangeSelectedScreenCommand;
            }
        }

        /// <summary>
        /// Handles MIBEVIOMigrationCompletedEvent; the payload is ignored. Setting the flag makes
        /// later forward moves from MIBEVIO skip the migration.
        /// </summary>
        private void MIBEVIOMigrationCompleted(string s)
        {
            MIBEVIOHasBeenMigrated = true;
            SelectAccountTab();
        }

        /// <summary>
        /// Opens the accounts screen. When Shipping is not chosen, it also forces online web
        /// services, which notifies the engine-related properties. Errors are swallowed.
        /// </summary>
        private void SelectAccountTab()
        {
            try
            {
                this.ScreenStateModel.AccountsSelected = true;
                if (!_ModulesToInstall.Shipping)
                {
                    this.SelectedEngine = _WSDL;
                }
            }
            catch (Exception) { }
        }

        private void SelectConfigurationTab()
        {
            try
            {
                this.ScreenStateModel.BasicProfileSelected = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Records accounts done and the engine's display text, which is what
        /// ScreenStateModel_PropertyChanged reads on the next start. It then shows the shell's
        /// quick links, menu bar and tabs, closes all modules and publishes QuickLinksOpen.
        /// </summary>
        private void MoveNextAfterFinish()
        {
            this._InstalleStatus.Accounts = true;
            if (_SelectedEngine != null)
            {
                this._InstalleStatus.ShippingEngine = _SelectedEngine;
            }
            this._InstalleStatus.Save();

            ChangeCoreVisiblitity(true);

            ICoreScreenModuleService screens = _Container.Resolve<ICoreScreenModuleService>();
            screens.CloseAllModules();
            _EventAggregator.GetEvent<QuickLinksOpen>().Publish("app is ready!");

        }
        /// <summary>
        /// Four modules are removed every time, and errors there are ignored. The next six are
        /// removed only when their feature is not chosen, and an error from any of them propagates
        /// to the navigation command.
        /// </summary>
        private void RemoveUnwantedModules()
        {
            IPackageInstall packageinstall = _Container.Resolve<IPackageInstall>();

            try
            {
                packageinstall.DeleteInstalledModule("6af7eb55-f87e-46f7-accd-b86dcc8bcab0");
            }
            catch (Exception) { }
            try
            {
                packageinstall.DeleteInstalledModule("483ad9a2-94ec-4b0c-ac96-14830494718f");
            }
            catch (Exception) { }
            try
            {
                packageinstall.DeleteInstalledModule("fd076b4b-1ed4-40f2-98c1-95996a40d023");
            }
            catch (Exception) { }
            try
            {
                packageinstall.DeleteInstalledModule("e8e11c56-7385-4e67-b569-df2a4ded3886");
            }
            catch (Exception) { }
            if (!_ModulesToInstall.AddressChecker)
            {
                packageinstall.DeleteInstalledModule("c78b65b6-33a3-4e19-8c4f-6afeac4cae94");
            }
            if (!_ModulesToInstall.PriraVikLocator)
            {
                packageinstall.DeleteInstalledModule("483bd047-4651-4ac0-b7ca-b14cd9eafc76");
            }
            if (!_ModulesToInstall.RatesAndTransitTimes)
            {
                packageinstall.DeleteInstalledModule("4e18fdaf-faff-4d56-bc04-02a6cf091bc0");
            }
            if (!_ModulesToInstall.Tracking)
            {
                packageinstall.DeleteInstalledModule("377335df-c109-4fd8-92a2-4cb308610c41");
            }
            if (!_ModulesToInstall.Pickups)
            {
                packageinstall.DeleteInstalledModule("8ab438bb-7f5c-4938-b376-b82723701db0");
            }
            if (!_ModulesToInstall.Shipping)
            {
                packageinstall.DeleteInstalledModule("991f4989-1f53-4655-94f6-59f2d5669407");
            }

        }

        /// <summary>
        /// Deletes the file only if it exists and ignores a failed delete, so CleanFolder keeps
        /// going through the remaining files.
        /// </summary>
        private void TryDelete(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Turning advanced install off also clears Shipping and Pickups. If those setters raise
        /// PropertyChanged, ModulesToInstall_PropertyChanged then updates the required codes.
        /// </summary>
        public bool AdvancedInstall
        {
            get
            {
                return _AdvancedInstall;
            }
            set
            {
                _AdvancedInstall = value;
                OnPropertyChanged("AdvancedInstall");
                if(!value){
                    ModulesToInstall.Shipping = false;
                    ModulesToInstall.Pickups = false;
                }
            }
        }

        /// <summary>
        /// Nothing needs saving for an existing database. Otherwise the configuration is saved for
        /// the first mode that is set, checked in the order compact, network, then local install;
        /// with no mode set, nothing is saved. Schema update flags are written in both of the
        /// latter cases.
        /// </summary>
        private bool ConfigureDatabase()
        {

            if (Databases.ExistingDatabase)
            {
                return true;
            }

            if (Databases.SQLCompact)
            {
                this.Databases.Save(false);
            }
            else if (Databases.NetworkInstall)
            {
                this.Databases.Save(false);
            }
            else if (Databases.PriraVikSQLInstall)
            {
                this.Databases.Save(false);
            }

            PriraVik.Client.Infrastructure.Database.WriteSchemaUpdateFlags();
            return true;
        }

        /// <summary>
        /// Makes sure the Images folder exists under the settings path. If ImageCatalog.xml exists,
        /// it reads the catalog with DTDs prohibited and no resolver, removes every "Import.jpg"
        /// entry and writes the catalog back. A catalog that fails to parse is written back as an
        /// empty list.
        /// </summary>
        private void MakeItDownloadSomethingSmall()
        {
            string imagePath = Paths.SettingsPath + @"\Images\";
            if (!Directory.Exists(imagePath))
            {
                Directory.CreateDirectory(imagePath);
            }
            string imageCatalogPath = imagePath + @"ImageCatalog.xml";

            List<OnlineImageItem> currentimages = new List<OnlineImageItem>();
            if (File.Exists(imageCatalogPath))
            {

                try
                {
                    using (StreamReader sr = new StreamReader(imageCatalogPath))
                    using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        XmlSerializer xmls = new XmlSerializer(currentimages.GetType());
                        var newxml = xmls.Deserialize(xr);
                        currentimages = (List<OnlineImageItem>)newxml;
                    }
                }
                catch (Exception) { }

                if (currentimages.Count(k => k.FileName == "Import.jpg") > 0)
                {
                    currentimages.RemoveAll(k => k.FileName == "Import.jpg");
                }

                //write file again
                try
                {
                    using (StreamWriter sw = new StreamWriter(imageCatalogPath))
                    {
                        XmlSerializer xs = new XmlSerializer(currentimages.GetType());
                        xs.Serialize(sw, currentimages);
                    }
                }
                catch (Exception) { }

            }
        }
        /// <summary>
        /// True only when the process sees PROCESSOR_ARCHITECTURE exactly as "x86", which includes
        /// a 32-bit process on 64-bit Windows.
        /// </summary>
        private bool x86System
        {
            get
            {
                return Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "x86";
            }
        }
        /// <summary>
        /// Asks the download module to fetch one package group by publishing DownloadModuleEvent.
        /// </summary>
        private void DownloadPackage(string id)
        {

            DownloadModulePayload dmp = new DownloadModulePayload();
            dmp.Description = "Download Packages";
            dmp.PackageGroupID = id;
            dmp.Title = "Download Packages";
            _EventAggregator.GetEvent<DownloadModuleEvent>().Publish(dmp);
        }
        /// <summary>
        /// Publishes every group ID in one DownloadModulesEvent.
        /// </summary>
        private void DownloadPackages(List<string> IDs)
        {
            DownloadModulesPayload payload = new DownloadModulesPayload();
            payload.ModuleGroups = IDs;
            _EventAggregator.GetEvent<DownloadModulesEvent>().Publish(payload);
        }
        public InstallFeaturesModel ModulesToInstall
        {
            get { return _ModulesToInstall; }
            set
            {
                _ModulesToInstall = value;
                OnPropertyChanged("ModulesToInstall");
            }
        }

        /// <summary>
        /// Removes one installed module by ID. Errors are not caught here.
        /// </summary>
        private void RemoveModule(string moduleID)
        {
            IPackageInstall pinst = _Container.Resolve<IPackageInstall>();
            pinst.DeleteInstalledModule(moduleID);
        }

        private ScreenStateModel _ScreenStateModel;
        public ScreenStateModel ScreenStateModel
        {
            get { return _ScreenStateModel; }
            set
            {
                _ScreenStateModel = value;
                OnPropertyChanged("ScreenStateModel");
            }
        }
        public bool EULAAccepted
        {
            get
            {
                return _EULAAccepted;
            }
            set
            {
                _EULAAccepted = value;
                OnPropertyChanged("EULAAccepted");
            }
        }

        private RelayCommand _AcceptEULACommand;
        /// <summary>
        /// Records acceptance of the shown EULA, opens the features screen, saves country and
        /// locale, and saves the EULA step. Accepting again repeats all of these.
        /// </summary>
        public ICommand AcceptEULACommand
        {
            get
            {
                if (_AcceptEULACommand == null)
                {
                    _AcceptEULACommand = new RelayCommand(
                        param =>
                        {
                            EULAAccepted = true;
                            this.ScreenStateModel.Features = true;
                            this.ScreenStateModel.FeaturesSelected = true;
                            Models.EULAAccepted.AcceptEULA(_EULA);
                            saveLocaleAndCountry();
                            _InstalleStatus.EULA = true;
                            _InstalleStatus.Save();
                        },
                        param =>
                        {
                            return true;
                        });
                }
                return _AcceptEULACommand;
            }
        }

        private RelayCommand _CancelEULACommand;
        public ICommand CancelEULACommand
        {
            get
            {
                if (_CancelEULACommand == null)
                {
                    // Declining the EULA shuts the application down.
                    _CancelEULACommand = new RelayCommand(
                        param =>
                        {
                            System.Windows.Application.Current.Shutdown();
                        },
                        param =>
                        {
                            return true;
                        });
                }
                return _CancelEULACommand;
            }
        }

        private EulaItem _EULA;
        public EulaItem EULA
        {
            get
            {
                return _EULA;
            }
            set
            {
                _EULA = value;
                OnPropertyChanged("EULA");
            }
        }

        /// <summary>
        /// Assigning any value also re-raises EngineSelected, FSMSTextVisible and FSMSShipping,
        /// since all three are computed from it.
        /// </summary>
        public string SelectedEngine
        {
            get
            {
                return _SelectedEngine;
            }
            set
            {

                _SelectedEngine = value;
                OnPropertyChanged("SelectedEngine");
                EngineSelected = true;
                FSMSTextVisible = true;
                FSMSShipping = true;
            }
        }

        /// <summary>
        /// True only when the offline server engine is selected. The setter only raises a change
        /// notification.
        /// </summary>
        public bool FSMSShipping
        {
            get
            {
                if(_SelectedEngine == _FSMS)
                {
                    return true;
                }
                return false;
            }
            set
            {
                OnPropertyChanged("FSMSShipping");
            }
        }

        private List<FSMSServer> _Servers;
        /// <summary>
        /// Assigning a list re-raises FSMSTextVisible, because the hint depends on the server
        /// count.
        /// </summary>
        public List<FSMSServer> Servers
        {
            get { return _Servers; }
            set
            {
                _Servers = value;
                FSMSTextVisible = true;
                OnPropertyChanged("Servers");
            }
        }

        /// <summary>
        /// True only when offline server mode is selected and no servers are loaded (null or
        /// empty), which is when the view should prompt for adding a server.
        /// </summary>
        public bool FSMSTextVisible
        {
            get
            {
                if (_SelectedEngine != _FSMS)
                {
                    return false;
                }
                else
                {
                    if (_Servers == null || _Servers.Count < 1)
                    {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                OnPropertyChanged("FSMSTextVisible");
            }
        }

        /// <summary>
        /// AccountsSelected's forward move counts this list, so it must not be null there;
        /// LoadSenders only ever assigns it a list.
        /// </summary>
        public List<Sender> Senders
        {
            get { return _Senders; }
            set
            {
                _Senders = value;
                OnPropertyChanged("Senders");
            }
        }
    }
}
