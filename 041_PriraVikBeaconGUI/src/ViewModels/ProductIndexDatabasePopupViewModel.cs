/*
 * Backs a popup that lists product index mappings and edits one mapping at a time through flat
 * form properties. From the popup the user can add, update, duplicate, delete, import, export and
 * purge mappings. Reads and writes go through the provider resolved from the container. Loads,
 * purges and delete confirmations run on BackgroundWorker threads, and their completion handlers
 * update Items and the flags the view binds to. Imports are handed off by publishing
 * ImportRequested, then tracked through ImportStarted, status and ImportCompleted events whose id
 * equals _ImportGUID. CanEditName decides whether AddCommand inserts the form as a new mapping or
 * updates the row being edited, and ClearEntry always returns the form to the insert state.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public class ProductIndexDatabasePopupViewModel : PopupViewModelBase, IProductIndexDatabasePopupViewModel
    {

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// Provider resolved in the constructor. LoadItems, AddCommand and DeleteCommand read,
        /// insert, update and delete mappings through it.
        /// </summary>
        private IProductIndexProvider _Database;

        /// <summary>
        /// Choices offered for ManagementMode. The constructor fills it once with three mapping
        /// types.
        /// </summary>
        private List<ProductIndexMappingType> _ManagementModes;
        private ProductIndexMappingType _ManagementMode;
        private string _SearchKey;
        private string _MultiCode;
        private string _FormID;
        private string _ServiceBase;
        private string _PackageType;
        private string _HandlingKey;
        /// <summary>
        /// Database id of the mapping held in the form. It is null for a new entry, including right
        /// after DuplicateCommand.
        /// </summary>
        private int? _ID;

        public List<ProductIndexMappingType> ManagementModes 
        {
            get { return _ManagementModes; }
            set { _ManagementModes = value; OnPropertyChanged("ManagementModes"); }
        }

        public ProductIndexMappingType ManagementMode
        {
            get { return _ManagementMode; }
            set { _ManagementMode = value; OnPropertyChanged("ManagementMode"); }
        }
        public string SearchKey
        {
            get { return _SearchKey; }
            set { _SearchKey = value; OnPropertyChanged("SearchKey"); }
        }
        public string MultiCode
        {
            get { return _MultiCode; }
            set { _MultiCode = value; OnPropertyChanged("MultiCode"); }
        }
        public string FormID
        {
            get { return _FormID; }
            set { _FormID = value; OnPropertyChanged("FormID"); }
        }
        public string ServiceBase
        {
            get { return _ServiceBase; }
            set { _ServiceBase = value; OnPropertyChanged("ServiceBase"); }
        }
        public string PackageType
        {
            get { return _PackageType; }
            set { _PackageType = value; OnPropertyChanged("PackageType"); }
        }
        public string HandlingKey
        {
            get { return _HandlingKey; }
            set { _HandlingKey = value; OnPropertyChanged("HandlingKey"); }
        }

        public ProductIndexDatabasePopupViewModel(IProductIndexDatabasePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Product Index Database", "Beacon", "ProductIndexDatabase", PopupWindowState.Normal)
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            // Order matters here. Items must exist before LoadItems clears and refills it, and
            // _Database must be resolved before LoadItems starts its worker, which calls
            // _Database.Get.
            Items = new ObservableCollection<DatabaseItem>();
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            _Database = _container.Resolve<IProductIndexProvider>();
            LoadItems();
            ClearEntry();
            this.ManagementModes = new List<ProductIndexMappingType>()
            {
                ProductIndexMappingType.Direct,
                ProductIndexMappingType.Ignore,
                ProductIndexMappingType.Override
            };

            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseChange);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            // FocusStart stays false while a worker sleeps about 100 ms. Its completion handler
            // then sets it true, so the switch happens only after the constructor has returned.
            base.FocusStart = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                System.Threading.Thread.Sleep(100);
            };

            worker.RunWorkerCompleted += (s, args) =>
            {

                base.FocusStart = true;

            };

            worker.RunWorkerAsync();
        }
        public int? ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }

        private string _PurgeID;
        private RelayCommand _PurgeCommand;

        public ICommand PurgeCommand
        {
            get
            {
                // Built on first read and reused afterwards. Each run stores a fresh GUID in
                // _PurgeID and then calls Purge.
                if (_PurgeCommand == null) 
                    _PurgeCommand = new RelayCommand(param => { _PurgeID = Guid.NewGuid().ToString(); Purge(); }, param => true);
                return _PurgeCommand; 
            }
        }

        private string _ImportMessage;

        /// <summary>
        /// Purge hides this while a purge runs, because its worker does not support cancellation.
        /// The completion handler, or the catch when starting the worker throws, shows it again.
        /// </summary>
        public bool CancelCommandVisible
        {
            get { return _CancelCommandVisible; }
            set { _CancelCommandVisible = value; OnPropertyChanged("CancelCommandVisible"); }
        }
        private bool _CancelCommandVisible = true;
        private void Purge()
        {

            // PurgeSource is reached through IImportableProvider, so the resolved provider must
            // implement that interface. The cast sits outside the try below.
            IImportableProvider database = (IImportableProvider)_container.Resolve<IProductIndexProvider>();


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
                    // Runs on a pool thread, so the popup stays responsive during the purge. All
                    // three arguments are passed as null.
                    database.PurgeSource(null, null, null);
                };

                // Runs after DoWork ends, even when PurgeSource throws. The busy flags are
                // therefore reset and the list is reloaded from the database in either case.
                worker.RunWorkerCompleted += (s, args) =>
                {

                    ImportInProgress = false;
                    ImportMessage = "";
                    CancelCommandVisible = true;
                    LoadItems();
                };

                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Only failures while setting up or starting the worker reach this catch. Errors
                // inside PurgeSource surface in RunWorkerCompleted instead.
                ImportInProgress = false;
                ImportMessage = "Purging Database";
                CancelCommandVisible = true;
            }


        }
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            // Ignores status for other jobs. Until ImportCommand has run, _ImportGUID is null, so
            // only a payload with a null JobID matches.
            if (p != null && p.JobID == _ImportGUID)
            {
                // BeginInvoke queues the assignment on the UI dispatcher, so the ImportMessage
                // change reaches bindings on the UI thread whichever thread published the event.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ImportMessage = p.Message;
                }));
            }
        }
        private void EnableImport(string id)
        {
            // Only the import this popup requested switches it into the busy state. Starts
            // belonging to other jobs are ignored.
            if (_ImportGUID == id)
            {
                ImportMessage = "Import Started.";
                ImportInProgress = true;
            }

        }

        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }

        public string ImportMessage
        {
            get { return _ImportMessage; }
            set { _ImportMessage = value; OnPropertyChanged("ImportMessage"); }
        }
        private bool _ImportInProgress;

        /// <summary>
        /// True while an import or purge is running. EnableImport and Purge set it; ImportComplete
        /// and Purge's completion handler clear it.
        /// </summary>
        public bool ImportInProgress
        {
            get { return _ImportInProgress; }
            set { _ImportInProgress = value; OnPropertyChanged("ImportInProgress"); }
        }

        private RelayCommand _CancelImportCommand;

        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    _CancelImportCommand =
                        new RelayCommand(param => {

                            // Both events carry _ImportGUID: one as the bare id, the other wrapped
                            // in StatusCancel. Listeners for either event therefore see the same
                            // job. Before any import has been requested the id is null.
                            _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                        }, param => true);
                }
                return _CancelImportCommand;
            }
        }

        private void ImportComplete(string id)
        {
            // Completion of the tracked import reloads the list from the database and leaves the
            // busy state. Completions for other ids change nothing.
            if (id == _ImportGUID)
            {
                LoadItems();

                ImportInProgress = false;
            }
        }
        /// <summary>
        /// Clears the list and refills it from _Database.Get on a background worker. A call made
        /// while a load is running returns at once and is not queued, so the list ends up holding
        /// the result of the load already in progress.
        /// </summary>
        private void LoadItems(string loadID = "")
        {
            if (LoadingDatabase) return;
            Items.Clear();               
            CanEdit = true;
            CanAdd = true;
            Items.Clear();
            
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            LoadingDatabase = true;
            // Shared by both lambdas: DoWork replaces it with the fetched list and
            // RunWorkerCompleted reads it back.
            List<ProductIndexMapping> itemz = new List<ProductIndexMapping>();

            // If Get throws, itemz stays the empty list. The completion handler still runs, so
            // the error is shown, LoadingDatabase is reset and the table stays empty.
            worker.DoWork += (s, args) =>
            {
                itemz = this._Database.Get();
            };

            // A completion handler started from the UI thread runs back on that thread, which is
            // what lets it change Items and publish messages here.
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (args.Error != null)
                {
                    Message msg = new Message();
                    msg.MessageContents = args.Error.Message;
                    msg.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }

                // Every loaded row is enabled and owned by Global. For example, a Get returning 3
                // mappings adds 3 rows, each raising a collection change and so a PropertyChanged
                // for Items.
                foreach (var i in itemz)
                {
                    bool enable = true;
             
                    string owner = "Global";
                    
                    Items.Add(new DatabaseItem(i, enable) { Owner = owner});

                }
                // Reset last, so the guard at the top drops every LoadItems call made before the
                // list is complete.
                LoadingDatabase = false;
            };

            worker.RunWorkerAsync();

        }

        private bool _CanEditName = true;

        /// <summary>
        /// When true, AddCommand inserts the form as a new mapping. When false, it updates the
        /// listed row whose DatabaseID equals ID. EditCommand sets it false and ClearEntry sets it
        /// true.
        /// </summary>
        public bool CanEditName
        {
            get { return _CanEditName; }
            set { _CanEditName = value; OnPropertyChanged("CanEditName"); }
        }

        private bool _CanEdit;

        public bool CanEdit
        {
            get { return _CanEdit; }
            set { _CanEdit = value; OnPropertyChanged("CanEdit"); }
        }


        private bool _CanAdd;

        public bool CanAdd
        {
            get { return _CanAdd; }
            set { _CanAdd = value; OnPropertyChanged("CanAdd"); }
        }

        private bool _LoadingDatabase;

        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set { _LoadingDatabase = value; OnPropertyChanged("LoadingDatabase"); }
        }

        private ObservableCollection<DatabaseItem> _Items;

        public ObservableCollection<DatabaseItem> Items
        {
            get { return _Items; }
            // Moves the CollectionChanged handler from the old collection to the new one. Only the
            // current collection then drives Items notifications, and the old one no longer holds
            // this handler.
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
        /// Re-raises every add, remove or clear as a change of the Items property itself, so
        /// bindings on Items are re-evaluated.
        /// </summary>
        private void _Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }
        public string AddCommandButtonName
        {
            get { return _AddCommandButtonName; }
            set { _AddCommandButtonName = value; OnPropertyChanged("AddCommandButtonName"); }
        }

        /// <summary>
        /// Convenience function for current form object
        /// </summary>
        public ProductIndexMapping CurrentItem
        {
            // Each read builds a new object from the current form fields. Nothing is cached, and
            // changes made to the returned object do not flow back into the form.
            get
            {
                ProductIndexMapping obj = new ProductIndexMapping();
                obj.DatabaseID = this.ID;
                obj.FormID = this.FormID;
                obj.HandlingKey = this.HandlingKey;
                obj.ManagementMode = this.ManagementMode;
                obj.MultiCode = this.MultiCode;
                obj.PackageType = this.PackageType;
                obj.SearchKey = this.SearchKey;
                obj.ServiceBase = this.ServiceBase;
                obj.ProductIndex = this.ProductIndex;
                return obj;

            }
            // Clears the form first, so assigning null leaves an empty form in insert mode. A
            // non-null value then copies every field, with DatabaseID going into ID.
            set
            {
                base.FocusStart = false;
                ClearEntry();
                OnPropertyChanged("CurrentItem");
                if (value != null)
                {
                    ID = value.DatabaseID;
                    FormID = value.FormID;
                    HandlingKey = value.HandlingKey;
                     ManagementMode = value.ManagementMode;
                    MultiCode = value.MultiCode;
                    PackageType = value.PackageType;
                    SearchKey = value.SearchKey;
                    ServiceBase = value.ServiceBase;
                    ProductIndex = value.ProductIndex;

                    
                    base.FocusStart = true;

                }
            }

        }

        private RelayCommand _ImportCommand;
        /// <summary>
        /// Id of the most recent import request. The import event handlers filter on it and
        /// CancelImportCommand sends it.
        /// </summary>
        private string _ImportGUID;

        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(param =>
                    {
                        try
                        {



                            ImportEvent ie = new ImportEvent();
                            ie.ImportDataType = typeof(PriraVik.Beacon.BusinessObjects.ProductIndexMapping);
                            ie.WaitForExitBlockingMessage = false;
                            ie.ImportableDatabase = "Product Index";
                            ie.GroupUserGlobal = ImportSecuirtyLevel.GLOBAL;
                            ie.StorageProvider = (IImportableProvider)_container.Resolve<IProductIndexProvider>();
                            // The id is stored before Publish. Events for this job, even ones
                            // raised by a subscriber during Publish, therefore already match
                            // _ImportGUID.
                            _ImportGUID = ie.ImportGUID;
                            _eventaggregator.GetEvent<ImportRequested>().Publish(ie);
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }

                    });
                }
                return _ImportCommand;
            }
        }

        private RelayCommand _ExportCommand;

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
                            // Collects the mapping objects behind the rows now in Items, in list
                            // order. While a load is running Items has been cleared, so the export
                            // would then hold no rows.
                            List<object> exportObjects = new List<object>();
                            foreach (var dbitem in _Items)
                            {
                                exportObjects.Add(dbitem.Item);
                            }
                            // The list travels in ItemsToExport with ObjectList as the export
                            // kind. The table and single-item slots stay null.
                            ExportEvent ex = new ExportEvent()
                            {
                                DataTableToExport = null,
                                ExportObjectType = ExportEvent.ExportTypes.ObjectList,
                                ExportType = typeof(ProductIndexMapping),
                                ItemsToExport = exportObjects,
                                ItemToExport = null
                            };
                            _eventaggregator.GetEvent<ExportRequested>().Publish(ex);
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }


                    });
                }
                return _ExportCommand;
            }
        }

        private RelayCommand _AddCommand;

        private string _AddCommandButtonName = "Add";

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

                            // A non-empty validation result blocks the save and is shown as an
                            // Invalid Entry message. The form keeps its values.
                            if (this.CurrentItem.Validate().Length > 0)
                            {
                                Message msg = new Message();
                                msg.MessageContents = this.CurrentItem.Validate();
                                msg.Title = "Invalid Entry";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                return;

                            }
                            if (this.CanEditName)
                            {
                                var newPi = this.CurrentItem;
                                // The database insert comes first. The row is added to Items,
                                // owned by Global, only if Insert returns without throwing.
                                _Database.Insert(newPi);
                                var di = new DatabaseItem(newPi, true);
                                this.Items.Add(di);
                                di.Owner = "Global";
                            }
                            else
                            {
                                // Finds the edited row by DatabaseID. The scan keeps the last
                                // match and indx starts at 0. ID.Value needs a non-null ID; a null
                                // ID throws, and the catch below shows the error.
                                int indx = 0;
                                foreach(var item in _Items)
                                {
                                    ProductIndexMapping current = (ProductIndexMapping)item.Item;
                                    if (current.DatabaseID.HasValue && current.DatabaseID.Value == ID.Value)
                                    {
                                        indx = _Items.IndexOf(item);
                                    }
                                }
                        
                                string owner = "";
                                // The owner of the replaced row is carried over. The old row is
                                // removed and the new one inserted at the same index, so the row
                                // keeps its position in the list.
                                var oldItem = _Items[indx];
                                owner = oldItem.Owner;
                                var oldPI = (ProductIndexMapping)oldItem.Item;
                                Items.RemoveAt(indx);


                                var newItem = new DatabaseItem(this.CurrentItem, true);
                                newItem.Owner = owner;
                                CurrentItem.DatabaseID = oldPI.DatabaseID;
                                Items.Insert(indx, newItem);
                                _Database.Update(this.CurrentItem);
                            }
                            // Returns the form to an empty insert-mode entry after a successful
                            // insert or update. When a step throws, the catch skips this, so the
                            // entry stays in the form.
                            ClearEntry();

                        }
                        catch (Exception ex)
                        {
                            Message msg = new Message();
                            msg.MessageContents = ex.Message.ToString();
                            msg.Title = "Database Error";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                        }

                    });
                }
                return _AddCommand;
            }
        }

        private void DatabaseChange(DatabaseUpdatePayload p)
        {
            try
            {
                // Only Updated payloads named DIMENSIONS add a row. The payload's Item must be a
                // ProductIndexMapping; otherwise the cast throws and the catch leaves the list
                // unchanged.
                if (p != null && p.DatabaseName == "DIMENSIONS" && p.Action == DatabaseAction.Updated)
                {
                    ProductIndexMapping pi = (ProductIndexMapping)p.Item;
                    // The row is built from the form's draft, then its Item is replaced with the
                    // payload's object before it is appended.
                    var di = new DatabaseItem(this.CurrentItem, true);
                    di.Owner = "Global";
                    di.Item = p.Item;
                    this.Items.Add(di);
                }
            }
            catch (Exception ex)
            {


            }


        }
        private void ClearEntry()
        {
            // Resets the form to an empty entry in insert mode: ID null, CanEditName true, button
            // text Add, _EditingID and every text field empty.
            base.FocusStart = false;
            ID = null;
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = "";;
            SearchKey = "";;;
            // Sets ManagementMode to its enum's zero value.
            ManagementMode=0;
            MultiCode="";
            FormID="";
            ServiceBase="";
            PackageType="";
            HandlingKey="";

            base.FocusStart = true;
            ProductIndex="";
        }
        private string _ProductIndex;

        public string ProductIndex
        {
            get { return _ProductIndex; }
            set { _ProductIndex = value; OnPropertyChanged("ProductIndex"); }
        }

        private RelayCommand _ClearCommand;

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
                            string error = ex.Message.ToString();
                        }


                    });
                }
                return _ClearCommand;
            }
        }

        private RelayCommand _DeleteCommand;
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
                            // Only a DatabaseItem parameter starts a delete. Any other parameter
                            // falls through to ClearEntry.
                            if ((param is DatabaseItem))
                            {
                                DatabaseItem item = (DatabaseItem)param;
                                ProductIndexMapping pi = (ProductIndexMapping)item.Item;
                                var db = new DialogBox() { Title = "Delete Product Index?", Message = "Are you sure you wish to delete  `" + pi.SearchKey + "`?" };
                                db.Buttons.Yes = true; db.Buttons.No = true;
                                DialogBoxStatus status = DialogBoxStatus.OK;
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;
                                // The confirmation is shown from the worker thread through
                                // DialogBoxService, and status keeps OK until Show returns. If
                                // Show throws, status stays OK and nothing is deleted.
                                worker.DoWork += (s, args) =>
                                {
                                    DialogBoxService dbs = _container.Resolve<DialogBoxService>();
                                    status = dbs.Show(db);
                                };

                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    // Only a Yes answer deletes. A mapping without a DatabaseID is
                                    // removed from the list with no database call. If Delete
                                    // throws, the row stays in the list.
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        try
                                        {
                                            if (pi.DatabaseID.HasValue) _Database.Delete(pi.DatabaseID.Value);
                                            this.Items.Remove(item);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                };

                                worker.RunWorkerAsync();

                            }
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                        // Runs as soon as the worker starts, before the user answers, so the form
                        // is cleared whatever the answer is.
                        ClearEntry();
                    });
                }
                return _DeleteCommand;
            }
        }

        private RelayCommand _EditCommand;
        private string _EditingID;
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
                            if ((param is DatabaseItem))
                            {
                                _EditingID = ((DatabaseItem)param).ID;
                                base.FocusStart = false;
                                var thisItem = ((ProductIndexMapping)(((DatabaseItem)param).Item));
                                this.CurrentItem = thisItem;
                                // CanEditName and the Update caption are set after CurrentItem.
                                // Its setter runs ClearEntry, which would otherwise put both back
                                // into insert mode.
                                this.CanEditName = false;
                                base.FocusStart = true;
                                this.AddCommandButtonName = "Update";
                            }
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }

                    });
                }
                return _EditCommand;
            }
        }

        private RelayCommand _DuplicateCommand;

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
                            if ((param != null && param is DatabaseItem))
                            {

                                DatabaseItem di = (DatabaseItem)param;
                                base.FocusStart = false;
                                var thisItem = ((ProductIndexMapping)(((DatabaseItem)param).Item));
                                // The setter runs ClearEntry, so CanEditName is left true. With ID
                                // then cleared, the next AddCommand inserts the copy as a new
                                // mapping instead of updating the original.
                                this.CurrentItem = thisItem;
                               
                                this.ID = null;
                                base.FocusStart = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }

                    });
                }
                return _DuplicateCommand;
            }
        }

    }
}
