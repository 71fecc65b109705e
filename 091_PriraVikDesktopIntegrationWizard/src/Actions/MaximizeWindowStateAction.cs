/*
 * Publishes a WindowStateEvent that requests the maximized state when an integration runs this
 * action with MaximizeWindowStateSettings. The constructor keeps four injected services, and
 * ApplyAction reads only the event aggregator. The settings class carries no data, so ApplyAction
 * checks only its type and ignores any other settings object.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class MaximizeWindowStateAction : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        public MaximizeWindowStateAction(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // The comparison is on the exact runtime type. A subclass of the settings type does
            // nothing, and a null settings argument throws here before anything is published.
            if (settings.GetType() == SettingType)
            {
                _EventAggregator.GetEvent<WindowStateEvent>().Publish(
                    new WindowStatePayload()
                    {
                        WindowState = WindowStates.Maximize
                    }
                    );
            }
        }

        public Type ControlForEditing
        {
            // Null is returned in place of an editor type, matching a settings class that has
            // nothing to edit.
            get { return null; }
        }

        public string Description
        {
            get { return "Toolbox Window State: Maximize"; }
        }

        public Type SettingType
        {
            get { return typeof(MaximizeWindowStateSettings); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }
    }

    /// <summary>
    /// This empty serializable type is the whole configuration for the action.
    /// </summary>
    [Serializable]
    public class MaximizeWindowStateSettings
    {
        public MaximizeWindowStateSettings()
        {

        }
    }

}
