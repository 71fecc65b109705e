/*
 * Implements IEvent for the template send-to-screen event with constant getters: an identifier
 * literal, description and grouping read from Resources under the after-subgroup, string as acting
 * object type, and AfterTemplateSendToScreenLinkEventSetting as settings type. The constructor
 * keeps four injected services, and no getter computes anything from them.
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
    public class AfterTemplateSendToScreenLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Fixed literal, returned the same on every get; Description, Group and SubGroup are
            // the Resources-backed members.
            get { return "PELVAVIO_AFTER_TEMPLATE_SEND_TO_SCREEN"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_TEMPLATE_SEND_TO_SCREEN; }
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
            // Does not inspect Values or persistedSettings; every call returns true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterTemplateSendToScreenLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // Evaluates false because ControlForEditing returns null; setting a type there
                // makes this true automatically.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Services are stored exactly as given, with no null checks.
        /// </summary>
        public AfterTemplateSendToScreenLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Empty Serializable type returned by SettingType; serializing it yields no settings values.
    /// </summary>
    [Serializable]
    public class AfterTemplateSendToScreenLinkEventSetting
    {

    }

}
