/*
 * Defines the link event raised before an address is updated, along with its empty settings type.
 * The class has the same shape as the template event; only the listening ID, the description
 * resource, the class names and the setting type differ.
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
    /// Link event with the listening ID "PELVAVIO_BEFORE_UPDATE_ADDRESS". It mirrors the template
    /// event: its texts come from the resources, and it has no editor and no settings data.
    /// </summary>
    public class BeforeUpdateAddressLinkEvent : IEvent
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public string ListeningID
        {
            get { return "PELVAVIO_BEFORE_UPDATE_ADDRESS"; }
        }

        public string Description
        {
            get {
                return PriraVik.Languages.Resources.Resources.Link_Event_BEFORE_UPDATE_ADDRESS;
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
            // Returns true whatever the values and settings are, so the event never filters out a
            // firing.
            return true;
        }
        public Type SettingType
        {
            // Resolves to the empty class at the end of the file, so nothing event-specific is
            // persisted.
            get { return typeof(PELVAVIO.Shipping.BusinessObjects.LinkEvents.BeforeUpdateAddressLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            // Always false because ControlForEditing returns null; returning a control type there
            // would turn this on with no other change.
            get { return (this.ControlForEditing != null); }
        }
        /// <summary>
        /// Keeps the event aggregator, container, logger and security registry in private fields;
        /// none of them is checked for null.
        /// </summary>
        public BeforeUpdateAddressLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
     
        }
    }
    /// <summary>
    /// Serializable and memberless; the public parameterless constructor lets it be created without
    /// arguments.
    /// </summary>
    [Serializable]
    public class BeforeUpdateAddressLinkEventSetting
    {
        public BeforeUpdateAddressLinkEventSetting()
        { }
    }
}
