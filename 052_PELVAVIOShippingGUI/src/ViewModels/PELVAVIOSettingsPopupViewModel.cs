/*
 * Builds editable rows for a settings popup from every ITNTConfigurationItem registered in the
 * container, groups them into tabs by tab name and writes them back on save. The constructor
 * subscribes Load to ConfigurationItemsLoaded, publishes ConfigurationItemsReload and then builds
 * the lists directly, so the lists are rebuilt each time the loaded event arrives. When
 * WindowState becomes visible, two background waits of 40 ms and then 500 ms set DrawTabs and
 * publish SetSettingTab with "Open". Save runs on a task: it turns Yes/No texts back into
 * "True"/"False", saves each item, reloads the configuration and reports progress and errors in
 * the notification area. The Save command then hides the popup through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using Unity;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Commands;
using PriraVik.Languages.Resources;

using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Threading.Tasks;
using System.Threading;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// Prism event with a string payload. SetTab publishes it with "Open" once the tabs may be
    /// drawn.
    /// </summary>
    public class SetSettingTab : CompositePresentationEvent<string>
    {
        public SetSettingTab() : base() { }
    }

    /// <summary>
    /// ViewModel for the Settings Popup Screen
    /// </summary>
    public class PELVAVIOSettingsPopupViewModel : PopupViewModelBase, ITNTSettingsPopupViewModel, IViewModel, IDisposable
    {
        #region Containers & Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Gives the current value of each key for display and takes each value on save.
        /// </summary>
        private ITNTConfigurationItems _Config;
        private IDispatcher _Dispatcher;
        private IApplicationCommands _Commands;

        #region Properties

        // Currently Loaded Values
        private List<SettingItem> _Values;

        /// <summary>
        /// Flat list of every setting in name order, including settings without a tab.
        /// LoadControlList replaces it as a whole instead of changing it in place.
        /// </summary>
        public List<SettingItem> Values
        {
            get { return _Values; }
            set
            {
                _Values = value;
                OnPropertyChanged("Values");
            }
        }

        /// <summary>
        /// Keyed by trimmed tab name. Save walks this dictionary, not Values, so a setting with an
        /// empty tab name is displayed but never saved.
        /// </summary>
        private Dictionary<string, List<SettingItem>> _GroupSettings;

        // Settings Objects for each Type
        public Dictionary<string, List<SettingItem>> GroupSettings
        {
            get { return _GroupSettings; }
            set
            {
                _GroupSettings = value;
                OnPropertyChanged("GroupSettings");
            }
        }

        private Dictionary<bool, string> _YesNo;

        /// <summary>
        /// List of all possible Bool options.  
        /// </summary>
        public Dictionary<bool, string> YesNo
        {
            get { return _YesNo; }
            set
            {
                _YesNo = value;
                OnPropertyChanged("YesNo");
            }
        }

        #endregion Properties

        #endregion Containers & Variables

        #region Constructor

        public PELVAVIOSettingsPopupViewModel(
            PELVAVIO.Shipping.GUI.Views.ITNTSettingsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) :
            base(view, container, PriraVik.Languages.Resources.Resources.SettingsScreen, "PELVAVIO Shipping", "PELVAVIO_SETTINGS_SCREEN", PopupWindowState.Hidden)            
        {

            base.Container = container;

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Resolved once here. Cancel uses it to change WindowState from the Save continuation.
            _Dispatcher = _Container.Resolve<IDispatcher>();



            #region Loading Support Objects

            Dictionary<bool, string> yesNo = new Dictionary<bool, string>();
            yesNo.Add(true, PriraVik.Languages.Resources.Resources.Yes);
            yesNo.Add(false, PriraVik.Languages.Resources.Resources.No);

            #endregion

            _Config = _Container.Resolve<ITNTConfigurationItems>();
            Values = new List<SettingItem>();

            // The subscription comes before the publish, so a loaded event raised while the reload
            // runs already reaches Load. LoadControlList is also called directly, so the lists
            // exist even if no loaded event arrives.
            _EventAggregator.GetEvent<BusinessObjects.Events.ConfigurationItemsLoaded>().Subscribe(Load);
            _EventAggregator.GetEvent<BusinessObjects.Events.ConfigurationItemsReload>().Publish("Load Settings");
            FocusSave = false;
            LoadControlList();
            // Needed by Save for notification-area messages.
            _Commands = _Container.Resolve<IApplicationCommands>();
            // Tabs are not drawn until the popup is first shown. TabIndex starts at 1.
            DrawTabs = false;
            TabIndex = 1;
            // Hooked last, so property changes raised earlier in the constructor reach no handler
            // here.
            PropertyChanged += PELVAVIOSettingsPopupViewModel_PropertyChanged;
        }

        private int _TabIndex;

        public int TabIndex
        {
            get { return _TabIndex; }
            set { _TabIndex = value; OnPropertyChanged("TabIndex"); }
        }


        /// <summary>
        /// Reacts only when WindowState becomes Visible. Hiding does nothing, and DrawTabs stays
        /// true after the first show.
        /// </summary>
        void PELVAVIOSettingsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Visible)
                {
                    SetVisible();
                }
            }
        }

        /// <summary>
        /// The 40 ms sleep runs off the calling thread. BackgroundWorker raises RunWorkerCompleted
        /// on the synchronization context captured at start, which is the UI thread when started
        /// from it. That is where DrawTabs is set and SetTab begins.
        /// </summary>
        void SetVisible()
        {
            BackgroundWorker t = new BackgroundWorker();
            t.WorkerReportsProgress = true;
            t.WorkerSupportsCancellation = false;
            t.DoWork += (s, args) => { System.Threading.Thread.Sleep(40); };
            t.RunWorkerCompleted += (s, args) => { DrawTabs = true; SetTab(); };
            t.RunWorkerAsync();
        }


        /// <summary>
        /// A second wait of 500 ms, so the "Open" event comes at least about 540 ms after the popup
        /// becomes visible.
        /// </summary>
        void SetTab()
        {
            BackgroundWorker t = new BackgroundWorker();
            t.WorkerReportsProgress = true;
            t.WorkerSupportsCancellation = false;
            t.DoWork += (s, args) => { System.Threading.Thread.Sleep(500); };
            t.RunWorkerCompleted += (s, args) => { DrawTabs = true; _EventAggregator.GetEvent<SetSettingTab>().Publish("Open"); };
            t.RunWorkerAsync();
        }

        private bool _DrawTabs;

        public bool DrawTabs
        {
            get { return _DrawTabs; }
            set { _DrawTabs = value; OnPropertyChanged("DrawTabs"); }
        }

        private bool _FocusSave;

        public bool FocusSave
        {
            get { return _FocusSave; }
            set { _FocusSave = value; OnPropertyChanged("FocusSave"); }
        }

        #endregion Constructor

        #region Load Controls & Data

        /// <summary>
        /// Resolves all configuration items, creates one empty group per tab name and turns each
        /// item, in name order, into a SettingItem. It then adds the item to its tab unless that
        /// tab already has its key, and finally publishes sorted copies of the groups and the flat
        /// list.
        /// </summary>
        private void LoadControlList()
        {
            List<SettingItem> UIList = new List<SettingItem>();
            IEnumerable<ITNTConfigurationItem> Config = _Container.ResolveAll<ITNTConfigurationItem>();
            Dictionary<string, List<SettingItem>> Groups = new Dictionary<string, List<SettingItem>>();

            #region Create Group Keys
            // Null tab names are dropped here. Distinct runs before Trim, so "Ship" and " Ship"
            // both reach the loop and the ContainsKey check merges them into one key.
            List<string> keys = Config.Select(k => k.TabName).Where(k => k != null).Distinct().ToList();
            keys.Sort();
            foreach (string key in keys)
            {
                string k = key.Trim();
                if (!Groups.ContainsKey(k))
                {
                    Groups.Add(k, new List<SettingItem>());
                }
            }
            #endregion

            foreach (var setting in Config.OrderBy(k => k.Name))
            {
                ITNTConfigurationItem propConfig = setting;
                // Configure
                SettingItem item = new SettingItem();
                // Uses the localized name when the resource exists, otherwise the item's own name,
                // trimmed.
                item.Name = GetName(setting.LocalizedNameKey, setting.Name);
                item.Encrypted = setting.Encrypted;
                item.Value = _Config.GetValue(setting.Key).ToString();
                item.ItemType = setting.ValueType;
                item.Key = setting.Key;
                #region Display from UI

                // Each enum value is offered as a choice. Distinct drops repeats where two enum
                // names share one numeric value.
                if (setting.ValueType.IsEnum)
                {
                    item.ResolveENUM = true;
                    List<object> eoList = new List<object>();
                    foreach (var eo in Enum.GetValues(setting.ValueType).Cast<object>().Distinct())
                    {
                        eoList.Add(eo);
                    }
                    item.EnumValues = eoList;
                }
                else if (item.ItemType == typeof(bool))
                {
                    // The stored text is upper-cased and trimmed: "true", " yes ", "1" and "y"
                    // show as the localized Yes, and anything else, including an empty value,
                    // shows as No.
                    string bTest = _Config.GetValue(setting.Key).ToString().ToUpper().Trim();
                    if (bTest == "TRUE" || bTest == "YES" || bTest == "1" || bTest == "Y")
                        item.Value = PriraVik.Languages.Resources.Resources.Yes;
                    else
                        item.Value = PriraVik.Languages.Resources.Resources.No;
                    item.AllowedValues = new[] { PriraVik.Languages.Resources.Resources.Yes, PriraVik.Languages.Resources.Resources.No };
                }
                else if (setting.TextVisible == HiddenValue.HiddenField)
                {
                    item.HiddenField = true;
                }
                #endregion
                UIList.Add(item);

                // Add Settings to the appropriate lists
                if (!string.IsNullOrEmpty(setting.TabName))
                {
                    if (Groups.ContainsKey(setting.TabName.Trim()))
                    {
                        var OldItem = Groups.First(k => k.Key == setting.TabName.Trim()).Value;
                        // Within one tab, a second setting with the same Key is skipped, so the
                        // first one in name order wins.
                        if (OldItem.Count(k => k.Key == item.Key) < 1)
                            Groups[setting.TabName.Trim()].Add(item);
                    }
                    else
                    {
                        Groups.Add(setting.TabName.Trim(), new List<SettingItem>());
                        var OldItem = Groups.First(k => k.Key == setting.TabName.Trim()).Value;
                        if (OldItem.Count(k => k.Key == item.Key) < 1)
                            Groups[setting.TabName.Trim()].Add(item);
                    }
                }
            }
            // The setter raises PropertyChanged when the empty dictionary is assigned. The Add
            // calls that follow raise no notification of their own.
            GroupSettings = new Dictionary<string, List<SettingItem>>();
            foreach (var pair in Groups.OrderBy(k => k.Key))
            {
                GroupSettings.Add(pair.Key, pair.Value.OrderBy(k => k.Name).ToList());
            }
            Values = UIList;


        }

        /// <summary>
        /// Looks the key up in the resource strings with a new ResourceManager on each call. It
        /// falls back to the trimmed existing name, or "" when that is null, if the lookup returns
        /// nothing or throws, for example on a null key.
        /// </summary>
        private string GetName(string key, string ExistingName)
        {
            try
            {
                Type TranslationWrapper = typeof(PriraVik.Languages.Resources.Resources);
                System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(TranslationWrapper.FullName, TranslationWrapper.Assembly);
                string translateName = resourceMan.GetString(key);
                if (string.IsNullOrEmpty(translateName)) return (ExistingName ?? "").Trim();
                return translateName.Trim();
            }
            catch (Exception)
            {
                return (ExistingName ?? "").Trim();
            }
        }


        /// <summary>
        /// The lookup key is the enum type name, an underscore and the member name, so member X of
        /// type T looks up "T_X". The two special-service enums borrow the SpecialServiceTypes
        /// prefix. The plain member name is returned when there is no entry or the lookup throws.
        /// </summary>
        public static string GetEnumDescription(Enum e)
        {
            try
            {
                Type t = e.GetType();
                if (t == typeof(PELVAVIO.Shipping.BusinessObjects.Enums.DeliverBySpecialServiceOptions) || t == typeof(PELVAVIO.Shipping.BusinessObjects.Enums.HazardousSpecialServiceTypes))
                {
                    t = typeof(PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes);
                }
                string key = t.Name + "_" + e.ToString();
                Type TranslationWrapper = typeof(PriraVik.Languages.Resources.Resources);
                System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(TranslationWrapper.FullName, TranslationWrapper.Assembly);
                string translateName = resourceMan.GetString(key);
                if (string.IsNullOrEmpty(translateName)) return e.ToString();
                return translateName.Trim();
            }
            catch (Exception)
            {
                return e.ToString();
            }
        }

        #endregion Load Controls & Data

        #region Page Events

        public void Dispose()
        {
        }

        #endregion Page Events

        #region Commands

        /// <summary>
        /// The payload string is ignored. With Prism's default subscription this runs on the thread
        /// that publishes the event.
        /// </summary>
        private void Load(string s1)
        {
            LoadControlList();
        }

        private void Save(bool exit = false)
        {
            // Posted on the calling thread before any work starts. Later messages come from the
            // task.
            _Commands.NotificationAreaMessage(PriraVik.Languages.Resources.Resources.SavingValues, true);
            Exception exOutput = null;
            // Runs on the thread pool. exOutput is captured by both lambdas and read by the
            // continuation only after this body has finished.
            Task.Run(() =>
            {
                try
                {
                    string errors = "";
                    int saveCount = 0;
                    foreach (KeyValuePair<string, List<SettingItem>> group in GroupSettings)
                    {
                        foreach (SettingItem si in group.Value)
                        {
                            // Bool items are converted back: only an exact match of the localized
                            // Yes becomes "True", and anything else becomes "False". These are the
                            // same SettingItem objects as in Values, so the view now holds
                            // "True"/"False" until the next load.
                            if (si.ItemType == typeof(bool))
                            {
                                if (si.Value == Resources.Yes) { si.Value = true.ToString(); }
                                else { si.Value = false.ToString(); }
                            }
                            // A separate try for each item, so one failing key is recorded and the
                            // rest are still saved.
                            try
                            {
                                _Config.SaveValue(si.Key, si.Value);
                                saveCount++;
                                 _Commands.NotificationAreaMessage(Resources.SavingValues + ": " + si.Name + " #" + saveCount.ToString(), false);
                            }
                            catch (Exception e)
                            {
                                errors += "Key: " + si.Key + " could not save. " + e.Message + Environment.NewLine;
                            }

                        }
                    }

                    // A null resource string is sent as "".
                    _Commands.NotificationAreaMessage(PriraVik.Languages.Resources.Resources.Loading_Items ?? "", false);
                    _Config.LoadValues();
                    // Per-key failures are joined into one exception, so the continuation handles
                    // them the same way as an exception from the whole block.
                    if (errors != "") exOutput = new Exception(errors);
                }
                catch (Exception e) { exOutput = e; }

            }).ContinueWith(antecedent =>
            {
                // The outer catch keeps the task from faulting, so this continuation runs even
                // after errors. With exit set, the popup is hidden whether or not errors occurred.
                if (exit) Cancel();
                if (exOutput != null)
                {
                    string s = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(s + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Information);
                }
                // Shows the error text, or "" to replace the last progress message after a clean
                // save.
                _Commands.NotificationAreaMessage(exOutput != null ? exOutput.Message : "", false);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Goes through the dispatcher so it also works when called from the task continuation.
        /// Nothing is reloaded here, so edits stay in the SettingItem objects until the next load.
        /// </summary>
        private void Cancel()
        {
            _Dispatcher.BeginInvoke(new Action(() =>
            {
                WindowState = PopupWindowState.Hidden;
            }), null);
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param => this.Cancel(), param => true);
                }

                return _CancelCommand;
            }
        }


        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Always saves with exit set to true, so the popup closes after every save.
                    // FocusSave is set back to false only in the constructor.
                    _SaveCommand = new RelayCommand(param =>
                    {
                        FocusSave = true;
                        Save(true);
                    }
                    , param => true);
                }

                return _SaveCommand;
            }
        }

        #endregion Commands


    }
}
