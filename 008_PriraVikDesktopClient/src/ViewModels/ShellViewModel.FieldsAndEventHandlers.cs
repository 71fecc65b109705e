using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Speech.Synthesis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Profile;
using Unity;
using Unity.Resolution;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// The rest of ShellViewModel: the services the constructor stores, the bindable state of the
    /// shell window (menus, senders, title, clock, notification area) and the handlers of the events
    /// the constructor subscribes to.
    /// </summary>
    public partial class ShellViewModel : BaseViewModel
    {
        #region Services
        private IEventAggregator _eventAggregator;
        private IUnityContainer _container;
        private IApplicationCommands _commands;
        private ILogger _logger;
        private IIntegrationInteractionService _integrationService;
        private ISecuritySecuredItemRegistry _securityRegistry;
        private IModuleCatalog _moduleCatalog;
        private ITransactionStore _transactionStore;
        private List<BackupRestoreItem> _backupRestoreOptions;

        public IUnityContainer Container { get { return _container; } }
        public IEventAggregator EventAggregator { get { return _eventAggregator; } }
        #endregion

        #region Fields
        private System.Timers.Timer _dateTimer;
        private bool _UpdatesDownloading;
        private bool _AutoUpdateEnabled = true;
        private bool _loadingUserDatabases;
        private List<FSMSServer> _LoadedFSMSServers = new List<FSMSServer>();
        private IUserSecurityPermissions _UserPermissions;
        private bool _ProductCodesNeededShowMenu;
        private string _AuthenticationProvider = "";
        private string _UserLoggedInName = "";
        private bool _NotificationProgressVisible;
        private bool _NotificationMoreTextVisible;
        private SpeechSynthesizer _speech;

        private RelayCommand _ProductCodesCommand;
        private RelayCommand _HelpMenuCommand;
        private RelayCommand _ExitRestartCommand;
        private RelayCommand _ExitApplicationCommand;
        private RelayCommand _EnableTimerCommand;
        private RelayCommand _DisableTimerCommand;
        private RelayCommand _DatabaseSetupMenuCommand;
        private RelayCommand _ControlPanelCommand;
        private RelayCommand _CloseNotifyAreaCommand;
        private RelayCommand _AuthenticateCommand;
        private RelayCommand _AuthenticateCancelCommand;
        private RelayCommand _NotificationAreaMoreTextCommand;
        private RelayCommand _InputKeyBindingCommand;
        private RelayCommand _KeyDownCommand;
        #endregion

        #region Bindable state
        private User _AuthenticatedUser = new User();
        /// <summary>
        /// The signed-in user; a new user that is not authenticated until sign-in completes.
        /// </summary>
        public User AuthenticatedUser { get { return _AuthenticatedUser; } set { _AuthenticatedUser = value ?? new User(); OnPropertyChanged("AuthenticatedUser"); } }

        public string UserLoggedInName { get { return _UserLoggedInName; } set { _UserLoggedInName = value; OnPropertyChanged("UserLoggedInName"); } }

        private string _Today = "";
        public string Today { get { return _Today; } set { _Today = value; OnPropertyChanged("Today"); } }

        private string _ApplicationTitle = "";
        public string ApplicationTitle { get { return _ApplicationTitle; } set { _ApplicationTitle = value; OnPropertyChanged("ApplicationTitle"); } }

        private bool _PulseImage;
        /// <summary>
        /// True while a module reports the application busy (ApplicationWaitStarted).
        /// </summary>
        public bool PulseImage { get { return _PulseImage; } set { _PulseImage = value; OnPropertyChanged("PulseImage"); } }

        public bool AuthenticationRequired { get; set; }

        private bool _NotifyProductCodeOnExit;
        /// <summary>
        /// Set when installed features still lack product codes; the shell warns on exit and the
        /// control panel then asks for the PriraVik password.
        /// </summary>
        public bool NotifyProductCodeOnExit { get { return _NotifyProductCodeOnExit; } set { _NotifyProductCodeOnExit = value; OnPropertyChanged("NotifyProductCodeOnExit"); } }

        public ObservableCollection<MenuItemViewModel> ConfigureMenuItems { get { return _configureMenuItems; } }
        public ObservableCollection<MenuItemViewModel> DatabasesMenuItems { get { return _DatabasesMenuItems; } }
        public ObservableCollection<MenuItemViewModel> ModulesMenuItems { get { return _modulesMenuItems; } }
        public ObservableCollection<MenuItemViewModel> ToolbarMenuItems { get { return _toolbarMenuItems; } }

        private ObservableCollection<MenuItemViewModel> _HelpMenus;
        public ObservableCollection<MenuItemViewModel> HelpMenus { get { return _HelpMenus; } set { _HelpMenus = value; OnPropertyChanged("HelpMenus"); } }

        private ObservableCollection<Sender> _Senders = new ObservableCollection<Sender>();
        public ObservableCollection<Sender> Senders { get { return _Senders; } set { _Senders = value; OnPropertyChanged("Senders"); } }

        private Sender _SelectedSenders;
        /// <summary>
        /// The sender the shell works for. It becomes the current sender, its transaction store
        /// mappings are applied, its meter goes on the title, and the change is published.
        /// </summary>
        public Sender SelectedSenders
        {
            get { return _SelectedSenders; }
            set
            {
                _SelectedSenders = value;
                OnPropertyChanged("SelectedSenders");
                if (value == null || _container == null) return;
                _container.Resolve<ICurrentSender>().SetSender(value);
                LoadTransactionStore("SENDER");
                SetMeterOnTitle();
                if (!ReloadingSenderSettingSender)
                {
                    _eventAggregator.GetEvent<SelectedSenderChanged>().Publish(value);
                    // The screens (rating, shipping, Link) listen for the sender's ID instead.
                    _eventAggregator.GetEvent<SelectedSenderIDChanged>().Publish(value.DatabaseID);
                }
            }
        }

        private ObservableCollection<IntegrationItem> _Integrations = new ObservableCollection<IntegrationItem>();
        public ObservableCollection<IntegrationItem> Integrations { get { return _Integrations; } set { _Integrations = value; OnPropertyChanged("Integrations"); } }

        private IntegrationItem _SelectedIntegration;
        /// <summary>
        /// The integration (Link) profile in use; choosing one makes it the ISelectedIntegration.
        /// </summary>
        public IntegrationItem SelectedIntegration
        {
            get { return _SelectedIntegration; }
            set
            {
                _SelectedIntegration = value;
                OnPropertyChanged("SelectedIntegration");
                ApplySelectedIntegration(value);
            }
        }

        public ObservableCollection<DebugWaitItem> DebugWaitStatus { get; set; }

        public StatusDialogViewModel StatusDialogViewModel { get; set; }

        private AddressVerificationViewModel _AddressVerification;
        /// <summary>
        /// The address choice shown over the shell when an address check asks the user to pick one.
        /// </summary>
        public AddressVerificationViewModel AddressVerification { get { return _AddressVerification; } set { _AddressVerification = value; OnPropertyChanged("AddressVerification"); } }

        /// <summary>
        /// Batch runs started by BatchRunEvent; finished ones are dropped by the clock timer.
        /// </summary>
        public BlockingCollection<BatchRunner> Batches { get; set; }

        private bool _ViewsEnabled = true;
        public bool ViewsEnabled { get { return _ViewsEnabled; } set { _ViewsEnabled = value; OnPropertyChanged("ViewsEnabled"); } }

        public bool QuickLinksOpen { get { return _QuickLinksOpen; } set { _QuickLinksOpen = value; OnPropertyChanged("QuickLinksOpen"); } }

        public bool DevModeVisible { get { return _DevModeVisible; } set { _DevModeVisible = value; OnPropertyChanged("DevModeVisible"); } }

        public bool EventDebuggingEnabled { get { return _EventDebuggingEnabled; } set { _EventDebuggingEnabled = value; OnPropertyChanged("EventDebuggingEnabled"); } }

        public string EventDebugText { get { return _EventDebugText; } set { _EventDebugText = value; OnPropertyChanged("EventDebugText"); } }

        public DelegateCommand<object> CloseCommand { get; set; }
        #endregion

        #region Commands
        private RelayCommand _ClosePopupCommand;
        /// <summary>
        /// The close button of a popup's frame, with the popup's view: the popup is set Closed, as
        /// its own Close would set it, so its close handlers run; a view model without that state
        /// is closed by the application commands.
        /// </summary>
        public ICommand ClosePopupCommand
        {
            get
            {
                if (_ClosePopupCommand == null)
                    _ClosePopupCommand = new RelayCommand(param =>
                    {
                        IView view = param as IView;
                        if (view == null) return;
                        if (view.ViewModel is PopupDataSourceViewModelBase) ((PopupDataSourceViewModelBase)view.ViewModel).WindowState = PopupWindowState.Closed;
                        else if (view.ViewModel is PopupViewModelBase) ((PopupViewModelBase)view.ViewModel).WindowState = PopupWindowState.Closed;
                        else _container.Resolve<IApplicationCommands>().ClosePopupView(view);
                    }, param => true);
                return _ClosePopupCommand;
            }
        }

        /// <summary>
        /// Hot keys that modules registered (RegisterHotKeyEvent) call this with their ID; the press
        /// goes back to them as a HotKeyEvent.
        /// </summary>
        public ICommand InputKeyBindingCommand
        {
            get
            {
                if (_InputKeyBindingCommand == null)
                    _InputKeyBindingCommand = new RelayCommand(param =>
                    {
                        if (param != null) _eventAggregator.GetEvent<HotKeyEvent>().Publish(param.ToString());
                    }, param => true);
                return _InputKeyBindingCommand;
            }
        }

        /// <summary>
        /// Every key the shell window sees; written to the event debug text when debugging is on.
        /// </summary>
        public ICommand KeyDownCommand
        {
            get
            {
                if (_KeyDownCommand == null)
                    _KeyDownCommand = new RelayCommand(param => WriteEventDebug("Key: " + param), param => true);
                return _KeyDownCommand;
            }
        }
        #endregion

        #region Sign-in gates: product codes and updates
        /// <summary>
        /// Asks for the product codes of installed features that have none. Until they are entered
        /// the product code menu stays shown and the shell warns on exit.
        /// </summary>
        private void CheckProductCodes()
        {
            try
            {
                var service = _container.Resolve<IProductCodeService>();
                var missing = service.UnregisteredSolutions();
                if (missing != null && missing.Count > 0)
                {
                    NotifyProductCodeOnExit = true;
                    ProductCodesNeededShowMenu = true;
                    ProductCodePopupViewModel popup = _container.Resolve<ProductCodePopupViewModel>();
                    _eventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                }
                else
                {
                    NotifyProductCodeOnExit = false;
                    ProductCodesNeededShowMenu = false;
                }
            }
            catch (Exception x)
            {
                LogItem("Product code check failed: " + x.Message, Priority.High, 20, TraceEventType.Error);
            }
        }

        private void ProductCodeNotify(string s)
        {
            NotifyProductCodeOnExit = true;
        }

        private void ShowProductCodeMenu(bool show)
        {
            ProductCodesNeededShowMenu = show;
        }

        /// <summary>
        /// Starts the registered auto-update (064) on a background thread unless updates are turned
        /// off in the module catalog settings.
        /// </summary>
        private void StartAutoUpdate()
        {
            LoadAutoUpdateFlag("");
            if (!_AutoUpdateEnabled) return;
            Update("auto");
        }

        private void LoadAutoUpdateFlag(string s)
        {
            try
            {
                ModuleCatalogSettings mc = new ModuleCatalogSettings(null, _container);
                mc.Load(SettingsImplementationLevel.Global, "");
                _AutoUpdateEnabled = !mc.DoNotInstallUpdates;
            }
            catch (Exception)
            {
                _AutoUpdateEnabled = true;
            }
            SetMeterOnTitle();
        }

        private void Update(string s)
        {
            if (_UpdatesDownloading) return;
            IAutoUpdate updater;
            try { updater = _container.Resolve<IAutoUpdate>(); }
            catch (Exception) { return; }
            _UpdatesDownloading = true;
            _container.Resolve<IUpdateOccuring>().Updating = true;
            _updateThread = new Thread(() =>
            {
                try { updater.Update(); }
                catch (Exception x) { LogItem("Update failed: " + x.Message, Priority.High, 21, TraceEventType.Error); }
                finally { UpdateComplete("done"); }
            });
            _updateThread.IsBackground = true;
            _updateThread.Start();
        }

        private void UpdateComplete(string s)
        {
            _UpdatesDownloading = false;
            _container.Resolve<IUpdateOccuring>().Updating = false;
        }

        private void KillActiveUpdateThread(string s)
        {
            if (_updateThread != null && _updateThread.IsAlive)
            {
                try { _updateThread.Abort(); } catch (Exception) { }
            }
            _updateThread = null;
            if (_dateTimer != null) _dateTimer.Enabled = false;
        }

        /// <summary>
        /// A new shell was installed: the shell restarts into it.
        /// </summary>
        private void ShellUpgraded(ShellUpdatedPayload p)
        {
            Message m = new Message() { Title = "Toolbox Updated", MessageContents = "Version " + p.Version + " of Toolbox was installed.  Toolbox will restart." };
            NewMessage(m);
            ExitAndRestartShell("shell updated");
        }

        private void ModulesUpgraded(string s)
        {
            _eventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Text = "Modules were updated.  Restart Toolbox to use them.", FontSize = 12 });
        }

        private void VersionUpload(UpdatesInstalledPayload p)
        {
            LogItem("Updates installed: " + (p == null || p.Modules == null ? 0 : p.Modules.Count), Priority.Low, 22, TraceEventType.Information);
        }
        #endregion

        #region Title, clock and dev mode
        private void SetMeterOnTitle()
        {
            string meter = "";
            if (SelectedSenders != null && SelectedSenders.WebServicesMeter != null)
                meter = SelectedSenders.WebServicesMeter.Meter;
            _eventAggregator.GetEvent<UpdateTitleEvent>().Publish(new UpdateTitlePayload() { MeterNumber = meter, AutoUpdateEnabled = _AutoUpdateEnabled });
        }

        /// <summary>
        /// The developer menus show when a developer module catalog exists.
        /// </summary>
        private void SetDevModeVisibility()
        {
            DevModeVisible = File.Exists(Paths.DevelopmentModuleCatalogPath);
        }

        public void WriteEventDebug(string s)
        {
            if (!EventDebuggingEnabled) return;
            EventDebugText = s + Environment.NewLine + EventDebugText;
        }

        private void Speak(string s)
        {
            try
            {
                if (_speech == null) _speech = new SpeechSynthesizer();
                _speech.SpeakAsync(s);
            }
            catch (Exception) { }
        }

        private void MenuUpdateBindings()
        {
            OnPropertyChanged("ConfigureMenuItems");
            OnPropertyChanged("DatabasesMenuItems");
            OnPropertyChanged("ModulesMenuItems");
            OnPropertyChanged("ToolbarMenuItems");
        }

        private void SetMenuVisiblity(bool b) { MenuVisible = b; }
        private void SetQuickLinksVisiblity(bool b) { QuickLinksVisible = b; }
        private void SetTabsVisiblity(bool b) { TabsVisible = b; }
        private void QuickLinksOpenEvent(string s) { QuickLinksOpen = true; }
        private void QuickLinksCloseEvent(string s) { if (_ProfileAutoCloseQuickLinks) QuickLinksOpen = false; }
        private void DisableViews(string s) { _ViewsDiabled = true; ViewsEnabled = false; }
        private void EnableViews(string s) { _ViewsDiabled = false; ViewsEnabled = true; }

        private void FocusAfterMessage(string id)
        {
            _eventAggregator.GetEvent<IntegrationSetFocus>().Publish(id);
        }

        private void WriteMigrationFlags(string s)
        {
            AdjustSettingsBeforeStart.DisableMigrationFlag(true);
        }

        /// <summary>
        /// Transaction times go to the "TransactionSpeed" log.
        /// </summary>
        private void WriteTransaction(TransactionProcessingTimePayload p)
        {
            if (p == null || _logger == null || !_logger.LoggingEnabled()) return;
            _logger.Log(p.TransactionName + " (" + p.Engine + ", " + p.Gateway + "): " + p.TotalProcessTime, "TransactionSpeed", Priority.Low, 30, TraceEventType.Information);
        }

        private void WriteTransaction(TransactionProcessingBatchTimePayload p)
        {
            if (p == null || _logger == null || !_logger.LoggingEnabled()) return;
            _logger.Log(p.TransactionName + " #" + p.TransactionNumber + " (" + p.Engine + ", " + p.Gateway + "): " + p.TotalProcessTime, "TransactionSpeed", Priority.Low, 31, TraceEventType.Information);
        }

        private void LocalizationChanged(LocalizationPayload p)
        {
            try { _container.Resolve<ILocaleService>().Reload(); }
            catch (Exception) { }
            FormatToday();
        }
        #endregion

        #region Menus, modules and views
        /// <summary>
        /// Answers RequestMenuItemsEvent with every registered menu item.
        /// </summary>
        private void RequestMenu(string s)
        {
            List<MenuItemViewModel> all = new List<MenuItemViewModel>();
            all.AddRange(ConfigureMenuItems);
            all.AddRange(DatabasesMenuItems);
            all.AddRange(ModulesMenuItems);
            all.AddRange(ToolbarMenuItems);
            _eventAggregator.GetEvent<ReturnMenuItemsEvent>().Publish(all);
        }

        /// <summary>
        /// Reads the start modules the user saved ("Start Modules" settings): the first opens as
        /// the default view after sign-in, the others open now.
        /// </summary>
        private void LoadStartupMenus()
        {
            try
            {
                var ctx = _container.Resolve<ISettingsContext>();
                var configInfo = _container.Resolve<ISettingsCollection>("Start Modules");
                string id = ctx.ImplementationLevel == SettingsImplementationLevel.User ? ctx.UserName : ctx.MachineName;
                configInfo.Load(ctx.ImplementationLevel, id);
                string data = configInfo.Values.Where(k => k.Key == StartupModuleSettings.Key_DefaultModule).Select(k => k.Value).LastOrDefault() ?? "";
                string[] entries = data.Split(new string[] { StartupModuleSettings.SplitConstant }, StringSplitOptions.RemoveEmptyEntries);
                _defaultStartModuleType = entries.Length > 0 ? entries[0] : "";
                // They open beside the start-up popups, which stay until answered.
                foreach (Type t in entries.Skip(1).Select(GetTypes.ReturnType).Where(k => k != null))
                    ((Services.ApplicationCommands)_container.Resolve<IApplicationCommands>()).OpenView("", t, false);
            }
            catch (Exception x)
            {
                LogItem("Start modules not loaded: " + x.Message, Priority.Low, 32, TraceEventType.Warning);
            }
        }

        private void ActivateView(Type viewModelType)
        {
            if (viewModelType == null) return;
            _container.Resolve<IApplicationCommands>().OpenView("", viewModelType);
        }

        private void ActivateStringView(string typeName)
        {
            ActivateView(GetTypes.ReturnType(typeName));
        }

        private void OpenModule(OpenCloseModulePayload p)
        {
            if (p != null) ActivateStringView(p.FullTypeName);
        }

        private void ActivateModule(OpenCloseModulePayload p)
        {
            if (p != null) ActivateStringView(p.FullTypeName);
        }

        private void CloseModule(OpenCloseModulePayload p)
        {
            if (p == null) return;
            Type t = GetTypes.ReturnType(p.FullTypeName);
            if (t != null) _container.Resolve<IApplicationCommands>().CloseView(t);
        }

        /// <summary>
        /// Opens a popup by the full type name of its view model.
        /// </summary>
        private void OpenPopup(string typeName)
        {
            _container.Resolve<IApplicationCommands>().OpenPopupView(typeName);
        }

        /// <summary>
        /// Every popup view model published with OpenPopupWindow is shown in the popup region, set
        /// to Open (under whichever of its names the popup loads its data on). One that is Open
        /// already is set again, so that its loaders still see the change.
        /// </summary>
        private void OpenPopupWindow(PopupViewModelBase vm)
        {
            if (vm == null) return;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                vm.WindowState = PopupWindowState.Open;
                _container.Resolve<IApplicationCommands>().OpenPopupView(vm.Caption, vm);
            }));
        }

        private void OpenLegacyScreen(object screen)
        {
            if (screen is PopupViewModelBase) OpenPopupWindow((PopupViewModelBase)screen);
            else if (screen is IViewModel) _container.Resolve<IApplicationCommands>().OpenPopupView("", (IViewModel)screen);
            else if (screen is Type) ActivateView((Type)screen);
            else if (screen is string) ActivateStringView((string)screen);
        }

        private void OpenLegacyFeatures(string s)
        {
            OpenSettings();
        }

        /// <summary>
        /// Opens a configuration screen by name, through the control panel.
        /// </summary>
        private void ConfigEvent(string name)
        {
            ConfigurationScreenPopupViewModel popup = _container.Resolve<ConfigurationScreenPopupViewModel>();
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
            if (!string.IsNullOrEmpty(name)) OpenPopup(name);
        }

        private void ChangeSenderRequested(string name)
        {
            if (string.IsNullOrEmpty(name) || Senders == null) return;
            var s = Senders.FirstOrDefault(k => k.Name == name);
            if (s != null) SelectedSenders = s;
        }
        #endregion

        #region Popups the events ask for
        private void EditScript(string scriptID)
        {
            TranslationScriptingPopupViewModel vm = _container.Resolve<TranslationScriptingPopupViewModel>();
            vm.ScriptID = scriptID;
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void EditCustomScript(CustomScriptPayload p)
        {
            if (p == null) return;
            IntegrationScriptPopupViewModel vm = _container.Resolve<IntegrationScriptPopupViewModel>();
            vm.ScriptGUID = p.ScriptID;
            vm.ModifyObjectScript = p.Script;
            vm.UsingStatements = p.UsingStatements;
            vm.HelperMethods = p.HelperMethods;
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void EditDataSourceRelationship(EditProviderSourceRelationshipsPayload p)
        {
            if (p == null) return;
            DataSourceTableMapperPopupViewModel vm = _container.Resolve<DataSourceTableMapperPopupViewModel>();
            vm.RequesterGUID = p.RequestorGUID;
            vm.SourceAndRelationship = p.Relationships;
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void EditFontRequested(FontEvent fe)
        {
            if (fe == null) return;
            IFontChooserViewModel vm = _container.Resolve<IFontChooserViewModel>();
            vm.SelectedFont = fe.Font;
            vm.FontProcessID = fe.ProcesGUID;
            _container.Resolve<IApplicationCommands>().OpenPopupView("Select Font", vm);
        }

        private void DisplayDataTable(DisplayDataTablePayload p)
        {
            if (p == null) return;
            DisplayDataTablePopupViewModel vm = _container.Resolve<DisplayDataTablePopupViewModel>();
            vm.SampleData = p.Table;
            vm.Caption = p.TableName;
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void DisplayDataSet(DisplayDataSetPayload p)
        {
            if (p == null) return;
            DisplayDataSetPopupViewModel vm = _container.Resolve<DisplayDataSetPopupViewModel>();
            vm.dataSet = p.Table;
            vm.Title = p.Title;
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void ShowPasswordBox(DisplayPasswordPayload p)
        {
            if (p == null) return;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                PasswordPopupViewModel vm = _container.Resolve<PasswordPopupViewModel>();
                vm.PasswordGUID = p.GUID;
                vm.Message = p.DisplayText;
                vm.Caption = p.DisplayTitle;
                _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            }));
        }

        private void ShowDialogBox(DialogBox db)
        {
            if (db == null) return;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                IDialogBoxPopupViewModel vm = _container.Resolve<IDialogBoxPopupViewModel>();
                vm.Title = db.Title;
                vm.Message = db.Message;
                vm.GUID = db.MessageBoxID;
                vm.Buttons = db.Buttons;
                _eventAggregator.GetEvent<OpenPopupWindow>().Publish((PopupViewModelBase)vm);
            }));
        }

        private void CICLoginRequested(CICLoginRequestPayload p)
        {
            if (p == null) return;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                PriraVikEmployeeVerificationPopupViewModel vm = _container.Resolve<PriraVikEmployeeVerificationPopupViewModel>();
                vm.PasswordBoxGUID = p.GUID;
                _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            }));
        }

        private void HandleAddressLookup(AddressBookSearchFormPayload p)
        {
            AddressBookLookupPopupViewModel vm = _container.Resolve<AddressBookLookupPopupViewModel>();
            if (p != null)
            {
                vm.RequestingModuleGUID = p.ModuleGUID;
                vm.RequestingScreenGUID = p.ScreenID;
                vm.SearchValue = p.SearchValue;
            }
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        private void CheckAddressRequested(CheckAddressEventArgs e)
        {
            if (e == null || !e.DisplaySelectionForm) return;
            AddressVerification = _container.Resolve<AddressVerificationViewModel>(new ParameterOverride("args", e));
            AddressVerification.WindowState = PopupWindowState.Visible;
        }

        private void CheckAddressSelected(CheckAddressEventArgs e)
        {
            WriteEventDebug("Address selected: " + (e == null ? "" : e.GUID));
        }

        private void CheckAddressCompleted(CheckAddressEventArgs e)
        {
            WriteEventDebug("Address check completed: " + (e == null ? "" : e.GUID));
        }

        private void LoadServerArrangerForm(string s)
        {
            FSMSDefaultServersPopupViewModel vm = _container.Resolve<FSMSDefaultServersPopupViewModel>();
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        /// <summary>
        /// The FSMS server failed: the user picks another from the loaded servers.
        /// </summary>
        private void FSMSServerFailover(string s)
        {
            FSMSChangeServerPopupViewModel vm = _container.Resolve<FSMSChangeServerPopupViewModel>();
            _eventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        /// <summary>
        /// The sender's default FSMS server becomes the active one.
        /// </summary>
        private void SetDefaultFSMS()
        {
            try
            {
                var srv = _container.Resolve<IFSMSServers>();
                if (SelectedSenders != null && SelectedSenders.DefaultFSMServer != null)
                    srv.DefaultServer = SelectedSenders.DefaultFSMServer;
                else if (srv.Servers != null && srv.Servers.Length > 0)
                    srv.DefaultServer = srv.Servers[0];
            }
            catch (Exception) { }
        }

        private void AddErrorToErrorQueue(DisplayErrorPayload p)
        {
            if (p == null) return;
            LogItem(p.ModuleName + " " + p.Method + ": " + p.Message, Priority.High, 40, TraceEventType.Error);
            NewMessage(new Message() { Title = p.ErrorTitle, MessageContents = p.DisplayDetail ? p.Message : p.ErrorTitle });
        }

        /// <summary>
        /// Printing goes to the registered print service (098), as export goes to the export wizard.
        /// </summary>
        private void PrintRequested(PrintEvent pe)
        {
            if (pe == null) return;
            try
            {
                IPrintService printer = _container.Resolve<IPrintService>();
                PrintData pd = new PrintData();
                switch (pe.PrintObjectType)
                {
                    case PrintEvent.PrintTypes.DataTable:
                        pd.ItemToPrint = pe.DataTableToExport;
                        pd.PrintObjectType = PrintData.PrintTypes.DataTable;
                        break;
                    case PrintEvent.PrintTypes.Object:
                        pd.ItemToPrint = pe.ItemToExport;
                        pd.PrintObjectType = PrintData.PrintTypes.Object;
                        break;
                    case PrintEvent.PrintTypes.ObjectList:
                        pd.ItemToPrint = pe.ItemsToExport;
                        pd.PrintObjectType = PrintData.PrintTypes.ObjectList;
                        break;
                }
                pd.ItemType = pe.ExportType;
                pd.ItemSubType = pe.SubType;
                pd.JobID = pe.JobID;
                pd.BlockingRequest = pe.Blocking;
                pd.GenerateColumns = pe.GeneratePrintList;
                pd.AdditionalFields = pe.AdditionalExportFields;
                printer.Print(pd);
            }
            catch (Exception)
            {
                NewMessage(new Message() { Title = "Error", MessageContents = "Unable to find a registered print wizard.  Please verify that the print wizard has been downloaded and installed." });
            }
        }

        private void HandleDatabaseUpdate(DatabaseUpdatePayload p)
        {
            if (p == null) return;
            if (p.DatabaseName == DatabaseNames.SENDER || p.DatabaseName == DatabaseNames.FSMS_SERVER || p.DatabaseName == DatabaseNames.WEB_SERVICES_ACCOUNTS)
                ReloadSendersServersWebServices();
        }

        private void HandlePublishedIntegrationEvent(PublishIntegrationEventPayload p)
        {
            if (p == null) return;
            var si = _container.Resolve<ISelectedIntegration>();
            if (si.IsWizard)
            {
                _container.Resolve<IIntegrationWizardEngine>().ProcessEvent(p.EventID, p.AdditionalData as Dictionary<string, object> ?? new Dictionary<string, object>());
                p.Handled = true;
            }
        }

        /// <summary>
        /// An object sent to a module screen (the screen itself takes it from the event): the
        /// module's view, registered under the module name by the menu registry, is brought forward.
        /// </summary>
        private void PublishObjectEventHandler(PublishObjectPayload p)
        {
            if (p == null) return;
            var view = _container.Resolve<IRegisteredViews>().Views.FirstOrDefault(k => k.ViewName == p.ModuleName);
            if (view != null) ActivateView(view.ViewType);
        }
        #endregion

        #region Senders and integrations
        private void _integrationService_GetSendersEvent(SendersEventArgs e)
        {
            if (e.CurrentOnly)
            {
                if (SelectedSenders != null) e.Sender.Add(SelectedSenders);
            }
            else if (Senders != null)
            {
                e.Sender.AddRange(Senders);
            }
        }

        private void _integrationService_AddSenderEvent(SenderAddEventArgs e)
        {
            if (e == null || e.Sender == null) return;
            if (e.AddToDatabase)
            {
                _container.Resolve<ISenderProvider>().Insert(e.Sender, AuthenticatedUser.UserId, null);
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() => Senders.Add(e.Sender)));
        }

        private void _integrationService_SelectSenderEvent(SenderSelectionEventArgs e)
        {
            if (e == null || Senders == null) return;
            Sender found = null;
            switch (e.SelectionType)
            {
                case SenderSelectionEventArgs.SelectionMethod.Name:
                    found = Senders.FirstOrDefault(k => k.Name == e.SenderName);
                    break;
                case SenderSelectionEventArgs.SelectionMethod.Account:
                    found = Senders.FirstOrDefault(k => k.AccountNumber == e.SenderAccount);
                    break;
                case SenderSelectionEventArgs.SelectionMethod.Both:
                    found = Senders.FirstOrDefault(k => k.Name == e.SenderName && k.AccountNumber == e.SenderAccount);
                    break;
            }
            if (found != null) SelectedSenders = found;
        }

        /// <summary>
        /// The integrations the modules registered plus the wizard (Link) integrations.
        /// </summary>
        private void LoadIntegrations()
        {
            var list = new ObservableCollection<IntegrationItem>();
            try
            {
                foreach (IIntegration i in _container.ResolveAll<IIntegration>())
                    list.Add(new IntegrationItem() { Name = i.IntegrationDisplayName, UniqueID = i.IntegrationUniqueID });
            }
            catch (Exception) { }
            try
            {
                var wizard = _container.Resolve<IIntegrationWizardEngine>();
                var items = wizard.GetWizardIntegrations();
                if (items != null)
                    foreach (var w in items)
                        list.Add(new IntegrationItem() { Name = w.Name, UniqueID = "Wizard: " + w.Name, Wizard = true, WizardIntegrationDatabaseID = w.DatabaseID });
            }
            catch (Exception) { }
            list.Insert(0, new IntegrationItem() { Name = _NoIntegration });
            Integrations = list;
        }

        /// <summary>
        /// Selects the integration saved in the "Integration" settings, or none.
        /// </summary>
        private void SetSelectedIntegration()
        {
            string saved = "";
            try
            {
                var settings = _container.Resolve<ISettingsCollection>("Integration");
                var ctx = _container.Resolve<ISettingsContext>();
                string id = ctx.ImplementationLevel == SettingsImplementationLevel.User ? ctx.UserName : ctx.MachineName;
                settings.Load(ctx.ImplementationLevel, id);
                saved = settings.Values.Where(k => k.Key == IntegrationSettings.Key_Integration).Select(k => k.Value).FirstOrDefault() ?? "";
            }
            catch (Exception) { }
            SelectedIntegration = Integrations.FirstOrDefault(k => k.UniqueID == saved || k.Name == saved) ?? Integrations.FirstOrDefault();
        }

        private void ApplySelectedIntegration(IntegrationItem item)
        {
            if (_container == null) return;
            var si = _container.Resolve<ISelectedIntegration>();
            if (item == null || item.Name == _NoIntegration)
            {
                si.Integration = null;
                si.Name = "";
                si.GUID = "";
                si.IsWizard = false;
                return;
            }
            si.Name = item.Name;
            si.GUID = item.UniqueID;
            si.IsWizard = item.Wizard;
            if (item.Wizard)
            {
                var wizard = _container.Resolve<IIntegrationWizardEngine>();
                if (item.WizardIntegrationDatabaseID.HasValue) wizard.SetIntegration(item.WizardIntegrationDatabaseID.Value);
                si.Integration = wizard;
            }
            else
            {
                si.Integration = _container.ResolveAll<IIntegration>().FirstOrDefault(k => k.IntegrationUniqueID == item.UniqueID);
            }
        }

        private void ReloadIntegrations(string s)
        {
            string current = SelectedIntegration == null ? "" : SelectedIntegration.UniqueID;
            LoadIntegrations();
            SelectedIntegration = Integrations.FirstOrDefault(k => k.UniqueID == current) ?? Integrations.FirstOrDefault();
        }

        private void ReloadIntegrationEventHandler(string s)
        {
            ReloadIntegrations(s);
        }

        private void ReloadWizardIntegration(int id)
        {
            ReloadIntegrations("");
        }

        private void ChangeSelectedIntegrationByID(string id)
        {
            var item = Integrations.FirstOrDefault(k => k.UniqueID == id);
            if (item != null) SelectedIntegration = item;
        }

        private void ChangeSelectedIntegrationByName(string name)
        {
            var item = Integrations.FirstOrDefault(k => k.Name == name);
            if (item != null) SelectedIntegration = item;
        }
        #endregion

        #region Profile
        /// <summary>
        /// Applies the signed-in user's default profile (IDefaultUserProfileProvider).
        /// </summary>
        private void LoadProfileDefaults()
        {
            try
            {
                var dp = _container.Resolve<IDefaultUserProfileProvider>().Get(AuthenticatedUser.UserName);
                if (dp != null && dp.ProfileID.HasValue) ReloadProfile(dp.ProfileID.Value);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The shell's own profile items: a pinned quick links bar and the default sender.
        /// </summary>
        private void ReloadProfile(int profileID)
        {
            try
            {
                List<PriraVik.BusinessObjects.UserProfile.ProfileItem> items = _container.Resolve<IProfileItemProvider>().GetProfile(profileID);
                var pin = items.FirstOrDefault(k => k.Key == SettingsKeys.PinQuickLinksBarKey);
                bool pinned;
                _ProfileAutoCloseQuickLinks = !(pin != null && bool.TryParse(pin.Value, out pinned) && pinned);
                var sender = items.FirstOrDefault(k => k.Key == SettingsKeys.DefaultSenderKey);
                if (sender != null && !string.IsNullOrEmpty(sender.Value)) ChangeSenderRequested(sender.Value);
            }
            catch (Exception) { }
        }
        #endregion

        #region Batches
        private void RunBatch(BatchRunEventArgs args)
        {
            if (args == null || args.WizardMappings == null) return;
            BatchRunner runner = new BatchRunner(args);
            Batches.Add(runner);
            runner.Start();
        }

        private void BatchesRemoveCompleted()
        {
            if (Batches == null) return;
            var keep = new BlockingCollection<BatchRunner>();
            foreach (var b in Batches.Where(k => !k.Completed)) keep.Add(b);
            Batches = keep;
        }
        #endregion

        #region Transaction events
        /// <summary>
        /// Each transaction the transaction processing service sends goes to the event debug text.
        /// </summary>
        private void HandleTransactionEvents()
        {
            try
            {
                var tps = _container.Resolve<ITransactionProcessingService>();
                tps.beforeSendTransaction += e => WriteEventDebug("Transaction sending: " + e.GetType().Name);
                tps.afterSendTransaction += e => WriteEventDebug("Transaction sent: " + e.GetType().Name);
            }
            catch (Exception) { }
        }
        #endregion
    }

    /// <summary>
    /// One batch run: the wizard (Link) integration of the BatchRunEvent processes the batch on a
    /// background thread.
    /// </summary>
    public class BatchRunner
    {
        private readonly BatchRunEventArgs _args;

        public BatchRunner(BatchRunEventArgs args)
        {
            _args = args;
        }

        public bool Completed { get; private set; }

        public void Start()
        {
            Task.Run(() =>
            {
                try
                {
                    if (string.IsNullOrEmpty(_args.FileName))
                        _args.WizardMappings.ProcessBatch(_args.UniqueJOBId, _args.AdditionalSettings);
                    else
                        _args.WizardMappings.ProcessBatch(_args.UniqueJOBId, _args.AdditionalSettings, _args.FileName);
                }
                finally
                {
                    Completed = true;
                }
            });
        }
    }

    /// <summary>
    /// An application wait shown in the debug list.
    /// </summary>
    public class DebugWaitItem
    {
    }
}
