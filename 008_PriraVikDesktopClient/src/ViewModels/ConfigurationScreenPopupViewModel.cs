/*
 * Builds the list of configuration screens for the application control panel popup, decides which
 * entries belong to the basic or the advanced view, and opens the screen a user clicks. The
 * constructor runs Load, which gathers items from IConfigurationScreenService and from the
 * container's ISettingsCollection registrations, renames, flags and reorders them, assigns Items
 * and then applies the stored basic or advanced display type. Event aggregator subscriptions for
 * login results and authentication clearing, plus a handler on its own WindowState changes, update
 * BasicVisible, ConfigSelected, DoNotHideScreens and the Authenticated caption. ClickCommand runs
 * a password check on a BackgroundWorker for restricted items and, on success, publishes an event
 * or opens a view chosen by the type the item resolves to. Dispose removes the subscriptions and
 * the handler and sets both lists to null, after which PELVAVIOVisible reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using System.Timers;
using Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using System.Configuration;
using System.Reflection;
using PriraVik.Client.Infrastructure.Settings;
using System.Threading;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class ConfigurationScreenPopupViewModel : PopupViewModelBase, IConfigurationScreenPopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Backs DoNotHideScreens and starts true; CheckSecurity sets it false when a configuration
        /// password is enabled, and a valid login sets it true again.
        /// </summary>
        private bool _HideScreens = true;
        /// <summary>
        /// Static because the base constructor call cannot read instance fields; SetTitle also
        /// builds the caption from it.
        /// </summary>
        private static String _Title = "Application Configuration";
        /// <summary>
        /// Marker used as both SecurityKey and EventGUID of the Advanced entry; ClickCommand
        /// compares an item's EventGUID with it to send the click to EnableAdvancedCommand instead
        /// of opening a screen.
        /// </summary>
        private String _advanced = "PRIRAVIK_ADVANCED_HYPERLINK_BUTTON";
        private List<ConfigurationScreenItem> _Items;
        private List<ConfigurationScreenItem> _DatabaseItems;
        private bool _BasicVisible;
        private bool _ConfigSelected;
        private RelayCommand _EnableAdvancedCommand;
        private bool _BasicSelected;
        /// <summary>
        /// Once true, restricted items open without another password prompt until
        /// ClearSetupAuthenticationEvent resets it through ClearAuthenticated.
        /// </summary>
        private bool _Authenticated = false;
        private RelayCommand _SupportLogoutCommand;
        private RelayCommand _ClickCommand;

        /// <summary>
        /// Load runs before the two subscriptions, so login or clear events published while Load is
        /// running are not received by this instance. The popup starts minimized and non-modal.
        /// </summary>
        public ConfigurationScreenPopupViewModel(IConfigurationScreenPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, _Title, "Shell", "ApplicationControlPanel", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Items = new List<ConfigurationScreenItem>();
            DatabaseItems = new List<ConfigurationScreenItem>();
            ModalScreen = false;
            Load();
            _EventAggregator.GetEvent<GlobalClearEvent>().Publish("Control Panel");
            _EventAggregator.GetEvent<ClearSetupAuthenticationEvent>().Subscribe(ClearAuthenticated);
            _EventAggregator.GetEvent<CICLoginProcessedEvent>().Subscribe(LoginCompleted);
            // Dispose removes this handler with a new delegate; delegate equality on target and
            // method lets that removal match this one.
            this.PropertyChanged += new PropertyChangedEventHandler(ConfigurationScreenPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// Each time WindowState becomes Normal, the password check waits 50 ms on a worker thread
        /// and then CheckSecurity runs from RunWorkerCompleted, which BackgroundWorker raises on
        /// the synchronization context captured by RunWorkerAsync, so on the UI thread when the
        /// change comes from there. Other properties and other window states are ignored.
        /// </summary>
        void ConfigurationScreenPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Normal)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += (s, args) =>
                    {
                        Thread.Sleep(50);
                    };
                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        CheckSecurity();
                    };
                    worker.RunWorkerAsync();
                }
            }
        }

        public bool DoNotHideScreens
        {
            get
            {
                return _HideScreens;
            }
            set
            {
                _HideScreens = value;
                OnPropertyChanged("DoNotHideScreens");
            }
        }

        /// <summary>
        /// Reads the global password setting, with an empty name, every time it runs. When disabled
        /// nothing changes, so DoNotHideScreens keeps its last value.
        /// </summary>
        private void CheckSecurity()
        {
            ConfigurationPasswordSettings settings = new ConfigurationPasswordSettings();
            settings.Load(SettingsImplementationLevel.Global, "");
            if (settings.PasswordEnabled)
            {
                // When a password is enabled, screens are hidden and the employee verification
                // popup opens with its password field visible; Password and FocusUserPassword are
                // set on it only after a further 50 ms worker delay, from RunWorkerCompleted.
                DoNotHideScreens = false;
                PriraVikEmployeeVerificationPopupViewModel popup = _Container.Resolve<PriraVikEmployeeVerificationPopupViewModel>();
                popup.PasswordVisible = true;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (s, args) =>
                {
                    Thread.Sleep(50);
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    popup.Password = true;
                    popup.FocusUserPassword = true;
                };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// PELVAVIOVisible depends on Items, so it is re-raised whenever the list is replaced.
        /// </summary>
        public List<ConfigurationScreenItem> Items { get { return _Items; } set { _Items = value; OnPropertyChanged("Items"); OnPropertyChanged("PELVAVIOVisible"); } }

        /// <summary>
        /// Computed on each read. Example: three items with one flagged PELVAVIO give true while
        /// BasicVisible is false and false once BasicVisible becomes true, which is why the
        /// BasicVisible setter also raises this notification.
        /// </summary>
        public Boolean PELVAVIOVisible
        {
            get
            {
                if (Items == null)
                    return false;
                // The PELVAVIO entry is shown only when at least one item is flagged PELVAVIO and the panel
                // is not in the basic view. PELVAVIOVisible returns false while Items is null, which
                // includes after Dispose.
                return Items.Count(k => k.PELVAVIO) > 0 && !BasicVisible;
            }
        }

        /// <summary>
        /// A valid login shows the screens again; a failed one clears the selected configuration
        /// and falls back to the basic view.
        /// </summary>
        private void LoginCompleted(CICLoginPayload payload)
        {
            if (payload.ValidLogin)
            {
                DoNotHideScreens = true;
            }
            else
            {
                ConfigSelected = false;
                BasicVisible = true;
            }
        }

        /// <summary>
        /// Inside the setter GetCurrentMethod returns set_BasicVisible, and Substring(4) strips the
        /// four-character set_ prefix, so the notification name is BasicVisible and follows the
        /// property if it is renamed.
        /// </summary>
        public bool BasicVisible { get { return _BasicVisible; } set { _BasicVisible = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("PELVAVIOVisible"); } }

        public bool ConfigSelected { get { return _ConfigSelected; } set { _ConfigSelected = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); } }

        /// <summary>
        /// Created once on first read and reused; the can-execute predicate always returns true.
        /// </summary>
        public ICommand EnableAdvancedCommand
        {
            get
            {
                if (_EnableAdvancedCommand == null)
                {
                    _EnableAdvancedCommand = new RelayCommand(param =>
                    {
                        // The configuration selection is cleared before the password prompt, so
                        // nothing stays selected while the prompt is open.
                        ConfigSelected = false;

                        bool status = false;
                        // The password box is shown on a thread-pool thread; status is written
                        // there and read only in the continuation, which runs after the task ends.
                        var task = Task.Run(() =>
                        {
                            var vm = _Container.Resolve<ICICPasswordBoxService>();
                            status = vm.Show();
                        });
                        // The continuation runs whether the task succeeded or threw, so an
                        // exception from Show leaves status false and selects the basic view.
                        // FromCurrentSynchronizationContext needs a synchronization context on the
                        // thread that executes the command, and the continuation runs on that
                        // context.
                        task.ContinueWith(antecedent =>
                        {
                            if (status)
                            {
                                BasicVisible = false;
                                ConfigSelected = true;
                            }
                            else 
                                BasicVisible = true;
                        }, TaskScheduler.FromCurrentSynchronizationContext());
                    }, param => true
                    );
                }
                return _EnableAdvancedCommand;
            }
        }

        /// <summary>
        /// Reads the stored display type from the level the settings context reports, with the
        /// machine name for Machine, the user name for User and an empty name otherwise. The
        /// context is resolved outside the try, so a failure there propagates to Load and the
        /// constructor.
        /// </summary>
        private void LoadBasicAdvancedSettings()
        {
            SettingsImplementationLevel level = SettingsImplementationLevel.Global;
            String s = "";

            ISettingsContext scx = _Container.Resolve<ISettingsContext>();
            // Read where the settings editor saves it: the context's level, under its name.
            level = scx.ImplementationLevel;
            if (level == SettingsImplementationLevel.Machine) s = scx.MachineName;
            else if (level == SettingsImplementationLevel.User) s = scx.UserName;
            try
            {
                ConfigurationDisplaySettings settings = _Container.Resolve<ConfigurationDisplaySettings>();
                if (settings != null)
                {
                    settings.Load(level, s);
                    // Only the advanced and basic values change BasicVisible; any other display
                    // type leaves its current value.
                    switch (settings.SelectedDisplayType)
                    {
                        case SettingsDisplayTypes.advanced:
                            BasicVisible = false;
                            break;
                        case SettingsDisplayTypes.basic:
                            BasicVisible = true;
                            break;
                    }
                }
            }
            catch (Exception x)
            {
                // Any failure while resolving or loading the display settings shows the advanced
                // view.
                BasicVisible = false;
            }
        }

        /// <summary>
        /// The string payload is not used; resetting Authenticated returns the caption to the plain
        /// title.
        /// </summary>
        private void ClearAuthenticated(String s)
        {
            Authenticated = false;
            SetTitle();
        }

        /// <summary>
        /// Both lists are emptied and then set to null; each null assignment goes through its
        /// property setter and raises change notifications.
        /// </summary>
        public void Dispose()
        {
            if (Items != null)
                Items.Clear();
            if (DatabaseItems != null)
                DatabaseItems.Clear();
            DatabaseItems = null;
            // Setting Items to null raises Items and PELVAVIOVisible, and PELVAVIOVisible then
            // returns false.
            Items = null;
            _EventAggregator.GetEvent<ClearSetupAuthenticationEvent>().Unsubscribe(ClearAuthenticated);
            _EventAggregator.GetEvent<CICLoginProcessedEvent>().Unsubscribe(LoginCompleted);
            this.PropertyChanged -= new PropertyChangedEventHandler(ConfigurationScreenPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// PELVAVIOVisible is re-raised here as well, so bindings refresh when the basic selection
        /// changes.
        /// </summary>
        public bool BasicSelected { get { return _BasicSelected; } set { _BasicSelected = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("PELVAVIOVisible"); } }

        /// <summary>
        /// Switches to the basic view and opens the expire-login popup; BasicVisible and
        /// BasicSelected are set before the popup is published.
        /// </summary>
        public ICommand SupportLogoutCommand
        {
            get
            {
                if (_SupportLogoutCommand == null)
                {
                    _SupportLogoutCommand = new RelayCommand(param =>
                    {
                        BasicVisible = true;
                        BasicSelected = true;
                        ExpireCICLoginPopupViewModel vm = _Container.Resolve<ExpireCICLoginPopupViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    }, param => true
                    );
                }
                return _SupportLogoutCommand;
            }
        }

        /// <summary>
        /// Builds the item list in a fixed order of passes: enable and disable by security, collect
        /// service and settings items, sort, rename and flag, move selected items to the front or
        /// end, mark basic items, then assign Items and load the display type. Later passes match
        /// the names produced by earlier ones, so reordering passes changes which items match.
        /// </summary>
        private void Load()
        {
            string pelvavioConsignmentView = "PELVAVIOConsignmentNumbersPopupViewModel";
            string userProfile = "ProfilesPopupViewModel";
            String basicUserProfile = "BasicConfigPopupViewModel";
            var securityRegistry = _Container.Resolve<IUserSecurityPermissions>();

            var configurationScreenService = _Container.Resolve<IConfigurationScreenService>();

            // Every item is enabled first, then each secured item with IsDiabled set is disabled
            // by KeyName; an exception for one key is swallowed so the loop goes on with the rest.
            configurationScreenService.EnableAll();

            foreach (SecuredItem sitem in securityRegistry.SecuredItems)
            {
                try
                {
                    if (sitem.IsDiabled)
                        configurationScreenService.DisableItem(sitem.KeyName);
                }
                catch (Exception x)
                {
                }
            }

            List<ConfigurationScreenItem> itemList = configurationScreenService.SetupScreens();

            foreach (ConfigurationScreenItem citem in itemList)
            {
                // Spaces become line breaks first and slashes become spaces second, so
                // "Data/Source Setup" becomes "Data/Source\nSetup" and then "Data Source\nSetup".
                // Items added from settings collections below are not transformed and keep their
                // spaces.
                citem.Name = citem.Name.Replace(" ", "\n").Replace("/", " ");
            }
            ConfigurationScreenItem advancedItem = new ConfigurationScreenItem() { Basic = true, Name = "Advanced", Enabled = true, SecurityKey = _advanced, EventGUID = _advanced, ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/Lock30.png" };

            String load = "";

            try
            {
                // A failure inside one collection is caught per item so the remaining collections
                // are still added; a failure of ResolveAll itself skips them all and keeps only
                // the service items.
                IEnumerable<ISettingsCollection> items = _Container.ResolveAll<ISettingsCollection>();
                foreach (ISettingsCollection itm in items)
                {
                    try
                    {
                        // Collections with CustomSetupScreen set are left out here.
                        if (!itm.CustomSetupScreen)
                        {
                            ConfigurationScreenItem newitm = new ConfigurationScreenItem();
                            newitm.Name = itm.ModuleName;
                            // ViewModelType is the collection's own concrete type, so ClickCommand
                            // later resolves that type for these items.
                            newitm.ViewModelType = itm.GetType();
                            if (itm.ImagePackPath == null || itm.ImagePackPath.Trim() == "")
                                newitm.ImagePackPath = "/PriraVik.Desktop.Client;component/Views/Images/SettingIcon.png";
                            else
                                newitm.ImagePackPath = itm.ImagePackPath;
                            // Only an exact name match marks the menu options entry as advanced
                            // and restricted, which makes ClickCommand ask for a password unless
                            // already authenticated. The test check is case-insensitive, so "fsq
                            // test x" also sets Testing.
                            if (newitm.Name == "Configuration Menu Options")
                            {
                                newitm.Advanced = true;
                                newitm.PriraVikRestricted = true;
                            }
                            else if (newitm.Name.ToUpper().Contains("FSQ TEST"))
                            {
                                newitm.Testing = true;
                            }
                            itemList.Add(newitm);
                        }
                    }
                    catch (Exception x)
                    {
                        load = x.Message;
                    }
                }
            }
            catch (Exception x)
            {
                load = x.Message;
            }
            // The sort uses the default string comparer on names that already contain line breaks,
            // and the moves below then override this order for selected items.
            itemList = itemList.OrderBy(k => k.Name).ToList();

            int intx = 0;
            intx = itemList.Count(k => k.Integration);
            foreach (ConfigurationScreenItem itm in itemList)
            {
                // The switch key is lower-cased with line breaks turned back into spaces, so
                // "Pick\nTicket\nDesigner" matches "pick ticket designer". Renamed items get names
                // with spaces, and the exact-name lookups below compare against the names as they
                // stand after this loop.
                switch (itm.Name.ToLower().Replace("\n", " "))
                {
                    case "pick ticket designer":
                    case "integration custom modules":
                        itm.Integration = true;
                        break;
                    case "integration":
                        itm.Integration = true;
                        itm.Name = "Default Integration";
                        break;
                    case "manage data source translations":
                        itm.Name = "Data Source Translations";
                        break;
                    case "manage text translations":
                        itm.Name = "Text Translations";
                        break;
                    case "c# link modules":
                        itm.Name = "Custom Modules";
                        break;
                    case "online catalog setup":
                    case "security":
                    case "authentication":
                    case "repository builder module":
                        itm.Advanced = true;
                        break;
                    case "database copy":
                        itm.Database = true;
                        break;
                    case "logging":
                        itm.Testing = true;
                        break;
                    case "c# development modules":
                        itm.Name = "Development Modules";
                        break;
                    case "printers":
                        itm.Name = "Printer Setup";
                        break;
                    case "build installer":
                        itm.Name = "Mass Installer";
                        break;
                    case "module versions":
                        itm.Name = "Installed Modules";
                        break;
                    case "data sources":
                        itm.Name = "Data Connection Manager";
                        break;
                    case "link":
                        itm.Name = "Link Profiles";
                        break;
                    case "license agreements":
                        itm.Name = "End-User License Agreements";
                        break;
                    case "database connection":
                        itm.Name = "Toolbox Database";
                        break;
                }
                // The peripherals check is case-insensitive, so both "Scale Setup" and "Floor
                // scale" are flagged.
                if (itm.Name.ToLower().Contains("scale"))
                {
                    itm.Peripherals = true;
                }
            }
            // Moves the item named exactly "Link" to the front. First throws when nothing matches,
            // and the empty catch leaves the list as it is; the same holds for each lookup block
            // below.
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name == "Link");
                itemList.Remove(itm);
                itemList.Insert(0, itm);
            }
            catch (Exception x)
            {
            }
            // Each found item is removed and appended in turn, so the present items end the list
            // in this order: Custom Modules, Toolbox Backup, Toolbox Restore, Toolbox Database,
            // Database Updates, Database Console.
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name == "Custom Modules");
                itemList.Remove(itm);
                itemList.Add(itm);
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name == "Toolbox\nBackup");
                itm.Basic = true;
                itemList.Remove(itm);
                itemList.Add(itm);
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name == "Toolbox\nRestore");
                itm.Basic = true;
                itemList.Remove(itm);
                itemList.Add(itm);
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name == "Toolbox\nDatabase");
                itemList.Remove(itm);
                itemList.Add(itm);
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name == "Database\nUpdates");
                itemList.Remove(itm);
                itemList.Add(itm);
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name == "Database\nConsole");
                itemList.Remove(itm);
                itemList.Add(itm);
            }
            catch (Exception x)
            {
            }
            // Any item the service flagged as a simple screen also shows in the basic view.
            foreach (ConfigurationScreenItem itm in itemList)
            {
                if (itm.SimpleScreen)
                    itm.Basic = true;
            }
            // First marks only the first matching item, and Contains is case-sensitive, so
            // "Application Update" matches but "application update" does not. This holds for each
            // Basic block below.
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Application") && k.Name.Contains("Update"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Sender"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Configuration") && k.Name.Contains("Password"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            // Unlike the earlier lower-case peripherals check, this test is case-sensitive, and
            // only the first name containing "Scale" is marked basic.
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Scale"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Customer") && k.Name.Contains("Tools"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("End-User"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Startup"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Installer"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Printer") && k.Name.Contains("Setup"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Add") && k.Name.Contains("Account"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.Name.Contains("Third") && k.Name.Contains("Account"));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }
            // Both profile items share one try, so if the advanced profile is not found the basic
            // profile is neither marked nor renamed. Any exception, including one raised while
            // testing an item's ViewModelType, ends the block.
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.ViewModelType.ToString().Contains(userProfile));
                itm.Basic = true;
                itm.Name = "Advanced\nUser\nProfile";
                ConfigurationScreenItem itm1 = itemList.First(k => k.ViewModelType.ToString().Contains(basicUserProfile));
                itm1.Basic = true;
                itm1.Name = "Basic\nUser\nProfile";
            }
            catch (Exception x)
            {
            }
            try
            {
                ConfigurationScreenItem itm = itemList.First(k => k.ViewModelType.ToString().Contains(pelvavioConsignmentView));
                itm.Basic = true;
            }
            catch (Exception x)
            {
            }

            // Assigning Items raises change notifications for Items and PELVAVIOVisible. The stored
            // display type is then applied and sets BasicVisible.
            Items = itemList;
            LoadBasicAdvancedSettings();
        }

        /// <summary>
        /// Every assignment rebuilds the caption through SetTitle.
        /// </summary>
        public bool Authenticated
        {
            get
            {
                return _Authenticated;
            }
            set
            {
                _Authenticated = value;
                SetTitle();
            }
        }

        /// <summary>
        /// With authentication the caption becomes "Application Configuration -  PriraVik
        /// Authenticated Personnel", with two spaces after the dash; without it, only the title.
        /// </summary>
        private void SetTitle()
        {
            if (_Authenticated)
            {
                Caption = _Title + " -  PriraVik Authenticated Personnel";
            }
            else
                Caption = _Title;
        }

        /// <summary>
        /// Created once on first read. The parameter must be a ConfigurationScreenItem; null or any
        /// other type does nothing.
        /// </summary>
        public ICommand ClickCommand
        {
            get
            {
                if (_ClickCommand == null)
                {
                    _ClickCommand = new RelayCommand(param =>
                    {
                        if (param != null && param is ConfigurationScreenItem)
                        {
                            ConfigurationScreenItem item = (ConfigurationScreenItem)param;

                            // status is captured by both worker handlers; it is written in DoWork
                            // and read in RunWorkerCompleted, which runs only after DoWork ends.
                            bool status = false;

                            // The Advanced entry is recognised by its marker EventGUID and runs
                            // the advanced-view password flow instead of opening a screen.
                            if (item.EventGUID == _advanced)
                            {
                                EnableAdvancedCommand.Execute(null);
                            }
                            else
                            {
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;
                                worker.DoWork += (s, args) =>
                                {
                                    // Unrestricted items and an already authenticated session pass
                                    // without a prompt; otherwise the password box is shown from
                                    // the worker thread, and any exception counts as a failed
                                    // check.
                                    if (!item.PriraVikRestricted || _Authenticated)
                                    {
                                        status = true;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            var vm = _Container.Resolve<ICICPasswordBoxService>();
                                            status = vm.Show();
                                        }
                                        catch(Exception x)
                                        {
                                            status = false;
                                        }
                                        if(status)
                                        {
                                            // A successful prompt sets Authenticated on the worker
                                            // thread, which updates Caption through SetTitle and
                                            // skips the prompt for later restricted items.
                                            Authenticated = true;
                                        }
                                    }
                                };
                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    // A failed check opens nothing and leaves the panel as it is.
                                    if (status)
                                    {
                                        // A non-empty EventGUID is published for another handler
                                        // to open the screen; ViewModelType is resolved only when
                                        // the GUID is null or empty.
                                        if (item.EventGUID != null && item.EventGUID.Length > 0)
                                            _EventAggregator.GetEvent<OpenConfigurationItemEvent>().Publish(item.EventGUID);
                                        else
                                        {
                                            Object view = _Container.Resolve(item.ViewModelType);
                                            // The type checks run in this order, so a resolved
                                            // object that derives from PopupViewModelBase opens as
                                            // a popup even if it also implements IViewModel or
                                            // ISettingsCollection.
                                            if (view is PopupViewModelBase)
                                            {
                                                PopupViewModelBase pview = (PopupViewModelBase)view;
                                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(pview);
                                            }
                                            else
                                            {
                                                if (view is IViewModel)
                                                {
                                                    IViewModel vm = (IViewModel)view;
                                                    IApplicationCommands applicationCommands = _Container.Resolve<IApplicationCommands>();
                                                    applicationCommands.OpenView(vm.Caption, vm.GetType());
                                                    // The panel closes after opening a full view so
                                                    // that view is not covered.
                                                    base.WindowState = PopupWindowState.Minimized;
                                                }
                                                else if (view is ISettingsCollection)
                                                {
                                                    // Settings collections are wrapped in the generic
                                                    // edit popup; items built from ISettingsCollection
                                                    // registrations in Load reach this branch unless
                                                    // their type matches one of the earlier checks.
                                                    SettingEditItemPopupViewModel vm = _Container.Resolve<SettingEditItemPopupViewModel>();
                                                    vm.SettingItem = (ISettingsCollection)view;
                                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                                }
                                                else
                                                {
                                                    // Any other resolved object is published as a legacy
                                                    // sub-screen.
                                                    _EventAggregator.GetEvent<OpenLegacySubScreen>().Publish(view);
                                                }
                                            }
                                        }
                                    }
                                };
                                worker.RunWorkerAsync();
                                
                            }

                        }

                    }, param => true
                        );
                }
                return _ClickCommand;
            }
        }

        /// <summary>
        /// Set to an empty list by the constructor and to null by Dispose; each assignment raises a
        /// DatabaseItems notification.
        /// </summary>
        public List<ConfigurationScreenItem> DatabaseItems { get { return _DatabaseItems; } set { _DatabaseItems = value; OnPropertyChanged("DatabaseItems"); } }

    }
}
