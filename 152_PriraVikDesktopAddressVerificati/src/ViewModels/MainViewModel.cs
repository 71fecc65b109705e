/*
 * Runs the batch address check screen, and all of its traffic goes through the event aggregator.
 * The constructor subscribes handlers to batch engine events and starts loading the batch
 * profiles. RunCommand creates a new job ID, resets the grid state, checks that the selected batch
 * has import mappings, and publishes the run request. Engine events whose job ID matches
 * _batchProcessingGUID update the progress text, and each record becomes a grid row, added on the
 * UI dispatcher. The first record also builds the columns. Print, export, edit and cancel requests
 * are published back out, and Dispose cancels any current job and unsubscribes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Linq;
using System.Data;
using System.Reflection;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.AddressVerification.Batch.Views;
using PriraVik.Client.Infrastructure.Encryption;
using System.Security;
using PriraVik.Desktop.AddressVerification.Batch.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.AddressVerification.Batch.Events;
using PriraVik.Desktop.AddressVerification.Batch.AsyncOperations;
namespace PriraVik.Desktop.AddressVerification.Batch.ViewModels
{
    /// <summary>
    /// This is the view model for main view(Screen)
    /// </summary>
    public class MainViewModel : ViewModelBase, IMainViewModel, IDisposable
    {
        /// <summary>
        /// Used both to subscribe to engine events and to publish dialogs, print, export, edit and
        /// cancel requests.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves the integration wizard engine and the batch load operation when they are
        /// needed.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Job ID this screen follows. RunCommand or SetBatchProcessingIDEvent sets it, each engine
        /// handler ignores events carrying any other ID, and CancelCommand and Dispose publish it
        /// with BatchCancel.
        /// </summary>
        private string _batchProcessingGUID;
        /// <summary>
        /// Null means no limit on the rows kept in the grid; RunCommand sets it back to null at the
        /// start of each run.
        /// </summary>
        private int? _BatchMaxRecordCount = null;

        /// <summary>
        ///Constructor for the main view model
        /// </summary>
        public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Batch Address Checker")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // BatchInfo is created before any subscription and before LoadBatches, so handlers
            // that reach BatchInfo find an instance.
            BatchInfo = new ScreenBatchInformation();
            BatchInfo.BatchProgressBarMessage = "";
            BatchInfo.BatchProgressBarVisible = false;

            //Subscribe to the BatchEngine Events
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(LoadBatches);

            _EventAggregator.GetEvent<ClearScreenDataEvent>().Subscribe(ClearScreenDataGrid);
            _EventAggregator.GetEvent<BatchMaxRecordCount>().Subscribe(SetBatchMaxRecordCount);

            // LoadBatches is async void, so the constructor does not wait for it. It runs up to
            // its first await, which opens the status dialog, and the rest finishes later.
            LoadBatches("Constructor");
            _EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Subscribe(SetBatchProcssingID);

            // The bound batch list starts as an empty collection. LoadBatches assigns the loaded
            // list to the same property.
            Batches = new ObservableCollection<BatchItem>();
        }

        /// <summary>
        /// Lets another component set which job this screen follows, so events for that ID are
        /// shown even when RunCommand did not start the job.
        /// </summary>
        private void SetBatchProcssingID(string processingID)
        {
            _batchProcessingGUID = processingID;
        }

        /// <summary>
        /// Handler for the BatchMaxRecordCount event. It goes through the property so the view is
        /// notified.
        /// </summary>
        private void SetBatchMaxRecordCount(int? i)
        {
            BatchMaxRecordCount = i;
        }

        /// <summary>
        /// Limit read by BatchRecordProcessed after each row is added. The oldest rows are removed
        /// until Count is at most the value minus one, so a value of 100 keeps 99 rows.
        /// </summary>
        public int? BatchMaxRecordCount
        {
            get { return _BatchMaxRecordCount; }
            set { _BatchMaxRecordCount = value; OnPropertyChanged("BatchMaxRecordCount"); }
        }

        private Message message;
        /// <summary>
        /// RunCommand sets this when the selected batch has no mappings, then publishes the same
        /// instance for display.
        /// </summary>
        public Message Message
        {
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }


        //The actual batches.
        private ObservableCollection<PriraVik.Desktop.AddressVerification.Batch.Models.BatchItem> _Batches;
        /// <summary>
        /// Batch profiles offered for selection. LoadBatches replaces the whole collection, and
        /// Dispose clears it.
        /// </summary>
        public ObservableCollection<PriraVik.Desktop.AddressVerification.Batch.Models.BatchItem> Batches
        {
            get { return _Batches; }
            set
            {
                _Batches = value;
                OnPropertyChanged("Batches");
            }
        }

        /// <summary>
        /// Backing field for SelectedBatch. RunCommand also reads TypeGUID from it directly.
        /// </summary>
        private Models.BatchItem _SelectedBatch;

        #region Events Subscribers
        /// <summary>
        /// Sets the progress text from status messages for the followed job. Messages containing
        /// "Processing Record" are skipped so the per-item text set by BatchRecordProcessed stays.
        /// Other messages are shown as sent.
        /// </summary>
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            try
            {
                if (s != null)
                {
                    if (s.JobID == this._batchProcessingGUID)
                    {
                        // "120 Records Found" is shown as "120 Records Found. Please Wait...".
                        if (s.Message.Contains("Records Found"))
                        {
                            BatchInfo.BatchProgressBarMessage = s.Message + ". Please Wait...";
                        }
                        else if (!s.Message.Contains("Processing Record"))
                        {
                            BatchInfo.BatchProgressBarMessage = s.Message;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is not rethrown. Its message is shown through DisplayMessageEvent
                // with a title built from the method name, and the full text is logged at high
                // priority. Every handler and command here uses this pattern.
                Message errorMessage = new Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = exc.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                _Logger.Log(exc.ToString(), "Batch Address Checker", Priority.High);
            }
        }

        /// <summary>
        /// The payload is a plain job ID string, and only the followed job turns the progress bar
        /// on.
        /// </summary>
        private void BatchStarted(string s)
        {
            try
            {
                if (s == _batchProcessingGUID)
                {
                    this.BatchInfo.BatchProgressBarVisible = true;
                    this.BatchInfo.BatchProgressBarMessage = "Starting Batch. Please wait....";
                }
            }
            catch (Exception exc)
            {
                Message errorMessage = new Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = exc.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                _Logger.Log(exc.ToString(), "Batch Address Checker", Priority.High);
            }
        }

        /// <summary>
        /// On completion of the followed job, hides the progress bar and rebuilds the grid rows in
        /// RowIndex order. Rows are appended as replies arrive, which need not match their input
        /// order.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            try
            {
                if (e.JobID == _batchProcessingGUID)
                {
                    this.BatchInfo.BatchProgressBarVisible = false;
                    this.BatchInfo.BatchProgressBarMessage = "Batch Complete";
                    if (e.JobID == _batchProcessingGUID)
                    {
                        // The sort runs on the dispatcher because Items is bound to the grid. It
                        // is queued the same way as the row appends, so appends queued earlier at
                        // the same priority run first.
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            // ToList copies the rows before Clear. The ordering then works on the
                            // copy, so clearing the live collection does not empty it.
                            var records = this.BatchInfo.Items.ToList().OrderBy(k => k.RowIndex);
                            this.BatchInfo.Items.Clear();
                            foreach (var r in records)
                            {
                                this.BatchInfo.Items.Add(r);
                            }
                        }));

                    }
                }
            }
            catch (Exception exc)
            {
                Message errorMessage = new Message() { Title = "Batch Results" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = exc.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                _Logger.Log(exc.ToString(), "Batch Address Checker", Priority.High);
            }
        }

        /// <summary>
        /// Turns each engine reply for the followed job into a grid row, updates the counters, and
        /// appends the row. Replies whose output is null or not an AddressVerificationReply only
        /// change the progress text.
        /// </summary>
        private void BatchRecordProcessed(PriraVik.Client.Infrastructure.BatchService.BatchReply r)
        {
            try
            {
                if (r.BatchGUID == this._batchProcessingGUID)
                {
                    // Per-record progress text, for example "Processing Item: 5".
                    this.BatchInfo.BatchProgressBarMessage = "Processing Item: " + r.Index.ToString();
                    if (r.Output != null)
                    {
                        if (r.Output is AddressVerificationReply)
                        {
                            Models.BatchReply reply = new Models.BatchReply();
                            reply.ImportValues = r.ImportedData;
                            // Input must be a BatchAddressItem. Any other type throws here, and
                            // the catch below shows and logs it.
                            reply.InputObject = (Models.BatchAddressItem)r.Input;
                            reply.Reply = (AddressVerificationReply)r.Output;
                            // When Index is null, RowIndex keeps its default value.
                            if (r.Index != null)
                                reply.RowIndex = r.Index.Value;
                            // Status comes only from the reply's Error flag, giving Error or
                            // Checked.
                            if (reply.Reply.Error)
                                reply.Status = Models.Status.Error;
                            else
                                reply.Status = Models.Status.Checked;

                            // Columns are built from the first record's import values. They are
                            // queued before that record's row is added, so the columns exist when
                            // the row appears.
                            if (r.Index == 0)
                            {
                                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    LoadColumnsAfter(reply, (Models.BatchAddressItem)r.Input);
                                }));
                            }

                            // Items is bound to the grid, so changes to it are made through the UI
                            // dispatcher even when the event arrives on another thread.
                            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                            {
                                this.BatchInfo.Items.Add(reply);
                            }));

                            // RunCommand and ClearCommand leave the counters null, so they are set
                            // to 0 here before the first increment.
                            if (this.BatchInfo.ProcessedSuccessfulCount == null)
                                this.BatchInfo.ProcessedSuccessfulCount = 0;
                            if (this.BatchInfo.ProcessedErrorCount == null)
                                this.BatchInfo.ProcessedErrorCount = 0;
                            if (this.BatchInfo.ProcessedItemCount == null)
                                this.BatchInfo.ProcessedItemCount = 0;
                            if (this.BatchInfo.ImportedRecordCount == null)
                                this.BatchInfo.ImportedRecordCount = 0;
                            if (this.BatchInfo.ProcessedNotRatedCount == null)
                                this.BatchInfo.ProcessedNotRatedCount = 0;

                            // Example: three Checked replies and one Error reply give
                            // ProcessedSuccessfulCount 3, ProcessedErrorCount 1 and
                            // ImportedRecordCount 4.
                            if (reply.Status == Models.Status.Checked)
                                this.BatchInfo.ProcessedSuccessfulCount = this.BatchInfo.ProcessedSuccessfulCount.HasValue ? this.BatchInfo.ProcessedSuccessfulCount + 1 : (int?)null;
                            else if (reply.Status == Models.Status.Not_Checked)
                                this.BatchInfo.ProcessedNotRatedCount = this.BatchInfo.ProcessedNotRatedCount.HasValue ? this.BatchInfo.ProcessedNotRatedCount + 1 : (int?)null;
                            else if (reply.Status == Models.Status.Error)
                                this.BatchInfo.ProcessedErrorCount = this.BatchInfo.ProcessedErrorCount.HasValue ? this.BatchInfo.ProcessedErrorCount + 1 : (int?)null;

                            // Counts every row that reaches this point, whatever its status.
                            this.BatchInfo.ImportedRecordCount = this.BatchInfo.ImportedRecordCount.HasValue ? this.BatchInfo.ImportedRecordCount + 1 : (int?)null;
                            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                            {
                                // BatchInfo is announced again so bindings to its counters and
                                // members read them again.
                                OnPropertyChanged("BatchInfo");

                                if (BatchMaxRecordCount.HasValue)
                                {
                                    // Removes from index 0, so the earliest added rows leave
                                    // first.
                                    while (this.BatchInfo.Items.Count > BatchMaxRecordCount.Value - 1)
                                    {
                                        this.BatchInfo.Items.RemoveAt(0);
                                    }
                                }
                            }));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Message errorMessage = new Message() { Title = "Batch Records" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = exc.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                _Logger.Log(exc.ToString(), "Batch Address Checker", Priority.High);
            }
        }
        #endregion


        /// <summary>
        /// Holds everything the grid shows: rows, columns, counters, progress state and the extra
        /// fields passed on to print and export. ClearCommand swaps in a new instance.
        /// </summary>
        ScreenBatchInformation _BatchInfo;
        public ScreenBatchInformation BatchInfo
        {
            get { return _BatchInfo; }
            set
            {
                _BatchInfo = value;
                OnPropertyChanged("BatchInfo");
            }
        }

        /// <summary>
        /// Builds the grid columns in a fixed order: Status, one column per import value, the
        /// result columns, then Message. In parallel it fills ImportValuesToExportOrPrint with
        /// Status, the import values and Message, which print and export later pass on. The result
        /// columns are not added to that list.
        /// </summary>
        private void LoadColumnsAfter(Models.BatchReply reply, PriraVik.Desktop.AddressVerification.Batch.Models.BatchAddressItem m)
        {
            if (BatchInfo.Columns == null)
                BatchInfo.Columns = new ObservableCollection<DataGridColumn>();

            // Columns and export fields are cleared first, so a new run does not keep the previous
            // run's columns.
            BatchInfo.Columns.Clear();
            BatchInfo.ImportValuesToExportOrPrint.Clear();
            AddCreateColumn("Status", "Status");
            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Status", FieldPath = "Status" });

            for (int i = 0; i < reply.ImportValues.Count; i++)
            {
                string importFieldDescription = reply.ImportValues[i].Description;
                // A description such as "Customer⇒Street" becomes "Customer.Street", and the part
                // after the first dot, "Street", is the header. The export FieldPath keeps the
                // full original description.
                if (importFieldDescription.Contains("⇒"))
                {
                    importFieldDescription = importFieldDescription.Replace("⇒", ".");
                    importFieldDescription = importFieldDescription.Split(Convert.ToChar("."))[1];

                }

                // The binding indexes into the row's import values; for i = 2 the path is
                // "ImportValues[2].Value".
                AddCreateColumn(importFieldDescription, "ImportValues[" + i.ToString() + "].Value");
                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = importFieldDescription, FieldPath = "ImportValuesToExportOrPrint->" + reply.ImportValues[i].Description });
            }

            //Add columns from the record layout
            string resultStr = Arrow;
            var batchRunData = new BatchRunEventArgs();
            batchRunData.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID);


            // Runs once with x = 1, giving binding paths such as "Result1.address1" and headers
            // such as "Result ▷ Address 1".
            for (int x = 1; x < 2; x++)
            {
                string resultPath = "Result" + x.ToString() + ".";
                string columnHeader = "Result" + resultStr;

                AddCreateColumn(columnHeader + " Address 1", resultPath + "address1");
                AddCreateColumn(columnHeader + " Address 2", resultPath + "address2");
                AddCreateColumn(columnHeader + " City", resultPath + "city");
                AddCreateColumn(columnHeader + " State", resultPath + "state");
                AddCreateColumn(columnHeader + " Postal Code", resultPath + "zip");
                AddCreateColumn(columnHeader + " Country or Territory", resultPath + "country");
                AddCreateColumn(columnHeader + " Res/Com", resultPath + "residentialStatus");
                // Delivery point validation, normalized and insufficient data values are shown as
                // checkbox columns; the others are text.
                AddCreateCheckColumn(columnHeader + " Delv. Point Valid", resultPath + "deliveryPointValidation");
                AddCreateCheckColumn(columnHeader + " Normalized", resultPath + "OnlyNormalized");
                AddCreateColumn(columnHeader + " Changes", resultPath + "ChangesDisplay");
                AddCreateCheckColumn(columnHeader + " Insufficient Data", resultPath + "InsufficientData");
            }
            AddCreateColumn("Message", "Message");
            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Message", FieldPath = "Message" });

        }

        /// <summary>
        /// Empties the rows on the UI dispatcher and leaves the counters and columns as they are.
        /// Any exception is ignored.
        /// </summary>
        private void ClearScreenDataGrid(ClearScreenDataPayload p)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                try
                {

                    if (BatchInfo != null && BatchInfo.Items != null)
                    {
                        BatchInfo.Items.Clear();
                    }
                }
                catch (Exception)
                {
                }
            }));
        }

        /// <summary>
        /// Adds a text column bound to the path, with one leading dot removed, so ".city" binds
        /// "city". BatchInfo.Columns must already exist.
        /// </summary>
        private void AddCreateColumn(string header, string path)
        {
            DataGridTextColumn f = new DataGridTextColumn();
            f.Header = header;
            string x = path;
            if (x.StartsWith("."))
                x = x.Substring(1);
            f.Binding = new Binding(x);
            BatchInfo.Columns.Add(f);
        }

        /// <summary>
        /// Same as AddCreateColumn, but adds a checkbox column.
        /// </summary>
        private void AddCreateCheckColumn(string header, string path)
        {
            var f = new DataGridCheckBoxColumn();
            f.Header = header;
            string x = path;
            if (x.StartsWith("."))
                x = x.Substring(1);
            f.Binding = new Binding(x);
            BatchInfo.Columns.Add(f);
        }

        /// <summary>
        /// Separator placed after "Result" in the result column headers.
        /// </summary>
        public const string Arrow = " ▷ ";

        /// <summary>
        /// Loads the batch profiles behind a status dialog. The dialog is opened and later closed
        /// with the same new job ID, and AllowCancel is false, so the load cannot be cancelled from
        /// it. A failure closes the dialog and is shown and logged.
        /// </summary>
        private async void LoadBatches(string callerName = "")
        {
            string processID = Guid.NewGuid().ToString();
            try
            {
                var openStatusWindowData = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Batch Profiles",
                    Title = "Loading Batches"
                };

                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);

                // The operation is resolved from the container on each call rather than kept in a
                // field.
                ILoadBatchesAsyncOperation loadBatchesOper = this._Container.Resolve<ILoadBatchesAsyncOperation>();
                await loadBatchesOper.LoadBatches();
                // The list and the selection are both taken from the operation after the load, so
                // any earlier selection is replaced.
                this.Batches = loadBatchesOper.Batches;
                this.SelectedBatch = loadBatchesOper.SelectedBatch;
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
            }
            catch (Exception exc)
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                Message errorMessage = new Message() { Title = "Error-" + nameof(LoadBatches), MessageContents = exc.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                _Logger.Log(exc.ToString(), "Batch Address Checker", Priority.High);
            }
        }

        #region Dispose
        /// <summary>
        /// Cancels the followed job if one has an ID, then removes every handler the constructor
        /// subscribed, so the aggregator stops calling into this instance.
        /// </summary>
        public void Dispose()
        {
            // A null or empty ID means no job has been assigned, so no cancel is published.
            if (!string.IsNullOrEmpty(this._batchProcessingGUID)) this._EventAggregator.GetEvent<BatchCancel>().Publish(this._batchProcessingGUID);

            //Unsubscribe from the BatchEngine Events
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(LoadBatches);
            _EventAggregator.GetEvent<PriraVik.Desktop.AddressVerification.Batch.Events.ClearScreenDataEvent>().Unsubscribe(ClearScreenDataGrid);
            _EventAggregator.GetEvent<PriraVik.Desktop.AddressVerification.Batch.Events.BatchMaxRecordCount>().Unsubscribe(SetBatchMaxRecordCount);
            _EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Unsubscribe(SetBatchProcssingID);

            if (this.Batches != null) { this.Batches.Clear(); }
        }
        #endregion

        /// <summary>
        /// The selected profile supplies ParentID for resolving the wizard instance and TypeGUID
        /// for finding its mappings when a run starts.
        /// </summary>
        public PriraVik.Desktop.AddressVerification.Batch.Models.BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
            }
        }

        /// <summary>
        /// Each command is created on first access and cached, and each one can always execute.
        /// </summary>
        ICommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            // Replaces BatchInfo with a new instance, which raises its change
                            // notice so the grid rebinds. The job ID is kept, so records still
                            // arriving for the current job go into the new instance.
                            this.BatchInfo = new ScreenBatchInformation();
                            this.BatchInfo.BatchProgressBarVisible = false;
                            this.BatchInfo.BatchProgressBarMessage = "";
                            this.BatchInfo.ProcessedSuccessfulCount = null;
                            this.BatchInfo.ProcessedErrorCount = null;
                            this.BatchInfo.ProcessedNotRatedCount = null;
                            this.BatchInfo.ImportedRecordCount = null;
                        }, param => true
                        );
                }
                return _ClearCommand;
            }
        }


        ICommand _PrintCommand;
        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // Rows are copied into a list of objects, the form the print
                                // request takes.
                                List<object> output = new List<object>();
                                foreach (var r in this.BatchInfo.Items)
                                {
                                    output.Add(r);
                                }

                                PrintEvent printEvent = new PrintEvent();
                                printEvent.AdditionalExportFields = new List<AdditionalExportField>();
                                // Extra fields are passed only when there are rows; an empty grid
                                // sends an empty list with no extra fields.
                                if ((BatchInfo != null) &&
                                    (BatchInfo.Items != null) &&
                                    (BatchInfo.Items.Count > 0))
                                {
                                    printEvent.AdditionalExportFields.AddRange(BatchInfo.ImportValuesToExportOrPrint);
                                }

                                printEvent.DataTableToExport = null;
                                printEvent.GeneratePrintList = true;
                                printEvent.ExportType = typeof(PriraVik.Desktop.AddressVerification.Batch.Models.SimpleBatchReply);
                                printEvent.ItemToExport = null;
                                printEvent.ItemsToExport = output;
                                printEvent.PrintObjectType = PrintEvent.PrintTypes.List;

                                // Another component handles the print request; this command only
                                // builds and publishes it.
                                _EventAggregator.GetEvent<PrintRequested>().Publish(printEvent);
                            }
                            catch (Exception e)
                            {
                                Message errorMessage = new Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = e.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                                _Logger.Log(e.ToString(), "Batch Address Checker", Priority.High);
                            }
                        }, param => true
                        );
                }
                return _PrintCommand;
            }
        }


        ICommand _ExportCommand;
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
                                // Copies the current rows into a list of objects for the export
                                // request, as PrintCommand does.
                                List<object> output = new List<object>();
                                foreach (var r in this.BatchInfo.Items)
                                {
                                    output.Add(r);
                                }

                                ExportEvent exEvent = new ExportEvent();

                                exEvent.AdditionalExportFields = new List<AdditionalExportField>();
                                // As with printing, the import value fields are added only when
                                // the grid has rows.
                                if ((BatchInfo != null) &&
                                    (BatchInfo.Items != null) &&
                                    (BatchInfo.Items.Count > 0))
                                {
                                    exEvent.AdditionalExportFields.AddRange(BatchInfo.ImportValuesToExportOrPrint);
                                }

                                exEvent.GenerateExportList = true;
                                exEvent.DataTableToExport = null;
                                exEvent.ExportObjectType = ExportEvent.ExportTypes.List;
                                exEvent.ExportType = typeof(PriraVik.Desktop.AddressVerification.Batch.Models.SimpleBatchReply);
                                exEvent.ItemsToExport = output;
                                exEvent.ItemToExport = null;

                                // Another component performs the export; this command only builds
                                // and publishes the request.
                                this._EventAggregator.GetEvent<ExportRequested>().Publish(exEvent);
                            }
                            catch (Exception e)
                            {
                                Message errorMessage = new Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = e.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                                _Logger.Log(e.ToString(), "Batch Address Checker", Priority.High);
                            }
                        }, param => true
                        );
                }
                return _ExportCommand;
            }
        }
        ICommand _RunCommand;
        public ICommand RunCommand
        {
            get
            {
                if (_RunCommand == null)
                {
                    _RunCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // A new job ID is assigned first, so events still arriving from
                                // the previous job no longer match and are ignored.
                                _batchProcessingGUID = Guid.NewGuid().ToString();
                                this.BatchInfo.Items.Clear();
                                // Rows and columns are cleared; the columns are rebuilt when the
                                // record with Index 0 arrives.
                                this.BatchInfo.Columns.Clear();
                                // Clears the previous run's row limit until a BatchMaxRecordCount
                                // event sets it again.
                                this.BatchMaxRecordCount = null;
                                BatchInfo.ProcessedSuccessfulCount = null;
                                BatchInfo.ProcessedErrorCount = null;
                                BatchInfo.ProcessedNotRatedCount = null;
                                BatchInfo.ImportedRecordCount = null;

                                var batchRunData = new BatchRunEventArgs();
                                // SelectedBatch must be set here; a null selection throws, and the
                                // catch below shows and logs it.
                                batchRunData.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID);
                                int importmappingcount = 0;
                                BatchInfo.ProcessedItemCount = 1;

                                // The mapping count comes from the wizard batches found for the
                                // selected profile's TypeGUID. With no wizard instance the count
                                // stays 0.
                                if (batchRunData.WizardMappings != null)
                                {
                                    List<string> parentids = new List<string>();
                                    parentids.Add(_SelectedBatch.TypeGUID);
                                    List<IntegrationWizardItem> importMappingNames = batchRunData.WizardMappings.GetWizardBatches(parentids);
                                    importmappingcount = importMappingNames.Count();
                                }

                                // With no mappings the run stops here. The error is shown and no
                                // BatchRunEvent is published, but the job ID and the cleared grid
                                // stay as set above.
                                if (importmappingcount < 1)
                                {
                                    Message = new Message
                                    {
                                        Title = "Error",
                                        MessageContents = "Error running batch.  The batch file does not contain any mappings."
                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                    return;
                                }

                                // The engine gets a non-blocking status dialog setting, the import
                                // mapping type from the wizard instance, and this run's job ID,
                                // which the engine events carry back for filtering.
                                batchRunData.BlockingStatusDialogBox = false;
                                batchRunData.BatchTypeGUID = batchRunData.WizardMappings.ImportMappingTypeGUID;
                                batchRunData.UniqueJOBId = this._batchProcessingGUID;
                                _EventAggregator.GetEvent<BatchRunEvent>().Publish(batchRunData);
                            }
                            catch (Exception e)
                            {
                                Message errorMessage = new Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = e.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                                _Logger.Log(e.ToString(), "Batch Address Checker", Priority.High);
                            }
                        }, param => true
                        );
                }
                return _RunCommand;
            }
        }

        ICommand _EditCommand;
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
                                var openEditWindowData = new EditBatchPayload();

                                // The edit request is limited to this fixed grouping ID.
                                openEditWindowData.AllowedGroupingIDs.Add("AddressCheckerGroup_C991E2D");
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.EditBatchesByGroupingIDEvent>().Publish(openEditWindowData);
                            }
                            catch (Exception e)
                            {
                                Message errorMessage = new Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = e.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                                _Logger.Log(e.ToString(), "Batch Address Checker", Priority.High);
                            }
                        }, param => true
                        );
                }
                return _EditCommand;
            }
        }

        ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // Publishes the followed job ID for the engine to cancel. Before
                                // any run or SetBatchProcessingIDEvent, this ID is null.
                                _EventAggregator.GetEvent<BatchCancel>().Publish(this._batchProcessingGUID);

                            }
                            catch (Exception e)
                            {
                                Message errorMessage = new Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = e.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                                _Logger.Log(e.ToString(), "Batch Address Checker", Priority.High);
                            }
                        }, param => true
                        );
                }
                return _CancelCommand;
            }
        }

    }
}
