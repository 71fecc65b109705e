/*
 * Backs the batch shipping popup: it lists the batch definitions that can be run and the
 * templates, starts a run through the event aggregator, follows its progress and per-record
 * outcome, and lets the user browse, edit and purge stored failed shipments. The constructor
 * resolves services from the Unity container, subscribes to the batch events and then starts
 * background loads of batches, failed batches and templates. Each run gets a fresh GUID in
 * BatchUniqueGUID, and the started, status, item-processed and complete handlers act only on
 * events whose job id equals it. Provider calls run on Task.Run or a BackgroundWorker, and most
 * results are applied to bound collections through the dispatcher. Selecting a failed batch
 * reloads its error rows, and deleting or purging errors reloads the failed-batch list, which in
 * turn sets the selection again.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Views;

using BatchErrorItem = PELVAVIO.Shipping.BusinessObjects.BatchErrorItem;
using Batches = PELVAVIO.Shipping.BusinessObjects.Batches;
using TemplateItem = PELVAVIO.Shipping.BusinessObjects.TemplateItem;
using Message = PriraVik.Client.Infrastructure.Message;
using ShipmentReply = PELVAVIO.Shipping.BusinessObjects.ShipmentReply;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public class BatchPopupViewModel : PopupViewModelBase, IBatchPopupViewModel
    {
        /// <summary>
        /// Services kept for the life of the view model. The first four come from the constructor
        /// and the rest are resolved from the container inside it, so each must be registered
        /// before the popup is built.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        private IIntegrationWizardEngine _Wizard;
        private ITNTTemplatesProvider _TemplateProvider;
        private ITNTShipmentProcessLogging _ShippingProcessLogger;

        /// <summary>
        /// Text and visibility of the progress bar, set when a run starts, as status messages
        /// arrive, and when the run completes or is cleared.
        /// </summary>
        private string _BatchProgressBarMessage;
        private bool _BatchProgressBarVisible;
        /// <summary>
        /// Enable the delete and delete-all buttons on the failures tab. SelectedFailedBatch and
        /// LoadBatchFailureList hold the rules that set them.
        /// </summary>
        private bool _EnableBatchDeleteButton;
        private bool _EnableBatchDeleteAllButton;
        private IBatchHelper _BatchHelper;
        /// <summary>
        /// Id of the current run. RunBatch assigns a fresh GUID, and every batch event handler
        /// compares the incoming job id with this value; BatchProcessingGUID reads and writes the
        /// same field.
        /// </summary>
        private string _BatchUniqueGUID;
        private TemplateItem _SelectedTemplate;
        /// <summary>
        /// Entry placed first in LoadedTemplates and selected after each template load. When the
        /// user keeps it, RunBatch sends its DatabaseID -424242 as OverwriteTemplateID.
        /// </summary>
        public TemplateItem _NoTemplateSelected;
        private List<TemplateItem> _LoadedTemplates;
        /// <summary>
        /// Display strings rebuilt from the integer counters below by their setters; the view binds
        /// to these texts.
        /// </summary>
        private string _TotalRowsRead;
        private string _TotalShipped;
        private string _TotalErrors;
        private string _TotalProcessed;
        /// <summary>
        /// Error rows of the selected failed batch, held in ascending RecordIndex order, and the
        /// failed-batch list, whose first entry is always a placeholder.
        /// </summary>
        private ObservableCollection<BatchErrorItem> _BatchErrors;
        private ObservableCollection<Batches> _BatchFailList;
        /// <summary>
        /// Counters for the running batch. Their setters also rebuild the matching Total* text.
        /// </summary>
        private int _BatchRecordCount;
        private int _BatchTotalShipped;
        private int _BatchTotalErrors;
        private int _BatchTotalRecordsProcessed;
        private Batches _SelectedFailedBatch;
        private BatchErrorItem _CurrentBatchErrorItem;
        private bool _TabFailureSelected;
        private bool _TabBatchSuccessesSelected;
        /// <summary>
        /// One row per record in the current run that came back without error. A new collection
        /// replaces it at every start.
        /// </summary>
        private ObservableCollection<BatchSuccess> _BatchSuccess;
        private RelayCommand _EditBatchFailureCommand;
        private RelayCommand _DeleteBatchFailureCommand;
        /// <summary>
        /// Times a run from BatchStarted to BatchComplete for the timing dialog.
        /// </summary>
        private Stopwatch _batchTime;
        private BatchItem _SelectedBatch;
        /// <summary>
        /// Batch definitions that can be run, built by LoadBatches.
        /// </summary>
        private ObservableCollection<BatchItem> _Batches;
        public ITNTTemplatesProvider TemplateProvider => _TemplateProvider;

        public IBatchHelper BatchHelper
        {
            get { return _BatchHelper; }
            set
            {
                _BatchHelper = value;
                OnPropertyChanged("BatchHelper");
            }
        }

        public string BatchUniqueGUID
        {
            get { return _BatchUniqueGUID; }
            set
            {
                _BatchUniqueGUID = value;
                OnPropertyChanged("BatchUniqueGUID");
            }
        }

        public TemplateItem SelectedTemplate
        {
            get { return _SelectedTemplate; }
            set
            {
                _SelectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");
            }
        }

        public ITNTShipmentProcessLogging ShippingProcessLogger
        {
            get { return _ShippingProcessLogger; }
            set
            {
                _ShippingProcessLogger = value;
                OnPropertyChanged("ShippingProcessLogger");
            }
        }

        public List<TemplateItem> LoadedTemplates
        {
            get { return _LoadedTemplates; }
            private set
            {
                _LoadedTemplates = value;
                OnPropertyChanged("LoadedTemplates");
            }
        }

        /// <summary>
        /// Sends the message to the shipment process logger under the source BatchVM. Nothing is
        /// sent when that logger was not resolved or when the message is null or empty.
        /// </summary>
        public void LogPerformance(string msg)
        {
            if (_ShippingProcessLogger != null)
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    _ShippingProcessLogger.LogMessage("BatchVM", msg);
                }
            }
        }

        /// <summary>
        /// Blocks on the provider's GetAsync on a pool thread, then in the continuation either logs
        /// the failed status or puts the no-template entry first and selects it. An exception is
        /// captured in exOutput instead of faulting the task, so OnlyOnRanToCompletion still lets
        /// the continuation run and log it.
        /// </summary>
        private void LoadTemplateDatabase(string code)
        {
            // Starts as an empty message, so the continuation has an object to test even when
            // GetAsync throws before the assignment.
            DatabaseMessage<List<TemplateItem>> result = new DatabaseMessage<List<TemplateItem>>();
            Exception exOutput = null;
            Task.Run(() =>
             {
                 try
                 {
                     // GetResult holds this pool thread until the provider's task finishes, and
                     // any failure there lands in the catch below.
                     result = TemplateProvider.GetAsync().GetAwaiter().GetResult();
                 }
                 catch (Exception ex)
                 {
                     exOutput = ex;
                 }
             }).ContinueWith(antecedent =>
             {
                 if (!result.Status)
                 {
                     var MethodName = MethodBase.GetCurrentMethod().Name;

                     _Logger.Log(
                         MethodName + Environment.NewLine + result.Message,
                         "PELVAVIO Shipping",
                             Priority.None,
                             0,
                             PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                 }
                 else
                 {
                     var data = result.Result;

                     // The no-template entry becomes index 0. For example, three loaded templates
                     // become a list of four with that entry on top.
                     data.Insert(0, _NoTemplateSelected);

                     LoadedTemplates = data;
                     // Every reload resets the choice to no template, including reloads raised by
                     // PELVAVIOTemplateAddedEvent.
                     SelectedTemplate = _NoTemplateSelected;
                 }

                 // Checked separately from Status, so a thrown exception is logged even after the
                 // status branch has run.
                 if (exOutput != null)
                 {
                     var MethodName = MethodBase.GetCurrentMethod().Name;

                     _Logger.Log(
                         MethodName + Environment.NewLine + exOutput.Message,
                         "PELVAVIO Shipping",
                             Priority.None,
                             0,
                             PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                 }
             }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Stores the injected services and resolves the rest from the container. It subscribes
        /// before starting the loads so that events raised while loading are handled. The three
        /// load calls queue their slow work on pool threads or the dispatcher and return.
        /// </summary>
        public BatchPopupViewModel(IBatchPopupView view, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "PELVAVIOBatchToBeReplaced", "PELVAVIO Shipping",
                "PELVAVIOBatchTab", PopupWindowState.Opened)
        {
            // Set first so bindings see an empty list and not null; LoadBatches replaces it again.
            Batches = new ObservableCollection<BatchItem>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            BatchProgressBarVisible = false;
            Caption = PriraVik.Languages.Resources.Resources.TabBatch;

            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _Wizard = _Container.Resolve<IIntegrationWizardEngine>();
            _TemplateProvider = _Container.Resolve<ITNTTemplatesProvider>();
            _ShippingProcessLogger = _Container.Resolve<ITNTShipmentProcessLogging>();
            // Built here and not read from the provider. LoadTemplateDatabase inserts this same
            // instance into every template list it publishes.
            _NoTemplateSelected = new TemplateItem()
            {
                Name = PriraVik.Languages.Resources.Resources.BatchNoTemplate,
                DatabaseID = -424242
            };

            _batchTime = new Stopwatch();

            Subscribe();
            LoadBatches();
            // The id CTOR is not blank, so the method searches for it. When no failed batch has
            // that BatchID, this call assigns no selection.
            LoadBatchFailureList("CTOR");

            LoadTemplateDatabase("");
        }

        /// <summary>
        /// Wires the aggregator events to the handlers below. The batch handlers filter by job id
        /// themselves.
        /// </summary>
        private void Subscribe()
        {
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(BatchStatusUpdate);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(ReloadBatches);
            _EventAggregator.GetEvent<PELVAVIOBatchShipmentErrorEvent>().Subscribe(BatchErrorRecordProcessed);
            _EventAggregator.GetEvent<PELVAVIORemoveFailedShipment>().Subscribe(RemoveDeletedFailure);
            // A PELVAVIOTemplateAddedEvent reloads the template list and resets SelectedTemplate
            // to the no-template entry.
            _EventAggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Subscribe(LoadTemplateDatabase);
        }


        public string TotalProcessed
        {
            get { return _TotalProcessed; }
            set
            {
                _TotalProcessed = value;
                OnPropertyChanged("TotalProcessed");
            }
        }

        public string TotalErrors
        {
            get { return _TotalErrors; }
            set
            {
                _TotalErrors = value;
                OnPropertyChanged("TotalErrors");
            }
        }

        public string TotalShipped
        {
            get { return _TotalShipped; }
            set
            {
                _TotalShipped = value;
                OnPropertyChanged("TotalShipped");
            }
        }

        public string TotalRowsRead
        {
            get { return _TotalRowsRead; }
            set
            {
                _TotalRowsRead = value;
                OnPropertyChanged("TotalRowsRead");
            }
        }

        public ObservableCollection<Batches> BatchFailList
        {
            get
            {
                return _BatchFailList;
            }
            set
            {
                _BatchFailList = value;
                OnPropertyChanged("BatchFailList");
            }
        }

        public ObservableCollection<BatchErrorItem> BatchErrors
        {
            get { return _BatchErrors; }
            set
            {
                _BatchErrors = value;
                OnPropertyChanged("BatchErrors");
            }
        }

        /// <summary>
        /// Token in the localized count texts that is replaced by the number. For example, a text
        /// holding [PlaceHolder] with value 12 becomes the same text with 12 in that place.
        /// </summary>
        readonly string _placeHolder = "[PlaceHolder]";

        public int BatchTotalRecordsProcessed
        {
            get
            {
                return _BatchTotalRecordsProcessed;
            }
            set
            {
                _BatchTotalRecordsProcessed = value;
                OnPropertyChanged("BatchTotalRecordsProcessed");
                // Setting the integer also refreshes the bound text, so callers only ever set the
                // number.
                TotalProcessed = PriraVik.Languages.Resources.Resources.Batch_RecordsTotalProcessed.Replace(_placeHolder, value.ToString());
            }
        }

        /// <summary>
        /// Works like BatchTotalRecordsProcessed. A += on these counters goes through the getter
        /// and setter, so each increment rebuilds the label.
        /// </summary>
        public int BatchTotalErrors
        {
            get
            {
                return _BatchTotalErrors;
            }
            set
            {
                _BatchTotalErrors = value;
                OnPropertyChanged("BatchTotalErrors");
                TotalErrors = PriraVik.Languages.Resources.Resources.Batch_RecordsErrored.Replace(_placeHolder, value.ToString());
            }
        }

        public int BatchTotalShipped
        {
            get { return _BatchTotalShipped; }
            set
            {
                _BatchTotalShipped = value;
                OnPropertyChanged("BatchTotalShipped");
                TotalShipped = PriraVik.Languages.Resources.Resources.Batch_RecordsShipped.Replace(_placeHolder, value.ToString());
            }
        }

        public int BatchRecordCount
        {
            get { return _BatchRecordCount; }
            set
            {
                _BatchRecordCount = value;
                OnPropertyChanged("BatchRecordCount");
                TotalRowsRead = PriraVik.Languages.Resources.Resources.Batch_RecordsRead.Replace(_placeHolder, value.ToString());
            }
        }

        /// <summary>
        /// Id of the last failure published for editing. It starts at -42, so the first edit
        /// publishes for any other id.
        /// </summary>
        private int _LastEditFailure = -42;
        public Batches SelectedFailedBatch
        {
            get { return _SelectedFailedBatch; }
            set
            {
                _SelectedFailedBatch = value;
                OnPropertyChanged("SelectedFailedBatch");
                // Delete errors acts on a chosen failed batch, not the placeholder.
                EnableBatchDeleteButton = value != null && !string.IsNullOrEmpty(value.BatchID);

                // Every assignment, even of the same batch, clears and reloads the error grid.
                // LoadBatchFailureList relies on this when it sets the selection after a reload.
                LoadBatchErrorList();
            }
        }

        /// <summary>
        /// Clears the grid at once, then fetches the selected batch's errors on a pool thread and
        /// appends them on the dispatcher in ascending RecordIndex order. With no selection the
        /// grid stays empty.
        /// </summary>
        private void LoadBatchErrorList()
        {
            if (BatchErrors == null)
                BatchErrors = new ObservableCollection<BatchErrorItem>();

            BatchErrors.Clear();

            if (SelectedFailedBatch != null)
            {
                // Resolved on each call and not kept in a field. A null provider leaves the grid
                // empty.
                ITNTBatchErrorsProvider database = _Container.Resolve<ITNTBatchErrorsProvider>();

                if (database != null)
                {
                    List<BatchErrorItem> items = new List<BatchErrorItem>();

                    Exception exOutput = null;
                    Task.Run(() =>
                    {
                        try
                        {
                            items = database.GetBatch(SelectedFailedBatch.BatchID);
                        }
                        catch (Exception ex)
                        {
                            // Capturing the exception keeps the task completed, so the
                            // OnlyOnRanToCompletion continuation still runs and logs it.
                            exOutput = ex;
                        }
                    }).ContinueWith(antecedent =>
                    {
                        _Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // For example, rows with RecordIndex 7, 2 and 5 are added as 2, 5, 7.
                            items = items.OrderBy(k => k.RecordIndex).ToList();

                            // Rows are added one at a time to the existing instance on the UI
                            // thread, because the view is bound to that instance.
                            foreach (var item in items)
                            {
                                BatchErrors.Add(item);
                            }
                        }), null);

                        if (exOutput != null)
                        {
                            var MethodName = MethodBase.GetCurrentMethod().Name;

                            _Logger.Log(
                                MethodName + Environment.NewLine + exOutput.Message,
                                "PELVAVIO Shipping",
                                    Priority.None,
                                    0,
                                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
        }

        public BatchErrorItem CurrentBatchErrorItem
        {
            get { return _CurrentBatchErrorItem; }
            set
            {
                _CurrentBatchErrorItem = value;
                OnPropertyChanged("CurrentBatchErrorItem");
            }
        }

        public bool TabBatchFailureSelected
        {
            get { return _TabFailureSelected; }
            set
            {
                _TabFailureSelected = value;
                OnPropertyChanged("TabBatchFailureSelected");

                // Entering the failures tab refreshes the failed-batch list and tries to select
                // the current batch again by its BatchID. Leaving the tab only raises the
                // notification.
                if (value)
                {
                    if (SelectedFailedBatch == null)
                    {
                        LoadBatchFailureList("");
                    }
                    else
                    {
                        LoadBatchFailureList(SelectedFailedBatch.BatchID);
                    }
                }
            }
        }

        public bool TabBatchSuccessesSelected
        {
            get { return _TabBatchSuccessesSelected; }
            set
            {
                _TabBatchSuccessesSelected = value;
                OnPropertyChanged("TabBatchSuccessesSelected");
            }
        }

        public ObservableCollection<BatchSuccess> BatchSuccess
        {
            get { return _BatchSuccess; }
            set
            {
                // Moves the CollectionChanged handler from the old collection to the new one, so
                // only the current collection raises the property change.
                if (_BatchSuccess != null)
                    _BatchSuccess.CollectionChanged -= _BatchSuccess_CollectionChanged;

                _BatchSuccess = value;

                if (_BatchSuccess != null)
                    _BatchSuccess.CollectionChanged += _BatchSuccess_CollectionChanged;

                OnPropertyChanged("BatchSuccess");
            }
        }

        void _BatchSuccess_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Raises BatchSuccess again on every add or remove, so bindings that read the whole
            // property, and not just its items, refresh.
            OnPropertyChanged("BatchSuccess");
        }

        //------------------------------------------------------------------------
        //--- Removes a failed item from the Failed Shipments list.
        //------------------------------------------------------------------------
        void RemoveDeletedFailure(int id)
        {
            // Handles PELVAVIORemoveFailedShipment by finding the error row with the given
            // DatabaseID and queuing its removal on the dispatcher. When no row matches, nothing
            // happens.
            if (BatchFailList != null)
            {
                if (BatchErrors.Count(k => k.DatabaseID == id) > 0)
                {
                    var toRemove = BatchErrors.First(k => k.DatabaseID == id);

                    _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BatchErrors.Remove(toRemove);
                    }), null);
                }
            }
        }


        public ICommand EditBatchFailureCommand
        {
            get
            {
                // Created once on first read. For a BatchErrorItem it publishes
                // PELVAVIOEditFailedBatchShipment with the row's DatabaseID; any other parameter
                // does nothing.
                if (_EditBatchFailureCommand == null)
                {
                    _EditBatchFailureCommand = new RelayCommand((param) =>
                    {
                        if (param != null)
                        {
                            if (param is BatchErrorItem)
                            {
                                var x = (BatchErrorItem)param;

                                var id = x.DatabaseID.Value;

                                // An id equal to the last one published is not sent again, so a
                                // second edit of the same row publishes nothing.
                                if (_LastEditFailure != id)
                                {
                                    _LastEditFailure = id;

                                    _EventAggregator.GetEvent<PELVAVIOEditFailedBatchShipment>().Publish(id);
                                }
                            }
                        }
                    }, (param) => true);
                }
                return _EditBatchFailureCommand;
            }
        }

        public ICommand DeleteBatchFailureCommand
        {
            get
            {
                if (_DeleteBatchFailureCommand == null)
                {
                    // For a BatchErrorItem, it queues removal of the matching rows, deletes the
                    // record by DatabaseID on a pool thread, then on the dispatcher clears
                    // CurrentBatchErrorItem and reloads the failed-batch list.
                    _DeleteBatchFailureCommand = new RelayCommand((param) =>
                    {


                        if (param != null)
                        {
                            if (param is BatchErrorItem)
                            {
                                var x = (BatchErrorItem)param;

                                var id = x.DatabaseID.Value;

                                // Deferred query that the loop enumerates. The removals are only
                                // queued to the dispatcher, so the collection is not changed while
                                // the loop reads it.
                                var done = from a in _BatchErrors
                                           where a.DatabaseID == id
                                           select a;

                                foreach (var item in done)
                                {
                                    BatchErrorItem k = item; // required for closure
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        _BatchErrors.Remove(k);

                                    }), null);
                                }

                                // The database delete runs after the grid removal has been queued,
                                // so the row leaves the screen whatever the outcome of Delete.
                                ITNTBatchErrorsProvider database = _Container.Resolve<ITNTBatchErrorsProvider>();
                                Exception exOutput = null;
                                Task.Run(() =>
                                {
                                    try
                                    {
                                        database.Delete(id);
                                    }
                                    catch (Exception ex)
                                    {
                                        exOutput = ex;
                                    }
                                }).ContinueWith(antecedent =>
                                {
                                    _Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        CurrentBatchErrorItem = new BatchErrorItem();

                                        // The count is read after the queued removal, and an
                                        // empty grid is treated as an emptied batch, so the list
                                        // reloads with no selection.
                                        if (!(BatchErrors.Count > 0))
                                        {
                                            LoadBatchFailureList("");
                                        }
                                        else
                                        {
                                            // Rows remain, so the list reloads and selects the
                                            // current batch again by BatchID, which reloads its
                                            // error rows.
                                            LoadBatchFailureList(SelectedFailedBatch.BatchID);
                                        }
                                    }), null);

                                    if (exOutput != null)
                                    {
                                        var MethodName = MethodBase.GetCurrentMethod().Name;

                                        _Logger.Log(
                                            MethodName + Environment.NewLine + exOutput.Message,
                                            "PELVAVIO Shipping",
                                                Priority.None,
                                                0,
                                                PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                                    }
                                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                            }
                        }
                    }, (param) => true);
                }
                return _DeleteBatchFailureCommand;
            }
        }

        private void LoadBatchFailureList(string id = "")
        {
            // Rebuilds the failed-batch list on the dispatcher: it clears the list, adds a
            // placeholder entry, then fetches the user's batches on a BackgroundWorker and appends
            // them when the worker completes. A null or blank id selects the placeholder and a
            // matching BatchID selects that batch. An id that matches nothing leaves
            // SelectedFailedBatch unassigned by this call.
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (BatchFailList == null)
                    BatchFailList = new ObservableCollection<Batches>();

                BatchFailList.Clear();

                // Placeholder with an empty BatchID. Selecting it disables the delete button
                // through the SelectedFailedBatch setter.
                Batches c = new Batches();
                c.BatchID = "";
                c.BatchTypeID = "";
                c.JustForDisplayName = PriraVik.Languages.Resources.Resources.Batch_SelectFailedBatch;

                BatchFailList.Add(c);

                ITNTBatchErrorsProvider database = _Container.Resolve<ITNTBatchErrorsProvider>();

                if (database != null)
                {
                    // When no user resolves, or the user is not authenticated, the query uses a
                    // null UserId and no groups. global is passed as true in every case.
                    int? UserId;
                    bool global = true;
                    UserId = null;
                    List<int> groups = new List<int>();
                    IUser id1 = _Container.Resolve<IUser>();

                    if (id1 != null)
                    {
                        if (id1.IsAuthenticated)
                        {
                            UserId = id1.UserId;

                            // Groups without an id are skipped. For example, groups 3, null and 8
                            // give the list [3, 8].
                            foreach (Group u in id1.Groups)
                            {
                                if (u.GroupId.HasValue)
                                    groups.Add(u.GroupId.Value);
                            }
                        }
                    }

                    // The worker is created on the UI thread, so RunWorkerCompleted is raised
                    // there and may change BatchFailList directly.
                    var bgWorker = new BackgroundWorker();
                    bgWorker.WorkerReportsProgress = true;
                    bgWorker.WorkerSupportsCancellation = false;

                    List<Batches> items = new List<Batches>();
                    bgWorker.DoWork += (s, args) =>
                    {
                        items = database.GetBatches(UserId, groups, global);
                    };
                    bgWorker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                    {
                        // Delete-all is enabled only when more than one failed batch came back. A
                        // single batch leaves it off.
                        if (items.Count > 1)
                        { EnableBatchDeleteAllButton = true; }
                        else
                            EnableBatchDeleteAllButton = false;

                        foreach (var item in items)
                        {
                            BatchFailList.Add(item);
                        }

                        // Assigning SelectedFailedBatch reloads the error grid, so each branch
                        // that selects also refreshes the errors.
                        if (id == null || id.Trim() == "")
                        {
                            SelectedFailedBatch = c;
                        }
                        else
                        {
                            if (BatchFailList.Count(k => k.BatchID == id) > 0)
                            {
                                SelectedFailedBatch = BatchFailList.First(k => k.BatchID == id);
                            }
                        }
                    };

                    bgWorker.RunWorkerAsync();
                }
            }), null);
        }

        private void BatchStarted(string s)
        {
            // Acts only for the current job id, whether the event comes from the batch service or
            // from RunBatch's direct call. On the dispatcher it starts the timer, replaces
            // BatchSuccess, shows the bar and sets all four counters to 0.
            if (s == BatchUniqueGUID)
            {
                _Dispatcher.BeginInvoke(new Action(() => //---- started batch processing, update progress bar and message
                {
                    _batchTime.Start();
                    BatchSuccess = new ObservableCollection<BatchSuccess>();
                    BatchProgressBarVisible = true;
                    BatchProgressBarMessage = PriraVik.Languages.Resources.Resources.Batch_StartingBatchMessage;
                    BatchTotalErrors = 0;
                    BatchTotalRecordsProcessed = 0;
                    BatchTotalShipped = 0;
                    BatchRecordCount = 0;
                }), null);
            }
        }

        private void BatchStatusUpdate(BatchStatusUpdateArgs s)
        {
            // Turns status text for the current job into the progress message. Other job ids and
            // null arguments are ignored.
            if (s != null)
            {
                if (s.JobID == BatchUniqueGUID)
                {
                    string x = s.Message;

                    if (x.ToUpper().Contains("RECORDS FOUND"))
                    {
                        // Drops the last 14 characters and parses the rest as the count. For
                        // example, "250 records found" has 17 characters and keeps "250". The text
                        // must end with that phrase after a number, or Convert.ToInt32 throws.
                        BatchRecordCount = Convert.ToInt32(x.Substring(0, x.Length - 14).Trim());
                    }
                    else if (x.ToUpper().Contains("WRITEBACK"))
                    {
                        // Write-back messages return early, so the previous progress text stays on
                        // screen.
                        return;
                    }
                    else if (x.ToUpper().Contains("EXPORTING"))
                    {
                        // Any message that mentions exporting is replaced by fixed English text.
                        x = "Exporting Shipment Data...";
                    }

                    BatchProgressBarMessage = x;
                }
            }
        }

        private void BatchRecordProcessed(PriraVik.Client.Infrastructure.BatchService.BatchReply r)
        {
            // Counts each reply for the current job. Replies without error become a BatchSuccess
            // row, and error replies only raise the error count. The row is built on the calling
            // thread, while counter and collection changes are queued to the dispatcher.
            if (r.BatchGUID == BatchUniqueGUID)
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    BatchTotalRecordsProcessed += 1;
                }), null);

                if (!r.Error)
                {
                    // A reply without error must carry a ShipmentReply in Output, or this cast
                    // throws.
                    var ShipmentRsp = (ShipmentReply)r.Output;

                    var ship = ShipmentRsp.Shipment;

                    PELVAVIO.Shipping.BusinessObjects.BatchSuccess b = new PELVAVIO.Shipping.BusinessObjects.BatchSuccess()
                    {
                        Address1 = ship.Receiver.Address1,
                        BatchID = r.BatchGUID,
                        City = ship.Receiver.City,
                        Company = ship.Receiver.CompanyName,
                        ConsignmentNumber = ShipmentRsp.ConsignmentNumber,
                        Contact = ship.Receiver.ContactName,
                        Country = ship.Receiver.Country,
                        EngineReply = ShipmentRsp,
                        Index = r.Index,
                        Message = r.Message,
                        PaymentType = ship.PaymentType.PaymentType,
                        PostalCode = ship.Receiver.PostalCode,
                        ProcessDate = DateTime.Now,
                        Reference = ship.Reference,
                        ShipDate = ship.ShipDate,
                        Service = ship.Service.Description,
                        Status = "Shipped",
                        UserName = UserName,
                        ShipmentType = PriraVik.Languages.Resources.Resources.ShipmentType_Outbound
                    };

                    // Reply messages set the status to Error and are appended to the message, each
                    // followed by "; ". For example, messages A and B add "A; B; ".
                    if (ShipmentRsp.ReplyMessages != null && ShipmentRsp.ReplyMessages.Count > 0)
                    {
                        b.Status = "Error";
                        foreach (PELVAVIOMessage item in ShipmentRsp.ReplyMessages)
                        {
                            b.Message += item.Message + "; ";
                        }
                    }

                    // A positive shipment rate copies the charges and sets Rated. This check runs
                    // after the reply-message check, so Rated replaces Error when both apply.
                    if (ship.Rating != null && ship.Rating.Rates.ShipmentRate > 0)
                    {
                        b.NetCharge = ship.Rating.Rates.ShipmentRate;
                        b.VatCharge = ship.Rating.Rates.VATCharge;
                        b.TotalCharge = ship.Rating.Rates.TotalShipmentRate;
                        b.TransitTime = ship.Rating.Rates.EstimatedArrivalDate;
                        b.Status = "Rated";
                    }

                    _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BatchSuccess.Add(b);
                        // This counts every reply without r.Error, whatever status the row ends
                        // with.
                        BatchTotalShipped += 1;
                    }), null);
                }
                else
                {
                    _Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BatchTotalErrors += 1;
                    }), null);
                }
            }
        }

        string UserName
        {
            get
            {
                // Resolved from the container on every read. It gives the user's full name, or a
                // fixed text when no user resolves.
                IUser id = _Container.Resolve<IUser>();

                if (id != null)
                {
                    return id.FullName;
                }
                else return "unknown user";
            }
        }

        private void BatchComplete(BatchCompleteEventArgs e)
        {
            // On the dispatcher it stops the timer, may show the timing, hides the bar, resets its
            // text and publishes PELVAVIOShipmentChangedEvent with "DONE".
            if (e.JobID == BatchUniqueGUID)
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _batchTime.Stop();
                    var ts = _batchTime.Elapsed;
                    // Format and display the TimeSpan value.
                    string elapsedTime = String.Format("{0:hh\\:mm\\:ss}", ts);

                    // Average per finished record is total seconds over shipped plus errors. For
                    // example, 90 s with 40 shipped and 5 errors gives 90 / 45 = "2 seconds", with
                    // at most two decimals.
                    string v = (ts.TotalSeconds / (BatchTotalShipped + BatchTotalErrors)).ToString("0.##") + " seconds";

                    // The timing dialog appears only when the shipment process logger was resolved
                    // and has file output turned on.
                    if (_ShippingProcessLogger != null && _ShippingProcessLogger.EnableFileOutput)
                        _Commands.DisplayMessage("Batch Processing Time",
                                                "Total: " + elapsedTime + "\n" +
                                                "Per Shipment: " + v);

                    BatchProgressBarVisible = false;
                    BatchProgressBarMessage = PriraVik.Languages.Resources.Resources.Batch_StartingBatchMessage;

                    _EventAggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Publish("DONE");
                }), null);
            }
        }

        private void BatchErrorRecordProcessed(string s)
        {
        }

        private void RunBatch()
        {
            // The new GUID is assigned before the checks below, so even a call that returns early
            // no longer matches events of the previous job.
            BatchUniqueGUID = Guid.NewGuid().ToString();

            if (SelectedBatch == null) return;
            // A run needs a selected batch whose DatabaseID is 0 or more.
            if (SelectedBatch.DatabaseID < 0) return;

            // The direct call resets the counters and shows the bar before the service has raised
            // anything.
            BatchStarted(BatchUniqueGUID);

            BatchRunEventArgs args = new BatchRunEventArgs();

            // The integration instance for the batch's parent wizard supplies both the mappings
            // and the BatchTypeGUID.
            args.WizardMappings = _Wizard.GetNewIntegrationInstance(SelectedBatch.ParentID);
            args.BlockingStatusDialogBox = false;
            args.BatchTypeGUID = args.WizardMappings.ImportMappingTypeGUID;
            args.UniqueJOBId = BatchUniqueGUID;

            PELVAVIOBatchAdditionalSettings settings = new PELVAVIOBatchAdditionalSettings();
            settings.BatchHelper = BatchHelper;
            settings.AutoBatch = false;
            settings.Name = SelectedBatch.Description;

            // Any selected template, the no-template entry included, is sent as
            // OverwriteTemplateID. Only a null selection leaves it unset.
            if (SelectedTemplate != null)
                settings.OverwriteTemplateID = SelectedTemplate.DatabaseID;

            args.AdditionalSettings = settings;

            // Whatever handles BatchRunEvent performs the run. Its progress comes back through the
            // events wired in Subscribe, tagged with UniqueJOBId.
            _EventAggregator.GetEvent<BatchRunEvent>().Publish(args);
        }

        private void EditBatch()
        {
            try
            {
                // Publishes an edit request limited to the PELVAVIO_SHIPPING_GROUP grouping id.
                // Any exception is shown to the user as a message.
                EditBatchPayload b = new EditBatchPayload();
                b.AllowedGroupingIDs = new List<string>() { "PELVAVIO_SHIPPING_GROUP" };

                _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(b);
            }
            catch (Exception Ex)
            {
                _Commands.DisplayMessage("Error", Ex.Message);
            }
        }

        private void CancelBatch()
        {
            try
            {
                // Publishes BatchCancel with the current job id. On failure it shows a message
                // through DisplayMessageEvent and logs the full exception at high priority.
                _EventAggregator.GetEvent<BatchCancel>().Publish(BatchUniqueGUID);
            }
            catch (Exception ex)
            {
                Message m = new Message()
                {
                    Title = "Error-" + System.Reflection.MethodInfo.GetCurrentMethod().Name,
                    MessageContents = ex.Message
                };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);

                _Logger.Log(ex.ToString(),
                    "PELVAVIO Shipping",
                    Priority.High,
                    0,
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        private void ClearBatch()
        {
            // Goes through the setters, so the four count labels are rebuilt with 0. BatchSuccess
            // rows are left as they are.
            BatchProgressBarVisible = false;
            BatchProgressBarMessage = PriraVik.Languages.Resources.Resources.Batch_StartingBatchMessage;
            BatchTotalErrors = 0;
            BatchTotalRecordsProcessed = 0;
            BatchTotalShipped = 0;
            BatchRecordCount = 0;
        }

        #region Loading

        private void LoadBatches()
        {
            // Replaced at once, so the view shows an empty list while the fetch runs.
            Batches = new ObservableCollection<BatchItem>();
            var MappingOptions = new List<IntegrationServiceItem>();
            IIntegrationService IntegrationService = _Container.Resolve<IIntegrationService>();

            if (IntegrationService != null)
            {
                // Collects the integration items whose descriptions label the batch mappings
                // below.
                foreach (var item in IntegrationService.IntegrationItems)
                {
                    if (item.ProcessType == IntegrationProcessType.MAILROOM) //just need the import items
                    {
                        if (item.BatchProvider is PELVAVIOShippingBatchProvider) //just pelvavio ones, no other client
                            MappingOptions.Add(item);
                    }
                }
            }

            if (_Wizard != null)
            {
                Exception exOutput = null;

                ObservableCollection<BatchItem> items = new ObservableCollection<BatchItem>();

                Task.Run(() =>
                {
                    try
                    {
                        // Wizard batches for the shipping and rating import types, fetched on the
                        // pool thread.
                        List<IntegrationWizardItem> BatchWizards =
                        _Wizard.GetWizardBatches(new List<string> { "PELVAVIO_Shipping_BatchImport",
                                                                "PELVAVIO_Rating_BatchImport" });

                        foreach (IntegrationWizardItem item in BatchWizards)
                        {
                            foreach (KeyValuePair<int, string> m in item.BatchMappings)
                            {
                                // One BatchItem per mapping: ParentID is the wizard's id,
                                // DatabaseID is the mapping key and TypeGUID is the mapping value.
                                BatchItem f = new BatchItem();
                                f.ParentID = item.DatabaseID.Value;
                                f.DatabaseID = m.Key;
                                f.TypeGUID = m.Value;
                                f.Description = item.Name;

                                // A mapping whose GUID matches an integration item gets that
                                // item's description appended. For example, wizard "Daily" with
                                // item "Import" becomes "Daily Import"; otherwise the wizard name
                                // stands alone.
                                if (MappingOptions.Count(l => l.IntegrationGUID == m.Value) > 0)
                                {
                                    IntegrationServiceItem n = MappingOptions.FirstOrDefault(l => l.IntegrationGUID == m.Value);

                                    f.Description = item.Name + " " + n.Description;
                                }

                                items.Add(f);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        exOutput = Ex;
                    }
                }).ContinueWith(antecedent =>
                {
                    _Dispatcher.BeginInvoke(new Action(() =>
                     {
                         // A new sorted collection replaces Batches in a single assignment, so the
                         // view rebinds once and does not see each add.
                         var temp = items.OrderBy(k => k.Description);

                         var newItems = new ObservableCollection<BatchItem>();

                         foreach (var item in temp)
                         {
                             newItems.Add(item);
                         }

                         Batches = newItems;
                     }), null);

                    if (exOutput != null)
                    {
                        var MethodName = MethodBase.GetCurrentMethod().Name;

                        _Logger.Log(
                            MethodName + Environment.NewLine + exOutput.Message,
                            "PELVAVIO Shipping",
                                Priority.None,
                                0,
                                PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        #endregion

        #region Cleanup


        private void PurgeBatchAllErrors()
        {
            // Deletes every stored batch error through the provider's parameterless Delete, then
            // reloads the list with the placeholder selected. It runs on a pool thread from
            // PurgeAllBatchErrorsCommand, and the reload queues itself to the dispatcher.
            var database = _Container.Resolve<ITNTBatchErrorsProvider>();
            database.Delete();
            LoadBatchFailureList("");
        }

        private void PurgeBatchErrors()
        {
            // Deletes the errors of the selected failed batch, then reloads the list with the
            // placeholder selected. A null BatchID skips both steps, but the placeholder's empty
            // BatchID does reach DeleteBatch.
            if (SelectedFailedBatch != null)
            {
                if (SelectedFailedBatch.BatchID != null)
                {
                    var database = _Container.Resolve<ITNTBatchErrorsProvider>();
                    database.DeleteBatch(SelectedFailedBatch.BatchID);
                    LoadBatchFailureList("");
                }
            }
        }

        #endregion


        private void ReloadBatches(string s)
        {
            // Handler for ReloadBatchListEvent; it rebuilds the list of batches that can be run.
            LoadBatches();
        }

        public BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
            }
        }

        public ObservableCollection<BatchItem> Batches
        {
            get { return _Batches; }
            set
            {
                _Batches = value;
                OnPropertyChanged("Batches");
            }
        }

        public bool EnableBatchDeleteAllButton
        {
            get { return _EnableBatchDeleteAllButton; }
            set
            {
                _EnableBatchDeleteAllButton = value;
                OnPropertyChanged("EnableBatchDeleteAllButton");
            }
        }

        public bool EnableBatchDeleteButton
        {
            get { return _EnableBatchDeleteButton; }
            set
            {
                _EnableBatchDeleteButton = value;
                OnPropertyChanged("EnableBatchDeleteButton");
            }
        }

        public bool BatchProgressBarVisible
        {
            get { return _BatchProgressBarVisible; }
            set
            {
                _BatchProgressBarVisible = value;
                OnPropertyChanged("BatchProgressBarVisible");
            }
        }

        public string BatchProgressBarMessage
        {
            get { return _BatchProgressBarMessage; }
            set
            {
                _BatchProgressBarMessage = value;
                OnPropertyChanged("BatchProgressBarMessage");
            }
        }

        public string BatchProcessingGUID
        {
            // Second name for _BatchUniqueGUID. Writing it changes the job id filter too, but
            // raises only the BatchProcessingGUID notification and not BatchUniqueGUID.
            get { return _BatchUniqueGUID; }
            set
            {
                _BatchUniqueGUID = value;
                OnPropertyChanged("BatchProcessingGUID");
            }
        }

        RelayCommand _PurgeBatchErrorsCommand;
        public ICommand PurgeBatchErrorsCommand
        {
            get
            {
                if (_PurgeBatchErrorsCommand == null)
                {
                    // Opens a status dialog that cannot be cancelled, tied to a fresh job id,
                    // purges the selected batch's errors on a pool thread, then closes the dialog
                    // by publishing StatusDialogCanceled with the same id.
                    _PurgeBatchErrorsCommand = new RelayCommand((param) =>
                    {
                        var processID = Guid.NewGuid().ToString();

                        var openStatusWindowData = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = PriraVik.Languages.Resources.Resources.Purging,
                            Title = PriraVik.Languages.Resources.Resources.PurgingCaption
                        };

                        Task.Run(() =>
                        {
                            try
                            {
                                // The open is queued to the UI dispatcher and not awaited, so the
                                // purge may start before the dialog shows.
                                var task = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
                                }), null);

                              
                                PurgeBatchErrors();
                            }
                            catch (Exception ex)
                            {

                            }

                        }).ContinueWith(antecedent =>
                        {
                            // The body catches every exception, so the task always completes and
                            // this continuation closes the dialog even after a failed purge.
                            var cancelData = new StatusCancel()
                            {
                                JobGUID = processID
                            };

                            var counterTask = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(cancelData);
                            }), null);
                        }, TaskContinuationOptions.OnlyOnRanToCompletion);
                    }, (param) => true);
                }
                return _PurgeBatchErrorsCommand;
            }
        }

        RelayCommand _PurgeAllBatchErrorsCommand;
        public ICommand PurgeAllBatchErrorsCommand
        {
            get
            {
                if (_PurgeAllBatchErrorsCommand == null)
                {
                    // Same flow as PurgeBatchErrorsCommand, except that it purges the errors of
                    // every batch through PurgeBatchAllErrors.
                    _PurgeAllBatchErrorsCommand = new RelayCommand((param) =>
                    {
                        var processID = Guid.NewGuid().ToString();

                        var openStatusWindowData = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = PriraVik.Languages.Resources.Resources.Purging,
                            Title = PriraVik.Languages.Resources.Resources.PurgingCaption
                        };

                        Task.Run(() =>
                        {
                            try
                            {
                                var task = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
                                }), null);


                                PurgeBatchAllErrors();
                            }
                            catch (Exception ex)
                            {

                            }

                        }).ContinueWith(antecedent =>
                        {
                            var cancelData = new StatusCancel()
                            {
                                JobGUID = processID
                            };

                            var counterTask = Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(cancelData);
                            }), null);
                        }, TaskContinuationOptions.OnlyOnRanToCompletion);
                    }, (param) => true);
                }
                return _PurgeAllBatchErrorsCommand;
            }
        }





        RelayCommand _ClearBatchCommand;
        public ICommand ClearBatchCommand
        {
            get
            {
                if (_ClearBatchCommand == null)
                {
                    // Created once on first read and always executable; it resets the progress
                    // display.
                    _ClearBatchCommand = new RelayCommand((param) =>
                    {
                        ClearBatch();
                    }, (param) => true);
                }
                return _ClearBatchCommand;
            }
        }

        RelayCommand _CancelBatchCommand;
        public ICommand CancelBatchCommand
        {
            get
            {
                if (_CancelBatchCommand == null)
                {
                    // Created once on first read and always executable; it publishes a cancel for
                    // the current job id.
                    _CancelBatchCommand = new RelayCommand((param) =>
                    {
                        CancelBatch();
                    }, (param) => true);
                }
                return _CancelBatchCommand;
            }
        }

        RelayCommand _RunBatchCommand;
        public ICommand RunBatchCommand
        {
            get
            {
                if (_RunBatchCommand == null)
                {
                    // Created once on first read and always executable. RunBatch still ignores the
                    // call when no valid batch is selected.
                    _RunBatchCommand = new RelayCommand((param) =>
                    {
                        RunBatch();
                    }, (param) => true);
                }
                return _RunBatchCommand;
            }
        }

        RelayCommand _EditBatchCommand;
        public ICommand EditBatchCommand
        {
            get
            {
                if (_EditBatchCommand == null)
                {
                    // Created once on first read and always executable; it sends the grouped edit
                    // request.
                    _EditBatchCommand = new RelayCommand((param) =>
                    {
                        EditBatch();
                    }, (param) => true);
                }
                return _EditBatchCommand;
            }
        }
    }
}
