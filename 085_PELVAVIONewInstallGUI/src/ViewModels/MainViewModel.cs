/*
 * Drives a step-by-step first-run setup screen: EULA and locale, database, feature product codes,
 * updates, printers, two kinds of sender accounts and a basic profile, ending by showing the
 * application's menus, tabs and quick links again. Progress lives in an InstallerStatus object
 * that the constructor loads and that most steps set a flag on and save. LoadStatus turns those
 * saved flags back into ScreenStateModel selections, so a restarted run reopens near where it
 * stopped. Services come from the Unity container, and most work in other modules is started by
 * publishing Prism events rather than by direct calls. The constructor's call order matters:
 * lists, models and status are loaded before the methods that read them, and handlers are attached
 * at points where some initial assignments fire them and others do not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PELVAVIO.NewInstall.GUI.Models;
using PrinterSetupModel = PriraVik.Desktop.NewInstallWizard.Models.PrinterSetupModel;
using ProductCodeActivationModel = PriraVik.Desktop.NewInstallWizard.Models.ProductCodeActivationModel;
using DatabaseConfigurationModel = PriraVik.Desktop.NewInstallWizard.Models.DatabaseConfigurationModel;
using ProductCodeNeededModel = PriraVik.Desktop.NewInstallWizard.Models.ProductCodeNeededModel;
using ProductCodes = PriraVik.BusinessObjects.ProductCodes;
using SavedProductCodes = PriraVik.Desktop.NewInstallWizard.Models.SavedProductCodes;
using PELVAVIO.NewInstall.GUI.Views;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.NewInstall.GUI.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.Models;
using PriraVik.EULA.BusinessObjects.DataProviders;
using PriraVik.Client.Infrastructure.Authentication;
using System.Windows;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PELVAVIO.NewInstall.GUI.Common;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Input;
using System.Threading;
using PriraVik.Languages;
using PriraVik.Client.Infrastructure.Settings;
using PELVAVIO.NewInstall.GUI.Models.Personalize;
using PriraVik.Client.Infrastructure.GlobalDataStore;
using PELVAVIO.NewInstall.GUI.Common.Models;
using PELVAVIO.NewInstall.GUI.Common.Interfaces;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using System.Reflection;
using PriraVik.Client.Infrastructure.Configuration;
using PriraVik.Client.Infrastructure.Destinations.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.NewInstall.GUI.Common.ViewModels;
using PriraVik.Languages.Resources;
using PriraVik.BusinessObjects.Enums;

namespace PELVAVIO.NewInstall.GUI.ViewModels
{
    /// <summary>
    /// Holds the wizard's state in fields that its commands and handlers share; the view binds to
    /// its properties, which raise PropertyChanged through the base class OnPropertyChanged.
    /// </summary>
    public class MainViewModel : ViewModelBase, IMainViewModel, IViewModel
    {
        IApplicationCommands _Commands;
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        IDispatcher _Dispatcher;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        InstallFeaturesModel _ModulesToInstall;
        ProductCodeNeededModel _CoreProductCode;
        ProductCodeNeededModel _ShippingProductCode;
        ProductCodeNeededModel _PickupsProductCode;
        ProductCodeNeededModel _PTDProductCode;
        /// <summary>
        /// Saved wizard progress; steps set flags on it and call Save, and LoadStatus reads it back
        /// on the next start to choose the screen.
        /// </summary>
        InstallerStatus _InstalleStatus;
        DatabaseConfigurationModel _Databases;
        bool _ProductCodesMissing = false;
        ScreenStateModel _ScreenStateModel;
        bool _EULAAccepted;
        EulaItem _EULA;
        bool _MIBEVIOHasBeenMigrated = false;
        ILocaleService _LocalService;
        string _PrinterText;
        PrinterSetupModel _Printers;
        bool _MIBEVIOInstalled;
        ModuleVersion _CurrentEULAVersion;
        /// <summary>
        /// States from the location provider, filled in loadCountryList and handed to the address
        /// editor that AddPELVAVIOCommand opens.
        /// </summary>
        List<State> _Statez;


        #region Constructors/Initializatoion

        /// <summary>
        /// Besides wiring services, the constructor restores a previous run: it loads the saved
        /// status, locale lists, EULA catalog, feature selection and sender lists, then replays
        /// saved flags into the screen state and fixes the feature flags.
        /// </summary>
        public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "PELVAVIO New Install Wizard")
        {
            _CurrentEULAVersion = new ModuleVersion(0, 0, 0, 4);

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _Commands = _Container.Resolve<IApplicationCommands>();

            _LocalService = _Container.Resolve<ILocaleService>();
            _LocalService.Reload(); //Need to reload to pick up migration from MIBEVIO settings

            _Dispatcher = _Container.Resolve<IDispatcher>();

            ScreenStateModel = new ScreenStateModel();
            ModulesToInstall = new InstallFeaturesModel();
            Printers = new PrinterSetupModel(_EventAggregator, _Container, _Logger, _SecurityRegistry);

            // ByPassEULA runs before the status is loaded; it depends only on the EULA provider,
            // so it seeds accepted records even on a fresh machine.
            ByPassEULA();

            // Product codes are set up this early because LoadStatus and the feature-change
            // handler both call into ProductCodeModel later in this constructor.
            InitProductCodes();

            // The saved progress must be loaded before LoadStatus, InsertProductCodes and
            // InsertEULA, which all branch on its flags.
            _InstalleStatus = new InstallerStatus();
            _InstalleStatus.Load();

            // The country and locale lists must exist before loadLocaleAndCountry looks the stored
            // codes up in them.
            loadCountryList();
            loadLocaleAndCountry();
            EULAAccepted = false;

            // Only the online engine is offered; _SelectedEngine is set through the field, so no
            // change notification is raised here.
            List<string> shippingEngines = new List<string>();
            shippingEngines.Add(_WSDL);
            ShippingEngines = shippingEngines;
            _SelectedEngine = _WSDL;
            RestartVisible = false;
            RestartMessage = PriraVik.Languages.Resources.PELVAVIONewInstall.LanguageWillResetOnRestart;
            RestartButtonText = PriraVik.Languages.Resources.PELVAVIONewInstall.Restart_Button;
            // From here on, any change on the feature model re-syncs the needed product codes and
            // saves the model.
            ModulesToInstall.PropertyChanged += new PropertyChangedEventHandler(ModulesToInstall_PropertyChanged);
            LoadEULAs();
            // New installs default to SQL Compact; when the feature model hides the database
            // choice, the existing database is used instead.
            Databases = new DatabaseConfigurationModel(_EventAggregator, _Container, _Logger);
            Databases.SQLCompact = true;
            ModulesToInstall.Load();
            if (ModulesToInstall.DatabaseVisible == false)
            {
                Databases.ExistingDatabase = true;
            }
            // Previously saved codes are loaded into the activation model before LoadStatus
            // validates them with CheckProductCodes.
            ProductCodeModel.LoadSaved();
            // Sender lists are reloaded whenever a DatabaseUpdateEvent names their table; see
            // UpdateDatabase.
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(UpdateDatabase);
            // LoadStatus runs before the ScreenStateModel handler is attached below, so the screen
            // flags it restores do not trigger an engine recalculation.
            LoadStatus();
            LoadSenders();
            LoadPELVAVIOSenders("");
            // Menu bar, tabs and quick links are hidden while the wizard runs; Exit and
            // MoveNextAfterFinish show them again.
            ChangeCoreVisiblitity(false);
            ScreenStateModel.PropertyChanged += ScreenStateModel_PropertyChanged;

            // These flags are set after Load and override whatever was saved. Each assignment can
            // trigger the feature-change handler, which re-saves the model and adjusts the product
            // codes, leaving only PELVAVIO shipping selected.
            _ModulesToInstall.AddressChecker = false;
            _ModulesToInstall.PriraVikLocator = false;
            _ModulesToInstall.HistoryManager = false;
            _ModulesToInstall.PickTicketDesigner = false;
            _ModulesToInstall.Pickups = false;
            _ModulesToInstall.RatesAndTransitTimes = false;
            _ModulesToInstall.Shipping = false;
            _ModulesToInstall.Tracking = false;
            _ModulesToInstall.PELVAVIOShipping = true;

            // Both inserts act only when the saved status shows the matching steps were already
            // completed, so on a fresh install they do nothing.
            InsertProductCodes();
            InsertEULA();

            // Only a run that has passed neither the EULA nor the database step clears the
            // notification area, after a short delay.
            if (!_InstalleStatus.EULA && !_InstalleStatus.Databases)
            {
                ClearNotificationAfterWait();
            }

            // The resource text holds a "[0]" placeholder that is replaced by the localized
            // configure-printers label.
            PrinterText = PriraVik.Languages.Resources.PELVAVIONewInstall.ConfigurePrintersText.Replace("[0]", PriraVik.Languages.Resources.PELVAVIONewInstall.ConfigurePrinters);
        }

        /// <summary>
        /// Waits 150 ms on a pool thread, then clears the notification area on the UI dispatcher.
        /// The sleep has its own try, so the task runs to completion and the continuation, limited
        /// to that outcome, still runs; a captured exception is only logged.
        /// </summary>
        void ClearNotificationAfterWait()
        {
            Exception exOutput = null;
            Task.Run(() =>
            {
                try
                {
                    Thread.Sleep(150);
                }
                catch (Exception exInput)
                {
                    exOutput = exInput;
                }
            }).ContinueWith((antecedent) =>
            {
                _Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    _EventAggregator.GetEvent<NotificationAreaClear>().Publish("");
                }));
                if (exOutput != null)
                {
                    string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(methodName + Environment.NewLine + exOutput.Message, "PELVAVIO New Install Wizard", Priority.Low, 0, TraceEventType.Information);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Fetches recipient-type address book entries on a BackgroundWorker and assigns them,
        /// ordered by ID, to PELVAVIOSenders. The PELVAVIO accounts step refuses to advance while
        /// this list is null or empty, and UpdateDatabase calls this again for ADDRESS_BOOK
        /// updates.
        /// </summary>
        void LoadPELVAVIOSenders(string strName = "")
        {
            try
            {
                IAdddressBookProvider2 db = _Container.Resolve<IAdddressBookProvider2>();
                List<AddressBookItem> items = new List<AddressBookItem>();
                BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                bw.DoWork += new DoWorkEventHandler(
                    delegate(object bw_sender, DoWorkEventArgs bw_e)
                    {
                        // If Get throws, the worker captures the exception and the completed
                        // handler still runs, assigning the empty list created above; a null
                        // result is assigned as null.
                        items = db.Get(AddressType.PELVAVIO, null, null, true, PELVAVIOAddressTypes.Recipient);
                        if (items != null)
                        {
                            items = items.OrderBy(k => k.ID).ToList();
                        }
                    });
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate(object bw_sender, RunWorkerCompletedEventArgs bw_e)
                    {
                        // The assignment is marshalled to the application dispatcher because
                        // PELVAVIOSenders raises PropertyChanged for bound views.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            PELVAVIOSenders = items;
                        }), null);
                    });
                // Only resolving the provider or starting the worker can reach the catch below;
                // errors inside DoWork surface in the completed event instead.
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            { }
        }

        public bool MIBEVIOHasBeenMigrated
        {
            get { return _MIBEVIOHasBeenMigrated; }
            set
            {
                _MIBEVIOHasBeenMigrated = value;
                OnPropertyChanged("MIBEVIOHasBeenMigrated");
            }
        }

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

        public string PrinterText
        {
            get { return _PrinterText; }
            set
            {
                _PrinterText = value;
                OnPropertyChanged("PrinterText");
            }
        }

        public PrinterSetupModel Printers
        {
            get { return _Printers; }
            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }

        public bool MIBEVIOInstalled
        {
            get { return _MIBEVIOInstalled; }
            set
            {
                _MIBEVIOInstalled = value;
                OnPropertyChanged("MIBEVIOInstalled");
            }
        }

        RelayCommand _ImportSettingsCommand;
        /// <summary>
        /// Opens the import wizard service from the container. A null resolve is turned into an
        /// exception, so a missing service and any wizard error both end up as one
        /// notification-area message with the same prefix.
        /// </summary>
        public ICommand ImportSettingsCommand
        {
            get
            {
                if (_ImportSettingsCommand == null)
                {
                    _ImportSettingsCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            ITNTImportExpressManagerWizard importService = _Container.Resolve<ITNTImportExpressManagerWizard>();
                            if (importService == null)
                            {
                                throw new Exception("Import service not installed.");
                            }
                            importService.ShowImportWizard();
                        }
                        catch (Exception ex)
                        {
                            string exID = "Error loading EM import module: ";
                            _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload
                            {
                                ReadMoreText = exID,
                                Text = exID + ex.Message,
                                ReadMoreTextTitle = exID

                            });
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _ImportSettingsCommand;
            }
        }

        RelayCommand _PELVAVIOConsignmentCommand;
        public ICommand PELVAVIOConsignmentCommand
        {
            get
            {
                if (_PELVAVIOConsignmentCommand == null)
                {
                    _PELVAVIOConsignmentCommand = new RelayCommand((param) =>
                    {
                        _Container.Resolve<IShowConsignmentView>().Show();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _PELVAVIOConsignmentCommand;
            }
        }

        RelayCommand _EDIUploadCommand;
        /// <summary>
        /// The EDI, services and defaults commands all delegate to INewInstallGUIModules;
        /// MoveNextAfterFinish later requires at least one configured EDI provider before the
        /// wizard can finish.
        /// </summary>
        public ICommand EDIUploadCommand
        {
            get
            {
                if (_EDIUploadCommand == null)
                {
                    _EDIUploadCommand = new RelayCommand((param) =>
                    {
                        _Container.Resolve<INewInstallGUIModules>().ShowEDISetup();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _EDIUploadCommand;
            }
        }

        /// <summary>
        /// Set only by PurgeCommand and kept in memory, not in the saved status, so after a restart
        /// the purge screen must be opened again before MoveNextAfterFinish lets the wizard finish.
        /// </summary>
        bool _PurgeConfigured = false;
        RelayCommand _PurgeCommand;
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand((param) =>
                    {
                        // The purge view model type is looked up by name, built by the container
                        // and opened as a popup. The flag is set as soon as the popup is
                        // published, whether or not anything is changed in it.
                        Type type = GetTypes.ReturnType("PriraVik.Desktop.Purge.ViewModels.PurgeViewModel");
                        object purge = _Container.Resolve(type);
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)purge);
                        _PurgeConfigured = true;
                    }, (param) =>
                    {
                        return true;
                    });

                }
                return _PurgeCommand;
            }
        }

        RelayCommand _PELVAVIOServicesCommand;
        public ICommand PELVAVIOServicesCommand
        {
            get
            {
                if (_PELVAVIOServicesCommand == null)
                {
                    _PELVAVIOServicesCommand = new RelayCommand((param) =>
                    {
                        _Container.Resolve<INewInstallGUIModules>().ShowServices();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _PELVAVIOServicesCommand;
            }
        }

        RelayCommand _PELVAVIODefaultsCommand;
        public ICommand PELVAVIODefaultsCommand
        {
            get
            {
                if (_PELVAVIODefaultsCommand == null)
                {
                    _PELVAVIODefaultsCommand = new RelayCommand((param) =>
                    {
                        _Container.Resolve<INewInstallGUIModules>().ShowSettings();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _PELVAVIODefaultsCommand;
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
        #endregion

        #region Country, Locale, Language, Date format

        List<Country> _Countries = new List<Country>();

        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        Country _Country;

        /// <summary>
        /// Setting a country re-runs SetEULA, which swaps the shown agreement and reapplies the
        /// locale; loadCountryList and part of loadLocaleAndCountry write _Country directly, which
        /// skips that.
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

        string _RestartMessage;

        public string RestartMessage
        {
            get { return _RestartMessage; }
            set
            {
                _RestartMessage = value;
                OnPropertyChanged("RestartMessage");
            }
        }

        string _RestartButtonText;

        public string RestartButtonText
        {
            get { return _RestartButtonText; }
            set
            {
                _RestartButtonText = value;
                OnPropertyChanged("RestartButtonText");
            }
        }

        /// <summary>
        /// Publishes the EULA file mapped to the current country code, falling back to the US
        /// mapping, then pushes the selected language and locale into the locale service. Example:
        /// a country with no mapping, such as the blank "Select Country" entry unless something
        /// maps an empty code, shows the US agreement; with no US mapping either, no event is
        /// published.
        /// </summary>
        void SetEULA()
        {
            try
            {
                // A null country is treated as US, both for the EULA lookup and for the country
                // passed to ls.Set below.
                string country = "US";
                if (Country != null)
                {
                    country = Country.Code;
                }

                EULAToCountry et = new EULAToCountry();
                if (et.EULAs.Where(k => k.CountryCode == country).Count() > 0)
                {
                    string eulaFile = et.EULAs.Where(k => k.CountryCode == country).FirstOrDefault().EULAFile;
                    _EventAggregator.GetEvent<ChangeEULAEvent>().Publish(eulaFile);
                }
                else if (et.EULAs.Where(k => k.CountryCode == "US").Count() > 0)
                {
                    string eulaFile = et.EULAs.Where(k => k.CountryCode == "US").FirstOrDefault().EULAFile;
                    _EventAggregator.GetEvent<ChangeEULAEvent>().Publish(eulaFile);
                }

                // The service is reloaded so languageCode and localeCode hold the values stored
                // before this change, which is what the restart check below compares against.
                ILocaleService ls = _Container.Resolve<ILocaleService>();
                ls.Reload();
                string languageCode = ls.LanguageCode;
                string localeCode = ls.LocaleCode;
                string dateFormat = ls.DateFormat;
                string countryCode = ls.CountryCode;
                if (SelectedLocale != null)
                {
                    {
                        if (!string.IsNullOrEmpty(SelectedLocale.LanguageCode) || !string.IsNullOrEmpty(SelectedLocale.LanguageCode))
                        {
                            // The stored date format is kept; only country, language and locale
                            // are replaced before SetCulture is called.
                            ls.Set(country, SelectedLocale.LanguageCode, SelectedLocale.LocaleCode, ls.DateFormat);
                            ls.SetCulture();

                            // Example: with EN and a blank locale stored, picking a locale with
                            // another language code shows the restart prompt; picking the stored
                            // pair again hides it.
                            if (SelectedLocale.LanguageCode != languageCode || SelectedLocale.LocaleCode != localeCode)
                            {
                                RestartVisible = true;
                                RestartMessage = PriraVik.Languages.Resources.PELVAVIONewInstall.LanguageWillResetOnRestart;
                                RestartButtonText = PriraVik.Languages.Resources.PELVAVIONewInstall.Restart_Button;
                            }
                            else
                            {
                                RestartVisible = false;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        Locale _SelectedLocale;

        /// <summary>
        /// Like Country, setting it runs SetEULA; loaders that must not trigger that write
        /// _SelectedLocale directly and raise the notification themselves.
        /// </summary>
        public Locale SelectedLocale
        {
            get { return _SelectedLocale; }
            set
            {
                _SelectedLocale = value;
                OnPropertyChanged("SelectedLocale");
                SetEULA();
            }
        }

        /// <summary>
        /// Reads the stored codes, fills blanks with defaults (MM/dd/yyyy, EN, blank locale, US)
        /// and matches them to the loaded Locales, falling back to the first EN locale and
        /// otherwise to a new empty Locale. Applying the result is deferred to the UI dispatcher.
        /// </summary>
        void loadLocaleAndCountry()
        {
            _LocalService.Reload();
            string languageCode = _LocalService.LanguageCode;
            string localeCode = _LocalService.LocaleCode;
            string dateFormat = _LocalService.DateFormat;
            string countryCode = _LocalService.CountryCode;
            if (dateFormat == null || dateFormat.Trim() == "")
            {
                dateFormat = "MM/dd/yyyy";
            }

            if (languageCode == null || languageCode.Trim() == "")
            {
                languageCode = "EN";
            }

            if (localeCode == null || localeCode.Trim() == "")
            {
                localeCode = ""; //Setting to blank will work use En, any thing else will not work
            }

            if (string.IsNullOrEmpty(countryCode))
            {
                countryCode = "US";
            }

            Locale _dl = new Locale();
            // Example: stored EN with a blank locale picks the EN entry whose LocaleCode is empty;
            // an unknown pair falls back to the first EN entry in description order, since
            // loadCountryList sorted the list by Description.
            if (Locales.Where(k => k.LanguageCode == languageCode && k.LocaleCode == localeCode).Count() > 0)
            {
                _dl = Locales.Where(k => k.LanguageCode == languageCode && k.LocaleCode == localeCode).FirstOrDefault();
            }
            else if (Locales.Where(k => k.LanguageCode == "EN").Count() > 0)
            {
                _dl = Locales.Where(k => k.LanguageCode == "EN").FirstOrDefault();
            }

            System.Windows.Application.Current.Dispatcher.BeginInvoke(
            new System.Action(delegate
            {
                // Country is set through the property here, so SetEULA runs and the matching EULA
                // is published; an unknown code keeps the US default chosen in loadCountryList.
                if (Countries != null && Countries.Where(k => k.Code == countryCode).Count() > 0)
                {
                    Country = Countries.Where(k => k.Code == countryCode).First();
                }

                // The locale and date format are then written to fields and announced together,
                // without another SetEULA call.
                _SelectedLocale = _dl;
                _Country = Country;
                _DateFormat = dateFormat;
                OnPropertyChanged("SelectedLocale");
                OnPropertyChanged("Country");
                OnPropertyChanged("DateFormat");
            }), null);
        }

        /// <summary>
        /// Writes country, language, locale and the DateFormat property to the locale service. The
        /// blank placeholder country is saved as US because an empty code is ignored; with no
        /// selected locale, EN with a blank locale code is saved.
        /// </summary>
        void saveLocaleAndCountry()
        {
            string localeCode = "";
            string languageCode = "";
            string countryCode = "US";
            if (Country != null)
            {
                if (String.IsNullOrEmpty(Country.Code) == false)
                {
                    countryCode = Country.Code;
                }
            }

            if (SelectedLocale != null)
            {
                languageCode = SelectedLocale.LanguageCode;
                localeCode = SelectedLocale.LocaleCode;
            }
            else
            {
                languageCode = "EN";
                localeCode = "";
            }

            ILocaleService ls = _Container.Resolve<ILocaleService>();
            ls.Set(countryCode, languageCode, localeCode, DateFormat);
        }

        List<Locale> _Locales;

        public List<Locale> Locales
        {
            get { return _Locales; }
            set { _Locales = value; }
        }

        string _DateFormat = "MM/dd/yyyy";

        public string DateFormat
        {
            get { return _DateFormat; }
            set
            {
                _DateFormat = value;
                OnPropertyChanged("DateFormat");
            }
        }


        /// <summary>
        /// Builds the locale list sorted by description and the country list sorted by code, with a
        /// blank "Select Country" entry at index 0, and picks EN and US as initial selections
        /// through the backing fields.
        /// </summary>
        void loadCountryList()
        {
            Locales theLocales = new Locales();
            //just in case it is country date format text not asiginged to the locale (culture).
            Locales = theLocales.Load().OrderBy(k => k.Description).ToList();
            // A new empty Locale stands in when the list has no EN entry, so SelectedLocale is not
            // left null here.
            _SelectedLocale = new Locale();
            if (Locales.Where(k => k.LanguageCode == "EN").Count() > 0) //done for new installs as no date format is assigned to the language any longer.
            {
                _SelectedLocale = Locales.Where(k => k.LanguageCode == "EN").First();
            }
            OnPropertyChanged("SelectedLocale");

            {
                try
                {
                    ILocationProvider lp = _Container.Resolve<ILocationProvider>();
                    Countries = lp.Country_Get();

                    _Statez = lp.State_Get();

                    Int32 shellUXNumericVersion = Convert.ToInt32(new string(Container.Resolve<IApplicationCommands>().ShellVersionNumber.Where(x => Char.IsDigit(x)).ToArray()));
                    if (shellUXNumericVersion >= 3122)
                    {
                        try
                        {
                            List<Country> filteredCountries = new List<Country>();
                            // The allowed-country service is reached by type name and reflection;
                            // its AllowedCountryCodes list is joined on Code, so only listed
                            // countries remain, in their original order, and a code listed twice
                            // yields that country twice. Any failure here, such as a missing type,
                            // is logged and the unfiltered list is kept.
                            Type type = GetTypes.ReturnType("PriraVik.Client.Infrastructure.Services.IEULAAllowedCountries");
                            PropertyInfo mAllowedCountry = type.GetProperty("AllowedCountryCodes");
                            var allowedCountryCodes = _Container.Resolve(type);
                            List<string> ac = (List<string>)mAllowedCountry.GetValue(allowedCountryCodes);
                            filteredCountries = Countries.Join(ac, x => x.Code, y => y, (x, y) => x).ToList();

                            Countries = filteredCountries;
                        }

                        catch (Exception ex)
                        {
                            _Logger.Log(ex.Message, "PELVAVIO New Install Wizard", Priority.High, 0, TraceEventType.Information);
                        }
                    }
                    // Sorting happens after filtering and before the placeholder insert, so the
                    // blank entry stays first.
                    Countries = Countries.OrderBy(k => k.Code).ToList(); //sort by country code
                    Countries.Insert(0, new Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
                }
                catch (Exception ex)
                {
                    // If the location provider fails, only United States is offered, with no
                    // placeholder.
                    Countries = new List<Country>();
                    Countries.Insert(0, new Country() { Code = "US", Name = "United States", ZipCityLookup = false });
                }
                // US is preferred as the initial country; otherwise the first entry is used, which
                // is the blank placeholder when the provider succeeded.
                if (Countries.Where(k => k.Code == "US").Count() > 0)
                {
                    _Country = Countries.Find(k => k.Code == "US");
                }
                else
                {
                    _Country = Countries[0];
                }
                OnPropertyChanged("Country");
            }
        }
        #endregion

        #region Product Code Activation
        List<string> _ShippingEngines;

        public List<string> ShippingEngines
        {
            get { return _ShippingEngines; }
            set { _ShippingEngines = value; }
        }

        /// <summary>
        /// Created in InitProductCodes; the feature handler adds and removes needed codes on it,
        /// and the Features step validates it with CheckProductCodes.
        /// </summary>
        ProductCodeActivationModel _ProductCodeModel;

        public ProductCodeActivationModel ProductCodeModel
        {
            get { return _ProductCodeModel; }
            set { _ProductCodeModel = value; }
        }

        #endregion

        #region Screen Control
        /// <summary>
        /// These display strings double as engine identifiers: SelectedEngine is compared to them
        /// by value, and the chosen one is saved in InstallerStatus.ShippingEngine, where
        /// ScreenStateModel_PropertyChanged later looks for "OFFLINE" in it.
        /// </summary>
        string _WSDL = "Online  -  PriraVik Web Services";
        string _FSMS = "Offline -  PriraVik Ship Manager Server";
        string _Select = "Select PriraVik Shipping Provider";



        RelayCommand _PrinterSetupCommand;

        /// <summary>
        /// Like PurgeCommand, resolves the popup view model type by name and opens it; nothing
        /// records that it was used, and the Printers step advances without it.
        /// </summary>
        public ICommand PrinterSetupCommand
        {
            get
            {
                if (_PrinterSetupCommand == null)
                {
                    _PrinterSetupCommand = new RelayCommand((param) =>
                    {
                        Type type = GetTypes.ReturnType("PriraVik.Desktop.Client.ViewModels.PrinterSetupPopupViewModel");
                        object printerSetup = _Container.Resolve(type);
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)printerSetup);
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _PrinterSetupCommand;
            }
        }



        bool _RestartVisible;

        public bool RestartVisible
        {
            get { return _RestartVisible; }
            set
            {
                _RestartVisible = value;
                OnPropertyChanged("RestartVisible");
            }
        }

        RelayCommand _RestartToolboxCommand;

        /// <summary>
        /// Publishes ExitRestartApplication; SetEULA makes this option visible when the language or
        /// locale changes.
        /// </summary>
        public ICommand RestartToolboxCommand
        {
            get
            {
                if (_RestartToolboxCommand == null)
                {
                    _RestartToolboxCommand = new RelayCommand((param) =>
                    {
                        _EventAggregator.GetEvent<ExitRestartApplication>().Publish("PELVAVIO New Installer");
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _RestartToolboxCommand;
            }
        }

        /// <summary>
        /// Any exception from the data store or the token is swallowed, so AddPELVAVIOCommand goes
        /// on to open the address editor even if the refresh fails.
        /// </summary>
        void ForceCICLogin()
        {
            try
            {
                IGlobalDataStore gds = _Container.Resolve<IGlobalDataStore>();
                if (gds.ItemExists("FXILoginTime"))
                {
                    gds.RemoveItem("FXILoginTime");
                }
                CICFXIToken x = new CICFXIToken();
                x.Set();
                gds.AddItem("FXILoginTime", x);
            }
            catch (Exception ex)
            {

            }
        }

        #region Reigon InsertEULA
        /// <summary>
        /// After a restart, copies codes saved locally by SavedProductCodes into the database
        /// through the product code provider, skipping any code already present; matching is on
        /// ProductCode only. It acts only once both the database and product-code steps are
        /// recorded as done, and any failure is shown as one error message.
        /// </summary>
        void InsertProductCodes()
        {
            try
            {
                if (_InstalleStatus.Databases == true)
                {
                    if (_InstalleStatus.ProductCodes == true)
                    {
                        PriraVik.Client.Infrastructure.DataProviders.IProductCodeProvider pc = _Container.Resolve<PriraVik.Client.Infrastructure.DataProviders.IProductCodeProvider>();
                        List<ProductCodes> ecs = pc.Get();

                        SavedProductCodes spc = new SavedProductCodes();
                        spc.Load();

                        foreach (ProductCodes p in spc.ProductCodes)
                        {
                            if (ecs.Where(l => l.ProductCode == p.ProductCode).Count() < 1)
                            {
                                p.EmployeeID = "000000";
                                pc.Insert(p);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message exMsg = new Message()
                {
                    Title = "Error",
                    MessageContents = "Error installing product codes after restart. " + Environment.NewLine + ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(exMsg);
            }
        }

        void ByPassEULA()
        {
            try
            {
                //Manually inserting EULA because for MIBEVIO toolbox (FATCore-1fa0c6723ba7) there is
                //no successful installer of EULA module where this data is properly initialized
                string toolboxEulaGroupID = "FATCore-1fa0c6723ba7";
                IEULAProvider p = _Container.Resolve<IEULAProvider>(); //acceptedEulaProvider
                List<AcceptedEULA> acc = new List<AcceptedEULA>();
                try
                {
                    acc = p.Get(Environment.MachineName);
                }
                catch (Exception e)
                { }
                for (int ix = 0; ix < 5; ix++)
                {
                    ModuleVersion mv = new ModuleVersion(0, 0, 0, ix);
                    if (acc.Where(k => k.Version.ToString() == mv.ToString() && k.EULAGroupID == toolboxEulaGroupID).Count() < 1)
                    {
                        p.Insert(new AcceptedEULA()
                        {
                            AcceptedDate = DateTime.Now,
                            EULAGroupID = "FATCore-1fa0c6723ba7",
                            EULAID = "73ac92ff-7b00-45e1-9b1b-7c1f350a9f86",
                            MachineName = Environment.MachineName,
                            Title = "PriraVik (PELVAVIO) Automation Toolbox EULA",
                            Version = new ModuleVersion(0, 0, 0, ix)
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                //exceptions can be noticed due to API sequence where DB API is initializing on CIC login
            }
        }

        /// <summary>
        /// Records _CurrentEULAVersion as accepted when the provider's accepted version for this
        /// machine differs by TextValue. It runs only when the status is missing or both the
        /// database and EULA steps are saved as done; errors are swallowed.
        /// </summary>
        void InsertEULA()
        {
            if (_InstalleStatus == null || (_InstalleStatus.Databases == true && _InstalleStatus.EULA == true))
            {
                try
                {
                    string toolboxEulaGroupID = "FATCore-1fa0c6723ba7";
                    IEULAProvider p = _Container.Resolve<IEULAProvider>(); //acceptedEulaProvider
                    if (p.AcceptedVersion(Environment.MachineName, toolboxEulaGroupID).TextValue != _CurrentEULAVersion.TextValue)
                    {
                        p.Insert(new AcceptedEULA()
                        {
                            AcceptedDate = DateTime.Now,
                            EULAGroupID = toolboxEulaGroupID,
                            EULAID = "73ac92ff-7b00-45e1-9b1b-7c1f350a9f86",
                            MachineName = Environment.MachineName,
                            Title = "PriraVik Automation Toolbox EULA",
                            Version = _CurrentEULAVersion
                        });
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Runs on any ScreenStateModel change and resets the engine: the select prompt when the
        /// full Shipping feature is chosen, otherwise online. A non-blank saved engine then wins
        /// through the SelectedEngine property, e.g. the saved online string, upper-cased, lacks
        /// "OFFLINE" and gives _WSDL, while the offline string gives _FSMS.
        /// </summary>
        void ScreenStateModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (ModulesToInstall.Shipping == true)
            {
                _SelectedEngine = _Select;
            }
            else
            {
                _SelectedEngine = _WSDL;
            }
            if (_InstalleStatus != null && _InstalleStatus.ShippingEngine != null && _InstalleStatus.ShippingEngine.Trim() != "")
            {
                if (_InstalleStatus.ShippingEngine.ToUpper().Contains("OFFLINE"))
                {
                    SelectedEngine = _FSMS;
                }
                else
                {
                    SelectedEngine = _WSDL;
                }
            }
        }

        /// <summary>
        /// Shows or hides quick links, menu bar and tabs together by publishing one event for each.
        /// </summary>
        private void ChangeCoreVisiblitity(bool status)
        {
            _EventAggregator.GetEvent<SetQuickLinksVisiblity>().Publish(status);
            _EventAggregator.GetEvent<SetMenuBarVisiblity>().Publish(status);
            _EventAggregator.GetEvent<SetTabsVisiblity>().Publish(status);
        }

        /// <summary>
        /// True only for the online engine; the offline engine, the select prompt or null give
        /// false. The setter ignores its value and only raises a change notification, which
        /// SelectedEngine uses to make bindings re-read this getter.
        /// </summary>
        public bool EngineSelected
        {
            get
            {
                if (_SelectedEngine == null)
                {
                    return false;
                }
                else
                {
                    if (_SelectedEngine == _WSDL)
                    {
                        return true;
                    }
                    else if (_SelectedEngine == _FSMS)
                    {
                        return false;
                    }

                }
                return false;
            }
            set
            {
                OnPropertyChanged("EngineSelected");
            }
        }
        #endregion
        string _SelectedEngine;


        #endregion

        #region Accounts
        /// <summary>
        /// Have to do it here, because View Model for accounts is dealing with other things such as Connect (not to setup with this new installer)
        /// </summary>
        RelayCommand _AddServerCommand;

        public ICommand AddServerCommand
        {
            get
            {
                if (_AddServerCommand == null)
                {
                    _AddServerCommand = new RelayCommand((param) =>
                    {
                        IAddFSMSDatabaseItem aDI = _Container.Resolve<IAddFSMSDatabaseItem>();
                        aDI.ShowAddAccountScreen();
                    }, (param) =>
                    {
                        return true;
                    });

                }
                return _AddServerCommand;
            }
        }
        /// <summary>
        /// Handler for DatabaseUpdateEvent: SENDER reloads Senders and ADDRESS_BOOK reloads
        /// PELVAVIOSenders, the two lists that the Accounts and PELVAVIO accounts steps require to
        /// be non-empty. Names are matched exactly and case-sensitively, and other names are
        /// ignored.
        /// </summary>
        private void UpdateDatabase(DatabaseUpdatePayload p)
        {
            try
            {
                if (p.DatabaseName == "SENDER")
                {
                    LoadSenders();
                }
                if (p.DatabaseName == "ADDRESS_BOOK")
                {
                    LoadPELVAVIOSenders();
                }
            }
            catch (Exception ex)
            { }
        }

        RelayCommand _AddAccountCommand;

        public ICommand AddAccountCommand
        {
            get
            {
                if (_AddAccountCommand == null)
                {
                    _AddAccountCommand = new RelayCommand((param) =>
                    {
                        IAddAccountDatabaseItem aADI = _Container.Resolve<IAddAccountDatabaseItem>();
                        aADI.ShowAddAccountScreen();
                    }, (param) =>
                    {
                        return true;
                    });

                }
                return _AddAccountCommand;
            }
        }

        RelayCommand _AddPELVAVIOCommand;

        public ICommand AddPELVAVIOCommand
        {
            get
            {
                if (_AddPELVAVIOCommand == null)
                {
                    _AddPELVAVIOCommand = new RelayCommand((param) =>
                    {
                        // The login token is refreshed first, which removes any old "FXILoginTime"
                        // entry before adding a new one, and then the address editor opens for a
                        // PELVAVIO recipient.
                        ForceCICLogin();

                        // The editor is prepared for a new, non-cloned recipient address and
                        // receives the same Countries and state lists loaded for this wizard,
                        // including the blank placeholder country.
                        PriraVik.Desktop.Databases.ViewModels.dbEditAddressesViewModel vm = _Container.Resolve<PriraVik.Desktop.Databases.ViewModels.dbEditAddressesViewModel>();
                        vm.Countries = Countries;
                        vm.StateList = _Statez;
                        vm.SelectedAddressType = PriraVik.Languages.Resources.DBCore.PELVAVIO;
                        vm.AddAddress = true;
                        vm.Clone = false;
                        vm.PELVAVIOAddressType = PELVAVIOAddressTypes.Recipient;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _AddPELVAVIOCommand;
            }
        }
        #endregion

        #region Configuration

        RelayCommand _ConfigureCommand;

        /// <summary>
        /// Marks configuration as done and saves before opening the view, so the flag is set even
        /// if opening fails. The view model is fetched by interface name, and ShowBasicView() is
        /// invoked through IApplicationCommands.CallMethod with no arguments.
        /// </summary>
        public ICommand ConfigureCommand
        {
            get
            {
                if (_ConfigureCommand == null)
                {
                    _ConfigureCommand = new RelayCommand((param) =>
                    {
                        var ac = _Container.Resolve<PriraVik.Client.Infrastructure.IApplicationCommands>();
                        _InstalleStatus.Configuration = true;
                        _InstalleStatus.Save();
                        var bcvm = ac.GetContainerObject("PriraVik.MIBEVIO.BasicHandling.GUI.ViewModels.IBasicConfigPopupViewModel");
                        ac.CallMethod("ShowBasicView()", bcvm, new object[] { });

                    }, (param) => { return true; });
                }
                return _ConfigureCommand;
            }
        }
        #endregion

        #region Senders

        /// <summary>
        /// Resets Senders to an empty list at once, then loads all senders on a BackgroundWorker.
        /// On completion Senders is set to null and then to the result, raising two change
        /// notifications; if Get threw, the empty list created below is assigned.
        /// </summary>
        void LoadSenders()
        {
            Senders = new List<Sender>();
            try
            {
                ISenderProvider sp = _Container.Resolve<ISenderProvider>();
                List<Sender> s = new List<Sender>();
                BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                bw.DoWork += new DoWorkEventHandler(
                    delegate(object bw_sender, DoWorkEventArgs bw_e)
                    {
                        s = sp.Get(null, new List<int>(), true);
                    });
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate(object bw_sender, RunWorkerCompletedEventArgs bw_e)
                    {
                        Senders = null;
                        Senders = s;
                    });
                bw.RunWorkerAsync();

            }
            catch (Exception ex)
            { }
        }

        #endregion

        #region Active Screen
        /// <summary>
        /// Rebuilds the screen state from saved flags, roughly in step order, so a restarted wizard
        /// reopens at the furthest recorded step. The blocks run in sequence, so when several flags
        /// are saved, later blocks set their Selected flags after the earlier ones.
        /// </summary>
        void LoadStatus()
        {
            _MIBEVIOHasBeenMigrated = _InstalleStatus.MIBEVIOMigrationExecuted;

            // The fully qualified name refers to the EULAAccepted model class, not this view
            // model's property; the EULA step counts as done only when both it and the saved
            // status agree.
            if (_InstalleStatus.EULA == true && PELVAVIO.NewInstall.GUI.Models.EULAAccepted.IsAccepted == true)
            {
                EULAAccepted = true;
                ScreenStateModel.Database = true;
                ScreenStateModel.DatabaseSelected = true;
            }

            if (_InstalleStatus.ProductCodes == true)
            {
                // CheckProductCodes returns an error text; a non-empty result selects Features so
                // the codes can be fixed, an empty one selects Database.
                if (ProductCodeModel.CheckProductCodes().Length > 0)
                {
                    ScreenStateModel.Features = true;
                    ScreenStateModel.FeaturesSelected = true;
                }
                else
                {
                    ScreenStateModel.Database = true;
                    ScreenStateModel.DatabaseSelected = true;
                }
            }

            if (_InstalleStatus.Configuration == true)
            {
                ScreenStateModel.BasicProfile = true;
            }

            // A completed database step also writes the default integration setting and the
            // default user profile, on each start of the wizard.
            if (_InstalleStatus.Databases == true)
            {
                ScreenStateModel.Features = true;
                ScreenStateModel.FeaturesSelected = true;
                SetDefaultIntegration();
                SetDefaultProfile();
            }

            // Updates is saved when the update step starts, so the next start after updating opens
            // at Printers.
            if (_InstalleStatus.Updates == true)
            {
                ScreenStateModel.Printers = true;
                ScreenStateModel.Accounts = true;
                ScreenStateModel.PrintersSelected = true;
            }

            if (_InstalleStatus.Printers == true)
            {
                ScreenStateModel.Accounts = true;
                ScreenStateModel.AccountsSelected = true;
            }

            if (_InstalleStatus.Databases == true)
            {
                ScreenStateModel.Database = true;
            }

            if (_InstalleStatus.Accounts == true)
            {
                _EventAggregator.GetEvent<SetQuickLinksVisiblity>().Publish(true);
                _EventAggregator.GetEvent<SetMenuBarVisiblity>().Publish(true);
                _EventAggregator.GetEvent<SetTabsVisiblity>().Publish(true);
            }

            if (_InstalleStatus.ShippingEngine != null && _InstalleStatus.ShippingEngine.Trim() != "")
            {
                if (SelectedEngine.ToUpper().Contains("FSMS"))
                {
                    SelectedEngine = _FSMS;
                }
                else
                {
                    SelectedEngine = _WSDL;
                }
            }
        }

        /// <summary>
        /// Sets the default user profile name to the DatabaseID of the first profile the provider
        /// returns; with no profiles the setting is left unchanged.
        /// </summary>
        void SetDefaultProfile()
        {
            ObservableCollection<PriraVik.BusinessObjects.UserProfile.Profile> profiles = new ObservableCollection<PriraVik.BusinessObjects.UserProfile.Profile>();
            List<PriraVik.BusinessObjects.UserProfile.Profile> dsp = new List<PriraVik.BusinessObjects.UserProfile.Profile>();
            IUser cU = _Container.Resolve<IUser>();
            dsp = _Container.Resolve<IProfileProvider>().Get(null, new List<int>(), true);
            DefaultUserProfileEnabledSettings dss = _Container.Resolve<DefaultUserProfileEnabledSettings>();
            if (dsp.Count > 0)
            {
                dss.DefaultUserProfileName = dsp[0].DatabaseID;
            }
        }

        /// <summary>
        /// Loads the user-level integration settings, sets one item, found by its fixed key, to the
        /// default wizard integration name, and saves at the same level.
        /// </summary>
        void SetDefaultIntegration()
        {
            SettingsImplementationLevel level = SettingsImplementationLevel.UserLevel;
            IntegrationSettings intSet = _Container.Resolve<IntegrationSettings>();
            BaseSettingClass settings = (BaseSettingClass)intSet;
            settings.Load(level, "");
            settings.GetSettingItem("E87384DB-CEC7-485F-A774-221C94876FC9").Value = "Wizard: Default Integration Wizard";
            settings.Save(level, "");
        }
        #endregion

        /// <summary>
        /// Picks one EULA from the catalog: sorted by title, then newest version and publish date
        /// first, so the alphabetically first title in its latest version wins. Example: A 2.0, A
        /// 1.0 and B 3.0 give A 2.0. An empty catalog leaves EULA null.
        /// </summary>
        void LoadEULAs()
        {
            PriraVik.Client.Infrastructure.ModuleRepository.EULACatalog eulas = new PriraVik.Client.Infrastructure.ModuleRepository.EULACatalog();
            eulas.Load();
            List<EulaItem> es = eulas.Eulas.OrderBy(k => k.Title).ThenByDescending(k => k.Version).ThenByDescending(k => k.PublishDate).ToList();
            if (es.Count > 0)
            {
                EULA = es[0];
            }
        }

        /// <summary>
        /// Defines the four codes the activation model may need, each with a module ID, a display
        /// name and a CheckCode, and creates the activation model. Core is added once here; the
        /// other three are added or removed by ModulesToInstall_PropertyChanged.
        /// </summary>
        void InitProductCodes()
        {
            _CoreProductCode = new ProductCodeNeededModel()
            {
                ModuleID = "E12B68E1-5D10-4FF0-832C-1EBB95925187",
                ModuleName = "Toolbox Core Features",
                CheckCode = "ATF"
            };
            _PickupsProductCode = new ProductCodeNeededModel()
            {
                ModuleID = "d4229764-867d-4933-a012-618e6daa5704",
                ModuleName = "Pickups",
                CheckCode = "AUT"
            };
            _ShippingProductCode = new ProductCodeNeededModel()
            {
                ModuleID = "389CF5CA-434F-4B22-96D1-F85C2D7516DB",
                ModuleName = "Shipping",
                CheckCode = "AAB"
            };
            _PTDProductCode = new ProductCodeNeededModel()
            {
                ModuleID = "3E51EB9B-4F90-4D31-90FC-C1E9D23B452F",
                ModuleName = "Pick Ticket Designer",
                CheckCode = "C"
            };
            ProductCodeModel = new ProductCodeActivationModel(_EventAggregator, _Container, _Logger, _SecurityRegistry);
            // At this point MIBEVIOInstalled is always false, because nothing earlier in construction
            // sets it, so the core product code is always added.
            if (!MIBEVIOInstalled)
            {
                ProductCodeModel.AddRemoveProductCode(_CoreProductCode, false);
            }
        }

        /// <summary>
        /// Runs on any feature property change. The second argument to AddRemoveProductCode is the
        /// negated selection, so a selected feature keeps its code and a cleared one drops it;
        /// after the constructor clears Shipping, Pickups and PickTicketDesigner, those three are
        /// dropped. The selection is then saved, and a hidden database choice forces the existing
        /// database.
        /// </summary>
        void ModulesToInstall_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ProductCodeModel.AddRemoveProductCode(_ShippingProductCode, !ModulesToInstall.Shipping);
            ProductCodeModel.AddRemoveProductCode(_PickupsProductCode, !ModulesToInstall.Pickups);
            ProductCodeModel.AddRemoveProductCode(_PTDProductCode, !ModulesToInstall.PickTicketDesigner);
            ModulesToInstall.Save();
            if (!_ModulesToInstall.DatabaseVisible)
            {
                _Databases.ExistingDatabase = true;
            }
        }

        #region Exit

        RelayCommand _ExitNewInstallCommand;

        /// <summary>
        /// Shows the login on a BackgroundWorker and calls Exit from the completed handler only
        /// when Show returned true; a cancelled login, or one that throws, leaves the wizard open.
        /// </summary>
        public ICommand ExitNewInstallCommand
        {
            get
            {
                if (_ExitNewInstallCommand == null)
                {
                    _ExitNewInstallCommand = new RelayCommand((param) =>
                    {
                        var login = false;
                        ICICPasswordBoxService cicLogin = _Container.Resolve<ICICPasswordBoxService>();
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;
                        bw.DoWork += new DoWorkEventHandler(
                        delegate(object s, DoWorkEventArgs args)
                        {
                            login = cicLogin.Show();
                        });
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                           delegate(object s, RunWorkerCompletedEventArgs args)
                           {
                               if (login)
                               {
                                   Exit();
                               }
                           });
                        bw.RunWorkerAsync();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _ExitNewInstallCommand;
            }
        }

        /// <summary>
        /// Marks the step flags below as done and saves, so LoadStatus treats those steps as
        /// finished on the next start; Configuration and CreatePELVAVIOSenders are not touched. It
        /// then closes all modules and shows the main UI.
        /// </summary>
        private void Exit()
        {
            _InstalleStatus.Accounts = true;
            _InstalleStatus.Databases = true;
            _InstalleStatus.EULA = true;
            _InstalleStatus.ProductCodes = true;
            _InstalleStatus.Printers = true;
            _InstalleStatus.Updates = true;
            _InstalleStatus.Welcome = true;
            _InstalleStatus.AdvancedFeatures = true;
            _InstalleStatus.MIBEVIOMigration = true;
            _InstalleStatus.Save();
            ICoreScreenModuleService coreScreen = _Container.Resolve<ICoreScreenModuleService>();
            coreScreen.CloseAllModules();
            ChangeCoreVisiblitity(true);
        }

        #endregion
        #region Databases Install

        string _ProductCodeAccountNumber;

        public string ProductCodeAccountNumber
        {
            get { return _ProductCodeAccountNumber; }
            set
            {
                _ProductCodeAccountNumber = value;
                OnPropertyChanged("ProductCodeAccountNumber");
            }
        }

        RelayCommand _InstallSQLLocalDBCommand;

        public ICommand InstallSQLLocalDBCommand
        {
            get
            {
                if (_InstallSQLLocalDBCommand == null)
                {
                    _InstallSQLLocalDBCommand = new RelayCommand((param) =>
                    {
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _InstallSQLLocalDBCommand;
            }
        }

        #endregion

        /// <summary>
        /// Deletes only top-level files ending in .xml, matched case-insensitively through ToUpper;
        /// subfolders and other files stay. Example: catalog.XML is removed, alert.wav is kept.
        /// Each delete goes through TryDelete, so one locked file does not stop the rest.
        /// </summary>
        private void CleanFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                // A file path or a missing directory has nothing to clean.
                return;
            }
            else
            {
                string[] files = Directory.GetFiles(folder);
                foreach (string file in files)
                {
                    if (file.ToUpper().EndsWith(".XML")) //leave wavs alone on a reinstall
                    {
                        TryDelete(file);
                    }
                }
            }
        }
        #region Working on here

        RelayCommand _ChangeSelectedScreenCommand;

        /// <summary>
        /// Moves the wizard one screen back or forward. A parameter of "prev", in any case and with
        /// padding, goes back; anything else, null included, goes forward. Forward does the work of
        /// the selected screen, saves its flag and selects the next: EULA, Database, Features,
        /// Update, Printers, Accounts, PELVAVIO accounts, Basic profile, then finish, except that
        /// Update selects nothing itself.
        /// </summary>
        public ICommand ChangeSelectedScreenCommand
        {
            get
            {
                if (_ChangeSelectedScreenCommand == null)
                {
                    _ChangeSelectedScreenCommand = new RelayCommand((param) =>
                    {
                        string prev = "";
                        if (param != null)
                        {
                            prev = param.ToString().Trim().ToUpper();
                        }
                        #region Set To Read Flags
                        // AdvancedFeatures is set on each call but only reaches disk when a branch
                        // below calls Save.
                        _InstalleStatus.AdvancedFeatures = true;
                        #endregion
                        // Going back follows the same order in reverse; Update is not in this
                        // chain, so going back from Update, or from EULA, changes nothing.
                        if (prev == "PREV")
                        {
                            if (ScreenStateModel.EULASelected == false)
                            {
                                if (ScreenStateModel.DatabaseSelected == true)
                                {
                                    ScreenStateModel.EULASelected = true;
                                }
                                else if (ScreenStateModel.FeaturesSelected == true)
                                {
                                    ScreenStateModel.DatabaseSelected = true;
                                }
                                else if (ScreenStateModel.PrintersSelected == true)
                                {
                                    ScreenStateModel.FeaturesSelected = true;
                                }
                                else if (ScreenStateModel.AccountsSelected == true)
                                {
                                    ScreenStateModel.PrintersSelected = true;
                                }
                                else if (ScreenStateModel.PELVAVIOAccountsSelected == true)
                                {
                                    ScreenStateModel.AccountsSelected = true;
                                }
                                else if (ScreenStateModel.BasicProfileSelected == true)
                                {
                                    ScreenStateModel.PELVAVIOAccountsSelected = true;
                                }
                            }
                        }
                        else
                        {
                            if (ScreenStateModel.EULASelected == true)
                            {
                                #region Set To Read Flags
                                _InstalleStatus.Welcome = true;
                                _InstalleStatus.EULA = true;
                                _InstalleStatus.Save();
                                #endregion

                                saveLocaleAndCountry();
                                ByPassEULA();
                                ScreenStateModel.DatabaseSelected = true;
                            }
                            else if (ScreenStateModel.DatabaseSelected == true)
                            {
                                #region Set To Read Flags
                                _InstalleStatus.Databases = true;
                                _InstalleStatus.Save();
                                #endregion
                                // A newly created database is saved with Save(true) and the
                                // Configuration, Accounts, Updates and sender-creation flags are
                                // cleared, so LoadStatus no longer treats those later steps as
                                // done and they must be repeated.
                                if (_Databases.ExistingDatabase == false)
                                {
                                    _Databases.Save(true);
                                    _InstalleStatus.CreatePELVAVIOSenders = false;
                                    _InstalleStatus.Configuration = false;
                                    _InstalleStatus.Accounts = false;
                                    _InstalleStatus.Updates = false;
                                    _InstalleStatus.Save();
                                }
                                ByPassEULA();
                                ScreenStateModel.Features = true;
                                ScreenStateModel.FeaturesSelected = true;
                            }
                            else if (ScreenStateModel.FeaturesSelected == true)
                            {
                                // A non-empty message from CheckProductCodes is treated as a bad
                                // code; it is shown and the screen stays on Features without
                                // saving the step flag.
                                string badKeyMessage = ProductCodeModel.CheckProductCodes();
                                if (badKeyMessage.Length > 0)
                                {
                                    Message m = new Message()
                                    {
                                        Title = PriraVik.Languages.Resources.PELVAVIONewInstall.InvalidActivationCode,
                                        MessageContents = badKeyMessage,
                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    return;
                                }
                                else
                                {
                                    #region Set To Read Flags
                                    _InstalleStatus.ProductCodes = true;
                                    _InstalleStatus.Save();
                                    #endregion
                                    ScreenStateModel.Update = true;
                                    ScreenStateModel.UpdateSelected = true;
                                }
                            }
                            else if (ScreenStateModel.UpdateSelected == true)
                            {
                                #region Set To Read Flags
                                // The update step cleans cached catalog XML, records Updates,
                                // removes deselected modules and edits the image catalog before
                                // requesting the update dialog. The selected screen is not changed
                                // here; once Updates is saved, LoadStatus opens Printers on the
                                // next start.
                                CleanFolder(Paths.OnlineCatalogPath);
                                _InstalleStatus.Updates = true;
                                _InstalleStatus.Save();
                                #endregion
                                RemoveUnwantedModules();
                                MakeItDownloadSomethingSmall();
                                _EventAggregator.GetEvent<WriteDatabaseMigrationFlags>().Publish("New Install Wizard");
                                _EventAggregator.GetEvent<RequestApplicationUpdateDialog>().Publish("updates");
                            }
                            else if (ScreenStateModel.PrintersSelected == true)
                            {
                                try
                                {
                                    _InstalleStatus.Printers = true;
                                    _InstalleStatus.Save();
                                }
                                catch (Exception ex)
                                {

                                }
                                ScreenStateModel.Accounts = true;
                                ScreenStateModel.AccountsSelected = true;
                            }
                            else if (ScreenStateModel.AccountsSelected == true)
                            {
                                // Accounts needs at least one sender loaded by LoadSenders; since
                                // that load is asynchronous, an empty list can also mean it has
                                // not finished yet.
                                if (Senders == null || Senders.Count < 1)
                                {
                                    _Commands.DisplayMessage(PriraVik.Languages.Resources.PELVAVIONewInstall.AccountRequired, PriraVik.Languages.Resources.PELVAVIONewInstall.PriraVikAccountRequired);

                                    return;
                                }
                                ScreenStateModel.PELVAVIOAccounts = true;
                                ScreenStateModel.PELVAVIOAccountsSelected = true;
                                try
                                {
                                    _InstalleStatus.Accounts = true;
                                    _InstalleStatus.Save();
                                }
                                catch (Exception ex)
                                { }
                            }
                            else if (ScreenStateModel.PELVAVIOAccountsSelected == true)
                            {
                                // The PELVAVIO accounts step likewise needs at least one recipient
                                // address loaded by LoadPELVAVIOSenders.
                                if (PELVAVIOSenders == null || PELVAVIOSenders.Count < 1)
                                {
                                    _Commands.DisplayMessage(PriraVik.Languages.Resources.PELVAVIONewInstall.AccountRequired, PriraVik.Languages.Resources.PELVAVIONewInstall.PELVAVIOAccountRequired);

                                    return;
                                }
                                ScreenStateModel.BasicProfile = true;
                                ScreenStateModel.BasicProfileSelected = true;
                                try
                                {
                                    _InstalleStatus.CreatePELVAVIOSenders = true;
                                    _InstalleStatus.Save();
                                }
                                catch (Exception ex)
                                { }
                            }
                            else if (ScreenStateModel.BasicProfileSelected == true)
                            {
                                // The last screen hands over to MoveNextAfterFinish, which runs
                                // its own completeness checks.
                                MoveNextAfterFinish();
                            }
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _ChangeSelectedScreenCommand;
            }
        }


        /// <summary>
        /// True when the container supplies allowed service types and the list has at least one
        /// entry; any exception, such as an unregistered service, gives false.
        /// </summary>
        private bool ServiceTypes
        {
            get
            {
                try
                {
                    var at = _Container.Resolve<IAllowedServiceTypes>();
                    if (at.AllowedTypes == null || at.AllowedTypes.Count < 1)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch(Exception ex)
                {
                    
                }
                return false;
            }
        }

        /// <summary>
        /// True unless the current consignment range starts at 0; a failure to resolve the provider
        /// or read the range also gives false.
        /// </summary>
        private bool ConNoteRange
        {
            get
            {
                try
                {
                    var ac = _Container.Resolve<ITNTConsignmentNumbersProvider>();
                    if (ac.GetConsignmentRanges().CurrentStart == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {

                }
                return false;
            }
        }

        /// <summary>
        /// True when at least one EDI provider is configured; any exception gives false.
        /// </summary>
        private bool EDI
        {
            get
            {
                try
                {
                    var ec = _Container.Resolve<IEDISettingsProvider>();
                    if (ec.ConfiguredEDIProviders.Count < 1)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {

                }
                return false;
            }
        }


        private void MIBEVIOMigrationCompleted(string s)
        {
            MIBEVIOHasBeenMigrated = true;
            SelectAccountTab();
        }

        /// <summary>
        /// Selects Accounts and, unless the full Shipping feature is chosen, switches to the online
        /// engine; errors from the screen model are ignored.
        /// </summary>
        void SelectAccountTab()
        {
            try
            {
                ScreenStateModel.AccountsSelected = true;
                if (!_ModulesToInstall.Shipping)
                {
                    SelectedEngine = _WSDL;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Saves accounts, sender creation and the chosen engine first, so they persist even when a
        /// later check fails. The first unmet requirement, in the order service types, EDI,
        /// consignment range, purge, is then shown and the wizard stays put; only when all pass is
        /// the main UI shown, modules closed and QuickLinksOpen published.
        /// </summary>
        void MoveNextAfterFinish()
        {
            _InstalleStatus.Accounts = true;
            _InstalleStatus.CreatePELVAVIOSenders = true;
            // A null engine leaves the previously saved ShippingEngine as it was.
            if (_SelectedEngine != null)
            {
                _InstalleStatus.ShippingEngine = _SelectedEngine;
            }

            _InstalleStatus.Save();
            if (!ServiceTypes)
            {
                _Commands.DisplayMessage(Resources.Error, PriraVik.Languages.Resources.PELVAVIONewInstall.EmptyServiceType);
            }
            else if (!EDI)
            {
                _Commands.DisplayMessage(Resources.Error, PriraVik.Languages.Resources.PELVAVIONewInstall.EDINotConfigured);
            }
            else if(!ConNoteRange)
            {
                _Commands.DisplayMessage(Resources.Error, PriraVik.Languages.Resources.PELVAVIONewInstall.ConNoteNoteConfigured);
            }
            else if (!_PurgeConfigured)
            {
                _Commands.DisplayMessage(Resources.Error, PriraVik.Languages.Resources.PELVAVIONewInstall.PurgeRequired);
            }
            else
            {
                ChangeCoreVisiblitity(true);
                ICoreScreenModuleService coreScreen = _Container.Resolve<ICoreScreenModuleService>();
                coreScreen.CloseAllModules();
                _EventAggregator.GetEvent<QuickLinksOpen>().Publish("app is ready!");
            }
        }

        /// <summary>
        /// Removal of the first four modules is attempted in every case, each in its own try, so
        /// one failure does not stop the others. The feature-based removals below are not wrapped,
        /// so an exception there ends the method and reaches the update step. With the flags as the
        /// constructor sets them, each optional module listed except PELVAVIO shipping is removed.
        /// </summary>
        void RemoveUnwantedModules()
        {
            IPackageInstall pi = _Container.Resolve<IPackageInstall>();
            try
            {
                pi.DeleteInstalledModule("6af7eb55-f87e-46f7-accd-b86dcc8bcab0");
            }
            catch (Exception ex)
            {

            }
            try
            {
                pi.DeleteInstalledModule("483ad9a2-94ec-4b0c-ac96-14830494718f");
            }
            catch (Exception ex)
            {

            }
            try
            {
                pi.DeleteInstalledModule("fd076b4b-1ed4-40f2-98c1-95996a40d023");
            }
            catch (Exception ex)
            {

            }
            try
            {
                pi.DeleteInstalledModule("e8e11c56-7385-4e67-b569-df2a4ded3886");
            }
            catch (Exception ex)
            {

            }
            if (!_ModulesToInstall.AddressChecker)
            {
                pi.DeleteInstalledModule("c78b65b6-33a3-4e19-8c4f-6afeac4cae94");
            }
            if (!_ModulesToInstall.PriraVikLocator)
            {
                pi.DeleteInstalledModule("483bd047-4651-4ac0-b7ca-b14cd9eafc76");
            }
            if (!_ModulesToInstall.RatesAndTransitTimes)
            {
                pi.DeleteInstalledModule("4e18fdaf-faff-4d56-bc04-02a6cf091bc0");
            }
            if (!_ModulesToInstall.Tracking)
            {
                pi.DeleteInstalledModule("377335df-c109-4fd8-92a2-4cb308610c41");
            }
            if (!_ModulesToInstall.Pickups)
            {
                pi.DeleteInstalledModule("8ab438bb-7f5c-4938-b376-b82723701db0");
            }
            if (!_ModulesToInstall.Shipping)
            {
                pi.DeleteInstalledModule("991f4989-1f53-4655-94f6-59f2d5669407");
            }
            if (!_ModulesToInstall.PELVAVIOShipping)
            {
                pi.DeleteInstalledModule("219065ca-0792-4336-89b7-8a24cf983254");
                // The PELVAVIO shipping module is removed together with its "LMF_"-prefixed
                // companion entry.
                pi.DeleteInstalledModule("LMF_219065ca-0792-4336-89b7-8a24cf983254");
            }
        }

        /// <summary>
        /// Deletes a file if it exists and ignores any failure, such as a file in use.
        /// </summary>
        void TryDelete(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Returns true in every path. An existing database returns before schema update flags are
        /// written; otherwise the chosen database kind is saved with Save(false) and the flags are
        /// written, even if none of the three kinds is set.
        /// </summary>
        private bool ConfigureDatabase()
        {
            if (Databases.ExistingDatabase == true)
            {
                return true;
            }
            else
            {
                if (Databases.SQLCompact == true)
                {
                    Databases.Save(false);
                }
                else if (Databases.NetworkInstall == true)
                {
                    Databases.Save(false);
                }
                else if (Databases.PriraVikSQLInstall == true)
                {
                    Databases.Save(false);
                }
            }
            Database.WriteSchemaUpdateFlags();
            return true;
        }

        /// <summary>
        /// Creates the Images settings folder if needed and, when ImageCatalog.xml exists, rewrites
        /// it without any Import.jpg entries. If reading fails the list stays empty and an empty
        /// catalog is written back; write errors are ignored. A missing catalog stays missing.
        /// </summary>
        void MakeItDownloadSomethingSmall()
        {
            string imagesPath = Paths.SettingsPath + "\\Images\\";
            if (!Directory.Exists(imagesPath))
            {
                Directory.CreateDirectory(imagesPath);
            }
            string imageCatalogPath = imagesPath + "ImageCatalog.xml";
            List<OnlineImageItem> ois = new List<OnlineImageItem>();

            if (File.Exists(imageCatalogPath))
            {
                {
                    try
                    {
                        using (StreamReader sr = new StreamReader(imageCatalogPath))
                        {
                            XmlSerializer reader = new XmlSerializer(ois.GetType());
                            ois = (List<OnlineImageItem>)reader.Deserialize(sr);
                        }
                    }
                    catch (Exception ex)
                    { }
                    if (ois.Where(k => k.FileName == "Import.jpg").Count() > 0)
                    {
                        ois.RemoveAll(k => k.FileName == "Import.jpg");
                    }
                    try
                    {
                        using (StreamWriter wr = new StreamWriter(imageCatalogPath))
                        {
                            XmlSerializer w = new XmlSerializer(ois.GetType());
                            w.Serialize(wr, ois);
                        }
                    }
                    catch (Exception ex)
                    { }
                }
            }
        }

        /// <summary>
        /// Reads PROCESSOR_ARCHITECTURE, which reflects the current process, so a 32-bit process on
        /// 64-bit Windows also gets x86.
        /// </summary>
        private bool x86System
        {
            get
            {
                return Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "x86";
            }
        }

        /// <summary>
        /// Publishes a DownloadModuleEvent for one package group ID with a fixed title and
        /// description; DownloadPackages sends several group IDs in a single DownloadModulesEvent
        /// instead.
        /// </summary>
        void DownloadPackage(string id)
        {
            DownloadModulePayload dmp = new DownloadModulePayload();
            dmp.Description = "Download Packages";
            dmp.PackageGroupID = id;
            dmp.Title = "Download Packages";
            _EventAggregator.GetEvent<DownloadModuleEvent>().Publish(dmp);
        }

        void DownloadPackages(List<string> IDs)
        {
            DownloadModulesPayload d = new DownloadModulesPayload();
            d.ModuleGroups = IDs;

            _EventAggregator.GetEvent<DownloadModulesEvent>().Publish(d);
        }

        #endregion

        public InstallFeaturesModel ModulesToInstall
        {
            get { return _ModulesToInstall; }
            set
            {
                _ModulesToInstall = value;
                OnPropertyChanged("ModulesToInstall");
            }
        }
        void RemoveModule(string moduleID)
        {
            IPackageInstall pi = _Container.Resolve<IPackageInstall>();
            pi.DeleteInstalledModule(moduleID);
        }

        #region Screen Visibility
        public ScreenStateModel ScreenStateModel
        {
            get { return _ScreenStateModel; }
            set
            {
                _ScreenStateModel = value;
                OnPropertyChanged("ScreenStateModel");
            }
        }
        #endregion
        #region EULA Agreement
        /// <summary>
        /// Holds acceptance for this session; LoadStatus sets it from the saved status and the
        /// EULAAccepted model, and AcceptEULACommand sets it on acceptance.
        /// </summary>
        public bool EULAAccepted
        {
            get { return _EULAAccepted; }
            set
            {
                _EULAAccepted = value;
                OnPropertyChanged("EULAAccepted");
            }
        }

        RelayCommand _AcceptEULACommand;

        /// <summary>
        /// Accepting opens the Database screen, records acceptance in the EULAAccepted model, saves
        /// locale and country, and saves the EULA step flag.
        /// </summary>
        public ICommand AcceptEULACommand
        {
            get
            {
                if (_AcceptEULACommand == null)
                {
                    _AcceptEULACommand = new RelayCommand((param) =>
                    {
                        EULAAccepted = true;
                        ScreenStateModel.Database = true;
                        ScreenStateModel.DatabaseSelected = true;
                        // Acceptance is recorded for the EULA currently loaded; with no catalog
                        // entry yet, for the toolbox agreement.
                        PELVAVIO.NewInstall.GUI.Models.EULAAccepted.AcceptEULA(_EULA);
                        saveLocaleAndCountry();
                        _InstalleStatus.EULA = true;
                        _InstalleStatus.Save();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _AcceptEULACommand;
            }
        }
        RelayCommand _CancelEULACommand;

        /// <summary>
        /// Declining the agreement ends the whole application, not just the wizard.
        /// </summary>
        public ICommand CancelEULACommand
        {
            get
            {
                if (_CancelEULACommand == null)
                {
                    _CancelEULACommand = new RelayCommand((param) =>
                    {
                        Application.Current.Shutdown();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _CancelEULACommand;
            }
        }

        public EulaItem EULA
        {
            get { return _EULA; }
            set
            {
                _EULA = value;
                OnPropertyChanged("EULA");
            }
        }
        #endregion

        #region Shipping Engines
        /// <summary>
        /// Setting the engine also raises notifications for EngineSelected and FSMSShipping; their
        /// setters ignore the value and only notify, so bindings recompute both from the new
        /// engine.
        /// </summary>
        public string SelectedEngine
        {
            get { return _SelectedEngine; }
            set
            {
                _SelectedEngine = value;
                OnPropertyChanged("SelectedEngine");
                EngineSelected = true;
                FSMSShipping = true;
            }
        }

        /// <summary>
        /// True only when the offline engine is selected.
        /// </summary>
        public bool FSMSShipping
        {
            get
            {
                if (_SelectedEngine == _FSMS)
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

        List<Sender> _Senders;

        public List<Sender> Senders
        {
            get { return _Senders; }
            set
            {
                _Senders = value;
                OnPropertyChanged("Senders");
            }
        }

        List<AddressBookItem> _PELVAVIOSenders;

        public List<AddressBookItem> PELVAVIOSenders
        {
            get { return _PELVAVIOSenders; }
            set
            {
                _PELVAVIOSenders = value;
                OnPropertyChanged("PELVAVIOSenders");
            }
        }
        #endregion

    }
}
