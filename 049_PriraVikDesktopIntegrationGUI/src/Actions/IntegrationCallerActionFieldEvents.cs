/*
 * Imports values by asking the integration wizard engine for objects that match one or more
 * mapping IDs from CallIntegrationSettings. ApplyAction gathers the distinct, non-empty IDs and
 * builds one ID-type IntegrationWizardImport per ID, with an optional lookup value read from a
 * named data field. A background worker then tries the imports in order and stops at the first
 * success. The completion handler either logs a worker error or, when several IDs were tried and
 * none matched, posts a not-found notification. Notifications always reach the UI dispatcher
 * through PublishNotification.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Media;


namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public class IntegrationCallerActionFieldEvents : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public IntegrationCallerActionFieldEvents(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public System.Type ControlForEditing
        {                 
            get { return typeof(ViewModels.CallIntegrationActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Import Values"; }
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            if (settings == null)
            {
                return;
            }
            // Settings of any other exact runtime type are ignored, as null settings are above.
            if (settings.GetType() == SettingType)
            {
                CallIntegrationSettings st = (CallIntegrationSettings)settings;
                ILinkLoggingEnabled debug = _Container.Resolve<ILinkLoggingEnabled>();
                if (debug.Enabled)
                {
                    _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                    {
                        Name = "Running Action: " + Description,
                        Values = Values
                    });
                }

                // The primary UniqueMappingID comes first and AdditionalMappings follow in their
                // own order, skipping empty entries and duplicates. For example, a primary "A"
                // with additional "B", "A", "" yields A, B. This order decides which lookup is
                // tried first.
                List<IntegrationWizardImport> lookups = new List<IntegrationWizardImport>();
                List<string> uniqueIDs = new List<string>();

                if(!String.IsNullOrEmpty(st.UniqueMappingID))
                {
                    uniqueIDs.Add(st.UniqueMappingID);
                }
                if (st.AdditionalMappings != null)
                {
                    foreach (var id in st.AdditionalMappings)
                    {
                        if (!String.IsNullOrEmpty(id) && !uniqueIDs.Contains(id))
                        {
                            uniqueIDs.Add(id);
                        }
                    }
                }

                foreach (var uniqueID in uniqueIDs)
                {
                    IntegrationWizardImport lookupObj = new IntegrationWizardImport();

                    lookupObj.SearchType = IntegrationWizardImport.LookupType.ID;
                    lookupObj.IntegrationWizardGUID = st.ImportGUID;
                    lookupObj.IntegrationWizardUniqueID = uniqueID;
                    // When DataField names a field, its current contents become the LookupValue,
                    // read again for each ID. A blank or whitespace-only DataField leaves
                    // LookupValue unset.
                    if (st.DataField != null && st.DataField.Trim() != "")
                    {
                        var fieldInteraction = _Container.Resolve<IIntegrationInteractionService>();
                        if (fieldInteraction == null)
                           if (_Logger != null)
                              if (_Logger.LoggingEnabled())
                              {
                                 _Logger.Log("Unable to resolve IIntegrationInteractionService to find field", "Link User Interface", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, 55, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                              }

                        

                        var content = fieldInteraction.GetFieldContents(st.DataField);

                        if (content != null)
                        {
                            lookupObj.SearchType = IntegrationWizardImport.LookupType.ID;
                            // ToString is used, so whatever type the field returns is sent in its
                            // text form.
                            lookupObj.LookupValue = content.ToString();
                        }
                          
                    }
                    lookups.Add(lookupObj);
                    
                }

                Dictionary<string, object> currentValues = new Dictionary<string,object>();
                // currentValues refers to the same dictionary as Values. The debug payload
                // published from the worker therefore shows the caller's dictionary as it is when
                // the worker runs, not a snapshot.
                currentValues = Values;
                // multiple decides both whether a null result still ends the search and whether
                // the not-found notification can appear.
                bool multiple = lookups.Count > 1;

                //fire it off in a background thread
                BackgroundWorker bworker = new BackgroundWorker();
                bworker.WorkerReportsProgress = true;
                bworker.WorkerSupportsCancellation = false;
                // results and found are captured by both the worker lambda and the completion
                // lambda, and they are the state those two share.
                object results = null;
                bool found = false;

                bworker.DoWork += (object s, DoWorkEventArgs args) =>
                    {
                        var selIntegration = _Container.Resolve<PriraVik.Client.Infrastructure.Integration.ISelectedIntegration>();

                         // Lookups run when the selected integration is a wizard or none could be
                         // resolved. For a non-wizard integration the worker does nothing and
                         // completes without error.
                         if (selIntegration == null || selIntegration.IsWizard)
                            {
                                IIntegrationWizardEngine iwei = _Container.Resolve<IIntegrationWizardEngine>();
                                if (debug.Enabled)
                                {
                                    // A failing debug publish is swallowed, so logging cannot stop
                                    // the lookups.
                                    try
                                    {
                                        _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                                        {
                                            Name = "Run Action: Get Objects",
                                            Values = currentValues
                                        });
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                                // Each import is tried only while nothing has been found. With one
                                // import, the first call sets found even if it returns null, so
                                // there is no retry. With several, a null result leaves found
                                // false and the next ID is tried. For example, with IDs A and B
                                // where A returns null and B returns a list, A is tried, then B,
                                // and found becomes true.
                                foreach(var singleLookup in lookups)
                                {
                                    if (results == null && !found)
                                    {
                                        // An empty notification is queued onto the UI thread
                                        // before each GetObjects call.
                                        PublishNotification("","");
                                        // The result is cast to List<object>. A non-null value of
                                        // another type throws, and BackgroundWorker hands that
                                        // exception to the completion handler as args.Error.
                                        results = (List<object>)iwei.GetObjects(singleLookup);
                                        if (!multiple || results != null)
                                            found = true;
                                    }
                                }
                            }                        
                    };
                bworker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                    {
                        // When the worker threw, the error is logged at medium priority if a
                        // logger with logging enabled is present, and the not-found check is
                        // skipped.
                        if (args.Error != null)
                        {
                            if (_Logger != null && _Logger.LoggingEnabled())
                            {
                                _Logger.Log("Error while looking up objects to import: " + args.Error.ToString(), "Link User Interface", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, 55, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                            }
                            return;
                        }

                        // The not-found message appears only when several IDs were tried, every
                        // one returned null and the settings ask for it. A single failed ID never
                        // produces it.
                        if (multiple && !found && results == null && st.DisplayNotFoundError)
                        {
                            string message = "The record you were searching for was not found in the selected data sources.  Please enter an alternate ID and try again.";
                            string title = "Error finding records to import.";
                            PublishNotification(title, message);
                        }
                    };
                bworker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Queues the publish with BeginInvoke, so callers on the worker thread do not wait for the
        /// UI. The title goes into Text and the message into ReadMoreText, shown in purple.
        /// </summary>
        private void PublishNotification(string title, string message)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    Color = Colors.Purple,
                    ReadMoreText = message,
                    Text = title
                });
            }));
        }

        public System.Type ObjectType
        {
            get { return typeof(System.String); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        public System.Type SettingType
        {
            get { return typeof(CallIntegrationSettings); }
        }
    }
}
