using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.UnityExtensions;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Client.BackupRestore;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Services;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using Unity;
using Unity.Lifetime;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// The desktop program's Prism bootstrapper: the logger over the Enterprise Library adapter, the
    /// module catalog from the installed module list, the shell's services in the container, the
    /// shell window with its regions, then the modules. 156's ToolboxService2 is the same start
    /// without a window.
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        private EnterpriseLibraryLoggerAdapter _logger;

        protected override ILoggerFacade CreateLogger()
        {
            try
            {
                _logger = new EnterpriseLibraryLoggerAdapter();
                _logger.ReloadSettings("");
                return _logger;
            }
            catch (Exception)
            {
                _logger = null;
                return base.CreateLogger();
            }
        }

        /// <summary>
        /// Leftover temporary module folders go first; the catalog then lists every enabled module of
        /// the installed module catalog (Paths.ModuleCatalogPath) and the developer catalog.
        /// </summary>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            PriraVikModuleCatalog.PurgeTempModules(_logger);
            return PriraVikModuleCatalog.GetCatalog(_logger);
        }

        protected override void ConfigureContainer()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Container.RegisterType<IModuleInitializer, PriraVikModuleInitializer>(new ContainerControlledLifetimeManager());
            base.ConfigureContainer();
            if (_logger != null) Container.RegisterInstance<ILogger>(_logger);
            else Container.RegisterType<ILogger, EnterpriseLibraryLoggerAdapter>(new ContainerControlledLifetimeManager());

            PriraVik.Client.Infrastructure.Database.StartLocalDBServer();
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            RegisterServices(Container);
            RegisterViews(Container);

            Container.Resolve<ILocalSettingsPath>().SettingsPath = Paths.SettingsPath;
            // Built now: these hold state every module shares, and the commands service hooks the
            // popup region as the shell adds it.
            Container.Resolve<IDataSourceProviderService>();
            Container.Resolve<IApplicationCommands>();
            // Opens the data-provider connection editor that other screens (090) ask for.
            Container.Resolve<IListenForDataProviderEvents>();
            // Turns the screens' field events into the Link engine's field events.
            Container.Resolve<IntegrationWizard.IntegrationWizardHandler>();

            RegisterKnownTransactionTypes(Container);
            RegisterBackupItems(Container);
            RegisterSetupScreens(Container);

            AdjustSettingsBeforeStart.RemoveCICAutoLoginEncryption();
            AdjustSettingsBeforeStart.CheckOnlineRepository(Container);
            try
            {
                new Locales().Load();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// What the shell and the modules resolve: the same set as 156's ToolboxService2, with the
        /// desktop program's own shell services.
        /// </summary>
        private static void RegisterServices(IUnityContainer c)
        {
            c.RegisterType<ShellViewModel>(new ContainerControlledLifetimeManager());
            c.RegisterType<IntegationInteractionService>(new ContainerControlledLifetimeManager());
            c.RegisterFactory<IIntegrationInteractionService>(x => x.Resolve<IntegationInteractionService>());
            c.RegisterType<IApplicationMenuRegistry, MenuRegistry>();
            c.RegisterType<IApplicationCommands, ApplicationCommands>(new ContainerControlledLifetimeManager());

            c.RegisterType<ITransactionStore, TransactionStore>(new ContainerControlledLifetimeManager());
            c.RegisterType<IScaleService, ScaleService>(new ContainerControlledLifetimeManager());
            c.RegisterType<ISecuritySecuredItemRegistry, SecuredItemRegistry>(new ContainerControlledLifetimeManager());
            c.RegisterType<IProcessRunningPreventingExit, ExistingJobsThatMustAbortBeforeExit>(new ContainerControlledLifetimeManager());
            c.RegisterType<IUpdateOccuring, UpdateOccuring>(new ContainerControlledLifetimeManager());
            c.RegisterType<IDialogBoxService, DialogBoxService>();

            c.RegisterType<IPrinterSettings, PriraVik.Client.Infrastructure.Services.PrinterSettings>(new ContainerControlledLifetimeManager());
            c.RegisterType<ISenderHelper, SenderHelperService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IDispatcher, ToolboxDispatcher>(new ContainerControlledLifetimeManager());
            c.RegisterType<IFSMSServerLists, FSMSServerLists>();
            c.RegisterType<ISelectedIntegration, SelectedIntegration>(new ContainerControlledLifetimeManager());
            c.RegisterType<ISavedScriptsAndTranslationService, SavedScriptsAndTranslationService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IVerifyProductCodeService, VerifySingleProductCodeService>();
            c.RegisterType<ITransactionProcessingService, TransactionProcessingService>(new ContainerControlledLifetimeManager());
            c.RegisterType<ILocalSettingsPath, LocalSettingsPath>(new ContainerControlledLifetimeManager());
            c.RegisterType<ISettingsFileStore, SettingsFileDatabaseStore>();
            c.RegisterType<IMessageBoxService, MessageBoxService>();
            c.RegisterType<IOpenFileDialogService, OpenFileDialogService>();
            c.RegisterType<ISaveFileDialogService, SaveFileDialogService>();
            c.RegisterType<IOpenFolderDialogService, SelectFolderDialogService>();
            c.RegisterType<IUser, PriraVik.Client.Infrastructure.Authentication.User>(new ContainerControlledLifetimeManager());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>(new ContainerControlledLifetimeManager());
            c.RegisterType<IConfigurationScreenService, ConfigurationScreenService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IIntegrationService, IntegrationService>(new ContainerControlledLifetimeManager());
            c.RegisterType<PriraVik.Client.Infrastructure.BatchService.IBatchService, PriraVik.Client.Infrastructure.BatchService.IntegrationBatchService>();
            c.RegisterType<IExtendedData, ExtendedData>(new ContainerControlledLifetimeManager());
            c.RegisterType<ISettingsContext, SettingsContext>(new ContainerControlledLifetimeManager());
            c.RegisterType<IBackupRestoreRegistry, BackupRegistry>(new ContainerControlledLifetimeManager());
            c.RegisterType<IWebServiceAccounts, WebServiceAccounts>(new ContainerControlledLifetimeManager());
            c.RegisterType<IFSMCafeAccounts, FSMCafeAccounts>(new ContainerControlledLifetimeManager());
            c.RegisterType<ICurrentSender, PriraVik.Client.Infrastructure.Services.CurrentSenderService>(new ContainerControlledLifetimeManager());

            c.RegisterType<ISettingsCollection, AuthenticationSettings>("Authentication");
            c.RegisterType<ISettingsCollection, TransactionBrokerSettings>("TransactionBroker");
            c.RegisterType<ISettingsCollection, DatabaseConnection>("Database");
            c.RegisterType<ISettingsCollection, NetworkSettings>("Network");
            c.RegisterType<ISettingsCollection, PriraVik.Client.Infrastructure.Settings.PrinterSettings>("Printers");
            c.RegisterType<ISettingsCollection, IntegrationSettings>("Integration");
            c.RegisterType<ISettingsCollection, LocalizationSettings>("Language");
            c.RegisterType<ISettingsCollection, FSMSDefaultServerSettings>("FSMS Default Servers");
            c.RegisterType<ISettingsCollection, ModuleCatalogSettings>("Module Catalog Settings");
            c.RegisterType<ISettingsCollection, StartupModuleSettings>("Start Modules");
            c.RegisterType<ISettingsCollection, CICAutoLoginEnabledSettings>("PriraVik Auto Login Settings");
            c.RegisterType<ISettingsCollection, ConfigurationPasswordSettings>("Config User Password");
            c.RegisterType<ISettingsCollection, PriraVikFreightAccountsMigratedSettings>("LORLEBEX Acct Migration");
            c.RegisterType<ISettingsCollection, ConfigurationDisplaySettings>("Configuration Menu Options");

            c.RegisterType<IOverrideCodeBox, OverrideCodeService>();
            c.RegisterType<IPriraVikFreightMigration, PriraVikFreightMigration>();
            c.RegisterType<IPrinters, PrinterHelper>();
            c.RegisterType<IDataSourceProviderService, DataSourceProviderServices>(new ContainerControlledLifetimeManager());
            c.RegisterType<IFSMSServers, FSMSServers>(new ContainerControlledLifetimeManager());
            c.RegisterType<IPriraVikShipManagerCafes, PriraVikShipManagerCafes>(new ContainerControlledLifetimeManager());
            c.RegisterType<ISharedAddressBook, SharedAddressBook>(new ContainerControlledLifetimeManager());
            c.RegisterType<IListenForDataProviderEvents, ListenForDataProviderEvents>(new ContainerControlledLifetimeManager());
            c.RegisterType<IProductCodeService, ProductCodeService>();
            // Opening module views from other screens (021, 018, 085, 090) and the package install of start-up
            // settings and the install wizards (008, 018, 085): 005's implementations, the only ones.
            c.RegisterType<ICoreScreenModuleService, OpenModuleService>();
#pragma warning disable 612, 618
            c.RegisterType<IPackageInstall, PackageFileInstall>();
#pragma warning restore 612, 618
            c.RegisterType<IPasswordDialogBoxService, PasswordDialogBoxService>();
            c.RegisterType<ICICPasswordBoxService, CICPasswordBoxService>();
            c.RegisterType<ITranslations, Translations>(new ContainerControlledLifetimeManager());
            c.RegisterType<IRegisteredViews, RegisteredViews>(new ContainerControlledLifetimeManager());
            c.RegisterType<IPrintDocumentService, PrintDocumentService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IModuleProfileItems, GeneralSettings>("GeneralSettings_20150622");
            c.RegisterType<IHelpFile, Help.Toolbox>("Toolbox_01142014_FE7D67BA59FA4388");
            c.RegisterType<IEvent, LinkEvents.SettingsSavedEvent>(LinkEvents.Constants.Event_Link_Settings_Saved);
            c.RegisterType<ICSharpScriptActionItem, LinkEvents.AfterSettingsSavedCSharp>(LinkEvents.Constants.Event_Link_Settings_Saved);
            c.RegisterType<IGlobalDataStore, GlobalDataStore>(new ContainerControlledLifetimeManager());
            c.RegisterType<IProceedPopupService, ProceedDialog>();
            c.RegisterType<IModuleCleanUp, ModuleCleanUp>(new ContainerControlledLifetimeManager());
            c.RegisterType<ILocaleService, LocaleService>(new ContainerControlledLifetimeManager());
            c.RegisterType<ITNTInstalled, PELVAVIOIsInstalled>();
            c.RegisterType<ICheckNETVersion, CheckNETVersion>();
            c.RegisterType<IDownloadUpdates, DownloadUpdateService>();
            c.RegisterType<IFontSelection, FontService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IEncryptionHelper, EncryptionHelper>();
            c.RegisterType<IScaleGeneralSettings, ScaleGeneralSettings>();
            c.RegisterType<INetworkPaths, NetworkDrives>();
            c.RegisterType<IIntegrationWizardSharedMemory, SharedMemory>(new ContainerControlledLifetimeManager());
            c.RegisterType<IIntegrationWizardEventCollection, IntegrationWizardEventCollection>(new ContainerControlledLifetimeManager());
            c.RegisterType<IntegrationWizard.IntegrationWizardHandler>(new ContainerControlledLifetimeManager());
            c.RegisterType<IEditingEventType, EditingEventType>(new ContainerControlledLifetimeManager());

            // The module repositories a repository setting can name (ProviderName); ActiveModuleRepository
            // finds them by type name among the registered IWebRepository types.
            c.RegisterType<IWebRepository, HTTPRepository>(typeof(HTTPRepository).FullName);
            c.RegisterType<IWebRepository, FolderRepository>(typeof(FolderRepository).FullName);
            c.RegisterType<IWebRepository, ZipFileRepository>(typeof(ZipFileRepository).FullName);
        }

        /// <summary>
        /// The shell's screens: each view model takes its view by interface.
        /// </summary>
        private static void RegisterViews(IUnityContainer c)
        {
            c.RegisterType<IAuthenticationViewModel, AuthenticationViewModel>();
            c.RegisterType<IFontChooserViewModel, FontChooserViewModel>();
            c.RegisterType<IDialogBoxPopupViewModel, YesNoMessageBoxPopupViewModel>();

            c.RegisterType<IAuthenticationView, AuthenticationView>();
            c.RegisterType<IMessageView, MessageView>();
            c.RegisterType<IFontChooserView, FontChooserView>();
            c.RegisterType<IAddressBookLookupPopupView, AddressBookLookupPopupView>();
            c.RegisterType<IAdjustInstallPathPopupView, AdjustInstallPathPopupView>();
            c.RegisterType<IBackupRestorePopupView, BackupRestorePopupView>();
            c.RegisterType<IBackupToolboxFolderPopupView, BackupToolboxFolderPopupView>();
            c.RegisterType<IBetaUpdatePopupView, BetaUpdatePopupView>();
            c.RegisterType<ICICAutoLoginPopupView, CICAutoLoginPopupView>();
            c.RegisterType<ICaptureDatabaseNamePopupView, CaptureDatabaseNamePopupView>();
            c.RegisterType<ICaptureTestDataPopupView, CaptureTestDataPopupView>();
            c.RegisterType<ICheckNETVersionPopupView, CheckNETVersionPopupView>();
            c.RegisterType<IClientDatabaseSetupPopupView, ClientDatabaseSetupPopupView>();
            c.RegisterType<IConfigurationScreenPopupView, ConfigurationScreenPopupView>();
            c.RegisterType<IDataSourceTableMapperPopupView, DataSourceTableMapperPopupView>();
            c.RegisterType<IDatabaseSeedsPopupView, DatabaseSeedsPopupView>();
            c.RegisterType<IDisplayDataSetPopupView, DisplayDataSetPopupView>();
            c.RegisterType<IDisplayDataTablePopupView, DisplayDataTablePopupView>();
            c.RegisterType<IExecutionPathPopupView, ExecutionPathPopupView>();
            c.RegisterType<IExpireCICLoginPopupView, ExpireCICLoginPopupView>();
            c.RegisterType<IExportImportConnectionView, ExportImportConnectionView>();
            c.RegisterType<IFSMSChangeServerPopupView, FSMSChangeServerPopupView>();
            c.RegisterType<IFSMSDefaultServersPopupView, FSMSDefaultServersPopupView>();
            c.RegisterType<IIntegrationScriptPopupView, IntegrationScriptPopupView>();
            c.RegisterType<IModuleRepositorySettingsPopupView, ModuleRepositorySettingsPopupView>();
            c.RegisterType<IModuleVersionsPopupView, ModuleVersionsPopupView>();
            c.RegisterType<IOverrideCodePopupView, OverrideCodePopupView>();
            c.RegisterType<IPasswordLockControlPanelPopupView, PasswordLockControlPanelPopupView>();
            c.RegisterType<IPasswordPopupView, PasswordPopupView>();
            c.RegisterType<IPrinterSetupPopupView, PrinterSetupPopupView>();
            c.RegisterType<IPriraVikEmployeeVerificationPopupView, PriraVikEmployeeVerificationPopupView>();
            c.RegisterType<IProceedPopupView, ProceedPopupView>();
            c.RegisterType<IProductCodePopupView, ProductCodePopupView>();
            c.RegisterType<ISettingEditItemPopupView, SettingEditItemPopupView>();
            c.RegisterType<ISettingsLocalePopupView, SettingsLocalePopupView>();
            c.RegisterType<IStartupModuleSettingPopupView, StartupModuleSettingPopupView>();
            c.RegisterType<ITextViewerPopupView, TextViewerPopupView>();
            c.RegisterType<ITransactionBrokerPopupView, TransactionBrokerPopupView>();
            c.RegisterType<ITranslationScriptingPopupView, TranslationScriptingPopupView>();
            c.RegisterType<IUserPasswordPopupView, UserPasswordPopupView>();
            c.RegisterType<IVerifyAndInsertModuleProductCodePopupView, VerifyAndInsertModuleProductCodePopupView>();
            c.RegisterType<IXPSViewerPopupView, XPSViewerPopupView>();
            c.RegisterType<IYesNoMessageBoxPopupView, YesNoMessageBoxPopupView>();
        }

        private static void RegisterKnownTransactionTypes(IUnityContainer c)
        {
            c.Resolve<ITransactionStore>().TransactionTypes.Add(new TransactionStoreItem(typeof(ICheckAddress), "Address Checker"));
        }

        /// <summary>
        /// The shell backs up and restores the Toolbox database and the product codes.
        /// </summary>
        private static void RegisterBackupItems(IUnityContainer c)
        {
            var reg = c.Resolve<IBackupRestoreRegistry>();
            reg.AddField(new BackupFields { Name = "Toolbox Database", ItemBackupRestoreProvider = typeof(DatabaseBackupRestoreProvider), ProviderEnabled = true }, "Database");
            reg.AddField(new BackupFields { Name = "Product Codes", ItemBackupRestoreProvider = typeof(ProductCodeBackupRestoreProvider), ProviderEnabled = true }, "Client");
        }

        /// <summary>
        /// The control panel's own screens.
        /// </summary>
        private static void RegisterSetupScreens(IUnityContainer c)
        {
            var s = c.Resolve<IConfigurationScreenService>();
            const string icon = "/PriraVik.Desktop.Client;component/Views/Images/SettingIcon.png";
            s.Add("Database Connection", icon, typeof(ClientDatabaseSetupPopupViewModel), "Shell_ClientDatabase", "Toolbox database: SQL Server, LocalDB, SQL Server Compact or SQLite");
            s.Add("Product Codes", icon, typeof(ProductCodePopupViewModel), "Shell_ProductCodes", "Product codes of the installed features");
            s.Add("Toolbox Backup", icon, typeof(BackupRestorePopupViewModel), "Shell_ToolboxBackup", "Back up the modules' settings and data");
            s.Add("Toolbox Restore", icon, typeof(RestoreViewModel), "Shell_ToolboxRestore", "Restore the modules' settings and data from a backup");
            s.Add("Toolbox Folder Backup", icon, typeof(BackupToolboxFolderPopupViewModel), "Shell_ToolboxFolderBackup", "Back up the Toolbox settings folder and database");
            s.Add("Printers", icon, typeof(PrinterSetupPopupViewModel), "Shell_Printers", "Label and report printers");
            s.Add("FSMS Servers", icon, typeof(FSMSDefaultServersPopupViewModel), "Shell_FSMSServers", "Default FSMS servers");
            s.Add("Transaction Broker", icon, typeof(TransactionBrokerPopupViewModel), "Shell_TransactionBroker", "Which module handles each transaction");
            s.Add("Scripts", icon, typeof(TranslationScriptingPopupViewModel), "Shell_Scripts", "C# translation scripts");
            s.Add("Start Modules", icon, typeof(StartupModuleSettingPopupViewModel), "Shell_StartModules", "Screens opened at sign-in");
            s.Add("Locale", icon, typeof(SettingsLocalePopupViewModel), "Shell_Locale", "Language, country and date format");
            s.Add("Configuration Password", icon, typeof(UserPasswordPopupViewModel), "Shell_ConfigPassword", "Password of the control panel");
            s.Add("Application Updates", icon, typeof(BetaUpdatePopupViewModel), "Shell_AppUpdates", "Update channel");
            s.Add("Install Path", icon, typeof(AdjustInstallPathPopupViewModel), "Shell_InstallPath", "Folder of the installed program");
            s.Add("Execution Path", icon, typeof(ExecutionPathPopupViewModel), "Shell_ExecutionPath", "Where Toolbox runs from");
            s.Add("PriraVik Auto Login", icon, typeof(CICAutoLoginPopupViewModel), "Shell_CICAutoLogin", "PriraVik employee automatic login");
            s.Add("Data Connections", icon, typeof(ExportImportConnectionViewModel), "Shell_DataConnections", "Import and export data sources");
        }

        /// <summary>
        /// The StackPanel popup region (TopMostPopupContentRegion) needs its adapter.
        /// </summary>
        protected override RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            RegionAdapterMappings mappings = base.ConfigureRegionAdapterMappings();
            mappings.RegisterMapping(typeof(StackPanel), Container.Resolve<StackPanelRegionAdapter>());
            return mappings;
        }

        protected override DependencyObject CreateShell()
        {
            return Container.Resolve<Shell>();
        }

        protected override void InitializeShell()
        {
            Application.Current.MainWindow = (Window)Shell;
            Application.Current.MainWindow.Show();
        }

        /// <summary>
        /// After the modules have registered their services, the shell asks for sign-in.
        /// </summary>
        protected override void InitializeModules()
        {
            base.InitializeModules();
            Container.Resolve<ISettingsContext>().MachineName = Environment.MachineName;
            Container.Resolve<IEventAggregator>().GetEvent<PriraVik.Client.Infrastructure.Events.AuthenticationRequested>().Publish("shell start");
        }
    }
}
