/*
 * Backs a popup where the user puts the allowed FSMS servers in order and saves that order as a
 * settings file for the client, machine, user or group level. Opening the popup (WindowState
 * turning Maximized) runs LoadSettings, which reads from a named settings collection which level
 * was last chosen. Assigning that level to SettingFileType runs LoadServers, which refills Servers
 * and selects the first entry. Up and Down move the selected server within Servers, Clear refills
 * it from the server provider, and Save writes the list to the settings file store and minimizes
 * the popup. LoadServers, LoadSettings and Clear each run on a BackgroundWorker between a status
 * dialog open event and a cancel event that share one JobGUID.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using System.Collections.ObjectModel;
using System.Threading;
using PriraVik.Desktop.Client.Views;
using System.Windows;



namespace PriraVik.Desktop.Client.ViewModels
{
    public class FSMSDefaultServersPopupViewModel : PopupViewModelBase, IFSMSDefaultServersPopupViewModel
    {

        #region Class Variables
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        /// Id of the server list last read by LoadServers, taken from
        /// IFSMSServerLists.LastReadDatabaseID. It is null while a reload is pending and after
        /// UpdateCommand runs.
        /// </summary>
        private Nullable<int> _DatabaseID = null;
        private FSMSServer _SelectedServer;
        private ObservableCollection<FSMSServer> _Servers;
        #endregion

        #region properties
        public FSMSServer SelectedServer 
        {
            get { return _SelectedServer; }
            set 
            {
                _SelectedServer = value;
                OnPropertyChanged("SelectedServer");
            }
        }
        /// <summary>
        /// Unlike the other properties, this one raises no change notification, so bindings don't
        /// see the worker's write to _DatabaseID.
        /// </summary>
        public Nullable<int> DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value;}
        }


        /// <summary>
        /// Level the list is saved under, Client at start. SaveCommand reads this field rather than
        /// the property, and the constructor sets it directly so that no server load runs during
        /// construction.
        /// </summary>
        private SettingFileType _settingFileType = SettingFileType.Client;

        ///<summary>
        ///Gets the Value that determines from where these settings will be restored
        ///</summary>
        public SettingsImplementationLevel Level
        {
            // LoadSettings writes _level directly from its worker thread, so that change raises no
            // Level notification.
            get { return _level; }
            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }

        private SettingsImplementationLevel _level = default(SettingsImplementationLevel);
        /// <summary>
        /// Levels the user may choose. LoadSettings applies a stored level only if it is in this
        /// list, and after Dispose sets it to null, the LoadSettings completion does nothing.
        /// </summary>
        private List<SettingFileType> _SaveLevels = new List<SettingFileType>();

        ///<summary>
        ///Gets the list of Setting File Types
        ///</summary>
        public List<SettingFileType> SaveLevels
        {
            get { return _SaveLevels; }
            set
            {
                _SaveLevels = value;
                OnPropertyChanged("SaveLevels");
            }
        }

        ///<summary>
        ///Gets the value that determines where to restore from
        ///</summary>
        public SettingFileType SettingFileType
        {
            get { return _settingFileType; }
            set
            {
                // The database id belongs to the list that was last read. It is cleared before the
                // reload; the worker sets it again after it reads.
                _DatabaseID = null;
                _settingFileType = value;              
                OnPropertyChanged("SettingFileType");
                // Runs on every assignment, even of the same value, so each level applied by
                // LoadSettings starts a fresh server load.
                LoadServers();
            }
        }

        /// <summary>
        /// Reads the allowed servers on a worker thread, then refills Servers in place, so the
        /// collection the view is bound to stays the same instance. If GetAllowedServers throws,
        /// BackgroundWorker hands the error to the completion handler; servers is then still the
        /// empty list made here, and the popup shows no servers.
        /// </summary>
        private void LoadServers()
        {
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Servers",
                Title = "Loading Servers"

            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
            IFSMSServerLists srv = _Container.Resolve<IFSMSServerLists>();
            List<FSMSServer> servers = new List<FSMSServer>();
           

            bg.DoWork += (s, args) =>
            {
                servers = srv.GetAllowedServers();
                // Written on the worker thread. The setter clears _DatabaseID before this worker
                // starts, so the id read here is the one that remains.
                _DatabaseID = srv.LastReadDatabaseID;
            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                // Uses the same processID as the open event above, which pairs this cancel with
                // the dialog opened for this job.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // Servers is null after Dispose. A load that finishes after that builds a new
                // collection instead of failing.
                if (Servers == null)
                    Servers = new ObservableCollection<FSMSServer>();

                Servers.Clear();
                foreach (FSMSServer server in servers)
                {
                    Servers.Add(server);
                }

                // An empty result leaves SelectedServer at its old value, which may be an item no
                // longer in the list. Up and Down then get index -1 from IndexOf and do nothing.
                if (Servers.Count > 0)
                    SelectedServer = Servers[0];
            };
            bg.RunWorkerAsync();
        }
        #endregion

        public ObservableCollection<FSMSServer> Servers
        {
            get
            {
                return _Servers;
            }
            set
            {
                _Servers = value;
                OnPropertyChanged("Servers");
            }
        }
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public FSMSDefaultServersPopupViewModel(IFSMSDefaultServersPopupView view
            , IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry)
            : base(view, container, "FSMS Server Order", "Shell", "LormeVikOrder", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Servers = new ObservableCollection<FSMSServer>();
            _settingFileType = SettingFileType.Client;
            // Published each time an instance is built, with the text "DfltServer".
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("DfltServer");                
            SaveLevels = new List<SettingFileType>();
            // Client is always offered. User is added only for an authenticated user whose UserId
            // is 0 or more, and Group only when the parent group's GroupId is 0 or more. For
            // example, an authenticated user with UserId -1 and no parent group is offered Client
            // alone.
            SaveLevels.Add(SettingFileType.Client);
            IUser user = _Container.Resolve<IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    if ((user.UserId != null) && (user.UserId.Value > -1))
                        SaveLevels.Add(SettingFileType.User);

                    if ((user.ParentGroup != null) && (user.ParentGroup.GroupId != null) && (user.ParentGroup.GroupId.Value > -1))
                        SaveLevels.Add(SettingFileType.Group);
                }
            }

            // Handling its own PropertyChanged lets a WindowState change raised by the base class
            // start LoadSettings. Dispose removes this handler.
            PropertyChanged += FSMSDefaultServersPopupViewModel_PropertyChanged;
            
        }

        /// <summary>
        /// Unsubscribes, then empties and drops both lists. Loads still running afterwards see the
        /// nulls: the LoadSettings completion skips its work, while LoadServers and Clear build a
        /// new Servers collection.
        /// </summary>
        public  void Dispose()
        {
            PropertyChanged -= FSMSDefaultServersPopupViewModel_PropertyChanged;
            if (SaveLevels != null)
                SaveLevels.Clear();
            if (Servers != null)
                Servers.Clear();
            SaveLevels = null;
            Servers = null;
        }


        private void FSMSDefaultServersPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the change to Maximized triggers loading, so each opening of the popup rereads
            // the stored level and then the server list. Minimizing does nothing here.
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Maximized)
                {
                    LoadSettings();
                }
            }
        }

        /// <summary>
        /// Name the settings collection is saved under by UpdateCommand. LoadSettings sets it from
        /// the context (machine name or user name), and SaveCommand also sets it for the Machine,
        /// User and Group levels, so a save can change what a later UpdateCommand uses.
        /// </summary>
        private string _id = "";
        #endregion constructor

        /// <summary>
        /// Finds which save level was last chosen by loading the "FSMS Default Servers" collection
        /// for the current context and parsing the value stored under the default-level key. If
        /// SaveLevels offers that level, it becomes SettingFileType, which loads the servers.
        /// Otherwise Client is set and UpdateCommand stores Client, saves, and runs LoadSettings
        /// again.
        /// </summary>
        private void LoadSettings()
        {
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Settings",
                Title = "Loading Settings"

            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);

            ISettingsContext context = _Container.Resolve<ISettingsContext>();
            ISettingsCollection settings = _Container.Resolve<ISettingsCollection>("FSMS Default Servers");
            // Stays Client when the collection is null or has no item with the key. If the stored
            // text doesn't parse, Enum.TryParse sets it to the enum's default value.
            SettingFileType stype = SettingFileType.Client;
            // There are two results here. _level and _id are kept for UpdateCommand to save under.
            // level and id are local and used only for this load. Without a context both use the
            // machine name.
            bg.DoWork += (s, args) =>
            {
                Thread.Sleep(50);
                if (context == null)
                {
                    _level = SettingsImplementationLevel.Multiple;
                    _id = Environment.MachineName;
                }
                else
                {
                    _level = context.ImplementationLevel;

                    // For a level other than Multiple or Single, _id keeps its earlier value,
                    // while the local id below stays as initialised.
                    if (context.ImplementationLevel == SettingsImplementationLevel.Multiple)
                        _id = context.MachineName;
                    else if (context.ImplementationLevel == SettingsImplementationLevel.Single)
                        _id = context.UserName;
                }

                SettingsImplementationLevel level = default(SettingsImplementationLevel);
                string id = "";
                if (context == null)
                {
                    level = SettingsImplementationLevel.Multiple;
                    id = Environment.MachineName;
                }
                else
                {
                    level = context.ImplementationLevel;
                    if (context.ImplementationLevel == SettingsImplementationLevel.Multiple)
                        id = context.MachineName;
                    else if (context.ImplementationLevel == SettingsImplementationLevel.Single)
                        id = context.UserName;
                }

                if (settings != null)
                {
                    // The collection is loaded and read on the worker. Only stype is carried over
                    // to the completion handler.
                    settings.Load(level, id);
                    foreach (SettingItem item in settings.Values)
                    {
                        // UpdateCommand writes the same key. If the key appears more than once,
                        // the last match decides stype, including a failed parse.
                        if (item.Key == "FSMSDftSrv-860180A-32FF-4D29-9B24-5A1837BF")
                        {
                            string X = item.Value;

                            Enum.TryParse<SettingFileType>(item.Value, out stype);
                           
                        }
                    }

                }
            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                          
                // SaveLevels is null after Dispose, and in that case no level is applied.
                if (SaveLevels != null)
                {
                    if (SaveLevels.Contains(stype) )
                    {
                        SettingFileType = stype;                                           
                    }
                    else
                    {
                        SettingFileType = SettingFileType.Client;  
                        // Stores Client as the chosen level, so the stored value now names a level
                        // the constructor always offers.
                        UpdateCommand.Execute(null);                        
                    }
                }                              
                
            };
            bg.RunWorkerAsync();

        }
        #region ICommand Properties
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand((param) =>
                    {    
                        //save settings
                        ISettingsContext context = _Container.Resolve<ISettingsContext>();
                        IUser user = _Container.Resolve<IUser>();
                        int? id = null;

                        // Picks the owner id, and the name in _id, for the chosen level. Client
                        // and Machine save with no owner id. A User or Group level whose user,
                        // group or id is missing falls back to Machine through the property
                        // setter, which also starts a server reload. That reload finishes
                        // asynchronously, so the list copied below is still the one the user
                        // ordered.
                        switch (_settingFileType)
                        {
                            case SettingFileType.Machine:
                                id = null;
                                _id = Environment.MachineName;
                                break;
                            case SettingFileType.Client:
                                id = null;
                                break;
                            case SettingFileType.User:
                                if (user != null)
                                {
                                    if (user.UserId != null)
                                    {
                                        id = user.UserId.Value;
                                        _id = user.UserName;
                                    }
                                    else
                                        SettingFileType = SettingFileType.Machine;
                                }
                                else
                                    SettingFileType = SettingFileType.Machine;
                                break;
                            case SettingFileType.Group:
                                if (user != null)
                                {
                                    if (user.ParentGroup != null)
                                        if (user.ParentGroup.GroupId != null)
                                        {
                                            id = user.ParentGroup.GroupId.Value;
                                            _id = user.ParentGroup.GroupName;
                                        }
                                        else
                                            SettingFileType = SettingFileType.Machine;
                                    else
                                        SettingFileType = SettingFileType.Machine;
                                }
                                else
                                    SettingFileType = SettingFileType.Machine;

                                break;
                        }



                        LocalSettingsPath localSettingsPath = _Container.Resolve<LocalSettingsPath>();
                        ISettingsFileStore settingStore = _Container.Resolve<ISettingsFileStore>();
                        SaveFileSettings file = new SaveFileSettings();

                        // User and Group saves need an owner id. Without one, a message is shown
                        // and nothing is saved.
                        if (((_settingFileType == SettingFileType.Group) || (_settingFileType == SettingFileType.User)) && (id == null))
                        {
                            Message NoId = new Message()
                            {
                                Title = "Entry Error",
                                MessageContents = "We are unable to save the FSMS default settings for the user/group " +
                                    "because the current authenticated user does not have a valid ID.  You may need to enable " +
                                    "authentication on the system."

                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(NoId);
                        }
                        else
                        {
                            // ToList copies the current order into a new list, so later reordering
                            // or reloading doesn't change what is handed to the store.
                            file.ItemToSave = this._Servers.ToList();
                            file.Name = "FSMSDefaultList";
                            file.SettingSubType = "";
                            // The type's name without its assembly: FullName names FSMSServer's
                            // assembly too and runs past the 100 characters a setting type holds.
                            file.SettingType = typeof(List<FSMSServer>).ToString();
                            file.FileTypeAccessLevel = _settingFileType;
                            file.UserOrGroupID = id;
                            // The level saved's own "FSMSDefaultList" is rewritten, or one is added
                            // for it; the list read may be another level's (the user's over the global).
                            bool own = _settingFileType == SettingFileType.User || _settingFileType == SettingFileType.Group;
                            // For User the search is limited to that user id, and for Group to
                            // that one group id. For Client and Machine it searches global files.
                            // The first file named FSMSDefaultList supplies the DatabaseID; if
                            // there is none, DatabaseID is null and Save adds a new file.
                            SettingFile saved = settingStore.GetFiles(new GetSavedSettingsFiles { SettingType = file.SettingType, SettingSubType = "", UserID = _settingFileType == SettingFileType.User ? id : null, Groups = _settingFileType == SettingFileType.Group ? new List<int> { id.Value } : new List<int>(), SearchGlobal = !own })
                                .FirstOrDefault(k => k.Name == file.Name);
                            file.DatabaseID = saved == null ? null : saved.DatabaseID;

                            settingStore.Save(file);

                            // Minimizing doesn't run LoadSettings, because the handler reacts only
                            // to Maximized. The reload event goes out after the save.
                            WindowState = PopupWindowState.Minimized;
                            _EventAggregator.GetEvent<FSMSServerListReloadEvent>().Publish("DefaultStoreUpdated");

                        }
                       
                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _SaveCommand;
            }
        }

        private RelayCommand _CloseCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        WindowState = PopupWindowState.Minimized;

                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _CloseCommand;
            }
        }
        private RelayCommand _UpdateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                {
                    // Writes the chosen level's name under the default-level key and saves the
                    // collection at the _level and _id left by the last LoadSettings or
                    // SaveCommand, then reloads. Single throws unless exactly one item has the
                    // key, so the collection must already hold it. For example, with
                    // SettingFileType User the stored text becomes "User", which LoadSettings
                    // parses back to User.
                    _UpdateCommand = new RelayCommand((param) =>
                    {

                        _DatabaseID = null;
                        ISettingsCollection settings = _Container.Resolve<ISettingsCollection>("FSMS Default Servers");

                        if (settings != null)
                        {
                            settings.Values.Single(k => k.Key == "FSMSDftSrv-860180A-32FF-4D29-9B24-5A1837BF").Value = _settingFileType.ToString();
                            settings.Save(_level, _id);                          
                            LoadSettings();
                            _EventAggregator.GetEvent<FSMSServerListReloadEvent>().Publish("DefaultStoreUpdated");
                        }
                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _UpdateCommand;
            }
        }
        private RelayCommand _UpCommand;
        public ICommand UpCommand
        {
            get
            {
                if (_UpCommand == null)
                {
                    // Moves the selected server one place up by removing and reinserting it. With
                    // [A, B, C] and B selected at index 1, removal gives [A, C] and inserting at 0
                    // gives [B, A, C]. The first item (index 0) and an item not in the list (index
                    // -1) are left where they are. Reassigning SelectedServer raises the change
                    // for the moved item.
                    _UpCommand = new RelayCommand((param) =>
                    {
                        if (SelectedServer != null)
                        {
                            int CurrentIndex = Servers.IndexOf(SelectedServer);
                            if (CurrentIndex > 0)
                            {
                                FSMSServer item = Servers[CurrentIndex];
                                Servers.RemoveAt(CurrentIndex);
                                try
                                {
                                    Servers.Insert(CurrentIndex - 1, item);
                                }
                                catch(Exception )
                                {
                                    Servers.Insert(CurrentIndex, item);
                                }

                                SelectedServer = item;
                            }

                        }
                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _UpCommand;
            }
        }
        private RelayCommand _DownCommand;
        public ICommand DownCommand
        {
            get
            {
                if (_DownCommand == null)
                {
                    // Moves the selected server one place down in the same way. For the last item
                    // the insert index is past the end: with [A, B, C] and C selected, removal
                    // leaves [A, B], Insert at 3 throws, and the catch puts C back at 2, so the
                    // order is unchanged.
                    _DownCommand = new RelayCommand((param) =>
                    {
                        if (SelectedServer != null)
                        {
                            int CurrentIndex = Servers.IndexOf(SelectedServer);
                            if (CurrentIndex > -1 && CurrentIndex < Servers.Count)
                            {
                                FSMSServer item = Servers[CurrentIndex];
                                Servers.RemoveAt(CurrentIndex);
                                try
                                {
                                    Servers.Insert(CurrentIndex + 1, item);
                                }
                                catch(Exception)
                                {
                                    Servers.Insert(CurrentIndex, item);
                                }
                                SelectedServer = item;
                            }

                        }
                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _DownCommand;
            }
        }
        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        Clear();
                    },
                    (param) =>
                    {
                        return true;
                    });
                }
                return _ClearCommand;
            }
        }

        #endregion

        #region ICommand Implementation
        
        /// <summary>
        /// Replaces Servers with the list from IFSMSServerProvider for the current user. An
        /// authenticated user contributes UserId and every group that has a GroupId. Any other user
        /// queries with a null user id and no groups. Global is always true.
        /// </summary>
        private void Clear()
        {
            Nullable<int> UserId;
            IUser user = _Container.Resolve<IUser>();
            IFSMSServerProvider serverDatabase = _Container.Resolve<IFSMSServerProvider>();

            List<FSMSServer> results = new List<FSMSServer>();

            UserId = null;
            bool Global = true;
            List<int> Groups = new List<int>();
            if (user.IsAuthenticated)
            {
                foreach (Group grp in user.Groups)
                    if (grp.GroupId != null)
                        Groups.Add(grp.GroupId.Value);

                UserId = user.UserId;
            }

            List<FSMSServer> fromDatabase = new List<FSMSServer>();



            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent e = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Servers",
                Title = "Loading Servers"

            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);
            bg.DoWork += (s, args) =>
            {
                try
                {
                    // A failed query is swallowed, so fromDatabase stays the empty list and the
                    // popup ends with no servers.
                    fromDatabase = serverDatabase.Get(UserId, Groups, Global);
                }
                catch (Exception)
                { }

            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                // Uses the same processID as this job's open event, pairing the two events.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                if (Servers == null)
                    Servers = new ObservableCollection<FSMSServer>();
                Servers.Clear();

                foreach (FSMSServer srv in fromDatabase)
                {
                    Servers.Add(srv);
                }
                // Selects the first server, as LoadServers does. An empty result leaves the old
                // selection in place.
                if (Servers.Count > 0)
                    SelectedServer = Servers[0];
            };
            bg.RunWorkerAsync();


        }
        #endregion
    }
}
