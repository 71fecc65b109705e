/*
 * Passes before and after events to the integration wizard engine, but only while the selected
 * integration is a wizard. Each fire re-checks that through Resolve. Caller values are copied into
 * a fresh dictionary that starts with the event ID, and before events also get a Proceed flag. The
 * engine processes that dictionary, and values under keys the caller supplied are then written
 * back to the caller's dictionary. Before events store their outcome per event ID in a
 * LinkBeforeEventHolder resolved once in the constructor, and the returned answer is read back
 * from that holder.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using PriraVik.DataHelper.Translation;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// The before overloads return whether the action may continue. Both the before and after
    /// dictionary overloads can hand back values the engine changed.
    /// </summary>
    public interface IIntegrationHelper
    {
        void FireAfterEvent(object o, string eventID);
        void FireAfterEvent(Dictionary<string, object> parameters, string eventID);


        bool FireBeforeEvent(object o, string eventID);
        bool FireBeforeEvent(Dictionary<string, object> parameters, string eventID);
    }

    public class IntegrationHelper : IIntegrationHelper
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Proceed flags keyed by event ID. FireBeforeEvent resets this, updates it and reads it on
        /// every run.
        /// </summary>
        private ILinkBeforeEventHolder _beforeEvents;

        /// <summary>
        /// Replaced on every fire, and null whenever the selected integration is not a wizard or
        /// cannot be resolved.
        /// </summary>
        private IIntegrationWizardEngine _Wizard;
        private string _logFile = "";
        private bool _DebugEnabled = false;
        private bool _FireCSharpIntegrations = true;


        public IntegrationHelper(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            // The file name is joined to LoggingPath with no separator, so the log lands inside
            // that folder only if LoggingPath ends with one.
            _logFile = PriraVik.Client.Infrastructure.Paths.LoggingPath + "LinkEventLog.log";
            Log("----Integration Resolved From Container------");
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            // The result is ignored here. Every Fire call runs Resolve again, so a different
            // selected integration is picked up later without rebuilding the helper.
            Resolve();

            _beforeEvents = _Container.Resolve<ILinkBeforeEventHolder>();
        }



        /// <summary>
        /// The object is wrapped under the key "Object" in a local dictionary. If the engine
        /// replaces it, the new value is lost, because that dictionary is discarded on return.
        /// </summary>
        public void FireAfterEvent(object o, string eventID)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("Object", o);

            FireAfterEvent(param, eventID);
        }

        public void FireAfterEvent(Dictionary<string, object> vals, string eventID)
        {
            // Returns without firing anything when no wizard integration is active.
            if (!Resolve()) return;
            Dictionary<string, object> dataItems = new Dictionary<string, object>();
            // EventID is added before the caller's values, so a caller key named EventID is
            // skipped and the engine always sees the real ID.
            dataItems.Add("EventID", eventID);

            foreach (KeyValuePair<string, object> pair in vals)
            {
                if (!dataItems.ContainsKey(pair.Key))
                {
                    dataItems.Add(pair.Key, pair.Value);
                }

            }

            _Wizard.ProcessEvent(eventID, dataItems);

            // Only keys the caller supplied are written back, and keys the engine adds are
            // dropped. For example, vals {Object: a} becomes {Object: b} if the engine replaced
            // Object, while a new key Result stays in dataItems.
            foreach (KeyValuePair<string, object> pair in dataItems)
            {
                if (vals.ContainsKey(pair.Key))
                    vals[pair.Key] = pair.Value;
            }

            Log("Fire Event: " + eventID);


        }

        public bool FireBeforeEvent(object o, string eventID)
        {
            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add("Object", o);

            return FireBeforeEvent(vals, eventID);
        }

        public bool FireBeforeEvent(Dictionary<string, object> vals, string eventID)
        {
            // With no wizard active, the event never blocks and the method returns true.
            if (!Resolve()) return true;
            // Clears any false left by an earlier run of the same event, so each run starts as
            // allowed.
            _beforeEvents.SetProceedStatus(eventID, true);

            bool bProceed = true;

            Dictionary<string, object> dataItems = new Dictionary<string, object>();
            // Proceed and EventID go in first, so caller values under either key are ignored on
            // the way in. If the caller supplied them, they are overwritten on the way out.
            dataItems.Add("Proceed", bProceed);
            dataItems.Add("EventID", eventID);

            foreach (KeyValuePair<string, object> pair in vals)
            {
                if (!dataItems.ContainsKey(pair.Key))
                {
                    dataItems.Add(pair.Key, pair.Value);
                }
            }


            _Wizard.ProcessEvent(eventID, dataItems);
            Log("Fire Event: " + eventID);
            // When the engine keeps Proceed, its value becomes the stored flag, and a value that
            // is not a bool makes the cast throw. When the engine removes the key, the stored flag
            // stays as set before processing.
            if (dataItems.ContainsKey("Proceed"))
            {
                bool bProc = (bool)dataItems["Proceed"];
                _beforeEvents.SetProceedStatus(eventID, bProc);
            }

            foreach (KeyValuePair<string, object> pair in dataItems)
            {
                if (vals.ContainsKey(pair.Key))
                {
                    vals[pair.Key] = pair.Value;
                }
            }

            // The answer comes from the holder rather than from dataItems. It matches Proceed
            // whenever the engine kept that key.
            bProceed = _beforeEvents.Status(eventID);

            return bProceed;
        }

        #region Private Methods

        /// <summary>
        /// Writes only when _DebugEnabled is true. Each call opens and closes the file in append
        /// mode, and every exception is swallowed so logging cannot interrupt event handling.
        /// </summary>
        private void Log(string m)
        {
            if (!_DebugEnabled) return;

            try
            {
                using (StreamWriter mTxtWriter = new StreamWriter(_logFile, true))
                {
                    string s = m;
                    mTxtWriter.WriteLine(s);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns true, with _Wizard set, only when ISelectedIntegration resolves and reports
        /// IsWizard. Any exception during resolution returns false and clears _Wizard.
        /// </summary>
        private bool Resolve()
        {
            try
            {
                ISelectedIntegration activeInt = _Container.Resolve<ISelectedIntegration>();
                if (activeInt.IsWizard)
                {
                    _Wizard = _Container.Resolve<IIntegrationWizardEngine>();
                    return true;
                }
                _Wizard = null;
                return false;
            }
            catch (Exception)
            {
                _Wizard = null;
                return false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Keeps one proceed flag per event ID, and an ID that was never set reads as false.
    /// </summary>
    public class LinkBeforeEventHolder : ILinkBeforeEventHolder
    {
        private Dictionary<string, bool> ProceedStatus { get; set; }

        public LinkBeforeEventHolder()
        {
            ProceedStatus = new Dictionary<string, bool>();
        }

        public bool Status(string eventID)
        {
            if (ProceedStatus == null) ProceedStatus = new Dictionary<string, bool>();
            if (ProceedStatus.ContainsKey(eventID))
            {
                return ProceedStatus[eventID];
            }
            else return false;
        }

        /// <summary>
        /// Marks the event as blocked. A call with only an event ID binds to this overload, because
        /// C# overload resolution prefers it to the one with an optional parameter.
        /// </summary>
        public void SetProceedStatus(string eventID)
        {
            SetProceedStatus(eventID, false);
        }

        /// <summary>
        /// Adds the ID or overwrites its flag, so repeated calls leave one entry per event. The
        /// default value of false marks the event as blocked.
        /// </summary>
        public void SetProceedStatus(string eventID, bool value = false)
        {
            if (ProceedStatus == null) ProceedStatus = new Dictionary<string, bool>();
            if (ProceedStatus.ContainsKey(eventID))
            {
                ProceedStatus[eventID] = value;
            }
            else
            {
                ProceedStatus.Add(eventID, value);
            }

        }
    }

    public interface ILinkBeforeEventHolder
    {
        bool Status(string eventID);
        void SetProceedStatus(string eventID);
        void SetProceedStatus(string eventID, bool value);
    }
}
