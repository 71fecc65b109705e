/*
 * Implements a logic item that succeeds when a file named in its persisted settings exists on
 * disk. ProcessLogicEvent checks the settings type and writes found or not-found lines to the
 * logger. When the resolved ILinkLoggingEnabled reports logging on, it also publishes LogAction
 * messages through the event aggregator. Any exception inside its try block becomes a logged error
 * and a false result. SemaphoreFileSetting holds the file name that is tested.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Models;
using System.IO;

namespace PriraVik.Desktop.Integration.GUI.Logic
{
    internal class SemaphoreLogicItem : ILogicItem
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService _scripts;

        public SemaphoreLogicItem(IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Resolved once at construction, so the container must be able to supply this service
            // before the item is created; a failed resolve throws out of the constructor.
            _scripts = _Container.Resolve<PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService>();
        }

        public string Description
        {
            get { return "Semaphore File Exists"; }
        }

        public Type SettingType
        {
            get { return typeof(SemaphoreFileSetting); }
        }

        public Type ControlForEditing
        {
            get { return typeof(EditSemaphoreSettingPopupViewModel); }
        }

        public Type EditingType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// Values is passed by reference but only read here, as the payload of published log
        /// messages. Null settings, or settings whose exact type is not SemaphoreFileSetting,
        /// return false without logging anything.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, Object> Values, object persistedSettings)
        {
            if (persistedSettings != null)
            {
                if (persistedSettings.GetType() == this.SettingType)
                {
                    // Resolved on every call and outside the try, so if the container cannot
                    // supply it the exception reaches the caller rather than the catch below.
                    ILinkLoggingEnabled loggingEnabled = _Container.Resolve<ILinkLoggingEnabled>();
                    try
                    {
                        var setting = ((SemaphoreFileSetting)persistedSettings);
                        if (loggingEnabled.Enabled)
                        {
                            _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                            {
                                Name = "Running Action: " + this.Description,
                                Values = Values
                            });
                        }
                        // A null or empty name throws into the catch below, which logs the message
                        // and lets the method return false.
                        if (string.IsNullOrEmpty(setting.FileName))
                        {
                            throw new Exception("Invalid or empty semaphore file name");
                        }
                        // File.Exists returns false rather than throwing for a missing file, an
                        // invalid path or a file the process cannot access, and a relative name is
                        // resolved against the current working directory.
                        if (File.Exists(setting.FileName) == true)
                        {
                            _Logger.Log("Semaphore file: " + setting.FileName + " was found.", "Link User Interface", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, 43, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                            if (loggingEnabled.Enabled)
                            {
                                _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                                {
                                    Name = "Semaphore file: " + setting.FileName + " was found.",
                                    Values = Values
                                });
                            }
                            return true;
                        }

                        _Logger.Log("Semaphore file: " + setting.FileName + " not found.", "Link User Interface", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, 43, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                        if (loggingEnabled.Enabled)
                        {
                            _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                            {
                                Name = "Semaphore file: " + setting.FileName + " NOT found.",
                                Values = Values
                            });
                        }
                        return false;
                    }
                    catch (Exception ex)
                    {
                        if (loggingEnabled.Enabled)
                        {
                            _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                            {
                                Name = "Action error" + ex.Message,
                                Values = Values
                            });
                        }
                        _Logger.Log("Action error" + ex.Message, "Link User Interface", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 43, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                    }

                }
            }
            return false;
        }
    }

    /// <summary>
    /// Serializable settings edited through the semaphore popup; FileName is the path passed to
    /// File.Exists.
    /// </summary>
    [Serializable]
    public class SemaphoreFileSetting    
    {
        public string FileName { get; set; }
        public JoinOperation JoinType { get; set; }
    }

}
