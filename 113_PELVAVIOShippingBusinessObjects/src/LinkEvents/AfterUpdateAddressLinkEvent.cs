/*
 * Implements IEvent for the update-address event by returning fixed values: the
 * PELVAVIO_AFTER_UPDATE_ADDRESS literal, Resources text for description, group and after-subgroup,
 * string as acting object type, and AfterUpdateAddressLinkEventSetting as settings type. The
 * injected services are kept in fields, and EventFired reports true without reading its arguments.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System.Windows.Controls;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Shipping.BusinessObjects.LinkEvents
{
    public class AfterUpdateAddressLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Constant literal identifier, not a Resources lookup, so it stays the same regardless
            // of resource text.
            get { return "PELVAVIO_AFTER_UPDATE_ADDRESS"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_UPDATE_ADDRESS; }
        }

        public Type ActingObjectType
        {
            get { return typeof(string); }
        }

        public string Group
        {
            get
            { return Resources.Link_Event_Group; }
        }

        public string SubGroup
        {
            get { return Resources.Link_After_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Both arguments are ignored; null, empty or populated input all give true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterUpdateAddressLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // Reads false, since ControlForEditing is null; it is derived rather than stored.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Each service is assigned without a null check, so null arguments stay null.
        /// </summary>
        public AfterUpdateAddressLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Serializable but empty; SettingType names it, and an instance carries no values.
    /// </summary>
    [Serializable]
    public class AfterUpdateAddressLinkEventSetting
    {

    }

}
