/*
 * Defines the link event raised before a template is sent to the screen, along with its empty
 * settings type. The event accepts every firing and reports string as its acting type. It returns
 * resource texts for its description and groups, and keeps the four services handed to its
 * constructor in fields.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;


namespace PELVAVIO.Shipping.BusinessObjects.LinkEvents
{
    /// <summary>
    /// Link event with the listening ID "PELVAVIO_BEFORE_TEMPLATE_SEND_TO_SCREEN". Its texts come
    /// from the shared language resources, and it keeps no settings or editor of its own.
    /// </summary>
    public class BeforeTemplateSendToScreenLinkEvent : IEvent
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public string ListeningID
        {
            get { return "PELVAVIO_BEFORE_TEMPLATE_SEND_TO_SCREEN"; }
        }

        public string Description
        {
            get {
                return PriraVik.Languages.Resources.Resources.Link_Event_BEFORE_TEMPLATE_SEND_TO_SCREEN;
            }
        }
        public Type ActingObjectType
        {
            get { return typeof(string); }
        }
        public string Group
        {
            get
            {
                return PriraVik.Languages.Resources.Resources.Link_Event_Group;
            }
        }
        public string SubGroup
        {
            get
            {
                return PriraVik.Languages.Resources.Resources.Link_Before_Group;
            }
        }
        public string ImagePackPath
        {
            get { return "";}
        }

        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Ignores both the values dictionary and the persisted settings and returns true on
            // every call, so this event adds no condition of its own.
            return true;
        }
        public Type SettingType
        {
            // Points at the empty serializable settings class below, so the persisted settings for
            // this event carry no data.
            get { return typeof(PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeTemplateSendToScreenLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            // Derived from ControlForEditing, which returns null here, so this is always false.
            get { return (this.ControlForEditing != null); }
        }

        /// <summary>
        /// Stores the four services as given, with no null checks.
        /// </summary>
        public BeforeTemplateSendToScreenLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
     
        }
    }
    /// <summary>
    /// Has a public parameterless constructor and no members, so it can be created and stored even
    /// though it holds nothing.
    /// </summary>
    [Serializable]
    public class BeforeTemplateSendToScreenLinkEventSetting
    {
        public BeforeTemplateSendToScreenLinkEventSetting()
        { }
    }
}
