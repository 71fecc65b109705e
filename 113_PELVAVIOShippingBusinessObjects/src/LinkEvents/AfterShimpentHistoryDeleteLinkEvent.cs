/*
 * Implements IEvent for the shipment-history-delete event through fixed getters: the
 * PELVAVIO_AFTER_SHIPMENT_HISTORY_DELETE literal, description and after-subgroup text from
 * Resources, string as acting object type, and AfterShimpentHistoryDeleteLinkEventSetting as
 * settings type. The constructor stores four injected services, and EventFired reports true
 * without reading its input.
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
    public class AfterShimpentHistoryDeleteLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Returned as a literal each time, so the identifier does not depend on Resources.
            get { return "PELVAVIO_AFTER_SHIPMENT_HISTORY_DELETE"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_SHIPMENT_HISTORY_DELETE; }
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
            // Values and persistedSettings are not read, so empty, null or populated arguments all
            // give true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterShimpentHistoryDeleteLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // False as written, since ControlForEditing is null; giving that getter a control
                // type turns this true.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Stored without null checks; each field holds whatever the caller passed.
        /// </summary>
        public AfterShimpentHistoryDeleteLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Empty Serializable type named by SettingType, so persisted settings for this event hold no
    /// values.
    /// </summary>
    [Serializable]
    public class AfterShimpentHistoryDeleteLinkEventSetting
    {

    }

}
