/*
 * Drives a WPF screen that runs a batch of sender records and shows each result as it arrives. The
 * constructor subscribes handlers to Prism events and starts an asynchronous load of batch
 * profiles. RunCommand creates a job GUID and publishes a BatchRunEvent, and the start, status,
 * per-record and completion handlers then act only on events whose job id matches that GUID.
 * Per-record results become SimpleBatchReply rows that are counted in BatchInfo and added to its
 * Items through the UI dispatcher, and the first record also builds the grid columns. Print and
 * Export pass those rows on to other listeners through events, and Dispose cancels the current job
 * and removes the constructor's subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Unity;


using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;

using PriraVik.BusinessObjects;
using Sender = PriraVik.BusinessObjects.Sender;

using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Data.SQLProvider;
using PriraVik.Data.SQLProvider.AsyncOperations;
using PriraVik.Data.SQLProvider.Models;

namespace PriraVik.Desktop.Databases.ViewModels {
    /// <summary>
    /// Implements IDisposable so the owner can cancel the running job; Dispose is the one place the
    /// subscriptions made in the constructor are removed.
    /// </summary>
    public class BatchSenderViewModel : ViewModelBase, IBatchSenderViewModel, IDisposable  {
        #region Declarations
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;        
        
        /// <summary>
        /// Id of the batch job this screen follows. RunCommand sets a new GUID and
        /// SetBatchProcssingID can replace it; every batch handler ignores events whose job id
        /// differs, and Dispose treats null or empty as no job to cancel.
        /// </summary>
        private string _batchProcessingGUID;

        /// <summary>
        /// Upper bound on rows kept in the grid; null means no trimming. RunCommand resets it to
        /// null and the BatchMaxRecordCount event sets it.
        /// </summary>
        private int? _BatchMaxRecordCount;
        public int? BatchMaxRecordCount { get=>_BatchMaxRecordCount; set { _BatchMaxRecordCount = value; OnPropertyChanged("BatchMaxRecordCount"); } }

        private bool _BatchDisplayMessage = false;

        private Message message;
        
        ObservableCollection<BatchItem> _Batches;
        int _BatchRecordCount;

        BatchItem _SelectedBatch;

        #endregion

        #region ctor
        /// <summary>
        /// BatchInfo is created before the subscriptions and the profile load because every batch
        /// handler writes into it.
        /// </summary>
        public BatchSenderViewModel(IBatchSenderView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Databases") {
            _EventAggregator = eventaggregator;
            _Container = container;

            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // initialize the screen's batch information object
            BatchInfo = new ScreenBatchInformation();

            // Set the progress bar information
            BatchInfo.BatchProgressBarMessage = "";
            BatchInfo.BatchProgressBarVisible = false;

            // setup event subscriptions
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);

            // ReloadBatchListEvent carries a string, which LoadBatches takes as its callerName
            // parameter.
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(LoadBatches);
            _EventAggregator.GetEvent<ClearScreenDataEvent>().Subscribe(ClearScreenDataGrid);
            _EventAggregator.GetEvent<BatchMaxRecordCount>().Subscribe(SetBatchMaxRecordCount);

            // load batches
            LoadBatches("Constructor");
            // Lets a published id replace the job id, so the handlers follow that job instead of
            // one started by RunCommand.
            _EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Subscribe(SetBatchProcssingID);
            // Set the values of the screen's ListView control

            Batches = new ObservableCollection<BatchItem>();

        }
        #endregion

        #region Properties

        /// <summary>
        /// Holds the last message set here; RunCommand stores its no-mappings error in it before
        /// publishing it.
        /// </summary>
        public Message Message
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return message; }
            set { message = value; OnPropertyChanged("Message"); }
        }

        private void SetBatchProcssingID(string processingID) {
            _batchProcessingGUID = processingID;
        }

        /// <summary>
        /// Goes through the property so the view is notified of the new limit.
        /// </summary>
        private void SetBatchMaxRecordCount(int? i) {
            BatchMaxRecordCount = i;
        }
        public ObservableCollection<BatchItem> Batches {
            get { return _Batches; }
            set { _Batches = value; OnPropertyChanged("Batches"); }
        }




        private void UpdateBatchStatus(BatchStatusUpdateArgs s) {
            try {
                // Check to make sure it is this batch that is being updated
                if (s != null && s.JobID == _batchProcessingGUID) {
                    // A 'Records Found' status is shown with a wait prompt, and 'Processing
                    // Record' updates are dropped because BatchRecordProcessed writes its own
                    // 'Processing Item: n' text. Any other message is shown as it is. A null
                    // Message throws and is reported by the catch below.
                    if (s.Message.Contains("Records Found")) {
                        BatchInfo.BatchProgressBarMessage = s.Message + ". Please Wait...";
                    } else if (!s.Message.Contains("Processing Record")) {// IE: - don't show, allow the progress to get set by progress entries
                        BatchInfo.BatchProgressBarMessage = s.Message;
                    }
                }
            } catch (Exception ex) {
                // Errors are shown to the user through DisplayMessageEvent and also logged; the
                // title names the current method through reflection. The other catch blocks in
                // this class follow the same pattern.
                var newMsg = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
            }
        }

        /// <summary>
        /// Reset to 0 when the current job's start event arrives.
        /// </summary>
        public int BatchRecordCount { get=>_BatchRecordCount; set { _BatchRecordCount = value; OnPropertyChanged("BatchRecordCount"); } }
        /// <summary>
        /// Shows the progress bar and resets the record count, but only for the start event of the
        /// job this screen follows.
        /// </summary>
        private void BatchStarted(string s) {
            try {
                if (s == _batchProcessingGUID) {
                    BatchInfo.BatchProgressBarVisible = true;
                    BatchInfo.BatchProgressBarMessage = "Starting Batch. Please wait....";
                    BatchRecordCount = 0;
                }
            } catch (Exception ex) {
                var newMsg = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
            }
        }

        private void BatchComplete(BatchCompleteEventArgs e) {
            try {
                if (e.JobID == _batchProcessingGUID) {
                    BatchInfo.BatchProgressBarVisible = false;
                    BatchInfo.BatchProgressBarMessage = "Batch Complete";
                    if (e.JobID == _batchProcessingGUID) {
                        // The per-record handler adds each row in its own dispatcher post, so rows
                        // may not be in row order. This post is queued behind those adds at the
                        // same priority and rebuilds Items sorted by RowIndex, so rows that
                        // arrived as 2, 0, 1 end as 0, 1, 2.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => {                            
                            var i = BatchInfo.Items.ToList().OrderBy(k => k.RowIndex);
                            BatchInfo.Items.Clear();
                            foreach(var s in i) {
                                BatchInfo.Items.Add(s);
                            }
                        }));
                    }
                    _EventAggregator.GetEvent<AccountAddEvent>().Publish("AddAccount"); // provides the account pool an opportunity to check its status
                }
            } catch (Exception ex) {
                var newMsg = new Message { Title = "Batch Results" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
            }
        }

        /// <summary>
        /// Turns one processed record of the current job into a SimpleBatchReply row. The model
        /// work and counters run on the calling thread, while every change to Items or to the grid
        /// is posted to the UI dispatcher, because bound WPF collections must be changed on the UI
        /// thread.
        /// </summary>
        private void BatchRecordProcessed(PriraVik.Client.Infrastructure.BatchService.BatchReply r) {
            try {
                // Check if it is for this batch
                if (r.BatchGUID == _batchProcessingGUID) {                    
                    // Set the progress bar text
                    BatchInfo.BatchProgressBarMessage = "Processing Item: " + r.Index;
                    
                    var simpleBatchReplyItem = new SimpleBatchReply();
                    simpleBatchReplyItem.ImportValues = r.ImportValues;
                    // The cast throws if the input is not a SenderModel, and the catch below
                    // reports it.
                    simpleBatchReplyItem.InputObject = (SenderModel)r.InputObject;

                    var senderReply = new SenderReply();
                    // Only an output whose exact type is SenderReply is used. A subclass or other
                    // type leaves the empty SenderReply in place, so the row's Message and Status
                    // come from that empty reply.
                    if(r.Output != null && r.Output.GetType() == typeof(SenderReply))
                        senderReply = (SenderReply)r.Output;
                    
                    // A null output gets a blank Sender so that bindings such as Sender.Name have
                    // an object to read.
                    if (r.Output == null) {
                        simpleBatchReplyItem.Sender = new Sender();
                    } else {
                        simpleBatchReplyItem.Sender = senderReply.Sender;
                    }

                    // A null index leaves RowIndex at its default value.
                    if (r.Index != null)
                        simpleBatchReplyItem.RowIndex = r.Index.Value;
                    
                    simpleBatchReplyItem.Message = senderReply.Message;                    
                    if (senderReply.Error)
                        simpleBatchReplyItem.Status = Status.Error;
                    else
                        simpleBatchReplyItem.Status = Status.Added;

                    // The first record - setup the imported value columns
                    if(r.Index == 0) {
                        // Runs only when the record's index equals 0. A null int? never matches,
                        // so the columns are built from that first record alone.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                            
                            LoadColumnsAfter(simpleBatchReplyItem, (SenderModel)r.InputObject);
                        }));
                    }
                    
                    
                    // Add it to the collection
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                        BatchInfo.Items.Add(simpleBatchReplyItem);
                    }));
                    

                    // The counters are null after RunCommand or ClearCommand, and adding 1 to a
                    // null int? stays null, so each one is set to zero here before its first
                    // increment.
                    if (BatchInfo.ProcessedSuccessfulCount == null) BatchInfo.ProcessedSuccessfulCount = 0;
                    if (BatchInfo.ProcessedErrorCount == null) BatchInfo.ProcessedErrorCount = 0;
                    if (BatchInfo.ProcessedItemCount == null) BatchInfo.ProcessedItemCount = 0;
                    if (BatchInfo.ImportedRecordCount == null) BatchInfo.ImportedRecordCount = 0;
                    if (BatchInfo.ProcessedNotRatedCount == null) BatchInfo.ProcessedNotRatedCount = 0;

                    // Only Added and Error are counted here, while ImportedRecordCount below
                    // counts every record. For example, 3 Added and 1 Error leave 3, 1 and 4.
                    if (simpleBatchReplyItem.Status == Status.Added) {
                        BatchInfo.ProcessedSuccessfulCount = BatchInfo.ProcessedSuccessfulCount + 1;
                    } else if (simpleBatchReplyItem.Status == Status.Error) {
                        BatchInfo.ProcessedErrorCount = BatchInfo.ProcessedErrorCount + 1;
                    }

                    // Increment the row count
                    ++BatchInfo.ImportedRecordCount;

                    // Make sure the screen still reflects all changes
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>  {
                        // Raising a change for the whole BatchInfo makes the view re-read the
                        // counters changed above.
                        OnPropertyChanged("BatchInfo");

                        // take off items in the queue if total is reached
                        int i = 0;
                        if (r.Index != null) i = r.Index.Value;

                        // Trims the oldest rows until fewer rows than the limit remain. With a
                        // limit of 100, adding the 100th row removes the first one and leaves 99.
                        if (BatchMaxRecordCount != null) {
                            while (BatchInfo.Items.Count > BatchMaxRecordCount - 1) {
                                BatchInfo.Items.RemoveAt(0);
                            }
                        }
                    }));
                }
            } catch (Exception ex) {
                var newMsg = new Message { Title = "Batch Records" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
            }
        }

        /// <summary>
        /// Rebuilds the grid columns and the extra print and export fields from the first record.
        /// The fixed columns bind to the Status, Message and Sender properties of each
        /// SimpleBatchReply row. One more column is added for each import value of this record, and
        /// later rows are bound by the same index.
        /// </summary>
        private void LoadColumnsAfter(SimpleBatchReply reply, SenderModel m) {
            // The Columns collection is created if it is absent, so the Clear that follows always
            // has an object to work on.
            if (BatchInfo.Columns == null) BatchInfo.Columns = new ObservableCollection<DataGridColumn>();
            BatchInfo.Columns.Clear();
            BatchInfo.ImportValuesToExportOrPrint.Clear();

            // write out the columns
            // Statucs Column
            AddCreateColumn("Status", "Status");
            // Message
            AddCreateColumn("Message", "Message");

            // Sender ID           
            AddCreateColumn("Sender ID", "Sender.Name");

            // Sender Web Services Meter
            AddCreateColumn("WS Meter", "Sender.WebServicesMeter.Meter");

            // Sender Database ID
            AddCreateColumn("DB ID", "Sender.DatabaseID");

            // Sender account
            AddCreateColumn("Acct", "Sender.AccountNumber");
            // Contact        
            AddCreateColumn("Contact", "Sender.Contact");

            // Company            
            AddCreateColumn("Company", "Sender.Company");

            // Address1
            AddCreateColumn("Address 1", "Sender.Address1");

            // Address2
            AddCreateColumn("Address 2", "Sender.Address2");

            // City
            AddCreateColumn("City", "Sender.City");

            // State
            AddCreateColumn("State", "Sender.State");

            // Zip
            AddCreateColumn("Zip", "Sender.PostalCode");

            // Web Services Meter
            AddCreateColumn("WS Meter", "Sender.WebServicesMeter.Meter");

            // Status and Message are added as export fields ahead of the import values.
            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Status", FieldPath = "Status" } );
            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Message", FieldPath = "Message"  });

            // imported Values
            for (int i= 0; i < reply.ImportValues.Count; i++) {
                // RemoveMapping IndexArray before sending back
                var f = reply.ImportValues[i].Description;
                // A description that contains ⇒ keeps only its second dot-separated part, so
                // 'Sender⇒Name' becomes 'Sender.Name' and then 'Name'. A dot already in the text
                // also splits, so 'A.B⇒C' gives 'B'.
                if (f.Contains("⇒")) {
                    f = f.Replace("⇒", ".");
                    f = f.Split(Convert.ToChar("."))[1];
                }

                // The column binds into the row's ImportValues by index, for example
                // 'ImportValues[2].Value' for the third value. The export field keeps the full
                // original description behind the 'ImportValuesToExportOrPrint->' prefix.
                AddCreateColumn(f, "ImportValues[" + i.ToString() + "].Value");
                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = f, FieldPath = "ImportValuesToExportOrPrint->" + reply.ImportValues[i].Description });
            }

            // Create Sender from Sender Refactor
            string Arrow = " ▷ ";
            BatchRunEventArgs b = new BatchRunEventArgs() {
                WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID)
            };
        }

        /// <summary>
        /// Clears the grid rows on the UI thread when ClearScreenDataEvent arrives. The payload is
        /// not read, and any failure is swallowed.
        /// </summary>
        private void ClearScreenDataGrid(ClearScreenDataPayload p) {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                try {
                    if (BatchInfo != null) {
                        if(BatchInfo.Items != null) { 
                            BatchInfo.Items.Clear();
                        }
                    }
                } catch (Exception) {
                    // ignore
                }
            }));           
        }

        /// <summary>
        /// Adds a text column bound to a property path on each row. A leading dot is removed, so
        /// '.Sender.City' binds as 'Sender.City', and paths without one pass through unchanged.
        /// BatchInfo.Columns must already exist.
        /// </summary>
        private void AddCreateColumn(string header, string path) {
            var column = new DataGridTextColumn();
            column.Header = header; // add the alias here so the mapping caption and the displayed column do not have to be the same name
            //  strip off the leading  '.', if present
            string p = path;
            if (p.StartsWith(".")) p = p.Substring(1, p.Length - 1);
            column.Binding = new Binding(p);
            BatchInfo.Columns.Add(column);
        }

        /// <summary>
        /// Does the same as AddCreateColumn but adds a checkbox column, which fits boolean paths.
        /// </summary>
        private void AddCreateCheckColumn(string header, string path) {
            var column = new DataGridCheckBoxColumn();
            column.Header = header;
            // strip off the leading  '.', if present
            string p = path;
            if (p.StartsWith(".")) p = p.Substring(1, p.Length - 1);
            column.Binding = new Binding(p);
            BatchInfo.Columns.Add(column);
        }


        // async load
        // IE - Just fire and forget
        private async void LoadBatches(string callerName = "") {
            // Each load gets its own GUID so that the status dialog it opens can be closed by that
            // id. The method is async void, so callers cannot await it and its exceptions are
            // caught here, and the dialog is closed on both the success and the failure path.
            string processID = Guid.NewGuid().ToString();
            try {

                var openStatusWindowData = new OpenStatusEvent {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Batch Profiles",
                    Title = "Loading Batches"
                };

                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);

                // Resolves a new operation from the container. Once it completes, its Batches and
                // SelectedBatch replace this screen's list and selection.
                ILoadBatchesAsyncOperation loadBatchesOper = _Container.Resolve<ILoadBatchesAsyncOperation>();
                await loadBatchesOper.LoadBatches();
                Batches = loadBatchesOper.Batches;
                SelectedBatch = loadBatchesOper.SelectedBatch;
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });


            } catch (Exception ex) {
                string msg = ex.Message.ToString();
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                var newMsg = new Message { Title = "Error-" + nameof(LoadBatches), MessageContents = msg };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
            }
        }      
        #endregion

        #region Properties
        /// <summary>
        /// RunCommand reads ParentID and TypeGUID from this, so it must be set before a run.
        /// </summary>
        public BatchItem SelectedBatch {
            get { return _SelectedBatch; }
            set { _SelectedBatch = value; OnPropertyChanged("SelectedBatch"); }
        }
        #endregion


        #region   window loader support

        /// <summary>
        /// Cancels the job this screen follows if an id has been set. It then removes the eight
        /// subscriptions made in the constructor, using the same method groups, so the aggregator
        /// stops calling these handlers.
        /// </summary>
        public void Dispose() {
            if (!String.IsNullOrEmpty(_batchProcessingGUID))
                _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);

            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);

            _EventAggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(LoadBatches);
            _EventAggregator.GetEvent<ClearScreenDataEvent>().Unsubscribe(ClearScreenDataGrid);
            _EventAggregator.GetEvent<BatchMaxRecordCount>().Unsubscribe(SetBatchMaxRecordCount);
            _EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Unsubscribe(SetBatchProcssingID);

            // Clears the profile list; the BatchInfo rows are left as they are.
            if (Batches != null) Batches.Clear();
        }
        #endregion



        #region Buttons 
        private RelayCommand _ClearCommand;
        public ICommand ClearCommand {
            // Replaces BatchInfo with a new object instead of clearing it, so the rows, columns
            // and export fields go with the old one. The counters are set to null, the state
            // BatchRecordProcessed turns back into zeros. The job id is not changed, so events for
            // a running job still match.
            get { if (_ClearCommand == null) { _ClearCommand = new RelayCommand((param) => { BatchInfo = new ScreenBatchInformation(); BatchInfo.BatchProgressBarVisible = false; BatchInfo.BatchProgressBarMessage = ""; BatchInfo.ProcessedSuccessfulCount = null; BatchInfo.ProcessedErrorCount = null; BatchInfo.ProcessedNotRatedCount = null; BatchInfo.ImportedRecordCount = null; }, (param) => (true)); } return _ClearCommand; }
        }

        private RelayCommand _PrintCommand;
        public ICommand PrintCommand {
            get {
                if (_PrintCommand == null) {
                    _PrintCommand = new RelayCommand(
                        (param) => {
                            try {

                                // Create a list of objects to export
                                // Create a PrintEvent and Publish it
                                var items = new List<object>();
                                // Items are copied into a List<object>, and the foreach casts each
                                // row to SimpleBatchReply.
                                foreach (SimpleBatchReply s in BatchInfo.Items) {
                                    items.Add(s);
                                }
                            
                                var printEvent = new PrintEvent();
                                printEvent.AdditionalExportFields = new List<AdditionalExportField>();
                                // Extra fields are sent only when there are rows; they come from
                                // the fields LoadColumnsAfter built from the first record.
                                if(BatchInfo != null && BatchInfo.Items != null && BatchInfo.Items.Count > 0) {
                                    printEvent.AdditionalExportFields.AddRange(BatchInfo.ImportValuesToExportOrPrint);                                    
                                }
                                // The event carries an object list of SimpleBatchReply rather than
                                // a DataTable, so the DataTable and single-item fields are null.
                                printEvent.DataTableToExport = null;
                                printEvent.GeneratePrintList = true;
                                printEvent.ExportType = typeof(SimpleBatchReply);
                                printEvent.ItemToExport = null;
                                printEvent.ItemsToExport = items;
                                printEvent.PrintObjectType = PrintEvent.PrintTypes.ObjectList; // Can be a DataTable or a List
                                _EventAggregator.GetEvent<PrintRequested>().Publish(printEvent);


                            } catch (Exception ex) {
                                var newMsg = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
                            }
                        },
                        (param) => (true));
                }
                return _PrintCommand;
            }
        }

        /// <summary>
        /// The local Arrow in LoadColumnsAfter hides this constant inside that method.
        /// </summary>
        public const string Arrow = " ▷ ";


        private RelayCommand _ExportCommand;
        public ICommand ExportCommand {
            get {
                if (_ExportCommand == null) {
                    _ExportCommand = new RelayCommand(
                        (param) => {
                            try {

                                // Create a list of objects to export
                                // Create an ExportEvent and Publish it
                                var items = new List<object>();
                                foreach (SimpleBatchReply s in BatchInfo.Items) {
                                    items.Add(s);
                                }

                                // Builds the request the same way PrintCommand does but publishes
                                // ExportRequested, again sending the extra fields only when there
                                // are rows.
                                var exportEvent = new ExportEvent();
                                exportEvent.AdditionalExportFields = new List<AdditionalExportField>();
                                if(BatchInfo != null && BatchInfo.Items != null && BatchInfo.Items.Count > 0) {
                                    exportEvent.AdditionalExportFields.AddRange(BatchInfo.ImportValuesToExportOrPrint);
                                    
                                }

                                exportEvent.GenerateExportList = true;
                                exportEvent.DataTableToExport = null;
                                exportEvent.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                                exportEvent.ExportType = typeof(SimpleBatchReply);
                                exportEvent.ItemsToExport = items;
                                exportEvent.ItemToExport = null;
                                _EventAggregator.GetEvent<ExportRequested>().Publish(exportEvent);
                            } catch (Exception ex) {
                                var newMsg = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
                            }
                        },
                        (param) => (true));
                }
                return _ExportCommand;
            }
        }




        private RelayCommand _RunCommand;
        public ICommand RunCommand {
            get {
                if (_RunCommand == null) {
                    _RunCommand = new RelayCommand(
                        (param) => {
                            try {
                                // set up GUID
                                _batchProcessingGUID = Guid.NewGuid().ToString();
                                // The new job id is set before this point, so events from any
                                // earlier job no longer match and are ignored. Rows, columns, the
                                // row limit and the counters are reset before the new job starts.
                                BatchInfo.Items.Clear();
                                BatchInfo.Columns.Clear();
                                BatchMaxRecordCount = null;

                                BatchInfo.ProcessedSuccessfulCount = null;
                                BatchInfo.ProcessedErrorCount = null;
                                BatchInfo.ProcessedNotRatedCount = null;
                                BatchInfo.ImportedRecordCount = null;

                                // Resolves the integration wizard instance for the selected
                                // batch's ParentID; a null SelectedBatch throws here and is
                                // reported by the catch.
                                BatchRunEventArgs b = new BatchRunEventArgs() {
                                    WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID)
                                };

                                // Get the number of items to import.
                                // If this is zero return;
                                int i = 0;
                                // BatchRecordProcessed sets this counter to 0 only when it is
                                // null, so it stays at 1 during the run.
                                BatchInfo.ProcessedItemCount = 1;
                                // Counts the wizard batches of the selected batch's type; null
                                // mappings leave the count at 0.
                                if (b.WizardMappings != null) {
                                    var batchTypes = new List<string>();
                                    batchTypes.Add(_SelectedBatch.TypeGUID);
                                    var wb = b.WizardMappings.GetWizardBatches(batchTypes);
                                    i = wb.Count;
                                }


                                // With no mappings an error is shown and nothing is published. The
                                // new job id stays in place, so no batch events arrive that match
                                // it.
                                if (i < 1) {
                                    this.Message = new Message { Title = "Error", MessageContents = "Error running batch.  The batch file does not contain any mappings." };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(this.Message);
                                    return;
                                }

                                // The run does not block, and UniqueJOBId carries the id that the
                                // start, status, record and completion handlers compare against.
                                b.BlockingStatusDialogBox = false;
                                b.BatchTypeGUID = b.WizardMappings.ImportMappingTypeGUID;
                                b.UniqueJOBId = _batchProcessingGUID;

                                _EventAggregator.GetEvent<BatchRunEvent>().Publish(b);
                            } catch (Exception ex) {
                                var newMsg = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
                            }
                        },
                        (param) => (true));
                }
                return _RunCommand;
            }
        }


        
        private RelayCommand _EditCommand;
        public ICommand EditCommand {
            get {
                if (_EditCommand == null) {
                    _EditCommand = new RelayCommand(
                        (param) => {
                            try {
                                EditBatchPayload p = new EditBatchPayload();
                                // Limits the edit screen to this one grouping id.
                                p.AllowedGroupingIDs.Add("BatchSenderGroup_C991E2D");
                                _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(p);
                                return;
                            } catch (Exception ex) {
                                var newMsg = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
                            }
                        },
                        (param) => (true));
                }
                return _EditCommand;
            }
        }


        private RelayCommand _CancelCommand;
        public ICommand CancelCommand {
            get {
                if (_CancelCommand == null) {
                    _CancelCommand = new RelayCommand(
                        (param) => {
                            // Publish the cancel event with the current GUID
                            // It is possible that by the time this fires that 
                            // the current GUID may belong to another batch
                            try {
                                // Unlike Dispose, this publishes even when no id has been set.
                                _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
                            } catch(Exception ex) {
                                var newMsg = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMsg);
                                _Logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Information);
                            }
                        },
                        (param) => (true));
                }
                return _CancelCommand;
            }
        }

        #endregion


        #region window control properties

        /// <summary>
        /// Shared state for the grid: rows, columns, counters and progress text. ClearCommand swaps
        /// the whole object, and the change notification tells the view to rebind.
        /// </summary>
        private ScreenBatchInformation _BatchInfo;
        public ScreenBatchInformation BatchInfo { get=>_BatchInfo; set { _BatchInfo = value; OnPropertyChanged("BatchInfo"); } }

        /// <summary>
        /// These are separate from the progress fields in BatchInfo, which are the ones the batch
        /// handlers update.
        /// </summary>
        private bool _BatchProgressBarVisible;
        public bool BatchProgressBarVisible { get => _BatchProgressBarVisible; set { _BatchProgressBarVisible = value; OnPropertyChanged("BatchProgressBarVisible"); } }


        private string _BatchProgressBarMessage;
        public string BatchProgressBarMessage { get => _BatchProgressBarMessage; set { _BatchProgressBarMessage = value; OnPropertyChanged("BatchProgressBarMessage"); } }

        /// <summary>
        /// Backed by _BatchDisplayMessage, which starts as false.
        /// </summary>
        public bool BatchDisplayMessage { get=>_BatchDisplayMessage; set { _BatchDisplayMessage = value; OnPropertyChanged("BatchDisplayMessage"); } }
        #endregion

    }
}
