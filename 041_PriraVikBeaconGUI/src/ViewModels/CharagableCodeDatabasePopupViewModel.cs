/*
 * Backs a popup for viewing and maintaining a list of chargeable codes. Rows are read on a
 * background worker from an IChargeableCodeProvider resolved from the container, and each is
 * wrapped as a DatabaseItem in the bound Items collection. ID, Code and Description form one edit
 * buffer. CurrentItem turns them into a new ChargeableCode, and the Add command inserts it or,
 * once Edit has set CanEditName false, updates the matching row. Import, export and purge go
 * through event aggregator events or the provider's importable interface. Import events are
 * matched to this popup by the GUID stored when the import was requested.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Interfaces;
using System.Data.OleDb;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;

namespace PriraVik.Beacon.GUI.ViewModels
{
    /// <summary>
    /// Grid changes from add, edit and delete are applied to Items directly and mirrored to the
    /// provider, with no reload. Only construction, purge completion and import completion reload
    /// the grid from the provider.
    /// </summary>
    public class CharagableCodeDatabasePopupViewModel : PopupViewModelBase, ICharagableCodeDatabasePopupViewModel
    {
        #region class members
        #region private fields
        
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// Backing store for Items; the constructor sets it through the property so the
        /// CollectionChanged handler is attached.
        /// </summary>
        ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// Resolved once in the constructor. Purge and ImportCommand also cast it to
        /// IImportableProvider, so those features need a provider that implements that interface
        /// too.
        /// </summary>
        IChargeableCodeProvider _Database;
        bool _FocusName = false;
        bool _FocusLength = false;
        /// <summary>
        /// Guards LoadItems against overlapping loads; set just before the worker starts and
        /// cleared in its completion handler.
        /// </summary>
        bool _LoadingDatabase;
        /// <summary>
        /// GUID of the import this popup last requested; status, start and completion events
        /// carrying another ID are ignored.
        /// </summary>
        string _ImportGUID;
        bool _CanAdd;
        bool _CanEdit;
        string _EditingID;

        #endregion
        #region commands

        RelayCommand _ImportCommand;
        RelayCommand _ExportCommand;
        RelayCommand _AddCommand;
        RelayCommand _DeleteCommand;
        RelayCommand _EditCommand;
        RelayCommand _DuplicateCommand;
        RelayCommand _ClearCommand;
        #endregion
        /// <summary>
        /// Nullable so the code box can be empty; CurrentItem leaves Number at its default when
        /// this is null.
        /// </summary>
        int? _Code;
        public string Description {
            get { return _Description; }
            set
            {
                _Description = value;
                base.OnPropertyChanged("Description");
            }
        }
        public int? Code { get { return _Code; }
            set
            {
                _Code = value;
                OnPropertyChanged("Code");
            }
        }

        #endregion
        /// <summary>
        /// The initial load and ClearEntry run before the remaining event subscriptions are made,
        /// so the form starts in add mode.
        /// </summary>
        public CharagableCodeDatabasePopupViewModel(ICharagableCodeDatabasePopupView view, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Chargeable Codes Database", "Beacon", "ChargeableCodesDatabase", PopupWindowState.Normal)
        {

            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            Items = new ObservableCollection<DatabaseItem>();

            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);

            _Database = _container.Resolve<IChargeableCodeProvider>();
            LoadItems();
            ClearEntry();
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseChange);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            this.FocusStart = false;
            // FocusStart stays false and is set true about 100 ms later from RunWorkerCompleted,
            // so the constructor itself does not wait.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                Thread.Sleep(100);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                this.FocusStart = true;
            };
            worker.RunWorkerAsync();

        }

        /// <summary>
        /// DatabaseID of the record being edited, or null in add mode; AddCommand's update branch
        /// finds the grid row by this value.
        /// </summary>
        private int? _ID;
        public int? ID { get { return _ID; } set { _ID = value; OnPropertyChanged("ID"); } }

        private string _PurgeID;
        private RelayCommand _PurgeCommand;
        public ICommand PurgeCommand
        {
            get
            {
                // Created on first read and cached, so every binding shares one instance; its
                // can-execute always returns true.
                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand((param) =>
                    {
                        _PurgeID = Guid.NewGuid().ToString();
                        Purge();
                    }, (param) => true);
                }
                return _PurgeCommand;
            }
        }
        private bool _CancelCommandVisible = true;
        public bool CancelCommandVisible
        {
            get { return _CancelCommandVisible; }
            set { _CancelCommandVisible = value; OnPropertyChanged("CancelCommandVisible"); }
        }
        /// <summary>
        /// Runs PurgeSource on a worker, then reloads the grid. While it runs, ImportInProgress is
        /// true and the cancel button is hidden.
        /// </summary>
        private void Purge()
        {
            IImportableProvider database = (IImportableProvider)_Database;
            ImportInProgress = true;
            ImportMessage = "Purging Database";
            CancelCommandVisible = false;
            try
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += (s, args) =>
                {
                    // An exception thrown here is captured by BackgroundWorker into the completion
                    // arguments instead of reaching the catch below, so the completion handler
                    // still resets the flags and reloads.
                    database.PurgeSource(null, null, null);
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    ImportInProgress = false;
                    ImportMessage = "";
                    CancelCommandVisible = true;
                    LoadItems();
                };
                worker.RunWorkerAsync();
            }
            catch (System.Exception)
            {
                ImportInProgress = false;
                ImportMessage = "Purging Database";
                CancelCommandVisible = true;
            }

        }

        /// <summary>
        /// Updates for a null payload or another job ID are dropped. The message is set through the
        /// application dispatcher so the property change is raised on the UI thread whichever
        /// thread published the status.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {

            if(p != null && p.JobID == _ImportGUID)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() => {
                    this.ImportMessage = p.Message;
                }), null);
            }
        }

        /// <summary>
        /// Reacts only to the start of the import whose GUID this popup stored.
        /// </summary>
        private void EnableImport(string id)
        {
            if (this._ImportGUID == id)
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
        public string ImportMessage { get { return _ImportMessage; } set { _ImportMessage = value; OnPropertyChanged("ImportMessage"); } }

        /// <summary>
        /// True from the start of this popup's import or a purge until its completion; set by
        /// EnableImport, ImportComplete and Purge.
        /// </summary>
        private bool _ImportInProgress;
        public bool ImportInProgress { get { return _ImportInProgress; } set { _ImportInProgress = value; OnPropertyChanged("ImportInProgress"); } }

        private RelayCommand _CancelImportCommand;
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    // Publishes two cancel notices for the current import GUID, one as a plain
                    // string and one wrapped in StatusCancel. ImportInProgress is not cleared
                    // here; that waits for ImportCompleted.
                    _CancelImportCommand = new RelayCommand((param) =>
                    {
                        _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });

                    }, (param) => true);
                }
                return _CancelImportCommand;
            }
        }

        /// <summary>
        /// Imported rows reach Items only through this reload, done when the completion carries
        /// this popup's import GUID.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == this._ImportGUID)
            {
                LoadItems();
                this.ImportInProgress = false;
            }
        }

        /// <summary>
        /// Replaces the grid contents with the provider's rows. A call made while a load is running
        /// returns at once and schedules nothing, so for example an ImportComplete arriving
        /// mid-load does not cause a second load afterwards.
        /// </summary>
        private void LoadItems(string loadID = "")
        {
            if (LoadingDatabase)
                return;
            // The grid is emptied at once and refilled only when the worker completes.
            Items.Clear();
            CanEdit = true;
            CanAdd = true;
            Items.Clear();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            LoadingDatabase = true;
            List<ChargeableCode> itemz = new List<ChargeableCode>();
            // Only the provider read runs on the worker. If Get throws, itemz stays the empty list,
            // the error is shown and the grid is left empty, but the flag is still cleared.
            worker.DoWork += (s, args) =>
            {
                itemz = _Database.Get();
            };
            // RunWorkerCompleted is raised on the synchronization context that called
            // RunWorkerAsync, so when the load starts on the UI thread the ObservableCollection is
            // filled there.
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (args.Error != null)
                {
                    Message msg = new Message();
                    msg.MessageContents = args.Error.Message;
                    msg.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
                foreach (ChargeableCode item in itemz)
                {
                    // Every loaded row gets admin true and owner Global; no ownership is read from
                    // the item.
                    bool admin = true;
                    string owner = "Global";
                    DatabaseItem li = new DatabaseItem(item,admin);
                    li.Owner = owner;
                    Items.Add(li);
                }
                // Cleared after the rows are added, whether or not Get failed.
                LoadingDatabase = false;
            }; worker.RunWorkerAsync();
        }

        public bool CanEdit { get { return _CanEdit; } set { _CanEdit = value; OnPropertyChanged("CanEdit"); } }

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
        /// The setter moves the CollectionChanged subscription from the old collection to the new
        /// one, so only the current collection raises Items notifications.
        /// </summary>
        public ObservableCollection<DatabaseItem> Items
        {
            get { return _Items; }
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
        /// Raising PropertyChanged for Items on each add, remove or clear lets bindings on the
        /// property itself update, not only bindings that watch the collection.
        /// </summary>
        void _Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }

        /// <summary>
        /// Button caption: Add in add mode, Update after EditCommand.
        /// </summary>
        private string _AddCommandButtonName = "Add";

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
        /// Doubles as the mode flag. True means AddCommand inserts; false means it updates the row
        /// whose DatabaseID equals ID.
        /// </summary>
        private bool _CanEditName = true;

        public bool CanEditName
        {
            get { return _CanEditName; }
            set
            {
                _CanEditName = value;
                OnPropertyChanged("CanEditName");
            }
        }
        /// <summary>
        /// Each read builds a new ChargeableCode from ID, Code and Description, so changes made to
        /// a returned object are not kept. Example: ID null, Code 42 and Description set give
        /// DatabaseID null and Number 42.
        /// </summary>
        public ChargeableCode CurrentItem
        {
            get {
                ChargeableCode item = new ChargeableCode();
                item.DatabaseID = ID;
                if (Code.HasValue)
                    item.Number = Code.Value;
                item.Description = Description;
                return item;
            }
            // Clears the entry first, so null leaves an empty form in add mode. A non-null value
            // copies its three fields but leaves CanEditName and the caption as ClearEntry set
            // them.
            set
            {
                this.FocusStart = false;
                ClearEntry();
                base.OnPropertyChanged("CurrentItem");
                if (value != null)
                {
                    this.ID = value.DatabaseID;
                    this.Code = value.Number;
                    this.Description = value.Description;
                    this.FocusStart = true;
                }
            }
        }



        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    // The request names ChargeableCode as the data type and passes the provider
                    // itself as storage, at user security level.
                    _ImportCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            ImportEvent importObject = new ImportEvent();
                            importObject.ImportDataType = typeof(ChargeableCode);
                            importObject.ImportableDatabase = "Charageable Codes";
                            importObject.WaitForExitBlockingMessage = false;
                            importObject.GroupUserGlobal = ImportSecuirtyLevel.User;
                            importObject.StorageProvider = (IImportableProvider)_Database;
                            // Stored before publishing, so any status or completion events raised
                            // while ImportRequested is being handled already match this GUID.
                            _ImportGUID = importObject.ImportGUID;
                            _eventaggregator.GetEvent<ImportRequested>().Publish(importObject);
                        }
                        catch (System.Exception ex)
                        {
                            // Failures building or publishing the request are swallowed without a
                            // message.
                            string s = ex.Message.ToString();
                        }
                    });
                }
                return _ImportCommand;
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Exports the ChargeableCode objects behind the rows now in the grid,
                            // not a fresh read from the provider.
                            List<object> items = new List<object>();
                            foreach (DatabaseItem pii in this._Items)
                            {
                                items.Add(pii.Item);
                            }
                            ExportEvent exportObject = new ExportEvent();
                            exportObject.DataTableToExport = null;
                            exportObject.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                            exportObject.ExportType = typeof(ChargeableCode);
                            exportObject.ItemsToExport = items;
                            exportObject.ItemToExport = null;
                            _eventaggregator.GetEvent<ExportRequested>().Publish(exportObject);
                        }
                        catch (System.Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }

                    });
                }
                return _ExportCommand;
            }
        }




        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Validate returns message text; any non-empty text blocks the save
                            // and is shown under the title Invalid Entry.
                            if (CurrentItem.Validate().Length > 0)
                            {
                                Message message = new Message();
                                message.MessageContents = CurrentItem.Validate();
                                message.Title = "Invalid Entry";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                            else
                            {
                                if (this.CanEditName)
                                {
                                    // The object passed to Insert is the same one wrapped in the
                                    // new row.
                                    ChargeableCode newItem = CurrentItem;
                                    _Database.Insert(newItem);
                                    DatabaseItem pi = new DatabaseItem(newItem,true);
                                    this.Items.Add(pi);
                                    pi.Owner = "Global";
                                }
                                else
                                {
                                    // Update mode: finds the grid row whose DatabaseID equals ID.
                                    // The loop does not stop early, so the last match wins.
                                    int index = 0;
                                    foreach (DatabaseItem pi in _Items)
                                    {
                                        ChargeableCode item = (ChargeableCode)pi.Item;
                                        if (item.DatabaseID.HasValue && item.DatabaseID.Value == this._ID.Value)
                                        {
                                           index = _Items.IndexOf(pi);
                                        }
                                    }
                                    string owner = "";
                                    // The row is replaced rather than edited in place. It is
                                    // removed, and a new DatabaseItem built from the form is
                                    // inserted at the same index, keeping the old owner.
                                    DatabaseItem pi2 = _Items[index];
                                    owner = pi2.Owner;
                                    ChargeableCode pix = (ChargeableCode)pi2.Item;
                                    Items.RemoveAt(index);
                                    DatabaseItem pip = new DatabaseItem(this.CurrentItem,true);
                                    pip.Owner = owner;
                                    CurrentItem.DatabaseID = pix.DatabaseID;
                                    Items.Insert(index, pip);
                                    // Update receives a newly built CurrentItem whose DatabaseID
                                    // is the ID field.
                                    _Database.Update(CurrentItem);
                                }
                                // Returns the form to add mode only after a successful insert or
                                // update. When an exception occurs the entry is kept for
                                // correction.
                                ClearEntry();
                            }


                        }
                        catch (System.Exception ex)
                        {
                            // Any exception from validation, the provider or the row lookup is
                            // shown with the title Database Error.
                            Message message = new Message();
                            message.MessageContents = ex.Message.ToString();
                            message.Title = "Database Error";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    });
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Handles only an Update action for the DIMENSIONS database. The payload item is cast to
        /// ProductIndexMapping; if the cast throws, the exception is swallowed and nothing is
        /// added.
        /// </summary>
        private void DatabaseChange(DatabaseUpdatePayload p)
        {
            try
            {
                if (((p != null) && (p.DatabaseName == "DIMENSIONS")) && (p.Action == PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Update))
                {
                    ProductIndexMapping obj = (ProductIndexMapping)p.Item;
                    // The row starts from CurrentItem, then its Item is replaced by the payload's
                    // item, with owner Global.
                    DatabaseItem pi = new DatabaseItem(this.CurrentItem,true);
                    pi.Owner = "Global";
                    pi.Item = p.Item;
                    Items.Add(pi);
                }

            }
            catch (System.Exception) { }
        }

        string _Description;

        /// <summary>
        /// Resets the form to add mode: no ID, editable, caption Add, empty code and description.
        /// FocusStart is set false first and ends true once the fields are reset.
        /// </summary>
        private void ClearEntry()
        {
            this.FocusStart = false;
            this.ID = null;
            this.CanEditName = true;
            this.AddCommandButtonName = "Add";
            this._EditingID = "";
            Code = null;
            Description = "";
            this.FocusStart = true;
        }


        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            ClearEntry();
                        }
                        catch (System.Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                    });
                }
                return _ClearCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Any other parameter skips the deletion, and only the ClearEntry
                            // below runs.
                            if (param is DatabaseItem)
                            {
                                DatabaseItem item = (DatabaseItem)param ;
                                ChargeableCode pi = (ChargeableCode)item.Item;
                                DialogBox _DialogBox = new DialogBox() { Title = "Delete Chargeable Code?", Message = "Are you sure you wish to delete  `" + pi.Number.ToString() + "`?" };
                                _DialogBox.Buttons.Yes = true;
                                _DialogBox.Buttons.No = true;
                                DialogBoxStatus status = DialogBoxStatus.Pending;
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;
                                // The dialog service is resolved and shown from the worker. Its
                                // result is written into the captured status, which the completion
                                // handler reads.
                                worker.DoWork += (s, args) =>
                                {
                                    DialogBoxService dbs = _container.Resolve<DialogBoxService>();
                                    status = dbs.Show(_DialogBox);
                                };
                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        try
                                        {
                                            // A row without a DatabaseID is removed from the grid
                                            // only, with no provider call.
                                            if (pi.DatabaseID.HasValue)
                                                _Database.Delete(pi.DatabaseID.Value);
                                            // Runs after Delete, so if the provider throws the row
                                            // stays and the exception is swallowed.
                                            this.Items.Remove(item);
                                        }
                                        catch (System.Exception)
                                        {
                                        }
                                    }

                                };
                                worker.RunWorkerAsync();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                        // Runs as soon as the worker is started, before the user has answered the
                        // dialog.
                        ClearEntry();
                    });
                }
                return _DeleteCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Order matters: CurrentItem's setter calls ClearEntry, which sets CanEditName
                    // true and the caption to Add. Update mode is therefore set only after the
                    // item is assigned.
                    _EditCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                // Holds the DatabaseItem's own ID; ClearEntry resets it to an
                                // empty string.
                                this._EditingID = ((DatabaseItem)param).ID;
                                this.FocusStart = false;
                                ChargeableCode pi = (ChargeableCode)((DatabaseItem)param).Item;
                                 this.CurrentItem = pi;
                                this.CanEditName = false;
                                this.FocusStart = true;
                                this.AddCommandButtonName = "Update";

                            }
                        }
                        catch (System.Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                    });
                }
                return _EditCommand;
            }
        }

        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    // Copies a row into the form, then clears ID while CanEditName stays true from
                    // ClearEntry. Add then inserts a new record with the same code and
                    // description.
                    _DuplicateCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (param != null  && param is DatabaseItem)
                            {
                                DatabaseItem li = (DatabaseItem)param;
                                this.FocusStart = false;
                                ChargeableCode pi = (ChargeableCode)((DatabaseItem)param).Item;
                                CurrentItem = pi;
                                this.ID = null;
                                this.FocusStart = true;
                            }

                        }
                        catch (System.Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                    });
                }
                return _DuplicateCommand;
            }
        }
    }
}
