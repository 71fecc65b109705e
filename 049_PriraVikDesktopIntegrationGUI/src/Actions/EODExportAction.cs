/*
 * Defines the action described as "Save Values on Demand", whose settings type is
 * EODSaveActionSettings and whose settings are edited through
 * EODExportActionSettingsPopupViewModel. ApplyAction accepts only a settings object of exactly
 * that type, casts it and reads the link logging flag from the container. Private helpers open and
 * cancel a status dialog keyed by a process ID by publishing events onto the UI dispatcher from
 * background workers. Other helpers write errors to the logger and look up the currently loaded
 * integration wizard engine.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business.Action;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;


namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public class EODExportAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public EODExportAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public System.Type ControlForEditing
        {                 
            get { return typeof(ViewModels.EODExportActionSettingsPopupViewModel); }
        }

        public string Description
        {
            get { return "Save Values on Demand"; }
        }

        /// <summary>
        /// Returns with no effect when settings is null or its runtime type is not exactly
        /// EODSaveActionSettings.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            if (settings == null)
            {
                return;
            }
            if (settings.GetType() == SettingType)
            {
                EODSaveActionSettings st = (EODSaveActionSettings)settings;
                bool loggingEnabled = _Container.Resolve<ILinkLoggingEnabled>().Enabled;
            }
        }

        /// <summary>
        /// Nothing is logged when no logger was injected or its logging is switched off. Otherwise
        /// the message goes out under the "Link User Interface" category at medium priority as an
        /// error, with event ID 56.
        /// </summary>
        private void LogError(string s)
        {
            if (_Logger != null)
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(s, "Link User Interface", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, 56, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                }
        }

        /// <summary>
        /// Does nothing when display is false. Otherwise a background worker queues a
        /// StatusDialogOpen publish onto the application dispatcher, so the publish runs on the UI
        /// thread rather than the worker's thread. The dialog offers no cancel and carries
        /// processID, which is the key ClosePleaseWait must pass to refer to the same dialog.
        /// </summary>
        private void DisplayPleaseWait(string processID, bool display)
        {
            if (!display) return;
            
            OpenStatusEvent openStatusWindowData = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Please Wait... Exporting Data...",
                Title = "Please Wait..."
            };
            BackgroundWorker bworker = new BackgroundWorker();
            bworker.WorkerReportsProgress = true;
            bworker.WorkerSupportsCancellation = false;
           
            bworker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
                }));
            };
            // The completion handler only pauses for 50 milliseconds after the worker finishes.
            bworker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) => {
                System.Threading.Thread.Sleep(50);
            };
            bworker.RunWorkerAsync();
        }

        /// <summary>
        /// Publishes a StatusCancel carrying processID, again queued onto the UI dispatcher from a
        /// background worker. Callers must pass the same ID they gave DisplayPleaseWait so the
        /// cancel matches that dialog.
        /// </summary>
        private void ClosePleaseWait(string processID)
        {
            StatusCancel closeStatusWindowData = new StatusCancel() { JobGUID = processID };
            BackgroundWorker bworker = new BackgroundWorker();
            
            bworker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(closeStatusWindowData);
                }));
            };

            bworker.RunWorkerAsync();
        }

        /// <summary>
        /// Returns the wizard engine only when the selected integration is a wizard and the
        /// engine's loaded wizard ID is present and zero or more. For example, a null ID or -1
        /// gives null, while 3 gives the engine. A non-wizard integration or any exception while
        /// resolving also gives null, so callers check for null instead of catching.
        /// </summary>
        private IIntegrationWizardEngine ActiveIntegrationWizard
        {
            get
            {
                try
                {
                    var selIntegration = _Container.Resolve<PriraVik.Client.Infrastructure.Integration.ISelectedIntegration>();

                    if (selIntegration.IsWizard)
                    {
                        IIntegrationWizardEngine iwei = _Container.Resolve<IIntegrationWizardEngine>();

                        if (!iwei.LoadedWizardID.HasValue || iwei.LoadedWizardID.Value < 0)
                            return null;

                        return iwei;
                    }
                    return null;

                }
                catch (Exception)
                {

                    return null;
                }
            }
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
            get { return typeof(EODSaveActionSettings); }
        }
    }
}
