/*
 * Tracks running batch jobs, one per database path, and tells a Prism event aggregator and
 * property-change listeners whenever the list changes. The constructor resolves its dependencies
 * from the Unity container. It then subscribes to the application-exit and batch-finished events.
 * StartJob resolves a fresh job, points it at a database, lists it and starts it. Jobs leave the
 * list when a finished event names their path, or when removed by path or ID, and each removal
 * republishes the list. Dispose unsubscribes and cancels whatever is still listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using Unity;
using PriraVik.Desktop.LargeBatch.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.IO;

namespace PriraVik.Desktop.LargeBatch.Services {
    public class RunningJobs : IRunningBatchJobs, IDisposable, INotifyPropertyChanged {
        #region member variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IApplicationCommands _Commands;



        /// <summary>
        /// Jobs are matched by DatabasePath. StartJob refuses a path already present, but AddJob
        /// does no such check.
        /// </summary>
        private List<ISelfContainedJob> __jobs;
        #endregion

        #region constructor
        /// <summary>
        /// Create the service class and resolve all dependencies.
        /// </summary>
        /// <param name="c">IUnityContainer</param>
        public RunningJobs(IUnityContainer c) {
            _Container = c;
            __jobs = new List<ISelfContainedJob>();
            // The list is created before Resolve subscribes the handlers that read it.
            Resolve();
        }
        #endregion

        public void StartJob(string dbPath) {
            // A second request for the same path returns here without resolving or starting
            // anything.
            if ( (__jobs.Count(k => k.DatabasePath == dbPath) )>0) {
                // this job is already running and can't be readded.
                return;
            }
            ISelfContainedJob j = _Container.Resolve<ISelfContainedJob>();
            j.SetDatabase(dbPath);
            // Listing happens before Start, so the job is already present if its finished event is
            // raised while it starts.
            AddJob(j);
            j.Start();
        }

        private void Resolve() {
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Logger = _Container.Resolve<ILogger>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            RegisterEvents();
        }

        private void UnregisterEvents() {
            _EventAggregator.GetEvent<ExitApplicationNotification>().Unsubscribe(ToolboxClosing);
            _EventAggregator.GetEvent<LargeBatchCanceledOrCompletedEvent>().Unsubscribe(RemoveJobOnceCompleted);            
        }

        private void RegisterEvents() {
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ToolboxClosing);
            _EventAggregator.GetEvent<LargeBatchCanceledOrCompletedEvent>().Subscribe(RemoveJobOnceCompleted);
        }

        private void ToolboxClosing(string s) {
            KillJobs();
        }

        public void Dispose() {
            UnregisterEvents();
            KillJobs();
        }

        private void KillJobs() {
            if (__jobs != null) {
                // A copy is enumerated so that a Cancel whose finished handler removes the job
                // does not alter the list being iterated.
                foreach (ISelfContainedJob j in __jobs.ToList()) j.Cancel();                
            }
        }

        public int JobCount => __jobs != null ? __jobs.Count() : 0;
        public List<string> ActiveDatabases {
            get {
                List<string> l = new List<string>();
                if (__jobs == null) return l;
                // Only file names are kept, sorted, so jobs on x.db and a.db report as a.db then
                // x.db.
                foreach (ISelfContainedJob j in  __jobs) l.Add(Path.GetFileName(j.DatabasePath));
                l.Sort();
                return l;
            }
        }

        private void fireChangeEvent() {
            PriraVik.Desktop.LargeBatch.Events.JobListChangePayload p= new JobListChangePayload();
            // Each name is followed by a newline, so two jobs give "a.db", newline, "x.db",
            // newline, including a trailing newline.
            foreach(string s in this.ActiveDatabases)p.JobDatabases+=s + Environment.NewLine;
            p.NumberOfJobs = this.JobCount;
            _EventAggregator.GetEvent<JobListChangeEvent>().Publish(p);
            this.OnPropertyChanged(nameof(JobCount));
            this.OnPropertyChanged(nameof(ActiveDatabases));

        }


        public void RemoveBatchByPath(string path) {
            ISelfContainedJob j = __jobs.FirstOrDefault(k => k.DatabasePath == path);
            if ( j!= null) {   
                j.Cancel();
                // Only the first job with this path is cancelled and removed.
                remove(j);                
            }
        }

        public void RemoveBatchByUnqiueID(string uniqueID) {
            ISelfContainedJob j = __jobs.FirstOrDefault(k => k.UniqueJobID == uniqueID);
            if (j != null) { 
                j.Cancel();
                remove(j);
            }
        }



        public void AddJob(ISelfContainedJob job) {
            if (__jobs == null) __jobs = new List<ISelfContainedJob>();
            __jobs.Add(job);
            fireChangeEvent();
        }


        public void CancelAll() {
            List<ISelfContainedJob> jobs = __jobs.ToList();
            foreach (ISelfContainedJob j in jobs) {
                j.Cancel();               
                // Jobs are cancelled and announced here but stay listed until their finished event
                // comes back through RemoveJobOnceCompleted.
                _EventAggregator.GetEvent<CancelLargeBatchProcessEvent>().Publish(j.DatabasePath);
            }            


        }

        private void RemoveJobOnceCompleted(LargeBatchCanceledPayload tp) {
            if (tp==null || string.IsNullOrEmpty(tp.DatabasePath) || __jobs==null ) return;
         
            if (__jobs.Count(k=>k.DatabasePath==tp.DatabasePath) >0 ) { 
                ISelfContainedJob completedJob = __jobs.FirstOrDefault(k => k.DatabasePath == tp.DatabasePath);
                // The job leaves the list and the change event fires before the job is cancelled
                // and disposed.
                remove(completedJob);
                completedJob.Cancel();
                completedJob.Dispose();
            }


        }


        private void remove(ISelfContainedJob j) {
            if (__jobs == null) return;
            __jobs.Remove(j);
            fireChangeEvent();
        }


        public void StopJob(string databasePath) {
            if (__jobs == null) return;
            // Matching jobs are cancelled but stay listed, so the change event published next
            // still reports the same count.
            foreach (ISelfContainedJob j in __jobs.Where(k=>k.DatabasePath==databasePath)) j.Cancel();
            fireChangeEvent();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName) {
            // Handlers run synchronously on the thread that changed the job list.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
