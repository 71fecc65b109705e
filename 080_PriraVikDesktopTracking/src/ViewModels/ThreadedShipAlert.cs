using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Tracking.ViewModels
{
    public class ThreadedShipAlert
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private ISendEmailAlert _track;
        private TrackingData[] _Data;
        /// <summary>
        /// Store the requested number of threads to use.
        /// </summary>
        public int NumberOfThreads { get; set; }
        private CancellationTokenSource _cancelSource;

        public event EventHandler<TrackCompletedEventArgs> TrackingCompleted;
        public event EventHandler<TrackCompletedEventArgs> TrackingStarted;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="events"></param>
        /// <param name="container"></param>
        /// <param name="logging"></param>
        public ThreadedShipAlert(IEventAggregator events, IUnityContainer container, ILogger logging, int NoThreads)
        {
            this.NumberOfThreads = NoThreads;
            this._eventaggregator = events;
            this._container = container;
            this._logger = logging;
            // Both lookups fail fast here, so a constructed instance always has a non-null _track.
            ITransactionStore trans = _container.Resolve<ITransactionStore>();
            if (trans == null)
            {
                Exception ex = new Exception("The Transaction Store is missing, please verify the module is in the framework.");
                throw ex;
            }
            this._track = (ISendEmailAlert)trans.ResolveTransacationProvider(typeof(ISendEmailAlert));
            if (this._track == null)
            {
                Exception ex = new Exception("The ship alert module is missing, please verify the module is in the framework.");
                throw ex;
            }
        }

        /// <summary>
        /// The replies received for the processed notifications.
        /// </summary>
        public List<TrackingNotificationReply> results { get; private set; }

        /// <summary>
        /// Cancel all in-progress calls
        /// </summary>
        public void Cancel()
        {
            if (_cancelSource != null) this._cancelSource.Cancel();
        }

        /// <summary>
        /// Send the notifications.
        /// </summary>
        /// <param name="items">The notifications to send.</param>
        /// <param name="webServieSettings">The web service settings.</param>
        public void StartProcessing(TrackingNotification[] items, WSSettings webServieSettings)
        {
            // Each call replaces results and the cancel source, so Cancel only reaches the current
            // run.
            results = new List<TrackingNotificationReply>();
            _cancelSource = new CancellationTokenSource();  // For cancel support.
            var token = _cancelSource.Token;
            int workerThreads;
            int completionThreads;
            ThreadPool.GetMaxThreads(out workerThreads, out completionThreads);
            // This caps the whole process thread pool, not just these tasks, for the length of the
            // run. The limits read above are put back afterwards, even after a failure, because
            // the exception is caught before the restore.
            ThreadPool.SetMaxThreads(NumberOfThreads, completionThreads);
            try
            {
                // Perform processing in multiple threads
                var tasks = Enumerable.Range(0, items.Length).Select(i => Task.Factory.StartNew(new Action(() =>
                {
                    TrackingNotificationReply rep;
                    if (TrackingStarted != null)
                    {
                        TrackCompletedEventArgs args = new TrackCompletedEventArgs(items[i].TrackingNumber);
                        TrackingStarted(new object(), args);
                    }
                    // A notification call that throws comes back as a failed reply for its tracking
                    // number, so the caller lists it with the other errors.
                    try { rep = this._track.Notify(items[i], this._container, this._logger, this._eventaggregator, webServieSettings, ""); }
                    catch (Exception e) { rep = new TrackingNotificationReply { TrackingNumber = items[i].TrackingNumber, Error = true, Message = e.Message }; }
                    // Null replies are dropped, so results can hold fewer entries than items.
                    // Tasks add concurrently, hence the lock.
                    if (rep != null)
                    {
                        lock (results) results.Add(rep);
                    }
                    if (TrackingCompleted != null)
                    {
                        TrackCompletedEventArgs args = new TrackCompletedEventArgs(items[i].TrackingNumber);
                        TrackingCompleted(new object(), args);
                    }
                }), _cancelSource.Token)).ToArray();
                // Cancellations surface here as an AggregateException and are caught below.
                // Results then holds only the replies that arrived.
                Task.WaitAll(tasks);
            }
            catch (Exception ex)
            {
                var Message = ex.Message.ToString();
            }
            try
            {
                // Restore thread settings
                ThreadPool.SetMaxThreads(workerThreads, completionThreads);
            }
            catch (Exception ex)
            {
                var message = ex.Message.ToString();
            }
        }
    } //End Class

}
