/*
 * Backs a screen that lists port mapping records and edits one record at a time through bindable
 * entry fields. Records are read from a port mapping provider resolved from the Unity container on
 * a BackgroundWorker, wrapped in DatabaseItem rows and shown in Items. Add, update, delete and
 * purge call that provider, while import and export publish Prism events. The entry fields switch
 * between add mode and edit mode through CanEditName, which ClearEntry sets and EditCommand
 * clears. Import progress comes back as aggregator events, matched against the job id stored when
 * ImportCommand publishes its request, and LoadingDatabase keeps a second reload from starting
 * while one is running.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Desktop.Shipping.Views;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// View model for the port mapping list and its entry form; the entry fields below hold the
    /// record being typed or edited, and CurrentItem turns them into a PortMapping.
    /// </summary>
    public class PortMappingDatabaseViewModel : ViewModelBase, IPortMappingDatabaseViewModel
    {

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private bool _CanEditName = true;
        private ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// Holds the provider last resolved from the container; each operation resolves it again
        /// before use, so this is only the most recent instance.
        /// </summary>
        private IPortMappingProvider _database = null;
        private string _AddCommandButtonName = "Add";
        private bool _FocusName;
        /// <summary>
        /// Set for the whole time a background load runs; LoadItems returns at once while it is
        /// true, so at most one load is running.
        /// </summary>
        private bool _LoadingDatabase = false;

        // import
        private string _ImportGUID;
        /// <summary>
        /// CanAdd and CanEdit start false and become true only when LoadItems finds a provider.
        /// </summary>
        private bool _CanAdd = false;
        private bool _CanEdit = false;
        private string _EditingID = null;

        /// <summary>
        /// Null in add mode or after Duplicate; in edit mode it holds the DatabaseID of the row
        /// being edited, which AddCommand uses to find that row again.
        /// </summary>
        private int? _ID;
        private string _PostalCode;
        private string _CountryCode;
        private string _StateCode;
        private string _CityName;
        private string _Station;
        private string _IORCode;
        private string _ServiceCommitCode;



        /// <summary>
        /// Creates an empty Items collection before the first load, because LoadItems clears and
        /// fills it and would fail on null. The handlers are subscribed here and removed again in
        /// Dispose.
        /// </summary>
        public PortMappingDatabaseViewModel(IPortMappingDatabaseView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Port Mapping Database")
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;

            this.Items = new ObservableCollection<DatabaseItem>();

            // ImportComplete is subscribed to ImportCompleted here and again below, so one
            // matching completion event can reach the handler twice; each call reloads only if no
            // load is already running.
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            // Starts the first background load; rows appear later, when the worker completes.
            LoadItems();
            ClearEntry();


            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseChange);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            // FocusName is set false here and flipped to true by the worker below, so the true
            // value arrives as a separate change notification after construction has returned.
            FocusName = false;

            // The worker only sleeps about 100 ms; its completion handler runs on the thread that
            // started it, which lets FocusName change there after the delay.
            BackgroundWorker bwIni = new BackgroundWorker();
            bwIni.WorkerReportsProgress = true;
            bwIni.WorkerSupportsCancellation = false;
            bwIni.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                Thread.Sleep(100);
            };
            bwIni.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
            {
                FocusName = true;
            };
            bwIni.RunWorkerAsync();
        }
        #region DatabaseCommands
        public string ServiceCommitCode
        {
            get { return _ServiceCommitCode; }
            set
            {
                _ServiceCommitCode = value;
                OnPropertyChanged("ServiceCommitCode");
            }
        }

        public string IORCode
        {
            get { return _IORCode; }
            set
            {
                _IORCode = value;
                OnPropertyChanged("IORCode");
            }
        }

        public string Station
        {
            get { return _Station; }
            set
            {
                _Station = value;
                OnPropertyChanged("Station");
            }
        }

        public string CityName
        {
            get { return _CityName; }
            set
            {
                _CityName = value;
                OnPropertyChanged("CityName");
            }
        }

        public string StateCode
        {
            get { return _StateCode; }
            set
            {
                _StateCode = value;
                OnPropertyChanged("StateCode");
            }
        }

        public string CountryCode
        {
            get { return _CountryCode; }
            set
            {
                _CountryCode = value;
                OnPropertyChanged("CountryCode");
            }
        }

        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        public int? ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        #endregion

        #region Purge
        /// <summary>
        /// Built lazily once and reused, like every command in this class.
        /// </summary>
        private ICommand _PurgeCommand;
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    // Asks for confirmation before purging; the dialog runs inside a
                    // BackgroundWorker and the answer is passed to the completion handler through
                    // the captured status variable.
                    _PurgeCommand = new RelayCommand(
                        param =>
                        {
                            DialogBox db = new DialogBox
                            {
                                Title = "Delete?",
                                Message = "Are you sure you wish to purge the database?"
                            };
                            db.Buttons.Yes = true;
                            db.Buttons.No = true;
                            // Starts as Cancel, so the purge runs only when the dialog actually
                            // returns Yes; No, Cancel or an exception in Show all leave the data
                            // untouched.
                            DialogBoxStatus status = DialogBoxStatus.Cancel;

                            BackgroundWorker bwConfirm = new BackgroundWorker();
                            bwConfirm.WorkerReportsProgress = true;
                            bwConfirm.WorkerSupportsCancellation = false;
                            bwConfirm.DoWork += delegate (object s, DoWorkEventArgs args)
                            {
                                var dialog = _container.Resolve<DialogBoxService>();
                                status = dialog.Show(db);
                            };
                            bwConfirm.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                            {
                                if (status == DialogBoxStatus.Yes)
                                {
                                    Purge();
                                }
                            };
                            bwConfirm.RunWorkerAsync();
                        },
                        param => true
                    );
                }
                return _PurgeCommand;
            }
        }

        /// <summary>
        /// Empties the whole store through the provider's IImportableProvider side on a worker,
        /// shows a busy message with the cancel button hidden while it runs, and then reloads the
        /// list.
        /// </summary>
        void Purge()
        {
            // The cast throws if the resolved provider does not implement IImportableProvider, and
            // it sits before the try block, so that exception leaves Purge before any state
            // changes.
            IImportableProvider database = (IImportableProvider)_container.Resolve<IPortMappingProvider>();
            ImportInProgress = true;
            ImportMessage = "Purging Database";
            CancelCommandVisible = false;
            try
            {
                BackgroundWorker bwPurge = new BackgroundWorker();
                bwPurge.WorkerReportsProgress = true;
                bwPurge.WorkerSupportsCancellation = false;
                bwPurge.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    // Runs off the UI thread; an exception thrown here goes to RunWorkerCompleted
                    // rather than the catch below, so the busy state is still reset and the list
                    // reloaded.
                    database.PurgeSource(null, null, null);
                };

                // Runs whether or not the purge succeeded: it clears the busy flag and message,
                // shows the cancel button again and reloads from the provider so Items matches the
                // store.
                bwPurge.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    ImportInProgress = false;
                    ImportMessage = "";
                    CancelCommandVisible = true;
                    LoadItems();
                };
                bwPurge.RunWorkerAsync();
            }
            catch (Exception e)
            {
                ImportInProgress = false;
                ImportMessage = "Purging Database";
                CancelCommandVisible = true;
            }
        }
        #endregion

        #region ImportExport

        private bool _CancelCommandVisible = true;
        public bool CancelCommandVisible
        {
            get { return _CancelCommandVisible; }
            set
            {
                _CancelCommandVisible = value;
                OnPropertyChanged("CancelCommandVisible");
            }
        }

        /// <summary>
        /// Shows status text only for this view's own import job. The setter is marshalled to the
        /// application dispatcher so that ImportMessage is always raised on the UI thread, whatever
        /// thread published the update.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                if (p.JobID == _ImportGUID)
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        ImportMessage = p.Message;
                    }));
                }
            }
        }

        /// <summary>
        /// Switches to the busy state only when the start event carries this view's import job id.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID == id)
            {
                this.ImportMessage = "Import Started.";
                this.ImportInProgress = true;
            }
        }

        private void DisableImport(string id)
        {
            this.ImportMessage = "";
            this.ImportInProgress = false;
        }

        private string _ImportMessage;
        public string ImportMessage
        {
            get { return _ImportMessage; }
            set
            {
                _ImportMessage = value;
                OnPropertyChanged("ImportMessage");
            }
        }

        private bool _ImportInProgress;
        public bool ImportInProgress
        {
            get { return _ImportInProgress; }
            set
            {
                _ImportInProgress = value;
                OnPropertyChanged("ImportInProgress");
            }
        }

        /// <summary>
        /// Publishes a cancel request and a status dialog cancel for the current job id; before any
        /// import has been requested that id is null.
        /// </summary>
        private RelayCommand _CancelImportCommand;
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    _CancelImportCommand = new RelayCommand(
                        param =>
                        {
                            _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                        },
                        param => true
                    );
                }
                return _CancelImportCommand;
            }
        }

        /// <summary>
        /// A matching completion reloads the list from the provider and clears the busy flag;
        /// completions for other jobs are ignored.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == _ImportGUID)
            {
                LoadItems();
                this.ImportInProgress = false;
            }
        }

        /// <summary>
        /// Clears Items and fills it again from the provider on a BackgroundWorker. The provider
        /// call runs off the UI thread, and the rows are added in the completion handler on the
        /// calling thread. Each record is wrapped as an editable DatabaseItem with owner "Global".
        /// </summary>
        void LoadItems(string loadID = "")
        {
            // Drops a reload requested while a load is running, for example a completion arriving
            // mid-load, so rows are not added twice.
            if (this.LoadingDatabase)
                return;

            Items.Clear();
            CanAdd = false;
            _database = _container.Resolve<IPortMappingProvider>();

            // A missing provider only publishes a message; CanAdd stays false and the list stays
            // empty.
            if (_database == null)
            {
                Message msg = new Message();
                msg.MessageContents = "The port mapping data provider could not be found.  Please verify that the module exists in the framework.";
                msg.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
            else
            {
                CanEdit = true;
                CanAdd = true;
                this.Items.Clear();
                BackgroundWorker backgroundWorkerAuth = new BackgroundWorker();
                backgroundWorkerAuth.WorkerReportsProgress = true;
                backgroundWorkerAuth.WorkerSupportsCancellation = true;
                // Starts as an empty list, so if Get throws inside DoWork the completion handler
                // adds nothing and still resets LoadingDatabase.
                List<PortMapping> itemz = new List<PortMapping>();
                this.LoadingDatabase = true;
                backgroundWorkerAuth.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    itemz = _database.Get();
                };

                // Each Add raises CollectionChanged, which Items turns into another "Items"
                // notification, so a load of 50 records raises 50 of them.
                backgroundWorkerAuth.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    foreach (PortMapping item in itemz)
                    {
                        bool editable = true;
                        string owner = "Global";
                        DatabaseItem di = new DatabaseItem(item, editable);
                        di.Owner = owner;
                        this.Items.Add(di);
                    }
                    // Cleared only here, at the end of the completion handler; until then every
                    // later LoadItems call returns early.
                    this.LoadingDatabase = false;
                };
                backgroundWorkerAuth.RunWorkerAsync();
            }

        }
        #endregion

        #region Properties
        public bool CanEdit
        {
            get { return _CanEdit; }
            set
            {
                _CanEdit = value;
                OnPropertyChanged("CanEdit");
            }
        }

        public bool CanAdd
        {
            get { return _CanAdd; }
            set
            {
                _CanAdd = value;
                OnPropertyChanged("CanAdd");
            }
        }

        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }

        /// <summary>
        /// The setter moves the CollectionChanged handler from the old collection to the new one,
        /// so only the current collection re-raises "Items" and the old one no longer calls back
        /// into this view model.
        /// </summary>
        public ObservableCollection<DatabaseItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                if (_Items != null)
                {
                    _Items.CollectionChanged -= _Items_CollectionChanged;
                }
                _Items = value;
                OnPropertyChanged("Items");
                if (_Items != null)
                {
                    _Items.CollectionChanged += _Items_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Re-raises "Items" on every add, remove or clear, so bindings on the Items property
        /// itself are refreshed as well.
        /// </summary>
        private void _Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }

        public string AddCommandButtonName
        {
            get { return _AddCommandButtonName; }
            set
            {
                _AddCommandButtonName = value;
                OnPropertyChanged("AddCommandButtonName");
            }
        }

        /// <summary>
        /// True in add mode and false in edit mode; AddCommand uses it to choose between Insert and
        /// Update, and ClearEntry sets it back to true.
        /// </summary>
        public bool CanEditName
        {
            get { return _CanEditName; }
            set
            {
                _CanEditName = value;
                OnPropertyChanged("CanEditName");
            }
        }

        public bool FocusName
        {
            get { return _FocusName; }
            set
            {
                _FocusName = value;
                OnPropertyChanged("FocusName");
            }
        }

        /// <summary>
        /// The getter builds a new PortMapping on every read. Each text field is trimmed, and all
        /// fields except CityName are upper-cased; for example a state of " ny " becomes "NY" and a
        /// city of " Austin " becomes "Austin". The setter clears the form, then copies a record's
        /// fields in and sets FocusName.
        /// </summary>
        public PortMapping CurrentItem
        {
            get
            {
                PortMapping item = new PortMapping();
                item.DatabaseID = ID;
                // Null fields are written back as empty strings through their setters, so reading
                // CurrentItem can raise property change notifications and changes the bound
                // fields.
                if (CityName == null) CityName = "";
                if (CountryCode == null) CountryCode = "";
                if (IORCode == null) IORCode = "";
                if (PostalCode == null) PostalCode = "";
                if (ServiceCommitCode == null) ServiceCommitCode = "";
                if (StateCode == null) StateCode = "";
                if (Station == null) Station = "";
                item.CityName = CityName.Trim();
                item.CountryCode = CountryCode.Trim().ToUpper();
                item.IORCode = IORCode.Trim().ToUpper();
                item.PostalCode = PostalCode.Trim().ToUpper();
                item.ServiceCommitCode = ServiceCommitCode.Trim().ToUpper();
                item.StateCode = StateCode.Trim().ToUpper();
                item.Station = Station.Trim().ToUpper();
                return item;
            }
            set
            {
                // ClearEntry runs before the copy, so fields the incoming record leaves null come
                // out null and no leftovers from the previous entry remain; a null value just
                // clears the form.
                FocusName = false;
                ClearEntry();
                OnPropertyChanged("CurrentItem");
                if (value != null)
                {
                    ID = value.DatabaseID;
                    CityName = value.CityName;
                    CountryCode = value.CountryCode;
                    IORCode = value.IORCode;
                    PostalCode = value.PostalCode;
                    ServiceCommitCode = value.ServiceCommitCode;
                    StateCode = value.StateCode;
                    Station = value.Station;
                    FocusName = true;
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Publishes an import request for port mappings at the global level, with the provider as
        /// storage. The request's id is stored first, so the start, status and completion events
        /// that follow can be matched to this view.
        /// </summary>
        private RelayCommand _ImportCommand;
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ImportEvent ie = new ImportEvent();
                                ie.ImportDataType = typeof(PortMapping);
                                ie.ImportableDatabase = "Port Mappings";
                                ie.WaitForExitBlockingMessage = false;
                                ie.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                ie.StorageProvider = (IImportableProvider)_container.Resolve<IPortMappingProvider>();
                                // Stored before publishing, in case a subscriber raises
                                // ImportStarted or status events while Publish is still running.
                                _ImportGUID = ie.ImportGUID;
                                _eventaggregator.GetEvent<ImportRequested>().Publish(ie);
                            }
                            catch (Exception ex)
                            {
                                string e = ex.Message.ToString();
                            }
                        }
                    );
                }
                return _ImportCommand;
            }
        }

        /// <summary>
        /// Exports the underlying PortMapping objects of every row currently in Items, in list
        /// order, as a list export; rows that were only removed locally are not included.
        /// </summary>
        private RelayCommand _ExportCommand;
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                List<object> _itemsToExport = new List<object>();
                                foreach (DatabaseItem di in _Items)
                                {
                                    _itemsToExport.Add(di.Item);
                                }
                                ExportEvent exportEvent = new ExportEvent();
                                exportEvent.DataTableToExport = null;
                                exportEvent.ExportObjectType = ExportEvent.ExportTypes.List;
                                exportEvent.ExportType = typeof(PortMapping);
                                exportEvent.ItemsToExport = _itemsToExport;
                                exportEvent.ItemToExport = null;
                                _eventaggregator.GetEvent<ExportRequested>().Publish(exportEvent);
                            }
                            catch (Exception ex)
                            {
                                string e = ex.Message.ToString();
                            }
                        }
                    );
                }
                return _ExportCommand;
            }
        }

        /// <summary>
        /// Saves the entry form. In add mode it inserts the record through the provider; in edit
        /// mode it replaces the edited row in place and updates the store. On success the form is
        /// cleared back to add mode. Any exception is shown as a "Database Error" message and the
        /// form keeps its contents.
        /// </summary>
        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // Validate returns an empty string for a valid record; any other
                                // text is the message shown to the user, and nothing is saved.
                                if (CurrentItem.Validate().Length > 0)
                                {
                                    Message msg = new Message();
                                    msg.MessageContents = CurrentItem.Validate();
                                    msg.Title = "Invalid Entry";
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    return;
                                }
                                _database = _container.Resolve<IPortMappingProvider>();

                                // Add mode: the record is inserted into the store only; the list
                                // is not changed here.
                                if (this.CanEditName)
                                {
                                    _database.Insert(CurrentItem);
                                    DatabaseItem di = new DatabaseItem(CurrentItem);
                                    di.Owner = "Global";
                                }
                                else
                                {
                                    // Edit mode: the loop looks for the row whose DatabaseID
                                    // equals the edited ID, and the last match wins. If no row
                                    // matches, index stays 0 and the first row is the one
                                    // replaced. A null ID throws at _ID.Value and ends in the
                                    // error message.
                                    int index = 0;
                                    foreach (DatabaseItem i in _Items)
                                    {
                                        PortMapping c = (PortMapping)i.Item;
                                        if (c.DatabaseID.HasValue && c.DatabaseID.Value == this._ID.Value)
                                        {
                                            index = _Items.IndexOf(i);
                                        }
                                    }
                                    string oldOwner = "";
                                    // The new row keeps the old row's owner and its position, so
                                    // the list order stays the same after an update.
                                    DatabaseItem oldItem = this._Items[index];
                                    oldOwner = oldItem.Owner;
                                    PortMapping pm = (PortMapping)oldItem.Item;
                                    Items.RemoveAt(index);
                                    DatabaseItem di = new DatabaseItem(CurrentItem);
                                    di.Owner = oldOwner;
                                    CurrentItem.DatabaseID = pm.DatabaseID;
                                    Items.Insert(index, di);
                                    // The update goes to the store after the list has already been
                                    // changed, so if the update throws, the list shows the edited
                                    // values while the store does not.
                                    _database.Update(CurrentItem);
                                }
                                this.ClearEntry();
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message();
                                message.MessageContents = ex.Message.ToString();
                                message.Title = "Database Error";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                    );
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Appends a row when a PORTMAPPING insert is announced by any publisher, with owner
        /// "Global"; other databases and actions are ignored. If the payload item is not a
        /// PortMapping the cast throws, the exception is dropped and no row is added.
        /// </summary>
        private void DatabaseChange(DatabaseUpdatePayload p)
        {
            try
            {
                if (p != null && p.DatabaseName == "PORTMAPPING" && p.Action == DatabaseAction.Insert)
                {
                    PortMapping i = (PortMapping)p.Item;
                    // The row is built from the entry form and its Item is then replaced by the
                    // payload record, so the entry fields do not end up in the row.
                    DatabaseItem di = new DatabaseItem(CurrentItem);
                    di.Owner = "Global";
                    di.Item = p.Item;
                    Items.Add(di);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets the form to add mode: empty fields, a null ID, CanEditName true and the button
        /// caption "Add". FocusName goes false and then true so that a focus binding sees a change
        /// even if it was already true.
        /// </summary>
        private void ClearEntry()
        {
            this.FocusName = false;
            PostalCode = "";
            CountryCode = "";
            StateCode = "";
            CityName = "";
            Station = "";
            IORCode = "";
            ServiceCommitCode = "";
            ID = null;
            CanEditName = true;
            AddCommandButtonName = "Add";
            this._EditingID = "";
            this.FocusName = true;
        }

        /// <summary>
        /// Removes every aggregator handler added in the constructor and empties Items; after this,
        /// import and database events no longer reach this instance.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(DatabaseChange);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);

            if (Items != null) Items.Clear();
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Any exception from clearing the form is caught and dropped.
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ClearEntry();
                            }
                            catch (Exception ex)
                            {
                                string e = ex.Message.ToString();
                            }
                        }
                    );
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Removes the given row from Items first and then deletes its record from the store by
        /// DatabaseID. A row without a DatabaseID is only removed from the list. The form is
        /// cleared in every case, even when the parameter is not a DatabaseItem or an error occurs.
        /// </summary>
        private RelayCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is DatabaseItem)
                                {
                                    DatabaseItem di = ((DatabaseItem)param);
                                    this.Items.Remove(di);
                                    OnPropertyChanged("Items");
                                    PortMapping item = (PortMapping)di.Item;

                                    _database = _container.Resolve<IPortMappingProvider>();
                                    if (item.DatabaseID.HasValue)
                                        _database.Delete(item.DatabaseID.Value);
                                }
                            }
                            catch (Exception ex)
                            {
                                string e = ex.Message.ToString();
                            }
                            ClearEntry();
                        }
                    );
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Loads a row into the form and switches to edit mode with the caption "Update". The
        /// CurrentItem setter runs ClearEntry, which sets add mode again, so CanEditName and the
        /// caption have to be set after it.
        /// </summary>
        private RelayCommand _EditCommand;
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is DatabaseItem)
                                {
                                    _EditingID = ((DatabaseItem)param).ID;
                                    PortMapping granisAutomation = (PortMapping)((DatabaseItem)param).Item;
                                    this.CurrentItem = granisAutomation;
                                    this.CanEditName = false;
                                    this.FocusName = true;
                                    AddCommandButtonName = "Update";
                                }
                            }
                            catch (Exception ex)
                            {
                                string e = ex.Message.ToString();
                            }
                        }
                    );
                }
                return _EditCommand;
            }
        }

        /// <summary>
        /// Copies a row's fields into the form but nulls the ID. The CurrentItem setter has left
        /// the form in add mode, so the next Add inserts the copy as a new record instead of
        /// updating the original.
        /// </summary>
        private RelayCommand _DuplicateCommand;
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    _DuplicateCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param != null && param is DatabaseItem)
                                {
                                    DatabaseItem i = (DatabaseItem)param;
                                    this.FocusName = false;
                                    this.CurrentItem = (PortMapping)i.Item;
                                    this.ID = null;
                                    this.FocusName = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                string e = ex.Message.ToString();
                            }

                        }
                    );
                }
                return _DuplicateCommand;

            }
        }
        #endregion
    }

    /// <summary>
    /// List row that wraps any record object with an owner label, an editable flag and an ID of its
    /// own; the list binds to these rows instead of to the records.
    /// </summary>
    public class DatabaseItem: BaseModel
    {
        private object _Item;
        private string _ID;
        private bool _editable;
        private string _Owner;

        public string Owner
        {
            get { return _Owner; }
            set
            {
                _Owner = value;
                OnPropertyChanged("Owner");
            }
        }
        public bool Editable
        {
            get { return _editable; }
            set 
            { 
              _editable = value;
              OnPropertyChanged("Editable");
            }
        }
        /// <summary>
        /// This ID is generated for each wrapper and has nothing to do with the record's
        /// DatabaseID; reloading the same record produces a new ID.
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set 
            { 
              _ID = value;
              OnPropertyChanged("ID");
            }
        }
        public object Item
        {
            get { return _Item; }
            set 
            { 
                _Item = value;
                OnPropertyChanged("Item");
            }
        }
        /// <summary>
        /// Each construction takes a new GUID string as ID, so two wrappers of the same record have
        /// different IDs; editable defaults to true.
        /// </summary>
        public DatabaseItem(object item, bool editable = true)
        {
            ID = Guid.NewGuid().ToString();
            this.Item = item;
            this.Editable = editable;
        }
    }
}
