/*
 * Clears the notification area by publishing an empty string on the NotificationAreaClear event
 * when ApplyAction receives NotificationAreaSettings. The action class and the event type share
 * the name NotificationAreaClear, so the event is referenced by its full namespace. The settings
 * type has no members and only selects this action.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class NotificationAreaClear : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        public NotificationAreaClear(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            if (settings.GetType() == SettingType)
            {
                // The name is fully qualified because the bare name would resolve to this action
                // class rather than the event. The payload is the empty string.
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.NotificationAreaClear>().Publish("");
            }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public string Description
        {
            get { return "Notification Area: Clear Text"; }
        }

        public Type SettingType
        {
            get { return typeof(NotificationAreaSettings); }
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
    /// This is an empty serializable marker, and ControlForEditing returns null for it.
    /// </summary>
    [Serializable]
    public class NotificationAreaSettings
    {
        public NotificationAreaSettings()
        {

        }

    }

}
