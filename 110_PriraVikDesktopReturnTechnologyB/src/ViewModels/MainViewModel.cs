/*
 * Drives a batch upload screen: it loads batch profiles, starts a run through the event
 * aggregator, and collects per-item replies into a grid whose columns are built from the first
 * reply. Each run is identified by a GUID, either created in RunCommand or set through
 * SetBatchProcessingIDEvent. Every batch event handler ignores payloads whose job id differs from
 * that GUID, so events from an older run never touch the screen. Counters are updated on the
 * thread that publishes the event, while changes to the grid collections are queued to the UI
 * dispatcher. A Production/Test choice is kept as a single line in a text file, and Dispose
 * cancels the current run and drops every subscription made in the constructor.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ReturnTechnology.Batch.Views;
using PriraVik.Desktop.ReturnTechnology.Batch.AsyncOperations;
using PriraVik.Desktop.ReturnTechnology.Batch.Models;
using PriraVik.Desktop.ReturnTechnology.Batch.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using PriraVik.BusinessObjects.ReturnsTechnology.Enums;

namespace PriraVik.Desktop.ReturnTechnology.Batch.ViewModels
{
    /// <summary>
    /// View model behind the upload screen; BatchInfo holds the grid rows, columns and counters,
    /// and the commands below are the screen's buttons.
    /// </summary>
    public class MainViewModel : ViewModelBase, IMainViewModel, IDisposable
    {
        IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Job id of the current run; the status, start, complete and item handlers all compare
        /// incoming ids against this value, and Dispose and CancelCommand publish it.
        /// </summary>
        private string _batchProcessingGUID;
        /// <summary>
        /// Row cap for the grid, received through the BatchMaxRecordCount event and reset to null
        /// at the start of each run, where null means no cap.
        /// </summary>
        private int? _BatchMaxRecordCount = null;
        public int? BatchMaxRecordCount
        {
            get { return _BatchMaxRecordCount; }
            set
            {
                _BatchMaxRecordCount = value;
                OnPropertyChanged("BatchMaxRecordCount");
            }
        }
        /// <summary>
        /// Full path of the settings file; GetRTBatchSettings builds the same path separately.
        /// </summary>
        private string _SettingsFileSpec;
        private Message message;
        private bool _IsProduction;
        private bool _IsTest;

        
        public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Returns Tech Upload")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            BatchInfo = new ScreenBatchInformation();
            BatchInfo.BatchProgressBarMessage = "";
            BatchInfo.BatchProgressBarVisible = false;
            // The Production/Test flag is read from and written to this file.
            _SettingsFileSpec = Paths.SettingsPath + "\\RTBatch.TXT";

            // Prism subscriptions default to the publisher's thread, which is why the handlers
            // below hand collection changes to Application.Current.Dispatcher.
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(LoadBatches);
            _EventAggregator.GetEvent<ClearScreenDataEvent>().Subscribe(ClearScreenDataGrid);
            _EventAggregator.GetEvent<BatchMaxRecordCount>().Subscribe(SetBatchMaxRecordCount);
            // LoadBatches is async void, so the constructor carries on once it first awaits, and
            // the loaded list is assigned to Batches when the operation finishes.
            LoadBatches("Constructor");
            _EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Subscribe(SetBatchProcssingID);
            Batches = new ObservableCollection<BatchItem>();
            // Reading the settings goes through the IsProduction setter, which also rewrites the
            // settings file.
            GetRTBatchSettings();
        }

        public Message Message
        {
            [DebuggerStepThrough]
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }
        /// <summary>
        /// Adopts a job id chosen elsewhere, so events for that job pass the id checks in the
        /// handlers.
        /// </summary>
        private void SetBatchProcssingID(string processingID)
        {
            _batchProcessingGUID = processingID;
        }

        /// <summary>
        /// Handler for the BatchMaxRecordCount event; it routes through the property so the view is
        /// notified.
        /// </summary>
        private void SetBatchMaxRecordCount(int? i)
        {
            this.BatchMaxRecordCount = i;
        }
        private ObservableCollection<BatchItem> _Batches;
        public ObservableCollection<BatchItem> Batches
        {
            get { return _Batches; }
            set
            {
                _Batches = value;
                OnPropertyChanged("Batches");
            }
        }
        /// <summary>
        /// Updates the progress text from status events of the current job only; a null payload or
        /// another job's id is ignored.
        /// </summary>
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            try
            {
                if (s != null && s.JobID == _batchProcessingGUID)
                {
                    // Example: "25 Records Found" becomes "25 Records Found. Please Wait...".
                    // Messages containing "Processing Record" are skipped, so the per-item text
                    // set in BatchRecordProcessed stays visible.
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
            catch (Exception ex)
            {
                Message oErrorMessage = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Payload is the job id; a match shows the progress bar with a starting message.
        /// </summary>
        private void BatchStarted(string s)
        {
            try
            {
                if (s == _batchProcessingGUID)
                {
                    BatchInfo.BatchProgressBarVisible = true;
                    BatchInfo.BatchProgressBarMessage = "Starting Batch. Please wait....";
                }
            }
            catch (Exception e)
            {
                Message oErrorMessage = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = e.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                _Logger.Log(e.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }

        }
        /// <summary>
        /// When the current job finishes, this hides the progress bar and reorders the grid rows by
        /// RowIndex, so rows end in import order whatever order the replies arrived in.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            try
            {
                if (e.JobID == _batchProcessingGUID)
                {
                    BatchInfo.BatchProgressBarVisible = false;
                    BatchInfo.BatchProgressBarMessage = "Batch Complete";

                    if (e.JobID == _batchProcessingGUID)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {

                            // ToList copies the rows before Clear runs; the lazy OrderBy then
                            // enumerates the copy, not the collection being emptied.
                            var newCol = BatchInfo.Items.ToList().OrderBy(k => k.RowIndex);
                            BatchInfo.Items.Clear();
                            foreach (var d in newCol)
                            {
                                BatchInfo.Items.Add(d);
                            }

                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                Message oErrorMessage = new Message() { Title = "Batch Results" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Handles one processed record: it builds a grid row from the reply, builds the columns on
        /// the first record, updates the counters and trims the grid. Replies whose output is not
        /// an upload reply are ignored entirely.
        /// </summary>
        private void BatchRecordProcessed(BatchReply r)
        {
            try
            {
                if (r.BatchGUID == _batchProcessingGUID)
                {
                    // Shown while records stream in; UpdateBatchStatus leaves this text alone for
                    // "Processing Record" messages.
                    BatchInfo.BatchProgressBarMessage = "Processing Item: " + r.Index.ToString();
                    if (r.Output != null && r.Output is PriraVik.BusinessObjects.ReturnsTechnology.Models.ReturnsTechUploadReply)
                    {
                        ReturnsBatchReply batchReply = new ReturnsBatchReply();
                        batchReply.ImportedData = r.ImportedData;
                        batchReply.InputObject = (PriraVik.BusinessObjects.ReturnsTechnology.Models.ReturnBatchRequest)r.Input;
                        batchReply.Reply = (PriraVik.BusinessObjects.ReturnsTechnology.Models.ReturnsTechUploadReply)r.Output;
                        // A missing index leaves RowIndex at its default, which affects the sort
                        // in BatchComplete.
                        if (r.Index.HasValue) batchReply.RowIndex = r.Index.Value;
                        // Adding to the bound collection must happen on the UI thread; Status and
                        // Message are copied up so the grid's Status and Message columns can bind
                        // to them directly.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            batchReply.Status = batchReply.Reply.Status;
                            batchReply.Message = batchReply.Reply.Message;
                            BatchInfo.Items.Add(batchReply);
                            OnPropertyChanged("BatchInfo");
                        }));

                        // Only the record with index 0 defines the grid columns; a null index
                        // compares unequal to 0 and skips this.
                        if (r.Index == 0)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                LoadColumnsAfter(batchReply, (PriraVik.BusinessObjects.ReturnsTechnology.Models.ReturnBatchRequest)r.Input);
                            }));
                        }

                        // Counters start as null after a run is reset, so they are set to 0 here
                        // before the first increment.
                        if (!BatchInfo.ProcessedSuccessfulCount.HasValue) BatchInfo.ProcessedSuccessfulCount = 0;
                        if (!BatchInfo.ProcessedErrorCount.HasValue) BatchInfo.ProcessedErrorCount = 0;
                        if (!BatchInfo.ProcessedItemCount.HasValue) BatchInfo.ProcessedItemCount = 0;
                        if (!BatchInfo.ImportedRecordCount.HasValue) BatchInfo.ImportedRecordCount = 0;

                        int? z;

                        if (batchReply.Reply.Status == PriraVik.BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Success || batchReply.Reply.Status == PriraVik.BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Overwritten)
                        {
                            // Because of the lines above, the value is never null here, so each
                            // Success or Overwritten reply adds one; for example, 4 becomes 5.
                            BatchInfo.ProcessedSuccessfulCount = (!BatchInfo.ProcessedSuccessfulCount.HasValue ? (z = null) : new int?(BatchInfo.ProcessedSuccessfulCount.GetValueOrDefault() + 1));
                        }
                        else if (batchReply.Reply.Status == PriraVik.BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Error)
                        {
                            BatchInfo.ProcessedErrorCount = (!BatchInfo.ProcessedErrorCount.HasValue ? (z = null) : new int?(BatchInfo.ProcessedErrorCount.GetValueOrDefault() + 1));
                        }
                        // Counts every reply of the current job, including statuses other than
                        // success, overwritten and error, which change neither of the two counters
                        // above.
                        BatchInfo.ImportedRecordCount = (!BatchInfo.ImportedRecordCount.HasValue ? (z = null) : new int?(BatchInfo.ImportedRecordCount.GetValueOrDefault() + 1));
                        // Queued after the add above, so the trim sees the new row. With a cap of
                        // 100, rows are removed from the front while more than 99 remain, which
                        // keeps the newest 99.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            OnPropertyChanged("BatchInfo");

                            if (BatchMaxRecordCount.HasValue)
                                while (BatchInfo.Items.Count > (BatchMaxRecordCount.Value - 1))
                                    BatchInfo.Items.RemoveAt(0);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                Message oErrorMessage = new Message() { Title = MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Rebuilds the grid columns and the export field list from one reply: Status and Message
        /// come first, then one column per imported value. Descriptions containing any of the
        /// listed markers are left out.
        /// </summary>
        private void LoadColumnsAfter(ReturnsBatchReply reply, object m)
        {
            if (BatchInfo.Columns == null) BatchInfo.Columns = new ObservableCollection<DataGridColumn>();
            BatchInfo.Columns.Clear();
            // Export fields are rebuilt in step with the columns, so exports and the grid list the
            // same values.
            BatchInfo.ImportValuesToExportOrPrint.Clear();

            AddCreateColumn("Status", "Status");
            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Status", FieldPath = "Status" });
            AddCreateColumn("Message", "Message");
            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Message", FieldPath = "Message" });
            for (int c = 0; c < reply.ImportedData.Count; c++)
            {
                string description = reply.ImportedData[c].Description;
                // A description matching any of these substrings gets neither a column nor an
                // export field.
                if (description.Contains("Column1") || description.Contains("Unparsed") || description.Contains("Windows") || description.Contains("SenderLTLAccount") || description.Contains("ImportData") || description.Contains("Link") || description.Contains("ToolboxGroup") || description.Contains("ToolboxUser"))
                {

                }
                else
                {
                    // Example: "Return⇒Weight" becomes "Return.Weight" and then "Weight". The
                    // header is the segment after the first dot, so "A⇒B.C" yields "B".
                    if (description.Contains("⇒"))
                    {
                        description = description.Replace("⇒", ".");
                        description = description.Split(Convert.ToChar("."))[1];
                    }
                    // The column binds by position into ImportedData, for example
                    // "ImportedData[3].Value", so every row must carry its imported values in the
                    // same order as this first reply.
                    AddCreateColumn(description, "ImportedData[" + c.ToString() + "].Value");
                    // The export path keeps the full, unshortened description behind a fixed
                    // prefix, while Description holds the shortened header.
                    BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = description, FieldPath = "ImportValuesToExportOrPrint->" + reply.ImportedData[c].Description });
                }
            }
            BatchRunEventArgs oBatchEvent = new BatchRunEventArgs();
            oBatchEvent.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(this.SelectedBatch.ParentID);
        }

        /// <summary>
        /// Setting this also sets the opposite value in the IsTest backing field and saves the
        /// choice to the settings file; IsTest's own setter does not persist anything.
        /// </summary>
        public bool IsProduction
        {
            get { return _IsProduction; }
            set
            {
                _IsProduction = value;
                _IsTest = !value;
                SaveRTBatchSettings();
                OnPropertyChanged("IsProduction");
            }
        }
        public bool IsTest
        {
            get { return _IsTest; }
            set
            {
                _IsTest = value;
                OnPropertyChanged("IsTest");
            }
        }

        /// <summary>
        /// Writes a single line, "Production" or "Test". Any I/O error is caught and dropped, so
        /// the in-memory flag still changes even when the write fails.
        /// </summary>
        private void SaveRTBatchSettings()
        {
            try
            {
                // StreamWriter would overwrite the file anyway; the delete runs first so the file
                // is recreated fresh.
                if (File.Exists(_SettingsFileSpec)) File.Delete(_SettingsFileSpec);
                var tmp = this.IsProduction == true ? "Production" : "Test";
                using (StreamWriter sw = new StreamWriter(_SettingsFileSpec))
                {
                    sw.WriteLine(tmp);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                string e = ex.Message;
            }
        }
        /// <summary>
        /// Loads the flag from the first line of the settings file, comparing without regard to
        /// case. If the file is missing, the flag becomes Test, and that call writes a new file
        /// containing "Test".
        /// </summary>
        private void GetRTBatchSettings()
        {
            string fileSpec = Paths.SettingsPath + "\\RTBatch.TXT";

            try
            {
                if (!File.Exists(fileSpec))
                {
                    this.IsProduction = false;
                    return;
                }
                string tmp = "";
                using (StreamReader sr = new StreamReader(fileSpec))
                {
                    tmp = sr.ReadLine();
                }
                // An empty first line leaves the flag unchanged, while any text other than
                // "production" means Test. A file with no lines makes ReadLine return null, and
                // the resulting exception is swallowed by the empty catch.
                if (tmp != "")
                {
                    this.IsProduction = tmp.ToUpper() == "PRODUCTION";
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Empties the grid rows on the UI thread in response to a clear request; columns and
        /// counters are not changed.
        /// </summary>
        private void ClearScreenDataGrid(ClearScreenDataPayload p)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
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
        /// Adds a text column bound to the given path, with one leading dot removed. For example,
        /// ".Status" binds to "Status".
        /// </summary>
        private void AddCreateColumn(string header, string path)
        {
            DataGridTextColumn column = new DataGridTextColumn();
            column.Header = header;
            string t = path;
            if (t.StartsWith("."))
                t = t.Substring(1);
            column.Binding = new Binding(t);
            BatchInfo.Columns.Add(column);
        }
        /// <summary>
        /// Same as AddCreateColumn, but creates a checkbox column.
        /// </summary>
        private void AddCreateCheckColumn(string header, string path)
        {
            DataGridCheckBoxColumn c = new DataGridCheckBoxColumn();
            c.Header = header;
            string t = path;
            if (t.StartsWith("."))
                t = t.Substring(1);
            c.Binding = new Binding(t);
            BatchInfo.Columns.Add(c);
        }
        /// <summary>
        /// Handler for ReloadBatchListEvent and the constructor. It shows a modal status dialog
        /// that cannot be cancelled, awaits the load operation, then publishes the batch list and
        /// the preselected batch.
        /// </summary>
        private async void LoadBatches(string callerName = "")
        {
            var processID = Guid.NewGuid().ToString();
            try
            {
                //Notify to open modal dialog to prevent user interaction
                OpenStatusEvent openStatusWindowData = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Batch Profiles", Title = "Loading Batches" };
                // The dialog is keyed by processID, and the matching StatusDialogCanceled publish
                // below closes it.
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);


                ILoadBatchesAsyncOperation loadBatchesOper = _Container.Resolve<ILoadBatchesAsyncOperation>();
                await loadBatchesOper.LoadBatches();
                this.Batches = loadBatchesOper.Batches;
                this.SelectedBatch = loadBatchesOper.SelectedBatch;
                // The dialog is closed on both success and failure; otherwise it would stay open
                // and block the screen.
                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
            }
            catch (Exception ex)
            {
                var msg = ex.Message.ToString();
                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                Message oErrorMessage = new Message() { Title = "Error-LoadBatches", MessageContents = msg };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Cancels a run still in progress, unsubscribes the same eight handlers the constructor
        /// subscribed, and empties the batch list.
        /// </summary>
        public void Dispose()
        {
            // Nothing is published when no run id has been set.
            if (!String.IsNullOrEmpty(_batchProcessingGUID))
                this._EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
            this._EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
            this._EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            this._EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            this._EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
            this._EventAggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(LoadBatches);
            this._EventAggregator.GetEvent<ClearScreenDataEvent>().Unsubscribe(ClearScreenDataGrid);
            this._EventAggregator.GetEvent<BatchMaxRecordCount>().Unsubscribe(SetBatchMaxRecordCount);

            this._EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Unsubscribe(SetBatchProcssingID);
            if (Batches != null) Batches.Clear();
        }

        private BatchItem _SelectedBatch;
        /// <summary>
        /// The selected batch item in the batch picklist.
        /// </summary>
        public BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
            }
        }
        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Replaces BatchInfo with a fresh object and nulls its counters. The run id is
                    // kept, so a run still in progress keeps reporting into the new object.
                    _ClearCommand = new RelayCommand(
                        (param) =>
                        {
                            BatchInfo = new ScreenBatchInformation();
                            BatchInfo.BatchProgressBarVisible = false;
                            BatchInfo.BatchProgressBarMessage = "";
                            BatchInfo.ProcessedSuccessfulCount = null;
                            BatchInfo.ProcessedErrorCount = null;
                            BatchInfo.ProcessedNotRatedCount = null;
                            BatchInfo.ImportedRecordCount = null;
                        },
                        (param) => true
                    );
                }
                return _ClearCommand;
            }
        }
        private RelayCommand _ViewLogsCommand;
        public ICommand ViewLogsCommand
        {
            get
            {
                if (_ViewLogsCommand == null)
                {
                    // Opens the logging folder through the shell; any failure, such as a missing
                    // folder, is ignored.
                    _ViewLogsCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                string folder = Paths.LoggingPath;
                                System.Diagnostics.Process.Start(folder);
                            }
                            catch (Exception)
                            { }
                        },
                        (param) => true
                    );
                }
                return _ViewLogsCommand;
            }
        }

        public const string Arrow = " ▷ ";
        private RelayCommand _ExportCommand;
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // Items are copied into a List<object> so the export event can
                                // carry them without knowing the row type; ExportType says the
                                // rows are ReturnsBatchReply.
                                List<object> objectList = new List<object>();
                                foreach (var item in BatchInfo.Items)
                                {
                                    objectList.Add(item);
                                }
                                ExportEvent exportEvent = new ExportEvent() { AdditionalExportFields = new List<AdditionalExportField>(), GenerateExportList = true, DataTableToExport = null, ExportObjectType = ExportEvent.ExportTypes.ListSelectedOrAll, ExportType = typeof(ReturnsBatchReply), ItemsToExport = objectList, ItemToExport = null };
                                // Imported-value fields are added only when rows exist, so
                                // exporting an empty grid sends only the row type's own fields.
                                if (BatchInfo != null && BatchInfo.Items != null && BatchInfo.Items.Count > 0)
                                {
                                    exportEvent.AdditionalExportFields.AddRange(BatchInfo.ImportValuesToExportOrPrint);
                                }
                                _EventAggregator.GetEvent<ExportRequested>().Publish(exportEvent);
                            }
                            catch (Exception ex)
                            {
                                Message oErrorMessage = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                            }
                        },
                        (param) => true
                    );
                }
                return _ExportCommand;
            }
        }

        private ScreenBatchInformation _BatchInfo;
        public ScreenBatchInformation BatchInfo
        {
            get { return _BatchInfo; }
            set
            {
                _BatchInfo = value;
                OnPropertyChanged("BatchInfo");
            }
        }
        private RelayCommand _RunCommand;
        public ICommand RunCommand
        {
            get
            {
                if (_RunCommand == null)
                {
                    _RunCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // A new id per run makes every handler ignore late events from
                                // earlier runs, because their job ids no longer match.
                                _batchProcessingGUID = Guid.NewGuid().ToString();
                                // Rows, columns, cap and counters are reset; columns are rebuilt
                                // when the record with index 0 arrives.
                                BatchInfo.Items.Clear();
                                BatchInfo.Columns.Clear();
                                BatchMaxRecordCount = null;
                                BatchInfo.ProcessedSuccessfulCount = null;
                                BatchInfo.ProcessedErrorCount = null;
                                BatchInfo.ProcessedNotRatedCount = null;
                                BatchInfo.ImportedRecordCount = null;

                                BatchRunEventArgs oBatchEvent = new BatchRunEventArgs();
                                oBatchEvent.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(this.SelectedBatch.ParentID);
                                int iMappingCount = 0;
                                // The item counter starts at 1 and BatchRecordProcessed does not
                                // change it.
                                BatchInfo.ProcessedItemCount = 1;
                                if (oBatchEvent.WizardMappings != null)
                                {
                                    List<string> oMappingTypeGUIDs = new List<string>();
                                    oMappingTypeGUIDs.Add(_SelectedBatch.TypeGUID);
                                    List<IntegrationWizardItem> oMappingSource = oBatchEvent.WizardMappings.GetWizardBatches(oMappingTypeGUIDs);
                                    iMappingCount = oMappingSource.Count;
                                }
                                // No mapping instance, or no mappings for the selected batch's
                                // type, stops the run with an error message before anything is
                                // published.
                                if (iMappingCount < 1)
                                {
                                    Message = new PriraVik.Client.Infrastructure.Message() { Title = "Error", MessageContents = "Error running batch.  The batch file does not contain any mappings." };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Message);
                                    return;
                                }
                                // The run is published without a blocking status dialog, so
                                // progress is shown only through this screen's handlers.
                                oBatchEvent.BlockingStatusDialogBox = false;
                                // The batch type comes from the mapping instance rather than from
                                // the selected batch, and the job id ties the run's events back to
                                // _batchProcessingGUID.
                                oBatchEvent.BatchTypeGUID = oBatchEvent.WizardMappings.ImportMappingTypeGUID;
                                oBatchEvent.UniqueJOBId = _batchProcessingGUID;
                                _EventAggregator.GetEvent<BatchRunEvent>().Publish(oBatchEvent);
                            }
                            catch (Exception ex)
                            {
                                Message oErrorMessage = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                            }
                        },
                        (param) => true
                    );
                }
                return _RunCommand;
            }
        }
        private RelayCommand _EditCommand;
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Asks for the batch editor, limited to the single grouping id added below.
                    _EditCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                EditBatchPayload r = new EditBatchPayload();
                                r.AllowedGroupingIDs.Add("RT_C991E2D");
                                _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(r);
                            }
                            catch (Exception ex)
                            {
                                Message oErrorMessage = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                            }
                        },
                        (param) => true
                    );
                }
                return _EditCommand;
            }
        }

        #region Commands
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // Publishes the current run id; before any run this is null, and
                                // the result depends on the subscriber.
                                _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
                            }
                            catch (Exception ex)
                            {
                                Message oErrorMessage = new Message() { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(oErrorMessage);
                                _Logger.Log(ex.ToString(), "Returns Tech Upload", Priority.Normal, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                            }
                        },
                        (param) => true
                    );
                }
                return _CancelCommand;
            }
        }
        #endregion
    }
}
