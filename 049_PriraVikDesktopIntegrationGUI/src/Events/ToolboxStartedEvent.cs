/*
 * Describes an "Integration" group event in the "After" subgroup, labelled "Toolbox:  Shell
 * started databases loaded authentication completed", whose settings type is the empty
 * ToolboxStartedEventSettings class. The constructor keeps the four services it receives in
 * private fields, and every property returns a fixed value. EventFired returns true for any input,
 * so every listener registered for this event is triggered.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects;


namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class ToolboxStartedEvent : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public ToolboxStartedEvent(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Integration"; }
        }

        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            get { return @"/PriraVik.Desktop.Integration.GUI;component/Views/Images/ObjectSet20.png"; }
        }

        /// <summary>
        /// A null type, together with ControlForEditingRequired returning false, means no
        /// configuration view exists for this event.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return null;
            }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Toolbox:  Shell started databases loaded authentication completed"; }
        }

        public Type SettingType
        {
            get { return typeof(ToolboxStartedEventSettings); }
        }

        public string ListeningID
        {
            get { return "TOOLBOX_STARTED_EVENT_20170809_NZ"; }
        }

        /// <summary>
        /// Neither argument is read, so even null values or null settings return true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public Type ActingObjectType
        {
            get { return typeof(string); }
        }
    }

    /// <summary>
    /// This class has no members. Only its type, reported by SettingType, identifies settings for
    /// this event.
    /// </summary>
    [Serializable]
    public class ToolboxStartedEventSettings
    {
        public ToolboxStartedEventSettings()
        {
        }
    }
}
