/*
 * Implements IEvent for the shipment sent-to-screen event by returning constants: its identifier
 * literal, Resources strings for description and grouping under the after-subgroup, string as
 * acting object type, and AfterSentToScreenLinkEventSetting as settings type. No member derives a
 * value from the injected services kept by the constructor.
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
    public class AfterSentToScreenLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Constant identifier; unlike Description it does not go through Resources, so it does
            // not vary with resource text.
            get { return "PELVAVIO_AFTER_SHIPMENT_SENT_TO_SCREEN"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_SHIPMENT_SENT_TO_SCREEN; }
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
            // Both parameters are ignored; the result is true for every call.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterSentToScreenLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // ControlForEditing returns null here, so the comparison yields false.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Each injected service is assigned to its field unchecked; a null argument stays null.
        /// </summary>
        public AfterSentToScreenLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Has no members, so serializing it records no settings; SettingType returns this type.
    /// </summary>
    [Serializable]
    public class AfterSentToScreenLinkEventSetting
    {

    }

}
