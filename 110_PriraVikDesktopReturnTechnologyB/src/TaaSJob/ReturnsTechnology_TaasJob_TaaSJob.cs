/*
 * Runs the Returns Technology upload as a service job. Execute reads the job's saved custom
 * settings, looks up the chosen batch through IGetBatches, checks that the input file exists, then
 * hands the file to a new integration instance created for the batch's parent ID. While it runs,
 * handlers subscribed on the event aggregator write batch start, completion, status, per-record
 * and row-count events to the service log. ReturnsTechnology_TaasJob_TaaSJobSettings is the shape
 * stored for the job, and the config class points the host at the popup view model that edits it.
 */
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Desktop.ReturnTechnology.Batch.Events;
using PriraVik.Desktop.ReturnTechnology.Batch.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.ReturnTechnology.Batch.TaaSJob
{
    public class ReturnsTechnology_TaasJob_TaaSJob : ServiceJobBase, PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob, IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Alias for the base Logger, used by the event handlers.
        /// </summary>
        private IServiceLogger _ServiceLogger { get { return this.Logger; } }

        private IApplicationCommands _Commands;
        #endregion

        public const string JOB_NAME = "Returns Technology Upload";
        /// <summary>
        /// Serves as UniqueID, and Execute also passes it to ProcessBatch.
        /// </summary>
        public const string JOB_ID = "RT_Batch_Upload_20211210_NZ";

        #region Job Interfaces

        public override string Name
        {
            get { return JOB_NAME; }
        }
        public override string Description
        {
            get { return $"RT Details Upload"; }
        }
        public override string UniqueID
        {
            get { return JOB_ID; }
        }
        public override string JobLogName
        {
            get { return $"RT_Batch_Upload_Log"; }
        }
        public override Dictionary<string, Type> ExpectedUserSuppliedValues
        {
            // The job asks the user for no extra values at run time.
            get { return new Dictionary<string, Type>(); }
        }
        public override IServiceJobConfiguration Configuration
        {
            // A new config object is returned on each read; it names the settings type and the
            // popup that edits it.
            get { return new ReturnsTechnology_TaasJob_TaaSJobConfig(); }
        }
        #endregion

        #region Constructors

        public ReturnsTechnology_TaasJob_TaaSJob(IUnityContainer container)
            : base(container, JOB_NAME)
        {
            _Commands = this.Container.Resolve<IApplicationCommands>();
        }

        /// <summary>
        /// Removes the event subscriptions; on the paths where Execute returns early, this is what
        /// unsubscribes the handlers.
        /// </summary>
        public void Dispose()
        {

            UnregisterEvents();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Subscribes each handler to its event; UnregisterEvents must pass the same method
        /// references to remove them.
        /// </summary>
        private void RegisterEvents()
        {
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchStarted>().Subscribe(BatchStarted);
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchComplete>().Subscribe(BatchComplete);
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            EventAggregator.GetEvent<Batch.Events.UpdateCountEvent>().Subscribe(UpdateStatus);
        }

        private void UnregisterEvents()
        {
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchStarted>().Unsubscribe(BatchStarted);
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchComplete>().Unsubscribe(BatchComplete);
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<Client.Infrastructure.Events.BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
            EventAggregator.GetEvent<Batch.Events.UpdateCountEvent>().Unsubscribe(UpdateStatus);
        }

        /// <summary>
        /// Builds one log line per count update. Example: Processed 40, Remaining 60 and
        /// AverageSpeed 2.5 add "Avg Speed: 2.50s" plus 60 / 2.5 = 24 per minute; a speed of zero
        /// or less leaves the speed part out and avoids the division.
        /// </summary>
        private void UpdateStatus(Batch.Events.UpdateCount c)
        {
            string buffer = "";
            buffer = "Processed row: " + c.Processed.ToString() + " remaining: " + c.Remaining.ToString();
            if (c.AverageSpeed > 0)
                buffer = buffer + @" Avg Speed: " + c.AverageSpeed.ToString("0.00") + "s or " + (60 / c.AverageSpeed).ToString("0.0/min.");
            _ServiceLogger.Log(buffer);
        }

        private void BatchStarted(string s)
        {
            _ServiceLogger.Log("Batch Started: " + s);
        }
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            // The time of day is appended directly after the text, with no separator.
            _ServiceLogger.Log("Batch Complete" + DateTime.Now.TimeOfDay.ToString());
            _ServiceLogger.Log(e.Message);
        }
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            _ServiceLogger.Log(s.Message);
        }
        /// <summary>
        /// Every processed record is logged, but the error line with row index and message is
        /// written only when the record is flagged as an error and has no output.
        /// </summary>
        private void BatchRecordProcessed(BatchReply r)
        {
            _ServiceLogger.Log("Record Process" + r.Output?.ToString());
            if (r.Error && r.Output == null)
            {
                _ServiceLogger.Log("Row: " + r.Index.Value.ToString() + ":" + r.Message, TraceEventType.Error);
            }
            else
            {
            }
        }

        #endregion

        #region Command Methods
        /// <summary>
        /// Runs in a fixed order: subscribe handlers, load settings, resolve the batch, check the
        /// file, create the engine, then process. Each failed check logs a message at Information
        /// level and returns without processing.
        /// </summary>
        public override void Execute(Dictionary<string, object> parameters)
        {
            RegisterEvents();
            Log("Starting RT Batch Upload", TraceEventType.Information, Priority.High, 100);
            var settings = GetSettings(parameters);
            var customSettings = GetCustomSettings<ReturnsTechnology_TaasJob_TaaSJobSettings>(settings);
            Log("RT Batch Job Settings Loaded", TraceEventType.Information, Priority.High, 100);

            // A missing settings object or an unset batch ID stops the job here.
            if (customSettings == null || !customSettings.BatchDatabaseID.HasValue)
            {
                Log("Returns Technology settings do not contain valid batch.", TraceEventType.Information, Priority.High, 100);
                return;
            }

            if (!customSettings.BatchDatabaseID.HasValue)
            {
                Log("Returns Technology batch not selected.", TraceEventType.Information, Priority.High, 100);
                return;
            }
            var batchID = customSettings.BatchDatabaseID.Value;
            // GetBatch throws if no batch has this ID, so an unknown ID ends Execute with an
            // exception before the file check runs.
            var batch = this.Container.Resolve<IGetBatches>().GetBatch(customSettings.BatchDatabaseID.Value);
            var filename = customSettings.InputFileName;
            if (string.IsNullOrEmpty(filename) || !System.IO.File.Exists(filename))
            {
                Log("RT Batch Input file is missing or not found `" + filename + "`", TraceEventType.Information, Priority.High, 100);
                return;
            }

            if (batch == null)
            {
                Log("RT Batch provider could not be resolved.  Please verify your mapping and installed modules.", TraceEventType.Information, Priority.High, 100);
                return;
            }

            // The engine instance is created from the batch's ParentID, the integration that owns
            // the mapping.
            var integrationEngine = this.Container.Resolve<Client.Infrastructure.Integration.IIntegrationWizardEngine>().GetNewIntegrationInstance(batch.ParentID);

            if (integrationEngine == null)
            {
                Log("Batch mapping could not be resolved from the integration provider.", TraceEventType.Information, Priority.High, 100);
                return;
            }
            _ServiceLogger.Log("Running batch with file `" + filename + "`");
            object status = null;
            // The engine receives the job ID, a null status object and the input file path.
            integrationEngine.ProcessBatch(JOB_ID, status, filename);


            Log("End ReturnsTechnology_TaasJob_TaaSJob Job", TraceEventType.Information, Priority.High, 100);
            // Handlers are removed only after ProcessBatch returns.
            UnregisterEvents();
        }
        #endregion

    }

    /// <summary>
    /// Settings stored for the job and edited by the popup view model; BatchDatabaseID is null
    /// until a batch is chosen.
    /// </summary>
    [Serializable]
    public class ReturnsTechnology_TaasJob_TaaSJobSettings
    {

        public string InputFileName { get; set; }
        public int? BatchDatabaseID { get; set; }
        public string BatchGUIDType { get; set; }

        public ReturnsTechnology_TaasJob_TaaSJobSettings()
        {
            this.InputFileName = "";
            this.BatchDatabaseID = null;
            this.BatchGUIDType = "";
        }
    }
    /// <summary>
    /// Tells the host which control edits the job's extra settings and which type those settings
    /// deserialize to.
    /// </summary>
    public class ReturnsTechnology_TaasJob_TaaSJobConfig : PriraVik.Client.Infrastructure.ServiceJobs.IServiceJobConfiguration
    {
        public Type AdditionalSettingsControlType
        {
            get
            {
                return typeof(PriraVik.Desktop.ReturnTechnology.Batch.ViewModels.ReturnsTechnology_TaasJob_TaaSJobConfiguration_PopupViewModel);
            }
        }
        public Type AdditionalSettingType
        {
            get
            {
                return typeof(ReturnsTechnology_TaasJob_TaaSJobSettings);
            }
        }
    }
}
