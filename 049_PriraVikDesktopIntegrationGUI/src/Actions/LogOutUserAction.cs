/*
 * Logs out the authenticated user. For a settings object of exactly LogOutUserSettings, it logs
 * the run when link logging is on and then publishes AuthenticationCanceled followed by
 * AuthenticationRequested. The empty settings class only marks the type compared with SettingType,
 * and no editing view is offered.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;


namespace PriraVik.Desktop.Integration.GUI.Actions
{
    /// <summary>
    /// It is serializable and has no members, so a stored logout action carries no configuration.
    /// </summary>
    [Serializable]
    public class LogOutUserSettings
    {
        public LogOutUserSettings() 
        {
        }      
    }

    public class LogOutUserAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public LogOutUserAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public System.Type ControlForEditing
        {
            get { return null; }
        }

        public string Description
        {
            get { return "Logout authenticated user"; }
        }

        /// <summary>
        /// Null settings, or settings of another runtime type, leave authentication untouched and
        /// publish nothing.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            if (settings == null)
            {
                return;
            }
            if (settings.GetType() == SettingType)
            {
                LogOutUserSettings st = (LogOutUserSettings)settings;
                ILinkLoggingEnabled debug = _Container.Resolve<ILinkLoggingEnabled>();
                if (debug.Enabled)
                {
                    _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                    {
                        Name = "Running Action: " + Description,
                        Values = Values
                    });
                }

                // The cancel is published before the new request, so subscribers get the end of
                // any pending authentication before the logout request is raised.
                _EventAggregator.GetEvent<AuthenticationCanceled>().Publish("logout");
                _EventAggregator.GetEvent<AuthenticationRequested>().Publish("Logout");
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
            get { return typeof(LogOutUserSettings); }
        }
    }
}
