/*
 * Describes the event raised when user authentication completes, under the Security group with its
 * own icon, description and listening identifier. EventFired ignores the raised Values. It reports
 * a match for any persisted object whose exact type is UserAuthenticationSettings, and that class
 * carries no data.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;

using Microsoft.Practices.Prism.Events;
using Unity;

using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class UserAuthenticatedEvent : IEvent
    {
        /// <summary>
        /// Kept from construction. The members shown compute their results without them.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public UserAuthenticatedEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Security"; }
        }
        public string SubGroup
        {
            get { return ""; }
        }
        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/SecurityIcon20.png"; }
        }
        /// <summary>
        /// Null, paired with ControlForEditingRequired false, so no editor type is supplied.
        /// </summary>
        public Type ControlForEditing
        {
            get { return null; }
        }
        public bool ControlForEditingRequired
        {
            get { return false;}
        }
        public string Description
        {
            get { return "User authentication completed"; }
        }
        public Type SettingType
        {
            get { return typeof(PriraVik.Desktop.Integration.GUI.Events.UserAuthenticationSettings); }
        }
        public string ListeningID
        {
            get { return @"AFTER_USER_AUTHENTICATION_20150421"; }
        }
        /// <summary>
        /// False for null, true only when the runtime type equals SettingType exactly, so
        /// subclasses are rejected. Values is not read.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
                return false;

            if (persistedSettings.GetType() == SettingType)
                return true;

            return false;
        }
        /// <summary>
        /// Acting object is a plain string, as in the integration-load event.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(string); }
        }
    }
    /// <summary>
    /// Serializable, fieldless settings. Matching rests on its type alone.
    /// </summary>
    [Serializable()]
    public class UserAuthenticationSettings
    {

        public UserAuthenticationSettings() { }
    }
}
