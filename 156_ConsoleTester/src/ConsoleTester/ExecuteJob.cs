/*
 * Runs stored service jobs from the console. It lists the jobs that the registered
 * IServiceJobProvider returns, takes a database ID from the user, asks for the values each job
 * declares, and executes the matching IToolboxServiceJob implementations resolved from the Unity
 * container. A stored ServiceJob carries a list of JobSettings entries, and each entry is paired
 * with a registered job whose UniqueID equals the entry's JobID. The loading methods fill the
 * shared _Job, Error and JobValues state, which the private RunJob and Execute read later. Each
 * job body runs on the thread pool, and callers mostly block on it through
 * GetAwaiter().GetResult().
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Models;
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Events = PriraVik.Client.Infrastructure.ServiceJobs.Events;
using JobEvents = PriraVik.Client.Infrastructure.ServiceJobs.Events;
using FClient = PriraVik.Client.Infrastructure.Events;

namespace ConsoleTester
{
    /// <summary>
    /// single job
    /// </summary>
    public class ExecuteJob : IExecuteJob
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Last ServiceJob loaded by GetRequiredJobSettings or Load. Execute reads it, so one of
        /// those has to run before Execute does.
        /// </summary>
        private ServiceJob _Job;
        /// <summary>
        /// Recreated on every Execute call. It pairs each settings entry of _Job with the
        /// registered job chosen for it.
        /// </summary>
        private Dictionary<JobSettings, IToolboxServiceJob> _RunningJobs;
        private ITaasLogger _TasLogger;
        private ObservableCollection<ItemValue> _JobValues;
        /// <summary>
        /// Collects one "unable to find job" line per settings entry that has no registered job.
        /// GetRequiredJobSettings and Load reset it, RunJob(int) only appends to it, and a
        /// non-empty value makes Execute refuse to run.
        /// </summary>
        private String Error = "";
        /// <summary>
        /// GetJobs matches container registrations against this interface by full name, not by Type
        /// identity.
        /// </summary>
        public Type JobInterfaceType
        {
            get { return typeof(IToolboxServiceJob); }
        }

        public String JobInterfaceTypeName
        {
            get { return JobInterfaceType.FullName; }
        }

        /// <summary>
        /// Resolves the loggers and event aggregator up front, so the container must already have
        /// ILogger, IEventAggregator and ITaasLogger registered. Printing the job list also
        /// resolves IServiceJobProvider during construction.
        /// </summary>
        public ExecuteJob(IUnityContainer container)
        {
            _Container = container;
            _Logger = _Container.Resolve<ILogger>();
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _TasLogger = container.Resolve<ITaasLogger>();
            _Job = new ServiceJob();
            JobValues = new ObservableCollection<ItemValue>();
            // From here on, every ServiceLogMessage payload is written to the console through
            // JobLogger, with a timestamp in front.
            _EventAggregator.GetEvent<JobEvents.ServiceLogMessage>().Subscribe(JobLogger);
            PrintJobs();

        }

        public void PrintJobs()
        {
            System.Console.WriteLine("The following jobs are configured to run");
            System.Console.ForegroundColor = ConsoleColor.Yellow;
            // show a list of jobs
            foreach (var job in GetJobsList())
            {
                // Jobs without a database ID are left out, because the user selects a job by that
                // ID.
                if (job.DatabaseID != null)
                    System.Console.WriteLine(job.DatabaseID.Value.ToString() + ":  " + job.Name);
            }
            System.Console.ResetColor();
        }
        public void PrintJobsAndRun()
        {
            System.Console.WriteLine("");
            System.Console.WriteLine("-------------------------------------");
            PrintJobs();
            System.Console.WriteLine("-------------------------------------");
            System.Console.Write("Enter job ID or X to exit:");

            // Read a string from the console.       
            string InputFromConsole = System.Console.ReadLine();
            int intValue = 0;
            // check if the string is number
            if (Int32.TryParse(InputFromConsole, out intValue))
            {
                System.Console.WriteLine("Starting job: " + InputFromConsole);
                RunJobGetValues(intValue);

            }
            else
            {
                System.Console.WriteLine("Starting job: " + InputFromConsole);
            }
        }

        /// <summary>
        /// Walks every container registration and keeps the implementation types registered for
        /// IToolboxServiceJob. For each one it prints the interfaces and assembly locations, which
        /// shows when the same interface was loaded from different files.
        /// </summary>
        public List<Type> GetJobs()
        {
            var jobs = new List<Type>();
            Type t = typeof(IToolboxServiceJob);

            System.Console.WriteLine("Service job interface: " + t.Assembly.Location);
            // fetch the list

            foreach (var obj in _Container.Registrations)
            {
                // Comparing FullName rather than the Type itself also matches a copy of the
                // interface loaded from another assembly.
                if (obj.RegisteredType.FullName == t.FullName)
                {
                    System.Console.WriteLine("Job found: " + obj.MappedToType.FullName);
                    foreach (Type inter in obj.MappedToType.GetInterfaces())
                    {
                        System.Console.WriteLine("  " + inter.FullName + " " + inter.Assembly.Location);
                    }
                    jobs.Add(obj.MappedToType);
                }
            }
            return jobs;
        }
        /// <summary>
        /// A negative ID skips the provider and returns a new, unloaded ServiceJob.
        /// </summary>
        public ServiceJob JobSettings(int DatabaseID)
        {
            var job = new ServiceJob();
            if (DatabaseID > -1)
                job = _Container.Resolve<IServiceJobProvider>().GetServiceJob(DatabaseID);

            return job;
        }
        /// <summary>
        /// Builds empty value slots, one per entry in ExpectedUserSuppliedValues, for the single
        /// registered job whose UniqueID matches. The Value of each slot is set to an empty string.
        /// </summary>
        public List<ItemValue> JobSettingsItems(String jobUniqueID)
        {
            var jobSettingsItems = new List<ItemValue>();
            var items = _Container.ResolveAll<IToolboxServiceJob>();
            {
                // The loop body always leaves on its first pass, by break or by throw. So it only
                // decides between "no registered jobs", which returns an empty list, and a lookup
                // that either succeeds or throws.
                foreach (var item in items)
                {
                    if (items.Count(k => k.UniqueID == jobUniqueID) > 0)
                    {
                        var findJob = items.First(k => k.UniqueID == jobUniqueID);
                        {
                            if (findJob.ExpectedUserSuppliedValues != null)
                            {
                                foreach (KeyValuePair<string, Type> myValuePair in findJob.ExpectedUserSuppliedValues)
                                {
                                    var itemValue = new ItemValue()
                                    {
                                        ConstantName = myValuePair.Key,
                                        DataType = myValuePair.Value,
                                        JobID = findJob.UniqueID,
                                        JobName = findJob.Name,
                                        Value = ""
                                    };
                                    jobSettingsItems.Add(itemValue);
                                }
                            }
                        }
                        break;
                    }
                    else
                        throw new Exception("unable to find job `" + jobUniqueID + "`");
                }
            }
            return jobSettingsItems;
        }

        /// <summary>
        /// Every call resolves the provider again and returns its full list. PrintJobs and
        /// RunAllManualJobs both go through here.
        /// </summary>
        public List<ServiceJob> GetJobsList()
        {
            var database = _Container.Resolve<IServiceJobProvider>();
            // fill the jobs list
            return database.GetServiceJobList();
        }

        /// <summary>
        /// Loads the stored job and appends value slots for each matched entry to the JobValues
        /// property. It does not execute any job and does not reset Error.
        /// </summary>
        public void RunJob(int id)
        {
            // get the job

            var job = LoadJobSettingsAsync(id).GetAwaiter();
            // Blocks until the provider call, which runs on the thread pool, has finished.
            var result = job.GetResult();
            var items = _Container.ResolveAll<IToolboxServiceJob>();
            foreach (var my_job in result.Jobs)
            {
                if (items.Count(k => k.UniqueID == my_job.JobID) > 0)
                {
                    var findJob = items.First(k => k.UniqueID == my_job.JobID);
                    {
                        if (findJob.ExpectedUserSuppliedValues != null)
                        {
                            foreach (KeyValuePair<string, Type> myValuePair in findJob.ExpectedUserSuppliedValues)
                            {
                                var itemValue = new ItemValue()
                                {
                                    ConstantName = myValuePair.Key,
                                    DataType = myValuePair.Value,
                                    JobID = my_job.UniqueID,
                                    JobName = my_job.JobDescription + findJob.Name,
                                    Value = ""
                                };
                                this.JobValues.Add(itemValue);
                            }
                        }
                    }
                }
                else
                {
                    // An entry without a registered job is recorded in Error and skipped; it does
                    // not abort the loop.
                    Error += "unable to find job `" + my_job.JobDescription + " ~ " + my_job.JobID + Environment.NewLine;
                }
            }
        }
        public void RunAllManualJobs()
        {
            foreach (var job in GetJobsList())
            {
                // Only jobs with a database ID and the FireOnce execution method are run. Each one
                // prompts for its values in turn.
                if (job.DatabaseID != null && job.ExecutionMethod == ServiceJobType.FireOnce)
                {
                    System.Console.WriteLine("Found job: " + job.DatabaseID.Value.ToString() + ":  " + job.Name);
                    RunJobGetValues(job.DatabaseID.Value);
                }
            }
        }

        /// <summary>
        /// Runs a job along with user provide job specfic arguments
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Boolean RunJobGetValues(int id)
        {
            // get the job
            var values = UserPopulatedJobSettings(id);

            // The registered jobs are resolved once and reused for every entry of the job.
            var items = _Container.ResolveAll<IToolboxServiceJob>();
            // Loads the same job again after UserPopulatedJobSettings has already loaded it once,
            // so the provider is called twice for each run.
            var job = LoadJobSettings(id);

            var taskParameters = new Dictionary<string, object>();

            // Each entry's ConstantName becomes a key and the typed console text becomes its
            // value. Dictionary.Add throws if two entries declare the same constant name. The
            // whole dictionary goes to every entry, so each job also receives values that belong
            // to the other entries.
            foreach (var itemValue in values)
            {
                taskParameters.Add(itemValue.ConstantName, itemValue.Value);
            }
            // Every entry of job.Jobs is run in turn. If an entry has no registered job it throws.
            // The last entry's result is returned, false when job.Jobs is empty.
            var ran = false;
            foreach (var job_params in job.Jobs)
            {
                if (items.Count(k => k.UniqueID == job_params.JobID) > 0)
                {
                    var currentJob = items.First(k => k.UniqueID == job_params.JobID);

                    System.Console.WriteLine("found job: " + currentJob.UniqueID);
                    // Setup additional parameters for this job
                    var RunJobAsyncawaiter = RunJob(job_params, currentJob, taskParameters).GetAwaiter();

                    // execute
                    ran = RunJobAsyncawaiter.GetResult();
                }
                else
                    throw new Exception("Job with unique id: " + job_params.UniqueID + " not found.");
            }
            // The private RunJob returns only true or throws, so this is true as soon as at least
            // one entry has run.
            return ran;
        }


        public List<ItemValue> UserPopulatedJobSettings(int id)
        {
            // Blocks the calling thread until all values have been typed in.
            return UserPopulateJobSettingsAsync(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The local JobValues hides the property of the same name. The values typed here never
        /// reach the JobValues collection.
        /// </summary>
        private async Task<List<ItemValue>> UserPopulateJobSettingsAsync(int id)
        {
            // load


            var JobValues = await GetRequiredJobSettings(id);
            // GetRequiredJobSettings returns a list or throws, so this null check is never what
            // stops the prompts.
            if (JobValues != null)
                foreach (var item in JobValues)
                {
                    System.Console.Write(item.ConstantName + " value: ");
                    // ReadLine returns null when the input is exhausted, so a Value can end up
                    // null instead of text.
                    item.Value = System.Console.ReadLine();
                }

            return JobValues;

        }

        /// <summary>
        /// Besides returning the value slots, it replaces _Job and resets Error, which changes what
        /// Execute will later see.
        /// </summary>
        private async Task<List<ItemValue>> GetRequiredJobSettings(int id)
        {
            Error = "";
            var jobValues = new List<ItemValue>();

            // Awaiting the load means a negative ID produces a new, unloaded ServiceJob rather
            // than a provider call.
            _Job = await LoadJobSettingsAsync(id);

            var items = _Container.ResolveAll<IToolboxServiceJob>();
            foreach (var my_job in _Job.Jobs)
            {
                if (items.Count(k => k.UniqueID == my_job.JobID) > 0)
                {
                    var findJob = items.First(k => k.UniqueID == my_job.JobID);
                    {
                        if (findJob.ExpectedUserSuppliedValues != null)
                        {
                            foreach (KeyValuePair<string, Type> myValuePair in findJob.ExpectedUserSuppliedValues)
                            {
                                var itemValue = new ItemValue()
                                {
                                    ConstantName = myValuePair.Key,
                                    DataType = myValuePair.Value,
                                    JobID = my_job.UniqueID,
                                    JobName = my_job.JobDescription + findJob.Name,
                                    Value = ""
                                };
                                jobValues.Add(itemValue);
                            }
                        }
                    }
                }
                else
                {
                    Error += "unable to find job `" + my_job.JobDescription + " ~ " + my_job.JobID + Environment.NewLine;
                }
            }
            // All missing jobs are reported together in one exception, and a partial list is never
            // returned. A job with no settings entries yields an empty list.
            if (string.IsNullOrEmpty(Error))
                return jobValues;

            else
                throw new Exception(Error);
        }
        /// <summary>
        /// async call to database, get the job
        /// </summary>
        private async void Load(int id)
        {
            // resolve services
            Error = "";
            // This is an async void method, so callers cannot await it. They cannot observe when
            // JobValues has been filled, and they cannot catch exceptions thrown after this await.
            _Job = await LoadJobSettingsAsync(id);
            // load the values from the tool service jobs
            var items = _Container.ResolveAll<IToolboxServiceJob>();
            foreach (var my_job in _Job.Jobs)
            {
                if (items.Count(k => k.UniqueID == my_job.JobID) > 0)
                {
                    var findJob = items.First(k => k.UniqueID == my_job.JobID);
                    {
                        if (findJob.ExpectedUserSuppliedValues != null)
                        {
                            foreach (KeyValuePair<string, Type> myValuePair in findJob.ExpectedUserSuppliedValues)
                            {
                                var itemValue = new ItemValue()
                                {
                                    ConstantName = myValuePair.Key,
                                    DataType = myValuePair.Value,
                                    JobID = my_job.UniqueID,
                                    JobName = my_job.JobDescription + findJob.Name,
                                    Value = ""
                                };
                                this.JobValues.Add(itemValue);
                            }
                        }
                    }
                }
                else
                {
                    // Unlike GetRequiredJobSettings, it leaves the errors in Error without
                    // throwing. Execute then refuses to run.
                    Error += "unable to find job `" + my_job.JobDescription + " ~ " + my_job.JobID + Environment.NewLine;
                }
            }
        }
        /// <summary>
        /// For example, an ID of -1 returns new ServiceJob() straight away. An ID of 5 calls the
        /// synchronous GetServiceJob(5) on the thread pool and returns whatever the provider gives
        /// back.
        /// </summary>
        private async Task<ServiceJob> LoadJobSettingsAsync(int DatabaseID)
        {
            var job = new ServiceJob();
            if (DatabaseID > -1)
            {
                var database = _Container.Resolve<IServiceJobProvider>();
                // The lambda assigns the captured local, so the awaited result is the provider's
                // object, not the placeholder created above.
                await Task.Run(() => { job = database.GetServiceJob(DatabaseID); });
                return job;
            }
            return job;
        }

        private ServiceJob LoadJobSettings(int DatabaseID)
        {
            // Blocks the calling thread until LoadJobSettingsAsync has completed.
            return LoadJobSettingsAsync(DatabaseID).GetAwaiter().GetResult();
        }
        /// <summary>
        /// Runs every entry of _Job one after another, with no extra parameters. Since it is async
        /// void, the exceptions thrown here are raised on the synchronization context or the thread
        /// pool, not to the caller.
        /// </summary>
        private async void Execute()
        {
            _RunningJobs = new Dictionary<JobSettings, IToolboxServiceJob>();
            // Error is checked before _Job, so a load that reported missing jobs blocks execution
            // even when _Job was set.
            if (!string.IsNullOrEmpty(Error))
                throw new Exception("Cannot exeucte because of: " + Error);

            if (_Job == null)
                throw new Exception("Job settings are NULL so a job cannot be run");

            var items = _Container.ResolveAll<IToolboxServiceJob>();
            foreach (var my_job in _Job.Jobs)
            {
                // First throws InvalidOperationException when no registered job has this UniqueID.
                IToolboxServiceJob currentJob = items.First(k => k.UniqueID == my_job.JobID);

                UpdateStatus("Added job: " + currentJob.Description + " ~ " + currentJob.Name + " to list");

                // Dictionary.Add throws ArgumentException if a settings key equal to one already
                // added appears again.
                _RunningJobs.Add(my_job, currentJob);
            }
            foreach (var job_settings_job in _RunningJobs)
            {
                // run the job
                var currentJob = job_settings_job.Value;
                var currentSettings = job_settings_job.Key;

                // A job whose JobIsCanceledState is set is skipped. The remaining jobs still run,
                // each awaited before the next starts.
                if (currentJob.JobIsCanceledState == false)
                    await RunJob(currentSettings, currentJob, new Dictionary<string, Object>());
                else
                    continue; // skip as it's been explictly canceled somewhere
            }
        }

        /// <summary>
        /// Turns the parameter dictionary into one line for the log. Each value is written as XML
        /// where the serializer can handle it, and as ToString() where it cannot.
        /// </summary>
        private string DicToString(Dictionary<string, object> s)
        {
            string serializedData = "";
            // A null dictionary and a null value get fixed markers, so the log can tell them apart
            // from empty text.
            if (s == null)
                return "NO_PARAMETERS";

            foreach (var itemValue in s)
            {
                if (itemValue.Value == null)
                {
                    serializedData += itemValue.Key + "=`NULL`, ";
                    continue;
                }
                using (System.IO.StringWriter sw = new System.IO.StringWriter())
                {
                    try
                    {
                        // XmlSerializer throws for types it cannot handle, and the catch below
                        // then falls back to ToString().
                        var xmlSerializer = new XmlSerializer(itemValue.Value.GetType());
                        xmlSerializer.Serialize(sw, itemValue.Value);
                        var SerializedParameters = itemValue.Key + "='" + sw.ToString() + "`, ";
                        // This runs before the XML declaration is stripped. For example, an empty
                        // string value for key A, which the serializer writes as <string />, ends
                        // up as A='EMPTY_STRING`, after the later replacements.
                        SerializedParameters = SerializedParameters.Replace("\r\n<string />", "EMPTY_STRING");
                        serializedData += SerializedParameters;
                    }
                    catch (Exception ex)
                    {
                        serializedData += itemValue.Key + "=`" + itemValue.Value.ToString() + "`, ";
                    }
                }
            }
            // Removes the namespace attributes and the declaration that the serializer adds,
            // leaving only the element content in the log line.
            serializedData = serializedData.Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");
            serializedData = serializedData.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "");
            serializedData = serializedData.Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "");
            // Also removes line breaks that belong to the values themselves, so each parameter set
            // stays on one log line.
            serializedData = serializedData.Replace("\r\n", "");
            // Turns escaped angle brackets back into literal ones, so text inside values reads as
            // it was typed.
            return serializedData.Replace("&lt;", "<").Replace("&gt;", ">");
        }

        /// <summary>
        /// Builds the parameter set for one settings entry, asks for a sender and integration
        /// profile switch, logs, and then runs the job on the thread pool. It returns true once the
        /// job finishes, and any exception from the job comes back through the await.
        /// </summary>
        private async Task<Boolean> RunJob(JobSettings settings, IToolboxServiceJob job, Dictionary<string, Object> AddtionalValues)
        {
            var parameters = new Dictionary<string, object>();

            // These four keys are always present. A caller value with the same key replaces them
            // below.
            parameters.Add("JOB_ID", job.UniqueID);
            parameters.Add("TOOLBOX_DESIRED_LINK_PROFILE", settings.IntegrationName);
            parameters.Add("TOOLBOX_DESIRED_SENDER", settings.SenderName);
            parameters.Add("TOOLBOX_JOB_SETTINGS", settings);

            // combine the user values and so on

            if (AddtionalValues != null)
                foreach (var item in AddtionalValues)
                {
                    // Here an existing key is overwritten, not rejected. The JobValues entries
                    // added further down use Add instead and throw on an existing key.
                    if (parameters.ContainsKey(item.Key))
                        parameters[item.Key] = item.Value;
                    else
                        parameters.Add(item.Key, item.Value);
                }
           
            // If sender, publish request


            if (!string.IsNullOrEmpty(settings.SenderName) && settings.SenderName.ToLower().Contains("[any") == false)
            {
              // Only a specific sender is requested. A name that contains "[any" in any letter
              // case, such as "[Any sender]", publishes nothing.
              _EventAggregator.GetEvent<FClient.ChangeSenderRequested>().Publish(settings.SenderName);
            }
            // if integration, publish request
            if (!string.IsNullOrEmpty(settings.IntegrationName))
            {
                 // The profile change is published before the job executes, so subscribers get the
                 // request ahead of the run.
                 _EventAggregator.GetEvent<FClient.IntegrationChangeProfileByName>()
                    .Publish(settings.IntegrationName);
            }

            // Only entries whose UniqueJobID equals this settings entry's UniqueID are added. Each
            // one is converted with ConvertType.Convert from its text value to the declared
            // DataType.
            foreach (var value in JobValues)
            {
                if (value.UniqueJobID == settings.UniqueID)
                {
                    UpdateStatus("Adding parameter: " + value.ConstantName + " value : " + value.Value);
                    parameters.Add(value.ConstantName, ConvertType.Convert(value.Value, value.DataType));
                }
            }

            // Awaiting this keeps RunJob incomplete until the job has finished, so Execute runs
            // its jobs strictly one after another.
            await Task.Run(() =>
          {
              _TasLogger.Log(
                  "Running job: " + job.Name + ": " + job.UniqueID + Environment.NewLine + "PARAMS: " +
                  DicToString(parameters)
              );

              // Logging happens before Execute, so the parameter line is recorded even when the
              // job throws.
              job.Execute(parameters);

          });

            // finally completed and free up space
            UpdateStatus("Job completed. " + settings.JobDescription + job.GetType().FullName);
            // The only other way out of this method is an exception, which is why callers treat
            // the result as "job ran".
            return true;
        }

        /// <summary>
        /// All status output goes only to the console.
        /// </summary>
        private void UpdateStatus(string s)
        {
            System.Console.WriteLine(s);
        }

        private void JobLogger(string s)
        {
            // For example, a message at 14:05:09.1234 is printed as "14:05:09:1234   message".
            // Note the colon before the fractional seconds.
            UpdateStatus(DateTime.Now.ToString("HH:mm:ss:ffff") + "   " + s);

        }
        /// <summary>
        /// RunJob(int) and Load add to this collection, and the private RunJob reads from it.
        /// Nothing in this class clears it, so entries pile up across calls.
        /// </summary>
        public ObservableCollection<ItemValue> JobValues
        {
            get { return _JobValues; }
            set { _JobValues = value; }
        }
    }
}
