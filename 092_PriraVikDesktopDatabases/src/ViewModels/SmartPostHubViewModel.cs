/*
 * Maintains a list of SmartPost hubs, each a hub ID and name, in a popup. The rows are read from
 * and written to an ISmartPostHubProvider resolved from the Unity container. The constructor
 * subscribes to import events on the Prism event aggregator, resets the entry form and starts a
 * background load into Items. EditCommand puts the form into update mode by setting _EditingID and
 * clearing CanEditName, AddCommand then inserts or updates through the provider and the list, and
 * ClearEntry returns the form to add mode. Import and export are requested by publishing events,
 * and _ImportGUID ties the later started, status and completed events to this view model's own
 * import.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Events;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;

using Unity;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Views;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Databases.ViewModels 
{
    public class SmartPostHubViewModel : PopupViewModelBase, ISmartPostHubsViewModel, IViewModel, IDisposable
    {

        #region Private Fields
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private  IUserSecurityPermissions _securityRegistry;

        private ObservableCollection<DatabaseItem> _Items;
        /// <summary>
        /// Re-resolved from the container at the start of each load, add and delete, not kept from
        /// construction.
        /// </summary>
        private ISmartPostHubProvider _Database;
        private bool _LoadingDatabase;
        /// <summary>
        /// _ImportGUID is the job ID of the last import this view model requested, and import
        /// events carrying any other ID are ignored. _EditingID is the DatabaseItem.ID of the row
        /// being edited and is empty in add mode.
        /// </summary>
        private string _ImportGUID, _EditingID;
        /// <summary>
        /// The focus flags are set false and then true, so each focus request gives the view a
        /// false-to-true change even when the flag was already true.
        /// </summary>
        private bool _FocusName = false;
        private bool _FocusID = false;


        private RelayCommand _ImportCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _AddCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CloseCommand;
        private string _ImportMessage;
        private bool _ImportInProgress;
        private RelayCommand _CancelImportCommand;


        #endregion
        #region Public Properties
 
        public bool FocusName
        {
            get => _FocusName;
            set
            {
                _FocusName = value;
                OnPropertyChanged("FocusName");
            }
        }


        public bool FocusID
        {
            get => _FocusID;
            set
            {
                _FocusID = value;
                OnPropertyChanged("FocusID");
            }
        }

        /// <summary>
        /// True means AddCommand inserts a new hub, and false means it replaces the row named by
        /// _EditingID. EditCommand sets it false and ClearEntry sets it back to true.
        /// </summary>
        private bool _CanEditName = true;
        private string _AddCommandButtonName = "Add";
        private bool _CanAdd = false;
        private bool _CanEdit = false;

        #endregion


        /// <summary>
        /// The constructor for the viewmodel.  
        /// </summary>
        /// <param name="view">The view object being used for the xaml page</param>
        /// <param name="eventaggregator">For using the Prism event aggregate</param>
        /// <param name="container">Instance to our unity container </param>
        /// <param name="logger">Logging </param>
        /// <param name="securityRegistry">For using App level security, roles  and settings </param>
        public SmartPostHubViewModel(
            SmartPostView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) : base(view, container, "SmartPost Hubs", "Databases", "AddSmartPostPopupBase", PopupWindowState.Hide)
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            // Created before LoadItems runs, because LoadItems clears this collection and then
            // fills it.
            Items = new ObservableCollection<DatabaseItem>();


            // ImportComplete reloads the list only when the finished job is this view model's
            // import.
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);

            // Running it first opens the form in add mode, with an empty ID and name and focus on
            // the ID field.
            ClearEntry(); // Clears the entries
            // Returns before any data arrives; Items is filled when the background worker
            // completes.
            LoadItems(); // Loads the items into listview
            // Status text for the current import reaches ImportMessage through
            // UpdateImportMessage.
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);


            // EnableImport shows the in-progress state once the requested import reports that it
            // has started.
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
        }


        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        // Only hides the popup. The view model, its subscriptions and its list all
                        // stay in place.
                        WindowState = PopupWindowState.Hide;
                    },
                    (param) => true);
                }
                return _CloseCommand;
            }
        }

        /// <summary>
        /// Ignores null payloads and updates for other jobs. BeginInvoke queues the assignment on
        /// the application dispatcher, so the bound property changes on the UI thread whichever
        /// thread publishes the update.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null && p.JobID == _ImportGUID )
                Application.Current.Dispatcher.BeginInvoke(new Action(delegate ()
                {
                    ImportMessage = p.Message;
                }));

        }
        /// <summary>
        /// Acts only when the started job's ID equals _ImportGUID.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID ==id)
            {
                ImportMessage = "Import Started.";
                ImportInProgress = true;
                return;
            }
        }

        /// <summary>
        /// Resets the import text and flag without checking the job ID.
        /// </summary>
        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
            return;
        }

        /// <summary>
        /// Status text shown during an import. EnableImport and UpdateImportMessage set it, and
        /// ImportComplete leaves the last message in place.
        /// </summary>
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

        /// <summary>
        /// Set true by EnableImport and false by ImportComplete for the matching job.
        /// </summary>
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
                    _CancelImportCommand = new RelayCommand((param) =>
                    {
                        // The cancel is sent on two events, each carrying _ImportGUID, so every
                        // handler that tracks the job by that ID can stop it.
                        _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                        _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = _ImportGUID });
                    },
                    (param) => true);
                }
                return _CancelImportCommand;
            }
        }

        /// <summary>
        /// Reloads first and only then clears the flag. A reload that arrives while a load is still
        /// running is skipped by the LoadingDatabase guard.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == _ImportGUID)
            {
                LoadItems();
                ImportInProgress = false;
            }
        }


        /// <summary>
        /// Loads up data and services selected from an external provider.   
        /// </summary>
        private void LoadItems(string loadID = "")
        {
            // Returns at once while a load is running, so two workers never fill Items at the same
            // time.
            if (LoadingDatabase == true) return;


            _Database = _container.Resolve<ISmartPostHubProvider>();

            // When the container yields no provider, a message is shown and Items is left as it
            // was.
            if (_Database == null)
            {

                Message m = new Message();
                m.MessageContents = "The SmartPost Hub data provider could not be found.  Please verify that the module exists in the framework.";
                m.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }

            if (Items == null) 
                Items = new ObservableCollection<DatabaseItem>();

            // Items is cleared on the calling thread before the worker starts, so the list stays
            // empty until the load completes.
            Items.Clear();
            // Only the provider's Get call runs off the calling thread. BackgroundWorker raises
            // RunWorkerCompleted on the synchronization context captured by RunWorkerAsync, which
            // is the UI thread when the call comes from the view, so Items can be changed safely
            // in that handler.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            List<SmartPostHub> itemz = new List<SmartPostHub>();
            // Set before RunWorkerAsync, so a second call that arrives before the worker starts is
            // already refused by the guard.
            LoadingDatabase = true;
            bw.DoWork += delegate (object s, DoWorkEventArgs args)
            {
               // If Get throws, the exception goes to args.Error and itemz keeps its initial empty
               // list. The completed handler then shows the error, adds nothing and still clears
               // LoadingDatabase.
               itemz = _Database.Get();


            };
            bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
            {
                if (args.Error != null)
                {
                    Message loadError = new Message();
                    loadError.MessageContents = args.Error.Message;
                    loadError.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                }
                foreach (SmartPostHub a in itemz)
                {
                    // Every loaded row gets the owner "Global", the same owner that AddCommand
                    // gives new rows.
                    DatabaseItem d = new DatabaseItem(a, true);
                    d.Owner = "Global";
                    Items.Add(d);
                }
                // Cleared only here, after every row has been added, whether or not Get failed.
                LoadingDatabase = false;
            };
            bw.RunWorkerAsync();

        }


        #region Bound Public Properties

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
        /// <summary>
        /// The setter replaces the whole collection and raises a notification. Dispose sets it to
        /// null, and LoadItems recreates it if it is null.
        /// </summary>
        public ObservableCollection<DatabaseItem> Items
        {
            get
            {

                return _Items;
            }
            set
            {
                _Items = value;

                OnPropertyChanged("Items");
            }
        }
        /// <summary>
        /// Toggles between "Add" and "Update", set by ClearEntry and EditCommand.
        /// </summary>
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

        private string _HubName;
        /// <summary>
        /// Nullable so an empty ID field can be told apart from zero; AddCommand rejects a null
        /// value.
        /// </summary>
        private int? _HubID;

        public string HubName
        {
            get
            {
                return _HubName;
            }
            set
            {
                _HubName = value;
                OnPropertyChanged("HubName");
            }
        }


        public int? HubID
        {
            get
            {
                return _HubID;
            }
            set
            {
                _HubID = value;
                OnPropertyChanged("HubID");
            }
        }



        #endregion
        #region Commands
        /// <summary>
        /// The command which initiates the event to import 
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand((param) =>
                    {

                        try
                        {
                            ImportEvent i = new ImportEvent();
                            i.ImportDataType = typeof(SmartPostHub);
                            i.ImportableDatabase = "SmartPost Hubs";
                            i.GroupUserGlobal = ImportSecuirtyLevel.Global;
                            i.WaitForExitBlockingMessage = false;
                            // The resolved provider must also implement IImportableProvider.
                            // Otherwise the cast throws, the catch below takes the exception, and
                            // no import is requested.
                            i.StorageProvider = (IImportableProvider)_container.Resolve<ISmartPostHubProvider>();
                            // Stored before Publish, so every started, status or completed event
                            // for this job matches, even one raised during the publish call.
                            _ImportGUID = i.ImportGUID;
                            _eventaggregator.GetEvent<ImportRequested>().Publish(i);
                        }
                        catch (Exception Ex)
                        {
                            string s = Ex.Message.ToString();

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
                            List<object> ex = new List<object>();
                            // Exports the SmartPostHub objects behind every row in list order.
                            // With no rows, an empty list is published.
                            foreach (DatabaseItem di in _Items)
                                ex.Add(di.Item);
                            ExportEvent ee = new ExportEvent();
                            // An object-list export, so the table and single-item fields are left
                            // null.
                            ee.DataTableToExport = null;
                            ee.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                            ee.ExportType = typeof(SmartPostHub);
                            ee.ItemsToExport = ex;
                            ee.ItemToExport = null;
                            _eventaggregator.GetEvent<ExportRequested>().Publish(ee);
                        }
                        catch (Exception Ex)
                        {
                            string s = Ex.Message.ToString();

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
                            // Collects every problem before reporting them. For example, a null
                            // HubID with the name "  " gives "The following fields are
                            // required:\nHub ID\nHub Name\n" and nothing is saved.
                            string message = "";
                            string fieldcheck = "The following fields are required:\n";

                            if (HubID == null)
                                message += "Hub ID\n";
                            if (HubName == null || HubName.Trim() == "")
                                message += "Hub Name\n";

                            // Names of up to 70 characters pass, and 71 or more are rejected.
                            if (HubName != null && HubName.Length > 70)
                                message += "Hub Name must be less than 70 characters.\n";

                            // IDs up to 99999999 pass, and 100000000 or more are rejected.
                            if (HubID != null && HubID > 99999999)
                                message += "Hub ID must be less than 9 characters.\n";

                            if (message.Length > 0)
                            {
                                message = fieldcheck + message;
                                Message m = new Message { Title = "Data Error", MessageContents = message };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }


                            SmartPostHub entryItem;
                            _Database = _container.Resolve<ISmartPostHubProvider>();
                            // Add mode: a new hub is built from the form fields.
                            if (CanEditName)
                            {
                                entryItem = new SmartPostHub();
                                entryItem.HubID = HubID.Value;
                                entryItem.HubName = HubName;


                                // Inserted before the row is added to the list. If Insert throws,
                                // the catch reports the error, no row is added, and the form keeps
                                // its values because ClearEntry is skipped.
                                _Database.Insert(entryItem);
                                DatabaseItem di = new DatabaseItem(entryItem as SmartPostHub, true);
                                // The row ID is the hub ID as text. EditCommand copies it into
                                // _EditingID, and update mode later finds the row by that text.
                                di.ID = entryItem.HubID.ToString();
                                di.Owner = "Global";
                                di.Item = (object)entryItem;
                                Items.Add(di);


                            }
                            else
                            {
                                // Update mode. The defaults, index 0 and databaseid -1, stay in
                                // effect if the lookup below fails.
                                int index = 0;
                                int databaseid = -1;
                                try
                                {

                                    string sId = _EditingID.ToString();
                                    // Single throws when no row, or more than one row, has that
                                    // ID; the empty catch then leaves index 0 and databaseid -1
                                    // and removes nothing. If the row is found but its DatabaseID
                                    // is null, .Value throws after index is set, so the old row
                                    // stays and databaseid remains -1.
                                    index = _Items.IndexOf(_Items.Single(k => (k.ID) == sId));
                                    databaseid = ((SmartPostHub) _Items[index].Item).DatabaseID.Value;
                                    Items.RemoveAt(index);
                                }
                                catch (Exception ex)
                                {
                                };

                                entryItem = new SmartPostHub();
                                entryItem.HubID = HubID.Value;
                                entryItem.HubName = HubName;
                                // The replacement carries the old DatabaseID, so Update targets
                                // the stored record even when the hub ID in the form has changed.
                                entryItem.DatabaseID = databaseid;

                                DatabaseItem di = new DatabaseItem(entryItem as SmartPostHub, true);
                                di.ID = entryItem.HubID.ToString();
                                di.Owner = "Global";
                                di.Item = (object)entryItem;
                                // When no DatabaseID was recovered, the edit is saved as a new
                                // record instead of an update.
                                if (databaseid > -1)
                                {
                                    _Database.Update(entryItem);
                                }
                                else
                                {
                                    _Database.Insert(entryItem);
                                }
                                    // Puts the replacement back at the old row's position, which
                                    // keeps the list order. When no row was matched, index 0 puts
                                    // it at the top.
                                    Items.Insert(index, di);
                            }
                            // Reached only after a successful save, so a failed save keeps the
                            // form in its current mode.
                            ClearEntry();
                        }
                        catch (Exception Ex)
                        {
                            Message m = new Message();
                            m.MessageContents = Ex.Message.ToString();
                            m.Title = "Database Error";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);

                            // Toggling the flag sends focus back to the name field after an error.
                            FocusName = false;
                            FocusName = true;
                        }
                    });
                }
                return _AddCommand;

            }
        }


        /// <summary>
        /// Returns the form to add mode: the fields are emptied, the button reads "Add", and focus
        /// moves to the ID field. FocusID is lowered first, so the final true is a fresh request.
        /// </summary>
        void ClearEntry()
        {
            FocusID = false;
            HubID = null;
            HubName = "";
            CanEditName = true;
            AddCommandButtonName = "Add";
            FocusID = true;
            // Emptied so that a later update cannot reuse the ID of an earlier edit.
            _EditingID = "";

        }

        /// <summary>
        /// Unsubscribes each handler with the same delegate it was subscribed with, then empties
        /// the list and sets it to null.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            if (Items != null) Items.Clear();
            Items = null;

        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Lets the view cancel an edit or empty the form.
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            ClearEntry();
                        }
                        catch (Exception ex)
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
                            // Only a DatabaseItem parameter deletes anything; any other parameter
                            // just clears the form.
                            if (param is DatabaseItem)
                            {
                                DatabaseItem item = (DatabaseItem)param;
                                SmartPostHub hub = (SmartPostHub) item.Item;
                                _Database = _container.Resolve<ISmartPostHubProvider>();


                                // A hub with no DatabaseID is removed from the list only, without
                                // a provider call.
                                if (hub.DatabaseID != null) _Database.Delete(hub.DatabaseID.Value);


                                // Removed from the list only after the provider's Delete returns,
                                // so if Delete throws the row stays in the list.
                                Items.Remove(item);

                            }
                        }
                        catch(Exception ex)
                        {
                            string s = ex.Message.ToString();
                        }
                        // Runs in every case, including after a failure, so a delete always leaves
                        // the form in add mode.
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
                    _EditCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            if (param is DatabaseItem)
                            {
                                DatabaseItem item = (DatabaseItem)param;
                                // Records the row's ID, which AddCommand uses in update mode to
                                // find the row to replace.
                                _EditingID = item.ID;
                                // With this false, the next AddCommand updates the record instead
                                // of inserting one.
                                CanEditName = false;
                                // Lowered before the fields are filled and raised afterwards, so
                                // focus moves to the name field once the values are in place.
                                FocusName = false;

                                SmartPostHub ModItem = (SmartPostHub) item.Item;
                                HubID = ModItem.HubID;
                                HubName = ModItem.HubName;
                    
                                FocusName = true;
                                AddCommandButtonName = "Update";
                            }
                        }
                        catch (Exception ex)
                            {
                                string s = ex.Message.ToString();

                            }
                    });
                }
                return _EditCommand;
            }
        }
        #endregion


    }
}
