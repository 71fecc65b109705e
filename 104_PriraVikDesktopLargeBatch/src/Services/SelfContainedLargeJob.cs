/*
 * Runs one large batch job against a local database file, identified by the new GUID in
 * UniqueJobID. The constructor resolves the aggregator, data layer, database processor, current
 * sender and wizard engine, subscribes to cancel, progress and exit events, and then loads the
 * module settings. CreateLargeBatch imports data into a new database file, and Start processes a
 * database. Progress arrives through UpdateCountEvent into Status. Dispose unsubscribes, cancels
 * processing and nulls the data layer and processor, so other members should not be used
 * afterwards.
 */
using System;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Queue;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.LargeBatch.Events;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.ComponentModel;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public class SelfContainedLargeJob : ISelfContainedJob, IDisposable, INotifyPropertyChanged
    {
        private ICurrentSender _CurrentSender;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IApplicationCommands _Commands;
        private IIntegrationWizardEngine _IntegrationWizard;
        private IDataLayer _DataLayer;
        private IDatabaseService _DatabaseProcessor;

        private JobData _CurrentJob;

        private SelfContainedJobStatus _Status;

        private string _SPODPath = "";
        private string _DataFolder = "";
        private bool _SPODDownload = false;
        private bool _TrackingDetails = false;
        private int _ThreadCount = 5;

        // This is a unique id of the job held by this class.
        public string UniqueJobID { get; private set; }


        /// <summary>
        /// Passing in the container.
        /// </summary>
        public SelfContainedLargeJob(IUnityContainer c)
        {
            // UniqueJobID is set before Resolve subscribes, so Cancel(string) always compares
            // incoming ids against the final value.
            this.UniqueJobID = Guid.NewGuid().ToString();

            this._Container = c;

            Resolve();
            LoadSettings();
        }

        public string DatabasePath
        {
            get
            {
                if (_DataLayer != null)
                    return _DataLayer.DatabasePath;
                else
                    return "";
            }
        }

        /// <summary>
        /// Null until the first UpdateCountEvent, when UpdateStatus creates it.
        /// </summary>
        public SelfContainedJobStatus Status {
            get { return _Status; }
        }

        private void RegisterEvents()
        {
            // UnRegisterEvents removes these same four subscriptions; any subscription added here
            // needs a matching Unsubscribe there.
            _EventAggregator.GetEvent<CancelLargeBatchEvent>().Subscribe(Cancel);
            _EventAggregator.GetEvent<UpdateCountEvent>().Subscribe(UpdateStatus);

            _EventAggregator.GetEvent<CancelLargeBatchProcessEvent>().Subscribe(CancelDatabaseTrack);
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ToolboxExiting);
        }

        private void UnRegisterEvents()
        {
            _EventAggregator.GetEvent<CancelLargeBatchEvent>().Unsubscribe(Cancel);
            _EventAggregator.GetEvent<UpdateCountEvent>().Unsubscribe(UpdateStatus);
            _EventAggregator.GetEvent<CancelLargeBatchProcessEvent>().Unsubscribe(CancelDatabaseTrack);
            _EventAggregator.GetEvent<ExitApplicationNotification>().Unsubscribe(ToolboxExiting);
        }

        private void ToolboxExiting(string message)
        {
            System.Diagnostics.Debug.WriteLine("Toolbox Exiting.  Kill Large Batch Self Contained Job.");
            Cancel();
        }

        /// <summary>
        /// Creates Status on first use, copies the counts into it, and then raises a change for
        /// Status so bindings read it again.
        /// </summary>
        private void UpdateStatus(UpdateCount c)
        {
            if (_Status == null)
                _Status = new SelfContainedJobStatus();

            _Status.UpdateCount(c);

            this.OnPropertyChanged("Status");
        }

        /// <summary>
        /// Cancels only when the published file path exactly equals this job's open DatabasePath.
        /// An empty path on either side does nothing.
        /// </summary>
        private void CancelDatabaseTrack(string file)
        {
            if (!string.IsNullOrEmpty(file) && _DataLayer != null && !string.IsNullOrEmpty(_DataLayer.DatabasePath)) 
            {
                if (_DataLayer.DatabasePath == file) Cancel();
            }
        }
        private void Cancel(string uniqueID)
        {
            if (uniqueID == this.UniqueJobID) Cancel();
        }

        public void ExportDatabase(bool exportAllColumns, string fileName, string jobID, Models.ExportType exportType)
        {
            _DataLayer.Export(exportAllColumns, fileName, jobID, exportType);
        }

        private void Resolve()
        {
            _EventAggregator = this._Container.Resolve<IEventAggregator>();
            _Logger = this._Container.Resolve<ILogger>();
            _Commands = this._Container.Resolve<IApplicationCommands>();

            _DataLayer = this._Container.Resolve<IDataLayer>();
            _DatabaseProcessor = _Container.Resolve<IDatabaseService>();
            _CurrentSender = _Container.Resolve<ICurrentSender>();
            _IntegrationWizard = _Container.Resolve<IIntegrationWizardEngine>();

            RegisterEvents();
        }

        /// <summary>
        /// Calls Cancel(true) on the processor and closes the connection before dropping the
        /// references. After this, any member that uses _DataLayer or _DatabaseProcessor without a
        /// null check throws a NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            UnRegisterEvents();
            
            _DatabaseProcessor.Cancel(true);

            _DataLayer.CloseConnection();

            _IntegrationWizard = null;
            _DatabaseProcessor = null;
            _DataLayer = null;
        }

        /// <summary>
        /// Publishes BatchCancel carrying UniqueJobID, then calls CancelImmediately on the
        /// processor when one is present.
        /// </summary>
        public void Cancel()
        {
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.BatchCancel>().Publish(this.UniqueJobID);
            System.Diagnostics.Debug.WriteLine("Cancel Self Contained Job.");

            if (_DatabaseProcessor != null)
                _DatabaseProcessor.CancelImmediately();
        }

        /// <summary>
        /// Opens the database, builds a BatchJob summary from the stored JobData, and closes the
        /// connection again. Processed is 0 and CreateDate is the current time, not a stored value.
        /// </summary>
        public BatchJob GetBatchJobData()
        {
            _DataLayer.Open();

            JobData data = _DataLayer.GetJobData();

            BatchJob job = new BatchJob();
            job.Name = data.JobName;
            job.Address = data.AddressChecker;
            job.CreateDate = DateTime.Now;
            job.Path = _DataLayer.DatabasePath;
            job.Processed = 0;
            job.Rate = data.Rate;
            job.Records = 0;
            job.SPOD = data.SPOD;
            job.SPODPath = data.SPODPath;
            job.ListManager = data.ListManager;
            job.ReturnsTechnology = data.ReturnsTechnology;

            // Flags are checked in the order Rate, AddressChecker, ListManager, ReturnsTechnology,
            // and the first true flag picks the count method. For example, a job with both Rate
            // and ListManager set uses RecordRateCount. With no flag set, RecordCount is used.
            if (data.Rate)
            {
                job.Records = _DataLayer.RecordRateCount();
            }
            else if (data.AddressChecker)
            {
                job.Records = _DataLayer.RecordCountAV();
            }
            else if (data.ListManager)
            {
                job.Records = _DataLayer.RecordCountListManager();
            }
            else if (data.ReturnsTechnology)
            {
                job.Records = _DataLayer.RecordCountReturnsTechnology();
            }
            else
            {
                job.Records = _DataLayer.RecordCount();
            }

            _DataLayer.CloseConnection();

            return job;
        }

        private void LoadSettings(string s = "")
        {
            // This Desktop default is overwritten by the DataFolder setting, together with the
            // SPOD, detail and thread values.
            _DataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\PriraVikLargeBatch\\";

            ModuleSettings settings = _Container.Resolve<ModuleSettings>("Large Batch Settings");
            // Settings are resolved by the name "Large Batch Settings" and loaded at machine level
            // under this machine's name.
            settings.Load(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.MACHINE, Environment.MachineName);

            if (settings != null)
            {
                _DataFolder = settings.DataFolder;
                _SPODPath = settings.SPODPath;
                _SPODDownload = settings.DownloadSPOD;
                _TrackingDetails = settings.DownloadDetails;
                _ThreadCount = settings.NumberOfThreads;

            }
        }

        /// <summary>
        /// Closes any current connection, resolves a data layer from the container and opens the
        /// given file. Later database calls go through this instance.
        /// </summary>
        public void SetDatabase(string databaseFile)
        {
            CloseDatabase();
            _DataLayer = _Container.Resolve<IDataLayer>();
            _DataLayer.OpenConnection(databaseFile);
        }

        public void CloseDatabase()
        {
            if (_DataLayer != null)
                _DataLayer.CloseConnection();
        }

        public void Stop()
        {
            _DatabaseProcessor.Cancel(true);
        }

        /// <summary>
        /// Works on whatever database the current data layer points to: it opens it, reads the job
        /// record into _CurrentJob, applies the thread count from settings and passes the data
        /// layer to ProcessDatabase.
        /// </summary>
        public void Start()
        {
            _DataLayer.Open();

            _CurrentJob = _DataLayer.GetJobData();

            _DatabaseProcessor.ThreadCount = _ThreadCount;
            _DatabaseProcessor.ProcessDatabase(_DataLayer);
        }

        public bool JobIsRunning
        {
            get
            {
                return _DatabaseProcessor.ProcessingDatabase;
            }
        }

        public void Start(string database)
        {
            

            if (!System.IO.File.Exists(database)) throw new Exception("Large Batch Database is missing.  Please check file `" + database + "`");
            SetDatabase(database);
            Start();
        }

        public string CurrentDatabaseFile
        {
            get
            {
                return _DataLayer.DatabasePath;
            }
        }
        private void UpdateBatchStatus(string s)
        {
        }

        /// <summary>
        /// The argument is matched against BatchItem.DatabaseID through IGetBatches, which throws
        /// if nothing matches; the result is passed to the overload below.
        /// </summary>
        public int CreateLargeBatch(int parentId, string jobName = "", string importFileName = "")
        {
            BatchItem item;
            IGetBatches getter = _Container.Resolve<IGetBatches>();
            item = getter.GetBatch(parentId);
            return CreateLargeBatch(item, jobName, importFileName);
        }
        /// <summary>
        /// Creates a new database for the selected batch, imports into it through the batch's
        /// wizard engine and returns the record count. Any failure is logged, wrapped with the
        /// prefix "Error creating large batch in database." and rethrown after the connection is
        /// closed.
        /// </summary>
        public int CreateLargeBatch(BatchItem selectedBatch, string jobName="", string importFileName="")
        {
            int records = 0;
            Exception ex = null;

            try
            {
                // An empty TypeGUID marks the "Select Batch" placeholder built by
                // GetBatchesService, so choosing that placeholder is rejected here.
                if (selectedBatch == null || selectedBatch.TypeGUID == "")
                {
                    throw new Exception("An import mapping was not selected.  Please select or create an import mapping prior to running a job");
                }

                if (string.IsNullOrEmpty(jobName) )
                {
                    jobName = "Import_" + DateTime.Now.ToString("yyyyMMdd");
                }

                JobData data = new JobData();
                data.JobName = jobName;
                data.SPODPath = _SPODPath;
                data.SPOD = _SPODDownload;
                data.Details = _TrackingDetails;

                UpdateBatchStatus("Starting Batch");

                Sender sender = _CurrentSender.CurrentSender;

                // The current sender must have a web services meter; otherwise the job stops
                // before any file is created.
                if (sender.WebServicesMeter == null)
                {
                    throw new Exception("The selected sender is not web services enabled.  Please select a different sender.");
                }

                if (data.SPOD && string.IsNullOrEmpty(data.SPODPath))
                    throw new Exception("SPOD Download folder must be specified.");

                if (data.SPOD && !System.IO.Directory.Exists(data.SPODPath))
                {
                    System.IO.Directory.CreateDirectory(data.SPODPath);
                }

                
                string newPath = _DataFolder + "\\";

                // The ListManager and ReturnManager batch types use a fixed file name in the data
                // folder, so every job of those types opens the same path.
                if (selectedBatch.TypeGUID == "salmV20210817")
                {
                    newPath = newPath + "ListManagerProcessingDB.SDF";
                }
                else if (selectedBatch.TypeGUID == "rt20210817")
                {
                    newPath = newPath + "ReturnManagerProcessingDB.SDF";
                }
                else 
                {
                    System.Globalization.CultureInfo cultInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Globalization.TextInfo txtInfo = cultInfo.TextInfo;
                    // The job name is title-cased and stripped of spaces, so "march run" becomes
                    // "MarchRun". It is then joined with the batch description, also stripped of
                    // spaces.
                    string newFile = txtInfo.ToTitleCase(data.JobName).Replace(" ","") + "_" + selectedBatch.Description.Replace(" ","");

                    // Doubled backslashes are collapsed to one, which would also shorten a UNC
                    // prefix, so a leading backslash is added back when the folder began with two;
                    // for example, \\server\jobs\ keeps its \\server start. The timestamp makes
                    // names differ by the second.
                    newPath = (newPath.StartsWith("\\\\") ? "\\" : "") + (newPath + newFile + "_DalsavelBatch_" + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + ".SDF").Replace("\\\\", "\\").Trim();
                }

                


                SetDatabase(newPath);

                LargeBatchDataProviderAdditionalSettings additionalSettings = new LargeBatchDataProviderAdditionalSettings();

                // The data layer is cast to BasicDataLayer; any other implementation throws
                // InvalidCastException, which the catch below wraps.
                additionalSettings.DataBase = (PriraVik.Desktop.LargeBatch.Services.BasicDataLayer)this._DataLayer;

                data.SetBatchType(selectedBatch.TypeGUID);
                // SetJob stores the job settings and GetJobData reads them back, so data reflects
                // what the database holds.
                _DataLayer.SetJob(data);

                data = _DataLayer.GetJobData();

                // A fresh engine instance is taken for the batch's ParentID (the wizard's
                // DatabaseID), and the import runs under this job's UniqueJobID.
                IIntegrationWizardEngine engine = _IntegrationWizard.GetNewIntegrationInstance(selectedBatch.ParentID);

                engine.ProcessBatch(this.UniqueJobID, additionalSettings, importFileName);
                
                records = _DataLayer.RecordCount();

            }
            catch (Exception exc)
            {
                _Logger.Log(exc.ToString(), "Large Batch", Priority.Medium, 0, TraceEventType.Error);
                ex = new Exception("Error creating large batch in database. " + exc.Message, exc);
            }

            // Runs after both success and failure, before the wrapped exception is thrown.
            _DataLayer.CloseConnection();

            if (ex != null)
                throw ex;

            return records;
        }

        /// <summary>
        /// Clears the address, list manager, rated and tracked flags in the current database, then
        /// closes the connection.
        /// </summary>
        public void Reset()
        {
            _DataLayer.Open();

            _DataLayer.ClearAV();
            _DataLayer.ClearListManager();
            _DataLayer.ClearRated();
            _DataLayer.ClearTrackedFlag();

            CloseDatabase();
        }

        public void Reset(string databasePath)
        {
            SetDatabase(databasePath);
            Reset();
            CloseDatabase();
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) { this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }



    }
}
