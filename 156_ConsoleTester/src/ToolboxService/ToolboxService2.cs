/*
 * Runs client modules headlessly by driving a Prism bootstrapper backed by a Unity container, with
 * no visible window. A base Run call first builds the logger from the module catalog and log
 * settings. It then builds the module catalog and the container, registers services, creates the
 * singletons that must exist early and seeds transaction, account and sender data. A bare object
 * serves as the shell, and module initialization comes last. Progress goes through Log, which
 * always writes to the console and also publishes each message as a service log event once the
 * shared event aggregator has been resolved.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;
using Unity.Lifetime;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Logging;
using System.Diagnostics;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.BusinessObjects.ServiceJobs.Services;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.UserProfile;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using PriraVik.Client.Infrastructure.Transaction;
using System.IO;
using System.Net;
using System.Net.Security;
using PriraVik.Client.Infrastructure.ModuleRepository;
using System.Linq;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ServiceJobs.Events;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SqlClient;
using PriraVik.Client.Infrastructure.Integration;
using GlobalDataStore = PriraVik.Desktop.Client.Services.GlobalDataStore;
using BackupRegistry = PriraVik.Desktop.Client.Services.BackupRegistry;
using PriraVikModuleCatalog = PriraVik.Desktop.Client.Models.PriraVikModuleCatalog;
using PriraVikModuleInitializer = PriraVik.Desktop.Client.Models.PriraVikModuleInitializer;
using VerifySingleProductCodeService = PriraVik.Desktop.Client.Services.VerifySingleProductCodeService;
using MessageBoxService = PriraVik.Desktop.Client.Services.MessageBoxService;
using OpenFileDialogService = PriraVik.Desktop.Client.Services.OpenFileDialogService;
using SaveFileDialogService = PriraVik.Desktop.Client.Services.SaveFileDialogService;
using SelectFolderDialogService = PriraVik.Desktop.Client.Services.SelectFolderDialogService;
using SecuredItemRegistry = PriraVik.Desktop.Client.Services.SecuredItemRegistry;
using OverrideCodeService = PriraVik.Desktop.Client.Services.OverrideCodeService;
namespace ToolboxService
{
    #region Setup

    /// <summary>
    /// Callers construct it and call Run, and Prism then calls the overrides below in its own fixed
    /// order. The state they share is the Logger field, set in the constructor and used by
    /// CreateLogger and CreateModuleCatalog, and the EventAggregator field, set during
    /// ConfigureContainer and used by Log and AuthenticateToolboxUser.
    /// </summary>
    public class ToolboxService2 : UnityBootstrapper
    {
        /// <summary>
        /// Holds the logger adapter built in the constructor. CreateLogger reloads and returns it,
        /// and CreateModuleCatalog passes it on. It stays null if the adapter constructor throws;
        /// CreateLogger then hits an exception on it, catches it and falls back to the base logger.
        /// </summary>
        PriraVik.Client.Infrastructure.Adapters.Logging.EnterpriseLibraryLoggerAdapter Logger;
        /// <summary>
        /// Null until ConfigureContainer resolves the singleton aggregator, which is why Log tests
        /// it before publishing. It is public, so code holding this bootstrapper can subscribe to
        /// the same events, such as the service log messages.
        /// </summary>
        public IEventAggregator EventAggregator;
        #region Constructor
        /// <summary>
        /// Only creates the logger adapter; all container and module work waits until Run.
        /// </summary>
        public ToolboxService2()
        {
            try
            {
                this.Logger = new PriraVik.Client.Infrastructure.Adapters.Logging.EnterpriseLibraryLoggerAdapter();
            }
            catch (Exception ex)
            {
                // A failure here is only written to the console, so construction still succeeds
                // and Logger is left null.
                Console.WriteLine("Error creating enterprise logger" + Environment.NewLine + ex.Message);
            }
        }
        #region Registrations that can be performed at the module level
        private void RegisterModuleLevelRegistrations()
        {
        }
        #endregion
        #endregion

        /// <summary>
        /// Delegates to the Prism base Run, which calls CreateLogger, CreateModuleCatalog,
        /// CreateContainer, ConfigureContainer, CreateShell and InitializeModules in its own order.
        /// The flag is passed through unchanged to choose whether the base class adds its default
        /// registrations.
        /// </summary>
        public override void Run(bool runWithDefaultConfiguration)
        {

            base.Run(runWithDefaultConfiguration);
        }
        #region Shell and UI Bootstrapping
        DependencyObject _FakeShell = null;
        /// <summary>
        /// Returns a plain DependencyObject with no visual content, so the bootstrap sequence gets
        /// a shell object without any window being opened.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            _FakeShell = new DependencyObject();
            return _FakeShell;
        }
        public void DisposeShell()
        {
            this._FakeShell = null;
        }
        #endregion

        /// <summary>
        /// True only when the assembly holding this class was loaded from a path that contains the
        /// desktop client executable's file name. The match is a case-sensitive substring test.
        /// ConfigureContainer uses this to stop early.
        /// </summary>
        public static bool IsShell
        {
            get
            {
                try
                {

                    // GetExecutingAssembly returns the assembly that contains this code, not the
                    // process entry assembly, so the answer depends on where this class's own file
                    // was loaded from.
                    var executing = Assembly.GetExecutingAssembly();
                    if (executing.Location.Contains("PriraVik.Desktop.Client.exe"))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    // Any failure while reading the location counts as not running inside the
                    // shell.
                    return false;
                }
            }
        }

        #region UnityContainer Configuration
        /// <summary>
        /// Private alias for the base container, so the registration code below can use a plain
        /// Container name.
        /// </summary>
        private IUnityContainer Container { get { return base.Container; } }

        protected IModuleCatalog ModuleCatalog { get; set; }


        /// <summary>
        /// Builds a synthetic, already-authenticated user and announces it over the event
        /// aggregator, so subscribers treat the service as logged in. It needs ConfigureContainer
        /// to have set EventAggregator first; otherwise the call fails on the null field.
        /// </summary>
        private void AuthenticateToolboxUser()
        {
            User u = new User();

            u.FullName = Environment.MachineName;
            u.IsAuthenticated = true;
            u.IsPriraVikUser = true;
            // No separator is added: on a machine named PC01 the user name becomes "Toolbox
            // ServicePC01", while FullName is just "PC01".
            u.UserName = "Toolbox Service" + Environment.MachineName;
            u.UserId = null;
            // An empty group list rather than null, so subscribers that enumerate groups find none
            // instead of failing.
            u.Groups = new List<Group>();
            EventAggregator.GetEvent<AuthenticationCompleted>().Publish(u);
        }

        #region Module Catalog
        /// <summary>
        /// The subscription comes before base initialization, so modules that raise the loaded
        /// event during initialization are logged. The settings context is filled in only after all
        /// modules have been initialized.
        /// </summary>
        protected override void InitializeModules()
        {
            this.Container.Resolve<IEventAggregator>().GetEvent<ModuleLoadedEvent>().Subscribe(ModuleLoaded);
            base.InitializeModules();
            RegisterSettingsContext();
        }

        /// <summary>
        /// ISettingsContext is registered as a container singleton, so these assignments change the
        /// one instance that every other resolver of the interface sees. Marks the context as setup
        /// level for this machine with an empty user name.
        /// </summary>
        private void RegisterSettingsContext()
        {
            var _SettingsContext = Container.Resolve<ISettingsContext>();
            _SettingsContext.ImplementationLevel = SettingsImplementationLevel.Setup;
            _SettingsContext.MachineName = Environment.MachineName;
            _SettingsContext.UserName = "";
            Log($"Settings: Registering Context ~ {_SettingsContext.MachineName}");
        }

        /// <summary>
        /// Handler for the module-loaded event; it passes the payload string to Log.
        /// </summary>
        private void ModuleLoaded(string s)
        {
            Log($"Module Load: {s}");
        }
        #endregion
        /// <summary>
        /// Maps every interface the modules need to its implementation. Singleton lifetimes mean
        /// one shared instance per container. A Resolve called straight after a singleton
        /// registration creates that instance immediately, so its constructor side effects run
        /// during configuration. The seeding helpers run last because they resolve services
        /// registered earlier in this method.
        /// </summary>
        protected override void ConfigureContainer()
        {
            // At this point EventAggregator is still null, so this message reaches only the
            // console.
            Log("Unity Container: Configuration Start");
            // Assigning the protocol replaces the whole set of allowed protocols for later HTTP
            // and WCF calls in the process rather than adding to it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


            // Base configuration runs first, so the registrations that follow override any default
            // mapping for the same interface. In Unity a later registration for the same type and
            // name replaces the earlier one.
            base.ConfigureContainer();
            // The event aggregator is pinned to one container-wide instance and cached in the
            // field, so every module and Log publish and subscribe through the same object.
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            this.EventAggregator = Container.Resolve<IEventAggregator>();

            // When loaded from the desktop client executable, configuration stops here. Only the
            // base registrations and the event aggregator are in place, and nothing below this
            // line runs.
            if (IsShell)
            {

                Console.WriteLine("Error starting Toolbox Service from console.");
                return;
            }
            // The local database server is started before any of the services below are created
            // eagerly.
            DatabaseStartLocalDB();
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Container.RegisterType<INetworkPaths, NetworkDrives>();
            Container.RegisterType<IPrinterSettings, PriraVik.Client.Infrastructure.Services.PrinterSettings>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IIntegrationWizardSharedMemory, SharedMemory>(new ContainerControlledLifetimeManager());
            // Resolving right after the singleton registration creates the shared memory object
            // now instead of on first use.
            Container.Resolve<IIntegrationWizardSharedMemory>();
            Container.RegisterType<ISenderHelper, TaaSSenderHelperService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDispatcher, TaaSToolboxDispatcher>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IFSMSServerLists, FSMSServerLists>();
            Container.RegisterType<IScaleService, PriraVik.Client.Infrastructure.Services.ScaleService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISelectedIntegration, SelectedIntegration>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEncryptionHelper, EncryptionHelper>();
            Container.RegisterType<IIntegrationWizardEventCollection, IntegrationWizardEventCollection>(new ContainerControlledLifetimeManager());
            Container.Resolve<IIntegrationWizardEventCollection>(); // Creates the collection 
            Container.RegisterType<ISavedScriptsAndTranslationService, SavedScriptsAndTranslationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IProcessRunningPreventingExit, ExistingJobsThatMustAbortBeforeExit>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IIntegrationInteractionService, IntegationInteractionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDialogBoxService, PriraVik.Client.Infrastructure.Services.DialogBoxService>();
            Container.RegisterType<IVerifyProductCodeService, VerifySingleProductCodeService>();
            Container.RegisterType<ITransactionDebuging, TransactionDebuging>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ITransactionProcessingService, TransactionProcessingService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ITransactionStore, TransactionStore>(new ContainerControlledLifetimeManager());
            // Replaces any module initializer the base configuration registered, so module loading
            // goes through this implementation.
            Container.RegisterType<IModuleInitializer, PriraVikModuleInitializer>();
            Container.RegisterType<ILocalSettingsPath, LocalSettingsPath>();
            Container.RegisterType<ISettingsFileStore, SettingsFileDatabaseStore>();
            Container.RegisterType<IMessageBoxService, MessageBoxService>();
            Container.RegisterType<IOpenFileDialogService, OpenFileDialogService>();
            Container.RegisterType<ISaveFileDialogService, SaveFileDialogService>();
            Container.RegisterType<IOpenFolderDialogService, SelectFolderDialogService>();
            // The current user is a container singleton, so every consumer shares one IUser
            // instance.
            Container.RegisterType<IUser, User>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISecuritySecuredItemRegistry, SecuredItemRegistry>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IConfigurationScreenService, ConfigurationScreenService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IIntegrationService, IntegrationService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IExtendedData, ExtendedData>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISettingsContext, SettingsContext>(new ContainerControlledLifetimeManager());
            // This registers the logger adapter by type, so the container builds and owns its own
            // instance; it is not the Logger field returned by CreateLogger.
            Container.RegisterType<ILogger, EnterpriseLibraryLoggerAdapter>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IBackupRestoreRegistry, BackupRegistry>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IApplicationMenuRegistry, MenuRegistry>();
            Container.RegisterType<IApplicationCommands, ApplicationCommands>();

            Container.RegisterType<IWebServiceAccounts, WebServiceAccounts>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IFSMCafeAccounts, FSMCafeAccounts>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICurrentSender, CurrentSenderService>(new ContainerControlledLifetimeManager());
            
            // Each settings collection gets a distinct registration name, so several
            // ISettingsCollection implementations can coexist. Unity's ResolveAll returns the
            // named ones, while a plain Resolve looks only for the unnamed mapping.
            Container.RegisterType<ISettingsCollection, PriraVik.Client.Infrastructure.Settings.AuthenticationSettings>("Authentication");
            Container.RegisterType<ISettingsCollection, PriraVik.Client.Infrastructure.Settings.TransactionBrokerSettings>("TransactionBroker");
            Container.RegisterType<ISettingsCollection, DatabaseConnection>("Database");
            Container.RegisterType<ISettingsCollection, NetworkSettings>("Network");
            Container.RegisterType<ISettingsCollection, PriraVik.Client.Infrastructure.Settings.PrinterSettings>("Printers");
            Container.RegisterType<ISettingsCollection, IntegrationSettings>("Integration");
            Container.RegisterType<ISettingsCollection, LocalizationSettings>("Language");
            Container.RegisterType<ISettingsCollection, PriraVik.Client.Infrastructure.Settings.FSMSDefaultServerSettings>("FSMS Default Servers");
            Container.RegisterType<ISettingsCollection, ModuleCatalogSettings>("Module Catalog Settings");
            Container.RegisterType<ISettingsCollection, PriraVik.Client.Infrastructure.Settings.StartupModuleSettings>("Start Modules");
            Container.RegisterType<ISettingsCollection, CICAutoLoginEnabledSettings>("PriraVik Auto Login Settings");
            Container.RegisterType<ISettingsCollection, PriraVik.Client.Infrastructure.Settings.ConfigurationPasswordSettings>("Config User Password");
            Container.RegisterType<ISettingsCollection, PriraVikFreightAccountsMigratedSettings>("LORLEBEX Acct Migration");
            Container.RegisterType<IOverrideCodeBox, OverrideCodeService>();
            Container.RegisterType<IPriraVikFreightMigration, PriraVik.Client.Infrastructure.Services.PriraVikFreightMigration>();
            Container.RegisterType<IPrinters, PrinterHelper>();
            Container.RegisterType<IIntegrationWizardConfigItem, DefaultProfileExtension>("DefaultIntgProfiles");

            try
            {
                // An unnamed resolve of the settings interface is attempted, and any failure is
                // swallowed so that configuration continues.
                Container.Resolve<ISettingsCollection>();
            }
            catch (Exception)
            {
            }


            // The data source provider is a singleton, and it is created immediately inside a
            // guard. A failure in its constructor does not stop container configuration.
            Container.RegisterType<IDataSourceProviderService, DataSourceProviderServices>(new ContainerControlledLifetimeManager());
            try
            {
                // Create the registry
                Container.Resolve<IDataSourceProviderService>();
            }
            catch (Exception)
            {
            }

            // Copies the static settings path into the resolved local settings path service, which
            // RegisterKnownTranscationTypes reads again later.
            Container.Resolve<PriraVik.Client.Infrastructure.Services.ILocalSettingsPath>().SettingsPath = PriraVik.Client.Infrastructure.Paths.SettingsPath;
            Container.RegisterType<IFSMSServers, FSMSServers>(new ContainerControlledLifetimeManager());
            // Eager creation of the server list singleton, following the same pattern as the
            // address book, translations and proceed status below.
            Container.Resolve<IFSMSServers>(); // Creates the collection 
            Container.RegisterType<IPriraVikShipManagerCafes, PriraVikShipManagerCafes>(new ContainerControlledLifetimeManager());
            Container.Resolve<IPriraVikShipManagerCafes>(); // Creates the collection 
            Container.RegisterType<ISharedAddressBook, SharedAddressBook>(new ContainerControlledLifetimeManager());
            Container.Resolve<ISharedAddressBook>(); // Necesary to create
            Container.RegisterType<IProductCodeService, ProductCodeService>();
            Container.RegisterType<IPasswordDialogBoxService, PriraVik.Client.Infrastructure.Services.PasswordDialogBoxService>();
            Container.RegisterType<ICICPasswordBoxService, PriraVik.Client.Infrastructure.Services.CICPasswordBoxService>();
            Container.RegisterType<ITranslations, Translations>(new ContainerControlledLifetimeManager());
            Container.Resolve<ITranslations>(); // Necessary to create
            Container.RegisterType<IIntegrationWizardProceedStatus, ProceedStatus>(new ContainerControlledLifetimeManager());
            Container.Resolve<IIntegrationWizardProceedStatus>();
            Container.RegisterType<IEditingEventType, EditingEventType>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IRegisteredViews, RegisteredViews>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPrintDocumentService, PrintDocumentService>(new ContainerControlledLifetimeManager());
            // Module profile items are registered by name, so other profile items can be added
            // beside this one.
            Container.RegisterType<IModuleProfileItems, PriraVik.Desktop.Client.GeneralSettings>("GeneralSettings_20150622");
            // Another named settings collection, which joins the named set registered above.
            Container.RegisterType<ISettingsCollection, ScaleSettingz>("ScalePollSettings_201605143");
            Container.RegisterType<IScaleGeneralSettings, ScaleGeneralSettings>();

            Container.RegisterType<IGlobalDataStore, GlobalDataStore>(new ContainerControlledLifetimeManager());
            // A console dialog stands in for the proceed popup, because this host has no window to
            // show one.
            Container.RegisterType<IProceedPopupService, ConsoleProceedDialog>();
            Container.RegisterType<IAdditionalAccount, AdditionalAccount>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IModuleCleanUp, ModuleCleanUp>(new ContainerControlledLifetimeManager());
            // These two singletons are created now, while the container is still being configured,
            // instead of on first use.
            Container.Resolve<IModuleCleanUp>();
            Container.Resolve<IProcessRunningPreventingExit>();
            Container.RegisterType<IShellAbstract, ShellAbstract>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IServiceLogger, ServiceLoggerz>();
            Container.RegisterType<IServiceJobProvider, ServiceJobList>();
            // The seeding helpers run only after everything they resolve has been registered, for
            // example IAdditionalAccount and IExtendedData.
            AddSecurityItems();
            RegisterBackupItems();
            RegisterKnownTranscationTypes();
            RegisterProductCode();
            RegisterSetupScreens();
            RegisterSenderAdditionalInformation();
            RegisterAdditionalAccounts();
            Container.RegisterType<ILocaleService, LocaleService>(new ContainerControlledLifetimeManager());
            try
            {
                // Locale loading is guarded; if it fails, configuration still finishes and the
                // completion message is still logged.
                new Locales().Load();
            }
            catch (Exception)
            {
            }

            InitializeOnlineModuleCatalog();
            Log("Unity Container: Configuration Completed");
        }

        /// <summary>
        /// ITransactionStore is a container singleton, so an item added here stays visible to every
        /// later resolver of the store.
        /// </summary>
        private void RegisterKnownTranscationTypes()
        {
            var known = Container.Resolve<ITransactionStore>();
            var settingsPath = Container.Resolve<ILocalSettingsPath>().SettingsPath;
            // Adds one entry that maps the address-check interface type to the display name
            // "Address Checker".
            known.TransactionTypes.Add(new TransactionStoreItem(typeof(PriraVik.Client.Infrastructure.Transaction.ICheckAddress), "Address Checker"));
        }

        private void RegisterProductCode()
        {
            Log("Register Product Code: Not Implemented");
        }

        private void AddSecurityItems()
        {
            Log("Register Security Items: Not Implemented");
        }

        private void RegisterBackupItems()
        {
            Log("Register Backup Items: Not Implemented");
        }

        private void RegisterSetupScreens()
        {
            Log("Register Setup Screens: Not Implemented");
        }

        /// <summary>
        /// Defines one additional account type and adds it to the singleton additional-account
        /// registry, so later resolvers of IAdditionalAccount see it.
        /// </summary>
        private void RegisterAdditionalAccounts()
        {

            var reg = Container.Resolve<IAdditionalAccount>();

            var lorlebexAdd = new AdditionalAccountType();
            lorlebexAdd.AccountType = "PRIRAVIK_FREIGHT";
            lorlebexAdd.AccountDescription = "PriraVik Freight";
            // Each sender may hold at most one account of this type, and both a billing and a
            // mailing address are required.
            lorlebexAdd.SingleAccountPerSender = true;
            lorlebexAdd.BillingAddressRequired = true;
            lorlebexAdd.MailingAddressRequired = true;
            lorlebexAdd.MailingAddressName = "ACCOPS Mailing Address";
            lorlebexAdd.BillingAddressName = "ACCOPS Shipping Address";
            // Each extra setting is backed by an enum type, so its allowed values come from that
            // enum. Both settings sit under the additional-account grouping with their own unique
            // keys.
            lorlebexAdd.AddAdditionalSettings(new ExtendedDataItem() { EnumeratedType = typeof(LORLEBEXPayorRoleType), Description = "Payor Role", UniqueKey = "PRIRAVIK_FREIGHT_PAYOR_ROLE", GroupingKey = ExtendedDataGroupingKeys.AdditionalAccount });
            lorlebexAdd.AddAdditionalSettings(new ExtendedDataItem() { EnumeratedType = typeof(LORLEBEXPaymentTypes), Description = "Shipment Terms", UniqueKey = "PRIRAVIK_FREIGHT_SHIPMENT_TERMS", GroupingKey = ExtendedDataGroupingKeys.AdditionalAccount });
            reg.Add(lorlebexAdd);
        }

        /// <summary>
        /// Adds sender-level extended data fields to the singleton store. Fields built with the
        /// yes/no dictionary become two-choice fields, and the others take free values.
        /// </summary>
        private void RegisterSenderAdditionalInformation()
        {


            // The whole block is guarded. If one Add throws, the items already added stay in the
            // singleton and the rest are skipped; for example, a failure on the fifth item leaves
            // four items in the store.
            try
            {
                var ed = Container.Resolve<IExtendedData>();
                Dictionary<string, string> yesNo = new Dictionary<string, string>();
                // The keys are the bool ToString results, "True" and "False", which map to the
                // display texts "Yes" and "No".
                yesNo.Add(true.ToString(), "Yes");
                yesNo.Add(false.ToString(), "No");
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "FSMSMeterNumber_20160313_NZ", "FSMS Meter Number"));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "FSMMeterNumber_20160313_NZ", "FSM Meter Number"));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "SmartPostHubID_20160313_NZ", "Smartpost HUB ID"));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "SPODGroupNumber_20160329_NZ", "SPOD Group Number"));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "LORLEBEXFgthBox_20160329_NZ", "PriraVik Freight Box", yesNo));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "UnmaskAcctDebug_20170817_NZ", "Unmask Account In Logs", yesNo));

                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "FIMS_Enabled_20171002_NZ", "FIMS Allowed", yesNo));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "FIMS_CustCode_20171002_NZ", "FIMS Customer Code"));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "FIMS_SrvID_20171002_NZ", "FIMS Service ID"));
                ed.Add(new ExtendedDataItem(ExtendedDataGroupingKeys.Sender, "FIMS_Legacy_20171002_NZ", "FIMS Premium Legacy", yesNo));
            }
            catch (Exception)
            {
            }
        }
        private void InitializeOnlineModuleCatalog()
        {
            Log("Online Module Catalog: Not Implemented");
        }

        #endregion
        /// <summary>
        /// Logs first and then calls the static start routine. ConfigureContainer calls it before
        /// any service is created eagerly.
        /// </summary>
        private void DatabaseStartLocalDB()
        {
            Log("Database: Starting Local DB");
            PriraVik.Client.Infrastructure.Database.StartLocalDBServer();
        }





        #region Logger Configuration
        /// <summary>
        /// Prism calls this before the container exists, so Log can only write to the console at
        /// this stage. The logger's module list is built from the module catalog plus fixed names,
        /// and the log settings file is checked against that list. The adapter is then reloaded and
        /// returned. Any exception, including a null Logger, falls back to the base Prism logger.
        /// </summary>
        protected override ILoggerFacade CreateLogger()
        {
            try
            {
                // Reads the module list into a fresh catalog object here, because the Prism module
                // catalog has not been created yet at this point.
                var c = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
                c.Load();

                var modules = new List<string>();
                foreach (var item in c.Modules)
                {
                    // A catalog name is dropped when it matches any of these patterns. Most tests
                    // upper- or lower-case the name first, so they ignore case, but the
                    // city-state-zip test is exact. For example, "Tracking Sync" becomes "TRACKING
                    // SYNC", starts with "TRACKING" and is dropped, while "Reports" is kept.
                    if (item.ModuleName.ToUpper().Contains("LINK") ||
                        item.ModuleName.Contains("City State Zip Database Lookup") ||
                        item.ModuleName.ToUpper().Contains("EULA") ||
                        item.ModuleName.ToUpper().StartsWith("IMPORT PROVIDER") ||
                        item.ModuleName.ToUpper().StartsWith("PICKUP") ||
                        item.ModuleName.ToUpper().StartsWith("TRACKING") ||
                        item.ModuleName.ToUpper().StartsWith("NON-MO") ||
                        item.ModuleName.ToUpper().Contains("LOCATOR") ||
                        item.ModuleName.ToUpper().Contains("FIND L") ||
                        item.ModuleName.ToUpper().Contains("ADDRESS CHECKER") ||
                        item.ModuleName.ToUpper().Contains("DATA PROVIDER") ||
                        item.ModuleName.ToUpper().Contains("DATABASE COPY") ||
                        item.ModuleName.ToUpper().Contains("DATABASE COPY") ||
                        item.ModuleName.ToUpper().Contains("SQL CONT") ||
                        item.ModuleName.ToUpper().Contains("RATING") ||
                        item.ModuleName.ToUpper().Contains("SPOT QUOTE") ||
                        item.ModuleName.ToLower().Contains("dimensionalizer") ||
                        item.ModuleName.ToLower().Contains("scale") ||
                        item.ModuleName.ToLower().Contains("authentication") ||
                        item.ModuleName.ToUpper().Contains("SHIPPING"))
                    { }
                    else
                    {
                        // Catalog names are added only once, even when the catalog lists a name
                        // twice.
                        if (!modules.Contains(item.ModuleName))
                        {
                            modules.Add(item.ModuleName);
                        }
                    }
                }
                // These fixed names are appended without a duplicate check, so a kept catalog name
                // that equals one of them appears twice in the list.
                modules.Add("ViewModel DISPOSAL");
                modules.Add("Scale And Dimensionalizers");
                modules.Add("Authentication");
                modules.Add("Shell");
                modules.Add("Startup");
                modules.Add("General");
                modules.Add("IntegrationBase");
                modules.Add("Installer");
                modules.Add("TransactionSpeed");
                modules.Add("SOAP WCF Transaction");
                modules.Add("Link");
                modules.Add("Import Export Provider");
                modules.Add("Pickups");
                modules.Add("Tracking");
                modules.Add("Locator");
                modules.Add("Toolbox Database");
                modules.Add("Address Checker");
                modules.Add("Rating");
                modules.Add("Shipping");
                LogSettings s = new LogSettings();
                s.Load(Paths.SettingsPath);
                // Loads the saved log settings and passes them the full list of module names along
                // with the settings path.
                s.ValidateModulesAndAdd(modules.ToArray(), Paths.SettingsPath);
                // Reloads the adapter so it picks up the settings that were just validated and
                // saved.
                this.Logger.ReloadSettings("");
                return this.Logger;
            }
            catch (Exception)
            {
            }
            return base.CreateLogger();
        }
        protected override void ConfigureServiceLocator()
        {
            base.ConfigureServiceLocator();
            
        }
        /// <summary>
        /// Builds the module catalog with the logger field. Because Run calls CreateLogger first,
        /// that field has already been reloaded by then.
        /// </summary>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            IModuleCatalog c = PriraVikModuleCatalog.GetCatalog(Logger);
            Log("Module Catalog: Created");
            return c;
        }
        protected override IUnityContainer CreateContainer()
        {
            var c = base.CreateContainer();
            return c;
        }
        #endregion

        /// <summary>
        /// Builds the same module list as CreateLogger plus one extra service entry. Unlike
        /// CreateLogger, it does not fall back to the base logger: any failure is rethrown.
        /// </summary>
        private void ConfigureLogger()
        {
            Log("Logger:  Configure Simple Log");
            try
            {

                var c = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
                c.Load();

                var modules = new List<string>();
                foreach (var item in c.Modules)
                {
                    if (item.ModuleName.ToUpper().Contains("LINK") ||
                        item.ModuleName.Contains("City State Zip Database Lookup") ||
                        item.ModuleName.ToUpper().Contains("EULA") ||
                        item.ModuleName.ToUpper().StartsWith("IMPORT PROVIDER") ||
                        item.ModuleName.ToUpper().StartsWith("PICKUP") ||
                        item.ModuleName.ToUpper().StartsWith("TRACKING") ||
                        item.ModuleName.ToUpper().StartsWith("NON-MO") ||
                        item.ModuleName.ToUpper().Contains("LOCATOR") ||
                        item.ModuleName.ToUpper().Contains("FIND L") ||
                        item.ModuleName.ToUpper().Contains("ADDRESS CHECKER") ||
                        item.ModuleName.ToUpper().Contains("DATA PROVIDER") ||
                        item.ModuleName.ToUpper().Contains("DATABASE COPY") ||
                        item.ModuleName.ToUpper().Contains("DATABASE COPY") ||
                        item.ModuleName.ToUpper().Contains("SQL CONT") ||
                        item.ModuleName.ToUpper().Contains("RATING") ||
                        item.ModuleName.ToUpper().Contains("SPOT QUOTE") ||
                        item.ModuleName.ToLower().Contains("dimensionalizer") ||
                        item.ModuleName.ToLower().Contains("scale") ||
                        item.ModuleName.ToLower().Contains("authentication") ||
                        item.ModuleName.ToUpper().Contains("SHIPPING"))
                    { }
                    else
                    {
                        if (!modules.Contains(item.ModuleName))
                        {
                            modules.Add(item.ModuleName);
                        }
                    }
                }
                modules.Add("ViewModel DISPOSAL");
                modules.Add("Scale And Dimensionalizers");
                modules.Add("Authentication");
                modules.Add("Shell");
                modules.Add("Startup");
                modules.Add("General");
                modules.Add("IntegrationBase");
                modules.Add("Installer");
                modules.Add("TransactionSpeed");
                modules.Add("SOAP WCF Transaction");
                modules.Add("Link");
                modules.Add("Import Export Provider");
                modules.Add("Pickups");
                modules.Add("Tracking");
                modules.Add("Locator");
                modules.Add("Toolbox Database");
                modules.Add("Address Checker");
                modules.Add("Rating");
                modules.Add("Shipping");
                // This name is added only here and not in CreateLogger's list.
                modules.Add("TOOLBOX_SERVICE");

                LogSettings s = new LogSettings();
                s.Load(Paths.SettingsPath);
                s.ValidateModulesAndAdd(modules.ToArray(), Paths.SettingsPath);
                Log("Logger: Reload Settings");
                this.Logger.ReloadSettings("");
            }
            catch (Exception ex)
            {
                // The new exception carries only the original message text, prefixed with "Logger:
                // Error: ".
                throw new Exception("Logger:  Error: " + ex.Message.ToString());
            }
            Log("Logger: Load Completed");
        }



        /// <summary>
        /// Its only effect is evaluating the four static path getters.
        /// </summary>
        private void CreatePaths()
        {
            var s = PriraVik.Client.Infrastructure.Paths.SettingsPath;
            var l = PriraVik.Client.Infrastructure.Paths.LoggingPath;
            var cp = PriraVik.Client.Infrastructure.Paths.CoreLibraryPath;
            var clp = PriraVik.Client.Infrastructure.Paths.CoreLibraryInstallPath;
        }

        /// <summary>
        /// Has the shape of an AppDomain unhandled-exception handler. It flattens the exception
        /// chain with FormatExceltion and logs the result under a banner line.
        /// </summary>
        private void ExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            string msg = "";
            Exception ex = (Exception)e.ExceptionObject;
            FormatExceltion(ex, ref msg);
            Log("*** Exception ***" + Environment.NewLine + msg);
        }

        /// <summary>
        /// Every message goes to the console. It is also published as a service log event, but only
        /// after ConfigureContainer has set EventAggregator, so earlier messages reach the console
        /// alone.
        /// </summary>
        private void Log(string s)
        {
            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<PriraVik.Client.Infrastructure.ServiceJobs.Events.ServiceLogMessage>().Publish(s);
            }
            Console.WriteLine(s);
        }
        /// <summary>
        /// Checks that the settings folder can be written to by creating and then deleting a probe
        /// file. Any failure becomes an exception that names the folder and wraps the original
        /// error.
        /// </summary>
        private static void CheckReadWriteSettingsPath()
        {
            try
            {
                // A timestamp with one-second resolution keeps the probe file name distinct across
                // runs, in the form TBRWTest_yyyyMMddHHmmss.txt.
                var good = Paths.SettingsPath + "\\TBRWTest_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                File.WriteAllText(good, DateTime.Now.ToString());
                File.Delete(good);
            }
            catch (Exception exc)
            {
                throw new Exception(
                    "Critical Error:  PriraVik Toolbox was unable to read or write to the settings folder.  Please check your Windows user permissions on `" +
                    Paths.SettingsPath + "`." + Environment.NewLine +
                    exc.Message, exc);
            }
        }

        private void FormatExceltion(Exception e, ref string s)
        {
            s += e.Message + Environment.NewLine;
            if (e.InnerException != null)
            {
                FormatExceltion(e.InnerException, ref s);

            }
            s += Environment.NewLine + "Source: " + e.Source.ToString() + Environment.NewLine;
            s += "Target Site: " + e.TargetSite.ToString() + Environment.NewLine;
            s += "Stack Trace: " + e.StackTrace.ToString() + Environment.NewLine;
            // The test looks at all text gathered so far, so when the phrase appears anywhere in
            // the chain, a database connection hint is placed in front of the message.
            if (s.ToLower().Contains("underlying provider"))
            {
                s = "Please check the database connection.  Toolbox could not connect to the active database" + Environment.NewLine + s;
            }
        }
    }


    #endregion
}
