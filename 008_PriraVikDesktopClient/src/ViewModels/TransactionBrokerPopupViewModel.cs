/*
 * Lets the user choose which implementation handles each transaction interface and saves that
 * choice as a TransacationStore setting at machine, user or group level. When the popup is
 * maximized, a background worker reads the last-used save level from the "TransactionBroker"
 * settings collection. Assigning it to SettingFileType then rebuilds the Transactions list. That
 * rebuild lists the registered interfaces and their mapped implementors, and preselects entries
 * from a custom store or a matching settings file. Save either publishes the selections for a
 * custom store or writes them through ISettingsFileStore. Update stores the chosen level, and both
 * announce the change through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows;

using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.Client.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;

using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;


namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Popup view model for the transaction broker; starts minimized and does its loading only when
    /// its WindowState becomes Maximized.
    /// </summary>
    public class TransactionBrokerPopupViewModel : PopupViewModelBase, ITransactionBrokerPopupViewModel
    {
        #region Global Objects

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ISettingsFileStore _SettingsStore = null;

        #endregion

        #region Local Objects

        /// <summary>
        /// One entry per transaction interface; each entry's AllowedItems always starts with a
        /// "Select Transaction" placeholder after PopulateBaseTransactions runs.
        /// </summary>
        private ObservableCollection<TransactionItems> _Transactions = null;

        /// <summary>
        /// Save level currently being edited; drives both which settings file is looked up and
        /// where Save writes.
        /// </summary>
        private SettingFileType _settingFileType = SettingFileType.GlobalMachine;

        /// <summary>
        /// Settings level found by the load worker; Update later saves the "TransactionBroker"
        /// collection at this level.
        /// </summary>
        private SettingsImplementationLevel _level = default(SettingsImplementationLevel);

        /// <summary>
        /// Identifier paired with _level for Update's settings save; set by the load worker and
        /// overwritten by Save for machine, user or group levels.
        /// </summary>
        private string _id = "";

        private bool _Custom = false;

        /// <summary>
        /// Identifier sent back with the SaveCustomTransactionStore payload when Custom is true.
        /// </summary>
        private string _CustomID = null;

        /// <summary>
        /// When this holds at least one mapping, PopulateBaseTransactions preselects from it
        /// instead of from a settings file.
        /// </summary>
        private TransacationStore _CustomStore = null;

        /// <summary>
        /// Levels offered to the user; filled in the constructor from the authenticated user's IDs.
        /// </summary>
        private List<SettingFileType> _SaveLevels = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Hides the base class member of the same name and raises PropertyChanged for binding.
        /// </summary>
        public new SettingsImplementationLevel Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }

        /// <summary>
        /// Set by the caller before loading; it only takes effect when it holds at least one
        /// mapping.
        /// </summary>
        public TransacationStore CustomStore
        {
            get
            {
                return _CustomStore;
            }
            set
            {
                _CustomStore = value;
            }
        }

        public string CustomID
        {
            get
            {
                return _CustomID;
            }
            set
            {
                _CustomID = value;
            }
        }

        /// <summary>
        /// Switches Save from writing a settings file to publishing a SaveCustomTransactionStore
        /// event and minimizing.
        /// </summary>
        public bool Custom
        {
            get
            {
                return _Custom;
            }
            set
            {
                _Custom = value;
            }
        }

        public List<SettingFileType> SaveLevels
        {
            get
            {
                return _SaveLevels;
            }
            set
            {
                _SaveLevels = value;
                OnPropertyChanged("SaveLevels");
            }
        }

        public ObservableCollection<TransactionItems> Transactions
        {
            get
            {
                return _Transactions;
            }
            set
            {
                _Transactions = value;
                OnPropertyChanged("Transactions");
            }
        }

        /// <summary>
        /// Setting this clears DatabaseID and immediately rebuilds Transactions for the new level,
        /// so every assignment triggers a container lookup and a file search.
        /// </summary>
        public SettingFileType SettingFileType
        {
            get
            {
                return _settingFileType;
            }
            set
            {
                DatabaseID = null;
                _settingFileType = value;
                OnPropertyChanged("SettingFileType");

                PopulateBaseTransactions();
            }
        }

        #endregion

        /// <summary>
        /// Starts minimized; the base receives the title "Transaction Broker" and the
        /// "Shell"/"TransactionBroker" identifiers.
        /// </summary>
        public TransactionBrokerPopupViewModel(ITransactionBrokerPopupView view, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Transaction Broker", "Shell", "TransactionBroker", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // default to this level...
            _settingFileType = SettingFileType.GlobalMachine;

            // tell rounting & delivery to close their transaction stores if not already...
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("TranStore");

            // GlobalMachine is always offered; User and Group are added only for an authenticated
            // user whose ID is zero or higher. Example: UserId 5 with GroupId -1 gives
            // GlobalMachine and User.
            SaveLevels = new List<SettingFileType>();

            SaveLevels.Add(SettingFileType.GlobalMachine);

            // is user & group setting level allowed?
            IUser user = _Container.Resolve<IUser>();
            // A null or unauthenticated user leaves only GlobalMachine in the list.
            if (user != null)
                if (user.IsAuthenticated)
                {
                    if (user.UserId != null && user.UserId.Value > -1)
                        SaveLevels.Add(SettingFileType.User);
                    if (user.ParentGroup != null && user.ParentGroup.GroupId != null && user.ParentGroup.GroupId.Value > -1)
                        SaveLevels.Add(SettingFileType.Group);
                }

            // Loading is deferred to this handler, which reacts to WindowState changes raised by
            // the base class.
            this.PropertyChanged += new PropertyChangedEventHandler(TransactionBrokerPopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// Unsubscribing with a new delegate works because delegate removal matches on method and
        /// target. Assigning null to both lists also raises PropertyChanged for each.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged -= new PropertyChangedEventHandler(TransactionBrokerPopupViewModel_PropertyChanged);

            if (SaveLevels != null)
                SaveLevels.Clear();

            if (Transactions != null)
                Transactions.Clear();

            Transactions = null;
            SaveLevels = null;
        }

        /// <summary>
        /// Runs on every maximize, so each reopening reloads the stored level and rebuilds the
        /// list.
        /// </summary>
        private void TransactionBrokerPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
                if (WindowState == PopupWindowState.Maximized)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;

                    // The GUID ties the status dialog opened here to the cancel event published
                    // when the worker finishes.
                    string processID = Guid.NewGuid().ToString();

                    OpenStatusEvent notev = new OpenStatusEvent();
                    notev.AllowCancel = false;
                    notev.JobGUID = processID;
                    notev.Message = "Loading Settings";
                    notev.Title = "Loading Settings";

                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(notev);

                    // Both are resolved on the calling thread and captured by the worker lambda.
                    ISettingsContext context = _Container.Resolve<ISettingsContext>();
                    ISettingsCollection settings = _Container.Resolve<ISettingsCollection>("TransactionBroker");

                    // Captured by both lambdas; the worker overwrites it and the completion
                    // handler applies it. It stays GlobalMachine when the settings collection is
                    // null or has no matching key.
                    SettingFileType stype = SettingFileType.GlobalMachine;

                    // Two pairs are computed here. The fields _level/_id are used later by Update,
                    // and the locals level/id are used for this load. With a null context the
                    // fields get a fixed placeholder id while the load uses the machine name. For
                    // levels other than Machine and GlobalUser, id stays "" and _id keeps its
                    // previous value.
                    worker.DoWork += new DoWorkEventHandler((s, args) =>
                    {
                        System.Threading.Thread.Sleep(50);

                        if (context == null)
                        {
                            _level = SettingsImplementationLevel.Global;
                            _id = "JUNK";
                        }
                        else
                        {
                            _level = context.ImplementationLevel;

                            if (context.ImplementationLevel == SettingsImplementationLevel.Machine)
                                _id = context.MachineName;
                            else if (context.ImplementationLevel == SettingsImplementationLevel.GlobalUser)
                                _id = context.UserName;
                        }

                        SettingsImplementationLevel level = default(SettingsImplementationLevel);
                        string id = "";

                        if (context == null)
                        {
                            level = SettingsImplementationLevel.Global;
                            id = Environment.MachineName;
                        }
                        else
                        {
                            level = context.ImplementationLevel;

                            if (context.ImplementationLevel == SettingsImplementationLevel.Machine)
                                id = context.MachineName;
                            else if (context.ImplementationLevel == SettingsImplementationLevel.GlobalUser)
                                id = context.UserName;
                        }

                        if (settings != null)
                        {
                            // Loads the collection for the context's level and id, then scans for
                            // the fixed key that holds the saved SettingFileType name.
                            settings.Load(level, id);

                            foreach (SettingItem item in settings.Values)
                            {
                                if (item.Key == "3A037175-22C7-4654-81A3-B58C33D17678")
                                {
                                    string type = item.Value;
                                    // If several items share the key, the last one wins. On a
                                    // failed parse TryParse leaves stype at the enum's default
                                    // value.
                                    Enum.TryParse<SettingFileType>(item.Value, out stype);
                                }
                            }
                        }
                    });

                    // BackgroundWorker raises this on the synchronization context it was started
                    // from, so the property setter and list rebuild run on the UI thread.
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                    {
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                        // Going through the property setter, not the field, is what clears
                        // DatabaseID and repopulates Transactions.
                        SettingFileType = stype;
                    });

                    worker.RunWorkerAsync();
                }
        }

        #region Commands

        private RelayCommand _UpdateCommand = null;
        /// <summary>
        /// Created once on first access; CanUpdate always returns true, so the command is always
        /// enabled.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    _UpdateCommand = new RelayCommand((param) => this.Update(),
                        (param) => this.CanUpdate());
                }
                return _UpdateCommand;
            }
        }

        /// <summary>
        /// Database ID of the settings file matched in PopulateBaseTransactions. It is null when no
        /// file matched, and is passed to SaveFileSettings so a save targets that file.
        /// </summary>
        private int? DatabaseID = null;

        /// <summary>
        /// Rebuilds Transactions in four passes: one entry per registered interface sorted by
        /// descriptive name, its mapped implementors, a leading placeholder, then preselection from
        /// a custom store or settings file. Errors in the preselection stage are shown as a message
        /// rather than thrown.
        /// </summary>
        private void PopulateBaseTransactions()
        {
            // The collection is reused and cleared instead of replaced, so bound views keep the
            // same instance.
            if (Transactions == null)
                Transactions = new ObservableCollection<TransactionItems>();
            Transactions.Clear();

            ITransactionStore transtore = _Container.Resolve<ITransactionStore>();

            foreach (TransactionStoreItem item in transtore.TransactionTypes.OrderBy(k => k.DescriptiveName))
            {
                TransactionItems trans = new TransactionItems();
                trans.AllowedItems = new List<TransactionItem>();
                trans.InterfaceType = item.TransacationType;
                trans.Name = item.DescriptiveName;
                trans.SelectedItem = null;
                Transactions.Add(trans);
            }

            // Each mapping is added to every entry whose InterfaceName equals the mapping's
            // interface type name; mappings with no matching entry are dropped.
            foreach (TransactionStoreMapping item in transtore.TransactionMappedTypes)
            {
                foreach (TransactionItems trans in Transactions.Where(k => k.InterfaceName == item.TransactionInterfaceTypeName))
                {
                    TransactionItem titem = new TransactionItem();
                    titem.ImplementorTypeName = item.TypeName;
                    titem.InterfaceType = item.InterfaceType;
                    titem.Name = item.DescriptiveName;
                    trans.AllowedItems.Add(titem);
                }
            }

            // Inserting at index 0 keeps the placeholder first regardless of mapping order, and
            // selecting it guarantees SelectedItem is non-null for the checks below.
            foreach (TransactionItems trans in Transactions)
            {
                TransactionItem titem = new TransactionItem();
                titem.Name = "Select Transaction";
                titem.InterfaceType = trans.InterfaceType;
                titem.ImplementorTypeName = "";
                trans.AllowedItems.Insert(0, titem);
                trans.SelectedItem = titem;
            }

            try
            {
                bool AppliedOnly = false;

                IUser user = _Container.Resolve<IUser>();

                int? implID = null;

                SettingsLoadLevel level = SettingsLoadLevel.Any;

                // GlobalMachine asks only for applied files at global load level. Machine also
                // loads globally but is narrowed later by owner. Group and User pass the user's
                // group or user ID.
                switch (_settingFileType)
                {
                    case SettingFileType.GlobalMachine:
                        level = SettingsLoadLevel.Global;
                        AppliedOnly = true;
                        break;
                    case SettingFileType.Group:
                        AppliedOnly = false;
                        level = SettingsLoadLevel.Group;
                        if (user != null && user.ParentGroup != null)
                            implID = user.ParentGroup.GroupId;
                        break;
                    case SettingFileType.Machine:
                        AppliedOnly = false;
                        level = SettingsLoadLevel.Global;
                        break;
                    case SettingFileType.User:
                        AppliedOnly = false;
                        level = SettingsLoadLevel.User;
                        if (user != null)
                            implID = user.UserId;
                        break;
                }

                List<SettingFile> files = GetSettingsFile.GetFiles(_Container, typeof(TransacationStore),
                    null, false, AppliedOnly, implID, level);

                SettingFile file = null;
                ILocalSettingsPath localpath = _Container.Resolve<ILocalSettingsPath>();

                object storeobj = null;

                // A non-empty custom store wins over any settings file, and DatabaseID is not
                // changed in that branch.
                if (CustomStore != null && CustomStore.Mappings.Count > 0)
                {
                    storeobj = _CustomStore;
                }
                else if (files != null && files.Count > 0)
                {
                    DatabaseID = null;

                    // Files are scanned in order and a later match overwrites an earlier one.
                    // Machine matches require the owner to equal this machine's name, and User
                    // matches require the current user's name.
                    foreach (SettingFile sfile in files)
                    {
                        switch (_settingFileType)
                        {
                            case SettingFileType.GlobalMachine:
                                if (sfile.UserLevel == SettingFile.SaveLevel.Applied_Global)
                                {
                                    file = sfile;
                                    DatabaseID = sfile.DatabaseID;
                                }
                                break;
                            case SettingFileType.Group:
                                if (sfile.UserLevel == SettingFile.SaveLevel.Group)
                                {
                                    file = sfile;
                                    DatabaseID = sfile.DatabaseID;
                                }
                                break;
                            case SettingFileType.Machine:
                                if (sfile.UserLevel == SettingFile.SaveLevel.Global && sfile.Owner == Environment.MachineName)
                                {
                                    file = sfile;
                                    DatabaseID = sfile.DatabaseID;
                                }
                                break;
                            case SettingFileType.User:
                                if (sfile.UserLevel == SettingFile.SaveLevel.User && sfile.Owner == user.UserName)
                                {
                                    file = sfile;
                                    DatabaseID = sfile.DatabaseID;
                                }
                                break;
                        }
                    }

                    // Returning here leaves every entry on its placeholder and skips the
                    // auto-selection and visibility passes below.
                    if (DatabaseID == null || file == null)
                        return;

                    ISettingsFileStore _store = _Container.Resolve<ISettingsFileStore>();
                    storeobj = _store.Get<TransacationStore>(file, null);
                }

                if (storeobj != null)
                {
                    // For each entry, the first stored mapping with the same interface name
                    // selects the allowed item with the same implementor type name. Without such
                    // an item the placeholder stays selected.
                    TransacationStore store = (TransacationStore)storeobj;

                    if (store.Mappings != null && store.Mappings.Count > 0)
                    {
                        foreach (TransactionItems tMapping in Transactions)
                        {
                            if (store.Mappings.Count(k => k.TransactionInterfaceTypeName == tMapping.InterfaceName) > 0)
                            {
                                TransactionStoreMapping tStoreMapping = store.Mappings.Where(
                                    k => k.TransactionInterfaceTypeName == tMapping.InterfaceName).ToArray()[0];

                                if (tMapping.AllowedItems.Count(k => k.ImplementorTypeName == tStoreMapping.TypeName) > 0)
                                {
                                    tMapping.SelectedItem = tMapping.AllowedItems.Where(k => k.ImplementorTypeName == tStoreMapping.TypeName).ToArray()[0];
                                }
                            }
                        }
                    }
                }

                string select = "Select Transaction";

                // make sure some type of transaction type is selected....
                foreach (TransactionItems trans in Transactions)
                {
                    // Replaces a still-selected placeholder with the first real implementor.
                    // Example: placeholder, A, B selects A; an entry with only the placeholder
                    // keeps it.
                    if (trans.SelectedItem.Name == select && trans.AllowedItems.Count > 1)
                    {
                        List<TransactionItem> items = trans.AllowedItems.Where(k => k.Name != select).ToList();
                        trans.SelectedItem = items[0];
                    }
                }

                // make sure only ones with valid commands are visible
                foreach (TransactionItems tran in Transactions)
                {
                    // Visible needs the placeholder plus at least two implementors. Example:
                    // placeholder and one implementor gives a count of 2, so the entry is hidden.
                    if (tran.AllowedItems.Count < 3)
                        tran.Visible = false;
                    else
                        tran.Visible = true;
                }

            }
            catch (Exception ex)
            {
                // Any exception in lookup or preselection, including one from a container resolve,
                // ends here and is shown through DisplayMessageEvent.
                Message m = new Message();
                m.Title = "Error";
                m.MessageContents = "Error finding setting file: " + ex.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        private bool CanUpdate()
        {
            return true;
        }

        /// <summary>
        /// Records the current save level under the fixed key and saves the collection at the
        /// _level/_id found by the load worker, then rebuilds and announces the store change.
        /// Single throws unless the key appears exactly once in the collection.
        /// </summary>
        private void Update()
        {
            // clear out the db id value...
            DatabaseID = null;

            // if we're going to update mapped stuff, then update in store

            ISettingsCollection settings = _Container.Resolve<ISettingsCollection>("TransactionBroker");
            if (settings != null)
            {
                SettingItem item = settings.Values.Single(k => k.Key == "3A037175-22C7-4654-81A3-B58C33D17678");
                item.Value = _settingFileType.ToString();

                // Nothing is saved or published when the "TransactionBroker" collection resolves
                // to null.
                settings.Save(_level, _id);

                // now re-populate the selected default transaction list with the new values...
                PopulateBaseTransactions();

                // tell other windows the transaction store is updated...
                _EventAggregator.GetEvent<TransactionStoreUpdatedEvent>().Publish("DefaultStoreUpdated");
            }
        }

        private RelayCommand _SaveCommand = null;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand((param) => this.Save(),
                        (param) => this.CanSave());
                }
                return _SaveCommand;
            }
        }

        private bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Builds a TransacationStore from every entry whose selection has a non-empty implementor
        /// name, so placeholders are skipped. The same mappings replace the resolved
        /// ITransactionStore's MappedTransactions before anything is persisted.
        /// </summary>
        private void Save()
        {
            // 1. create a transaction store object, populate it with whatever's selected...
            TransacationStore store = new TransacationStore();

            ITransactionStore global = _Container.Resolve<ITransactionStore>();
            if (global != null)
                global.MappedTransactions.Clear();

            foreach (TransactionItems item in Transactions)
            {
                if (item.SelectedItem != null)
                    if (item.SelectedItem.ImplementorTypeName != null)
                        if (item.SelectedItem.ImplementorTypeName != "")
                        {
                            TransactionStoreMapping newmap = new TransactionStoreMapping(item.InterfaceType,
                                item.SelectedItem.ImplementorTypeName, item.SelectedItem.Name);

                            store.Add(newmap);

                            if (global != null)
                            {
                                global.MappedTransactions.Add(newmap);
                            }
                        }
            }

            // In custom mode the store is only published with CustomID and nothing is written to a
            // settings file.
            if (Custom)
            {
                TransactionStoreSavePayload store2 = new TransactionStoreSavePayload();
                store2.GUID = _CustomID;
                store2.Store = store;
                _EventAggregator.GetEvent<SaveCustomTransactionStore>().Publish(store2);

                WindowState = PopupWindowState.Minimized;
            }
            else
            {
                // 2. Check the value selected for the setting level & if we need to clear out an existing setting file, do so
                ISettingsContext context = _Container.Resolve<ISettingsContext>();
                IUser user = _Container.Resolve<IUser>();
                int? implID = null;

                // Chooses the user or group ID and the _id name for the target level. For
                // GlobalMachine, _id keeps the value set by the load worker.
                switch (_settingFileType)
                {
                    case SettingFileType.GlobalMachine:
                        implID = null;
                        break;
                    case SettingFileType.Machine:
                        implID = null;
                        _id = Environment.MachineName;
                        break;
                    case SettingFileType.User:
                        if (user != null && user.UserId != null)
                        {
                            implID = user.UserId;
                            _id = user.UserName;
                        }
                        else
                        {
                            // Assigning through the setter switches to Machine, clears DatabaseID
                            // and repopulates, which may set DatabaseID from a machine file; the
                            // store built above is kept.
                            SettingFileType = SettingFileType.Machine;
                        }
                        break;
                    case SettingFileType.Group:
                        if (user != null && user.ParentGroup != null && user.ParentGroup.GroupId != null)
                        {
                            implID = user.ParentGroup.GroupId;
                            _id = user.ParentGroup.GroupName;
                        }
                        else
                        {
                            SettingFileType = SettingFileType.Machine;
                        }
                        break;
                }

                // create our resources...
                LocalSettingsPath path = _Container.Resolve<LocalSettingsPath>();
                ISettingsFileStore store2 = _Container.Resolve<ISettingsFileStore>();

                SaveFileSettings setting = new SaveFileSettings();

                // Stops with a message instead of saving a user or group file without an owner ID.
                if ((_settingFileType == SettingFileType.Group || _settingFileType == SettingFileType.User) && implID == null)
                {
                    Message m = new Message();
                    m.Title = "Entry Error";
                    m.MessageContents = "We are unable to save the transaction broker settings for the user/group because the current authenticated user does not have a valid ID.  You may need to enable authentication on the system.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    return;
                }

                // The setting is identified by the fixed name "TransacationStore" and the store
                // type's full name, with an empty subtype.
                setting.ItemToSave = store;
                setting.Name = "TransacationStore";
                setting.SettingSubType = "";
                setting.SettingType = typeof(TransacationStore).FullName;
                setting.FileTypeAccessLevel = _settingFileType;
                setting.UserOrGroupID = implID;
                // A DatabaseID left over from the last populate directs the save to the file that
                // was loaded for this level.
                setting.DatabaseID = DatabaseID;

                store2.Save(setting);

                // 7. tell everyone view changed...
                WindowState = PopupWindowState.Minimized;
                _EventAggregator.GetEvent<TransactionStoreUpdatedEvent>().Publish("SaveStore");
            }
        }

        private RelayCommand _CloseCommand = null;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) => this.Close(),
                        (param) => this.CanClose());
                }
                return _CloseCommand;
            }
        }

        private bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Closing only minimizes; the view model and its state stay alive for the next maximize,
        /// which reloads everything.
        /// </summary>
        private void Close()
        {
            WindowState = PopupWindowState.Minimized;
        }

        #endregion

    }
}
