/*
 * Wires the link and integration wizard feature into the host application when Initialize runs.
 * The constructor only stores the injected services; Initialize hands everything to
 * RegisterViewsAndServices. That method fills the shared Unity container with popup views and view
 * models, singleton services, and named plug-in sets (wizard config items, actions, logic items,
 * events and C# script items). It then adds menu entries, security items and a configuration
 * screen. A few singletons are resolved at points inside that sequence, and those points matter: a
 * singleton's constructor can only resolve interfaces that have already been mapped.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Logic;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Services;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using PriraVik.Desktop.Integration.GUI.CSharp;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Integration.GUI
{
    /// <summary>
    /// The Prism ModuleName text is the same literal as ModuleDisplayName and the single LogNames
    /// entry. These are three separate strings, so renaming one leaves the other two unchanged.
    /// </summary>
    [Module(ModuleName = "Link User Interface")]
    public class IntegrationWizardGUIModule : IBaseModule
    {

        /// <summary>
        /// Collaborators are set once by the constructor and not reassigned in this class.
        /// _container is the one registry everything below registers into and resolves from.
        /// </summary>
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;
        IEventAggregator _EventAggregator;

        /// <summary>
        /// Only stores its arguments. Nothing is registered until Initialize, so building the
        /// module has no effect on the container.
        /// </summary>
        public IntegrationWizardGUIModule(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry, IEventAggregator events)
        {
            _container = container;
            _EventAggregator = events;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// A fixed literal returned on every call, so the module's identity stays the same across
        /// runs and installs.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "75f77b66-28a4-4966-be9f-6cf4d393534e"; }
        }

        /// <summary>
        /// Builds a one-element list holding a module-level secured item from the Security.Menu
        /// name and key, then registers it in a single call. That same key is attached to both menu
        /// entries and to the configuration screen item, so this item governs all three.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            var security = new List<SecuredItem>();

            // CreateModule is given the name and key of the Security.Menu model.
            security.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));

            _securityRegistry.RegisterSecureItem(security);
        }

        /// <summary>
        /// Each get builds a pack URI to an image resource inside the assembly that contains this
        /// code, then creates a new BitmapFrame from it. Repeated reads decode the image again
        /// rather than reusing one frame.
        /// </summary>
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string fileName = "Views/Images/IntegrationWizardIcon.png";

                return BitmapFrame.Create(new System.Uri("pack://application:,,,/" + assemblyName + ";component/" + fileName,
                                                         System.UriKind.RelativeOrAbsolute));

            }
        }

        /// <summary>
        /// Same pattern as MenuDisplayImage with a different resource path. It is read once, when
        /// the Link Logging menu entry is registered.
        /// </summary>
        public BitmapFrame LogImage
        {
            get
            {
                string assemblyName = Assembly.GetExecutingAssembly().FullName;
                string fileName = "Views/Images/Logging.png";

                return BitmapFrame.Create(new System.Uri("pack://application:,,,/" + assemblyName + ";component/" + fileName,
                                                         System.UriKind.RelativeOrAbsolute));

            }
        }

        public string ModuleDisplayName
        {
            get { return "Link User Interface"; }
        }

        /// <summary>
        /// Passes through the static Paths.SettingsPath, so the value is whatever that holds at the
        /// time of reading.
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        /// <summary>
        /// Returns a new one-element array on every call, so a caller that changes it does not
        /// affect later reads.
        /// </summary>
        public string[] LogNames
        {
            get
            {
                return new string[]{
                    "Link User Interface"
                };
            }
        }

        /// <summary>
        /// The registration order follows a pattern. View and view-model pairs are mapped without a
        /// lifetime manager, so every Resolve builds a fresh instance and each popup gets its own
        /// state. Mappings with ContainerControlledLifetimeManager are singletons: one instance
        /// shared by every consumer for the life of the container. Plug-in sets are registered
        /// under string names so many implementations can sit behind one interface.
        /// </summary>
        protected void RegisterViewsAndServices()
        {

            // Transient pair: each resolve of the popup gets a new view and a new view model.
            _container.RegisterType<IDisplayDictionaryPopupViewModel, DisplayDictionaryPopupViewModel>();
            _container.RegisterType<IDisplayDictionaryPopupView, DisplayDictionaryPopupView>();

            // Singleton. Because it is resolved right after this line, the one shared instance is
            // built during module load rather than at first use.
            _container.RegisterType<ILinkLoggingEnabled, LinkLoggingEnabled>(new ContainerControlledLifetimeManager());

            _container.Resolve<ILinkLoggingEnabled>(); //Make sure Logging setting is loaded


            // Singleton resolved at once, so this is the single instance every later consumer
            // receives.
            _container.RegisterType<IStoredUserEntryItems, StoredUserEntryItems>(new ContainerControlledLifetimeManager());
            _container.Resolve<IStoredUserEntryItems>(); //make sure it loaded at load

            _container.RegisterType<ICallMultipleIntegrationsPopupViewModel, CallMultipleIntegrationsPopupViewModel>();
            _container.RegisterType<ICallMultipleIntegrationsPopupView, CallMultipleIntegrationsPopupView>();


            _container.RegisterType<ILinkLoggingViewModel, LinkLoggingViewModel>();
            _container.RegisterType<ILinkLoggingView, LinkLoggingView>();



            _container.RegisterType<ICallMultipleIntegrationMappingsSetupPopupViewModel, CallMultipleIntegrationMappingsSetupPopupViewModel>();
            _container.RegisterType<ICallMultipleIntegrationMappingsSetupPopupView, CallMultipleIntegrationMappingsSetupPopupView>();

            _container.RegisterType<IModifySelectedRecordOrderPopupViewModel, ModifySelectedRecordOrderPopupViewModel>();
            _container.RegisterType<IModifySelectedRecordOrderPopupView, ModifySelectedRecordOrderPopupView>();

            _container.RegisterType<IRecordSelectionPopupViewModel, RecordSelectionPopupViewModel>();
            _container.RegisterType<IRecordSelectionPopupView, RecordSelectionPopupView>();
            // RecordSelection is transient like the popup pair above it, so each consumer gets its
            // own selection object.
            _container.RegisterType<IRecordSelection, RecordSelection>();

            _container.RegisterType<IEditLogicalMappingPopupViewModel, EditLogicalMappingPopupViewModel>();
            _container.RegisterType<IEditLogicalMappingPopupView, EditLogicalMappingPopupView>();


            // Registered as a singleton here but not resolved until the very end of this method.
            // Its instance is therefore created after every other mapping in this method exists.
            _container.RegisterType<ILinkTimerService, LinkTimerService>(new ContainerControlledLifetimeManager());

            _container.RegisterType<IHotKeyEventConfigPopupViewModel, HotKeyEventConfigPopupViewModel>();
            _container.RegisterType<IHotKeyEventConfigPopupView, HotKeyEventConfigPopupView>();

            _container.RegisterType<ITimerConfigurationPopupViewModel, TimerConfigurationPopupViewModel>();
            _container.RegisterType<ITimerConfigurationPopupView, TimerConfigurationPopupView>();

            _container.RegisterType<IClientRestartPopupViewModel, ClientRestartPopupViewModel>();
            _container.RegisterType<IClientRestartPopupView, ClientRestartPopupView>();

            //Wizard config Items
            _container.RegisterType<IIntegrationWizardConfigItem, ImportMappingConfigurationItem>("Import_20170719");
            // Wizard config items share one interface and are told apart only by the registration
            // name. A second registration with the same interface and name replaces the earlier
            // one, so each name must stay unique within the set.
            _container.RegisterType<IIntegrationWizardConfigItem, RestartConfigurationItem>("ClientRestart_20160301");
            _container.RegisterType<IIntegrationWizardConfigItem, TimerExtension>("Timer_20160301");
            _container.RegisterType<IIntegrationWizardConfigItem, HotKeyExtension>("HotKey_20160301");
            _container.RegisterType<IIntegrationWizardConfigItem, LoggingConfigurationItems>("Logging_20160301");
            _container.RegisterType<IIntegrationWizardConfigItem, DefaultConfigItem>("LinkDefaults_20170721");

            _container.RegisterType<IChangeIntegrationActionPopupViewModel, ChangeIntegrationActionPopupViewModel>();
            _container.RegisterType<IChangeIntegrationActionPopupView, ChangeIntegrationActionPopupView>();

            // Transient, unlike the timer service: every resolve of the hot key service gets a new
            // instance.
            _container.RegisterType<ILinkHotKeyService, LinkHotKeyService>();
            // Singleton, so every consumer shares one instance and whatever it holds.
            _container.RegisterType<IDisplayLookupErrors, DisplayLookupErrors>(new ContainerControlledLifetimeManager());

            _container.RegisterType<IBeforeObjectSentToScreenActionPopupViewModel, BeforeObjectSentToScreenActionPopupViewModel>();
            _container.RegisterType<IBeforeObjectSentToScreenActionPopupView, BeforeObjectSentToScreenActionPopupView>();

            _container.RegisterType<IObjectSetEventPopupViewModel, ObjectSetEventPopupViewModel>();
            _container.RegisterType<IObjectSetEventPopupView, ObjectSetEventPopupView>();

            //Actions
            _container.RegisterType<IAction, SelectIntegrationAction>("SelectIntegrationAction_20150420");
            // Actions follow the same named-registration scheme. The name string is the key a
            // registration is stored under, so changing it creates a separate registration rather
            // than renaming the existing one.
            _container.RegisterType<IAction, LogOutUserAction>("LogoutAction_20150420");
            _container.RegisterType<IAction, SleepAction>("SleepAction_20150420");
            _container.RegisterType<IAction, ExitToolboxAction>("ExitAction_20150420");
            _container.RegisterType<IAction, SaveObjectAction>("SaveObjectAction_04302015");
            _container.RegisterType<IAction, ChangeSenderAction>("ChangeSender_04302015");
            _container.RegisterType<IAction, IntegrationCallerActionFieldEvents>("CallIntegration_04152015");
            _container.RegisterType<IAction, RunAppAction>("RunAppAction_04302015");
            _container.RegisterType<IAction, EODExportAction>("EODExportAction_04302015");
            _container.RegisterType<IAction, DeleteSemaphore>("DeleteSemaphore_04302015");
            _container.RegisterType<IAction, StartTimerAction>("StartAction_20161024");
            _container.RegisterType<IAction, StopTimerAction>("StopAction_20161024");
            _container.RegisterType<IAction, ReStartTimerAction>("RestartAction_20161024");
            _container.RegisterType<IAction, CallMultipleImportsAction>("MultipleIntegrationAction_20161024");

            // Logic items are a third named set under their own interface, independent of the
            // action names above.
            _container.RegisterType<ILogicItem, ModuleActiveLogicItem>("ActiveModuleLogicItem_20160502");
            _container.RegisterType<ILogicItem, UserEntryLogicItem>("UserEntryLogicItem_20160502");
            _container.RegisterType<ILogicItem, SemaphoreLogicItem>("Semaphore_20200309");


            //Import Events
            _container.RegisterType<IEvent, IntegrationImportErrorEvent>("IntgLookupError_06122015");
            // Event types are registered by name under IEvent; the naming styles vary and are used
            // exactly as written.
            _container.RegisterType<IEvent, IntegrationImportErrorMessageBoxClosedEvent>("IntgLookupErrorMsgClosed_06122015");
            _container.RegisterType<IEvent, HotKeyEvent>("IntgHOtKeyPressed_20160301");
            _container.RegisterType<IEvent, TimerEvent>("IntgTimerFired_20160301");
            _container.RegisterType<IEvent, BeforeObjectSetEvent>("ObjBefSend_20160805_NZ");
            _container.RegisterType<IEvent, AfterLinkDataSetEvent>("AftLinkDataSet_20160805_NZ");
            _container.RegisterType<IEvent, AfterLinkBatchDataSetEvent>("AftLinkBatchDataSet_20160805_NZ");
            _container.RegisterType<IEvent, GenericLinkEvent>("Generic_Event_20160815_NZ");
            _container.RegisterType<IEvent, FileProcessedEvent>("BatchFileProcessedEvent_NZ_20160816");
            _container.RegisterType<IEvent, ObjectSetCompletedEvent>("ObjectSetCompleted_04152015");
            _container.RegisterType<IEvent, BatchDataSetEmptyEvent>("BatchDataSetEmtpy_NZ_20161019");
            _container.RegisterType<IEvent, BeforeReadImportFileEvent>("BatchReadImportFile_NZ_20161019");
            _container.RegisterType<IEvent, AfterBatchItemProcessedFailurEvent>("BatchAfterFailure_NZ_20161019");
            _container.RegisterType<IEvent, AfterBatchProcessComplete>("BatchAfterProcessComplete_NZ_20161019");
            _container.RegisterType<IEvent, AfterUserEntryItemsCaptured>("LinkeAfterUserEntryItems_NZ_20161129");
            _container.RegisterType<IEvent, ExportFileNameChangeEvent>("LinkExportSaveFileName_NZ_20170712_NZ");
            _container.RegisterType<IEvent, ToolboxStartedEvent>("TOOLBOX_STARTED_NZ_20170809");
            _container.RegisterType<IEvent, ModuleOpenedEvent>("MODULE_STARTED_NZ_20170809");
            // Qualified with Events. because a class with the same name exists in the CSharp
            // namespace, and both namespaces are imported. Without the prefix the reference would
            // be ambiguous and would not compile.
            _container.RegisterType<IEvent, Events.TransactionAfterTranslationOfObjectToTransaction>("TransactionAfterTranslationOfObjectToTransaction");
            _container.RegisterType<IEvent, TransactionAfterTransactionConvertedToObjectEvent>("TransactionAfterTransactionConvertedToObjectEvent");
            _container.RegisterType<IEvent, TransactionBeforeSendEvent>("LinkTransactionBeforeSendEvent");
            _container.RegisterType<IEvent, TransactionAfterSendTransactionEvent>("TransactionAfterSendTransactionEvent");
            _container.RegisterType<IEvent, Events.TransactionBeforeTranslationOfObjectToTransaction>("TransactionBeforeTranslationOfObjectToTransaction");
            _container.RegisterType<IEvent, TransactionBeforeSendFinalTransactionEvent>("TransactionBeforeSendFinalTransactionEvent");
            _container.RegisterType<IEvent, TransactionAfterSendFinalEvent>("TransactionAfterSendFinalEvent");
            _container.RegisterType<IEvent, IntegrationLoadCompleteEvent>("IntegrationLoadCompleteEvent");
            _container.RegisterType<IEvent, UserAuthenticatedEvent>("UserAuthenticatedEvent");

            // C# script action items form a named set under ICSharpScriptActionItem. This first
            // group lines up with the transaction and startup events registered above.
            _container.RegisterType<ICSharpScriptActionItem, ToolboxLoaded>("ToolboxLoaded");
            _container.RegisterType<ICSharpScriptActionItem, ModuleOpened>("ModuleOpened");
            _container.RegisterType<ICSharpScriptActionItem, TransactionBeforeSend>("BeforeSendTranscation");
            _container.RegisterType<ICSharpScriptActionItem, TransactionAfterObjectConvertedToTransaction>("TransactionAfterObjectConvertedToTransaction");
            // Qualified with CSharp. for the same reason as the Events. prefix earlier. The name
            // string here equals the one used for the IEvent registration, which is allowed
            // because the two are registered under different interfaces.
            _container.RegisterType<ICSharpScriptActionItem, CSharp.TransactionBeforeTranslationOfObjectToTransaction>("TransactionBeforeTranslationOfObjectToTransaction");
            _container.RegisterType<ICSharpScriptActionItem, TransactionAfterSendTransaction>("TransactionAfterSendTransaction");
            _container.RegisterType<ICSharpScriptActionItem, TransactionAfterTransactionConvertedToObject>("TransactionAfterTransactionConvertedToObject");
            _container.RegisterType<ICSharpScriptActionItem, TransactionBeforeSendFinalTransaction>("TransactionBeforeSendFinalTransaction");
            _container.RegisterType<ICSharpScriptActionItem, TransactionAfterSendFinalTransaction>("TransactionAfterSendFinalTransaction");

            // Singleton resolved immediately. Its constructor runs here, after all the events and
            // script items above are registered, so any of those it resolves already have
            // mappings.
            _container.RegisterType<ITransactionListenerService, TransactionListenerService>(new ContainerControlledLifetimeManager());
            _container.Resolve<ITransactionListenerService>();

            _container.RegisterType<IEditSemaphoreSettingPopupViewModel, EditSemaphoreSettingPopupViewModel>();
            _container.RegisterType<IEditSemaphoreSettingPopupView, EditSemaphoreSettingPopupView>();

            _container.RegisterType<IDeleteSemaphoreSettingPopupViewModel, DeleteSemaphoreSettingPopupViewModel>();


            //C# Scripts
            _container.RegisterType<ICSharpScriptActionItem, AfterDataSetLookup>("AfterDataSetLookup");
            // Second group added to the same ICSharpScriptActionItem set as the block above. The
            // names do not collide, so both groups coexist.
            _container.RegisterType<ICSharpScriptActionItem, AfterBatchFileProcessed>("AfterBatchFileCSharp");
            _container.RegisterType<ICSharpScriptActionItem, DataSetEmpty>("DataSetEmptyCSharp_20161019");
            _container.RegisterType<ICSharpScriptActionItem, BeforeReadFile>("BeforeReadFileCSharp_20161019");
            _container.RegisterType<ICSharpScriptActionItem, AfterBatchFailureProcess>("AfterBtchFailureCSharp_20161019");
            _container.RegisterType<ICSharpScriptActionItem, LinkUserEntryItems>("LinkUserEntryItesm_20161019");
            _container.RegisterType<ICSharpScriptActionItem, ExportRenameFileName>("LinkRenameFileName_20170712_NZ");
            _container.RegisterType<ICSharpScriptActionItem, DataTableMappedToObjects>("DataTableMappedToObject_20170711_NZ");



            _container.RegisterType<IStartApplicationActionPopupViewModel, StartApplicationActionPopupViewModel>();
            _container.RegisterType<IStartApplicationActionPopupView, StartApplicationActionPopupView>();

            _container.RegisterType<IEditColumnMappingPopupViewModel, EditColumnMappingPopupViewModel>();
            _container.RegisterType<IEditColumnMappingPopupView, EditColumnMappingPopupView>();

            _container.RegisterType<IChangeSenderPopupViewModel, ChangeSenderPopupViewModel>();
            _container.RegisterType<IChangeSenderPopupView, ChangeSenderPopupView>();

            _container.RegisterType<IEditProfilePopupViewModel, EditProfilePopupViewModel>();
            _container.RegisterType<IEditProfilePopupView, EditProfilePopupView>();

            _container.RegisterType<ISaveObjectActionPopupViewModel, SaveObjectActionPopupViewModel>();
            _container.RegisterType<ISaveObjectActionPopupView, SaveObjectActionPopupView>();

            _container.RegisterType<ISaveObjectActionPopupViewModel, SaveObjectActionPopupViewModel>();
            _container.RegisterType<ISaveObjectActionPopupView, SaveObjectActionPopupView>();

            _container.RegisterType<IObjectSetEventPopupViewModel, ObjectSetEventPopupViewModel>();
            _container.RegisterType<IObjectSetEventPopupView, ObjectSetEventPopupView>();

            _container.RegisterType<ISleepActionPopupViewModel, SleepActionPopupViewModel>();
            _container.RegisterType<ISleepActionPopupView, SleepActionPopupView>();
            _container.RegisterType<IEODExportActionSettingsPopupView, EODExportActionSettingsPopupView>();

            _container.RegisterType<ICallIntegrationActionPopupViewModel, CallIntegrationActionPopupViewModel>();
            _container.RegisterType<ICallIntegrationActionPopupView, CallIntegrationActionPopupView>();

            _container.RegisterType<ICSharpScriptPopupViewModel, CSharpScriptPopupViewModel>();
            _container.RegisterType<ICSharpPopupView, CSharpPopupView>();

            _container.RegisterType<IEditEventListenerPopupViewModel, EditEventListenerPopupViewModel>();
            _container.RegisterType<IEditEventListenerPopupView, EditEventListenerPopupView>();

            _container.RegisterType<IEditEventPopupViewModel, EditEventPopupViewModel>();
            _container.RegisterType<IEditEventPopupView, EditEventPopupView>();

            _container.RegisterType<IEditEventPopupViewModel, EditEventPopupViewModel>();
            _container.RegisterType<IEditEventPopupView, EditEventPopupView>();

            // The wizard engine is a singleton mapped to ExposedIntegrationWizardDatabase, so
            // every component resolving IIntegrationWizardEngine shares one instance.
            _container.RegisterType<IIntegrationWizardEngine, ExposedIntegrationWizardDatabase>(new ContainerControlledLifetimeManager());

            // Singleton that is resolved later, after the menus are registered, not at this point.
            _container.RegisterType<IHandleRegistrationsAndBatch, HandleBatchEdit>(new ContainerControlledLifetimeManager());

            _container.RegisterType<IAdditionalDataService, AdditionalDataService>();
            // AdditionalDataService is transient, so each view model that asks for it gets its own
            // instance.
            _container.RegisterType<IIntegrationMainPopupViewModel, IntegrationMainPopupViewModel>();
            _container.RegisterType<IIntegrationMainPopupView, IntegrationMainPopupView>();

            _container.RegisterType<IEditIntegrationPopupViewModel, EditIntegrationPopupViewModel>();
            _container.RegisterType<IEditIntegrationPopupView, EditIntegrationPopupView>();

            _container.RegisterType<ICreateNewPopupViewModel, CreateNewPopupViewModel>();
            _container.RegisterType<ICreateNewPopupView, CreateNewPopupView>();

            _container.RegisterType<IEditMappingPopupViewModel, EditMappingPopupViewModel>();
            _container.RegisterType<IEditMappingPopupView, EditMappingPopupView>();

            _container.RegisterType<IEditMappingTypePopupViewModel, EditMappingTypePopupViewModel>();
            _container.RegisterType<IEditMappingTypePopupView, EditMappingTypePopupView>();

            _container.RegisterType<IColumnSelectionPopupViewModel, ColumnSelectionPopupViewModel>();
            _container.RegisterType<IColumnSelectionPopupView, ColumnSelectionPopupView>();

            _container.RegisterType<IAdditionalDataPopupViewModel, AdditionalDataPopupViewModel>();
            _container.RegisterType<IAdditionalDataPopupView, AdditionalDataPopupView>();

            _container.RegisterType<IAdditionalSearchFieldPopupViewModel, AdditionalSearchFieldPopupViewModel>();
            _container.RegisterType<IAdditionalSearchFieldPopupView, AdditionalSearchFieldPopupView>();


            _container.RegisterType<IModuleActiveLogicSettingsPopupViewModel, ModuleActiveLogicSettingsPopupViewModel>();
            _container.RegisterType<IModuleActiveLogicSettingsPopupView, ModuleActiveLogicSettingsPopupView>();

            _container.RegisterType<IUserEntryLogicItemPopupViewModel, UserEntryLogicItemPopupViewModel>();
            _container.RegisterType<IUserEntryLogicItemPopupView, UserEntryLogicItemPopupView>();


            _container.RegisterType<IHotKeyConfigurationPopupViewModel, HotKeyConfigurationPopupViewModel>();
            _container.RegisterType<IHotKeyConfigurationPopupView, HotKeyConfigurationPopupView>();

            _container.RegisterType<IIntegrationLoadCompleteEventPopupViewModel, IntegrationLoadCompleteEventPopupViewModel>();
            _container.RegisterType<IIntegrationLoadCompleteEventPopupView, IntegrationLoadCompleteEventPopupView>();

            _container.RegisterType<ITimerEventConfigPopupViewModel, TimerEventConfigPopupViewModel>();
            _container.RegisterType<ITimerEventConfigPopupView, TimerEventConfigPopupView>();

            // The setup-menu entry points at the concrete IntegrationMainPopupViewModel type and
            // reads MenuDisplayImage, which decodes the icon at this moment. It carries the same
            // security key that RegisterModuleSecurity registers further down.
            _menus.RegisterMenuItem("Link", "Data Linker / Batch Wizard", typeof(IntegrationMainPopupViewModel),
               Models.Security.Menu.Key, MenuType.SetupMenu, MenuDisplayImage, true);

            // The static flag is read only once, during Initialize. Changing it later neither adds
            // nor removes this log-menu entry.
            if (Models.DisplayLinkLogging.Show)
            {
                _menus.RegisterMenuItem("Link Logging", "Link Logging", typeof(LinkLoggingViewModel),
                    Models.Security.Menu.Key, MenuType.LogMenu, LogImage, true);
            }

            // When this flag is set, the same main view model also appears in the log menu, under
            // the name "Integration Wizard".
            if (Models.DisplayLink.Show)
            {
                _menus.RegisterMenuItem("Link", "Integration Wizard", typeof(IntegrationMainPopupViewModel),
                Models.Security.Menu.Key, MenuType.LogMenu, MenuDisplayImage, true);

            }

            // Resolved only after every mapping above, including the engine singleton, is in
            // place. Unity cannot build an interface that has no mapping, so moving this line
            // earlier could fail for any dependency that is not yet registered.
            _container.Resolve<IHandleRegistrationsAndBatch>();

            // Settings collections are another named set under ISettingsCollection; the three
            // names must stay distinct.
            _container.RegisterType<ISettingsCollection, LinkResetRequestSettings>("Link Restart");

            _container.RegisterType<ISettingsCollection, BatchProfileSettings>("Link Batch Profile");

            _container.RegisterType<ISettingsCollection, MachineLevelIntegrationSettings>("Link User Level Settings");

            _container.RegisterType<ILinkSettingsPopupViewModel, LinkSettingsPopupViewModel>();
            _container.RegisterType<ILinkSettingsPopupView, LinkSettingsPopupView>();

            // Singleton that is resolved on the next line, so the restart service is created
            // during module load.
            _container.RegisterType<IClientRestartService, ClientRestartService>(new ContainerControlledLifetimeManager());
            var restartService = _container.Resolve<IClientRestartService>();

            // Transient, so each consumer gets a new quick-profile object.
            _container.RegisterType<ILinkQuickProfile, LinkQuickCreateBatch>();

            // Simple (basic) file mappings read their file through this data source; the engine
            // finds a mapping's data source among the registered providers.
            _container.Resolve<PriraVik.Client.Infrastructure.Services.IDataSourceProviderService>().DataSourceProviders.Add(GenerateBasicProviders.DataSource);

            RegisterBackup();
            

            // Runs after the menus are registered; both use the same Security.Menu key.
            RegisterModuleSecurity();

            // Adds the configuration screen. The timer service resolved next is the last singleton
            // created, after every registration in this method.
            RegisterSetupScreens();
            _container.Resolve<ILinkTimerService>();

        }

        /// <summary>
        /// Resolves the configuration screen service from the container rather than taking it
        /// through the constructor. It then adds one item that opens the same main view model as
        /// the menus, behind the same security key.
        /// </summary>
        void RegisterSetupScreens()
        {
            IConfigurationScreenService configService = _container.Resolve<IConfigurationScreenService>();

            // Unlike the image properties, this pack path names the assembly by a fixed short name
            // instead of reading it from the executing assembly.
            string image = "/PriraVik.Desktop.Integration.GUI;component/Views/Images/IntegrationWizardIcon.png";
            ConfigurationScreenItem item = new ConfigurationScreenItem()
            {
                Integration = true,
                Name = "Link",
                ImagePackPath = image,
                ViewModelType = typeof(IntegrationMainPopupViewModel),
                EventGUID = "",
                Enabled = true,
                PriraVikRestricted = true,
                SecurityKey = Models.Security.Menu.Key
            };

            configService.Add(item);

        }

        void RegisterBackup()
        {
        }

        /// <summary>
        /// The module's single entry point. All registration, menu, security and screen setup
        /// happens through this one call, so calling it again would repeat every registration and
        /// add the menu and screen items a second time.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
