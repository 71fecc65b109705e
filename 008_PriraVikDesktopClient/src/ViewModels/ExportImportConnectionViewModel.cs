/*
 * Shows saved data connections for a chosen save level (global, group or user) and opens
 * connection-manager popups to add, edit, clone or delete them. In the constructor, Providers and
 * Sources are created first. Building the save-level list then selects its first entry, and that
 * setter starts a background load of saved connections. Only after that is the provider list
 * filled from the data source provider service. When a load finishes, each connection is given the
 * display name of the provider whose type full name matches it. Update events for the
 * "DATASOURCE_PROVIDER" table either close the popup or reload the list on the UI dispatcher. Each
 * return to the Normal window state opens the connection whose ID is in DatabaseID, if it is
 * listed.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DataSource = PriraVik.BusinessObjects.DataSource;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class ExportImportConnectionViewModel : PopupViewModelBase, IExportImportConnectionViewModel
    {
        private IEventAggregator _EventAggregator;
        private Unity.IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;

        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;

        private bool _CloseOnDone;

        private string _RequestorModelID;
        /// <summary>
        /// Backing field for DatabaseID. When it holds a value, LoadIfExisting opens the matching
        /// listed connection for editing.
        /// </summary>
        private int? _DatbaseID;

        private bool _CloseOnAdd;

        private string _CloseJobID;

        /// <summary>
        /// Provider types offered for new connections. It is also searched by EditItem and by the
        /// load handler to match a connection's ProviderType string to a provider.
        /// </summary>
        private ObservableCollection<DataSource> _Providers;
        private DataSource _SelectedProvider;
        private ObservableCollection<ProviderSource> _Sources;
        /// <summary>
        /// Order matters here: Sources must exist before PopulateUserGroupList runs, because
        /// setting SelectedList calls LoadSavedConnections, which clears Sources at once.
        /// </summary>
        public ExportImportConnectionViewModel(IExportImportConnectionView view,
                                                IEventAggregator eventaggregator,
                                                Unity.IUnityContainer container,
                                                PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
                                                PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view,
                    container,
                    "Data Connection Manager",
                    "Shell",
                    "ImportExportConnectionmanager",
                    PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Providers = new ObservableCollection<DataSource>();
            Sources = new ObservableCollection<ProviderSource>();
            _DatbaseID = null;
            // Providers is still empty at this point. The load's completion handler reads
            // Providers only when it runs, after this constructor has filled it.
            PopulateUserGroupList();
            LoadConnectionTypes();
            // Defaults the Add command to the first provider. If the service supplies no
            // providers, SelectedProvider stays null and AddCommand does nothing.
            if (Providers.Count > 0)
                SelectedProvider = Providers[0];
            // This subscription is removed again in Dispose.
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseUpdate);
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("ConnectionManager");
            this.PropertyChanged += ExportImportConnectionViewModel_PropertyChanged;
        }

        /// <summary>
        /// Detaches the event subscription and the property handler, then empties the collections.
        /// Providers and Sources are set to null, so a load that finishes after this returns early
        /// and adds nothing.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(DatabaseUpdate);
            this.PropertyChanged -= ExportImportConnectionViewModel_PropertyChanged;

            if (Providers != null)
                this.Providers.Clear();
            if (Sources != null)
                Sources.Clear();
            if (DatabaseSaveLevels != null)
                DatabaseSaveLevels.Clear();



            Providers = null;
            Sources = null;
        }

        /// <summary>
        /// Reacts only to WindowState changes into Normal, and does so on every such change, not
        /// just the first.
        /// </summary>
        void ExportImportConnectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Normal)
                {
                    // The worker sleeps 300 ms off the UI thread. Its completion handler then runs
                    // LoadIfExisting on the thread that started it, so the lookup happens at least
                    // 300 ms after the state change.
                    BackgroundWorker maximize = new BackgroundWorker();
                    maximize.WorkerReportsProgress = true;
                    maximize.WorkerSupportsCancellation = false;
                    maximize.DoWork += delegate (object s, DoWorkEventArgs args)
                    {
                        Thread.Sleep(300);

                    };
                    maximize.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                    {
                        LoadIfExisting();
                    };
                    maximize.RunWorkerAsync();

                     
                }              

            }
        }

        /// <summary>
        /// Example: with DatabaseID 7 and a listed source whose DatabaseID is 7, that source is
        /// opened in its connection manager. If no listed source has ID 7 yet, nothing happens.
        /// </summary>
        private void LoadIfExisting()
        {
            if (_DatbaseID.HasValue && Sources != null)
            {
                if (this.Sources.Count(k => k.DatabaseID == this.DatabaseID.Value) > 0)
                {
                    EditItem(Sources.First(k => k.DatabaseID == this.DatabaseID.Value));
                }
            }
        }


        /// <summary>
        /// Read by DatabaseUpdate. When true, a saved insert or update reports the saved ID back
        /// and then closes this popup; this check comes before the CloseOnAdd check.
        /// </summary>
        public bool CloseOnDone
        {
            get
            {
                return _CloseOnDone;
            }
            set
            {
                _CloseOnDone = value;
                OnPropertyChanged("CloseOnDone");
            }
        }
        /// <summary>
        /// Copied into ModuleID of the EditDataProviderCompletedEvent payload that DatabaseUpdate
        /// publishes when CloseOnDone is set.
        /// </summary>
        public string RequestorModelID
        {
            get
            {
                return _RequestorModelID;
            }
            set
            {
                _RequestorModelID = value;
                OnPropertyChanged("RequestorModelID");
            }
        }
        public int? DatabaseID
        {
            get
            {
                return _DatbaseID;
            }
            set
            {
                _DatbaseID = value;
                OnPropertyChanged("DatabaseID");
            }
        }

        /// <summary>
        /// When true and CloseOnDone is false, a saved insert or update closes this popup without
        /// publishing a completion event.
        /// </summary>
        public bool CloseOnAdd
        {
            get
            {
                return _CloseOnAdd;
            }
            set
            {
                _CloseOnAdd = value;
                OnPropertyChanged("CloseOnAdd");
            }
        }
        public string CloseJobID
        {
            get
            {
                return _CloseJobID;
            }
            set
            {
                _CloseJobID = value;
                OnPropertyChanged("CloseJobID");
            }
        }
      

        public ObservableCollection<DataSource> Providers
        {
            get
            {
                return _Providers;
            }
            set
            {
                _Providers = value;
                OnPropertyChanged("Providers");
            }
        }
        /// <summary>
        /// The provider used by AddCommand to choose which connection manager to open.
        /// </summary>
        public DataSource SelectedProvider
        {
            get
            {
                return _SelectedProvider;
            }
            set
            {
                _SelectedProvider = value;
                OnPropertyChanged("SelectedProvider");
            }
        }
        /// <summary>
        /// Resolves the service on each call and appends to Providers without clearing it, so
        /// calling this twice would list each provider twice.
        /// </summary>
        private void LoadConnectionTypes()
        {
            IDataSourceProviderService provider = _Container.Resolve<IDataSourceProviderService>();
            foreach (DataSource p in provider.DataSourceProviders)
            {
                Providers.Add(p);
            }
        }
        public ObservableCollection<ProviderSource> Sources
        {
            get
            {
                return _Sources;
            }
            set
            {
                _Sources = value;
                OnPropertyChanged("Sources");
            }
        }

        private RelayCommand _DeleteCommand = null;
        /// <summary>
        /// Acts only on a ProviderSource that has a DatabaseID; any other parameter, or a source
        /// without an ID, is ignored. CanExecute always returns true.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                    _DeleteCommand = new RelayCommand((param) =>
                    {
                        if (param is ProviderSource)
                        {
                            ProviderSource source = (ProviderSource)param;
                            IDataSourceSettingFileProvider settings = _Container.Resolve<IDataSourceSettingFileProvider>();
                            IProviderSourceProvider dsprovider = _Container.Resolve<IProviderSourceProvider>();

                            if (source.DatabaseID.HasValue)
                            {
                                // A source still used by import, export, batch or integration
                                // settings is never deleted. Instead, the user sees a message
                                // naming each linked item on its own line.
                                List<string> items = settings.SettingsAttachedToProvider(source.DatabaseID.Value);
                                if (items.Count > 0)
                                {
                                    string d = "The data source cannot be removed because it is linked to the following Import, Export, Batch, or Integration items:\n";

                                    foreach (var item in items)
                                    {
                                        d += item + "\n";
                                    }

                                    Message m = new Message() { Title = "Cannot Delete", MessageContents = d };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                }
                                else
                                {
                                    DialogBox db = new DialogBox();
                                    db.Title = "Delete?";
                                    db.Buttons.Yes = true;
                                    db.Buttons.No = true;
                                    db.Message = "Are you sure you want to delete the data source?";
                                    DialogBoxStatus status = DialogBoxStatus.Unknown;
                                    // The Yes/No dialog is shown from the worker's DoWork. The
                                    // answer goes into the captured status variable, which the
                                    // completion handler reads afterwards. Any answer other than
                                    // Yes leaves the source in place.
                                    BackgroundWorker alertMessage = new BackgroundWorker();
                                    alertMessage.WorkerReportsProgress = true;
                                    alertMessage.WorkerSupportsCancellation = false;
                                    alertMessage.DoWork += delegate (object s, DoWorkEventArgs args)
                                    {
                                        DialogBoxService dialogservice = _Container.Resolve<DialogBoxService>();
                                        status = dialogservice.Show(db);
                                    };
                                    alertMessage.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                                    {
                                        if (status == DialogBoxStatus.Yes)
                                        {
                                            DeleteSource(source.DatabaseID.Value);
                                        }
                                    };
                                    alertMessage.RunWorkerAsync();


                                }
                            }
                        }
                    },
                    (param) =>
                    {
                        return true;

                    });
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Deletes by ID through the provider. Sources is not changed here.
        /// </summary>
        private void DeleteSource(int id)
        {
            IProviderSourceProvider provider = _Container.Resolve<IProviderSourceProvider>();
            provider.Delete(id);
        }

        /// <summary>
        /// Clears the list, then loads saved connections in the background. Which connections are
        /// loaded depends on the current user and the selected save level.
        /// </summary>
        private void LoadSavedConnections()
        {
            Sources.Clear();
            try
            {
                int? UserID;
                IProviderSourceProvider database = _Container.Resolve<IProviderSourceProvider>();
                bool global = false;
                UserID = null;
                IUser user = base.Container.Resolve<IUser>();
                List<int> groups = new List<int>();
                // Starts from the signed-in user's ID and every group ID that has a value. An
                // unauthenticated user contributes no user ID and no groups.
                if (user.IsAuthenticated)
                {
                    UserID = user.UserId;
                    foreach (Group g in user.Groups)
                        if (g.GroupId.HasValue)
                            groups.Add(g.GroupId.Value);
                }
                // Narrows the filter by level. Example: a user 5 in groups 2 and 3 who selects
                // Group level 3 queries GetItemNames(null, [3], false). At User level the same
                // user queries (5, [], false), and at GlobalUserGroup level (5, [2, 3], true).
                switch (this.SelectedList.SelectedType)
                {
                    case DatabasesType.Global:
                        UserID = null;
                        groups.Clear();
                        global = true;
                        break;
                    case DatabasesType.GlobalUserGroup:
                        global = true;


                        break;
                    case DatabasesType.Group:
                        UserID = null;
                        groups.Clear();
                        groups.Add(SelectedList.ID);

                        break;
                    case DatabasesType.User:
                        groups.Clear();


                        break;
                }

                BackgroundWorker loadDatabases = new BackgroundWorker();
               
                loadDatabases.WorkerReportsProgress = true;
                loadDatabases.WorkerSupportsCancellation = true;

                // A new GUID ties this status dialog to this load. The completion handler closes
                // exactly this dialog by publishing that same GUID.
                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent message = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Saved Connections", 
                    Title="Loading Connections"
                    
                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(message);

                List<ProviderSource> items = new List<ProviderSource>();

                // The query runs off the UI thread. If it throws, items stays the empty list
                // created above, so the completion handler adds nothing.
                loadDatabases.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    items = database.GetItemNames(UserID, groups, global);
                };
                loadDatabases.RunWorkerCompleted += delegate (Object s, RunWorkerCompletedEventArgs args)
                {
                    // The status dialog is closed before the Dispose check, so it is closed even
                    // if the view model was disposed during the load.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    if (Providers == null || Sources == null)
                        return;

                    // Example: a provider whose ProviderType.FullName equals an item's
                    // ProviderType string passes its Name to that item. Items with no matching
                    // provider keep their own ProviderName.
                    foreach (DataSource provider in Providers)
                    {
                        if (provider != null)
                        {
                            if (provider.ProviderType != null)
                            {
                                string name = provider.ProviderType.FullName;
                                foreach (ProviderSource source in items.Where(k => k.ProviderType == name))
                                {
                                    source.ProviderName = provider.Name;
                                }
                            }
                        }
                    }

                    // Items are added to Sources on the thread that started the worker, not inside
                    // DoWork.
                    foreach (ProviderSource item in items)
                    {
                        Sources.Add(item);
                    }
                };
                loadDatabases.RunWorkerAsync();

                

            }
            catch (Exception)
            {
             
            }
        }

        /// <summary>
        /// Finds the provider whose type full name equals the source's ProviderType string; if
        /// several match, the last one wins. Nothing opens when none matches, or when the resolved
        /// manager is not a PopupDataSourceViewModelBase.
        /// </summary>
        private void EditItem(ProviderSource source, bool clone = false)
        {
            if (source == null)
                return;
            Type connectionManagerType = null;

            Type dataSourceType = null;
            foreach (DataSource provider in Providers)
            {

                if (provider.ProviderType.FullName == source.ProviderType)
                {
                    connectionManagerType = provider.ConnectionManagerType;
                    dataSourceType = provider.ProviderType;

                }
            }
            if (connectionManagerType == null)
            {
                return;
            }
            else
            {
                object manager = _Container.Resolve(connectionManagerType);
                if (manager is PopupDataSourceViewModelBase)
                {
                    PopupDataSourceViewModelBase vm = (PopupDataSourceViewModelBase)manager;
                    // User and group IDs come from the source first, and the selected level then
                    // overrides them. Global levels clear both IDs. Group sets only GroupID,
                    // leaving the source's UserID. User sets only UserID, leaving the source's
                    // GroupID.
                    vm.UserID = source.UserID;
                    vm.GroupID = source.GroupID;
                    if (this.SelectedList != null)
                    {
                        switch (this.SelectedList.SelectedType)
                        {

                            case DatabasesType.Global:

                                vm.UserID = null;
                                vm.GroupID = null;

                                break;
                            case DatabasesType.GlobalUserGroup:
                                vm.UserID = null;
                                vm.GroupID = null;

                                break;
                            case DatabasesType.Group:
                                vm.GroupID = SelectedList.ID;

                                break;
                            case DatabasesType.User:
                                vm.UserID = SelectedList.ID;

                                break;
                        }
                    }

                    IProviderSourceProvider sp = _Container.Resolve<IProviderSourceProvider>();
                    // Sources without a DatabaseID are never opened. For the rest, a fresh copy is
                    // fetched by ID rather than using the listed item.
                    if (source.DatabaseID.HasValue)
                    {
                        ProviderSource s = sp.Get(source.DatabaseID.Value);

                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                        // For a clone, Name and DatabaseID are cleared on the fetched copy before
                        // it is handed to the manager. The copy therefore carries neither the name
                        // nor the ID of the original.
                        if (clone)
                        {
                            s.Name = "";
                            s.DatabaseID = null;
                        }
                        vm.SetProvider(s);
                        vm.WindowState = PopupWindowState.Normal;

                    }

                }
            }
        }

        private RelayCommand _EditCommand = null;
        /// <summary>
        /// Opens the selected ProviderSource in its connection manager through EditItem; other
        /// parameter types are ignored.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                    _EditCommand = new RelayCommand((param) =>
                    {
                        if (param is ProviderSource)
                        {
                            ProviderSource source = (ProviderSource)param;
                            EditItem(source);


                        }
                    },
                    (param) =>
                    {
                        return true;

                    });
                return _EditCommand;
            }
        }

        /// <summary>
        /// Only updates to the "DATASOURCE_PROVIDER" table are handled. Example: with CloseOnDone
        /// set, an Insert with DatabaseID 12 publishes DatabaseProviderID 12 with ModuleID set to
        /// RequestorModelID, then closes the popup. A Delete, or any event without an ID, falls
        /// through to a reload.
        /// </summary>
        private void DatabaseUpdate(DatabaseUpdatePayload d)
        {
            if (d.DatabaseName == "DATASOURCE_PROVIDER")
            {
                if (CloseOnDone && (d.Action == DatabaseAction.Update || d.Action == DatabaseAction.Insert) && d.DatabaseID.HasValue)
                {
                    EditDataProviderPayload e = new EditDataProviderPayload();
                    e.DatabaseProviderID = d.DatabaseID.Value;
                    e.ModuleID = this.RequestorModelID;
                    _EventAggregator.GetEvent<EditDataProviderCompletedEvent>().Publish(e);

                    // The close and the reload are queued on the application dispatcher, so they
                    // run on the UI thread whichever thread publishes the event.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.WindowState = PopupWindowState.Closed;

                    }));
                }
                else if (CloseOnAdd && (d.Action == DatabaseAction.Update || d.Action == DatabaseAction.Insert) && d.DatabaseID.HasValue)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.WindowState = PopupWindowState.Closed;

                    }));
                }
                else
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    LoadSavedConnections();

                }));
            }
        }

        private RelayCommand _CloneCommand = null;
        /// <summary>
        /// Same as EditCommand, except the opened copy has its name and ID cleared.
        /// </summary>
        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                    _CloneCommand = new RelayCommand((param) =>
                    {
                        if (param is ProviderSource)
                        {
                            ProviderSource source = (ProviderSource)param;
                            EditItem(source, true);


                        }
                    },
                    (param) =>
                    {
                        return true;

                    });
                return _CloneCommand;
            }
        }

        /// <summary>
        /// Selecting the first level triggers the first load through the SelectedList setter. If
        /// the list is null or empty, SelectedList stays null and no load starts.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
           DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(_Container, u);
            if (DatabaseSaveLevels != null && DatabaseSaveLevels.Count>0)
            {
                this.SelectedList = DatabaseSaveLevels[0];
            }
        }

        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;

        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get { return _DatabaseSaveLevels; }
            set { _DatabaseSaveLevels = value; OnPropertyChanged("DatabaseSaveLevels"); }
        }

        private DatabaseType _SelectedList;

        /// <summary>
        /// Every assignment reloads the connections, even if the same level is assigned again.
        /// </summary>
        public DatabaseType SelectedList
        {
            get { return _SelectedList; }
            set { _SelectedList = value; OnPropertyChanged("SelectedList");
                LoadSavedConnections();
            }
        }
        private RelayCommand _AddEditConnectionCommand = null;
        public ICommand AddEditConnectionCommand
        {
            get
            {
                if (_AddEditConnectionCommand == null)
                    _AddEditConnectionCommand = new RelayCommand((param) =>
                    {
                    },
                    (param) =>
                    {
                        return true;

                    });
                return _AddEditConnectionCommand;
            }
        }

        private RelayCommand _AddCommand = null;
        /// <summary>
        /// Opens an empty connection manager for SelectedProvider; no SetProvider call is made. The
        /// manager's user and group IDs come only from the selected level, using the same rules as
        /// EditItem. Nothing opens without a selected provider and manager type, or when the
        /// resolved object is not a PopupDataSourceViewModelBase.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                    _AddCommand = new RelayCommand((param) =>
                    {
                        if (_SelectedProvider != null)
                        {
                            if (_SelectedProvider.ConnectionManagerType != null)
                            {
                                Type connectionManagerType = _SelectedProvider.ConnectionManagerType;
                                object manager = _Container.Resolve(connectionManagerType);
                                if (manager is PopupDataSourceViewModelBase)
                                {
                                    PopupDataSourceViewModelBase vm = (PopupDataSourceViewModelBase)manager;
                                    if (this.SelectedList != null)
                                    {
                                        switch (this.SelectedList.SelectedType)
                                        {

                                            case DatabasesType.Global:

                                                vm.UserID = null;
                                                vm.GroupID = null;

                                                break;
                                            case DatabasesType.GlobalUserGroup:
                                                vm.UserID = null;
                                                vm.GroupID = null;

                                                break;
                                            case DatabasesType.Group:
                                                vm.GroupID = SelectedList.ID;

                                                break;
                                            case DatabasesType.User:
                                                vm.UserID = SelectedList.ID;

                                                break;
                                        }
                                    }

                                    // The popup is published before its WindowState is set to
                                    // Normal; EditItem uses the same order.
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                    vm.WindowState = PopupWindowState.Normal;

                                }
                            }
                        }
                    },
                    (param) =>
                    {
                        return true;

                    });
                return _AddCommand;
            }
        }
    }
}
