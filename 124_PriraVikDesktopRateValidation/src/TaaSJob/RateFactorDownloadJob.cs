/*
 * Runs a job that takes each configured batch file, finds the matching integration batch,
 * processes the file through a new integration instance, and then asks for any FSMS rate downloads
 * still pending in a shared needs store. Execute drives the whole run: it subscribes to batch
 * events, loads the custom settings, and processes the batches in order. It stops at the first
 * missing file or unknown batch; otherwise it downloads rates unless that is disabled, and then
 * unsubscribes. While a batch runs, the event handlers compare each event's ID with
 * _batchProcessingGUID and update BatchInfo, which Execute replaces for every batch. Status
 * notices go out through SendMessageToFactor, gated by the FactorUpload setting copied into
 * _postToFactor.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Desktop.RateValidation.Services;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

using IToolboxServiceJob = PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob;
using BatchReply = PriraVik.Client.Infrastructure.BatchService.BatchReply;
namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    /// <summary>
    /// Batch-and-download job driven by Execute; the private handlers react only to events for the
    /// batch currently being processed.
    /// </summary>
    public class RateFactorDownloadFullJob : ServiceJobBase, IToolboxServiceJob, IDisposable
    {
        /// <summary>
        /// Serves as the job name for the base constructor, Name and JobLogName.
        /// </summary>
        public const string JOB_NAME = "RVA Rate-Upload-Download";
        /// <summary>
        /// Returned as UniqueID.
        /// </summary>
        public const string JOB_ID = "RVA-RateDownloadFactor-20210428";

        private IUnityContainer _Container;
        private IServiceLogger _ServiceLogger;
        /// <summary>
        /// Shared store of pending rate downloads; it is cleared before each batch is processed and
        /// read, extended and trimmed by RequestNewFSMSRates.
        /// </summary>
        private PriraVik.Desktop.RateValidation.Services.IFSMSRateDownloadNeed _RateDownloadNeeds;
        /// <summary>
        /// A new GUID is created for each batch; every event handler ignores events whose ID
        /// differs from it.
        /// </summary>
        private string _batchProcessingGUID;
        /// <summary>
        /// Copied from the FactorUpload setting near the start of Execute; it controls both the
        /// notification uploads and the download process's PostResultsToFactor.
        /// </summary>
        private bool _postToFactor;

        public RateFactorDownloadFullJob(IUnityContainer container) : base(container, JOB_NAME)
        {
            _Container = container;
            _ServiceLogger = container.Resolve<IServiceLogger>();
            // The module name is set on the resolved logger, so the job's later log calls carry
            // it.
            _ServiceLogger.SetModuleName("FSMSRateDownload");
            _RateDownloadNeeds = container.Resolve<PriraVik.Desktop.RateValidation.Services.IFSMSRateDownloadNeed>();
        }


        public override string Name => JOB_NAME;

        public override string Description => "Compare Rates, Upload Status, Download Updates (Full Job)";

        public override string UniqueID => JOB_ID;

        public override string JobLogName => JOB_NAME;

        /// <summary>
        /// A new empty dictionary is returned on each access, so the job asks the user for no
        /// values.
        /// </summary>
        public override Dictionary<string, Type> ExpectedUserSuppliedValues => new Dictionary<string, Type>();

        /// <summary>
        /// Links the job to its settings type and settings view model; a new instance is built on
        /// each access.
        /// </summary>
        public override IServiceJobConfiguration Configuration => new RateFactorDownloadFSMSConfiguration();

        /// <summary>
        /// Unsubscribing here also covers the early returns in Execute, which skip the
        /// UnregisterEvents call at its end.
        /// </summary>
        public void Dispose()
        {
            this.UnregisterEvents();
        }


        /// <summary>
        /// Called at the start of Execute; each subscription here is undone one for one in
        /// UnregisterEvents.
        /// </summary>
        private void RegisterEvents()
        {
            EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
        }

        private void UnregisterEvents()
        {
            // Exceptions are swallowed, so neither Dispose nor the end of Execute throws when
            // unsubscribing fails.
            try
            {
                EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
                EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
                EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
                EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Falls back to the console when no logger was resolved.
        /// </summary>
        private void LogServiceMessage(string m)
        {
            if (_ServiceLogger != null)
            {
                _ServiceLogger.Log(m);
            }
            else
            {
                Console.WriteLine(m);
            }
        }



        /// <summary>
        /// Builds a candidate BatchItem for every mapping of every wizard batch returned for the
        /// fixed batch key, then returns the first candidate whose DatabaseID equals id. It logs
        /// and returns null when there is none. Exceptions during the lookup are swallowed, leaving
        /// whatever candidates were collected before the failure.
        /// </summary>
        private Models.BatchItem GetBatch(int id)
        {
            List<Models.BatchItem> list = new List<Models.BatchItem>();
            IIntegrationWizardEngine iWizardEngine = Container.Resolve<IIntegrationWizardEngine>();
            try
            {
                // Gathers the batch-type integration items whose provider is a BatchProvider, used
                // below to check the mapping GUIDs.
                List<IntegrationServiceItem> rateBatches = new List<IntegrationServiceItem>();
                IIntegrationService tag = this.Container.Resolve<IIntegrationService>();
                if (tag != null)
                {
                    foreach (IntegrationServiceItem serviceItem in tag.IntegrationItems)
                    {
                        if (serviceItem.ProcessType == IntegrationProcessType.Batch && serviceItem.BatchProvider is BatchProvider)
                        {
                            rateBatches.Add(serviceItem);
                        }
                    }
                }
                try
                {
                    if (iWizardEngine != null)
                    {
                        // The key is passed as-is to the wizard engine to select which wizard
                        // batches to load.
                        List<string> batches = new List<string> { "BatchRate_RVA_20210318" };
                        List<IntegrationWizardItem> wizardItems = iWizardEngine.GetWizardBatches(batches);

                        if (wizardItems != null)
                        {
                            foreach (IntegrationWizardItem item in wizardItems)
                            {
                                foreach (KeyValuePair<int, string> batchMapping in item.BatchMappings)
                                {
                                    Models.BatchItem ob = new Models.BatchItem();
                                    // ParentID later picks the integration instance and TypeGUID
                                    // the batch type. A null DatabaseID throws here, and the catch
                                    // ends the scan with only the items added so far.
                                    ob.ParentID = item.DatabaseID.Value;
                                    ob.DatabaseID = batchMapping.Key;
                                    ob.TypeGUID = batchMapping.Value;
                                    ob.Description = item.Name;
                                    if (rateBatches.Count((IntegrationServiceItem l) => l.IntegrationGUID == batchMapping.Value) > 0)
                                    {
                                        rateBatches.FirstOrDefault((IntegrationServiceItem l) => l.IntegrationGUID == batchMapping.Value);
                                        ob.Description = item.Name;
                                    }
                                    list.Add(ob);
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
            // Example: mappings {5:"a", 7:"b"} with id 7 return the item whose TypeGUID is "b". If
            // several mappings share the key, the first one wins.
            if (list.Count((Models.BatchItem k) => k.DatabaseID == id) > 0)
            {
                Models.BatchItem by = list.FirstOrDefault((Models.BatchItem k) => k.DatabaseID == id);
                this._ServiceLogger.Log("Batch Found: " + by.Description + " ID `" + id.ToString() + "`");
                return by;
            }
            this._ServiceLogger.Log("Error! Error! Error! Batch `" + id.ToString() + "` not found in the database");
            return null;
        }

        /// <summary>
        /// Order matters: events are subscribed first, then settings are loaded, batches run one by
        /// one, and finally the rate download happens once after all batches.
        /// </summary>
        public override void Execute(Dictionary<string, object> parameters)
        {
            RegisterEvents();
            _ServiceLogger.Log("Starting Rate, Factor Upload, Download FSMS Rates Batch Job");
            Log("Starting Rate, Factor Upload, Download FSMS Rates Batch Job", TraceEventType.Information, Priority.Medium);
            // GetSettings reads the job settings from the supplied parameters, and
            // GetCustomSettings turns them into the job's own settings type.
            JobSettings settings = GetSettings(parameters);

            RateFactorUploadDownloadSettings rateJobSettings = GetCustomSettings<RateFactorUploadDownloadSettings>(settings);

            Log("RVA Job Settings Loaded", TraceEventType.Information, Priority.Medium);
            // This loop only logs the requested batch IDs; the batches are processed in the next
            // loop.
            foreach (BatchToRun batch in rateJobSettings.BatchesToRun)
            {
                int id = batch.ID;
                Log("Requested to run batch: " + id, TraceEventType.Information, Priority.Medium);

            }
            Log("Saved Batch", TraceEventType.Information, Priority.Medium);

            // Must be set before any SendMessageToFactor call, because that method copies this
            // flag into the uploader.
            _postToFactor = rateJobSettings.FactorUpload;

            foreach (BatchToRun batch in rateJobSettings.BatchesToRun)
            {
                int batchid = batch.ID;
                string fileName = batch.FileName;
                // A missing file ends the whole job: later batches and the rate download do not
                // run.
                if (!System.IO.File.Exists(fileName))
                {
                    string messageError = "Batch File NOT FOUND: " + fileName;
                    Log(messageError, TraceEventType.Error, Priority.High);
                    _ServiceLogger.Log(messageError, Priority.High, TraceEventType.Error, batchid);
                    SendMessageToFactor(messageError);
                    return;
                }
                // An unknown batch ID likewise ends the job, without sending a notification.
                Models.BatchItem item = GetBatch(batchid);
                if (item == null)
                {
                    Log("Batch NOT FOUND: " + batchid, TraceEventType.Error, Priority.High);
                    return;
                }
                SendMessageToFactor("Starting Rate Health Check Batch `" + batchid.ToString() + "` file " + fileName);

                // Each batch gets a fresh BatchInfo, so the handlers write progress and result
                // rows into a per-batch instance.
                this.BatchInfo = new RatingScreenBatchInformation();

                // The GUID is assigned before ProcessBatch so that events raised during processing
                // match it in the handlers.
                this._batchProcessingGUID = Guid.NewGuid().ToString();
                var details = new BatchDetails();
                details.UploadToFactor = _postToFactor;

                IIntegrationWizardEngine iWizardEngine = Container.Resolve<IIntegrationWizardEngine>();
                // Creates a new integration instance for the wizard parent, then loads only this
                // batch's type and the integrations before processing the file.
                var current = iWizardEngine.GetNewIntegrationInstance(item.ParentID);
                List<string> batchTypes = new List<string>();
                batchTypes.Add(item.TypeGUID);
                current.GetWizardBatches(batchTypes);
                current.GetWizardIntegrations();
                // Clears pending download needs before each batch; with several batches, needs
                // recorded before the last batch's clear are gone when the download step reads
                // them.
                this._RateDownloadNeeds.Clear();
                current.ProcessBatch(this._batchProcessingGUID, details, fileName);
                // Publishes one reporting transaction, with a count of 1, for each processed
                // batch.
                TransactionEventArgs transactionEventArgs = new TransactionEventArgs();
                transactionEventArgs.TransacationSource = "WSDL";
                transactionEventArgs.Transacation = "";
                transactionEventArgs.TransacationType = TransacationType.Request;
                transactionEventArgs.Server = "" ;
                transactionEventArgs.ReportingServiceData.ModuleName = "Rate Health Check";
                transactionEventArgs.ReportingServiceData.Count = 1;
                transactionEventArgs.ReportingServiceData.IsEnabled = true;
                this.EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(transactionEventArgs);
                SendMessageToFactor("Rate Health Check Batch Completed `"+ batchid.ToString() + "` file " +fileName);
            }

            // A null AllowedDownloadItems becomes an empty list, which means the pending needs are
            // downloaded without adding extra types.
            if (!rateJobSettings.DisableRateDownloads)
            {
                if (rateJobSettings.AllowedDownloadItems == null)
                {
                    rateJobSettings.AllowedDownloadItems = new List<DownloadType>();
                }
                RequestNewFSMSRates(rateJobSettings.AllowedDownloadItems);
            }
            LogServiceMessage(Name + " has completed.");
            UnregisterEvents();
        }

        /// <summary>
        /// When types are configured, each pending need is copied once per type, with that type
        /// set, via UpdateNeeds; for example, 2 needs and 2 types make 4 UpdateNeeds calls. It then
        /// downloads each need whose meter matches a known sender and removes the ones whose status
        /// counts as done.
        /// </summary>
        private void RequestNewFSMSRates(List<DownloadType> configuredTypes)
        {

            // A null result from Get means there is nothing to do, so the method returns without
            // downloading.
            var item = this._RateDownloadNeeds.Get();

            if (item != null)
            {
                if (configuredTypes.Count > 0)
                {
                    foreach (var row in item.DownloadItems)
                    {
                        foreach (var type in configuredTypes)
                        {
                            FSMSDownloadItem f = new FSMSDownloadItem();
                            f.AccountNumber = row.AccountNumber;
                            f.FSMSMeter = row.FSMSMeter;
                            f.SenderName = row.SenderName;
                            f.ServiceType = row.ServiceType;
                            f.DownloadType = type;
                            this._RateDownloadNeeds.UpdateNeeds(f);
                        }
                    }
                    // Re-read because UpdateNeeds has changed the store since the first Get.
                    item = this._RateDownloadNeeds.Get();
                }

                if (item.DownloadItems.Count > 0)
                {
                    // The sender list is fetched once and used to match every pending need by FSMS
                    // meter.
                    List<Sender> senders = this._Container.Resolve<PriraVik.Client.Infrastructure.Services.ISenderHelper>().GetSenders();

                    var downloadProcess = this._Container.Resolve<IDownloadRates>();
                    downloadProcess.PostResultsToFactor = _postToFactor;
                    var makeComplete = new List<FSMSDownloadItem>();
                    foreach (var row in item.DownloadItems)
                    {
                        string GetMessage = "FSMS METER=" + row.FSMSMeter + " Account=" + row.AccountNumber + " Rates Needed For " + row.DownloadType.ToString();
                        this._ServiceLogger.Log(GetMessage);
                        // Needs with no sender for their meter are skipped and stay pending.
                        if (senders.Count((Sender k) => k.FSMSMeter == row.FSMSMeter) > 0)
                        {
                            var sender = senders.FirstOrDefault((Sender k) => k.FSMSMeter == row.FSMSMeter);
                            // Each download asks for exactly one type, the need's own
                            // DownloadType, using the first sender that matches the meter.
                            var downloadStatus = downloadProcess.Download(sender,new List<DownloadType>() { row.DownloadType });
                            // The check ignores case; a status containing "soft error" or "no
                            // error returned" marks the need complete, and any other status leaves
                            // it pending.
                            if (downloadStatus.ToLower().Contains("soft error"))
                            {
                                makeComplete.Add(row);
                            }
                            else if (downloadStatus.ToLower().Contains("no error returned"))
                            {
                                makeComplete.Add(row);
                            }
                        }

                    }
                    // Completed needs are removed after the loop, so the list being iterated is
                    // not changed while the loop runs; whatever remains is logged as still needed.
                    this._RateDownloadNeeds.Remove(makeComplete);
                    foreach (var row in this._RateDownloadNeeds.Get().DownloadItems)
                    {
                        string GetMessage = row.FSMSMeter + ": Rate download still needed. " + row.DownloadType.ToString();
                        this.LogServiceMessage(GetMessage);
                    }
                    this.LogServiceMessage("Request FSMS Rates has been completed!");
                }

            }
        }

        /// <summary>
        /// Appends a new entry that copies the connection and account fields of the first entry and
        /// holds only the given type. The list must hold at least one item, or items[0] throws.
        /// </summary>
        private void AddDownloadType(DownloadType type, ref List<DownloadItems> items)
        {
            DownloadItems di = new DownloadItems();
            di.AccountNumber = items[0].AccountNumber;
            di.DownLoadFlag =items[0].DownLoadFlag;
            di.DownloadTypes.Add(type);
            di.IpAddress = items[0].IpAddress;
            di.Meter = items[0].Meter;
            di.Port = items[0].Port;
            di.TransID = items[0].TransID;
            items.Add(di);

        }

        /// <summary>
        /// With no code given, the notification is sent with code "11". UploadEnabled is reapplied
        /// on every call from _postToFactor, and any failure, including resolving the current
        /// sender, is logged rather than thrown.
        /// </summary>
        private void SendMessageToFactor(string msg, string code="")
        {
            try
            {
                var modInfo = this._Container.Resolve<ICurrentSender>();
                var upload = this._Container.Resolve<IUploadStatusToFactor>();
                upload.UploadEnabled = this._postToFactor;
                if (string.IsNullOrEmpty(code))
                {
                    upload.SendNotificationToFactor(msg, "11", modInfo.CurrentSender.FSMSMeter);
                }
                else
                {
                    upload.SendNotificationToFactor(msg, code, modInfo.CurrentSender.FSMSMeter);
                }
            }
            catch(Exception err)
            {
                _ServiceLogger.Log("Factor Upload Error: " + err.Message);

            }
        }
        /// <summary>
        /// Running as a service, title and message are written to the log; otherwise only the
        /// message is shown in the notification area and the title is dropped.
        /// </summary>
        private void MessageBox(string title, string messsage)
        {
            if (ToolboxServiceInstalled.IsService)
            {
                var serviceLogger = Container.Resolve<IServiceLogger>();
                serviceLogger.SetModuleName("Rate Health Check");
                serviceLogger.Log(title + ":" + messsage);
            }
            else
            {
                IApplicationCommands applicationCommands =  _Container.Resolve<IApplicationCommands>();
                applicationCommands.NotificationAreaMessage(messsage);
            }

        }
        

        /// <summary>
        /// Reacts only to the current batch's GUID: it shows the progress bar and resets the three
        /// counters to zero.
        /// </summary>
        private void BatchStarted(string s)
        {
            try
            {
                if (s == this._batchProcessingGUID)
                {
                    BatchInfo.BatchProgressBarVisible = true;
                    this.BatchInfo.BatchProgressBarMessage = "Starting Batch. Please wait....";
                    this.MessageBox("Batch Started", "Starting Batch.  Please wait...");
                    this.BatchInfo.ProcessedSuccessfulCount = 0;
                    this.BatchInfo.ProcessedErrorCount = 0;
                    this.BatchInfo.ProcessedNotRatedCount = 0;

                }
            }
            catch (Exception err)
            {
                // Handler exceptions are reported through MessageBox and logged, not rethrown to
                // the event publisher.
                string title = "Error-" + MethodBase.GetCurrentMethod().Name;
                string msg = err.Message;
                MessageBox(title, msg);
                Log(err.ToString(), TraceEventType.Error, Priority.High);
            }
        }
        /// <summary>
        /// Hides the progress bar and reports completion only for the current batch.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            try
            {
                if (e.JobID == this._batchProcessingGUID)
                {
                    this.BatchInfo.BatchProgressBarVisible = false;
                    this.BatchInfo.BatchProgressBarMessage = "Batch Complete";
                    string title = "Batch Complete";
                    string msg = "DONE!";
                    this.MessageBox(title, msg);
                }
            }
            catch (Exception err)
            {
                string title = "Batch Results-" + MethodBase.GetCurrentMethod().Name;
                string msg = err.Message;
                MessageBox(title, msg);
                Log(err.ToString(), TraceEventType.Error, Priority.High);
            }
        }

        /// <summary>
        /// Adds result rows to BatchInfo.Items only for the current batch, and only when Output is
        /// exactly BatchResultItems; a subclass does not pass the exact type check.
        /// </summary>
        private void BatchRecordProcessed(BatchReply r)
        {
            try
            {
                if (r.BatchGUID == this._batchProcessingGUID)
                {
                    this.BatchInfo.BatchProgressBarMessage = ("Processing Item: " + r.Index.ToString());
                    if (r.Output != null && r.Output.GetType() == typeof(BatchResultItems))
                    {
                        foreach (var row in ((BatchResultItems)r.Output).Items)
                        {
                            BatchInfo.Items.Add(row);
                            Log("Batch Record Added: " + row.RowID, TraceEventType.Information, Priority.Medium);
                        }
                        
                    }
                }
            }
            catch (Exception err)
            {
                string title = "Batch Records: " + MethodBase.GetCurrentMethod().Name;
                string msg = err.Message;
                MessageBox(title, msg);
                Log(err.ToString(), TraceEventType.Error, Priority.High);
            }
        }

        /// <summary>
        /// Replaced by Execute for each batch; it is null until the first batch starts.
        /// </summary>
        public RatingScreenBatchInformation BatchInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Messages containing "Records Found" get a wait suffix, "Processing Record" messages
        /// leave the display unchanged, and any other message replaces it. A null Message throws
        /// and is reported by the catch.
        /// </summary>
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            try
            {
                if (s != null )
                {
                    if (s.JobID == this._batchProcessingGUID)
                    {
                        if (s.Message.Contains("Records Found"))
                        {
                            this.BatchInfo.BatchProgressBarMessage = s.Message + ". Please Wait...";
                        }
                        else if (s.Message.Contains("Processing Record"))
                        {
                            //We do not want to update the Message Display everytime a new record is run
                        }
                        else
                        {
                            this.BatchInfo.BatchProgressBarMessage = s.Message;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                string title = "Error-" + MethodBase.GetCurrentMethod().Name;
                string msg = err.Message;
                MessageBox(title, msg);
                Log(err.ToString(), TraceEventType.Error, Priority.High);
            }
        }
    }

    /// <summary>
    /// Tells the job host which settings type this job uses and which view model edits it.
    /// </summary>
    public class RateFactorDownloadFSMSConfiguration : IServiceJobConfiguration
    {
        public Type AdditionalSettingsControlType => typeof(ViewModels.RateDownloadJobPopupViewModel);

        public Type AdditionalSettingType => typeof(RateFactorUploadDownloadSettings);
    }

    /// <summary>
    /// Custom job settings read by Execute through GetCustomSettings.
    /// </summary>
    [Serializable]
    public class RateFactorUploadDownloadSettings
    {

        public List<DownloadType> AllowedDownloadItems { get; set; }

        public bool FactorUpload { get; set; }

        public List<BatchToRun> BatchesToRun { get; set; }

        public bool DisableRateDownloads { get; set;  }

        /// <summary>
        /// Defaults: factor upload on, rate downloads enabled, and empty download-type and batch
        /// lists, so a default run processes no batches.
        /// </summary>
        public RateFactorUploadDownloadSettings()
        {
            this.AllowedDownloadItems = new List<DownloadType>();
            this.FactorUpload = true;
            this.BatchesToRun = new List<BatchToRun>();
            this.DisableRateDownloads = false;
        }
    }
}
