/*
 * Builds the main shell's view model. The constructor puts the assembly version in the window
 * title, loads the menus, and stores the injected services. It then starts a ten-second timer and
 * subscribes handler methods to many Prism aggregator events, so other modules can drive the shell
 * by publishing events instead of calling it directly. The one handler written out here forwards a
 * saved-settings notice to the integration wizard engine, but only when the selected integration
 * is a wizard.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Media;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;


namespace PriraVik.Desktop.Client.ViewModels
{
    public partial class ShellViewModel : BaseViewModel
    {
        /// <summary>
        /// Initial state of the shell's chrome: developer mode hidden, menu, quick links and tabs
        /// shown, and notification text in black at size 12.
        /// </summary>
        private bool _DevModeVisible = false;
        private string _ApplicationTile = "PriraVik Automation Toolbox";
        private bool _MenuVisible = true;
        private bool _QuickLinksVisible = true;
        private bool _TabsVisible = true;
        private string _NotificationText = null;
        private SolidColorBrush _NotificationBrush = Brushes.Black;
        private int _NotificationTextSize = 12;

        public bool SettingSender = false;

        /// <summary>
        /// Label text kept for the case where no integration is chosen.
        /// </summary>
        private string _NoIntegration = "[No Integration]";

        private bool _QuickLinksOpen = true;
        /// <summary>
        /// Each menu collection is created when the field is declared, so it already exists when
        /// the constructor calls LoadMenus.
        /// </summary>
        private ObservableCollection<MenuItemViewModel> _DatabasesMenuItems = new ObservableCollection<MenuItemViewModel>();
        private ObservableCollection<MenuItemViewModel> _configureMenuItems = new ObservableCollection<MenuItemViewModel>();
        private ObservableCollection<MenuItemViewModel> _modulesMenuItems = new ObservableCollection<MenuItemViewModel>();

        private ObservableCollection<MenuItemViewModel> _toolbarMenuItems = new ObservableCollection<MenuItemViewModel>();

        private bool _TimerVisible = false;
        private bool _TimerEnabled = false;
        private bool _ViewsDiabled = false;
        private string _defaultStartModuleType = "";

        private bool _EventDebuggingEnabled = false;
        private string _EventDebugText = "";
        /// <summary>
        /// Thread reference that the constructor ties to KillActiveThreadsOnExitEvent through
        /// KillActiveUpdateThread.
        /// </summary>
        private Thread _updateThread = null;
        private bool _ProfileAutoCloseQuickLinks = false;


        public bool _LoadingSenderDatabase = false;

        public ShellViewModel(IApplicationCommands commands, 
            IUnityContainer container, 
            IEventAggregator eventAggregator, 
            IModuleCatalog moduleCatalog, 
            ILogger logger, 
            ISecuritySecuredItemRegistry securityRegistry, 
            Microsoft.Practices.Prism.Modularity.IModuleManager moduleManager, 
            ITransactionStore transactionStore,
            IIntegrationInteractionService integrationService,
            IScaleService scaleService
            )
        {
            _UpdatesDownloading = false;
     
            // BlockingCollection lets several threads add and take BatchRunner items without extra
            // locking. It is created before any event is subscribed, so a BatchRunEvent handler
            // never finds it null.
            Batches = new BlockingCollection<BatchRunner>();
            _ApplicationTile = "PriraVik Automation Toolbox  v" + typeof(WebServiceKeys).Assembly.GetName().Version;
            ApplicationTitle = _ApplicationTile;


            // LoadMenus runs before _commands, _container, _eventAggregator and the other service
            // fields are assigned below. Anything it does cannot rely on those fields yet.
            LoadMenus();

            _transactionStore = transactionStore;
            _backupRestoreOptions = new List<BackupRestoreItem>();

            _commands = commands;
            _container = container;
            _eventAggregator = eventAggregator;
            _moduleCatalog = moduleCatalog;
            _logger = logger;
            _integrationService = integrationService;
            _securityRegistry = securityRegistry;

            // Timer period is 10000 ms, which is ten seconds. System.Timers.Timer raises Elapsed
            // on a thread-pool thread, not the UI thread.
            _dateTimer = new System.Timers.Timer();
            _dateTimer.Elapsed += _dateTimer_Elapsed;
            _dateTimer.Interval = 10000;
            _dateTimer.Enabled = true;
            // Calling the handler once by hand runs the first tick at once instead of ten seconds
            // later. The null sender and args mean the handler must not read either one.
            _dateTimer_Elapsed(null, null);

            // The user name starts as the placeholder "Unauthenticated".
            _UserLoggedInName = "Unauthenticated";
            DebugWaitStatus = new ObservableCollection<DebugWaitItem>();

           
            // This has to come after _eventAggregator is assigned, because the status dialog is
            // built from it.
            StatusDialogViewModel = new StatusDialogViewModel(_eventAggregator);

            // With Prism's default Subscribe overload, a handler runs on the publisher's thread
            // and the aggregator does not keep the subscriber alive. Handlers that touch UI state
            // may therefore be reached from background threads.
            _eventAggregator.GetEvent<KillActiveThreadsOnExitEvent>().Subscribe(KillActiveUpdateThread);

            _eventAggregator.GetEvent<TransactionStoreUpdatedEvent>().Subscribe(LoadTransactionStore);
            _eventAggregator.GetEvent<CustomScriptEvent>().Subscribe(EditCustomScript);
            _eventAggregator.GetEvent<EditTranslationScriptingEvent>().Subscribe(EditScript);
            _eventAggregator.GetEvent<SelectModuleTypeName>().Subscribe(ActivateStringView);
            _eventAggregator.GetEvent<SelectModule>().Subscribe(ActivateView);
            _eventAggregator.GetEvent<OpenLegacySubScreen>().Subscribe(OpenLegacyScreen);
            _eventAggregator.GetEvent<TalkEvent>().Subscribe(Speak);

            _eventAggregator.GetEvent<SelectModule>().Subscribe(ActivateView);
            _eventAggregator.GetEvent<DisplayMessageEvent>().Subscribe(NewMessage);
            _eventAggregator.GetEvent<DisplayXPSDocument>().Subscribe(DisplayDocument);
            _eventAggregator.GetEvent<DisplayTextString>().Subscribe(DisplayTextString);

            _eventAggregator.GetEvent<ExitRestartApplication>().Subscribe(ExitAndRestartShell);

            _eventAggregator.GetEvent<ApplicationWaitCompleted>().Subscribe(ApplicationWaitStopped);
            _eventAggregator.GetEvent<ApplicationWaitStarted>().Subscribe(ApplicationWaitStarted);
            _eventAggregator.GetEvent<EditProviderSourceRelationshipsEvent>().Subscribe(EditDataSourceRelationship);


            _eventAggregator.GetEvent<AuthenticationCanceled>().Subscribe(AuthenticationCanceled);
            _eventAggregator.GetEvent<AuthenticationCompleted>().Subscribe(AuthenticationCompleted);

            _eventAggregator.GetEvent<RequestMenuItemsEvent>().Subscribe(RequestMenu);
            _eventAggregator.GetEvent<ProductCodesCanceledEvent>().Subscribe(ProductCodeNotify);

            _eventAggregator.GetEvent<AuthenticationRequested>().Subscribe(AuthenticationRequested);


            // Single and batch processing-time events both go to WriteTransaction.
            _eventAggregator.GetEvent<TransactionProcessingTimeEvent>().Subscribe(WriteTransaction);
            _eventAggregator.GetEvent<TransactionProcessingTimeBatchEvent>().Subscribe(WriteTransaction);

            _eventAggregator.GetEvent<PublishIntegrationEvent>().Subscribe(HandlePublishedIntegrationEvent);

            _eventAggregator.GetEvent<NotificationAreaClear>().Subscribe(ClearNotificationArea);
            _eventAggregator.GetEvent<NotificationAreaEvent>().Subscribe(UpdateNotificationArea);

            _eventAggregator.GetEvent<WriteDatabaseMigrationFlags>().Subscribe(WriteMigrationFlags);

            _eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Integration.Events.TimerShowIcon>().Subscribe(ShowTimerIcon);
            _eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Integration.Events.TimerChangeStatus>().Subscribe(SetTimerStatus);
            // The handler also called at the end of the constructor runs again each time the
            // online catalog list is saved.
            _eventAggregator.GetEvent<OnlineCatalogListSavedEvent>().Subscribe(LoadAutoUpdateFlag);
            _eventAggregator.GetEvent<ExportRequested>().Subscribe(ExportRequested);
            _eventAggregator.GetEvent<PrintRequested>().Subscribe(PrintRequested);

            _eventAggregator.GetEvent<CheckAddressRequested>().Subscribe(CheckAddressRequested);
            _eventAggregator.GetEvent<CheckAddressSelected>().Subscribe(CheckAddressSelected);
            _eventAggregator.GetEvent<CheckAddressCompleted>().Subscribe(CheckAddressCompleted);


            _eventAggregator.GetEvent<FontChangeRequested>().Subscribe(EditFontRequested);

            _eventAggregator.GetEvent<OpenLegacyFeatureManager>().Subscribe(OpenLegacyFeatures);
            _eventAggregator.GetEvent<OpenPopupWindow>().Subscribe(OpenPopupWindow);
            _eventAggregator.GetEvent<ChangeSenderRequested>().Subscribe(ChangeSenderRequested);

            // Quick-link close and open events each have their own handler.
            _eventAggregator.GetEvent<QuickLinksClosed>().Subscribe(QuickLinksCloseEvent);
            _eventAggregator.GetEvent<QuickLinksOpen>().Subscribe(QuickLinksOpenEvent);


            _eventAggregator.GetEvent<DisplayErrorEvent>().Subscribe(AddErrorToErrorQueue);

            _eventAggregator.GetEvent<ShowDialogBox>().Subscribe(ShowDialogBox);
                
            _eventAggregator.GetEvent<ShellUpdatedEvent>().Subscribe(ShellUpgraded);
            _eventAggregator.GetEvent<ModuleUpdateEvent>().Subscribe(ModulesUpgraded);


            // Open, close and activate module requests are all routed through the shell.
            _eventAggregator.GetEvent<OpenModuleEvent>().Subscribe(OpenModule);
            _eventAggregator.GetEvent<CloseModuleEvent>().Subscribe(CloseModule);
            _eventAggregator.GetEvent<ActivateModuleEvent>().Subscribe(ActivateModule);

            _eventAggregator.GetEvent<DebugPrint>().Subscribe(WriteEventDebug);


            // The selected integration profile can be changed by ID or by name.
            _eventAggregator.GetEvent<IntegrationChangeProfileByID>().Subscribe(ChangeSelectedIntegrationByID);
            _eventAggregator.GetEvent<IntegrationChangeProfileByName>().Subscribe(ChangeSelectedIntegrationByName);
            
            _eventAggregator.GetEvent<PublishObjectEvent>().Subscribe(PublishObjectEventHandler);
            _eventAggregator.GetEvent<OpenConfigurationItemEvent>().Subscribe(ConfigEvent);
            _eventAggregator.GetEvent<ReloadIntegrationListEvent>().Subscribe(ReloadIntegrationEventHandler);

            _eventAggregator.GetEvent<AddressBookDisplaySearchForm>().Subscribe(HandleAddressLookup);

            _eventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(HandleDatabaseUpdate);

            _eventAggregator.GetEvent<DisplayPasswordEvent>().Subscribe(ShowPasswordBox);

            // Disable and enable views come as separate events with separate handlers.
            _eventAggregator.GetEvent<DisableViewsEvent>().Subscribe(DisableViews);
            _eventAggregator.GetEvent<EnableViewsEvent>().Subscribe(EnableViews);

            _eventAggregator.GetEvent<CICLoginRequestedEvent>().Subscribe(CICLoginRequested);

            _eventAggregator.GetEvent<DownloadUpdates>().Subscribe(Update);
            _eventAggregator.GetEvent<UpdatesCompletedEvent>().Subscribe(UpdateComplete);

            _eventAggregator.GetEvent<ProductCodeMenuEnableDisableEvent>().Subscribe(ShowProductCodeMenu);
            _eventAggregator.GetEvent<DisplayDataTableEvent>().Subscribe(DisplayDataTable);


            // Other modules can show or hide the menu bar, quick links and tabs by publishing
            // these three events.
            _eventAggregator.GetEvent<SetMenuBarVisiblity>().Subscribe(SetMenuVisiblity);
            _eventAggregator.GetEvent<SetQuickLinksVisiblity>().Subscribe(SetQuickLinksVisiblity);
            _eventAggregator.GetEvent<SetTabsVisiblity>().Subscribe(SetTabsVisiblity);
            _eventAggregator.GetEvent<IntegrationReloadList>().Subscribe(ReloadIntegrations);
            _eventAggregator.GetEvent<ReloadWizardIntegrationsEvent>().Subscribe(ReloadWizardIntegration);

            _eventAggregator.GetEvent<BatchRunEvent>().Subscribe(RunBatch);

            // FSMS server list reload, list viewer, default and failover events are all handled
            // here.
            _eventAggregator.GetEvent<FSMSServerListReloadEvent>().Subscribe(FSMSServerReloadList);
            _eventAggregator.GetEvent<FSMSServerLoadListViewerEvent>().Subscribe(LoadServerArrangerForm);
            _eventAggregator.GetEvent<FocusAfterMessageEvent>().Subscribe(FocusAfterMessage);
            _eventAggregator.GetEvent<FSMSServerSetDefaultEvent>().Subscribe(FSMSServerSetDefault);

            _eventAggregator.GetEvent<EditCustomTransactionStore>().Subscribe(EditCustomTransactionStore);
            _eventAggregator.GetEvent<UserProfileReloadProfile>().Subscribe(ReloadProfile);
            _eventAggregator.GetEvent<UpdatesInstalledEvent>().Subscribe(VersionUpload);

            _eventAggregator.GetEvent<FSMSServerAttemptFailover>().Subscribe(FSMSServerFailover);

            // Popups can be opened by view-model name or by view name, and both events share the
            // OpenPopup name.
            _eventAggregator.GetEvent<OpenPopupViewByViewModelNameEvent>().Subscribe(OpenPopup);
            _eventAggregator.GetEvent<OpenPopupViewByViewNameEvent>().Subscribe(OpenPopup);

            _eventAggregator.GetEvent<LocalizationChangeEvent>().Subscribe(LocalizationChanged);
            _eventAggregator.GetEvent<DisplayDataSetEvent>().Subscribe(DisplayDataSet);

            // Settings saves are passed on to the wizard engine through SettingsSavedLinkEvent.
            _eventAggregator.GetEvent<SettingsSaved>().Subscribe(SettingsSavedLinkEvent);

            // ExitCommand asks CanExit whether it may run. CloseCommand takes the command
            // parameter as an object and passes it to CloseDoc.
            ExitCommand = new DelegateCommand(Exit, CanExit);
            CloseCommand = new DelegateCommand<object>(CloseDoc);

            // The integration service may be absent. Sender events are wired only when one was
            // injected, so without it the shell never receives sender find, add or select
            // callbacks.
            if(this._integrationService!=null)
            {
                this._integrationService.GetSendersEvent += new FindSendersEvent(_integrationService_GetSendersEvent);
                this._integrationService.AddSenderEvent += new AddSenderToListEvent(_integrationService_AddSenderEvent);
                this._integrationService.SelectSenderEvent += new SenderSelectByNameEvent(_integrationService_SelectSenderEvent);            
            }


            // This runs after every service field has been assigned and every aggregator
            // subscription made.
            this.HandleTransactionEvents();
                        
            // The flag is reset through the property, not the field.
            this.EventDebuggingEnabled = false;

            this.LoadHelpMenu();

            var val = PriraVik.Client.Infrastructure.Paths.NugetPackagePath;

            // These two steps come last, once the container, aggregator and services are in place.
            SetDevModeVisibility();
            // Called directly with an empty argument, so the auto-update flag loads once at
            // startup without waiting for an OnlineCatalogListSavedEvent.
            LoadAutoUpdateFlag("");
        }


        int _SelectedTabIndex = -5;

        /// <summary>
        /// Currently loaded transaction store; it starts as null.
        /// </summary>
        TransacationStore _LoadedStore = null;
       
        public bool ReloadingSendersServersWebServices = false;
        public bool ReloadingSenderSettingSender = false;
        
        string _NotificationAreaTitle = "";
        string _NotificationAreaMoreText = "";

       
        /// <summary>
        /// Passes a SettingsSaved event on to the integration wizard engine. The selected
        /// integration is resolved from the container on every call, so whichever integration is
        /// current at that moment decides the outcome. If it is not a wizard, the method does
        /// nothing.
        /// </summary>
        private void SettingsSavedLinkEvent(string s)
        {
            var si = Container.Resolve<ISelectedIntegration>();

            if (si.IsWizard)
            {
                var iwe = Container.Resolve<IIntegrationWizardEngine>();
                // The payload sets both "Object" and "SettingName" to the same string that came
                // with the event. "EventID" repeats the event ID that is passed to ProcessEvent.
                // For example, a save of "Printer" sends {Object: "Printer", SettingName:
                // "Printer", EventID: "TOOLBOX_SETTINGS_SAVED"}.
                Dictionary<string, object> dict = new Dictionary<string,object>();
                dict.Add("Object", s);
                dict.Add("SettingName", s);
                dict.Add("EventID", "TOOLBOX_SETTINGS_SAVED");
                iwe.ProcessEvent("TOOLBOX_SETTINGS_SAVED", dict);
            } 
        }
    }
}
