/*
 * Drives the rate health check screen: it lists saved rating batches, runs the selected one
 * through the event aggregator, and fills a results grid as replies for each record arrive. It
 * also shows FSMS download status and rating status. Each batch run is tagged with a fresh job ID
 * kept in a field, and the batch event handlers ignore payloads whose ID differs, so only the
 * current run updates BatchInfo. Slow service calls run on BackgroundWorker or Task threads and
 * hand their results back to bound properties when they finish, while status dialogs and messages
 * are published through a dispatcher. The constructor resolves services and subscribes to events
 * before the first loads start, and Dispose removes the same subscriptions.
 */
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Desktop.RateValidation.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;

using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Diagnostics;
using PriraVik.Desktop.RateValidation.Events;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

using BatchReply = PriraVik.Client.Infrastructure.BatchService.BatchReply;
namespace PriraVik.Desktop.RateValidation.ViewModels
{
    /// <summary>
    /// Implements IMainViewModel for the main view; IDisposable is used only to unsubscribe the
    /// aggregator handlers, so the owner must call Dispose for those handlers to stop being called.
    /// </summary>
    public class MainViewModel : ViewModelBase, IMainViewModel, IDisposable
    {

        #region privates

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Job ID of the batch started by RunBatch; batch events carrying any other ID are ignored.
        /// It stays empty until the first run, so before then only events with an empty ID match.
        /// </summary>
        private string _batchProcessingGUID = "";
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        /// <summary>
        /// ID of the status dialog opened by the latest download; the continuation that closes the
        /// dialog reads this field when it runs, not when the download started.
        /// </summary>
        private string _statusDialogProcessID = "";
        private RelayCommand _FSMSDownloadCommand;
        /// <summary>
        /// Latest list from the download status service. UpdateStatus replaces the whole list
        /// rather than editing it in place, so the setter's change notice is what refreshes the
        /// view.
        /// </summary>
        private List<FSMSRateDownloadStatus> _DownloadStatus;
        private ObservableCollection<DownloadType> _DownloadTypes;
        private DownloadType _DownloadType;
        private RelayCommand _ClearStatusCommand;
        private RelayCommand _DisplayStatusCommand;
        private bool _columnsAdded;
        private FSMSRatingStatus _RateStatus;
        private RelayCommand _ConfigurationCommand;
        private ObservableCollection<BatchItem> _Batches;
        /// <summary>
        /// Holds the progress bar state, counters, grid columns and result rows for the current
        /// batch run.
        /// </summary>
        private RatingScreenBatchInformation _BatchInfo;
        private BatchItem _SelectedBatch;
        private RelayCommand _RunBatchCommand;
        private RelayCommand _CancelBatchCommand;
        private RelayCommand _EditBatchCommand;

        #endregion

        #region New MainViewModel

        /// <summary>
        /// Order matters here: BatchInfo and Batches must exist before any background load
        /// completes, and events are subscribed before the first loads start.
        /// </summary>
        public MainViewModel(IMainView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry 
        ) : base(view, container, "Rate Health Check")
        {


            this.BatchInfo = new RatingScreenBatchInformation();
            this.Batches = new ObservableCollection<BatchItem>();

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Must run before RegisterEvents and the loads, because the handlers and status
            // dialogs use _Dispatcher and _Commands.
            Resolve();


            RegisterEvents();

            // LoadBatches and Refresh start background work and return at once; Batches and
            // RateStatus are filled later, when their workers complete.
            LoadBatches("");
            PopulateDownloadTypes();
            // An empty status object keeps the binding non-null until Refresh's worker replaces it
            // with the service's value.
            this.RateStatus = new FSMSRatingStatus();
            Refresh("");

            // PopulateDownloadTypes already selects NONE, but it swallows exceptions, so setting
            // NONE again here keeps the default even if that method stopped early.
            DownloadType = DownloadType.NONE;


        }

        #endregion

        #region Open / Close Settings Folder Commands

        /// <summary>
        /// Opens Windows Explorer on the RVA_BATCH_FILES folder under the settings path. The
        /// command is built once on first access and can always execute.
        /// </summary>
        public ICommand OpenBatchFolderCommand
        {
            get
            {

                if (_OpenBatchFolderCommand == null)
                {
                    _OpenBatchFolderCommand = new RelayCommand((param) =>
                    {
                        string folderPath = Path.Combine(Paths.SettingsPath, "RVA_BATCH_FILES");
                        Process.Start("explorer.exe", folderPath);
                    }, (param) => true);
                }
                return _OpenBatchFolderCommand;
            }
        }


        private RelayCommand  _OpenBatchFolderCommand;
#endregion
        #region FSMS Rating Status and Rate Downloads

        /// <summary>
        /// One command serves three actions chosen by a string parameter. The parameter is
        /// lowercased and trimmed before the compare, so " Update " matches "update"; null,
        /// non-string or unknown values do nothing.
        /// </summary>
        public ICommand FSMSDownloadCommand
        {
            get
            {

                if (_FSMSDownloadCommand == null)
                {
                    _FSMSDownloadCommand = new RelayCommand((param) =>
                    {
                        if (param != null
                            && param is string
                            )
                        {
                            switch (((string)param).ToLower().Trim())
                            {
                                case "update":
                                    this.UpdateStatus();
                                    break;

                                case "clear":
                                    // Wipes the stored download statuses, then reloads the list
                                    // once the wipe has finished.
                                    this.ClearRateStatus();
                                    break;

                                case "download":
                               
                                         // Starts a download of whatever DownloadType is selected
                                         // at that moment.
                                         this.DownloadRates();
                                    break;
                            }


                        }
                    }, (param) => true);
                }
                return _FSMSDownloadCommand;
            }
        }

        /// <summary>
        /// Download status list bound to the view; its setter raises the change notice.
        /// </summary>
        public List<FSMSRateDownloadStatus> DownloadStatus
        {
            get =>_DownloadStatus;
            set
            {
                _DownloadStatus = value;
                this.OnPropertyChanged(nameof(DownloadStatus));
            }
        }



        /// <summary>
        /// Downloads rates of the selected DownloadType for the current sender on a thread-pool
        /// task and shows a non-cancellable status dialog meanwhile. The services are resolved, and
        /// PostResultsToFactor is switched off, on the calling thread before the task starts.
        /// </summary>
        private void DownloadRates()
        {

            var cur = _Container.Resolve<ICurrentSender>();
            var fsms = _Container.Resolve<IDownloadRates>();
            fsms.PostResultsToFactor = false;


            // Builds the dialog text from the type's description plus a fixed suffix. For NONE
            // every "may" becomes "will", giving "... are being downloaded. This will take several
            // minutes."
            string statusMessage = this.DownloadType.GetDescription();
            statusMessage += " are being downloaded. This may take several minutes.";
            if(this.DownloadType == DownloadType.NONE)
            {
                statusMessage = statusMessage.Replace("may", "will");

            }

            // A new dialog ID for each download; the open and close calls pass the same ID so the
            // matching dialog is closed.
            _statusDialogProcessID = Guid.NewGuid().ToString();
            // DownloadType is read when the task runs, not when the command fires. The catch reports
            // any error and means the task always ends in RanToCompletion, so the continuation that closes the
            // dialog always runs, even when the download fails.
            Task.Run(() =>
            {
                try
                {
                    List<DownloadType> types = new List<DownloadType>
                                               {
                                                   this.DownloadType
                                               };

                    // OpenStatusDialog only queues the publish on the dispatcher, so the download
                    // starts without waiting for the dialog; the close is queued later on the same
                    // dispatcher, so the open is published first.
                    OpenStatusDialog( statusMessage,  "Downloading Rates", _statusDialogProcessID);
                    fsms.Download(cur.CurrentSender, types);
                }
                catch (Exception exe)
                {
                    // The catch runs on a pool thread, so the error is logged and then shown
                    // through DisplayMessageEvent marshalled onto the dispatcher.
                    _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);
                    var SMessage = new Message()
                    {
                        Title = $@"Error-{nameof(DownloadRates)}",
                        MessageContents = exe.Message
                    };
                    this._Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                    }));
                }
            }).ContinueWith(antecedent =>
            {
                // Reads _statusDialogProcessID at this point, so if another download has stored a
                // newer ID meanwhile, that newer ID is the one closed.
                CloseStatusDialog(_statusDialogProcessID);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
                       
            
        }

        /// <summary>
        /// Fills DownloadTypes with every DownloadType value, in the order Enum.GetValues returns
        /// them, and then selects NONE. Assigning a new collection raises a single change notice
        /// for the list.
        /// </summary>
        private void PopulateDownloadTypes()
        {
            try
            {
                List<DownloadType> items = new List<DownloadType>();
                this.DownloadTypes = new ObservableCollection<DownloadType>();
                foreach( DownloadType item in Enum.GetValues(typeof(DownloadType)).Cast<DownloadType>().ToList())
                {
                    this.DownloadTypes.Add(item);
                }
                this.DownloadType = DownloadType.NONE;

            }
            catch(Exception)
            {

            }

        }

        public ObservableCollection<DownloadType> DownloadTypes
        {
            get => _DownloadTypes;
            set
            {
                _DownloadTypes = value;
                this.OnPropertyChanged(nameof(DownloadTypes));
            }
        }


        public DownloadType DownloadType
        {
            get => _DownloadType;
            set
            {
                _DownloadType = value;
                this.OnPropertyChanged(nameof(DownloadType));
            }
        }


        /// <summary>
        /// Clears the stored download status on a worker thread, then calls UpdateStatus from the
        /// completed handler, so the list is reloaded only after the clear has finished rather than
        /// possibly reading the old status.
        /// </summary>
        private void ClearRateStatus()
        {
            var srv = this._Container.Resolve<IFSMSDownloadStatus>();
            List<FSMSRateDownloadStatus> status = new List<FSMSRateDownloadStatus>();
            var bg = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            bg.DoWork += (s, args) =>
            {
                srv.ClearStatus();

            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                this.UpdateStatus();

            };

            bg.RunWorkerAsync();
        }

        /// <summary>
        /// Fetches all download statuses on a worker thread and assigns them in the completed
        /// handler. If AllDownloadStatus throws, the completed handler still runs and
        /// DownloadStatus becomes the empty list created beforehand.
        /// </summary>
        private void UpdateStatus()
        {
            var srv = this._Container.Resolve<IFSMSDownloadStatus>();
            List<FSMSRateDownloadStatus> status = new List<FSMSRateDownloadStatus>();
            var bg = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            bg.DoWork += (s, args) =>
            {
                // Runs on the worker thread; the captured local variable carries the result over
                // to the completed handler.
                status = srv.AllDownloadStatus();

            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                // BackgroundWorker raises this on the SynchronizationContext captured by
                // RunWorkerAsync, which is the UI thread when the worker was started from it.
                this.DownloadStatus = status;
            };

            bg.RunWorkerAsync();
        }
        #endregion

        #region Resolve
        /// <summary>
        /// Pulls the application command and dispatcher services from the base class's Container.
        /// </summary>
        private void Resolve()
        {
            _Commands = this.Container.Resolve<IApplicationCommands>();
            _Dispatcher = this.Container.Resolve<IDispatcher>();


        }
        #endregion


        #region Dispose

        /// <summary>
        /// Only unsubscribes the aggregator handlers; workers or download tasks that have already
        /// started keep running and can still set properties afterwards.
        /// </summary>
        public void Dispose()
        {
            UnregisterEvents();
        }
        #endregion

        #region Register / Unregister Events

        /// <summary>
        /// Handlers are passed as method groups, and UnregisterEvents passes the same methods, so
        /// each subscription can be found and removed. LoadBatches and Refresh take strings to
        /// match the payloads of their events.
        /// </summary>
        private void RegisterEvents()
        {
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(this.LoadBatches);
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(this.UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(this.BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(this.BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(this.BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadStatusEvent>().Subscribe(this.Refresh);
        }

        private void UnregisterEvents()
        {
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(this.LoadBatches);
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(this.UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Unsubscribe(this.BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Unsubscribe(this.BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(this.BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadStatusEvent>().Unsubscribe(this.Refresh);

        }
        #endregion

        #region Edit Batch
        /// <summary>
        /// Publishes a request to edit batches, limited to one fixed grouping ID; any error is
        /// shown and logged.
        /// </summary>
        private void EditBatch()
        {
            try
            {
                var data = new EditBatchPayload();
                data.AllowedGroupingIDs.Add("BatchRate_Group_ID_20210318"
                );

                _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(data);
            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                {
                    Title = $@"Error-{MethodBase.GetCurrentMethod().Name}",
                    MessageContents = exe.Message
                };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }
        }

        #endregion

        #region Cancel Batch

        /// <summary>
        /// Publishes the current job ID so the batch runner can cancel that run; before any run has
        /// started, the ID sent is an empty string.
        /// </summary>
        private void CancelBatch()
        {
            try
            {
                _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                {
                    Title = $@"Error-{MethodBase.GetCurrentMethod().Name}",
                    MessageContents = exe.Message
                };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }

        }
        #endregion

        #region Processing Status 
        /// <summary>
        /// Filters by job ID, then shows status messages in the progress bar. A message containing
        /// "Records Found" gets ". Please Wait..." appended, so "25 Records Found" becomes "25
        /// Records Found. Please Wait...". Messages containing "Processing Record" are dropped,
        /// since the per-item text comes from BatchRecordProcessed. Other messages are shown as
        /// they are.
        /// </summary>
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            try
            {
                if (s != null
                    && s.JobID == _batchProcessingGUID
                    )
                {


                    // A null Message throws here and ends in the catch, which shows the error.
                    if (s.Message.Contains("Records Found"))
                    {
                        BatchInfo.BatchProgressBarMessage = s.Message + ". Please Wait...";
                    }
                    else
                    {
                        if (!s.Message.Contains("Processing Record"))
                        {
                            BatchInfo.BatchProgressBarMessage = s.Message;
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                               {
                                   Title = $@"Error-{MethodBase.GetCurrentMethod().Name}",
                                   MessageContents = exe.Message
                               };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }
        }

        #endregion

        #region BatchStarted
        /// <summary>
        /// Reacts only to the start of the current job: it shows the progress bar with a starting
        /// text and resets the three result counters to zero for the new run.
        /// </summary>
        private void BatchStarted(string s)
        {
            try
            {
                if (s == _batchProcessingGUID)
                {
                    BatchInfo.BatchProgressBarVisible = true;
                    BatchInfo.BatchProgressBarMessage = $@"Starting Batch. Please wait....";
                    this._columnsAdded = false;
                    BatchInfo.ProcessedSuccessfulCount = 0;
                    BatchInfo.ProcessedErrorCount = 0;
                    BatchInfo.ProcessedNotRatedCount = 0;

                }
            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                {
                    Title = $@"Error-{MethodBase.GetCurrentMethod().Name}",
                    MessageContents = exe.Message
                };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }
        }
        #endregion

        #region Clear Rate Status

        /// <summary>
        /// Clears the stored rating status through IFSMSRateStatus; the RateStatus shown on this
        /// screen keeps its old value until the next Refresh.
        /// </summary>
        public ICommand ClearStatusCommand
        {
            get
            {

                if (_ClearStatusCommand == null)
                {
                    _ClearStatusCommand = new RelayCommand((param) =>
                    {
                        this._Container.Resolve<IFSMSRateStatus>().Clear();
                    }, (param) => true);
                }
                return _ClearStatusCommand;
            }
        }

        /// <summary>
        /// Shows a status item's message in a text viewer titled with its account number, with each
        /// semicolon turned into a line break, so "A;B" displays as two lines. A non-null parameter
        /// of another type throws InvalidCastException at the cast.
        /// </summary>
        public ICommand DisplayStatusCommand
        {
            get
            {

                if (_DisplayStatusCommand == null)
                {
                    _DisplayStatusCommand = new RelayCommand((param) =>
                    {
                        if (param != null)
                        {
                            var item = (FSMSRateStatusItem)param;

                            this._EventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem()
                            {
                                Text = item.Message.Replace(";", Environment.NewLine),
                                TitleName = $@"Rating Status: {item.AccountNumber}"
                            });

                            
                        }
                    }, (param) => true);
                }
                return _DisplayStatusCommand;
            }
        }
        #endregion
        #region BatchComplete
        /// <summary>
        /// When the current job completes, hides the progress bar, posts a notification-area
        /// message and asks the current batch status service to save its results. Errors are shown
        /// with a "Batch Results" title prefix.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            try
            {
                if (e.JobID == _batchProcessingGUID)
                {
                    BatchInfo.BatchProgressBarVisible = false;
                    BatchInfo.BatchProgressBarMessage = "Batch Complete";
                    this._Commands.NotificationAreaMessage("RVA Batch Complete");
                    this.Container.Resolve<IFSMSCurrentBatchStatus>().SaveAfterBatch();


                }
            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                {
                    Title = $@"Batch Results{MethodBase.GetCurrentMethod().Name}",
                    MessageContents = exe.Message
                };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }
        }

        #endregion

        #region Batch Record Processed
        /// <summary>
        /// Handles each processed record of the current job: it shows the record's index in the
        /// progress bar and appends the result rows when Output is exactly a BatchResultItems; a
        /// subclass fails the GetType check and adds nothing.
        /// </summary>
        private void BatchRecordProcessed(BatchReply r)
        {
            try
            {
                if (r.BatchGUID == _batchProcessingGUID)
                {
                    BatchInfo.BatchProgressBarMessage = $@"Processing Item: {r.Index.ToString()}";
                    if (r.Output != null && r.Output.GetType() == typeof(BatchResultItems))
                    {
                        var itemz = (BatchResultItems)r.Output;

                        // Rows are added through the WPF application dispatcher, so the bound
                        // collection changes only on the UI thread even when this event is raised
                        // elsewhere; queued adds run later, in the order they were posted.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            foreach (BatchResultItem item in itemz.Items)
                            {
                                BatchInfo.Items.Add(item);
                            }
                        }));




                    }



                }
            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                {
                    Title = $@"Batch Records: {MethodBase.GetCurrentMethod().Name}",
                    MessageContents = exe.Message
                };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }
        }

        /// <summary>
        /// Rebuilds the result grid columns from the fields of BatchResultItem. Three fixed columns
        /// come first (row, FSMS net, web services net), then one column per field, skipping the
        /// fixed paths so each appears once. ImportValuesToExportOrPrint is cleared along with the
        /// columns.
        /// </summary>
        private void LoadColumnsAfter()
        {
            if (this.BatchInfo.Columns == null)
            {
                this.BatchInfo.Columns = new ObservableCollection<DataGridColumn>();
            }

            this.BatchInfo.Columns.Clear();
            this.BatchInfo.ImportValuesToExportOrPrint.Clear();


            List<Field> fields = new List<Field>();

            // Fills fields by ref with the fields of BatchResultItem; each field carries the
            // Description, FieldPath and FieldType used below.
            ObjectsToFields.GetFields(typeof(BatchResultItem), "", ref fields, "", true);

            AddCreateColumn("ROW", "RowID");
            AddCreateColumn("FSMS NET", "FSMS.Charges.NetCharge.TotalNetChargeWithHandling");
            AddCreateColumn("WS NET", "WebServices.Charges.NetCharge.TotalNetChargeWithHandling");
            foreach (Field field in fields)
            {
                var desc = field.Description;
                // Strips one leading ▷ marker. A description that still contains the marker after
                // that gets no column, so "▷ Net" is kept as "Net" while "▷ ▷ Net" is skipped.
                if(desc.StartsWith("▷"))
                {
                    desc = desc.Substring(1).Trim();
                }

                if (!desc.Contains("▷"))
                {

                    // Turns the arrow-separated field path into a binding path and drops a leading
                    // dot, e.g. "->FSMS->Charges->Tax" becomes "FSMS.Charges.Tax".
                    var nameLength = field.FieldPath.Replace("->", ".");

                    if (nameLength.StartsWith("."))
                        nameLength = nameLength.Substring(1);

                    // Decimal fields are labelled as differences, e.g. "Tax" becomes "Tax(diff)",
                    // with no space.
                    if (field.FieldType == typeof(decimal))
                    {
                        desc += "(diff)";
                    }

                    // Uses Contains, so a path that merely includes one of these strings, such as
                    // a longer name containing "RowID", is also left out.
                    if (!nameLength.Contains("RowID")
                        && !nameLength.Contains("FSMS.Charges.NetCharge.TotalNetChargeWithHandling")
                        && !nameLength.Contains("WebServices.Charges.NetCharge.TotalNetChargeWithHandling")
                        )
                        AddCreateColumn(desc, nameLength);

                }
            }
        }
        /// <summary>
        /// Adds a text column whose binding path resolves against each row item. A leading dot is
        /// removed here as well, so a direct caller passing a dotted path still gets a valid
        /// binding.
        /// </summary>
        private void AddCreateColumn(string header, string path)
        {

            var dgCol = new DataGridTextColumn();
            dgCol.Header = header;
                     
            string newPath = path;
            if (newPath.StartsWith("."))
            {
                newPath = newPath.Substring(1);
            }

            dgCol.Binding = new Binding(newPath);
            BatchInfo.Columns.Add(dgCol);
           

        }

        private void HyperlinkColumn_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                _Commands.DisplayMessage("Not Implemented.", "Not Implemented.");

            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                {
                    Title = $@"Error-{MethodBase.GetCurrentMethod().Name}",
                    MessageContents = exe.Message
                };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }
        }
        #endregion


        #region Refresh
        /// <summary>
        /// Rating status shown on screen; Refresh's worker replaces it when Get finishes.
        /// </summary>
        public FSMSRatingStatus RateStatus
        {
            get => _RateStatus;
            set
            {
                _RateStatus = value;
                this.OnPropertyChanged(nameof(RateStatus));
            }
        }
        /// <summary>
        /// Reloads both the download status list and the rating status, each on its own
        /// BackgroundWorker, so they finish in no set order. If Get throws, RateStatus becomes
        /// null, because the captured variable starts as null.
        /// </summary>
        private void Refresh(string s1)
        {
            FSMSRatingStatus s = null;
            UpdateStatus();
            var srv = this._Container.Resolve<IFSMSRateStatus>();
            var bg = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            bg.DoWork += (ss, args) =>
            {
                 s = srv.Get();

            };
            bg.RunWorkerCompleted += (ss, args) =>
            {
                this.RateStatus = s;
            };
            
            bg.RunWorkerAsync();
        }
        private RelayCommand _RefreshCommand;
        /// <summary>
        /// Runs Refresh with an empty argument; the command can always execute.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {

                if (_RefreshCommand == null)
                {
                    _RefreshCommand = new RelayCommand((param) =>
                    {
                        Refresh("");

                    }, (param) => true);
                }
                return _RefreshCommand;
            }
        }
        #endregion

        #region RunBatch
        /// <summary>
        /// Starts the selected batch. A new job ID is made first, so events still arriving from an
        /// earlier run no longer match. The batch status service, result rows and columns are then
        /// reset, and the columns are rebuilt, before anything is published.
        /// </summary>
        private void RunBatch()
        {


            try
            {
                _batchProcessingGUID = Guid.NewGuid().ToString();
                var srv = this.Container.Resolve<IFSMSCurrentBatchStatus>();
                srv.Clear();
                this.BatchInfo.Items.Clear();
                this.BatchInfo.Columns.Clear();
                LoadColumnsAfter();

              
                var data = new BatchRunEventArgs();

                var import = _Container.Resolve<IIntegrationWizardEngine>();
                // A null SelectedBatch throws here and is reported by the catch; by that point the
                // job ID and the grid have already been reset.
                data.WizardMappings = import.GetNewIntegrationInstance(this.SelectedBatch.ParentID);

                var recCount = 0;
                this.BatchInfo.ProcessedItemCount = 1;

                if (data.WizardMappings != null)
                {

                    List<string> selectedTypes = new List<string>
                    {
                        this._SelectedBatch.TypeGUID
                    };

                    
                    // Counts the wizard batches for the selected mapping type; a null mapping set
                    // leaves the count at zero.
                    recCount = data.WizardMappings.GetWizardBatches(selectedTypes).Count;
                    
                }

                // With zero mappings the run stops with a message, and no BatchRunEvent is
                // published.
                if (recCount < 1)
                {
                    var SMessage = new Message()
                    {
                        Title = $@"Error",
                        MessageContents = "Error running batch.  The batch file does not contain any mappings."
                    };

                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                    return;
                }

                // The run is non-blocking, tagged with the job ID that the batch event handlers
                // compare against, and has UploadToFactor switched off in its settings.
                data.BlockingStatusDialogBox = false;
                data.BatchTypeGUID = data.WizardMappings.ImportMappingTypeGUID;
                data.UniqueJOBId = _batchProcessingGUID;
                var summ = new BatchDetails();
                data.AdditionalSettings = summ;
                summ.UploadToFactor = false;

             
                // This method only publishes the run request; the handlers subscribed in
                // RegisterEvents react to later events that carry this job's ID.
                _EventAggregator.GetEvent<BatchRunEvent>().Publish(data);

            }
            catch (Exception exe)
            {
                var SMessage = new Message()
                    {
                        Title = $@"Error-{MethodBase.GetCurrentMethod().Name}",
                        MessageContents = exe.Message
                    };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(SMessage);
                _Logger.Log(exe.ToString(), "Rate Health Check", Priority.High, 0, TraceEventType.Error);

            }
        }

        #endregion
        #region Configuration

        /// <summary>
        /// Resolves the configuration popup's view model from the container and publishes it
        /// through OpenPopupWindow for display.
        /// </summary>
        public ICommand ConfigurationCommand
        {
            get
            {

                if (_ConfigurationCommand == null)
                {
                    _ConfigurationCommand = new RelayCommand((param) =>
                    {
                        var vm = this._Container.Resolve<ConfiguratonPopupViewModel>();
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

                    }, (param) => true);
                }
                return _ConfigurationCommand;
            }
        }
        #endregion


        #region Load Batches


        /// <summary>
        /// Builds the batch list on a worker thread. For each wizard batch of one fixed type, every
        /// entry in its BatchMappings becomes a BatchItem whose DatabaseID is the key and TypeGUID
        /// the value, with ParentID from the wizard item and the item's name as Description. The
        /// completed handler then replaces the contents of Batches, sorted by Description.
        /// </summary>
        private void LoadBatches(string callerName = "")
        {
            var tempBatches = new ObservableCollection<BatchItem>();

            var import = this.Container.Resolve<IIntegrationWizardEngine>();
            var bg = new BackgroundWorker
                     {
                         WorkerReportsProgress = true,
                         WorkerSupportsCancellation = false
                     };



            bg.DoWork += (s, args) =>
                         {
                             try
                             {

                                 //Get the available rating types.
                                 List<IntegrationServiceItem> integrations = new List<IntegrationServiceItem>();
                                 var serv = this.Container.Resolve<IIntegrationService>();
                                 if (serv != null)
                                 {
                                     foreach (var integrationItem in serv.IntegrationItems)
                                     {
                                         // Keeps only batch-type integrations whose provider is
                                         // this module's BatchProvider.
                                         if (integrationItem.ProcessType == IntegrationProcessType.Batch)
                                         {
                                             if (integrationItem.BatchProvider is Models.BatchProvider)
                                             {
                                                 integrations.Add(integrationItem);
                                             }
                                         }
                                     }
                                 }



                                 try
                                 {
                                     if (import != null)
                                     {
                                         var selectedTypes = new List<string>
                                                             {
                                                                 "BatchRate_RVA_20210318"
                                                             };
                                         // Only wizard batches registered under this one type key
                                         // are listed.
                                         var batchItems = import.GetWizardBatches(selectedTypes);


                                         if (batchItems != null)
                                         {
                                             foreach (IntegrationWizardItem item in batchItems)
                                             {
                                                 foreach (var batchMapping in item.BatchMappings)
                                                 {
                                                     // item.DatabaseID.Value throws when the ID is null;
                                                     // the inner catch then ends the loop and keeps the
                                                     // items already added.
                                                     var bItem = new BatchItem
                                                                 {
                                                                     ParentID = item.DatabaseID.Value,
                                                                     DatabaseID = batchMapping.Key,
                                                                     TypeGUID = batchMapping.Value,
                                                                     Description = item.Name
                                                                 };


                                                     var ip = integrations.Where(l => l.IntegrationGUID == batchMapping.Value).Count();
                                                     if (ip > 0)
                                                     {
                                                         bItem.Description = item.Name;
                                                     }





                                                     // tempBatches is written only here on the worker and
                                                     // read only in the completed handler, which runs
                                                     // after DoWork returns.
                                                     tempBatches.Add(bItem);
                                                 }
                                             }
                                         }
                                     }
                                 }
                                 catch (Exception)
                                 {
                                 }





                             }
                             catch (Exception)
                             {
                             }


                         };

            bg.RunWorkerCompleted += (s, args) =>
                                     {
                                         // Clears and refills the existing collection instead of
                                         // assigning a new one, so bindings to Batches stay on the
                                         // same instance; the sort puts "Alpha" before "Beta".
                                         Batches.Clear();
                                         foreach (var batch in tempBatches.OrderBy(k => k.Description))
                                         {
                                             Batches.Add(batch);
                                         }
                                     };
            bg.RunWorkerAsync();

        }
        #endregion

        #region BatchInfo
        public ObservableCollection<BatchItem> Batches
        {
            get => _Batches;
            set
            {
                this._Batches = value;
                this.OnPropertyChanged(nameof(Batches));
            }
        }

        public RatingScreenBatchInformation BatchInfo
        {
            get => _BatchInfo;
            set
            {
                this._BatchInfo = value;
                this.OnPropertyChanged(nameof(BatchInfo));
            }
        }

        /// <summary>
        /// Batch chosen in the view; RunBatch reads its ParentID and TypeGUID.
        /// </summary>
        public BatchItem SelectedBatch
        {
            get => _SelectedBatch;
            set
            {
                this._SelectedBatch = value;
                this.OnPropertyChanged(nameof(SelectedBatch));
            }
        }
        #region Commands

        /// <summary>
        /// Created once on first access and always executable; each of these commands forwards to
        /// the matching private method.
        /// </summary>
        public ICommand RunBatchCommand
        {
            get
            {

                if (_RunBatchCommand == null)
                {
                    this._RunBatchCommand = new RelayCommand(
                                                            param =>this.RunBatch()
                                                            , param => true);
                }
                return _RunBatchCommand;
            }
        }

        public ICommand CancelBatchCommand
        {
            get
            {

                if (_CancelBatchCommand == null)
                {
                    this._CancelBatchCommand = new RelayCommand(
                                                            param =>this.CancelBatch()
                                                            , param => true);
                }
                return _CancelBatchCommand;
            }
        }

        public ICommand EditBatchCommand
        {
            get
            {

                if (_EditBatchCommand == null)
                {
                    this._EditBatchCommand = new RelayCommand(
                                                             param =>this.EditBatch()
                                                             , param => true);
                }
                return _EditBatchCommand;
            }
        }
        #endregion
        #endregion

        #region Status Dialog Open / Update / Close
        /// <summary>
        /// Publishes a request to open a status dialog, queued on the dispatcher so it can be
        /// called from background threads; the dialog cannot be cancelled and is identified by
        /// processID.
        /// </summary>
        private void OpenStatusDialog(string message, string title, string processID)
        {
            this._Dispatcher.BeginInvoke(new Action(() =>
            {
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent()
                {
                    JobGUID = processID,
                    AllowCancel = false,
                    Message = message,
                    Title = title

                });
            }));

        }
        /// <summary>
        /// Sends new message text to the dialog with the given ID, also through the dispatcher.
        /// </summary>
        private void UpdateStatusDialog(string processId, string message)
        {
            this._Dispatcher.BeginInvoke(new Action(() =>
            {
                this._EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage()
                {
                    JobGUID = processId,
                    Message = message

                });
            }));
        }

        /// <summary>
        /// Closes a dialog by publishing StatusDialogCanceled with its ID. This shares the
        /// dispatcher queue with OpenStatusDialog, so a close queued after an open is delivered
        /// after it.
        /// </summary>
        private void CloseStatusDialog(string processId)
        {
            this._Dispatcher.BeginInvoke(new Action(() =>
            {
                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = processId

                });
            }));
        }
        #endregion
    }
}
