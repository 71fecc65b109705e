/*
 * Drives the large-batch screen: it keeps a list of job database files found in the data folder, a
 * list of batch profiles to start new jobs from, and progress fields for the job being created or
 * tracked. Commands start, restart, reset, stop, cancel, export, import and delete jobs, mostly by
 * handing work to resolved services on background workers or tasks and then returning to the UI
 * dispatcher to change bound collections. Progress arrives through event-aggregator subscriptions
 * made in the constructor, and most batch handlers act only when the event's id matches the id
 * recorded when the current batch was started. Settings are reloaded on demand and supply the data
 * folder and the cap on concurrently running jobs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.LargeBatch.Events;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Services;
using PriraVik.Desktop.LargeBatch.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using ExportType = PriraVik.Desktop.LargeBatch.Models.ExportType;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.LargeBatch.ViewModels
{
    /// <summary>
    /// Implements IDisposable so the exit notification can unsubscribe handlers, empty both lists
    /// and cancel the database service in one call.
    /// </summary>
    public class MainViewModel : ViewModelBase, IMainViewModel, IDisposable
    {
        #region Constructor/Destructor

        #region Constructor


        /// <summary>
        /// Subscriptions are made before any loading so events raised during the loads are already
        /// handled. LoadBatches("Constructor") picks the string overload and fills the profile
        /// list, while LoadSettings("LGBATCH") sets DataFolder and the job cap and then scans the
        /// data folder through the parameterless overload. The running-jobs registry is resolved
        /// last; neither load reads it.
        /// </summary>
        public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Large Batch")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            //button state events
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(LoadBatches);

            //State service events
            _EventAggregator.GetEvent<StatusUpdateEvent>().Subscribe(UpdateBatchMessage);
            _EventAggregator.GetEvent<UpdateCountEvent>().Subscribe(UpdateCount);
            _EventAggregator.GetEvent<LargeBatchCanceledOrCompletedEvent>().Subscribe(LargeBatchCanceled);

            //loads
            _EventAggregator.GetEvent<SettingsSaved>().Subscribe(LoadSettings);
            _EventAggregator.GetEvent<ExportDatabaseEvent>().Subscribe(ExportJobItem);
            _EventAggregator.GetEvent<UpdateBatchDialogMessage>().Subscribe(UpdateMessage);

            _EventAggregator.GetEvent<JobListChangeEvent>().Subscribe(RebindJobNumbers);


            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ToolboxExit);

            _Commands = _Container.Resolve<IApplicationCommands>();
            LoadBatches("Constructor");
            LoadSettings("LGBATCH");

            // Resolved by the concrete RunningJobs type but stored as IRunningBatchJobs;
            // RestartJob, the delete command and cancel-all all go through this stored instance.
            _RunningBatchJobs = _Container.Resolve<RunningJobs>();
        }

        /// <summary>
        /// Sets the closing flag before Dispose so any job-list scan requested afterwards returns
        /// at once instead of starting a background read.
        /// </summary>
        private void ToolboxExit(string s)
        {
            _ToolboxIsClosing = true;
            Dispose();
        }

        /// <summary>
        /// Raises change notices only, so bindings re-read these values; no state in this class
        /// changes here.
        /// </summary>
        void RebindJobNumbers(JobListChangePayload c)
        {
            OnPropertyChanged("RunningBatchJobs");
            OnPropertyChanged("ActiveDatabases");
            OnPropertyChanged("JobCount");
        }

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Exposes the registry resolved in the constructor; RebindJobNumbers raises its change
        /// notice whenever the job list changes.
        /// </summary>
        public IRunningBatchJobs RunningBatchJobs
        {
            get => _RunningBatchJobs;
            private set
            {
                _RunningBatchJobs = value;
                OnPropertyChanged(nameof(RunningBatchJobs));
            }
        }

        public string JobName
        {
            get => _JobName;
            set
            {
                _JobName = value;
                OnPropertyChanged(nameof(JobName));
            }
        }

        public BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged(nameof(SelectedBatch));
            }
        }
        #endregion

        #region Combined  - Large Batch and SPOD Section
        #region Job List Properties

        public string ProcessedStatus
        {
            get => _ProcessedStatus;
            set
            {
                _ProcessedStatus = value;
                // Inside a setter the current method is named set_ProcessedStatus, and
                // Substring(4) strips the four characters of set_, so the notice names
                // ProcessedStatus. Every setter using this pattern depends on the code staying
                // inside a property setter.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool TrackingVisible
        {
            get => _TrackingVisible;
            set
            {
                _TrackingVisible = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // ButtonVisible is computed from this flag and BatchProgressBarVisible, so its
                // binding has to be told to re-read it.
                OnPropertyChanged(nameof(ButtonVisible));
            }
        }

        public string TrackingBarMessage
        {
            get => _TrackingBarMessage;
            set
            {
                _TrackingBarMessage = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        public ObservableCollection<BatchJob> Jobs
        {
            get => _Jobs;
            set
            {
                _Jobs = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Rebuilds Jobs from the .sdf files in the folder read fresh from settings. Calls without
        /// arguments bind to this overload, because C# prefers a candidate that needs no default
        /// arguments over the string overload. Reading happens on a pool thread into a local list,
        /// and only the continuation touches Jobs, marshalled onto the UI dispatcher because the
        /// collection is bound.
        /// </summary>
        private void LoadBatches()
        {

            // Skipped once the exit notification has arrived, so no file reads start during
            // shutdown.
            if (_ToolboxIsClosing) return;

            var jobs = new List<BatchJob>();

            Task.Run(() =>
            {
                try
                {
                    // The folder comes from settings loaded here rather than from DataFolder, so a
                    // value set on DataFolder alone does not change what is scanned.
                    ModuleSettings settings = _Container.Resolve<ModuleSettings>("Large Batch Settings");
                    settings.Load(SettingsImplementationLevel.CurrentUser, Environment.MachineName);
                    var path = settings.DataFolder;

                    // A missing folder leaves the local list empty, so the continuation still
                    // clears Jobs.
                    if (Directory.Exists(path))
                    {
                        // Only the top level of the folder is searched; with a three-letter
                        // extension pattern, Windows also matches longer extensions that begin
                        // with sdf.
                        var fileNames = Directory.GetFiles(path, "*.sdf");
                        foreach (var fileName in fileNames)
                        {
                            // Each file has its own try, so one unreadable database is left out
                            // and the loop continues with the next file.
                            try
                            {
                                BasicDataLayer dl = new BasicDataLayer(_EventAggregator, _Container, _Logger);
                                dl.OpenConnection(fileName);
                                JobData jd = dl.GetJobData();
                                BatchJob bj = new BatchJob();
                                
                                // CreateDate is the file's last write time, not a value stored in
                                // the database.
                                bj.CreateDate = File.GetLastWriteTime(fileName);                                
                                bj.Name = jd.JobName.Trim();
                                bj.Address = jd.AddressChecker;
                                bj.Rate = jd.Rate;
                                bj.SPOD = jd.SPOD;
                                bj.SPODPath = jd.SPODPath;
                                bj.ListManager = jd.ListManager;
                                bj.ReturnsTechnology = jd.ReturnsTechnology;

                                // A LastUpdate value that cannot be converted leaves the property
                                // at its existing value, and the job is still listed.
                                try
                                {
                                    bj.LastUpdate = Convert.ToDateTime(jd.LastUpdate);
                                }
                                catch (Exception ex1)
                                {
                                }

                                bj.Path = fileName;
                                // The job joins the list before its counts are read, so a failure
                                // while counting keeps it listed with Records and Processed unset.
                                jobs.Add(bj);
                                // Counting uses the first true flag in this order: Address, Rate,
                                // ListManager, ReturnsTechnology, then the generic counts. For
                                // example, a job with both Rate and ListManager true gets the rate
                                // counts.
                                if (bj.Address)
                                {
                                    bj.Records = dl.RecordCountAV();
                                    bj.Processed = dl.RecordProcessedAV();
                                }
                                else if (bj.Rate)
                                {
                                    bj.Records = dl.RecordRateCount();
                                    bj.Processed = dl.RecordRateProcessed();
                                }
                                else if (bj.ListManager)
                                {
                                    bj.Records = dl.RecordCountListManager();
                                    bj.Processed = dl.RecordListManagerProcessed();
                                }
                                else if (bj.ReturnsTechnology)
                                {
                                    bj.Records = dl.RecordCountReturnsTechnology();
                                    bj.Processed = dl.RecordReturnsTechnologyProcessed();
                                }
                                else
                                {
                                    bj.Records = dl.RecordCount();
                                    bj.Processed = dl.RecordProcessed();
                                }

                                

                                dl.CloseConnection();
                            }
                            catch (Exception ex0)
                            {
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }).ContinueWith(antecedent =>
            {

                // OnlyOnRanToCompletion always applies here because the task body catches every
                // exception. Jobs is cleared and refilled in place rather than reassigned, so
                // views bound to the existing collection see the change; entries are ordered by
                // Name.
                try
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (Jobs == null) Jobs = new ObservableCollection<BatchJob>();
                        Jobs.Clear();

                        foreach (var j in jobs.OrderBy(k => k.Name))
                        {
                            Jobs.Add(j);
                        }

                    }));
                }
                catch (Exception ex)
                {
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public bool JobSelected
        {
            get => _JobSelected;
            set
            {
                _JobSelected = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion

        #region Restart Job


        /// <summary>
        /// Resets every listed job and then restarts each one, on a background worker so the UI
        /// thread is not blocked. ResetJob returns as soon as its own worker starts, so the 200 ms
        /// sleep is the only spacing between the two loops. Restarts beyond the concurrency cap are
        /// refused by RestartJob, each with its own notification.
        /// </summary>
        public ICommand RestartAllCommand
        {
            get
            {
                if (_RestartAllCommand == null)
                {
                    _RestartAllCommand = new RelayCommand(
                        param =>
                        {
                            BackgroundWorker rjp = new BackgroundWorker();
                            rjp.WorkerReportsProgress = true;
                            rjp.WorkerSupportsCancellation = false;
                            rjp.DoWork += (s, args) =>
                            {
                                // Jobs is enumerated from the worker thread, so the collection
                                // must not change while these loops run or enumeration throws.
                                foreach (BatchJob j in Jobs)
                                {
                                    ResetJob(j);
                                }
                                System.Threading.Thread.Sleep(200);
                                foreach (BatchJob j in Jobs)
                                {
                                    RestartJob(j);
                                }

                            };
                            rjp.RunWorkerCompleted += (s, args) =>
                            {
                            };
                            rjp.RunWorkerAsync();
                        },
                        param => true
                    );
                }
                return _RestartAllCommand;
            }
        }

        public ICommand RestartJobCommand
        {
            get
            {
                if (_RestartJobCommand == null)
                {
                    _RestartJobCommand = new RelayCommand(
                        param =>
                        {
                            // A parameter that is not a BatchJob, null included, is ignored.
                            if (param != null && param is BatchJob)
                            {
                                BatchJob tuItem = (BatchJob)param;
                                RestartJob(tuItem);
                            }
                        },
                        param => true
                    );
                }
                return _RestartJobCommand;
            }
        }

        /// <summary>
        /// Resets the job's database on a background worker using a freshly resolved job service.
        /// The completed handler zeroes the row's Processed count and disposes the service. It runs
        /// on the starting thread's synchronization context when there is one, such as the UI
        /// thread; when called from RestartAll's worker it runs on a pool thread.
        /// </summary>
        void ResetJob(BatchJob job)
        {
            ISelfContainedJob selfJob = _Container.Resolve<ISelfContainedJob>();
            BackgroundWorker rj = new BackgroundWorker();
            rj.DoWork += (s, args) =>
            {
                selfJob.Reset(job.Path);
            };
            rj.RunWorkerCompleted += (s, args) =>
            {
                job.Processed = 0;
                selfJob.Dispose();
            };
            rj.RunWorkerAsync();
        }

        /// <summary>
        /// Starts a job unless the registry already holds _MaxNumberOfJobs running jobs; with a cap
        /// of 3 and 3 running, the call only posts a notification, and a cap of 0 refuses every
        /// start. When no service is passed a new one is resolved, while RunBatchNew passes the one
        /// that created the batch. The service is added to the registry before it starts, so it
        /// counts toward the cap at once.
        /// </summary>
        void RestartJob(BatchJob JobData, ISelfContainedJob job = null)
        {
            if (!(_RunningBatchJobs.JobCount < _MaxNumberOfJobs))
            {
                _Commands.NotificationAreaMessage($"Only {_MaxNumberOfJobs} large batch jobs can be running at the same time.");
            }
            else
            {
                if (job == null)
                {
                    job = _Container.Resolve<ISelfContainedJob>();
                }

                // Filled inside the task and read by the continuation, which runs only after the
                // task body has finished, so the value is complete when read.
                Exception exx = null;

                _RunningBatchJobs.AddJob(job);

                Task.Run(() =>
                {
                    try
                    {
                        job.SetDatabase(JobData.Path);
                        job.Start();
                    }
                    catch (Exception ex0)
                    {
                        exx = ex0;
                    }
                }).ContinueWith(antecedent =>
                {
                    if (exx != null)
                    {
                        string msg = "Error processing batch. " + exx.Message;
                        _Commands.DisplayMessage("Error", msg);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        #endregion

        #region Export Job Logic

        /// <summary>
        /// Id stamped on the latest export request; the payload handler compares incoming requests
        /// against it.
        /// </summary>
        private string exportGUID = "";

        /// <summary>
        /// Only opens the export-type popup; the export itself starts when an ExportDatabaseEvent
        /// carrying the matching id arrives.
        /// </summary>
        public ICommand ExportJobCommand
        {
            get
            {
                if (_ExportJobCommand == null)
                {
                    _ExportJobCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is BatchJob)
                            {
                                BatchJob j = (BatchJob)param;
                                ExportJobItem(j);
                            }
                        },
                        param => true
                    );
                }
                return _ExportJobCommand;
            }
        }

        /// <summary>
        /// Handles ExportDatabaseEvent. The id check discards events for any request other than the
        /// latest one opened from ExportJobItem. The export runs on the dispatcher because
        /// ExportDatabase shows a save dialog, and an empty file name is passed so that dialog is
        /// always shown. A missing database file ends the request without a message.
        /// </summary>
        private void ExportJobItem(ExportDatabasePayload p)
        {
            if (p.UniqueID != exportGUID) return;

            if (File.Exists(p.Path))
            {
                Exception ex = null;

                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    try
                    {
                        string file = "";
                        ExportDatabase(p.fileType, file, p.Path);
                    }
                    catch (Exception e0)
                    {
                        ex = e0;
                    }
                }).Task
                .ContinueWith(antecedent =>
                {
                    // Errors thrown before the background export starts, such as during the job
                    // lookup or the dialog, are captured above and published here as a message.
                    if (ex != null)
                    {
                        Message msg = new Message();
                        msg.Title = "Export Error";
                        msg.MessageContents = ex.Message;
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        /// <summary>
        /// Stamps a new id in the format yyyyMMddHHmmss_fffff (fourteen digits, an underscore, five
        /// fraction digits) and passes it with the database path to the popup view model, which is
        /// opened through OpenPopupWindow. A request made within the same hundred-thousandth of a
        /// second as the previous one reuses its id.
        /// </summary>
        private void ExportJobItem(BatchJob j)
        {
            if (j == null) return;
            try
            {
                exportGUID = DateTime.Now.ToString("yyyyMMddHHmmss_fffff");

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var m = _Container.Resolve<ExportTypePopupViewModel>();
                    m.FilePath = j.Path;
                    m.UniqueID = exportGUID;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(m);
                }));
            }
            catch (Exception e)
            {
                Message msg = new Message();
                msg.Title = "Export Error";
                msg.MessageContents = e.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }

        /// <summary>
        /// Runs on the UI thread: it reads the job name, asks for a target file when file is empty,
        /// and then exports on a background worker behind a status dialog. One new guid identifies
        /// the dialog, is passed to the job's export, and closes the dialog when the worker
        /// completes. Cancelling the save dialog leaves file empty and returns before any dialog or
        /// worker is created.
        /// </summary>
        private void ExportDatabase(ExportType fileType, string file, string databaseFile)
        {
            bool? dialogResult = null;
            string guid = Guid.NewGuid().ToString();

            ISelfContainedJob job = _Container.Resolve<ISelfContainedJob>();
            job.SetDatabase(databaseFile);
            string jobName = job.GetBatchJobData().Name;

            if (file == "")
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // The default name is the job name with spaces removed, an underscore, and the
                // current time as yyyyMMdd_HHmm. A job named Spring Run exported as CSV is offered
                // as SpringRun_ followed by that stamp and .CSV.
                string baseName = jobName.Replace(" ", "") + "_" + DateTime.Now.ToString("yyyyMMdd_HHmm");

                // CSV and TAB have their own extensions; every other export type, Excel included,
                // gets .XLSX.
                if (fileType == ExportType.CSV)
                {
                    saveFileDialog.FileName = baseName + ".CSV";
                    saveFileDialog.DefaultExt = ".CSV";
                    saveFileDialog.Filter = "CSV documents (.CSV)|*.CSV";
                }
                else if (fileType == ExportType.TAB)
                {
                    saveFileDialog.FileName = baseName + ".TXT";
                    saveFileDialog.DefaultExt = ".TXT";
                    saveFileDialog.Filter = "Text Files (.txt)|*.txt";
                }
                else
                {
                    saveFileDialog.FileName = baseName + ".XLSX";
                    saveFileDialog.DefaultExt = ".XLSX";
                    saveFileDialog.Filter = "Excel 2016 documents (.XLSX)|*.XLSX";
                }
                saveFileDialog.InitialDirectory = DataFolder;

                dialogResult = saveFileDialog.ShowDialog();
                if (dialogResult == true)
                {
                    file = saveFileDialog.FileName;
                }
            }

            if (string.IsNullOrEmpty(file)) return;

            Exception ex = null;

            BackgroundWorker v = new BackgroundWorker();
            v.WorkerReportsProgress = true;
            v.WorkerSupportsCancellation = true;

            OpenStatusEvent openProcess = new OpenStatusEvent() { AllowCancel = false, JobGUID = guid, Message = "Pulling export records.  Initial pull may take a while…", Title = "Export Data" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openProcess);

            v.DoWork += (s, args) =>
            {
                try
                {
                    bool mappedColumns = false;
                    // Settings are loaded again inside the worker, so the mapped-columns choice
                    // reflects the values as they stand when the export runs.
                    ModuleSettings settings = _Container.Resolve<ModuleSettings>("Large Batch Settings");
                    settings.Load(SettingsImplementationLevel.CurrentUser, Environment.MachineName);
                    if (settings != null)
                    {
                        mappedColumns = settings.ExportMappedColumns;
                    }
                    job.ExportDatabase(mappedColumns, file, guid, fileType);
                }
                catch (Exception e0)
                {
                    ex = e0;
                }
            };
            // The status dialog closes first, before any error message, on both success and
            // failure.
            v.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = guid });

                if (ex != null)
                {
                    Message msg = new Message();
                    msg.Title = "Export Error";
                    msg.MessageContents = ex.Message;
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }

                // Only an existing output file is opened. After a 300 ms pause on a pool thread,
                // an Excel export opens in its associated application when Excel is installed, or
                // Explorer opens with the file selected; CSV and TAB exports open in Notepad. A
                // failure to start the process is shown as an export error.
                if (File.Exists(file))
                {
                    Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(300);
                    }).ContinueWith(antecedent =>
                    {
                        try
                        {
                            if (fileType == ExportType.Excel)
                            {
                                if (Excel.IsInstalled)
                                {
                                    System.Diagnostics.Process.Start(file);
                                }
                                else
                                {
                                    // Explorer's /select switch highlights the file in its folder,
                                    // and the path is quoted so spaces in it survive.
                                    string argument = "/select, \"" + file + "\"";
                                    System.Diagnostics.Process.Start("explorer.exe", argument);
                                }
                            }
                            else
                                System.Diagnostics.Process.Start("notepad.exe", file);
                        }
                        catch (Exception e1)
                        {
                            Message msg = new Message();
                            msg.Title = "Export Error";
                            msg.MessageContents = e1.Message;
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            };
            v.RunWorkerAsync();
        }

        #endregion

        #region Delete Job
        //delete
        private bool _CanDelete;

        /// <summary>
        /// Asks for confirmation through DialogBoxService on a pool thread. On Yes it stops the job
        /// by path, waits 50 ms, deletes the file if it is still present and rescans the data
        /// folder. The continuation also runs on a pool thread. A delete that throws, for example
        /// while the database is still open, is shown as a message, the rescan is skipped, and the
        /// job stays listed.
        /// </summary>
        public ICommand DeleteJobCommand
        {
            get
            {
                if (_DeleteJobCommand == null)
                {
                    _DeleteJobCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is BatchJob)
                            {
                                BatchJob j = (BatchJob)param;


                                DialogBox db = new DialogBox();
                                db.Title = "Delete?";
                                db.Message = "Do you wish to permanently batch job `" + j.Name + "`?";
                                db.Buttons.Yes = true;
                                db.Buttons.No = true;
                                DialogBoxStatus status = DialogBoxStatus.None;

                                Exception ex0 = null;

                                Task.Run(() =>
                                {
                                    DialogBoxService dbs = _Container.Resolve<DialogBoxService>();
                                    status = dbs.Show(db);

                                }).ContinueWith(antecedent =>
                                {

                                    // Any status other than Yes leaves the job untouched.
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        // The job is stopped before deletion so the running
                                        // registry no longer holds it; the 50 ms pause is the only
                                        // wait before the file is deleted.
                                        _RunningBatchJobs.StopJob(j.Path);
                                        try
                                        {
                                            System.Threading.Thread.Sleep(50);
                                            if (File.Exists(j.Path))
                                                File.Delete(j.Path);

                                            LoadBatches();

                                        }
                                        catch (Exception ex1)
                                        {
                                            string deleteMsgDB = "We could not delete the database at this time.  The database could be in use.  Please try removing the job at another time." + Environment.NewLine + Environment.NewLine + ex1.Message;
                                            _Commands.DisplayMessage("Delete Error", deleteMsgDB);
                                        }
                                    }
                                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                            }

                        },
                        param => true
                    );
                }
                return _DeleteJobCommand;
            }
        }

        #endregion

        /// <summary>
        /// Cap read by RestartJob; it stays 0 until LoadSettings reads it from settings.
        /// </summary>
        private int _MaxNumberOfJobs;

        /// <summary>
        /// Sets DataFolder to a Desktop subfolder, then overwrites it and the job cap from the
        /// Large Batch settings. It also handles SettingsSaved, and it rescans the job files only
        /// when the argument is exactly LGBATCH, as in the constructor; any other value only
        /// refreshes the folder and the cap.
        /// </summary>
        private void LoadSettings(string s = "")
        {
            DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\PriraVikLargeBatch\";

            ModuleSettings settings = _Container.Resolve<ModuleSettings>("Large Batch Settings");
            settings.Load(SettingsImplementationLevel.CurrentUser, Environment.MachineName);

            if (settings != null)
            {
                _MaxNumberOfJobs = settings.MaxConcurrentJobs;
                DataFolder = settings.DataFolder;
            }

            if (s == "LGBATCH")
                LoadBatches();
        }

        /// <summary>
        /// Only opens the settings popup; the values in this class change when LoadSettings runs,
        /// for example through SettingsSaved.
        /// </summary>
        public ICommand SettingsCommand
        {
            get
            {
                if (_SettingsCommand == null)
                {
                    _SettingsCommand = new RelayCommand(
                        param =>
                        {
                            var m = _Container.Resolve<SettingsPopupViewModel>();
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(m);
                        },
                        param => true
                    );

                }
                return _SettingsCommand;
            }
        }

        /// <summary>
        /// Publishes an edit request limited to a single grouping id. The payload is built fresh
        /// each time, so no ids carry over between clicks.
        /// </summary>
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

                                EditBatchPayload p = new EditBatchPayload();

                                p.AllowedGroupingIDs.Add("TRACKING_C991E2D");

                                _EventAggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(p);

                            }
                            catch (Exception ex1)
                            {
                                Message msg = new Message();
                                msg.Title = "Error-" + MethodBase.GetCurrentMethod().Name;
                                msg.MessageContents = ex1.Message;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                _Logger.Log(ex1.ToString(), "Large Batch", Priority.High, 0, TraceEventType.Critical);
                            }
                        },
                        param => true
                    );

                }
                return _EditCommand;
            }
        }

        #endregion

        #region Batch Logic




        #region Import Batch File

        /// <summary>
        /// Copies a chosen .SDF file into DataFolder and rescans. If a file of that name already
        /// exists there, the copy is renamed to imp_, then a MMddyyyy_mmHHss_fffff_ stamp, then the
        /// original name, so jobs.sdf becomes imp_ plus the stamp plus jobs.sdf. Copy errors,
        /// including a clash on the stamped name, are shown as an import error.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(
                        param =>
                        {


                            OpenFileDialog openFileDialog1 = new OpenFileDialog();
                            openFileDialog1.Title = "Open Toolbox Batch File";
                            openFileDialog1.DefaultExt = ".SDF";
                            openFileDialog1.Filter = "Toolbox Batch Database (.SDF)|*.SDF";
                            openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

                            bool? returnValue1 = openFileDialog1.ShowDialog();

                            if (returnValue1 == true)
                            {
                                string filename = Path.GetFileName(openFileDialog1.FileName);
                                try
                                {
                                    if (File.Exists(DataFolder + "\\" + filename))
                                    {
                                        filename = "imp_" + DateTime.Now.ToString("MMddyyyy_mmHHss_fffff_") + filename;
                                    }
                                    // The copy goes to DataFolder as currently set, while the
                                    // rescan reads its folder from settings; the two can differ
                                    // after DataFolderCommand.
                                    File.Copy(openFileDialog1.FileName, DataFolder + "\\" + filename);
                                    LoadBatches();
                                }
                                catch (Exception ex1)
                                {
                                    _Commands.DisplayMessage("Import Error", ex1.Message);
                                }
                            }
                        },
                        param => true
                    );
                }
                return _ImportCommand;
            }
        }

        #endregion

        #endregion

        #region Tracking  - LargeBatch Section


        #region Relay Command
        /// <summary>
        /// Set only by ToolboxExit and never cleared.
        /// </summary>
        private bool _ToolboxIsClosing = false;
        private bool _CreateBatchVisible = true;


        public bool CreateBatchVisible
        {
            get => _CreateBatchVisible;
            set
            {
                _CreateBatchVisible = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Posts the change to the dispatcher so event handlers on other threads can call it.
        /// </summary>
        private void SetStartBatchVisible(bool b)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                CreateBatchVisible = b;
            }));
        }

        /// <summary>
        /// Handles LargeBatchCanceledOrCompletedEvent by hiding tracking, restoring the create
        /// button, clearing the job name and rescanning job files. TrackingVisible and
        /// TrackingBarMessage are set on the calling thread, while the create button change goes
        /// through the dispatcher.
        /// </summary>
        public void LargeBatchCanceled(LargeBatchCanceledPayload tp)
        {
            TrackingVisible = false;
            TrackingBarMessage = "";
            SetStartBatchVisible(true);
            Clear();
            LoadBatches();
        }

        /// <summary>
        /// True only while neither the batch progress bar nor tracking is shown; both of those
        /// setters raise this property's change notice.
        /// </summary>
        public bool ButtonVisible
        {
            get
            {
                if (BatchProgressBarVisible || TrackingVisible) return false; else return true;
            }
        }

        /// <summary>
        /// Set true by the cancel-tracking command and Dispose, and false when RunBatchNew starts a
        /// batch.
        /// </summary>
        private bool _CancelDoNotExport = false;
        string _CompletionTime;
        public string CompletionTime
        {
            get => _CompletionTime;
            set
            {
                _CompletionTime = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

       


        /// <summary>
        /// Cancels through the resolved database service and clears the job name. Failures are
        /// dropped, so the command gives no feedback on error.
        /// </summary>
        public ICommand CancelTrackCommand
        {
            get
            {
                if (_CancelTrackCommand == null)
                {
                    _CancelTrackCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                _CancelDoNotExport = true;
                                IDatabaseService db = _Container.Resolve<IDatabaseService>();
                                db.Cancel(true);
                                Clear();
                            }
                            catch (Exception e1)
                            {

                            }
                        },
                        param => true
                    );
                }
                return _CancelTrackCommand;
            }
        }

        private int _Remaining;
        public int Remaining
        {
            get { return _Remaining; }
            set
            {
                _Remaining = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private int _Processed;
        public int Processed
        {
            get { return _Processed; }
            set
            {
                _Processed = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private int _Records;
        public int Records
        {
            get { return _Records; }
            set
            {
                _Records = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        DateTime _UpdateTime;
        public DateTime UpdateTime
        {
            get { return _UpdateTime; }
            set
            {
                _UpdateTime = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        string _AverageTime;
        public string AverageTime
        {
            get { return _AverageTime; }
            set
            {
                _AverageTime = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ICommand StopCommand
        {
            get
            {
                if (_StopCommand == null)
                {
                    _StopCommand = new RelayCommand(
                        param =>
                        {

                            if (param != null && param is BatchJob)
                            {
                                BatchJob b = (BatchJob)param;
                                StopJob(b);
                            }
                        },
                        param => true
                    );
                }
                return _StopCommand;
            }
        }

        private void StopJob(BatchJob job)
        {
            // The job must have a non-empty FileName, but the cancel event carries its Path.
            if (job == null || string.IsNullOrEmpty(job.FileName)) return;
            _EventAggregator.GetEvent<CancelLargeBatchProcessEvent>().Publish(job.Path);
        }

        public ICommand ResetCommand
        {
            get
            {
                if (_ResetCommand == null)
                {
                    _ResetCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is BatchJob)
                            {
                                BatchJob tuItem = (BatchJob)param;
                                ResetJob(tuItem);
                            }
                        },
                        param => true
                    );
                }
                return _ResetCommand;
            }
        }

        /// <summary>
        /// Each ResetJob starts its own worker, so all the resets run at the same time rather than
        /// one after another.
        /// </summary>
        public ICommand ResetAllCommand
        {
            get
            {
                if (_ResetAllCommand == null)
                {
                    _ResetAllCommand = new RelayCommand(
                        param =>
                        {
                            foreach (BatchJob j in Jobs)
                            {
                                ResetJob(j);
                            }
                        },
                        param => true
                    );
                }
                return _ResetAllCommand;
            }
        }

        /// <summary>
        /// Handles UpdateCountEvent on the dispatcher: it copies the counters and the completion
        /// estimate into the tracking fields, formats ProcessedStatus as, for example, 40 of 500,
        /// and then updates the matching job row. A null or empty database path becomes empty,
        /// which matches only rows whose Path is empty.
        /// </summary>
        private void UpdateCount(UpdateCount c)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                Processed = c.Processed;
                Records = c.Records;
                Remaining = c.Remaining;
                UpdateTime = c.UpdateTime;
                CompletionTime = c.EstimatedCompletion;
                ProcessedStatus = c.Processed.ToString() + " of " + c.Records.ToString();
 
                string dbPath = "";
                if (string.IsNullOrEmpty(c.DatabaseBeingUpdatedPath))
                {

                }
                else dbPath = c.DatabaseBeingUpdatedPath;

                // The row update is posted as a second dispatcher item, so it runs after this
                // handler returns. Processed is copied only while strictly below the row's
                // Records: with Records 500, 499 is applied and 500 is not, so the row keeps its
                // previous count.
                if (Jobs.Count(k => k.Path == dbPath) > 0)
                {
                    BatchJob j = Jobs.First(k => k.Path == dbPath);
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if(c.Processed < j.Records)
                            j.Processed = c.Processed;
                        try
                        {
                            j.LastUpdate = DateTime.Now;
                        }
                        catch (Exception ex1)
                        {

                        }
                        // Raised for Jobs after the row edit so bindings on the list re-read it.
                        OnPropertyChanged(nameof(Jobs));
                    }));
                }
                
                // AverageSpeed is treated as seconds per record, so 0.5 gives 0.50s and a rate of
                // 60 / 0.5 = 120.0 per minute. Zero or negative speed leaves AverageTime empty,
                // which also avoids dividing by zero.
                string v = "";
                if (c.AverageSpeed > 0.00) v = c.AverageSpeed.ToString("0.00") + "s or " + (60.0 / c.AverageSpeed).ToString("0.0/min.");

                AverageTime = v;
            }
            catch (Exception e1)
            {
            }
            }));
        }

        private string _NumberProcessed;
        public string NumberProcessed
        {
            get { return _NumberProcessed; }
            set
            {
                _NumberProcessed = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Counts each status update by incrementing the _Processed field directly, so no Processed
        /// change notice is raised and the next UpdateCount overwrites the tally. The increment is
        /// atomic because updates can arrive on several threads. The message is built later on the
        /// dispatcher and reads the field at that point, so it may show a higher count than this
        /// update's.
        /// </summary>
        private void UpdateBatchMessage(StatusUpdatePayload p)
        {
            try
            {
                Interlocked.Increment(ref _Processed);

                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    TrackingBarMessage = "Processing record: " + _Processed.ToString() + Environment.NewLine +
                                         "  " + p.Message;
                }));
            }
            catch (Exception ex)
            {
            }
        }

        #endregion


        /// <summary>
        /// Set by LoadSettings and BrowseFolder, and used as the save dialog's start folder, the
        /// import target and the folder picker's preselection.
        /// </summary>
        public string DataFolder
        {
            get
            {
                return _DataFolder;
            }
            set
            {
                _DataFolder = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #region job display


        public string BatchProgressBarMessage
        {
            get => _BatchProgressBarMessage;
            set
            {
                _BatchProgressBarMessage = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }




        public bool BatchProgressBarVisible
        {
            get => _BatchProgressBarVisible;
            set
            {
                _BatchProgressBarVisible = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                OnPropertyChanged(nameof(ButtonVisible));

            }
        }





        #endregion
        #endregion

        #region Publish Event Logic

        public ICommand DataFolderCommand
        {
            get
            {
                if (_DataFolderCommand == null)
                {
                    _DataFolderCommand = new RelayCommand(
                        BrowseFolder,
                        param => true
                    );
                }
                return _DataFolderCommand;
            }
        }

        #endregion

        #region Event Logic

        #region Registering and Unregistering Events

        /// <summary>
        /// Publishes BatchCancel for the recorded batch id first, then removes the handlers. Prism
        /// matches Unsubscribe on the delegate's target and method, so each call names the same
        /// method that was given to Subscribe.
        /// </summary>
        private void UnRegisterEvents()
        {
            try
            {
                //Unsubscribe to button state events
                if (!string.IsNullOrEmpty(_batchProcessingGUID)) _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
                _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
                _EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
                _EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
                _EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
                _EventAggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(LoadBatches);

                //Unsubscribe to State service events
                _EventAggregator.GetEvent<StatusUpdateEvent>().Unsubscribe(UpdateBatchMessage);
                _EventAggregator.GetEvent<UpdateCountEvent>().Unsubscribe(UpdateCount);
                _EventAggregator.GetEvent<LargeBatchCanceledOrCompletedEvent>().Unsubscribe(LargeBatchCanceled);

                _EventAggregator.GetEvent<SettingsSaved>().Unsubscribe(LoadSettings);
                _EventAggregator.GetEvent<ExportDatabaseEvent>().Unsubscribe(ExportJobItem);


            }
            catch (Exception e1)
            {

            }
        }

        /// <summary>
        /// Unsubscribes, empties both lists, then cancels through the database service. Cancel
        /// errors are dropped, so disposal always returns.
        /// </summary>
        public void Dispose()
        {
            UnRegisterEvents();
            if (Jobs != null) Jobs.Clear();
            if (Batches != null) Batches.Clear();

            try
            {
                _CancelDoNotExport = true;

                IDatabaseService db = _Container.Resolve<IDatabaseService>();
                db.Cancel(true);
            }
            catch (Exception e1)
            {

            }
        }

        #endregion

        /// <summary>
        /// Handles UpdateBatchDialogMessage and sets BatchProgressBarMessage through the
        /// dispatcher, so any thread can call it.
        /// </summary>
        private void UpdateMessage(string msg)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                BatchProgressBarMessage = msg;
            }));
        }

        #region Batch Start Logic


        /// <summary>
        /// Acts only for the id recorded by RunBatchNew; start events for other batches are
        /// ignored.
        /// </summary>
        private void BatchStarted(string s)
        {
            try
            {
                if (s == _batchProcessingGUID)
                {
                    BatchProgressBarVisible = true;
                    UpdateMessage("Starting Batch. Please wait....");
                }
            }
            catch (Exception ex)
            {
                Message msg = new Message();
                msg.Title = "Error-" + MethodBase.GetCurrentMethod().Name;
                msg.MessageContents = ex.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                _Logger.Log(ex.ToString(), "Large Batch", Priority.High, 0, TraceEventType.Critical);
            }
        }

        #endregion

        #region Batch Status Update Methods

        /// <summary>
        /// Filters by batch id, then by text: a message containing Records Found gets Please Wait
        /// appended, one containing Processing Record is dropped, and any other is shown as it is.
        /// The Records Found check comes first, so a message with both phrases is shown. A null
        /// Message throws and is reported as an error.
        /// </summary>
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            try
            {
                if (s != null && s.JobID == _batchProcessingGUID)
                {
                    if (s.Message.Contains("Records Found"))
                    {
                        UpdateMessage(s.Message + ". Please Wait...");
                    }
                    else if (s.Message.Contains("Processing Record"))
                    {

                    }
                    else
                    {
                        UpdateMessage(s.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Message msg = new Message();
                msg.Title = "Error-" + MethodBase.GetCurrentMethod().Name;
                msg.MessageContents = ex.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                _Logger.Log(ex.ToString(), "Large Batch", Priority.High, 0, TraceEventType.Critical);
            }
        }


        private bool _BatchProfile;
        public bool BatchProfile
        {
            get => _BatchProfile;
            set
            {
                _BatchProfile = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }









        #endregion

        #region Batch Completing and Add Job Logic

        /// <summary>
        /// Inserts at index 0 on the dispatcher, so the new job appears at the top until the next
        /// scan sorts the list by name again.
        /// </summary>
        private void AddJobToListAndSelect(BatchJob item)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Jobs.Insert(0, item);
            }));
        }


        /// <summary>
        /// Hides the progress bar and shows Batch Complete for the current batch id only; setting
        /// BatchProgressBarVisible also refreshes ButtonVisible.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            try
            {
                if (e.JobID == _batchProcessingGUID)
                {
                    BatchProgressBarVisible = false;
                    UpdateMessage("Batch Complete");
                }
            }
            catch (Exception ex)
            {
                Message msg = new Message();
                msg.Title = "Batch Results";
                msg.MessageContents = ex.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                _Logger.Log(ex.ToString(), "Large Batch", Priority.High, 0, TraceEventType.Critical);
            }
        }

        /// <summary>
        /// Counts processed records for the current import; RunBatchNew resets it to 0.
        /// </summary>
        private void BatchRecordProcessed(BatchReply r)
        {
            _RecordImportCount++;
        }

        #endregion

        #endregion

        #region Large Batch

        #region Variable Declarations
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        private ObservableCollection<BatchItem> _Batches;

        /// <summary>
        /// Id of the batch most recently started by RunBatchNew. BatchStarted, UpdateBatchStatus,
        /// BatchComplete, the cancel command and UnRegisterEvents all use it.
        /// </summary>
        private string _batchProcessingGUID = "";
        private bool _BatchProgressBarVisible;
        private string _BatchProgressBarMessage;
        private ObservableCollection<BatchJob> _Jobs;
        private string _DataFolder;

        private string _TrackingBarMessage;
        private bool _TrackingVisible;
        private string _JobName;
        private BatchItem _SelectedBatch;
        private string _ProcessedStatus;

        private bool _JobSelected;
        private RelayCommand _RestartAllCommand;
        private RelayCommand _RestartJobCommand;
        private IRunningBatchJobs _RunningBatchJobs;
        private RelayCommand _ExportJobCommand;
        private RelayCommand _DeleteJobCommand;

        private RelayCommand _SettingsCommand;
        private RelayCommand _CancelTrackCommand;

        private RelayCommand _StopCommand;
        private RelayCommand _ResetCommand;
        private RelayCommand _ResetAllCommand;

        private RelayCommand _DataFolderCommand;

        private int _BatchRowCount;
        private int _BatchSuccess;
        private int _BatchErrors;
        private int _BatchProcessed;
        private RelayCommand _RunCommand;

        private RelayCommand _EditCommand;
        private RelayCommand _ImportCommand;



        #region SPOD Declarations

        private RelayCommand _SPODFolderCommand;

        #endregion







        private bool _CancelProcess;
        private RelayCommand _CancelCommand;


        /// <summary>
        /// Placeholder rebuilt by each profile load and always placed first in Batches.
        /// </summary>
        private BatchItem _EmptyBatch;
        private RelayCommand _CancelAllCommand;

        #endregion

        #region Public Properties


        #region Process Block

        /// <summary>
        /// Resets only JobName; counters and messages keep their values.
        /// </summary>
        private void Clear()
        {
            JobName = "";
        }










        #endregion

        #region Batch Attributes

        /// <summary>
        /// Bound list of profiles; after a load, index 0 always holds the placeholder.
        /// </summary>
        public ObservableCollection<BatchItem> Batches
        {
            get => _Batches;
            set
            {
                _Batches = value;
                OnPropertyChanged(nameof(Batches));
            }
        }

        /// <summary>
        /// Rebuilds Batches. The placeholder is added at once on the calling thread, integration
        /// items of the LargeBatch process type that have a BatchProvider are collected, and the
        /// wizard is queried on a background worker for the fixed list of type ids. Each wizard
        /// item yields one BatchItem per mapping, keyed by the mapping's database id and type guid.
        /// </summary>
        private void LoadBatches(string callerName = "")
        {
            try
            {
                _EmptyBatch = new BatchItem();
                _EmptyBatch.Description = "Select Batch";
                _EmptyBatch.ParentID = -1;
                _EmptyBatch.TypeGUID = "";

                if (Batches == null) Batches = new ObservableCollection<BatchItem>();
                Batches.Clear();
                Batches.Add(_EmptyBatch);

                IIntegrationWizardEngine wizard = _Container.Resolve<IIntegrationWizardEngine>();
                List<IntegrationServiceItem> MappingOptions = new List<IntegrationServiceItem>();
                IIntegrationService isvc = _Container.Resolve<IIntegrationService>();

                if (isvc != null)
                {
                    foreach (IntegrationServiceItem i in isvc.IntegrationItems)
                    {

                        // Only these items can supply a description to the wizard mappings below.
                        if (i.ProcessType == IntegrationProcessType.LargeBatch)
                        {
                            if (i.BatchProvider is BatchProvider)
                            {
                                MappingOptions.Add(i);
                            }
                        } //processtype
                    } //for each
                }

                BackgroundWorker v = new BackgroundWorker();
                v.WorkerReportsProgress = true;
                v.WorkerSupportsCancellation = true;

                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent openProcess = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Batch Profiles", Title = "Loading Batches" };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openProcess);

                List<BatchItem> itms = new List<BatchItem>();

                v.DoWork += (s, args) =>
                {
                    try
                    {
                        // A null wizard service leaves only the placeholder in the list.
                        if (wizard != null)
                        {
                            List<string> types = new List<string> { "SPOD_BATCH-9FE4-360163C3B46D", "TRACKING_BATCH-9FE4-360163C3B46D", "bRate20180205", "bAV20180219", "salmV20210817", "rt20210817" };
                            List<IntegrationWizardItem> wizardItems = wizard.GetWizardBatches(types);

                            if (wizardItems != null)
                            {
                                foreach (var c in wizardItems)
                                {
                                    foreach (var p in c.BatchMappings)
                                    {
                                        BatchItem item = new BatchItem();
                                        // DatabaseID.Value throws when the wizard item has no
                                        // database id; the catch below then ends the loops, and
                                        // only the items added so far are shown.
                                        item.ParentID = c.DatabaseID.Value;
                                        item.DatabaseID = p.Key; //dbid from batch
                                        item.TypeGUID = p.Value; //guid from wizard
                                        item.Description = c.Name;

                                        // When an integration item has the mapping's guid, its
                                        // description is appended to the wizard name, so a wizard
                                        // item named Orders mapped to an item described Rate
                                        // becomes Orders Rate.
                                        if (MappingOptions.Count(l => l.IntegrationGUID == p.Value) > 0)
                                        {
                                            IntegrationServiceItem cfg1 = MappingOptions.FirstOrDefault(l => l.IntegrationGUID == p.Value);
                                            item.Description = c.Name + " " + cfg1.Description;
                                        }

                                        itms.Add(item);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex0)
                    {
                        string msg = ex0.Message.ToString();
                    }

                };
                // Runs on the starting thread's synchronization context when there is one, such as
                // the UI thread, so adding to the bound Batches happens there. The status dialog
                // closes first, profiles are appended after the placeholder sorted by description,
                // and the placeholder is selected because it is always at index 0.
                v.RunWorkerCompleted += (s, args) =>
                {
                    StatusCancel cs = new StatusCancel() { JobGUID = processID };
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(cs);

                    foreach (var d in itms.OrderBy(k => k.Description))
                    {
                        Batches.Add(d);
                    }

                    if (Batches.Count > 0)
                    {
                        SelectedBatch = Batches[0];
                    }
                };
                v.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                string msg = ex.Message.ToString();
            }
        }



        #endregion

        #region Run Large Batch Import

        private int _RecordImportCount = 0;

        public int BatchRowCount
        {
            get => _BatchRowCount;
            set
            {
                _BatchRowCount = value;
                OnPropertyChanged(nameof(BatchRowCount));
            }
        }

        public int BatchSuccess
        {
            get => _BatchSuccess;
            set
            {
                _BatchSuccess = value;
                OnPropertyChanged(nameof(BatchSuccess));
            }
        }

        public int BatchErrors
        {
            get => _BatchErrors;
            set
            {
                _BatchErrors = value;
                OnPropertyChanged(nameof(BatchErrors));
            }
        }

        public int BatchProcessed
        {
            get => _BatchProcessed;
            set
            {
                _BatchProcessed = value;
                OnPropertyChanged(nameof(BatchProcessed));
            }
        }

        public bool CanDelete
        {
            get => _CanDelete;
            set
            {
                _CanDelete = value;
                OnPropertyChanged(nameof(CanDelete));
            }
        }




        public ICommand RunCommand
        {
            get
            {
                if (_RunCommand == null)
                {
                    _RunCommand = new RelayCommand(
                        param =>
                        {
                            RunBatchNew();
                        },
                        param => true
                    );
                }

                return _RunCommand;
            }
        }

        /// <summary>
        /// Starts a new large batch from the selected profile. A fresh job service is resolved and
        /// its UniqueJobID recorded first, so the start, status and complete events for it pass the
        /// id filters. The worker creates the batch from the profile's DatabaseID and JobName, puts
        /// the job at the top of the list and starts it through RestartJob with the same service
        /// instance. If the cap is reached, the batch is still created and listed but not started.
        /// </summary>
        private void RunBatchNew()
        {
            ISelfContainedJob job = _Container.Resolve<ISelfContainedJob>();
            _batchProcessingGUID = job.UniqueJobID;



            // The create button stays hidden until CancelCommand or LargeBatchCanceled shows it
            // again.
            CreateBatchVisible = false;
            _CancelDoNotExport = false;
            _CancelProcess = false;
            _RecordImportCount = 0;

            try
            {
                Exception ex = null;

                BackgroundWorker v = new BackgroundWorker();
                v.DoWork += (s, args) =>
                {
                    try
                    {
                        // With no profile selected, _SelectedBatch is null, and the exception is
                        // shown as an import error when the worker completes.
                        int i = job.CreateLargeBatch(_SelectedBatch.DatabaseID, JobName, "");
                        BatchJob bj = job.GetBatchJobData();

                        AddJobToListAndSelect(bj);
                        RestartJob(bj, job);
                    }
                    catch (Exception ex1)
                    {
                        ex = ex1;
                    }
                };
                v.RunWorkerCompleted += (s, args) =>
                {

                    if (ex != null) _Commands.DisplayMessage("Import Error", ex.Message);

                };
                v.RunWorkerAsync();
            }
            catch (Exception e)
            {

                _Commands.DisplayMessage("Import Error", e.Message);

            }







        }

        #endregion

        #region Create New Batch

        public ICommand SPODFolderCommand
        {
            get
            {
                if (_SPODFolderCommand == null)
                {
                    _SPODFolderCommand = new RelayCommand(
                        BrowseSPODFolder,
                        param => true
                    );
                }
                return _SPODFolderCommand;
            }
        }

        #endregion

        #region Relay Commands

        /// <summary>
        /// Shows the create button again and publishes both BatchCancel and CancelLargeBatchEvent
        /// with the current batch id, then clears the job name.
        /// </summary>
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

                                CreateBatchVisible = true;
                                _CancelProcess = true;
                                _EventAggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
                                _EventAggregator.GetEvent<PriraVik.Desktop.LargeBatch.Events.CancelLargeBatchEvent>().Publish(_batchProcessingGUID);
                                Clear();
                            }
                            catch (Exception ex1)
                            {
                                Message msg = new Message();
                                msg.Title = "Error-" + MethodBase.GetCurrentMethod().Name;
                                msg.MessageContents = ex1.Message;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                _Logger.Log(ex1.ToString(), "Large Batch", Priority.High, 0, TraceEventType.Critical);
                            }
                        },
                        param => true
                    );
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Publishes a cancel event for every listed job's path, then tells the registry to cancel
        /// all running jobs.
        /// </summary>
        public ICommand CancelAllCommand
        {
            get
            {
                if (_CancelAllCommand == null)
                {
                    _CancelAllCommand = new RelayCommand(
                        param =>
                        {
                            // Copies the list so that handlers changing Jobs while the events are
                            // published cannot break the loop, since changing an
                            // ObservableCollection during enumeration throws.
                            List<BatchJob> jobs = Jobs.ToList();
                            foreach (BatchJob j in jobs)
                            {
                                _EventAggregator.GetEvent<CancelLargeBatchProcessEvent>().Publish(j.Path);
                            }
                            _RunningBatchJobs.CancelAll();
                        },
                        param => true
                    );
                }
                return _CancelAllCommand;
            }
        }

        #endregion

        #endregion

        #region Private

        /// <summary>
        /// Shows the folder picker with the current DataFolder preselected and, on confirmation,
        /// only sets DataFolder; the job scan keeps reading its folder from settings.
        /// </summary>
        private void BrowseFolder(object param)
        {

            String myDocs = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            String initialFolder = myDocs;

            if (Directory.Exists(DataFolder))
            {
                initialFolder = DataFolder;
            }

            string str = "Select Data Folder";
            OpenFolder o = new OpenFolder()
            {
                Title = str,
                CreateFolderAllowed = true,
                RootFolder = System.Environment.SpecialFolder.MyComputer,
                SelectedFolder = DataFolder
            };

            IOpenFolderDialogService folderService = _Container.Resolve<IOpenFolderDialogService>();
            folderService.GetSelectedFolder(ref o);

            if (o.FolderSelected)
            {
                this.DataFolder = o.SelectedFolder;
            }


        }

        private void BrowseSPODFolder(object param)
        {

            String myDocs = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);


            string str = "Select SPOD Data Folder";
            OpenFolder o = new OpenFolder()
            {
                Title = str,
                CreateFolderAllowed = true,
                RootFolder = System.Environment.SpecialFolder.Desktop,
            };

            IOpenFolderDialogService folderService = _Container.Resolve<IOpenFolderDialogService>();
            folderService.GetSelectedFolder(ref o);

            if (o.FolderSelected)
            {
                throw new Exception("Alex forgot to implement in refactor.");
            }


        }

        #endregion

        #endregion
    }
}
