/*
 * Runs configured rate batches as a scheduled service job. Execute reads RVASettings from the job
 * parameters. For each listed batch it checks the input file, looks up the batch definition with
 * GetBatch, and has a fresh integration-engine instance process the file under a new GUID.
 * Progress arrives through event-aggregator events subscribed in the constructor. Each handler
 * acts only when the event's ID matches the current GUID, and it writes into BatchInfo, which is
 * replaced for every batch. Messages are logged when running as the toolbox service and otherwise
 * published for display. Dispose removes the subscriptions.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Commands.Dispatcher;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Desktop.RateValidation.ViewModels;
using PriraVik.Rating.BusinessObjects.IntegrationFramework;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using IToolboxServiceJob = PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob;
using BatchReply = PriraVik.Client.Infrastructure.BatchService.BatchReply;
namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    public class RateJob : ServiceJobBase, IToolboxServiceJob, IDisposable
    {
        #region EXTENSIBILITY
        public const string JOB_NAME = "RVA Batch";
        public const string JOB_ID = "RVA-D8EC-47FF-9AC9-0A5731F54A11";
        #region MODULE INFO

        public override string Name { get { return JOB_NAME; } }

        public override string Description { get { return "Run a Rate Health Check Batch"; } }

        public override string UniqueID { get { return JOB_ID; } }

        public override string JobLogName { get { return "Rate Health Check"; } }

        private IUnityContainer _Container = null;
        private IServiceLogger _ServiceLogger = null;
        private IFSMSRateDownloadNeed _RateDownloadNeeds = null;
        /// <summary>
        /// ID of the batch now being processed; every event handler compares against it, so events
        /// from other batches are ignored.
        /// </summary>
        private string _batchProcessingGUID;
        /// <summary>
        /// The job asks the user for no values; a new empty dictionary is returned on each call.
        /// </summary>
        public override Dictionary<string, Type> ExpectedUserSuppliedValues
        {

            get
            {
                return new Dictionary<string, Type>()
                {
                };
            }

        }

        /// <summary>
        /// Returns a new configuration on each call, which points the framework at RVASettings.
        /// </summary>
        public override IServiceJobConfiguration Configuration
        {
            get
            {
                return new RVAConfiguration();
            }
        }
        #endregion

        #endregion

        public RateJob(IUnityContainer container)
            : base(container,JOB_NAME)
        {
            // These subscriptions stay in place until Dispose calls UnregisterEvents.
            RegisterEvents();
            _Container = container;
            _ServiceLogger = container.Resolve<IServiceLogger>();
            // Log entries written through the field logger carry this module name.
            _ServiceLogger.SetModuleName("FSMSRateDownload");
            _RateDownloadNeeds = container.Resolve<IFSMSRateDownloadNeed>();
        }

        #region EVENTS

        private void RegisterEvents()
        {
            EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
        }

        private void UnregisterEvents()
        {
            EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
        }

       

        /// <summary>
        /// Flattens every wizard batch found for the fixed lookup key into BatchItems: ParentID is
        /// the wizard's database ID, DatabaseID the mapping key, and TypeGUID the mapping value.
        /// Example: wizard 5 with mappings {12: A, 13: B} yields (5, 12, A) and (5, 13, B), and
        /// GetBatch(13) returns the second. Errors from either lookup are swallowed, leaving
        /// whatever was already collected. When nothing matches, the miss is logged and null is
        /// returned.
        /// </summary>
        private BatchItem GetBatch(int id)
        {
            List<BatchItem> batches = new List<BatchItem>();
            IIntegrationWizardEngine engine = this.Container.Resolve<IIntegrationWizardEngine>();
            try
            {
                List<IntegrationServiceItem> batchProviders = new List<IntegrationServiceItem>();
                IIntegrationService service = base.Container.Resolve<IIntegrationService>();
                if (service != null)
                {
                    foreach (IntegrationServiceItem item in service.IntegrationItems)
                    {
                        
                        // Only integrations that are batch-only and whose provider is a
                        // BatchProvider are collected.
                        if ((item.ProcessType == IntegrationProcessType.BatchProcessOnly) && (item.BatchProvider is BatchProvider))
                        {
                            batchProviders.Add(item);
                            
                        }
                        
                    }
                }
                try
                {
                    if (engine != null)
                    {
                        List<string> gUIDsToLookup = new List<string>()
                        {
                            "BatchRate_RVA_20210318"
                        };
                        List<IntegrationWizardItem> wizards = engine.GetWizardBatches(gUIDsToLookup);
                        if (wizards != null)
                        {
                            foreach (IntegrationWizardItem item in wizards)
                            {
                                foreach (KeyValuePair<int, string> kv in item.BatchMappings)
                                {
                                    BatchItem b = new BatchItem();
                                    b.ParentID = item.DatabaseID.Value;
                                    b.DatabaseID = kv.Key;
                                    b.TypeGUID = kv.Value;
                                    b.Description = item.Name;
                                    if (batchProviders.Count(j => j.IntegrationGUID == kv.Value) > 0)
                                    {
                                        b.Description = item.Name;
                                    }
                                    batches.Add(b);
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
            // If several wizards map the same key, the first one collected is returned.
            if (batches.Count(j => j.DatabaseID == id) > 0)
            {
                BatchItem i = batches.FirstOrDefault(j => j.DatabaseID == id);
                _ServiceLogger.Log("Batch Found: `" + i.Description + "`");
                return i;
            }
            _ServiceLogger.Log("ERROR ERROR Batch Not Found: `" + id.ToString() + "`");
            return null;
        }


        #endregion

        /// <summary>
        /// Batches run in the order listed. A missing file or an unknown batch ID returns at once,
        /// so the later batches in the list are not run.
        /// </summary>
        public override void Execute(Dictionary<string, object> parameters)
        {
            _ServiceLogger.Log("Starting RVA Batch Job");
            JobSettings settings = this.GetSettings(parameters);
            var rvaSettings = this.GetCustomSettings<RVASettings>(settings);
            _ServiceLogger.Log("RVA Job Settings Loaded");
            foreach(var batch in rvaSettings.BatchesToRun)
            {
                var id = batch.ID;
                _ServiceLogger.Log("Requested to run batch: " + id.ToString());
            }
            _ServiceLogger.Log("Saved Batch");
            // Kept in a field so that SendMessageToFactor and each BatchDetails use the same
            // upload flag.
            _postToFactor = rvaSettings.FactorUpload;
            foreach (var batch in rvaSettings.BatchesToRun)
            {
                var id = batch.ID;
                var fileName = batch.FileName;
                //now find our file...
                if (!File.Exists(fileName))
                {
                    var message = "Batch File NOT FOUND: " + fileName;
                    Log(message, TraceEventType.Error, Priority.Medium);
                    _ServiceLogger.Log(message, Priority.Medium, TraceEventType.Error, id);
                    // A missing file is also reported to Factor with code "11".
                    SendMessageToFactor(message, "11", settings.SenderName);
                    return;

                }
                BatchItem bItem = GetBatch(id);
                if (bItem == null)
                {
                    Log("Batch NOT FOUND: " + id.ToString(), TraceEventType.Error, Priority.Medium);
                    return;
                }
                // BatchInfo and the GUID are reset before processing, so events still arriving
                // from the previous batch no longer match.
                BatchInfo = new RatingScreenBatchInformation();
                _batchProcessingGUID = Guid.NewGuid().ToString();
                BatchDetails ii = new BatchDetails();
                ii.UploadToFactor = _postToFactor;
                IIntegrationWizardEngine engine = this.Container.Resolve<IIntegrationWizardEngine>();
                // A new engine instance is bound to the wizard that owns the batch, and its
                // batches, loaded by TypeGUID, and its integrations are loaded before ProcessBatch
                // runs.
                IIntegrationWizardEngine iwEngine = engine.GetNewIntegrationInstance(bItem.ParentID);
                iwEngine.GetWizardBatches(new List<string>() { bItem.TypeGUID });
                iwEngine.GetWizardIntegrations();
                _ServiceLogger.Log("Running batch with file `" + fileName + "`");
                // The GUID passed here is the ID that the event handlers match against.
                iwEngine.ProcessBatch(this._batchProcessingGUID, ii, fileName);
                _ServiceLogger.Log("Done Processing Batch `" + fileName + "`");
            }
        }


        /// <summary>
        /// An empty code falls back to "11", and the meter is taken from the current sender. Any
        /// failure, including resolution or a null current sender, is only logged.
        /// </summary>
        private void SendMessageToFactor(string msg, string code = "", string meter = "")
        {
            try
            {
                ICurrentSender s = _Container.Resolve<ICurrentSender>();

                var sfu = _Container.Resolve<IUploadStatusToFactor>();
                // The job's upload flag is copied onto the uploader before every send.
                sfu.UploadEnabled = _postToFactor;
                if (string.IsNullOrEmpty(code))
                {
                    sfu.SendNotificationToFactor(msg, "11", s.CurrentSender.FSMSMeter);
                }
                else
                {
                    sfu.SendNotificationToFactor(msg, code, s.CurrentSender.FSMSMeter);

                }
               
            }
            catch (Exception ex)
            {
                _ServiceLogger.Log("Factor Upload Error: " + ex.Message);
            }

        }
        
        /// <summary>
        /// Under the toolbox service the text is logged as "title:message" with module name "Rate
        /// Health Check"; otherwise a DisplayMessageEvent is published for display. Any error here
        /// is written to the console.
        /// </summary>
        private void MessageBox(string title, string messsage)
        {
            try
            {
                if (ToolboxServiceInstalled.IsService)
                {
                    IServiceLogger _ServiceLogger = this.Container.Resolve<IServiceLogger>();
                    _ServiceLogger.SetModuleName("Rate Health Check");
                    _ServiceLogger.Log(title + ":" + messsage);
                }
                else
                {
                    Message msg = new Message();
                    msg.Title = title;
                    msg.MessageContents = messsage;
                    this.EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }
        }

        #region Rate Validation Events
        /// <summary>
        /// Resets the counters and shows the progress bar only when the started batch is the
        /// current one.
        /// </summary>
        private void BatchStarted(string s)
        {
            Console.WriteLine("Batch Started!");
            try
            {
                if (s == _batchProcessingGUID)
                {
                    BatchInfo.BatchProgressBarVisible = true;
                    BatchInfo.BatchProgressBarMessage = "Starting Batch. Please wait....";
                    MessageBox("Batch Started", "Starting Batch.  Please wait...");
                    BatchInfo.ProcessedSuccessfulCount = 0;
                    BatchInfo.ProcessedErrorCount = 0;
                    BatchInfo.ProcessedNotRatedCount = 0;
                }
            }
            catch (Exception ex)
            {
                var title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                var msg = ex.Message;
                MessageBox(title, msg);
                Log(ex.ToString(), TraceEventType.Error, Priority.Medium);
            }
        }

        /// <summary>
        /// Marks the current batch done and hides its progress bar; events for other IDs are
        /// ignored.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            try
            {
                
                if (e.JobID == _batchProcessingGUID)
                {
                    this._done = true;
                    BatchInfo.BatchProgressBarVisible = false;
                    BatchInfo.BatchProgressBarMessage = "Batch Complete";
                    var title = "Batch Complete";
                    var msg = "DONE!";
                    MessageBox(title, msg);
                  
                }
            }
            catch (Exception ex)
            {
                var title = "Batch Results-" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                var msg = ex.Message;
                MessageBox(title, msg);
                Log(ex.ToString(), TraceEventType.Error, Priority.Medium);
            }
        }

        private bool _postToFactor = false;
        private bool _done = false;
        private void BatchRecordProcessed(BatchReply r)
        {
            try
            {
                if (r.BatchGUID == _batchProcessingGUID)
                {
                    
                    // The progress text shows the item index taken from the reply.
                    BatchInfo.BatchProgressBarMessage = "Processing Item: " + r.Index.ToString();
                    // Exact type test: results are added only when Output is BatchResultItems
                    // itself, not a subclass.
                    if (r.Output != null && r.Output.GetType() == typeof(BatchResultItems))
                    {
                        foreach (BatchResultItem ri in ((BatchResultItems)r.Output).Items)
                        {
                            BatchInfo.Items.Add(ri);
                            Log("Batch Record Added: " + ri.RowID.ToString(), TraceEventType.Information, Priority.Highest);
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                var title = "Batch Records: " + System.Reflection.MethodBase.GetCurrentMethod().Name;
                var msg = ex.Message;
                MessageBox(title, msg);
                Log(ex.ToString(), TraceEventType.Error, Priority.Medium);
            }
        }

        public RatingScreenBatchInformation BatchInfo { get; set; }


        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            try
            {
                // A null Message on a matching update throws, and the catch below reports it.
                if (s != null)
                    if (s.JobID == _batchProcessingGUID)
                    {
                        // Example: "120 Records Found" becomes "120 Records Found. Please
                        // Wait...". Messages containing "Processing Record" are dropped, since
                        // BatchRecordProcessed already updates per-item progress; any other
                        // message is shown as it is.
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
                var title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                var msg = ex.Message;
                MessageBox(title, msg);
                Log(ex.ToString(), TraceEventType.Error, Priority.Medium);
            }
        }



      
        #endregion

        /// <summary>
        /// Removes the four subscriptions made in the constructor.
        /// </summary>
        public void Dispose()
        {
            UnregisterEvents();
        }
    }
}
