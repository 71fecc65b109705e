/*
 * Backs a popup that runs configured service jobs on demand. When the window is maximized, it
 * loads a ServiceJob by DatabaseID, matches each configured entry to a registered
 * IToolboxServiceJob and builds one editable ItemValue for each value the job expects from the
 * user. The execute command checks that load (Error must be empty), pairs each settings entry with
 * its job and runs the jobs one after another on a BackgroundWorker. Each job receives its
 * settings plus the user values whose UniqueJobID matches. Progress lines from the
 * ServiceLogMessage event and from the run itself are prepended to Status on the UI dispatcher.
 * Load errors block execution, while errors from individual jobs are gathered and shown together
 * once the worker completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Events;
using PriraVik.Client.Infrastructure.ServiceJobs.Models;

using PriraVik.Desktop.ServiceJobs.Configuration.Views;

using Microsoft.Practices.Prism.Events;
using Unity;
using IToolboxServiceJob = PriraVik.Client.Infrastructure.ServiceJobs.IToolboxServiceJob;

namespace PriraVik.Desktop.ServiceJobs.Configuration.ViewModels
{
    /// <summary>
    /// Created with a Minimized initial state, and disposable so its two event handlers can be
    /// released.
    /// </summary>
    public class ExecutePopupViewModel : PopupViewModelBase, IExecutePopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        private IServiceLogger _ServiceLogger;

        private bool _ExecuteVisible;
        private RelayCommand _ExecuteCommand;
        /// <summary>
        /// Pairs each JobSettings entry with the resolved job to run; it is rebuilt by every
        /// Execute call and read on the worker thread.
        /// </summary>
        private Dictionary<JobSettings, IToolboxServiceJob> _RunningJobs;
        /// <summary>
        /// Snapshot of JobValues taken before the worker starts, so RunJob reads a plain list
        /// instead of the bound collection.
        /// </summary>
        private List<ItemValue> _RunningJobValues;
        /// <summary>
        /// Starts as an empty ServiceJob and is replaced by each Load.
        /// </summary>
        private ServiceJob _Job;
        private RelayCommand _CancelCommand;


        public ExecutePopupViewModel(IExecutePopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Execute Service Job", "Service Configuration","ExecuteServiceJob", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Commands = _Container.Resolve<IApplicationCommands>();
            // Any value below zero makes LoadJobSettingsAsync return an empty ServiceJob without
            // touching the provider, so nothing loads until a caller sets an ID of 0 or more.
            DatabaseID = -42;

            // Loading is driven by the popup's own WindowState change; Dispose removes this
            // handler again.
            PropertyChanged += new PropertyChangedEventHandler(ExecutePopupViewModel_PropertyChanged);

            _Job = new ServiceJob();
            JobValues = new ObservableCollection<ItemValue>();
            ExecuteVisible = true;

            // Until Dispose unsubscribes it, every ServiceLogMessage publish adds a line to
            // Status.
            _ServiceLogger = _Container.Resolve<IServiceLogger>();
            //listen for toolbox messages
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.ServiceJobs.Events.ServiceLogMessage>().Subscribe(JobLogger);
        }

        private void JobLogger(string s)
        {
            // Produces a line such as "14:03:07:1234" followed by three spaces and the message.
            UpdateStatus(DateTime.Now.ToString("HH:mm:ss:ffff") + "   " + s);
        }

        private void ExecutePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the change to Maximized reloads, so each opening rebuilds the job values with
            // empty text and drops previously typed values.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Maximized)
            {
                //want to load
                Load();
            }
        }

        public bool ExecuteVisible
        {
            get { return _ExecuteVisible; }
            set { _ExecuteVisible = value; OnPropertyChanged("ExecuteVisible"); }
        }
        public ICommand ExecuteCommand
        {
            get
            {
                if (_ExecuteCommand == null)
                {
                    // Exceptions thrown by Execute before the worker starts (a load error, an
                    // unknown job ID, a duplicate settings key) are shown here; failures inside
                    // jobs are reported by the worker's completion handler instead.
                    _ExecuteCommand = new RelayCommand(param =>
                    {
                        Status = "";
                        // Set back to true in RunWorkerCompleted, so the button stays hidden
                        // while jobs run, or in the catch below when the run cannot start.
                        ExecuteVisible = false;
                        try
                        {
                            Execute();
                        }
                        catch (Exception ex)
                        {
                            ExecuteVisible = true;
                            _Commands.DisplayMessage("Error", ex.Message);
                        }
                    }, canexecute =>
                    {
                        return true;
                    });
                }
                return _ExecuteCommand;
            }
        }

        private void Execute()
        {
            Status = "";

            // A fresh dictionary per run; Add below throws ArgumentException if two entries in
            // _Job.Jobs compare equal as keys.
            _RunningJobs = new Dictionary<JobSettings, IToolboxServiceJob>();
            //validate loaded settings
            if (string.IsNullOrEmpty(Error) == false)
            {
                throw new Exception("Cannot exeucte because of: " + Error);
            }
            //validate job
            if (_Job == null)
            {
                throw new Exception("Job settings are NULL so a job cannot be run");
            }
            // First below throws InvalidOperationException when no registered job has the
            // configured JobID, which aborts the whole run before anything starts; Load reports
            // the same case through Error instead.
            var allJobs = _Container.ResolveAll<IToolboxServiceJob>();
            //foreach job create it
            foreach (var job in _Job.Jobs)
            {
                //find this jobs definition
                IToolboxServiceJob jobToRun = allJobs.First(k => k.UniqueID == job.JobID);

                UpdateStatus("Added job: " + jobToRun.Description + " ~ " + jobToRun.Name + " to list");
                _RunningJobs.Add(job, jobToRun);
            }

            ExecuteVisible = false;
            _RunningJobValues = JobValues.ToList();
            // Filled on the worker thread and read in RunWorkerCompleted, which only runs after
            // DoWork has returned.
            List<Exception> exs = new List<Exception>();
            //run jobs
            BackgroundWorker bg = new BackgroundWorker();
            bg.DoWork += (s, args) =>
            {
                // Jobs run strictly one after another in dictionary enumeration order; a failing
                // job is recorded and the loop continues with the next one.
                foreach (KeyValuePair<JobSettings, IToolboxServiceJob> runningJob in _RunningJobs)
                {
                    try
                    {
                        IToolboxServiceJob toolboxJob = runningJob.Value;
                        JobSettings settings = runningJob.Key;

                        // Jobs whose JobIsCanceledState is already true are skipped and add no
                        // error.
                        if (toolboxJob.JobIsCanceledState == false)
                        {
                            // Blocks the worker thread until RunJob, including its inner Task.Run,
                            // finishes, which keeps the jobs sequential.
                            RunJob(settings, toolboxJob).GetAwaiter().GetResult();
                        }
                    }
                    catch (Exception ex)
                    {
                        exs.Add(ex);
                    }
                }
            };
            // BackgroundWorker raises this on the synchronization context captured by
            // RunWorkerAsync, which is the UI thread when the command triggers the run, so the
            // message and ExecuteVisible can be set directly.
            bg.RunWorkerCompleted += (s, args) =>
            {
                string err = "";
                if (exs.Count > 0)
                {
                    foreach (var ex in exs)
                    {
                        // Each failure's message gets its own line; two failing jobs give two
                        // lines in one Job Error message.
                        err += ex.Message + Environment.NewLine;
                    }
                    _Commands.DisplayMessage("Job Error", err);
                }
                ExecuteVisible = true;
            };
            bg.RunWorkerAsync();
        }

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
        /// Launches the job as async
        /// </summary>
        private async Task<bool> RunJob(JobSettings settings, IToolboxServiceJob job)
        {
            //get job parameters
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The four reserved keys are added first. A user value whose ConstantName repeats one
            // of them, or repeats another value for the same entry, makes Add throw, and DoWork
            // records that as this job's error.
            parameters.Add("JOB_ID", job.UniqueID);//adding in the unique GUID into parameters
            parameters.Add("TOOLBOX_DESIRED_LINK_PROFILE", settings.IntegrationName);//adding in a link so the job can change the link
            parameters.Add("TOOLBOX_DESIRED_SENDER", settings.SenderName);//adding in a sender so the job can change the sender
            parameters.Add("TOOLBOX_JOB_SETTINGS", settings); //adding in the settings object so the file system can be automatically created and ready for report generation

            //change the sender
            if (string.IsNullOrEmpty(settings.SenderName) == false &&
                settings.SenderName.ToLower().Contains("[any") == false)
            {
                // Skipped when the sender name contains "[any" in any casing; "[ANY]" lowercases
                // to "[any]", so nothing is published.
                _EventAggregator.GetEvent<ChangeSenderRequested>().Publish(settings.SenderName);
            }

            //change the link profile
            if (string.IsNullOrEmpty(settings.IntegrationName) == false)
            {
                //we know there is a link profile so tell the system about it so a job may automatically come back when the link comes online
                _EventAggregator.GetEvent<IntegrationChangeProfileByName>().Publish(settings.IntegrationName);
            }

            // Only the rows Load created for this settings entry are passed; the match is on the
            // entry's UniqueID, which Load stored in UniqueJobID.
            foreach (var p in _RunningJobValues)
            {
                if (p.UniqueJobID == settings.UniqueID)
                {
                    LogServiceMessage("Adding parameter: " + p.ConstantName + " value : " + p.Value);
                    // Value is held as text and converted to the type the job declared just before
                    // the call.
                    parameters.Add(p.ConstantName, ConvertType.Convert(p.Value, p.DataType));
                }
            }
            // job.Execute runs on a thread-pool thread while the awaiting worker thread waits for
            // it.
            await Task.Run(() =>
            {
                //execute
                job.Execute(parameters);
            });
            // Only reached when Execute returns without throwing.
            LogServiceMessage("Job completed. " + settings.JobDescription + job.GetType().FullName);
            return true;
        }
        private void UpdateStatus(string s)
        {
            // BeginInvoke queues the update on the UI thread without waiting, so this can be
            // called from the worker or from publishers on other threads; the newest line goes on
            // top.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Status = s + Environment.NewLine + Status;
            }), null);
        }

        private ObservableCollection<ItemValue> _JobValues;
        public ObservableCollection<ItemValue> JobValues
        {
            get { return _JobValues; }
            // JobValuesVisible is derived from this collection, so it is raised alongside; adding
            // or removing items in the same collection does not raise it.
            set { _JobValues = value; OnPropertyChanged("JobValues"); OnPropertyChanged("JobValuesVisible"); }
        }

        public bool JobValuesVisible
        {
            get
            {
                if (JobValues == null || JobValues.Count < 1)
                {
                    return false;
                }
                return true;
            }
        }

        private string _Error;
        public string Error
        {
            get { return _Error; }
            // Inside the setter, GetCurrentMethod().Name is "set_Error", and Substring(4) strips
            // "set_" to give "Error". Assigning CanExecute only raises its change notification,
            // because its getter recomputes from Error.
            set { _Error = value;OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));CanExecute = false; }
        }
        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { _Status = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        public bool CanExecute
        {
            // True exactly when Error is null or empty; the setter ignores its value.
            get { return string.IsNullOrEmpty(Error); }
            set { OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Load in job settings and create them, validating the values
        /// </summary>
        private async void Load()
        {
            // Clearing Error first re-enables execution unless this load finds new problems.
            Error = "";
            JobValues.Clear();
            
            try
            {
                // If loading throws, the message becomes Error, which blocks Execute until a later
                // load succeeds.
                _Job = await LoadJobSettingsAsync();
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                _Commands.DisplayMessage("Error", ex.Message);
                return;
            }
            var allJobs = _Container.ResolveAll<IToolboxServiceJob>();


            foreach (var job in _Job.Jobs)
            {
                
                // A configured job with no registered match gets no value rows and one line in
                // Error; three missing jobs give three lines.
                if (allJobs.Count(k => k.UniqueID == job.JobID) > 0)
                {
                    //validate that we can build
                    IToolboxServiceJob newjob = allJobs.First(k => k.UniqueID == job.JobID);

                    if (newjob.ExpectedUserSuppliedValues != null)
                    {
                        foreach (var d in newjob.ExpectedUserSuppliedValues)
                        {
                            var iv = new ItemValue();
                            iv.ConstantName = d.Key;
                            iv.DataType = d.Value;//what is the expected data type, so we can convert from string and be quick about it :) 
                            // Both IDs take the settings entry's UniqueID, not its JobID, so
                            // values stay tied to one entry even when two entries use the same job
                            // type.
                            iv.JobID = job.UniqueID;
                            iv.UniqueJobID = job.UniqueID;
                            iv.JobName = job.JobDescription + newjob.Name;
                            iv.Value = "";
                            JobValues.Add(iv);
                        }
                    }
                }
                else
                {
                    Error += "unable to find job `" + job.JobDescription + " ~ " + job.JobID + Environment.NewLine;
                }
            }
        }
        private async Task<ServiceJob> LoadJobSettingsAsync()
        {
            // IDs of 0 or more are fetched from the resolved IServiceJobProvider on a thread-pool
            // thread, and the provider's result replaces the placeholder ServiceJob.
            if (DatabaseID > -1)
            {
                ServiceJob newJob
                    = new ServiceJob();
                IServiceJobProvider database = _Container.Resolve<IServiceJobProvider>();

                await Task.Run(() =>
                {
                    newJob = database.GetServiceJob(DatabaseID);
                });
                return newJob;
            }
            return new ServiceJob();
        }








        public void Dispose()
        {
            // A new delegate for the same instance method compares equal to the one added in the
            // constructor, so the removal takes effect.
            PropertyChanged -= new PropertyChangedEventHandler(ExecutePopupViewModel_PropertyChanged);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.ServiceJobs.Events.ServiceLogMessage>().Unsubscribe(JobLogger);
        }


        private int _DatabaseID;
        public int DatabaseID
        {
            get { return _DatabaseID; }
            set
            {
                _DatabaseID = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Only minimizes the popup; it does not touch a worker that is already
                        // running jobs.
                        WindowState = PopupWindowState.Minimized;
                    }, canexecute =>
                    {
                        return true;
                    });
                }
                return _CancelCommand;
            }
        }
    }
}
