/*
 * Manages the list of configured EDI drop providers in a popup where the user can add, edit, test,
 * delete and save them. The constructor loads the stored list into Settings through the settings
 * provider. Add and Edit fill the ToSave* editor fields with a provider instance resolved from the
 * container and one EDISetting row per declared setting item. Update turns those fields into an
 * EDIProviderSettings through Setsz, clutters encrypted values, and inserts or replaces the entry
 * by UniqueID. Save writes the whole list back, and Test saves first, then runs the provider test
 * in the background and reports the result on the UI thread. EDISetting wraps one
 * DropProviderSetting with an editable Value and file and folder pickers.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Views;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Media.Animation;

namespace PELVAVIO.Shipping.GUI.ViewModels {
    /// <summary>
    /// The base receives PopupWindowState.Closed, so the popup starts closed until something opens
    /// it.
    /// </summary>
    public class EDIDropConfigurationPopupViewModel : PopupViewModelBase, IEDIDropConfigurationPopupViewModel {
        #region "Declarations"

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Resolved from the container in the constructor. It supplies the stored list, persists
        /// it, and clutters and uncutters encrypted setting values.
        /// </summary>
        private IEDISettingsProvider _EDISettingProvider;
        private IApplicationCommands _Commands;
        /// <summary>
        /// Used by Test to bring the background test result back to the UI thread before showing a
        /// message.
        /// </summary>
        private IDispatcher _Dispatcher;
        private ObservableCollection<EDIProviderSettings> _Settings;
        
        #endregion

        #region "Properties"

        /// <summary>
        /// Configured Settings list
        /// </summary>
        public ObservableCollection<EDIProviderSettings> Settings
        {
            // Update assigns null and then the same collection here, so bindings re-read the list
            // after an entry is changed in place.
            get { return _Settings; }
            set { _Settings = value; 
                OnPropertyChanged("Settings"); }

        }


        /// <summary>
        /// These are the editor rows for the provider being added or edited. Add, Edit and Clear
        /// replace the whole list rather than change it, so the property change fires.
        /// </summary>
        private List<EDISetting> _ToSaveSettings;
        public List<EDISetting> ToSaveSettings {
            get { return _ToSaveSettings; }
            set { _ToSaveSettings = value; OnPropertyChanged("ToSaveSettings"); }
        }

        /// <summary>
        /// This is the provider chosen as a template in the drop-down. Add resolves a new instance
        /// of its runtime type and does not edit this instance.
        /// </summary>
        private IDropProvider _SelectedDropProviderType;
        public IDropProvider SelectedDropProviderType
        {
            get { 
                return _SelectedDropProviderType;
            }
            set
            {
                _SelectedDropProviderType = value; OnPropertyChanged("SelectedDropProviderType");
            }
        }

        /// <summary>
        /// Filled once in the constructor. If resolving the providers throws, it is an empty list.
        /// </summary>
        private List<IDropProvider> _DropProviderTypes;
        public List<IDropProvider> DropProviderTypes
        {
            get { 
                return _DropProviderTypes; 
            }
            set { _DropProviderTypes = value; OnPropertyChanged("DropProviderTypes"); }
        }

        /// <summary>
        /// Shows the editor panel. Only the ToSaveType setter drives it.
        /// </summary>
        private bool _EditVisible;
        public bool EditVisible
        {
            get { return _EditVisible; }
            set { _EditVisible = value; OnPropertyChanged("EditVisible"); }
        }

        private IDropProvider _ToSave;
        public IDropProvider ToSaveType
        {
            get { 
                return _ToSave;
            }
            set
            {
                _ToSave = value; 
                OnPropertyChanged("ToSaveType");
                // A null provider hides the editor and any other value shows it, so Clear and a
                // failed Add both hide it.
                if (value == null)
                {
                    EditVisible = false;
                }
                else
                {
                    EditVisible = true;
                }
            }
        }

        private string _ToSaveDescription;
        public string ToSaveDescription
        {
            get { return _ToSaveDescription; }
            set { _ToSaveDescription = value; OnPropertyChanged("ToSaveDescription"); }
        }

        /// <summary>
        /// This ID is how Update decides between replacing and adding. Add gives it a new GUID,
        /// Edit copies the existing entry's ID, and Clear blanks it.
        /// </summary>
        private string _ToSaveUniqueID;
        public string ToSaveUniqueID
        {
            get
            {
                return _ToSaveUniqueID;
            }
            set
            {
                _ToSaveUniqueID = value;
                OnPropertyChanged("ToSaveUniqueID");
            }
        }
        #endregion

        #region "Utilities"

        /// <summary>
        /// Resets the editor. Setting ToSaveType to null also hides the editor through EditVisible.
        /// </summary>
        private void Clear()
        {
            this.ToSaveUniqueID = "";
            this.ToSaveType = null;
            this.ToSaveSettings = new List<EDISetting>();
            this.ToSaveDescription = "";
        }

        /// <summary>
        /// Builds a storable entry from the editor fields. ToSaveType must be set, because the full
        /// name of its runtime type becomes ProviderType.
        /// </summary>
        private EDIProviderSettings Setsz
        {
            get
            {
                var r = new EDIProviderSettings();
                r.Description = ToSaveDescription;
                // Edit turns this full type name back into a type through GetTypes.ReturnType.
                r.ProviderType = this.ToSaveType.GetType().FullName;
                r.Settings = new List<PELVAVIOKeyValuePair>();
                r.UniqueID = this.ToSaveUniqueID;
                if (ToSaveSettings != null)
                {
                    foreach (var w in ToSaveSettings)
                    {
                        // Encrypted values are trimmed and then passed through Clutter. Edit
                        // reverses this with UnClutter when the entry is reopened.
                        if (w.Encrypted)
                        {
                            string encrypt = (w.Value ?? "").ToString().Trim();
                            string encripted = _EDISettingProvider.Clutter(encrypt);
                            // The first row with a given key wins. For example, with two rows
                            // keyed "A" holding "x" and "y", only "x" is stored.
                            if (r.Settings.Where(k1 => k1.Key == w.Key).Count() < 1)
                                r.Settings.Add(new PELVAVIOKeyValuePair(w.Key, encripted));
                        }
                        else
                        {
                            // A null value becomes "". Any other value is stored as its trimmed
                            // ToString. For example, a Boolean true becomes "True", which Edit
                            // reads back as true after upper-casing.
                            string value = "";
                            if (w.Value!=null) value=w.Value.ToString().Trim();
                            if (r.Settings.Where(k1 => k1.Key == w.Key).Count() < 1)
                                r.Settings.Add(new PELVAVIOKeyValuePair(w.Key, value));
                        }
                    }
                }
                
                return r;
            }
        }

        /// <summary>
        /// Commits the editor to the in-memory list only, and Save must still persist it. When a
        /// required value is missing it returns early, and the editor keeps its contents so the
        /// user can complete them.
        /// </summary>
        private void Update()
        {
            if (this.Settings==null) this.Settings = new ObservableCollection<EDIProviderSettings>();
            var w = Setsz;
            string p = w.ProviderType;
            string desc = w.Description.Trim();

            string s = "";
            // Matching uses Contains, so the first key that contains FOLDER_PATH anywhere is used.
            // The same applies to the type-name checks below.
            var kvp = w.Settings.FirstOrDefault(kvp1 => kvp1.Key.Contains("FOLDER_PATH"));
            // For a file drop provider, a missing or blank folder path stops the update. Otherwise
            // the folder path, for example "C:\Drop\Out", replaces the typed description.
            if (p.Contains("FileDropProvider"))
            {
                s = (kvp == null ? "" : kvp.Value.Trim());
                if (s == "")
                {
                    return;
                }
                else
                {
                    if (s != "")
                        w.Description = s;
                }
                
            }

            string loc = "";
            if (p.Contains("Seeburger") || p.Contains("PriravikNet"))
            {
                kvp = w.Settings.FirstOrDefault(kvp1 => kvp1.Key.Contains("PROD-TEST"));
                s = (kvp == null ? "" : kvp.Value);
                // For both matching provider types s is forced to "Production", so the stored
                // PROD-TEST value does not reach the description.
                s = (p.Contains("PriravikNet") || p.Contains("Seeburger")) ? "Production" : s;
                if (s == "")
                {
                    return;
                }

                // Either location key is accepted. If it is missing or empty, the update stops
                // without changing the list.
                kvp = w.Settings.FirstOrDefault(kvp1 => kvp1.Key.Contains("Seeburger-Location") || kvp1.Key.Contains("PriraVikNet-Location"));
                loc = (kvp == null ? "" : kvp.Value);
                if (loc == "")
                {
                    return;
                }


                // For example, location "Hub1" gives the description "Hub1 - Production".
                w.Description = loc + " - " + s;
            }

            // An existing entry with the same UniqueID is updated in place, and it keeps its
            // original ProviderType. Otherwise the built entry is appended.
            if (Settings.Where(k => k.UniqueID == this.ToSaveUniqueID).Count() > 0)
            {
                var r = Settings.FirstOrDefault(k => k.UniqueID == ToSaveUniqueID);
                r.Description = w.Description;
                r.Settings = w.Settings;
                // Editing r in place adds or removes no items, so the collection raises no change
                // by itself. Reassigning the property forces bound views to refresh.
                var s1 = Settings;
                this.Settings = null;
                this.Settings = s1;
            }
            else
            {
                Settings.Add(w);
            }
            // The editor is cleared only after a successful insert or replace.
            Clear();
        }

       /// <summary>
       /// Closes the popup and writes nothing to the settings provider.
       /// </summary>
       private void Cancel()
        {
            WindowState = PopupWindowState.Closed;
        }

        /// <summary>
        /// Persists the full list. Delete and Test pass false so the popup stays open. On failure a
        /// message is shown and the window stays open.
        /// </summary>
        private void Save(Boolean exit = true)
        {
            try
            {
                _EDISettingProvider.Save(Settings.ToList());
                if (exit)
                    WindowState = PopupWindowState.Closed;
                
            }
            catch (Exception ex)
            {
                _Commands.DisplayMessage("Error saving EDI", ex.Message);
            }
        }

        /// <summary>
        /// Saves right after removing the entry. A null or unknown entry still triggers a save of
        /// the current list, and the editor is always cleared.
        /// </summary>
        private void Delete(EDIProviderSettings p)
        {
            if (p != null)
            {
                if (Settings.Contains(p))
                {
                    Settings.Remove(p);
                }
            }

            Save(false);
            Clear();
        }

        /// <summary>
        /// With no provider selected, the editor gets a new ID but a null provider, so it stays
        /// hidden.
        /// </summary>
        private void Add()
        {
            if (this.SelectedDropProviderType == null)
            {
                this.ToSaveUniqueID = Guid.NewGuid().ToString();
                this.ToSaveType = null;
                this.ToSaveSettings = new List<EDISetting>();
                this.ToSaveDescription = "";
                return;
            }
            
            var t = this.SelectedDropProviderType.GetType();
            // Clear blanks the ID, so it must run before the new GUID is assigned.
            Clear();
            this.ToSaveUniqueID = Guid.NewGuid().ToString();
            this.ToSaveType = (IDropProvider)this.Container.Resolve(t);
            this.ToSaveDescription = "";
            List<EDISetting> toSaveSettings = new List<EDISetting>();
            //properties
            if (ToSaveType != null)
            {
                // There is one row per non-null settings item, sorted by Name. Values start as
                // null, so the EDISetting constructor supplies defaults.
                foreach (var k in ToSaveType.SettingsItems.OrderBy(k => k.Name))
                {
                    if (k != null)
                        toSaveSettings.Add(new EDISetting(k, null));
                }
            }
            this.ToSaveSettings = toSaveSettings;

        }

        /// <summary>
        /// Only entries present in Settings can be edited. Rows are rebuilt from the provider's
        /// current SettingsItems. Stored keys the provider no longer declares do not appear and are
        /// dropped on the next Update, and newly declared items get defaults.
        /// </summary>
        private void Edit(EDIProviderSettings p)
        {
            if (p!=null)
            {
                if (Settings.Contains(p))
                {
                    var t = PriraVik.Client.Infrastructure.GetTypes.ReturnType(p.ProviderType);
                    Clear();
                    this.ToSaveUniqueID = p.UniqueID;
                    this.ToSaveType = (IDropProvider)this.Container.Resolve(t);
                    this.ToSaveDescription = p.Description;


                    List<EDISetting> toSaveSettings = new List<EDISetting>();
                    //add Settings
                    if (ToSaveType != null)
                    {
                        foreach (var k in ToSaveType.SettingsItems.OrderBy(k => k.Name))
                        {
                            if (k != null)
                            {
                                object o = null;
                                // Stored values are matched by key. If no stored value exists, o
                                // stays null and the EDISetting constructor default applies.
                                if (p.Settings.Where(k1 => k1.Key == k.Key).Count() > 0)
                                {
                                    PELVAVIOKeyValuePair w = p.Settings.First(k1 => k1.Key == k.Key);
                                    // A stored name that does not parse as the enum leaves the
                                    // value null.
                                    if (k.SettingType.IsEnum)
                                    {
                                        try
                                        {
                                            o = Enum.Parse(k.SettingType, w.Value);
                                        }
                                        catch (Exception ex)
                                        {
                                            
                                        }
                                    }
                                    else if (k.SettingType == typeof(Boolean))
                                    {
                                        // After trimming and upper-casing, "T", "1" and "TRUE"
                                        // mean true. Anything else, including a null value, means
                                        // false.
                                        string sBool = (w.Value ?? "").Trim().ToUpper();
                                        if (sBool == "T" || sBool == "1" || sBool == "TRUE")
                                            o = true;
                                        else
                                            o = false;
                                    }
                                    else if (k.SettingType == typeof(Double))
                                    {
                                        // If TryParse fails, p1 is 0, so an unreadable number
                                        // shows as 0. The same holds for the Int32 and Decimal
                                        // branches.
                                        double p1;
                                        Double.TryParse(w.Value, out p1);
                                        o = p1;

                                    }
                                    else if (k.SettingType == typeof(Int32))
                                    {
                                        int p1;
                                        Int32.TryParse(w.Value, out p1);
                                        o = p1;

                                    }
                                    else if (k.SettingType == typeof(Decimal))
                                    {
                                        decimal p1;
                                        decimal.TryParse(w.Value, out p1);
                                        o = p1;

                                    }
                                    else if (k.Encrypted && k.SettingType == typeof(System.String))
                                    {
                                        string value1 = (w.Value ?? "");
                                        o = _EDISettingProvider.UnClutter(value1);
                                    }
                                    else
                                    {
                                        o = w.Value;
                                    }


                                }
                                toSaveSettings.Add(new EDISetting(k, o));
                            }

                        }
                    }
                    this.ToSaveSettings = toSaveSettings;
                }
            }
        }

        /// <summary>
        /// The editor is cleared first, so unsaved editor input is discarded. The list is then
        /// saved without closing, so the test reads the current stored settings by UniqueID.
        /// </summary>
        private void Test(EDIProviderSettings p)
        {
            Clear();
            Save(false);
            if (p != null)
            {

                if (Settings.Contains(p))
                {
                    IEDIUploadWithDropProvider edi = this.Container.Resolve<IEDIUploadWithDropProvider>();
                    Exception exOutput = null;
                    DropProviderUploadStatus results = new DropProviderUploadStatus();
                    
                    // The test runs on the thread pool so the UI is not blocked. Its result and
                    // any exception are passed back through captured locals.
                    Task.Run(() => {
                        try
                        {
                            results = edi.Test(p.UniqueID);
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }

                    }).ContinueWith((antecedent) => _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // An exception is logged and shown as a failure. Otherwise the Status of
                        // the test result chooses between the success and failure messages, both
                        // of which show its Message.
                        if (exOutput != null )
                        {
                            string method = MethodBase.GetCurrentMethod().Name;
                            _Logger.Log(method + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping");
                            _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Failure, exOutput.Message);
                        }
                        else if (results.Status)
                        {
                           _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Success, results.Message);
                        }
                        else
                        {
                            _Commands.DisplayMessage(PriraVik.Languages.Resources.Resources.Failure, results.Message);
                        }
                    })), TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
        }

       #endregion

        
        #region "Commands"

        /// <summary>
        /// Each command is created on first access and reused. It can always execute, and it
        /// ignores any parameter that is not an EDIProviderSettings.
        /// </summary>
        private RelayCommand _TestItemCommand;
        public ICommand TestItemCommand
        {
            get
            {
                if (_TestItemCommand == null)
                {
                    _TestItemCommand = new RelayCommand(
                    (param) =>
                    {
                        if (param != null && param is EDIProviderSettings)
                        {
                            var p = (EDIProviderSettings)param;
                            this.Test(p);
                        }

                    },
                    (param) => true
                    );
                }
                return _TestItemCommand;
            }
        }



        private RelayCommand _DeleteItemCommand;
        public ICommand DeleteItemCommand
        {
            get
            {
                if (_DeleteItemCommand == null)
                {
                    _DeleteItemCommand = new RelayCommand(
                    (param) =>
                    {
                        if (param != null && param is EDIProviderSettings)
                        {
                            var p = (EDIProviderSettings)param;
                            this.Delete(p);
                        }
                    },
                    (param) => true
                    );
                }
                return _DeleteItemCommand;
            }
        }


        private RelayCommand _EditItemCommand;
        public ICommand EditItemCommand
        {
            get
            {
                if (_EditItemCommand == null)
                {
                    _EditItemCommand = new RelayCommand(
                    (param) =>
                    {
                        if (param != null && param is EDIProviderSettings)
                        {
                            var p = (EDIProviderSettings)param;
                            Edit(p);
                        }
                    },
                    (param) => true
                    );
                }
                return _EditItemCommand;
            }
        }

        /// <summary>
        /// Add ignores the command parameter and uses SelectedDropProviderType instead.
        /// </summary>
        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                    (param) =>
                    {
                        this.Add();
                    },
                    (param) => true
                    );
                }
                return _AddCommand;
            }
        }


        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                    (param) =>
                    {
                        Clear();
                    },
                    (param) => true
                    );
                }
                return _ClearCommand;
            }
        }


        /// <summary>
        /// This commits the editor to the in-memory list only. SaveCommand persists the list and
        /// closes the popup.
        /// </summary>
        private RelayCommand _UpdateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = new RelayCommand(
                    (param) =>
                    {
                        Update();
                    },
                    (param) => true
                    );
                }
                return _UpdateCommand;
            }
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                    (param) =>
                    {
                        Save();
                    },
                    (param) => true
                    );
                }
                return _SaveCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                    (param) =>
                    {
                        Cancel();
                    },
                    (param) => true
                    );
                }
                return _CancelCommand;
            }
        }
       
        #endregion

        #region "Private"

        /// <summary>
        /// Refills the existing collection instead of assigning a new one, so views already bound
        /// keep working. A null result from the provider leaves the list empty.
        /// </summary>
        private void Load()
        {
            if (_Settings == null) this.Settings = new ObservableCollection<EDIProviderSettings>();
            _Settings.Clear();
            List<EDIProviderSettings> f1 = _EDISettingProvider.GetSettings();
            if (f1!=null)
            {
                foreach (EDIProviderSettings w in f1)
                    _Settings.Add(w);


            }
        }

        #endregion

        #region "Constructor(s)"
        /// <summary>
        /// Order matters here. The settings provider and dispatcher are resolved before Load runs,
        /// and Load needs the settings provider.
        /// </summary>
        public EDIDropConfigurationPopupViewModel(IEDIDropConfigurationPopupView view
            , IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry
            , IApplicationCommands commands )
            : base(view, container, "Drop Providers", "PELVAVIO Shipping","EDIT_DROP_PROVIDERS", PopupWindowState.Closed)
        {
            this.Settings = new ObservableCollection<EDIProviderSettings>();
            base.Caption = PriraVik.Languages.Resources.Resources.EDIConfiguredProvider;
            this._Commands = commands;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
                _SecurityRegistry = securityRegistry;
            _EDISettingProvider = this._Container.Resolve<IEDISettingsProvider>();
            _Dispatcher = this._Container.Resolve<IDispatcher>();
            
            this.ToSaveSettings = new List<EDISetting>();
            this.ToSaveUniqueID = "";
            this.ToSaveType = null;
            try
            {
                // If resolving the providers throws, an empty list is used so the popup can still
                // open.
                this.DropProviderTypes = Container.ResolveAll<IDropProvider>().ToList();
            }
            catch(Exception exx1)
            {
                this.DropProviderTypes = new List<IDropProvider>();
            }
            this.Load();

        }
        #endregion
    }

    /// <summary>
    /// Copies one provider setting definition and adds an editable, change-notifying Value plus
    /// file and folder pickers for the editor rows.
    /// </summary>
    public class EDISetting : DropProviderSetting, INotifyPropertyChanged
    {

        #region "Commands"

        private RelayCommand _SelectFileCommand;
        public ICommand SelectFileCommand
        {
            get
            {
                if (_SelectFileCommand == null)
                {
                    _SelectFileCommand = new RelayCommand(
                    (param) =>
                    {
                        try
                        {
                            // Exceptions from the dialog are swallowed, and Value then stays
                            // unchanged.
                            System.Windows.Forms.OpenFileDialog w = new System.Windows.Forms.OpenFileDialog();
                            // Only the setting whose display name equals the FileToDecrypt
                            // resource starts in the EDI folder under Paths.PELVAVIOPath. Other
                            // settings open in the dialog's default folder.
                            if (this.Name == PriraVik.Languages.Resources.TNTEDIProviders.FileToDecrypt)
                                w.InitialDirectory = Paths.PELVAVIOPath + "EDI\\";
                            // Only an OK result replaces Value. Cancelling keeps the current
                            // value.
                            var fres = w.ShowDialog();
                            if (fres == System.Windows.Forms.DialogResult.OK)
                                this.Value = w.FileName;
                        }
                        catch (Exception ex)
                        { 
                        
                        }
                        
                    },
                    (param) => true
                    );
                }
                return _SelectFileCommand;
            }
        }

        private RelayCommand _SelectFolderCommand;
        public ICommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                {
                    _SelectFolderCommand = new RelayCommand(
                    (param) =>
                    {
                        try
                        {
                            // As with the file picker, Value changes only when the dialog returns
                            // OK.
                            var w = new System.Windows.Forms.FolderBrowserDialog();
                            var fres = w.ShowDialog();
                            w.RootFolder = System.Environment.SpecialFolder.Desktop;
                            if (fres == System.Windows.Forms.DialogResult.OK)
                                this.Value = w.SelectedPath;
                        }
                        catch (Exception ex)
                        {

                        }

                    },
                    (param) => true
                    );
                }
                return _SelectFolderCommand;
            }
        }

        #endregion 

        #region "Variables"

        private bool _Focused;
        public bool Focused
        {
            get { return _Focused; }
            set 
            {
                _Focused = value;
                OnPropertyChanged("Focused");
            }
        }

        private object _Value;
        /// <summary>
        /// This hides the base Value through new, so code that reads the object as a
        /// DropProviderSetting sees the base property, not this one.
        /// </summary>
        public new object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// For a non-enum type this is an empty list. Distinct compares boxed values, so enum names
        /// that share one underlying value appear once.
        /// </summary>
        public List<object> EnumValues
        {
            get
            {
                List<object> result = new List<object>();
                if (this.SettingType.IsEnum)
                {
                    var values = Enum.GetValues(this.SettingType).Cast<object>().Distinct();

                    foreach (var value in values)
                    {
                        result.Add(value);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// AllowedTypes take precedence over enum values. Without either, the drop-down is empty.
        /// </summary>
        public List<object> DropDownValues
        {
            get
            {
                if (this.AllowedTypes != null && this.AllowedTypes.Count > 0)
                    return this.AllowedTypes;
                else if (this.SettingType.IsEnum)
                    return this.EnumValues;
                else
                    return new List<object>();

            }
        }
        #endregion 
        #region "Constructor(s)"

        public EDISetting()
        {
            this.Value = null;
        }
        /// <summary>
        /// Copies the definition's fields. A null value defaults to "" for strings and to the
        /// string "false" for Booleans, and Setsz stores that as "false", which Edit reads back as
        /// false. Other types stay null and are stored as "".
        /// </summary>
        public EDISetting(DropProviderSetting t, object value = null)
        {
            
            this.AllowedTypes = t.AllowedTypes;
            this.DisplayType = t.DisplayType;
            this.Encrypted = t.Encrypted;
            this.Key = t.Key;
            this.Name = t.Name;
            this.SettingType = t.SettingType;
            this.Value = value;
            if (value == null)
            {
                if (this.SettingType == typeof(string))
                    this.Value = "";

                if (this.SettingType == typeof(bool))
                    this.Value = "false";
            }
        }
        #endregion

        #region "INotifyPropertyChanged members"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }

        #endregion
    }


}
