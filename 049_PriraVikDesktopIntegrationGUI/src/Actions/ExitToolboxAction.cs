/*
 * Exits and restarts the toolbox. For a settings object of exactly ExitToolboxActionSettings, it
 * logs the run when link logging is on and then publishes the ExitRestartApplication event with
 * the string "exit". The settings type carries no data and only marks the type checked against
 * SettingType, and no editing view is offered.
 */
using PriraVik.Client.Infrastructure;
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
using System.Windows;


namespace PriraVik.Desktop.Integration.GUI.Actions
{

    public class ExitToolboxAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public ExitToolboxAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return "Exit and Restart Toolbox"; }
        }

        /// <summary>
        /// Null settings, or settings of another runtime type, end the call with nothing published.
        /// The application-wide exit event is raised only for the matching type.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            if (settings == null)
            {
                return;
            }
            else if (settings.GetType() == SettingType)
            {
                // The cast result is not read further; the settings type only decides whether the
                // exit happens.
                ExitToolboxActionSettings sts = (ExitToolboxActionSettings)settings;
                ILinkLoggingEnabled debug = _Container.Resolve<ILinkLoggingEnabled>();
                // The run is logged before the exit event is published, so the log order matches
                // the event order.
                if (debug.Enabled)
                {
                    _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                    {
                        Name = "Running Action: " + Description,
                        Values = Values
                    });
                }

                _EventAggregator.GetEvent<ExitRestartApplication>().Publish("exit");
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
            get { return typeof(ExitToolboxActionSettings); }
        }
    }
    /// <summary>
    /// It is serializable and has no members, so a configured exit action can be stored without any
    /// state.
    /// </summary>
    [Serializable]
    public class ExitToolboxActionSettings
    {
        public ExitToolboxActionSettings()
        {

        }
    }
}
