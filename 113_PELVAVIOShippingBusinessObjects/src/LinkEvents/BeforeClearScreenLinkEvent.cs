/*
 * Implements IEvent for the clear-screen event with fixed getters under the before-subgroup: the
 * PELVAVIO_BEFORE_CLEAR_SCREEN literal, Resources description and group, string as acting object
 * type, and BeforeClearScreenLinkEventSetting as settings type. The four injected services are
 * held in fields, and EventFired returns true without examining its input.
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
    public class BeforeClearScreenLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Constant literal identifier, returned unchanged and independent of Resources.
            get { return "PELVAVIO_BEFORE_CLEAR_SCREEN"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_BEFORE_CLEAR_SCREEN; }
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
            // Before-subgroup, as in the other Before... classes here apart from
            // BeforeCreateDocumentLinkEvent.
            get { return Resources.Link_Before_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Neither argument is checked; the answer is true for any input, null included.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(BeforeClearScreenLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // Evaluates false because ControlForEditing is null.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Each service is assigned without validation, so a null argument remains null.
        /// </summary>
        public BeforeClearScreenLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Serializable with no fields; SettingType returns it, and it stores nothing.
    /// </summary>
    [Serializable]
    public class BeforeClearScreenLinkEventSetting
    {

    }

}
