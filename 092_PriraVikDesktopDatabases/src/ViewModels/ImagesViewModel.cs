/*
 * Backs a popup that lists, adds, edits, duplicates, deletes, imports, exports and purges image
 * records held by an image data provider, which is resolved from the Unity container. The list is
 * scoped by the chosen SecuredSourceList entry (global, user, group or the combined
 * global/user/group view) and by SelectedImageType, and changing either reloads Items through
 * LoadItems. LoadItems fetches on a BackgroundWorker and turns the results into DatabaseItem rows
 * with owner names and edit rights. Imports and purges are started by publishing events on the
 * Prism event aggregator, and later events are matched against a stored GUID (_ImportGUID or
 * _PurgeID), so only this instance's own jobs change its progress state. CurrentItem is the entry
 * form: ClearEntry puts it in add mode, EditCommand puts it in update mode, and AddCommand
 * validates it and then inserts or updates depending on CanEditName.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Popup behaviour comes from PopupViewModelBase; CloseCommand closes the popup by setting
    /// WindowState to PopupWindowState.Closed.
    /// </summary>
    public class ImagesViewModel : PopupViewModelBase, IImagessViewModel
    {
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;

        private ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// The provider is resolved from the container again before each load, insert, update and
        /// delete, so the current registration is always the one used.
        /// </summary>
        Client.Infrastructure.DataProviders.IImageProvider _Database;
        ImageItem _CurrentItem;
        /// <summary>
        /// Guard for LoadItems: while it is true, a new load request returns at once and is
        /// dropped, not queued. It is set just before the fetch worker starts and cleared at the
        /// end of that worker's completed handler.
        /// </summary>
        private bool _LoadingDatabase = false;
        /// <summary>
        /// Job id of the import this instance last requested. Import started, status and completed
        /// events are ignored unless their id equals it. It stays empty until ImportCommand runs.
        /// </summary>
        private string _ImportGUID = "";

        /// <summary>
        /// The focus flags are set to false and then true around each change, so a change
        /// notification fires even when the flag was already true.
        /// </summary>
        public bool FocusName { get { return _FocusName; } set { _FocusName = value; OnPropertyChanged("FocusName"); } }
        public bool FocusType { get { return _FocusType; } set { _FocusType = value; OnPropertyChanged("FocusType"); } }
        public bool FocusPath { get { return _FocusPath; } set { _FocusPath = value; OnPropertyChanged("FocusPath"); } }
        private bool _FocusName = false;
        private bool _FocusType = false;
        private bool _FocusPath = false;
        private RelayCommand _SelectPathCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _ImportCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _AddCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _DuplicateCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// A new GUID is made each time the purge popup is opened. Purge acts only on a payload
        /// whose EventID equals it, so replies from older popups are ignored.
        /// </summary>
        string _PurgeID = "";
        private RelayCommand _PurgeCommand;
        private string _ImportMessage = "";
        bool _ImportInProgress = false;
        private RelayCommand _CancelImportCommand;
        /// <summary>
        /// Scopes the user can choose from, filled by PopulateUserGroupList. LoadItems also uses it
        /// to turn the user and group ids on records into display names.
        /// </summary>
        ObservableCollection<DatabaseType> _SecuredSourceList = null;
        DatabaseType _SelectedSecuredList = null;
        /// <summary>
        /// ID of the DatabaseItem row being edited. It is empty in add mode, and AddCommand uses it
        /// to find the row to replace after an update.
        /// </summary>
        private string _EditingID = "";

        public ICommand SelectPathCommand { get { if (_SelectPathCommand == null) { _SelectPathCommand = new RelayCommand(param => OpenFileDialog(param), param => true); } return _SelectPathCommand; } }
        public ICommand CloseCommand { get { if (_CloseCommand == null) { _CloseCommand = new RelayCommand(param => this.WindowState = PopupWindowState.Closed, param => true); } return _CloseCommand; } }

        /// <summary>
        /// True in add mode and false in edit mode. Besides locking the name field, AddCommand uses
        /// this flag to choose between Insert and Update.
        /// </summary>
        public bool CanEditName { get { return _CanEditName; } set { _CanEditName = value; OnPropertyChanged("CanEditName"); } }
        private bool _CanEditName = true;
        public string AddCommandButtonName { get { return _AddCommandButtonName; } set { _AddCommandButtonName = value; OnPropertyChanged("AddCommandButtonName"); } }
        private string _AddCommandButtonName = "Add";

        /// <summary>
        /// The setter calls LoadItems, so changing the type filter reloads the list at once. As an
        /// item's type, Document counts as "no type chosen" in AddCommand. As the filter value, it
        /// lets any newly saved item be added to the visible list.
        /// </summary>
        public ImageTypes SelectedImageType { get { return _SelectedImageType; } set { _SelectedImageType = value; OnPropertyChanged("SelectedImageType"); LoadItems(); } }
        private ImageTypes _SelectedImageType = ImageTypes.Document;

        /// <summary>
        /// Both flags are refreshed by LoadItems from the security result for the selected scope.
        /// </summary>
        bool _CanAdd = false; bool _CanEdit = false;
        public bool CanEdit { get { return _CanEdit; } set { _CanEdit = value; OnPropertyChanged("CanEdit"); } }
        public bool CanAdd { get { return _CanAdd; } set { _CanAdd = value; OnPropertyChanged("CanAdd"); } }


        /// <summary>
        /// Order matters here. ClearEntry makes CurrentItem non-null before anything reads it.
        /// PopulateUserGroupList then selects the first scope, and that setter starts the first
        /// LoadItems. The remaining handlers are subscribed after that.
        /// </summary>
        public ImagesViewModel(ImagesView view, IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Images", 
            "Databases", "AddImagesPopupViewModelBase", Client.Infrastructure.PopupWindowState.Closed)
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;

            Items = new ObservableCollection<DatabaseItem>();

            _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ImportCompleted>().Subscribe(ImportComplete);

            ClearEntry();
            // Selecting entry 0 inside this call triggers the initial load through the
            // SelectedSecuredList setter.
            PopulateUserGroupList();
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);

            _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.QuickLinksClosed>().Publish("closed");
        }

        /// <summary>
        /// Opens the purge confirmation popup and passes it the selected scope and a fresh purge
        /// id. Nothing is deleted here. The purge runs only when a PurgeDatabaseEvent with the same
        /// id reaches Purge. SelectedSecuredList must be non-null when the command runs.
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand(param =>
                    {
                        _PurgeID = Guid.NewGuid().ToString();
                        PurgeDatabasePopupViewModel pd = _container.Resolve<PurgeDatabasePopupViewModel>();
                        pd.PurgeID = _PurgeID;
                        pd.DatabaseName = "Images";
                        pd.SetDatabase(_SelectedSecuredList.ID, _SelectedSecuredList.SelectedType);
                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(pd);

                    }, param => true);
                }
                return _PurgeCommand;
            }
        }
        private bool _CancelCommandVisible = true;
        public bool CancelCommandVisible { get { return _CancelCommandVisible; } set { _CancelCommandVisible = value; OnPropertyChanged("CancelCommandVisible"); } }


        /// <summary>
        /// Carries out a purge confirmed by the popup this instance opened. It maps the payload's
        /// scope to PurgeSource arguments: Global and GlobalUserGroup (and any other value) give
        /// PurgeSource(null, null, null), User gives the user id and Group gives the group id. For
        /// example, DeleteType {User, ID 7} calls PurgeSource(7, null, null).
        /// </summary>
        private void Purge(PurgeDatabasePayload p)
        {
            if (p != null && p.EventID == this._PurgeID)
            {
                int? UserId = null; int? GroupId = null;
                // PurgeSource belongs to IImportableProvider, so the resolved image provider is
                // cast to that interface.
                PriraVik.Client.Infrastructure.DataProviders.IImportableProvider database = (PriraVik.Client.Infrastructure.DataProviders.IImportableProvider)this._container.Resolve<PriraVik.Client.Infrastructure.DataProviders.IImageProvider>();
                UserId = null; GroupId = null;
                bool Global = false;
                switch (p.DeleteType.SelectedType)
                {
                    case DatabaseTypes.Global: Global = true; UserId = null; GroupId = null; break;
                    case DatabaseTypes.User: UserId = p.DeleteType.ID; break;
                    case DatabaseTypes.Group: GroupId = p.DeleteType.ID; break;
                    case DatabaseTypes.GlobalUserGroup: default: Global = true; UserId = null; GroupId = null; break;
                }

                // The shared import progress state shows the purge. Cancel is hidden because this
                // worker does not support cancellation.
                ImportInProgress = true; ImportMessage = "Purging Database"; CancelCommandVisible = false;
                try
                {
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = false;
                    bw.DoWork += delegate (object s, DoWorkEventArgs args)
                    {
                        // The switch makes Global and a user or group id mutually exclusive, so at
                        // most one PurgeSource call runs.
                        if (Global) database.PurgeSource(null, null, null);
                        if (UserId != null || GroupId != null) database.PurgeSource(UserId, GroupId, null);
                    };
                    // Runs after the worker finishes, whether or not PurgeSource threw. It resets
                    // the progress display and reloads the list so purged records disappear.
                    bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                    {
                        ImportInProgress = false; ImportMessage = "";
                        this.CancelCommandVisible = true;
                        LoadItems();
                    };
                    // The catch below covers only setting up and starting the worker. An exception
                    // thrown inside DoWork reaches the completed handler instead.
                    bw.RunWorkerAsync();
                } catch (Exception) { this.ImportInProgress = false; this.ImportMessage = "Purging Database"; this.CancelCommandVisible = true; }
            }
        }

        /// <summary>
        /// Shows status text only for the import this instance started. The message is set through
        /// the application Dispatcher, so the bound property changes on the UI thread whatever
        /// thread published the update.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null && p.JobID == this._ImportGUID)
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    this.ImportMessage = p.Message;
                }));
            }
        }
        /// <summary>
        /// Handles ImportStarted and switches the popup into its import-in-progress state only for
        /// the matching job id.
        /// </summary>
        private void EnableImport(string id)
        {
            if (this._ImportGUID == id)
            {
                this.ImportMessage = "Import Started.";
                this.ImportInProgress = true;
            }
        }
        /// <summary>
        /// Clears the import message and progress flag without checking the id it is given.
        /// </summary>
        private void DisableImport(string id)
        {
            this.ImportMessage = "";
            this.ImportInProgress = false;
        }

        public string ImportMessage { get { return _ImportMessage; } set { _ImportMessage = value; OnPropertyChanged("ImportMessage"); } }
        public bool ImportInProgress { get { return _ImportInProgress; } set { _ImportInProgress = value; OnPropertyChanged("ImportInProgress"); } }
        /// <summary>
        /// Asks the import machinery to cancel the current job by publishing its id on two events.
        /// ImportInProgress is not cleared here; ImportComplete clears it when the matching
        /// completion event arrives.
        /// </summary>
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    _CancelImportCommand = new RelayCommand(param =>
                    {
                        _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(this._ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = this._ImportGUID });
                    }, param => true);
                }
                return _CancelImportCommand;
            }
        }
        public ObservableCollection<DatabaseType> SecuredSourceList { get { return _SecuredSourceList; } set { _SecuredSourceList = value; OnPropertyChanged("SecuredSourceList"); } }
        /// <summary>
        /// Only a non-null selection reloads, so setting it to null in Dispose starts no load.
        /// </summary>
        public DatabaseType SelectedSecuredList { get { return _SelectedSecuredList; } set { _SelectedSecuredList = value; OnPropertyChanged("SelectedSecuredList"); if (value != null) LoadItems(); } }


        /// <summary>
        /// Builds the scope list for the given user, or for the default when u is null, and selects
        /// the first entry. Indexing [0] requires the returned list to hold at least one entry.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            this.SecuredSourceList = PriraVik.Desktop.Databases.Models.DatabaseSecurity.PopulateUserGroupList(_container, u);
            this.SelectedSecuredList = this.SecuredSourceList[0];
        }

        /// <summary>
        /// Handles import completion for this instance's job: it reloads the list to show imported
        /// records, then leaves the progress state. ImportMessage is not cleared here.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == this._ImportGUID)
            {
                this.LoadItems();
                this.ImportInProgress = false;
            }
        }

        /// <summary>
        /// Refreshes Items for the current scope and type filter. It resolves the provider and
        /// computes security on the calling thread, clears the list, fetches records in DoWork, and
        /// builds the rows in RunWorkerCompleted. If no provider is registered, it shows a message
        /// and leaves the list as it was.
        /// </summary>
        private void LoadItems(string databaseID = "")
        {
            if (this.LoadingDatabase) return;
            _Database = this._container.Resolve<Client.Infrastructure.DataProviders.IImageProvider>();
            if (this._Database == null)
            {
                PriraVik.Client.Infrastructure.Message m = new Client.Infrastructure.Message();
                m.MessageContents = "The image data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
            else
            {
                // The security lookup takes the literal key as given, together with the selected
                // scope and the full scope list. It supplies the add and edit rights, the user id
                // and groups used for the fetch, and the per-record edit check.
                SelectedSecuredItem sItem = PriraVik.Desktop.Databases.Models.DatabaseSecurity.GetItemSecurity(this._container, "ReferencesAdmin_0A274BA50411_", SelectedSecuredList, SecuredSourceList.ToList());
                this.CanEdit = sItem.CanEdit;
                this.CanAdd = sItem.CanAdd;
                if (Items == null) Items = new ObservableCollection<DatabaseItem>();
                // The old rows are removed right away, so the list stays empty until the fetch
                // finishes.
                Items.Clear();
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;

                // Shared by both worker delegates: DoWork replaces it and the completed handler
                // reads it. If the fetch throws, it stays empty and no rows are added.
                List<PriraVik.BusinessObjects.ImageItem> itemz = new List<ImageItem>();
                this.LoadingDatabase = true;
                bw.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    // The third Get argument is true only for Global and GlobalUserGroup. Global
                    // passes no user and no groups. GlobalUserGroup passes the security result's
                    // user id and groups. Group passes only the selected entry's id, so a group
                    // entry with ID 12 calls Get(null, [12], false, type). User passes the
                    // security result's user id, not the selected entry's ID.
                    switch(this.SelectedSecuredList.SelectedType)
                    {
                        case DatabaseTypes.Global: itemz = _Database.Get(null, new List<int>(), true, this._SelectedImageType); break;
                        case DatabaseTypes.GlobalUserGroup: itemz = _Database.Get(sItem.UserID, sItem.Groups, true, this._SelectedImageType); break;
                        case DatabaseTypes.Group: List<int> Groups = new List<int>(); Groups.Add(_SelectedSecuredList.ID); itemz = _Database.Get(null, Groups, false, this._SelectedImageType); break;
                        case DatabaseTypes.User: itemz = _Database.Get(sItem.UserID, new List<int>(), false, this._SelectedImageType); break;
                    }
                };
                bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    // A fetch error is shown as a message, but the handler carries on, so the loop
                    // adds nothing and the loading flag is still cleared.
                    if (args.Error != null)
                    {
                        Client.Infrastructure.Message loadError = new Client.Infrastructure.Message();
                        loadError.MessageContents = args.Error.Message;
                        loadError.Title = "Database Error";
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                    }
                    foreach (ImageItem i in itemz)
                    {
                        // Edit rights are worked out per record from the selected scope and the
                        // record's own user and group ids.
                        bool CanEdit = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, i.UserID, i.GroupID);
                        // Owner label: a user id takes precedence over a group id. Each id is
                        // looked up among SecuredSourceList entries of the same kind, and an id
                        // with no matching entry is labelled "Illegal User Access" or "Illegal
                        // Group Access". A record with neither id stays "Global". For example,
                        // UserID 5 with an entry {User, ID 5, DisplayName "Me"} gives Owner "Me".
                        string Owner = "Global";
                        if (i.UserID != null)
                        {
                            if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == i.UserID.Value) > 0)
                            {
                                Owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == i.UserID.Value).ToList()[0].DisplayName;
                            }
                            else
                            {
                                Owner = "Illegal User Access";
                            }
                        } else if (i.GroupID != null)
                        {
                            if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == i.GroupID.Value) > 0)
                            {
                                Owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == i.GroupID.Value).ToList()[0].DisplayName;
                            } else
                            {
                                Owner = "Illegal Group Access";
                            }
                        }
                        DatabaseItem di = new DatabaseItem(i, CanEdit);
                        di.Owner = Owner;
                        Items.Add(di);
                    }
                    // This is the only place the guard is cleared, and the next LoadItems call
                    // depends on it.
                    this.LoadingDatabase = false;
                };
                bw.RunWorkerAsync();
            }

        }

        public bool LoadingDatabase { get { return _LoadingDatabase; } set { _LoadingDatabase = value; OnPropertyChanged("LoadingDatabase"); } }

        public ObservableCollection<DatabaseItem> Items { get { return _Items; } set { _Items = value; OnPropertyChanged("Items"); } }

        /// <summary>
        /// FocusPath is toggled around the change so the view is notified to move focus to the path
        /// field.
        /// </summary>
        public ImageItem CurrentItem { get { return _CurrentItem; } set { FocusPath = false; _CurrentItem = value; OnPropertyChanged("CurrentItem"); FocusPath = true; } }
        #region commands
        /// <summary>
        /// Builds an ImportEvent for ImageItem records into the image provider, at the security
        /// level of the selected scope, and publishes it. Any exception stops the request without
        /// showing a message.
        /// </summary>
        public System.Windows.Input.ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            PriraVik.Client.Infrastructure.Events.ImportEvent ie = new PriraVik.Client.Infrastructure.Events.ImportEvent();
                            ie.ImportDataType = typeof(PriraVik.BusinessObjects.ImageItem);
                            ie.ImportableDatabase = "Images";
                            ie.WaitForExitBlockingMessage = false;
                            switch (_SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Global: ie.GroupUserGlobal = Client.Infrastructure.Events.ImportSecuirtyLevel.Global; break;
                                // In the combined view, the import goes to the first User entry in
                                // the scope list. It falls back to Global when there is no User
                                // entry or that entry's ID is null.
                                case DatabaseTypes.GlobalUserGroup:
                                    if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                    {
                                        ie.GroupUserGlobal = Client.Infrastructure.Events.ImportSecuirtyLevel.User;
                                        ie.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                        if (ie.GroupUserId == null) ie.GroupUserGlobal = Client.Infrastructure.Events.ImportSecuirtyLevel.Global;
                                    } else
                                    {
                                        ie.GroupUserGlobal = Client.Infrastructure.Events.ImportSecuirtyLevel.Global;
                                    }
                                    break;
                                case DatabaseTypes.Group: ie.GroupUserGlobal = Client.Infrastructure.Events.ImportSecuirtyLevel.Group; ie.GroupUserId = _SelectedSecuredList.ID; break;
                                case DatabaseTypes.User: ie.GroupUserGlobal = Client.Infrastructure.Events.ImportSecuirtyLevel.User; ie.GroupUserId = _SelectedSecuredList.ID; break;
                            }
                            ie.StorageProvider = (PriraVik.Client.Infrastructure.DataProviders.IImportableProvider)this._container.Resolve<PriraVik.Client.Infrastructure.DataProviders.IImageProvider>();
                            // The job id is stored before publishing, so any started, status or
                            // completed event raised while Publish runs already matches this
                            // request.
                            this._ImportGUID = ie.ImportGUID;

                            _eventaggregator.GetEvent<ImportRequested>().Publish(ie);
                        }
                        catch (Exception ex)
                        {
                            string t = ex.Message.ToString();
                        }
                    });
                }
                return _ImportCommand;
            }
        }
        /// <summary>
        /// Exports the ImageItem behind every row now in Items as an object list, so the export
        /// follows the current scope and type filter. If Items is null, the exception is caught and
        /// nothing is exported.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            List<object> ide = new List<object>();
                            foreach (DatabaseItem k in _Items) { ide.Add(k.Item); }
                            PriraVik.Client.Infrastructure.Events.ExportEvent de = new Client.Infrastructure.Events.ExportEvent();
                            de.DataTableToExport = null;
                            de.ExportObjectType = Client.Infrastructure.Events.ExportEvent.ExportTypes.ObjectList;
                            de.ExportType = typeof(PriraVik.BusinessObjects.ImageItem);
                            de.ItemsToExport = ide;
                            de.ItemToExport = null;
                            _eventaggregator.GetEvent<ExportRequested>().Publish(de);
                        }
                        catch (Exception ex)
                        {
                            string t = ex.Message.ToString();
                        }
                    });
                }
                return _ExportCommand;
            }
        }
        /// <summary>
        /// Saves CurrentItem after validating it. In add mode it inserts the item under the
        /// selected scope; in edit mode it updates the record and replaces its row. Any failure is
        /// shown as a "Database Error" message.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            string msg = "";
                            string hdrs = "The following fields are required:\n";
                            string warn = "";
                            string hdrw = "The following errors occurred:\n";

                            // Document is treated as an unset type, so it is reported as a missing
                            // field.
                            if (CurrentItem.ImageType == ImageTypes.Document) msg += "Image Type\n";
                            if (CurrentItem.Name == null || CurrentItem.Name.Trim() == "") msg += "Image Name\n";
                            if (CurrentItem.Path == null || CurrentItem.Path.Trim() == "") msg += "Image Path\n";

                            // Paths starting with \\ are network paths and skip the existence
                            // warning. A local path that does not exist gets a warning, and any
                            // warning blocks the save just like a missing field.
                            if (CurrentItem.Path != null && !CurrentItem.Path.StartsWith(@"\\"))
                            {
                                if (!File.Exists(CurrentItem.Path))
                                {
                                    warn += "Please verify the Image Path. Cannot find file `" + CurrentItem.Path + "`";
                                }
                            }
                            // When the file exists, it is loaded to check its size: wider than 700
                            // or higher than 50 pixels each add a warning. For example, an 800x40
                            // image gives only the width warning. A file that cannot be read as an
                            // image adds nothing.
                            try
                            {
                                if (File.Exists(CurrentItem.Path))
                                {
                                    Image b = Image.FromFile(CurrentItem.Path);
                                    if (b.Width > 700) warn += "Image cannot be more than 700px wide.  The width is currently " + b.Width.ToString() + Environment.NewLine;
                                    if (b.Height > 50) warn += "Image cannot be more than 50px high.  The height is currently " + b.Height.ToString() + Environment.NewLine;
                                }

                            } catch (Exception) { }

                            // Each header is added only when its section has text. The final text
                            // is the required-fields part followed by the errors part. For
                            // example, a missing name plus a 60px height gives the required
                            // header, "Image Name", then the errors header and the height line.
                            if (msg.Length > 0)
                            {
                                msg = hdrs + msg;
                            }
                            if (warn.Length > 0)
                            {
                                warn = hdrw + warn;
                            }
                            if (msg.Length > 0 || warn.Length > 0)
                            {
                                msg += warn;
                            }
                            if (msg.Length > 0)
                            {
                                PriraVik.Client.Infrastructure.Message m = new Client.Infrastructure.Message();
                                m.Title = "Image Error";
                                m.MessageContents = msg;
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }

                            _Database = this._container.Resolve<Client.Infrastructure.DataProviders.IImageProvider>();
                            // Add mode: the new record's owner ids come from the scope, and the
                            // new row is added to the list without a reload.
                            if (CanEditName)
                            {
                                int? Userid = null;
                                int? GroupId = null;

                                // Global leaves both ids null. User and GlobalUserGroup both use
                                // the ID of the first User entry in the scope list, if there is
                                // one, rather than the selected entry. Group uses the selected
                                // entry's ID.
                                switch(_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global: break;
                                    case DatabaseTypes.User: 
                                    case DatabaseTypes.GlobalUserGroup:
                                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                            Userid = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID; break;
                                    case DatabaseTypes.Group: GroupId = _SelectedSecuredList.ID; break;
                                }
                                // Insert returns the new database id. It is stored on the item, so
                                // the row can later be deleted or edited by that id.
                                int idd = _Database.Insert(CurrentItem, Userid, GroupId);
                                CurrentItem.DatabaseID = idd;
                                // The new row is shown only if it matches the type filter, or the
                                // filter is Document.
                                if (this.SelectedImageType == CurrentItem.ImageType || this.SelectedImageType == ImageTypes.Document)
                                {
                                    DatabaseItem di = new DatabaseItem(CurrentItem, true);
                                    // Owner here is "User" in the combined view and otherwise the
                                    // selected entry's Name, while LoadItems uses DisplayName.
                                    if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup) di.Owner = "User"; else di.Owner = _SelectedSecuredList.Name;
                                    Items.Add(di);
                                }
                            }
                            else
                            {
                                // Edit mode: the edited row is found by _EditingID with Single. If
                                // there is no match or more than one, the catch leaves rpos at 0,
                                // owner empty and no row removed. The record is still updated, and
                                // the new row goes to the top of the list.
                                string owner = "";
                                int rpos = 0;
                                try
                                {
                                    rpos = this._Items.IndexOf(this._Items.Single(k => k.ID == this._EditingID));
                                    owner = _Items[rpos].Owner;
                                    Items.RemoveAt(rpos);
                                } catch (Exception) { }
                                // CurrentItem is the copy made by EditCommand and carries the
                                // record's DatabaseID.
                                _Database.Update(CurrentItem);
                                if (this.SelectedImageType == CurrentItem.ImageType || this.SelectedImageType == ImageTypes.Document)
                                {
                                    DatabaseItem di = new DatabaseItem(CurrentItem, true); di.Owner = owner;
                                    // The updated row goes back at its old position to keep the
                                    // list order. If its type no longer matches the filter, it is
                                    // left out.
                                    Items.Insert(rpos, di);
                                }
                            }
                            // The form resets only after a successful save. Validation failures
                            // return earlier and keep the entered values.
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            Client.Infrastructure.Message m = new Client.Infrastructure.Message();
                            m.MessageContents = ex.Message.ToString();
                            m.Title = "Database Error";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            // FocusName is toggled so focus returns to the name field after an
                            // error.
                            FocusName = false; FocusName = true;
                        }
                    });
                }
                return _AddCommand;
            }
        }
        /// <summary>
        /// Puts the form back in add mode: a fresh empty ImageItem, the name field editable, the
        /// button labelled "Add", no row being edited, and focus on the name field.
        /// </summary>
        private void ClearEntry()
        {
            FocusName = false;
            CurrentItem = new ImageItem();
            CanEditName = true;
            AddCommandButtonName = "Add";
            FocusName = true;
            _EditingID = "";
        }

        /// <summary>
        /// Removes the aggregator subscriptions and empties the collections. Setting
        /// SelectedSecuredList to null starts no reload because of the null check in its setter.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);
            if (Items != null) Items.Clear();
            if (SecuredSourceList != null) SecuredSourceList.Clear();
            Items = null;
            SelectedSecuredList = null;
        }

        /// <summary>
        /// Resets the entry form to add mode; any exception is caught without a message.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            ClearEntry();
                        }
                        catch (Exception ex)
                        {
                            string t = ex.Message.ToString();
                        }
                    });
                }
                return _ClearCommand;
            }
        }
        /// <summary>
        /// Deletes the record behind a DatabaseItem row after a Yes/No confirmation. The dialog is
        /// shown inside DoWork, and the answer is acted on in RunWorkerCompleted. ClearEntry below
        /// runs right after the worker starts, before the user answers.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                DatabaseItem databaseIem = (DatabaseItem)param;
                                ImageItem di = (ImageItem)databaseIem.Item;
                                _Database = this._container.Resolve<Client.Infrastructure.DataProviders.IImageProvider>();
                                PriraVik.Client.Infrastructure.Services.DialogBox box = new PriraVik.Client.Infrastructure.Services.DialogBox();
                                box.Title = "Delete Image?"; box.Message = "Are you sure you wish to delete  `" + di.Name + "`?";
                                box.Buttons.Yes = true; box.Buttons.No = true;
                                // Starts as Non, so any answer other than Yes leaves the record
                                // and the row untouched.
                                PriraVik.Client.Infrastructure.Services.DialogBoxStatus status = Client.Infrastructure.Services.DialogBoxStatus.Non;
                                BackgroundWorker bq = new BackgroundWorker();
                                bq.WorkerReportsProgress = true; bq.WorkerSupportsCancellation = false;
                                bq.DoWork += delegate (object s, DoWorkEventArgs args) {
                                    PriraVik.Client.Infrastructure.Services.DialogBoxService dbs = (PriraVik.Client.Infrastructure.Services.DialogBoxService)this._container.Resolve<PriraVik.Client.Infrastructure.Services.DialogBoxService>();
                                    status = dbs.Show(box);
                                };
                                bq.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args) {
                                    if (status == Client.Infrastructure.Services.DialogBoxStatus.Yes)
                                    {
                                        try
                                        {
                                            // A row without a DatabaseID is only removed from the
                                            // list; the provider is not called for it.
                                            if (di.DatabaseID != null) _Database.Delete(di.DatabaseID.Value);
                                            Items.Remove(databaseIem);
                                        }
                                        catch (Exception) { };
                                    }
                                };
                                bq.RunWorkerAsync();
                            }
                        }
                        catch (Exception ex)
                        {
                            string t = ex.Message.ToString();
                        }
                        ClearEntry();
                    });
                }
                return _DeleteCommand;
            }
        }
        /// <summary>
        /// Loads a row into the form in update mode. ImageType, Name, Path and DatabaseID are
        /// copied into a new ImageItem, so editing the form does not change the listed row before
        /// AddCommand saves it. Other properties are not copied.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                DatabaseItem p = (DatabaseItem)param;
                                this._EditingID = p.ID;
                                CanEditName = false;
                                FocusPath = false;
                                ImageItem t = (ImageItem)p.Item;
                                ImageItem t1 = new ImageItem();
                                t1.ImageType = t.ImageType;
                                t1.Name = t.Name;
                                t1.Path = t.Path;
                                t1.DatabaseID = t.DatabaseID;
                                CurrentItem = t1;
                                FocusPath = true;
                                AddCommandButtonName = "Update";
                            }
                        }
                        catch (Exception ex)
                        {
                            string t = ex.Message.ToString();
                        }
                    });
                }
                return _EditCommand;
            }
        }
        /// <summary>
        /// Fills the form with a new ImageItem that copies only the type and path of the chosen
        /// row. The name and DatabaseID are left unset, and focus moves to the name field.
        /// </summary>
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    _DuplicateCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param != null)
                            {
                                if (param is DatabaseItem)
                                {
                                    FocusName = false;
                                    ImageItem p = (ImageItem)(((DatabaseItem)param).Item);
                                    ImageItem t = new ImageItem();
                                    t.ImageType = p.ImageType;
                                    t.Path = p.Path;
                                    CurrentItem = t;
                                    FocusName = true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string t = ex.Message.ToString();
                        }
                    });
                }
                return _DuplicateCommand;
            }
        }
        #endregion
        /// <summary>
        /// Lets the user pick one image file and writes its path into CurrentItem. The dialog opens
        /// in the folder of the current path, unless that path is empty or a \\ network path.
        /// </summary>
        private void OpenFileDialog(object param)
        {
            PriraVik.Client.Infrastructure.Services.IOpenFileDialogService ds = (PriraVik.Client.Infrastructure.Services.IOpenFileDialogService)_container.Resolve<PriraVik.Client.Infrastructure.Services.IOpenFileDialogService>();
            PriraVik.Client.Infrastructure.Services.OpenFile df = new PriraVik.Client.Infrastructure.Services.OpenFile();
            df.Title = "Select Image";
            df.MultiSelect = false;
            if (CurrentItem.Path != null && CurrentItem.Path.Trim() != "" && !CurrentItem.Path.StartsWith(@"\\"))
            {
                string StartingPath = Path.GetDirectoryName(CurrentItem.Path);
                df.StartingPath = StartingPath;
            }
            ds.OpenFileDialog(ref df);
            if (df.FileSelected)
            {
                // With MultiSelect off there is at most one name; if there were more, the last one
                // would win.
                foreach (string s in df.SelectedFileName)
                {
                    CurrentItem.Path = s;
                }
            }
            // The path is changed on the existing CurrentItem object, so change notifications for
            // CurrentItem and Path are raised to make the bindings read it again.
            base.OnPropertyChanged("CurrentItem");
            base.OnPropertyChanged("Path");
        }


    }
}
