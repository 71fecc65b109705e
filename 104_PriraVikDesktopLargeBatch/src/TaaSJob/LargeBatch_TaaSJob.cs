/*
 * Runs a large batch as a scheduled service job. Execute resolves its services, subscribes logging
 * handlers to batch events and reads the job's custom settings. When a batch database ID is
 * present, it loads that batch and builds a timestamped run name from its description. It then
 * creates and starts the self-contained job and, if requested, exports the database. The event
 * handlers only write progress, completion and per-row errors to the service logger. When a batch
 * runs, Execute removes its subscriptions before returning, and Dispose removes them as well.
 * LargeBatch_TaaSJobSettings is the serializable settings shape that Execute reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.ServiceJobs;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.LargeBatch.Events;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.Entities.Toolbox;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Services;
using System.Windows;
using System.Threading;
using PriraVik.LargeBatch.BusinessObjects.SALM;
using System.Text.RegularExpressions;

using PriraVik.Client.Infrastructure.Config;
using PriraVik.Client.Infrastructure.Caching;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Performance;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Desktop.LargeBatch.Views;
using PriraVik.Desktop.LargeBatch.Properties;
using BusinessObjects = PriraVik.BusinessObjects.Shipping.SPOD.SPODCompletedBatch;
using IToolboxServiceJob = PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob;
using ExportType = PriraVik.Desktop.LargeBatch.Models.ExportType;

namespace PriraVik.Desktop.LargeBatch.TaaSJob
{
    public class LargeBatch_TaaSJob : ServiceJobBase, IToolboxServiceJob, IDisposable
    {
        #region local variables
        IApplicationCommands _Commands;

        IDatabaseService _DatabaseService;
        BasicDataLayer _BasicDataLayer;

        /// <summary>
        /// Name returns JOB_NAME, which is also passed to the base constructor, and UniqueID
        /// returns JOB_ID.
        /// </summary>
        public const string JOB_NAME = "Large Batch Process";
        public const string JOB_ID = "LargeBatch_TaaSJob-edbf9a8d-271f-4c61-a886-248802e5cd67";
        #endregion

        #region Properties
        /// <summary>
        /// Alias for the base class Logger; every event handler below writes through it.
        /// </summary>
        private IServiceLogger _ServiceLogger => Logger;
        public override string Name => JOB_NAME;
        public override string JobLogName => "TaaSLargeBatch_Log";
        public override string Description => "Run Large Batch";
        public override string UniqueID => JOB_ID;
        /// <summary>
        /// Returns a fresh empty dictionary on every read, because the job asks the user for no
        /// values of its own.
        /// </summary>
        public override Dictionary<string, Type> ExpectedUserSuppliedValues
        {
            get
            {
                var d = new Dictionary<string, Type>();
                return d;
            }
        }
        /// <summary>
        /// Returns a new configuration on each read. It names the settings popup view model and
        /// LargeBatch_TaaSJobSettings as the custom settings type.
        /// </summary>
        public override IServiceJobConfiguration Configuration
        {
            get { return new LargeBatch_TaaSJobConfig(); }
        }
        #endregion

        #region Constructor
        public LargeBatch_TaaSJob(IUnityContainer container) : base(container, JOB_NAME)
        {
        }
        #endregion

        #region public methods
        /// <summary>
        /// Removes the event subscriptions. This also covers runs where Execute found no valid
        /// batch and returned without unsubscribing.
        /// </summary>
        public void Dispose()
        {
            UnregisterEvents();
        }
        #endregion

        #region private methods
        private void RegisterEvents()
        {
            EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            EventAggregator.GetEvent<UpdateCountEvent>().Subscribe(UpdateStatus);
        }

        /// <summary>
        /// Prism unsubscribes by delegate, so each handler here must be the same method that was
        /// passed in RegisterEvents.
        /// </summary>
        private void UnregisterEvents()
        {
            EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
            EventAggregator.GetEvent<UpdateCountEvent>().Unsubscribe(UpdateStatus);
        }

        /// <summary>
        /// Logs the processed and remaining counts. When AverageSpeed is above zero, it also logs
        /// the per-minute rate as 60 divided by AverageSpeed, so an average of 2.5 s per row gives
        /// 24 per minute. The guard keeps a zero average out of the division.
        /// </summary>
        private void UpdateStatus(UpdateCount c)
        {
            string s = "";
            s = "Processed row: " + c.Processed.ToString() + " remaining: " + c.Remaining.ToString();
            if (c.AverageSpeed > 0)
                s += " Avg Speed: " + c.AverageSpeed.ToString("0.00") + "s or " + (60 / c.AverageSpeed).ToString("0.0/min.");
            _ServiceLogger.Log(s);

        }

        private void BatchStarted(string s)
        {
            _ServiceLogger.Log("Batch Started: " + s);
        }

        private void BatchComplete(BatchCompleteEventArgs e)
        {
            _ServiceLogger.Log("Batch Complete" + DateTime.Now.TimeOfDay.ToString());
            _ServiceLogger.Log(e.Message);
        }

        private void UpdateBatchStatus(Client.Infrastructure.Events.BatchStatusUpdateArgs s)
        {
            _ServiceLogger.Log(s.Message);
        }

        /// <summary>
        /// Every processed record is logged. A separate error line with the row index is added only
        /// when the reply has Error set and no Output.
        /// </summary>
        private void BatchRecordProcessed(BatchReply r)
        {
            _ServiceLogger.Log("Record Process" + r.Input.ToString());
            if (r.Error && r.Output == null)
            {
                _ServiceLogger.Log("Row: " + ((int)r.Index.Value).ToString() + ":" + r.Message, TraceEventType.Error);
            }
        }
        #endregion

        #region IToolboxServiceJob Members
        /// <summary>
        /// Services are resolved and handlers subscribed before the job starts, so that progress
        /// events reach the log. Settings come from the parameters, and the subscriptions are
        /// removed only after the run and the optional export.
        /// </summary>
        public override void Execute(Dictionary<string, object> parameters)
        {
            //Step 6:  register events used in background processing.
            _Commands = Container.Resolve<IApplicationCommands>();
            _DatabaseService = Container.Resolve<IDatabaseService>();
            _BasicDataLayer = Container.Resolve<BasicDataLayer>();

            RegisterEvents();

            Log("Starting Large Batch", TraceEventType.Information, Priority.Normal, 100);
            // get the refreshed additionalSettings (NameValueCollection) sent from TaasService.JobManager.
            JobSettings additionalSettings = GetSettings(parameters);
            // get our strongly typed custom settings that were added to the additionalSettings collection via extension method.
            LargeBatch_TaaSJobSettings customSettings = GetCustomSettings<LargeBatch_TaaSJobSettings>(additionalSettings);
            Log("Large Batch Job Settings Loaded", TraceEventType.Information, Priority.Normal, 100);

            //Dispatch to large batch job runner:

            if (customSettings == null ||  !customSettings.BatchDatabaseID.HasValue)
            {
                // Without settings or a batch database ID, nothing runs and only this line is
                // logged.
                Log("Large batch settings do not contain valid batch.", TraceEventType.Information, Priority.Normal, 100);
            }
            else
            {
                ISelfContainedJob job = Container.Resolve<ISelfContainedJob>();
                IGetBatches getBatchesService = Container.Resolve<IGetBatches>();

                string inputfilepath = customSettings.InputFileName;
                int databaseID = customSettings.BatchDatabaseID.Value;
                // The stored batch supplies the description that becomes the name passed to
                // CreateLargeBatch.
                BatchItem item = getBatchesService.GetBatch(databaseID);

                //Sanatize
                Regex rgx = new Regex("[^a-zA-Z0-9 -]");
                // Removes every character except ASCII letters, digits, spaces and hyphens, trims,
                // drops the spaces, and then appends the local time as yyyyMMdd_HHmmss. Example:
                // the description Ship #12 - East gives Ship12-East followed by an underscore and
                // the timestamp.
                string description = rgx.Replace(item.Description, "").Trim().Replace(" ","");
                string filepath = description + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");

                job.CreateLargeBatch(databaseID, filepath, inputfilepath);
                job.Start();
                Log("Large Batch Process Completed", TraceEventType.Information, Priority.Normal, 100); // long running job

                if (customSettings.ExportEnabled)
                {
                    Log("Large Batch Export Requested", TraceEventType.Information, Priority.Normal, 100);
                    // The export path and format come from the ExportFile of the job settings,
                    // which the settings constructor creates.
                    string exportfilepath = customSettings.ExportFile.FormattedFileName;
                    ExportType exporttype = customSettings.ExportFile.ExportType;

                    //Get setting for all columns rather than the selected columns.
                    bool included_AllColumns = true;
                    string SAUUID = "";

                    // The stored per-machine module settings decide whether all columns or only
                    // mapped columns are exported. The default of true stays only when no settings
                    // object comes back.
                    ModuleSettings settings = Container.Resolve<ModuleSettings>("Large Batch Settings");
                    settings.Load(SettingsImplementationLevel.Written, System.Environment.MachineName);
                    if (settings != null)
                    {
                        included_AllColumns = settings.ExportAllColumns;
                    }

                    job.ExportDatabase(included_AllColumns, exportfilepath, SAUUID, exporttype);
                }

                //Step 7:  unregister events so no further processing is performed.
                UnregisterEvents();
            }
        }

        /// <summary>
        /// Builds a database file path inside the configured data folder. The batch type key
        /// salmV20210817 maps to a fixed ListManagerProcessingDB.SDF, and any other key maps to a
        /// timestamped name. ToTitleCase lowercases every letter after the first in each word, so
        /// the default job name AutomatedBatch becomes Automatedbatch. The result is the folder,
        /// then Automatedbatch_TaasJob_DalsavelBatch_, then the local time as yyyy-MM-dd HHmmss,
        /// then .SDF.
        /// </summary>
        private string ReturnDatabasePath(string batchGUIDType, string JobName = "AutomatedBatch", string Description = "TaasJob")
        {
            string dbpath = "";


            ModuleSettings settings = Container.Resolve<ModuleSettings>("Large Batch Settings");
            settings.Load(SettingsImplementationLevel.Written, System.Environment.MachineName);
            if (settings != null)
            {
                dbpath = settings.DataFolder;
            }

            string finaldbpath = dbpath + @"\";
            if (batchGUIDType == "salmV20210817")
            {
                finaldbpath += "ListManagerProcessingDB.SDF";
            }
            else {
                System.Globalization.CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
                System.Globalization.TextInfo textInfo = cultureInfo.TextInfo;
                string sanitized_JobName = textInfo.ToTitleCase(JobName).Replace(" ", "")
                    + "_"
                    + Description.Replace(" ", "");
    
                // Collapsing doubled backslashes would break a UNC path, so one backslash is put
                // back in front first. A folder of \\server\share therefore still starts with two
                // backslashes. The space inside the timestamp stays in the file name.
                finaldbpath = (finaldbpath.StartsWith(@"\\") ? @"\" : "") + (finaldbpath + sanitized_JobName + "_DalsavelBatch_" + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + ".SDF").Replace(@"\\", @"\").Trim();
            }


            return finaldbpath;
        }
        #endregion
    }

    #region TaaSJobSettings

    //
    // Summary:
    //     custom job settings to store input file, batch ID, and various export configuration settings.
    [Serializable]
    public class LargeBatch_TaaSJobSettings
    {
        //
        // Summary:
        //     path to input file
        public string InputFileName { get; set; }
        //
        // Summary:
        //     to identify our database batch
        public int? BatchDatabaseID { get; set; }

        // some custom information to pass into batch job provider
        // Summary:
        //     'SALM'
        public string BatchGUIDType { get; set; }
        /// <summary>
        /// Execute exports only when this is true.
        /// </summary>
        public bool ExportEnabled { get; set; }
        //
        // Summary:
        //     defines which export format we want to use.
        public ExportFileFormat ExportFile { get; set; }

        /// <summary>
        /// The defaults are an empty input path, no batch ID (so Execute runs nothing), export
        /// switched off and a non-null ExportFile.
        /// </summary>
        public LargeBatch_TaaSJobSettings()
            : base()
        {
            InputFileName = "";
            BatchDatabaseID = null;

            BatchGUIDType = "";
            ExportEnabled = false;
            ExportFile = new ExportFileFormat();
        }
    }
    #endregion

}
