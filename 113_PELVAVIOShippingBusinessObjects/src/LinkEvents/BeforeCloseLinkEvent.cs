/*
 * Implements IEvent for the close event through constant getters under the before-subgroup: the
 * PELVAVIO_BEFORE_CLOSE literal, description and group from Resources, string as acting object
 * type, and BeforeCloseLinkEventSetting as settings type. The constructor keeps four injected
 * services, and EventFired reports true on every call.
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
    public class BeforeCloseLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // A literal identifier, fixed across gets and not read from Resources.
            get { return "PELVAVIO_BEFORE_CLOSE"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_BEFORE_CLOSE; }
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
            // Reads the before-subgroup resource, like the other Before... classes except
            // BeforeCreateDocumentLinkEvent.
            get { return Resources.Link_Before_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Does not read Values or persistedSettings, so any arguments, even null, give true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(BeforeCloseLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // ControlForEditing returns null, so this yields false.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Assigned as passed, with no null checks.
        /// </summary>
        public BeforeCloseLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Empty Serializable type named by SettingType; an instance holds no settings.
    /// </summary>
    [Serializable]
    public class BeforeCloseLinkEventSetting
    {

    }

}
