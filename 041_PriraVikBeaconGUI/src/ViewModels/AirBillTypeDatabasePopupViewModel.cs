/*
 * Backs a popup that keeps a list of air bill type codes. Codes are loaded from an
 * IAirBillTypeProvider on a BackgroundWorker into Items, and are inserted, updated and deleted
 * through the Code, Description and ID entry fields. CanEditName doubles as the form's mode: true
 * when Add inserts, false when it updates the row EditCommand loaded, and ClearEntry returns the
 * form to insert mode. Import, purge and export go through the event aggregator or the provider's
 * importable side, and import events are matched to this window by _ImportGUID. Slow steps run on
 * background workers and touch Items only in their completion handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PriraVik.Beacon.GUI.ViewModels
{
    using System.Collections.Specialized;

    using PriraVik.Beacon.BusinessObjects;
    using PriraVik.Beacon.BusinessObjects.DataProviders;
    using PriraVik.Beacon.GUI.Models;
    using PriraVik.Beacon.GUI.Views;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Events.Base;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Utility;

    using Microsoft.Practices.Prism.Events;
    using Unity;

    public class AirBillTypeDatabasePopupViewModel : PopupViewModelBase, IAirBillTypeDatabasePopupViewModel
    {
        #region Fields

        private IEventAggregator _eventaggregator;

        private IUnityContainer _container;

        private ILogger _logger;

        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Backing list for Items; the setter moves the CollectionChanged handler from the old list
        /// to the new one.
        /// </summary>
        private ObservableCollection<DatabaseItem> _Items;

        /// <summary>
        /// Resolved from the container in the constructor. Import and purge also cast it to
        /// IImportableProvider, and each cast throws if the resolved provider does not implement
        /// that interface.
        /// </summary>
        private IAirBillTypeProvider _Database;

        private bool _FocusName;

        private bool _FocusLength;

        private bool _LoadingDatabase;

        /// <summary>
        /// Job identifier of the latest import request. Status, start and completion events
        /// carrying any other identifier are ignored. It is null until ImportCommand has run.
        /// </summary>
        private string _ImportGUID;

        private bool _CanAdd;

        private bool _CanEdit;

        /// <summary>
        /// Set from the row's ID when editing and reset to an empty string by ClearEntry.
        /// </summary>
        private string _EditingID;

        private RelayCommand _ImportCommand;

        private RelayCommand _ExportCommand;

        private RelayCommand _AddCommand;

        private RelayCommand _DeleteCommand;

        private RelayCommand _EditCommand;

        private RelayCommand _DuplicateCommand;

        private RelayCommand _ClearCommand;

        private string _Code;

        private string _Description;

        private int? _ID;

        /// <summary>
        /// A new GUID string is stored here each time PurgeCommand runs.
        /// </summary>
        private string _PurgeID;

        private RelayCommand _PurgeCommand;

        private string _ImportMessage;

        /// <summary>
        /// Busy flag for import and purge progress. EnableImport and Purge set it; ImportComplete
        /// and the purge completion handler clear it.
        /// </summary>
        private bool _ImportInProgress;

        private RelayCommand _CancelImportCommand;

        #endregion

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                _Code = value;
                OnPropertyChanged("Code");
            }
        }

        /// <summary>
        /// True means the form is in insert mode. EditCommand sets it false so that AddCommand
        /// takes its update path.
        /// </summary>
        private bool _CanEditName = true;

        /// <summary>
        /// Caption for the Add button: "Add" in insert mode and "Update" after EditCommand.
        /// </summary>
        private string _AddCommandButtonName = "Add";

        /// <summary>
        /// Purge hides this for the length of a purge and shows it again when the purge completes
        /// or its setup fails.
        /// </summary>
        private bool _CancelCommandVisible = true;

        #region Initialization

        /// <summary>
        /// Wires the services, starts loading the list, resets the entry form and subscribes to
        /// database and import events, then delays focus.
        /// </summary>
        public AirBillTypeDatabasePopupViewModel(IAirBillTypeDatabasePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Air Bill Type Database", "Beacon", "AirBillTypeDatabase", PopupWindowState.Normal)
        {
            _securityRegistry = securityRegistry;
            _container = container;

            // Setup event aggregation
            _eventaggregator = eventaggregator;

            // Logger
            _logger = logger;

            // Define data lists
            Items = new ObservableCollection<DatabaseItem>();

            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);

            // Resolved before LoadItems, because LoadItems reads it on its worker thread.
            _Database = _container.Resolve<IAirBillTypeProvider>();

            // LoadItems only starts the worker and returns, so ClearEntry runs while the codes are
            // still loading.
            LoadItems();

            ClearEntry();

            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseChange);

            // The status, start and completion handlers each compare the event's job ID to
            // _ImportGUID, so only imports started from this window change its state.
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);


            // Timing fix: sometimes on window view, the Focus start method of the view is called before it's ready
            // So we wait a moment before allowing the view to get the focus
            FocusStart = false;
            // The 100 ms sleep runs on a worker thread. The completion handler runs back on the
            // thread that started the worker, and only then is FocusStart set.
            var bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (s, args) => System.Threading.Thread.Sleep(100);
            bw.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                };
            bw.RunWorkerAsync();
        }

        #endregion

        public int? ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }
        #region commands

        #region Purge

        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    // Always executable; each run stores a new GUID in _PurgeID and then starts
                    // Purge.
                    _PurgeCommand = new RelayCommand(param =>
                        {
                            _PurgeID = Guid.NewGuid().ToString();
                            Purge();
                        }, param => true);
                }
                return _PurgeCommand;
            }
        }

        public bool CancelCommandVisible
        {
            get
            {
                return _CancelCommandVisible;
            }
            set
            {
                _CancelCommandVisible = value;
                OnPropertyChanged("CancelCommandVisible");
            }
        }

        void Purge()
        {
            // This cast runs outside the try block. It throws before any busy state is set if the
            // provider does not implement IImportableProvider.
            var database = (IImportableProvider)_Database;

            ImportInProgress = true;
            ImportMessage = "Purging Database";
            CancelCommandVisible = false;

            try
            {
                var bw = new System.ComponentModel.BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                // PurgeSource is called with three null arguments on the worker thread.
                bw.DoWork += (s, args) => database.PurgeSource(null, null, null);
                // The completion handler does not read args.Error. The busy state is therefore
                // reset and the list reloaded whether PurgeSource succeeded or threw.
                bw.RunWorkerCompleted += (s, args) =>
                {
                    ImportInProgress = false;
                    ImportMessage = "";
                    CancelCommandVisible = true;
                    LoadItems();

                };
                bw.RunWorkerAsync();




            }
            catch (Exception)
            {
                // Only failures while setting up or starting the worker land here. The busy flag
                // is cleared and the Cancel button is shown again.
                ImportInProgress = false;
                ImportMessage = "Purging Database";
                CancelCommandVisible = true;
            }
        }
        #endregion

        /// <summary>
        /// Drops payloads that are null or belong to another job. An accepted message is queued on
        /// the application dispatcher, so ImportMessage changes on the UI thread whichever thread
        /// published the status.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p == null || p.JobID != _ImportGUID) return;
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                new Action(
                    () =>
                        {
                            ImportMessage = p.Message;
                        }));
        }

        /// <summary>
        /// Reacts only to the start of the import this window requested.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID != id) return;
            ImportMessage = "Import Started.";
            ImportInProgress = true;
        }

        /// <summary>
        /// Resets the import message and busy flag without checking the job identifier.
        /// </summary>
        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }

        public string ImportMessage
        {
            get
            {
                return _ImportMessage;
            }
            set
            {
                _ImportMessage = value;
                OnPropertyChanged("ImportMessage");
            }
        }

        public bool ImportInProgress
        {
            get
            {
                return _ImportInProgress;
            }
            set
            {
                _ImportInProgress = value;
                OnPropertyChanged("ImportInProgress");
            }
        }

        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    // Publishes a cancel for the current job on both ImportCanceledEvent and
                    // StatusDialogCanceled. If ImportCommand has not run yet, both events carry a
                    // null identifier.
                    _CancelImportCommand = new RelayCommand(param => {
                        _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = _ImportGUID });
                        
                    }, param => true);
                }

                return _CancelImportCommand;
            }
        }

        /// <summary>
        /// Reloads the list before clearing the busy flag. LoadItems returns at once if a load is
        /// already running, and in that case this completion triggers no second load.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id != _ImportGUID) return;
            LoadItems();
            ImportInProgress = false;
        }

        #region Events

        /// <summary>
        /// This method loads all the air bill types from the specified database
        /// </summary>
        /// <param name="loadID">Item that should be selected after loading</param>
        private void LoadItems(string loadID = "")
        {
            // Re-entry guard: a call made while a load is in flight returns without clearing or
            // reloading, so the later request is dropped rather than queued.
            if (LoadingDatabase) return;
            // Items is cleared on the calling thread before the worker starts, so the list stays
            // empty until the completion handler refills it.
            Items.Clear();
            CanEdit = true;
            CanAdd = true;

            Items.Clear();

            var bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            LoadingDatabase = true;
            // Captured by both handlers: the worker replaces it with the provider's result, and
            // the completion handler reads it.
            List<AirBillTypeCode> itemz = new List<AirBillTypeCode>();

            // Load Items on background thread 
            bw.DoWork += (s, args) =>
                {
                    // Runs on the worker thread; only the local list is assigned here, and Items
                    // is not touched until completion.
                    itemz = _Database.Get();
                   
                };

            // Once items are loaded go through and add them to the observable collection
            bw.RunWorkerCompleted += (s, args) =>
                {
                    // An exception thrown by Get arrives here as args.Error and is shown through
                    // DisplayMessageEvent instead of propagating.
                    if (args.Error != null)
                    {
                        Message msg = new Message();
                        msg.MessageContents = args.Error.Message;
                        msg.Title = "Database Error";
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                    }
                    // Each loaded code is wrapped as a DatabaseItem with the flag true and owner
                    // "Global". Each Add raises CollectionChanged, which in turn raises a change
                    // for Items.
                    foreach (AirBillTypeCode item in itemz)
                    {

                        bool fed = true;
                        string owner = "Global";

                        DatabaseItem z = new DatabaseItem(item, fed);
                        z.Owner = owner;
                        Items.Add(z);

                    }
                    // If Get throws, itemz stays the empty list created above. The error was shown
                    // first, the list ends up empty and the flag is still cleared.
                    LoadingDatabase = false;
                };
            bw.RunWorkerAsync();
        }

        public bool CanEdit
        {
            get
            {
                return _CanEdit;
            }
            set
            {
                _CanEdit = value;
                OnPropertyChanged("CanEdit");
            }
        }

        public bool CanAdd
        {
            get
            {
                return _CanAdd;
            }
            set
            {
                _CanAdd = value;
                OnPropertyChanged("CanAdd");
            }
        }

        public bool LoadingDatabase
        {
            get
            {
                return _LoadingDatabase;
            }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }
        #endregion

        #region Binding Properties

        /// <summary>
        /// This is the list of items that are displayed on the screen
        /// </summary>
        public ObservableCollection<DatabaseItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                // Unhooking first stops a replaced list from still raising Items changes on this
                // view model.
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
        /// Turns any add, remove or clear on the list into a PropertyChanged for Items, so
        /// PropertyChanged listeners see list edits as Items changes.
        /// </summary>
        void _Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }

        public string AddCommandButtonName
        {
            get
            {
                return _AddCommandButtonName;
            }
            set
            {
                _AddCommandButtonName = value;
                OnPropertyChanged("AddCommandButtonName");
            }
        }

        public bool CanEditName
        {
            get
            {
                return _CanEditName;
            }
            set
            {
                _CanEditName = value;
                OnPropertyChanged("CanEditName");
            }
        }
        #endregion
        #region Entry Properties

        public AirBillTypeCode CurrentItem
        {
            get
            {
                // Builds a new AirBillTypeCode from ID, Code and Description on every read, so two
                // reads return separate objects with equal fields.
                var item = new AirBillTypeCode();
                item.DatabaseID = ID;
                item.Code = Code;
                item.Description = Description;
                return item;
            }
            set
            {
                // ClearEntry runs first, so a null value leaves an empty form in insert mode. A
                // non-null value is copied into ID, Code and Description. Callers that need update
                // mode must set CanEditName after this setter.
                FocusStart = false;
                ClearEntry();
                OnPropertyChanged("CurrentItem");
                if (value != null)
                {
                    ID = value.DatabaseID;
                    Code = value.Code;
                    Description = value.Description;
                    FocusStart = true;
                }

            }
        }
        #endregion
        #endregion

        #region Command Methods

        #region Import - Export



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
                                // The import is requested with group-level security and this
                                // window's provider as storage. Its ImportGUID is kept so that
                                // later import events can be matched to this request.
                                ImportEvent i = new ImportEvent
                                                    {
                                                        ImportDataType = typeof(AirBillTypeCode),
                                                        ImportableDatabase = "Airbill Types",
                                                        WaitForExitBlockingMessage = false,
                                                        GroupUserGlobal = ImportSecuirtyLevel.Group,
                                                        StorageProvider = (IImportableProvider)_Database
                                                    };
                                _ImportGUID = i.ImportGUID;

                                _eventaggregator.GetEvent<ImportRequested>().Publish(i);
                            }
                            catch (Exception e)
                            {
                                var blah = e.Message.ToString();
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
                    _ExportCommand = new RelayCommand(param =>
                        {
                            try
                            {
                                // Unwraps each DatabaseItem to its stored code, so the export
                                // receives the plain objects in the list's current order.
                                var tempList = new List<object>();

                                foreach (DatabaseItem item in _Items)
                                {
                                    tempList.Add(item.Item);
                                }

                                // Exported as an object list typed AirBillTypeCode; the table and
                                // single-item fields are left null.
                                var exportRequest = new ExportEvent
                                {
                                    DataTableToExport = null,
                                    ExportObjectType = Client.Infrastructure.Events.ExportEvent.ExportTypes.ObjectList,
                                    ExportType = typeof(AirBillTypeCode),
                                    ItemsToExport = tempList,
                                    ItemToExport = null
                                };
                                _eventaggregator.GetEvent<ExportRequested>().Publish(exportRequest);
                            }
                            catch (Exception e)
                            {
                                var blah = e.Message.ToString();
                            }

                        });
                    
                }
                return _ExportCommand;
            }
        }
        #endregion

        #region CRUD

        /// <summary>
        /// This is the command to add a item to the database
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                    {
                        // Validate returns a message text. Any non-empty text blocks the save and
                        // is shown to the user, and the form keeps its contents.
                        try
                        {
                            // check to make sure entered value is not an invalid airbill type
                            if (CurrentItem.Validate().Length > 0)
                            {
                                Message s = new Message();
                                s.MessageContents = CurrentItem.Validate();
                                s.Title = "Invalid Entry";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(s);
                                return;
                            }

                            // Insert mode: the new code goes to the provider first. Only if Insert
                            // returns without throwing is the code added to the list as a "Global"
                            // row.
                            if (CanEditName)
                            {


                                var newCode = CurrentItem;
                                _Database.Insert(newCode);
                                var z = new DatabaseItem(newCode, true);
                                Items.Add(z);
                                z.Owner = "Global";


                            }
                            else
                            {
                                // Update mode: find the row whose stored DatabaseID equals ID; the
                                // index starts at 0 and keeps the last match. For example, editing
                                // the code with DatabaseID 7 that sits at index 2 replaces row 2
                                // in place.
                                int itemNum = 0;
                                
                                foreach (DatabaseItem item in _Items)
                                {
                                    if (((AirBillTypeCode)item.Item).DatabaseID.HasValue)
                                    {
                                        if (((AirBillTypeCode)item.Item).DatabaseID.Value == _ID.Value)
                                        {
                                            itemNum = _Items.IndexOf(item);
                                        }
                                    }
                                }
                                // The old row is swapped for a new one at the same index, carrying
                                // over its owner, so the row keeps both its position and its owner
                                // label.
                                string owner = "";
                                var zzz = _Items[itemNum];
                                owner = zzz.Owner;
                                AirBillTypeCode temp = (AirBillTypeCode)zzz.Item;
                                Items.RemoveAt(itemNum);
                                DatabaseItem i = new DatabaseItem(CurrentItem, true);
                                i.Owner = owner;
                                CurrentItem.DatabaseID = temp.DatabaseID;
                                Items.Insert(itemNum, i);


                                // CurrentItem is read again here, giving a new object built from
                                // ID, Code and Description. ID still holds the edited record's
                                // DatabaseID, so the object passed to Update carries it.
                                _Database.Update(CurrentItem);
                            }

                            // Reached only when the save succeeded. On an exception the form keeps
                            // its contents and the error is shown as a Database Error message.
                            ClearEntry();

                        }
                        catch (Exception e)
                        {
                            Message s = new Message();
                            s.MessageContents = e.Message.ToString();
                            s.Title = "Database Error";

                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(s);
                        }

                    });
                }

                return _AddCommand;
            }
        }


        #endregion

        #region NonCrudCommands

        private void DatabaseChange(DatabaseUpdatePayload p)
        {
            try
            {
                if (p != null)
                {
                    // Only insert notifications for the DIMENSIONS database are handled; any other
                    // payload is ignored.
                    if (p.DatabaseName == "DIMENSIONS" && p.Action == DatabaseAction.Inserted)
                    {
                        // Throws if the payload item is not a ProductIndexMapping. The empty catch
                        // then drops the notification without adding a row.
                        ProductIndexMapping temp = (ProductIndexMapping)p.Item;

                        // The row is built from the form's current values, then its Item is
                        // replaced with the payload item and labeled "Global".
                        DatabaseItem z = new DatabaseItem(CurrentItem, true);
                        z.Owner = "Global";
                        z.Item = p.Item;
                        Items.Add(z);

                    }



                }

            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Resets the form to insert mode: no ID, an empty Code and Description, an editable name
        /// and the "Add" caption. FocusStart is set false at the start and ends true.
        /// </summary>
        private void ClearEntry()
        {
            FocusStart = false;
            ID = null;
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = "";
            Code = null;
            Description = "";

            FocusStart = true;
        }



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
                        catch (Exception e)
                        {
                            var blah = e.Message.ToString();
                        }
                    });
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// this is the command to Delete a item from the database
        /// </summary>

        public ICommand DeleteCommand
        {
            // The confirmation runs on a worker thread, and the row is deleted in the completion
            // handler.
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Anything that is not a DatabaseItem is ignored. The cast to
                            // AirBillTypeCode and the call to selected.Code.ToString throw for
                            // other item types or a null Code, and those exceptions land in the
                            // outer catch.
                            if (param is DatabaseItem)
                            {
                                DatabaseItem converted = (DatabaseItem)param;
                                AirBillTypeCode selected = (AirBillTypeCode)converted.Item;
                                DialogBox s = new DialogBox();
                                s.Title = "Delete Airbill Type?";
                                s.Message = "Are you sure you wish to delete  `" + selected.Code.ToString() + "`?";
                                s.Buttons.Yes = true;
                                s.Buttons.No = true;
                                DialogBoxStatus status = DialogBoxStatus.Cancel;

                                var bw = new System.ComponentModel.BackgroundWorker();
                                bw.WorkerReportsProgress = true;
                                bw.WorkerSupportsCancellation = false;

                                // Ask the user to confirm the deletion
                                bw.DoWork += (sender, args) =>
                                {
                                    // The confirmation dialog is shown from the worker thread. Its
                                    // answer is stored in status, which starts as Cancel, so a
                                    // failed dialog counts as a refusal.
                                    var dialog = _container.Resolve<DialogBoxService>();
                                    status = dialog.Show(s);
                                };

                                // Delete the item once the user has confirmed
                                bw.RunWorkerCompleted += (sender, args) =>
                                {
                                    // Only an explicit Yes deletes. Rows without a DatabaseID are
                                    // removed from the list without a provider call. If the
                                    // provider throws, the row stays in place and no message is
                                    // shown.
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        try
                                        {
                                            if (selected.DatabaseID.HasValue) _Database.Delete(selected.DatabaseID.Value);
                                            Items.Remove(converted);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                };
                                bw.RunWorkerAsync();
                            }

                        }
                        catch (Exception e)
                        {
                            var blah = e.Message.ToString();
                        }
                        // Runs as soon as the worker starts, without waiting for the user's
                        // answer, and also after any failure above.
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
                    _EditCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                // The row's ID goes to _EditingID, and its code is loaded into the
                                // form through CurrentItem.
                                _EditingID = ((DatabaseItem)param).ID;
                                FocusStart = false;
                                AirBillTypeCode temp = (AirBillTypeCode)((DatabaseItem)param).Item;
                               
                                CurrentItem = temp;
                                // Must follow the CurrentItem assignment, whose ClearEntry call
                                // resets CanEditName to true. Setting it false here puts
                                // AddCommand into update mode, and the caption switches to
                                // "Update" to match.
                                CanEditName = false;
                               
                                FocusStart = true;
                                AddCommandButtonName = "Update";
                            }
                        }
                        catch (Exception e)
                        {
                            var blah = e.Message.ToString();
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
                    _DuplicateCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Loads the row into the form as EditCommand does, but leaves
                            // CanEditName true and clears ID. Add then inserts the copied values
                            // as a new record instead of updating the original.
                            if (param != null && param is DatabaseItem)
                            {
                                DatabaseItem Item = (DatabaseItem)param;
                                FocusStart = false;

                                AirBillTypeCode temp = (AirBillTypeCode)((DatabaseItem)param).Item;
                                CurrentItem = temp;
                                ID = null;

                                FocusStart = true;
                            }
                        }
                        catch (Exception e)
                        {
                            var blah = e.Message.ToString();
                        }
                    });
                }
                return _DuplicateCommand;
            }
        }



        #endregion


        #endregion


    }
}
