/*
 * Sample integration action that, for one event ID, blocks the calling thread until a callback
 * queued on the WPF application dispatcher clears a wait flag. ApplyAction reads the "EventID"
 * entry from the passed values and sets _wait. It then starts a BackgroundWorker whose only work
 * is to post setWait to the dispatcher, and polls _wait every 30 ms until setWait clears it. The
 * other members give the host fixed metadata: no editing control, SampleSettings as the settings
 * type, string as the object type, and ProceedSet false. Log wraps the injected logger with a
 * fixed category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.IntegrationWizard;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Threading;
using System.ComponentModel;
using System.Windows;

namespace PELVAVIO.Shipping.BusinessObjects.LinkActions
{
    public class SampleAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public const string FILE_PROCESSED_EVENT = "FileProcessedFromLink_20160816_NZ";
        public const string AFTER_BATCH_PROCESS_COMPLETE = "AfterBatchProcessIsComplete_20161024_0715_nz";
        public const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = "BFRE_OBJ_PUB_20160805_NZ";

        /// <summary>
        /// Shared by ApplyAction's polling loop and setWait; it is true only while a dispatcher
        /// round trip is pending.
        /// </summary>
        private bool _wait = false;


        /// <summary>
        /// Stores the four injected services; of these, only _Logger is read in this class, by Log.
        /// </summary>
        public SampleAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            RegisterEvents();
        }

        private void RegisterEvents()
        {
        }

        /// <summary>
        /// Ignores its argument; clearing _wait here is what ends the polling loop in ApplyAction.
        /// </summary>
        private void setWait(string s)
        {
            _wait = false;
        }

        /// <summary>
        /// The ApplyAction method is called by Integration Wizard when an event takes place including in LinkCSharp scripts called 
        /// </summary>
        /// <param name="Values">Dictionary<string, object> containing the values passed in when this action is called</param>
        /// <param name="settings">An instance of the object defined in the SettingType property</param>
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // A missing EventID key leaves EventID empty, which matches no case, so the call
            // returns without touching Values; a key with a null value also yields an empty string
            // through Convert.ToString.
            string EventID = "";
            if (Values.Count(k => k.Key == "EventID") > 0) EventID = Convert.ToString(Values.First(k => k.Key == "EventID").Value);

            // Only the literal "My_EVENT_ID_Constant" does any work; every other ID falls through
            // the switch and returns at once.
            switch (EventID)
            {
                case "My_EVENT_ID_Constant":
                    _wait = true;
                    BackgroundWorker p = new BackgroundWorker();
                    p.DoWork += (s, args) =>
                    {
                        // BeginInvoke only queues setWait, so it runs later on the dispatcher's
                        // thread, not on the worker thread.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            setWait(EventID);
                        }), null);
                    };
                    // _wait was set before the worker starts, so the loop below cannot miss the
                    // clear; it sleeps 30 ms at a time until setWait has run.
                    p.RunWorkerAsync();
                    while (_wait) Thread.Sleep(30);
                    break;
            }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public string Description
        {
            get
            {
                return "Localized Description";
            }
        }

        /// <summary>
        /// The settings argument passed to ApplyAction is documented as an instance of this type.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(SampleSettings); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        /// <summary>
        /// Does nothing when no logger was injected; note the logger call takes the number before
        /// the trace type, the reverse of this method's parameter order.
        /// </summary>
        private void Log(string message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority priority = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType trace = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Business Objects", priority, logNumber, trace);
            }
        }

    }
}
