/*
 * Implements IEvent for the add-package-to-screen event with fixed getters: the
 * PELVAVIO_BEFORE_ADD_PACKAGE_SCREEN literal, Resources description, group and before-subgroup
 * text, string as acting object type, and BeforeAddPackageToScreenLinkEventSetting as settings
 * type. The injected services are stored in fields, and EventFired accepts every call.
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
    public class BeforeAddPackageToScreenLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // Literal identifier, constant across gets and not taken from Resources.
            get { return "PELVAVIO_BEFORE_ADD_PACKAGE_SCREEN"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_BEFORE_ADD_PACKAGE_SCREEN; }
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
            // Reads Link_Before_Group, the subgroup shared with the other Before... classes here
            // except BeforeCreateDocumentLinkEvent.
            get { return Resources.Link_Before_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Values and persistedSettings are not examined, so the result is true even when they
            // are null.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(BeforeAddPackageToScreenLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // False as written, because ControlForEditing returns null.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// No null checks; each field holds what the caller passed.
        /// </summary>
        public BeforeAddPackageToScreenLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Named by SettingType; with no fields, a serialized instance records nothing.
    /// </summary>
    [Serializable]
    public class BeforeAddPackageToScreenLinkEventSetting
    {

    }

}
