/*
 * Runs a large batch job over a local batch database: depending on the job flags it rates
 * shipments, verifies addresses, uploads or deletes list-manager references, or tracks shipments
 * and can download signature proofs. ProcessDatabase opens the database, resolves the web-service
 * providers, and then pulls pages of rows one page at a time. Each row of a page goes through a
 * Parallel.ForEach capped at ThreadCount, and every result is pushed onto a concurrent queue. One
 * background task started by StartWriteBackTask drains that queue and writes each result back
 * through the IDataLayer, so service calls and database writes run on different threads. The
 * shared _Cancel flag stops both sides, and progress is published through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Accounts;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.IO;

using PriraVik.LargeBatch.DataHelper;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.LargeBatch.Models;

using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.LargeBatch.Events;
using System.Collections.Concurrent;
using PriraVik.Client.Infrastructure.Events;

using PriraVik.LargeBatch.BusinessObjects.SALM;
using PriraVik.LargeBatch.BusinessObjects.Services;



#pragma warning disable
namespace PriraVik.Desktop.LargeBatch.Services
{
    /// <summary>
    /// One instance runs at most one job at a time. _Processing is the guard, and the same queue
    /// and write-back task are reused from one run to the next.
    /// </summary>
    public class LargeBatchService : IDatabaseService, IDisposable
    {
        /// <summary>
        /// Backing field for ThreadCount, which is the MaxDegreeOfParallelism of every per-page
        /// Parallel.ForEach. The constructor sets it to 5.
        /// </summary>
        private int _ThreadCount;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        //Worker Queue
        private ConcurrentQueue<List<object>> _WorkerQueue;

        #region Services
        /// <summary>
        /// The current sender, resolved in ResolveServices. Rating takes the account number and
        /// name from it, and also its address whenever a request has no sender postal code.
        /// </summary>
        private Sender _sender;
        /// <summary>
        /// Assigned at the start of each run in ProcessDatabase and null before the first run. This
        /// is why Dispose, DatabasePath and UpdateJobStatus check it before use.
        /// </summary>
        private IDataLayer _database;
        /// <summary>
        /// Loaded once per run. Its Rate, AddressChecker and ListManager flags pick the job type in
        /// that order of priority, and Details and SPOD shape tracking calls.
        /// </summary>
        private JobData _jobData;
        private WSSettings _webServiceSettings;
        private ITrackShipment _trackService;
        private IDownloadSPOD _SPODService;
        private ICheckAddress _AddressCheckService;
        private IRate _RateService;
        private IListManagerService _ListManagerService;
        #endregion

        /// <summary>
        /// Period, counted in processed rows, at which databaseCloseOverThreshold closes and
        /// reopens the connection. With 15000, a check made at _Processed 15003 gives a remainder
        /// of 3, which is below 5, so a cycle runs; at 15100 the remainder is 100, so nothing
        /// happens.
        /// </summary>
        public int _DatabaseCloseRate = 15000;
        
        /// <summary>
        /// The setter takes its own method name, "set_ThreadCount", and drops the first four
        /// characters to pass "ThreadCount". OnPropertyChanged has an empty body, so no
        /// notification goes anywhere.
        /// </summary>
        public int ThreadCount { get { return _ThreadCount; } set { _ThreadCount = value; OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4)); } }

        /// <summary>
        /// Has no body, so calls to it have no effect.
        /// </summary>
        private void OnPropertyChanged(string s)
        {

        }

        /// <summary>
        /// Providers are not resolved here. ResolveServices needs the job data of a run, so the
        /// providers are resolved inside ProcessDatabase once that data is loaded.
        /// </summary>
        public LargeBatchService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            // Created before anything else, so AddItemToWorkerQueue, Cancel, Dispose and Exit
            // never see a null queue.
            _WorkerQueue = new ConcurrentQueue<List<object>>();
            ThreadCount = 5;
            
            this._EventAggregator = eventaggregator;

            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // Exit runs when the application announces shutdown. Dispose removes this
            // subscription.
            this._EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(Exit);

        }

        /// <summary>
        /// Cancel(true) already blocks until the queue is empty. With _Cancel set, ProcessQueue
        /// discards what it dequeues instead of writing it, so the remaining results are dropped
        /// rather than saved. The connection is closed only after that.
        /// </summary>
        public void Dispose()
        {
            Log("Disposing of job");
            this.Cancel(true);
            this._EventAggregator.GetEvent<ExitApplicationNotification>().Unsubscribe(Exit);

            while (_WorkerQueue.Count > 0) System.Threading.Thread.Sleep(10);
            if (_database != null) _database.CloseConnection();
        }
        /// <summary>
        /// Every log entry goes to the "Large Batch" category at Medium priority as Information.
        /// </summary>
        private void Log(string msg)
        {
            _Logger.Log(msg, "Large Batch", Priority.Medium, 0, TraceEventType.Information);
        }
        /// <summary>
        /// Results produced after a cancel are dropped here, so they never reach the write-back
        /// task. The catch paths in ProcessRateJob and ProcessAddress enqueue directly but make the
        /// same _Cancel check first.
        /// </summary>
        private void AddItemToWorkerQueue(List<object> o)
        {
            if (_Cancel || _WorkerQueue == null) return;
            _WorkerQueue.Enqueue(o);
        }
        private System.Threading.CancellationTokenSource TaskCanceller { get; set; }
        /// <summary>
        /// The single consumer of _WorkerQueue. It runs ProcessQueue.
        /// </summary>
        private Task _WriteBackTask;
        /// <summary>
        /// A new consumer starts only when there is none or the previous one has finished. A later
        /// run therefore does not start a second task beside one that is still draining.
        /// </summary>
        private void StartWriteBackTask()
        {
            if (_WriteBackTask == null || _WriteBackTask.IsCanceled || _WriteBackTask.IsCompleted || _WriteBackTask.IsFaulted)
                _WriteBackTask = Task.Run(() => ProcessQueue());
        }
        /// <summary>
        /// Sets both stop flags, then blocks the caller and polls every 200 ms until the queue is
        /// empty. The loops in ProcessDatabase call Cancel(false) when the first page is empty.
        /// That also sets _cancelPressed, so the retry loop ends after the current pass.
        /// </summary>
        public void Cancel(bool pressed)
        {
            System.Diagnostics.Debug.WriteLine("Cancel LGB Write Back Worker");
            // _cancelPressed keeps ProcessDatabase from clearing _Cancel on its next attempt and
            // makes that attempt the last one.
            _cancelPressed = true;
            _Cancel = true;
            this.UpdateMessage("Canceling Batch… Please Wait…");
            // With _Cancel set, ProcessQueue only dequeues and discards, so this wait ends once
            // the consumer has emptied the queue.
            databaseSleepWhileJobsArePending(1, "Canceling Batch… Waiting for writeback to complete.");
            // ProcessQueue publishes the same event when it exits with an empty queue, so
            // subscribers can receive it from both places.
            if (_WorkerQueue.Count == 0 && _Cancel && _database != null)
            {
                this._EventAggregator.GetEvent<LargeBatchCanceledOrCompletedEvent>().Publish(new LargeBatchCanceledPayload() { DatabasePath = _database.DatabasePath });
            }
        }
        /// <summary>
        /// Must run after _jobData is loaded, because the test-account check reads _jobData.Rate.
        /// Each exception thrown here is caught in ProcessDatabase and rethrown with the "Large
        /// Batch Service Error" prefix.
        /// </summary>
        private void ResolveServices()
        {
            // These settings are passed on every track and SPOD call.
            this._webServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(_Container);
            var transactionStore = _Container.Resolve<ITransactionStore>();
            if (transactionStore == null)
            {
                throw new Exception("The Transaction Store is missing, please verify the module is in the framework.");                
            }
            // The transaction store returns an object keyed by interface type, and each result is
            // cast to that interface.
            this._trackService = (ITrackShipment)transactionStore.ResolveTransacationProvider(typeof(ITrackShipment));
            if(this._trackService == null)
            {
                throw new Exception("The tracking module is missing, please verify the module is in the framework.");
            }
            this._SPODService = (IDownloadSPOD)transactionStore.ResolveTransacationProvider(typeof(IDownloadSPOD));
            if(this._SPODService == null)
            {
                throw new Exception("The tracking module is missing, please verify the module is in the framework.");
            }
            this._RateService = (IRate)transactionStore.ResolveTransacationProvider(typeof(IRate));
            if (this._RateService == null)
            {
                throw new Exception("The rating module is missing, please verify the module is in the framework.");
            }
            this._AddressCheckService = (ICheckAddress)transactionStore.ResolveTransacationProvider(typeof(ICheckAddress));
            if (this._AddressCheckService == null)
            {
                throw new Exception("The address checker module is missing, please verify the module is in the framework.");
            }
            this._ListManagerService = (IListManagerService)transactionStore.ResolveTransacationProvider(typeof(IListManagerService));
            var currentSenderFetch = _Container.Resolve<ICurrentSender>();
            this._sender = currentSenderFetch.CurrentSender;
            // A meter on the test server is allowed only for rating jobs. Every other job type
            // stops here before any row is fetched.
            if (this._sender.WebServicesMeter.Server == ServerType.Test && !_jobData.Rate)
            {
                throw new Exception("Batch processing is not supported on a test account");
            }
        }
        #region database Methods 
        /// <summary>
        /// Acts as backpressure: it blocks the producer until the write-back task has drained the
        /// queue, and republishes msg on every poll. The poll interval is _dbDumpWaitTime times j:
        /// 200 ms for j=1, 1000 ms for j=5, and 2000 ms for j=10.
        /// </summary>
        private void databaseSleepWhileJobsArePending(int j, string msg = "Sleeping so the database can catch up...")
        {
            while (_WorkerQueue.Count > 0)
            {
                UpdateMessage(msg);
                System.Threading.Thread.Sleep(_dbDumpWaitTime * j);
            }
        }
        /// <summary>
        /// While true, ProcessQueue skips dequeuing, so no write is attempted while the connection
        /// is closed for the buffer cycle.
        /// </summary>
        bool _databaseIsSleeping = false;
        /// <summary>
        /// Runs only when _Processed modulo _DatabaseCloseRate is 0 to 4. For example, with a rate
        /// of 15000, 30002 triggers a cycle and 30050 does not. Callers first wait for the queue to
        /// empty, so no writes are pending when the connection closes.
        /// </summary>
        private void databaseCloseOverThreshold()
        {
            if (_Processed % _DatabaseCloseRate < 5)
            {
                UpdateMessage("Database sleep being performed for clean buffer...");
                _databaseIsSleeping = true;
                System.Threading.Thread.Sleep(200);
                // Closes first so that GC.Collect can reclaim what the connection held. The two
                // sleeps, 200 ms before and 1000 ms after, pause before closing and before
                // reopening.
                _database.CloseConnection();
                GC.Collect();
                System.Threading.Thread.Sleep(1000);
                _database.Open();
                _databaseIsSleeping = false;
                UpdateMessage("Database sleep completed...");
            }
        }

        /// <summary>
        /// Repeats the same page loop used by the other job types: fetch up to _batchCount rows,
        /// process them in parallel, wait for the write-back to finish, then fetch again. The loop
        /// ends only when a fetch returns no rows. It relies on rows written back from the previous
        /// page no longer being returned.
        /// </summary>
        private void ProcessRateDatabase()
        {
            var _job = _database.GetRating(_batchCount);

            _RecordCount = _database.RecordRateCount();
            _ProcessedAlready = _database.RecordRateProcessed();
            // Only the rating path zeroes _Processed here. The other paths keep the value that
            // ProcessDatabase zeroed at the start of the attempt.
            _Processed = 0;
            UpdateJobStatus();
            // An empty first page cancels the whole run rather than just ending this pass.
            if(_job.Count == 0)
            {
                Cancel(false);
            }
            while (_job.Count > 0 && !_Cancel)
            {
                //Parallel Processing
                ProcessNextTopRateRequest(_job);
                this.UpdateMessage("Process next batch of: " + _batchCount.ToString());
                // Waits for the previous page to be written before refetching, so the same rows
                // are not returned and sent again.
                databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");
               
                databaseCloseOverThreshold();
                 

                // On cancel the list is cleared, so the loop condition fails and no further fetch
                // is made.
                if (!_Cancel)
                    _job = _database.GetRating(_batchCount);
                else _job.Clear();
                UpdateJobStatus();

            }
        }
        /// <summary>
        /// Address-verification version of the page loop; it has the same empty-first-page cancel
        /// and the same wait before each refetch.
        /// </summary>
        private void processAVDatabase()
        {
            var _job = _database.GetAV(_batchCount);
            _RecordCount = _database.RecordCountAV();
            _ProcessedAlready = _database.RecordProcessedAV();
            UpdateJobStatus();
            if (_job.Count == 0)
            {
                Cancel(false);
            }
            UpdateJobStatus();
            while (_job.Count > 0 && !_Cancel)
            {
                //Parallel Processing
                ProcessNextTopAddress(_job);
                this.UpdateMessage("Process next batch of: " + _batchCount.ToString());
                databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");
               
                databaseCloseOverThreshold();

                if (!_Cancel)
                    _job = _database.GetAV(_batchCount);
                else _job.Clear();
                
                UpdateJobStatus();

            }
        }
        /// <summary>
        /// Tracking version of the page loop. Each row can produce several replies, which
        /// ProcessQueue writes as one group.
        /// </summary>
        private void processtrackDatabase()
        {
            var _job = _database.GetTracking(_batchCount);
            _RecordCount = _database.RecordCount();
            _ProcessedAlready = _database.RecordProcessed();
            UpdateJobStatus();
            if (_job.Count == 0)
            {
                Cancel(false);
            }
            UpdateJobStatus();
            while (_job.Count > 0 && !_Cancel)
            {
                //Parallel Processing
                ProcessNextTopShipments(_job);
                this.UpdateMessage("Process next batch of: " + _batchCount.ToString());
                databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");
                
                databaseCloseOverThreshold();

                if (!_Cancel)
                    _job = _database.GetTracking(_batchCount);
                else _job.Clear();
                
                UpdateJobStatus();

            }
        }

        /// <summary>
        /// Runs two phases. Rows with status "U" are uploaded first, and only after that loop ends
        /// are the delete rows processed. An empty first page does not cancel here, unlike the
        /// other job types.
        /// </summary>
        private void ProcessListManagerDatabase()
        {
            var references = _database.GetListManager(_batchCount, "U");
            _RecordCount = _database.RecordCountListManager();
            _ProcessedAlready = _database.RecordsProcessedListManager();
            UpdateJobStatus();
            Log("Begin ProcessListManagerDatabase - Batch Count = " + references.Count.ToString());
            while (references.Count > 0 && !_Cancel)
            {
                ProcessNextTopListManager(references);

                this.UpdateMessage("Process next batch of: " + _batchCount.ToString());
                databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");

                databaseCloseOverThreshold();

                if (!_Cancel)
                    references = _database.GetListManager(_batchCount, "U");
                else references.Clear();

                UpdateJobStatus();
            }

            // ProcessListManagerRequest deletes any reference whose status is not "U", so the rows
            // fetched here go to DeleteReference.
            var deleteReferences = _database.GetListManagerDeletes(_batchCount);
            while (deleteReferences.Count > 0 && !_Cancel)
            {
                ProcessNextTopListManager(deleteReferences);

                this.UpdateMessage("Process next batch of: " + _batchCount.ToString());
                databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");

                databaseCloseOverThreshold();

                if (!_Cancel)
                    deleteReferences = _database.GetListManagerDeletes(_batchCount);
                else deleteReferences.Clear();
                UpdateJobStatus();
            }
            // These two calls sit outside both loops, so they also run after a cancel.
            _database.DeleteListManagerReferences();
            _database.ClearListManager();

        }
        /// <summary>
        /// Becomes true once ProcessDatabase has opened a database.
        /// </summary>
        public bool ProcessingDatabase { get; private set; }
        /// <summary>
        /// Runs a whole job on the caller's thread and blocks until it ends. The order of steps
        /// matters: counters and _Cancel are reset before the write-back task starts, and _jobData
        /// is loaded before ResolveServices. Any exception is held in pending until the run's flags
        /// are cleaned up, then rethrown wrapped.
        /// </summary>
        public void ProcessDatabase(IDataLayer database)
        {
            // Holds a failure so the cleanup after the try block runs before the wrapped exception
            // is thrown.
            Exception pending = null;
            // Set only after the busy check passes. A rejected second call therefore does not
            // clear _Processing or _Cancel for the job that is already running.
            bool ownsRun = false;
            try
            {
                // The passed database is opened before the busy check, so even a rejected call has
                // opened it.
                database.Open();
                ProcessingDatabase = true;
                // _Processing is cleared at the end of a run, or when this run fails.
                if (_Processing) throw new Exception("Can not process request.  Processing another request at this time.");
                ownsRun = true;
                _cancelPressed = false;

                _Cancel = false;
                _Processed = 0;
                _Errors = 0;
                this._RecordCount = 0;
                this._ProcessedAlready = 0;
                this._AverageTime = 0;

                // Started after _Cancel is cleared. ProcessQueue loops only while _Cancel is false
                // or items remain, so a consumer started with _Cancel still true from a previous
                // run would exit at once.
                this.StartWriteBackTask();

                // Base time for the average seconds per row and for TimeSpent in status updates.
                this._Start = DateTime.Now;
            
                _Processing = true;
                this._database = database;
                this._database.UpdateDate();
                // The job flags decide both which providers ResolveServices checks and which
                // branch below runs.
                this._jobData = this._database.GetJobData();
                ResolveServices();

                // Allows up to three passes. A pass is repeated only when the processed count
                // still differs from the record count; attemps = 5 is how the loop is ended early.
                // For example, if pass 1 leaves 10 of 500 rows unprocessed, a second pass runs
                // after a database cycle and a 1 s pause.
                int attemps = 0;
                while (attemps < 3)
                {
                    attemps++;
                    // A cancel that did not come through _cancelPressed, such as from Exit, is
                    // undone here so the next pass can run. A pressed cancel keeps _Cancel set and
                    // makes this the final pass, in which the page loops only refresh the counts.
                    if (!_cancelPressed)
                    {
                        _Cancel = false;
                    }
                    else
                    {
                        attemps = 5;
                    }
                    _Processed = 0;
                    _Errors = 0;
                    this._RecordCount = 0;
                    this._ProcessedAlready = 0;
                    this._AverageTime = 0;
                    UpdateJobStatus();

                    // Only one job type runs per pass. Rate wins over AddressChecker, which wins
                    // over ListManager, and tracking is the fallback when no flag is set.
                    if (this._jobData.Rate)
                    {
                        _RecordCount = _database.RecordRateCount();
                        _ProcessedAlready = _database.RecordRateProcessed();
                        UpdateJobStatus();
                        ProcessRateDatabase();
                        // Drains the queue so the counts read right after it include every row
                        // written in this pass.
                        databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");
                        _RecordCount = _database.RecordRateCount();
                        _ProcessedAlready = _database.RecordRateProcessed();
                        UpdateJobStatus();
                    }
                    else if (_jobData.AddressChecker)
                    {
                        _RecordCount = _database.RecordCountAV();
                        _ProcessedAlready = _database.RecordProcessedAV();
                        UpdateJobStatus();
                        processAVDatabase();
                        databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");
                        _RecordCount = _database.RecordCountAV();
                        _ProcessedAlready = _database.RecordProcessedAV();
                        UpdateJobStatus();
                    }
                    else if (_jobData.ListManager)
                    {
                        _RecordCount = _database.RecordCountListManager();
                        _ProcessedAlready = _database.RecordsProcessedListManager();
                        UpdateJobStatus();
                        Log("ProcessDatabase - RecordCount = " + _RecordCount.ToString());

                        ProcessListManagerDatabase();
                        databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");
                        _RecordCount = _database.RecordCountListManager();
                        _ProcessedAlready = _database.RecordsProcessedListManager();
                        UpdateJobStatus();
                    }
                    else
                    {
                        _RecordCount = _database.RecordCount();
                        _ProcessedAlready = _database.RecordProcessed();
                        UpdateJobStatus();
                        processtrackDatabase();
                        databaseSleepWhileJobsArePending(5, "Sleeping so the database can catch up...");
                        _RecordCount = _database.RecordCount();
                        _ProcessedAlready = _database.RecordProcessed();
                        UpdateJobStatus();
                    }

                    // Equal counts mean every row has been processed, so no retry is needed.
                    if (_RecordCount == _ProcessedAlready)
                    {
                        attemps = 5;
                    }
                    else
                    {
                        // Gives the database a buffer cycle, when the threshold matches, before
                        // the failed rows are fetched again.
                        databaseCloseOverThreshold();
                        UpdateMessage("Not all records were updated.  Reprocessing database...");
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                
                // Reports one processed transaction event per run carrying the final record count.
                // It is also sent after a cancel, provided nothing threw.
                TransactionEventArgs tArgs = new TransactionEventArgs()
                {
                    TransacationSource = "WSDL",
                    Transacation = string.Empty,
                    TransacationType = TransacationType.Processed,
                    Server = string.Empty
                };
                tArgs.ReportingServiceData.ModuleName = "Large Batch";
                tArgs.ReportingServiceData.Count = this._RecordCount;
                tArgs.ReportingServiceData.IsEnabled = true;
                _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(tArgs);
                

                // A final drain with 2 s polls before the run is marked finished.
                databaseSleepWhileJobsArePending(10, "Sleeping so the database can catch up...");
                // Setting _Cancel ends ProcessQueue once the queue is empty, and ProcessQueue then
                // publishes the completed event.
                _Cancel = true;
                // Frees the busy guard so the next ProcessDatabase call is accepted.
                _Processing = false;
                System.Diagnostics.Debug.WriteLine("LGB Process Completed");
            }
            catch (Exception o)
            {
                System.Diagnostics.Debug.WriteLine("LGB Process Error: " + o.Message);
                pending = o;
                // Only the call that passed the busy check resets the shared flags.
                if (ownsRun)
                {
                    _Cancel = true;
                    _Processing = false;
                }
            }
            ProcessingDatabase = true;
            // The original exception is kept as InnerException, and its message is repeated after
            // the prefix.
            if (pending != null) throw new Exception("Large Batch Service Error: " + pending.Message, pending);
        }
        
        /// <summary>
        /// Sends the overall progress: Processed adds the rows found done at fetch time to the rows
        /// counted in this pass. It is called concurrently from worker threads. If the payload's
        /// Remaining falls below -500 while records exist, the run cancels itself, and nothing is
        /// published once _Cancel is set.
        /// </summary>
        private void UpdateJobStatus()
        {
            var updateEvent = new UpdateCount() { Records = _RecordCount, Processed = _ProcessedAlready + _Processed, AverageSpeed = _AverageTime, DatabaseBeingUpdatedPath = _database?.DatabasePath };
            if (updateEvent.Remaining < -500 && _RecordCount > 0)
                Cancel(true);
            if (!_Cancel) _EventAggregator.GetEvent<UpdateCountEvent>().Publish(updateEvent);
        }
        /// <summary>
        /// Incremented with Interlocked by the worker threads, and read directly for the average
        /// and the status messages.
        /// </summary>
        private int _Processed = 0;
        /// <summary>
        /// Incremented only by ProcessTrackJob when the first reply of a row has Error set, and
        /// zeroed at each pass.
        /// </summary>
        int _Errors = 0;
        /// <summary>
        /// The busy guard checked and set by ProcessDatabase.
        /// </summary>
        bool _Processing = false;
        
        /// <summary>
        /// Maximum rows fetched per page. It is also the count shown in the "Process next batch"
        /// message.
        /// </summary>
        private int _batchCount = 100;
        /// <summary>
        /// Base poll interval in milliseconds, multiplied by the factor passed to
        /// databaseSleepWhileJobsArePending.
        /// </summary>
        private int _dbDumpWaitTime = 200;
        /// <summary>
        /// A plain bool shared by the page loops, every worker and the write-back task. Each of
        /// them checks it before doing more work.
        /// </summary>
        bool _Cancel = false;
        /// <summary>
        /// Starts empty and is passed as the job identifier to track and SPOD calls and to status
        /// payloads.
        /// </summary>
        string jobID = "";
        DateTime _Start;
        private int _RecordCount = 0;
        private int _ProcessedAlready = 0;
        private double _AverageTime = 0;
        /// <summary>
        /// Set by Cancel and CancelImmediately. ProcessDatabase reads it to stop retrying.
        /// </summary>
        bool _cancelPressed = false;
        #endregion
        #region Processing Methods
        /// <summary>
        /// Returns only after every row of the page has been handled, with at most ThreadCount
        /// calls to ProcessTrackJob running at once.
        /// </summary>
        private void ProcessNextTopShipments(List<TrackData> trackingNos)
        {
            if (_Cancel) return;
            ParallelLoopResult result = Parallel.ForEach(trackingNos, new ParallelOptions { MaxDegreeOfParallelism = ThreadCount }, trackingJob =>
            {
                ProcessTrackJob(trackingJob);
            });
        }
        /// <summary>
        /// Runs each reference of the page on up to ThreadCount threads and returns when all are
        /// done.
        /// </summary>
        private void ProcessNextTopListManager(List<SALMReference> references)
        {
            if (_Cancel) return;
            Log("Begin ProcessNextTopListManager");
            ParallelLoopResult result = Parallel.ForEach(references, new ParallelOptions { MaxDegreeOfParallelism = ThreadCount }, referenceUploadJob =>
             {
                 ProcessListManagerRequest(referenceUploadJob);
             });
        }
        /// <summary>
        /// Here the status match ignores case, so "u" also uploads. ProcessQueue compares the
        /// status with "U" exactly when it chooses the status to write back.
        /// </summary>
        private void ProcessListManagerRequest(PriraVik.LargeBatch.BusinessObjects.SALM.Reference reference)
        {
            try
            {
                if (_Cancel) return;
                ListManagerData replyData = new ListManagerData();
                if (reference.Status.ToUpper() == "U")
                    replyData = this._ListManagerService.UploadReference(reference);
                else
                    replyData = this._ListManagerService.DeleteReference(reference.ReferenceID);

                // The average is elapsed milliseconds divided by rows and then by 1000, which
                // gives seconds per row. For example, 120000 ms over 400 rows gives 0.3.
                System.Threading.Interlocked.Increment(ref _Processed);
                double av = (DateTime.Now - _Start).TotalMilliseconds / (this._Processed) / 1000.0;
                System.Threading.Interlocked.Exchange(ref _AverageTime, av);
                List<object> item = new List<object>();
                item.Add(replyData);
                AddItemToWorkerQueue(item);
                if (_Cancel) return;
                UpdateJobStatus();
            }
            catch (Exception ex)
            {
                Log(ex.Message);
                // A failed reference is queued with ErrorFlag set so the writer still updates its
                // status and logs it to the error file. It is not counted in _Processed.
                AddItemToWorkerQueue(new List<object>() { new ListManagerData() { Reference = reference, ErrorFlag = true, ErrorMessage = ex.Message } });
            }
        }


        /// <summary>
        /// Address version of the parallel page step, calling ProcessAddress for each row.
        /// </summary>
        private void ProcessNextTopAddress(List<BatchAVReply> trackingNos)
        {
            if (_Cancel) return;
            ParallelLoopResult result = Parallel.ForEach(trackingNos, new ParallelOptions { MaxDegreeOfParallelism = ThreadCount }, trackingJob =>
            {
                ProcessAddress(trackingJob);
            });
        }
        /// <summary>
        /// Rating version of the parallel page step, calling ProcessRateJob for each row.
        /// </summary>
        private void ProcessNextTopRateRequest(List<RateRequest> trackingNos)
        {
            if (_Cancel) return;
            ParallelLoopResult result = Parallel.ForEach(trackingNos, new ParallelOptions { MaxDegreeOfParallelism = ThreadCount }, trackingJob =>
            {
                ProcessRateJob(trackingJob);
            });
        }
        /// <summary>
        /// Builds a Shipment from one request row and rates it through the rate provider, retrying
        /// once on a timeout. The row is marked Rated whether rating succeeds or fails, so it is
        /// written back either way, with the net charge or with the error text.
        /// </summary>
        private void ProcessRateJob(RateRequest rd)
        {
            if (_Cancel) return;
            try
            {
                this.UpdateMessage("Rating Row: " + rd.Index.ToString());
                Shipment _shipment = new Shipment();
                _shipment.Recipient.City = rd.Recipient.City;
                _shipment.Recipient.State = rd.Recipient.State;
                _shipment.Recipient.Zip = rd.Recipient.PostalCode;
                _shipment.Recipient.Country = rd.Recipient.Country;
                _shipment.Recipient.Residential = rd.Recipient.Residential;
                // An empty sender postal code means the request has no origin, so the current
                // sender's address is used. The account number always comes from the current
                // sender.
                if (string.IsNullOrEmpty(rd.Sender.PostalCode))
                {
                    _shipment.Sender.City = _sender.City;
                    _shipment.Sender.State = _sender.State;
                    _shipment.Sender.Zip = _sender.PostalCode;
                    _shipment.Sender.Country = _sender.Country;
                }
                else
                {
                    _shipment.Sender.City = rd.Sender.City;
                    _shipment.Sender.State = rd.Sender.State;
                    _shipment.Sender.Zip = rd.Sender.PostalCode;
                    _shipment.Sender.Country = rd.Sender.Country;
                }
                _shipment.Sender.AccountNumber = _sender.AccountNumber;
                _shipment.AdmissibilityPackageType = AdmissibilityPackageType.PKG;
                _shipment.PackageType = rd.PackageType;
                _shipment.DropOffType = DropOffTypes.RegularPickup;
                // A ship date older than one day before now is ignored, and the Shipment keeps its
                // own default.
                if (rd.ShipDate > DateTime.Now.AddDays(-1)) _shipment.ShipDate = rd.ShipDate;
                // A request with no package type is rated as an envelope.
                if (_shipment.PackageType == PackageTypes.NONE) _shipment.PackageType = PackageTypes.Envelope;

                // Each of the five boxes adds one package only if it is enabled. A request with
                // none enabled fails the count check below.
                Convert(rd.Box1, ref _shipment, rd);
                Convert(rd.Box2, ref _shipment, rd);
                Convert(rd.Box3, ref _shipment, rd);
                Convert(rd.Box4, ref _shipment, rd);
                Convert(rd.Box5, ref _shipment, rd);
                decimal totalDeclaredValue = new decimal();
                foreach (Package p in _shipment.Packages)
                    totalDeclaredValue += p.SpecialServices.DeclaredValue.Amount;
                // Throwing sends the row to the catch block, so it is written back with "Error: "
                // followed by this message.
                if (_shipment.Packages.Count < 1)
                    throw new Exception("Unable to rate shipment because 0 packages are added to the shipment.  Check the weight mapping.");
                // Reads the first package, which the check above guarantees exists. The customs
                // currency is set even when no customs amount applies.
                _shipment.International.TotalCustomsValue.Currency = _shipment.Packages[0].SpecialServices.DeclaredValue.Currency;
                // A customs amount is set for a cross-border shipment with a positive customs
                // value, or for a domestic shipment in any country other than US or CA. For
                // example, GB to GB takes the value, US to US does not, and US to CA with a value
                // of 0 does not.
                if ((_shipment.Sender.Country != _shipment.Recipient.Country && rd.SpecialService.TotalCustomsValue > 0)
                    || (_shipment.Sender.Country == _shipment.Recipient.Country && (_shipment.Sender.Country != "US" && _shipment.Sender.Country != "CA")))
                {
                    _shipment.International.TotalCustomsValue.Amount = rd.SpecialService.TotalCustomsValue;
                    _shipment.International.TotalCustomsValue.Currency = _shipment.Packages[0].SpecialServices.DeclaredValue.Currency;
                }
                _shipment.Service = rd.Service;
                _shipment.Payment = new Payment();
                _shipment.Payment.PaymentType = PaymentTypes.Sender;
                // COD is enabled with a fixed amount, not with an amount taken from the request.
                if (rd.SpecialService.COD == true)
                {
                    _shipment.SpecialService.COD.IsEnabled = true;
                    _shipment.SpecialService.COD.Amount = 1500;
                }
                if (rd.SpecialService.Saturday == true)
                {
                    _shipment.SpecialService.SaturdayDelivery.IsEnabled = true;
                }
                _shipment.SmartPost.EndorsementType = rd.SmartPost.EndorsementType;
                // The SmartPost service type is parsed by name from the requested service.
                // Enum.Parse throws if no member has that name, and the catch then records the
                // error on the row.
                if (_shipment.Service.ToString().ToUpper().Contains("SMARTPOST")) _shipment.SmartPost.ServiceType = (SmartPostServiceTypes)Enum.Parse(typeof(SmartPostServiceTypes), rd.Service.ToString());
                // Only the part before the first dash is kept, trimmed, so "ABC - label" becomes
                // "ABC".
                if (rd.SmartPost.HubID.Contains("-"))
                {
                    _shipment.SmartPost.HubID = rd.SmartPost.HubID.Split('-')[0].Trim();
                }
                else _shipment.SmartPost.HubID = rd.SmartPost.HubID;
                ShipmentReply reply = this._RateService.Rate(_shipment);
                // One retry after 200 ms, and only when the error messages mention a channel
                // timeout.
                if(reply.Error && reply.messages.Contains("channel timed out"))
                {
                    System.Threading.Thread.Sleep(200);
                    reply = this._RateService.Rate(_shipment);
                }
                rd.SenderAccount = _shipment.Sender.AccountNumber;
                rd.SenderID = _sender.Name;
                rd.Rated = true;
                if (reply.Error) rd.Error = reply.messages;
                else rd.NetCharge.Parse(reply.Charges.NetCharge);
                // A row finished after a cancel is neither queued nor counted, so it is left
                // unrated in the database.
                if (_Cancel) return;
                AddItemToWorkerQueue(new List<object>() { rd });
                System.Threading.Interlocked.Increment(ref _Processed);
                double av = (DateTime.Now - _Start).TotalMilliseconds / (this._Processed) / 1000.0;
                System.Threading.Interlocked.Exchange(ref _AverageTime, av);
                UpdateJobStatus();
      
             
            }
            catch (Exception ex)
            {
                // Account and name come from the current sender, because the shipment may not have
                // been filled in before the failure. The item goes straight onto the queue and is
                // counted, but the average and job status are not updated.
                rd.SenderAccount = _sender.AccountNumber;
                rd.SenderID = _sender.Name;
                rd.Rated = true;
                rd.Error = "Error: " + ex.Message;
                if (_Cancel) return;
                _WorkerQueue.Enqueue(new List<object>() { rd });
                System.Threading.Interlocked.Increment(ref _Processed);
                
            }
        }
        /// <summary>
        /// Adds one package for an enabled box. The dimensions are rounded with Math.Round's
        /// default midpoint-to-even rule, so 10.5 becomes 10 and 11.5 becomes 12. The weight is
        /// copied unrounded.
        /// </summary>
        private void Convert(Box b, ref Shipment shipment, RateRequest r)
        {
            if (b.Enabled == false) return;
            Package package = new Package();
            package.Dimensions = new PriraVik.BusinessObjects.Shipping.Dimensions();
            package.Dimensions.Length = Math.Round(b.Dimensions.Length, 0);
            package.Dimensions.Width = Math.Round(b.Dimensions.Width, 0);
            package.Dimensions.Height = Math.Round(b.Dimensions.Height, 0);
            package.Dimensions.MeasurementType = b.Dimensions.MeasurementType;
            package.NumberOfPackages = 1;
            package.PackageGroupDescription = "shipment";
            package.Weight = b.Weight.Weight;
            package.WeightType = b.Weight.Units;
            package.SpecialServices = new PackageSpecialServices();
            // A signature option is enabled only for a box with an explicit signature type.
            if (b.SignatureType != SignatureTypes.NONE)
            {
                package.SpecialServices.SignatureOptions.IsEnabled = true;
                package.SpecialServices.SignatureOptions.SignatureType = b.SignatureType;
            }
            // Dry ice is flagged with a fixed weight rather than a weight from the box.
            if (b.DryIce == true)
            {
                package.SpecialServices.DryIce.IsEnabled = true;
                package.SpecialServices.DryIce.Weight = 1;
            }
            // The declared value takes the request's currency. ProcessRateJob later copies the
            // first package's currency into the customs value.
            if (b.DeclaredValue > 0)
            {
                package.SpecialServices.DeclaredValue.Amount = b.DeclaredValue;
                package.SpecialServices.DeclaredValue.Currency = r.Currency;
            }
            // A hazmat box also enables hazardous materials at shipment level and adds one item to
            // this package.
            if (b.HazMat == true)
            {
                shipment.SpecialService.HazardousMaterials.IsEnabled = true;
                HazardousItem hItem = new HazardousItem();
                hItem.HazardousClass = "Test";
                hItem.ID = "Test";
                package.SpecialServices.HazardousMaterials.HazmatItems.Add(hItem);
            }
            package.SpecialServices.NonStandardPackage.IsEnabled = b.NonStandard;
            shipment.Packages.Add(package);
        }
        /// <summary>
        /// Tracks one row. All replies returned for it are queued together as a single list, so
        /// ProcessQueue can detect duplicate tracking numbers within the group. When the job asks
        /// for SPOD, each reply with an available signature proof is downloaded and saved as a PDF.
        /// </summary>
        private void ProcessTrackJob(TrackData td)
        {
            
            string trackIDMessage = "";
            try
            {
                
                if (_Cancel) return;
                TrackRequest trackRequest = new TrackRequest();
                trackRequest.Identifier = td.TrackingNumber;
                trackRequest.DetailScans = this._jobData.Details;
                var output = _trackService.Track(trackRequest, _Container, _Logger, _EventAggregator, _webServiceSettings, jobID);
                // The row is counted as soon as Track returns, before any SPOD download.
                System.Threading.Interlocked.Increment(ref _Processed);
                double av = (DateTime.Now - _Start).TotalMilliseconds / (this._Processed) / 1000.0;
                System.Threading.Interlocked.Exchange(ref _AverageTime, av);
                List<object> items = new List<object>();
                foreach (TrackReply reply in output) items.Add(reply);
                // All replies of one tracking number go onto the queue as one item.
                AddItemToWorkerQueue(items);
                // We need to get additional data
                if (_Cancel) return;
                if (output.Count > 0)
                {
                    this.UpdateMessage("Tracking Shipment: " + output[0].TrackingNumber);
                    // Only the first reply is checked for an error when counting.
                    if (output[0].Error) System.Threading.Interlocked.Increment(ref _Errors);
                    if (_jobData.SPOD)
                    {
                        this.UpdateMessage("Downloading SPOD: " + output[0].TrackingNumber);                        
                        // The request uses the row's tracking number, account and unique id, with
                        // the ship date taken from each reply.
                        foreach (var reply in output.Where(p => p.SignatureProofOfDelivery.Available))
                        {

                            try
                            {
                                var result = _SPODService.Download(
                                    new SPODRequest()
                                    {
                                        ShipDate = reply.ShipDate,
                                        ShipmentAccountorSPODGroupNumber = td.AccountNumber,
                                        TrackingNumber = td.TrackingNumber,
                                        UniqueIdentifier = td.UniqueId
                                    }
                                    , _Container, _Logger, _EventAggregator, _webServiceSettings, jobID);
                                // A null result means no file is written and nothing is recorded.
                                if (result != null)
                                {
                                    string reply_unique = "";
                                    if (!String.IsNullOrEmpty(reply.UniqueIdentifier))
                                        reply_unique = reply.UniqueIdentifier.Trim();
                                    // An empty tracking number in the result is replaced with the
                                    // row's own before the file name is built.
                                    if (result.TrackingNumber == "") result.TrackingNumber = td.TrackingNumber;
                                    // SPODPath is joined directly to the name, so it has to end
                                    // with a separator. For example, "C:\spod\" with tracking
                                    // "123" and unique id "A1" gives C:\spod\123__A1.PDF.
                                    string pPath = _jobData.SPODPath.Trim() + result.TrackingNumber.Trim() + "__" + reply_unique + ".PDF";
                                    // A file is written only when the download returned some
                                    // bytes.
                                    if (result.Letter != null && result.Letter.Length > 0)
                                    {
                                        try
                                        {
                                            // An existing file is replaced. If it cannot be
                                            // deleted, a counter is appended instead: name_1.PDF,
                                            // then name_2.PDF, until an unused name is found.
                                            if (File.Exists(pPath))
                                            {
                                                try
                                                {
                                                    File.Delete(pPath);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // the file is not deleteable, create another file
                                                    string nPath = pPath.Substring(0, pPath.Length - 4);
                                                    int iFileNameCounter = 0;
                                                    while (File.Exists(pPath))
                                                    {
                                                        iFileNameCounter++;
                                                        pPath = nPath + "_" + iFileNameCounter.ToString() + ".PDF";
                                                    }
                                                }
                                            }
                                            File.WriteAllBytes(pPath, result.Letter);
                                            // The bytes are released once written, and the file's
                                            // location is recorded on the result.
                                            result.Letter = new byte[0];
                                            result.Path = pPath;
                                        }
                                        catch (Exception ex)
                                        {
                                            // A save failure is recorded on the result rather than
                                            // thrown, so the remaining replies still get their
                                            // downloads.
                                            result.Message = result.Message + "\nError saving SPOD Letter: " + ex.Message.ToString();
                                            result.Error = true;
                                        }
                                        try
                                        {

                                            // Failures while changing the file's access rights are
                                            // ignored.
                                            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(pPath);

                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }
                                    if (result.Error)
                                    {
                                        // Appends the text of the Error flag, so the row's error
                                        // ends with "; SPOD Error: True".
                                        td.Error = td.Error + "; SPOD Error: " + result.Error.ToString();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed download for one reply is noted on that reply's
                                // message, and the loop moves on to the next reply.
                                reply.Message = (reply.Message + " SPOD Error: " + ex.Message).Trim();
                            }

                        } // ForEach, initiate SPOD download on each package

                    }
                }
                UpdateJobStatus();
            }
            catch (Exception ex)
            {
                // Any failure in tracking is swallowed, and the row is queued with the error so the
                // writer marks it failed. If Track itself threw, the row is not counted.
                trackIDMessage = ex.Message;
                td.Error = ex.Message;
                AddItemToWorkerQueue(new List<object>() { td });
            }
        }
        /// <summary>
        /// Validates the row before calling the service. Missing address lines, a missing postal
        /// code together with a missing state, or a missing country each produce an error reply
        /// without a call. For example, a row with Address1 "" and Address2 "" is written back as
        /// an error with no request made.
        /// </summary>
        private void ProcessAddress(BatchAVReply av)
        {
            if (_Cancel) return;
            try
            {
                this.UpdateMessage("Checking Row: " + av.RowIndex.ToString());

                if (_Cancel) return;
                AddressVerificationReply reply = new AddressVerificationReply();
                if (_Cancel) return;

                if (string.IsNullOrEmpty(av.Address1) && string.IsNullOrEmpty(av.Address2))
                {
                    reply.Error = true;
                    reply.Notifications.Add("Address 1 and 2 were empty.  Invalid request");
                }
                else if (string.IsNullOrEmpty(av.PostalCode) && string.IsNullOrEmpty(av.State))
                {
                    reply.Error = true;
                    reply.Notifications.Add("Postal Code and State were empty.  One is required.  Invalid request");
                }
                else if (string.IsNullOrEmpty(av.Country))
                {
                    reply.Error = true;
                    reply.Notifications.Add("Country Code is missing. Invalid request");
                }
                else
                {
                    try
                    {
                        // A service exception becomes an error reply, so the row is still written
                        // back.
                        reply = this._AddressCheckService.CheckAddress(av, AddressVerificationMatchType.Address, AddressVerificationMatchType.Address, _Container, _Logger, _EventAggregator, "");
                    }
                    catch (Exception ex)
                    {
                        reply.Error = true;
                        reply.Notifications.Add(ex.Message);
                    }
                }
                // An out-of-range notification replaces all notifications with one generic
                // message.
                if (reply.NotificationsToString.Contains("was out of range"))
                {
                    reply.Error = true;
                    reply.Notifications = new List<string>();
                    reply.Notifications.Add("Invalid request.  Check that address is correctly populated.");
                }
                try
                {
                    // One retry after 200 ms, and only for an error reply that mentions a channel
                    // timeout.
                    if (reply.Error && reply.NotificationsToString.Contains("channel timed out"))
                    {
                        System.Threading.Thread.Sleep(200);
                        reply = this._AddressCheckService.CheckAddress(av, AddressVerificationMatchType.Address, AddressVerificationMatchType.Address, _Container, _Logger, _EventAggregator, "");
                    }
                }
                catch (Exception ex)
                {
                    reply.Error = true;
                    reply.Notifications.Add(ex.Message);
                }
                av.Error = reply.Error;
                av.Message = reply.NotificationsToString;
                // Checked marks the row as handled whether the result is an error or not.
                av.Checked = true;
                // Only the first candidate address is copied, and its changesMade text is appended
                // after "; ".
                if (reply.Addresses != null && reply.Addresses.Count > 0 && !reply.Error)
                {

                    av.Returned_address1 = reply.Addresses[0].address1;
                    av.Returned_address2 = reply.Addresses[0].address2;
                    av.Returned_city = reply.Addresses[0].city;
                    av.Returned_country = reply.Addresses[0].country;
                    av.Returned_deliveryPointValidation = reply.Addresses[0].deliveryPointValidation;
                    av.Returned_residentialStatus = reply.Addresses[0].residentialStatus;
                    av.Returned_state = reply.Addresses[0].state;
                    av.Returned_zip = reply.Addresses[0].zip;
                    av.Message = av.Message + "; " + reply.Addresses[0].changesMade;
                }
                else
                {
                    // On an error or when no candidates come back, the returned fields are blanked
                    // so the row is written with empty values.
                    av.Returned_address1 = "";
                    av.Returned_address2 = "";
                    av.Returned_city = "";
                    av.Returned_country = "";
                    av.Returned_deliveryPointValidation = PriraVik.BusinessObjects.DeliveryPointValidation.No;
                    av.Returned_residentialStatus = PriraVik.BusinessObjects.ResidentialType.Unknown;
                    av.Returned_state = "";
                    av.Returned_zip = "";
                    av.Message = av.Message;
                }


                // A row finished after a cancel is not written back or counted.
                if (_Cancel) return;
                AddItemToWorkerQueue(new List<object>() { av });
                System.Threading.Interlocked.Increment(ref _Processed);
                double avg = (DateTime.Now - _Start).TotalMilliseconds / (this._Processed) / 1000.0;
                System.Threading.Interlocked.Exchange(ref _AverageTime, avg);
                UpdateJobStatus();


            }
            catch (Exception ex)
            {
                // Unexpected failures still mark the row Checked and queue it, so it is written
                // with the error text.
                av.Error = true;
                av.Message = "Error: " + ex.Message;
                av.Checked = true;
                if (_Cancel) return;
                _WorkerQueue.Enqueue(new List<object>() { av });
                System.Threading.Interlocked.Increment(ref _Processed);
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Called from the page loops and from worker threads. Each call publishes the current
        /// _Processed count and the time elapsed since _Start.
        /// </summary>
        private void UpdateMessage(string message)
        {
            _EventAggregator.GetEvent<StatusUpdateEvent>().Publish(new StatusUpdatePayload() { Message = message, UniqueID = jobID, Processed = _Processed, TimeSpent = DateTime.Now.Subtract(_Start) });
        }
        /// <summary>
        /// Drops every queued result without writing it, then calls Cancel. Cancel's wait therefore
        /// returns almost at once.
        /// </summary>
        public void CancelImmediately()
        {
            System.Diagnostics.Debug.WriteLine("LGB Job Cancel Immediately: " + DatabasePath);
            _cancelPressed = true;
            if (_WorkerQueue != null)
            {
                while (_WorkerQueue.Count > 0)
                {
                    List<object> o = null;
                    _WorkerQueue.TryDequeue(out o);
                    o = null;
                }
            }
            Cancel(true);
        }
        /// <summary>
        /// Returns an empty string before the first run has assigned a database.
        /// </summary>
        private string DatabasePath
        {
            get
            {
                if (_database != null)
                    return _database.DatabasePath;
                else
                    return "";
            }
        }
        #endregion

        #region QueueProcessing
        /// <summary>
        /// The write-back loop. It keeps running until _Cancel is set and the queue is empty. Each
        /// item is dispatched on the exact runtime type of its first element, and a write failure
        /// is published as a notification without stopping the loop. When the queue is empty the
        /// loop immediately tries again.
        /// </summary>
        private void ProcessQueue()
        {
            while (!_Cancel || _WorkerQueue.Count > 0)
            {
                // While the connection is closed for a buffer cycle, nothing is dequeued.
                if (_databaseIsSleeping) continue;                                
                List<object> o = null;
                // An item dequeued after a cancel is dropped without being written.
                if (_WorkerQueue.TryDequeue(out o) && !_Cancel)
                {
                    if (o == null || o.Count < 1 || o[0] == null) UpdateMessage("Invalid object type in worker queue");
                    else if (o[0].GetType() == typeof(TrackReply))
                    {
                        string TrackingNumberRow = "";
                        try
                        {
                            // If any reply in the group is flagged as a duplicate tracking number,
                            // the whole group goes down the duplicate path.
                            bool duplicatesRemoved = false;
                            foreach (object item in o)
                                if (item is TrackReply && ((TrackReply)item).DuplicateTrackingNumber)
                                    duplicatesRemoved = true;
                            if (duplicatesRemoved)
                            {
                                // The existing row for the tracking number is updated from the
                                // first reply, marked as a duplicate error. Each further reply is
                                // then inserted as a new row. For example, a group of three
                                // replies updates one row and inserts two.
                                TrackData result = _database.GetShipment(((TrackReply)o[0]).TrackingNumber);
                                TrackReply firstReply = (TrackReply)o[0];
                                firstReply.DuplicateTrackingNumber = true;
                                firstReply.Error = true;
                                firstReply.Message = "Error: Duplicate Shipment";
                                _database.UpdateShipment(firstReply);

                                //Used result first... this causes us to miss the first tracking number submission
                                for (int i = 1; i < o.Count; i++)
                                {
                                    try
                                    {

                                        TrackReply tModel = (TrackReply)o[i];

                                        // The same fetched TrackData object is re-parsed and
                                        // inserted for each reply, so every inserted row carries
                                        // that reply's data.
                                        result.ParseReply(tModel);
                                        result.Tracked = true;
                                        result.DuplicateShipment = true;
                                        TrackingNumberRow = tModel.TrackingNumber;
                                        // The row's error text is the reply's message followed by
                                        // the fixed duplicate note, trimmed.
                                        result.Error = (tModel.Message + "Error:  Duplicate Shipment. See additional lines for details.").Trim();
                                        UpdateMessage("Updating duplicate `" + tModel.TrackingNumber + "` id: " + tModel.UniqueIdentifier);
                                        _database.InsertTrackingData(result);
                                    }
                                    catch (Exception)
                                    {
                                        //We shouldn't see this exception;
                                    }
                                }
                            }
                            else
                            {
                                // Without duplicates, each reply updates its own row.
                                foreach (var item in o)
                                {
                                    TrackReply tModel = (TrackReply)item;
                                    TrackingNumberRow = tModel.TrackingNumber;
                                    if (_database != null) _database.UpdateShipment(tModel);
                                }
                            }
                            UpdateMessage("Updating tracking status: " + TrackingNumberRow);

                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                // The error is recorded against the last tracking number reached,
                                // which is empty if the failure came before any reply was handled.
                                _database.UpdateShipmentError(TrackingNumberRow, ex.Message);
                            }
                            catch (Exception)
                            {
                                // Skip on syntax
                            }
                            _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = "[Database Error]", ReadMoreTextTitle = "Database Error", Text = ex.Message });
                        }
                    }
                    else if (o[0].GetType() == typeof(TrackData))
                    {
                        try
                        {
                            // These are rows whose tracking call threw. Each one gets its stored
                            // error text.
                            foreach (object item in o)
                            {
                                TrackData td = (TrackData)item;
                                _database.UpdateShipmentError(td.TrackingNumber, td.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = ex.Message, ReadMoreTextTitle = "Database Error" });
                        }
                    }
                    else if (o[0].GetType() == typeof(RateRequest))
                    {
                        try
                        {
                            foreach (object item in o)
                            {
                                
                                RateRequest r = (RateRequest)item;
                                // Rated rows are written with either their net charge or their
                                // error.
                                _database.UpdateRate(r);
                                UpdateMessage("Updating rating status row: " + r.Index.ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = ex.Message, ReadMoreTextTitle = "Database Error" });
                        }

                    }
                    else if (o[0].GetType() == typeof(BatchAVReply))
                    {
                        try
                        {
                            foreach (object item in o)
                            {
                                BatchAVReply r = (BatchAVReply)item;
                                // The returned address fields and the message are written back for
                                // the row.
                                _database.UpdateAV(r);
                                UpdateMessage("Updating address checker status row: " + r.RowIndex.ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = ex.Message, ReadMoreTextTitle = "Database Error" });
                        }
                    }
                    else if (o[0].GetType() == typeof(PriraVik.LargeBatch.BusinessObjects.SALM.ListManagerData))
                    {
                        try
                        {
                            foreach (object item in o)
                            {
                                PriraVik.LargeBatch.BusinessObjects.SALM.ListManagerData r = (PriraVik.LargeBatch.BusinessObjects.SALM.ListManagerData)item;
                                // An uploaded reference is written with status "N" and a deleted
                                // one with "X". Failed references are also appended to the daily
                                // error file.
                                if (r.Reference.Status == "U")
                                    _database.UpdateListmanager(r, "N");
                                else
                                    _database.UpdateListmanager(r, "X");

                                if (r.ErrorFlag)
                                {
                                    SaveListManagerErrors(r, r.Reference.Status);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = ex.Message, ReadMoreTextTitle = "Database Error" });
                        }

                    }
                }

            }
            // Runs once the loop ends. The 200 ms pause comes before the completion event is
            // published for the database that was just processed.
            if (_WorkerQueue.Count == 0 && _Cancel)
            {
                System.Threading.Thread.Sleep(200);
                this._EventAggregator.GetEvent<LargeBatchCanceledOrCompletedEvent>().Publish(new LargeBatchCanceledPayload() { DatabasePath = _database.DatabasePath });
            }
        }
        #endregion

        #region Processing Error Support
        /// <summary>
        /// Appends one comma-joined line per failed reference to a daily file in the logging
        /// folder, named with the date in yyyyMMdd form, then posts a notification. Any failure
        /// while writing is ignored.
        /// </summary>
        private void SaveListManagerErrors(ListManagerData data, string type)
        {
            try
            {
                string path = PriraVik.Client.Infrastructure.Paths.LoggingPath;
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // A status of "U" is logged as Upload, and anything else as Delete.
                type = type == "U" ? "Upload" : "Delete";
                string filename = "ListManagerErrors_" + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt";
                // Opens in append mode, which creates the file if it does not exist.
                using (StreamWriter outputFile = new StreamWriter(path + "\\" + filename, true))
                {
                    string line = data.Reference.ReferenceID + ",";
                    line += data.Reference.ReferenceDescription + ",";
                    line += data.Reference.YourReference.ToString() + ",";
                    line += data.Reference.DeptNumber.ToString() + ",";
                    line += data.Reference.InvoiceNumber.ToString() + ",";
                    line += data.Reference.PONumber.ToString() + ",";
                    line += data.ErrorMessage + ",";
                    line += type;


                    outputFile.WriteLine(line);
                    outputFile.Close();
                    outputFile.Dispose();
                }
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { ReadMoreText = "Processing errors written to: " + path + filename, ReadMoreTextTitle = "Processing Error", Text = "Processing Error" });
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Service Destructor
        /// <summary>
        /// Sets the stop flag when the instance is finalized.
        /// </summary>
        ~LargeBatchService()
        {
            this._Cancel = true;
        }
        /// <summary>
        /// On application exit, sets _Cancel and throws away every queued result without writing
        /// it. Unlike Dispose, it neither waits nor closes the database.
        /// </summary>
        private void Exit(string s)
        {
            if (_database != null) System.Diagnostics.Debug.Print("Stoping Large Batch Job: " + _database.DatabasePath);
            this._Cancel = true;
            System.Diagnostics.Debug.Print("Force clear worker queue");
            while (_WorkerQueue.Count > 0)
            {

                List<object> o;
                _WorkerQueue.TryDequeue(out o);
                o = null;

            }
            System.Diagnostics.Debug.Print("Worker Queue dump completed.");
            
        }
        #endregion
    }
}
#pragma warning restore
