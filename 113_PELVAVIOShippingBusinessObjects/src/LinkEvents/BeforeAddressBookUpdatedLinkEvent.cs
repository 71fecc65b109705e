/*
 * Implements IEvent for the address-book-updated event with constant answers under the
 * before-subgroup: the PELVAVIO_BEFORE_ADDRESS_BOOK_UPDATED literal, Resources description and
 * group, string as acting object type, and BeforeAddressBookUpdatedLinkEventSetting as settings
 * type. The constructor keeps four injected services, and EventFired returns true whatever it is
 * given.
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
    public class BeforeAddressBookUpdatedLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // A fixed literal; unlike Description, it does not depend on Resources.
            get { return "PELVAVIO_BEFORE_ADDRESS_BOOK_UPDATED"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_BEFORE_ADDRESS_BOOK_UPDATED; }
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
            // Before-subgroup resource, matching the other Before... classes here apart from
            // BeforeCreateDocumentLinkEvent.
            get { return Resources.Link_Before_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Input is ignored, so empty or null arguments still produce true.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(BeforeAddressBookUpdatedLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // ControlForEditing is null, so this is false; it follows that getter.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// Services are stored as passed, with null accepted.
        /// </summary>
        public BeforeAddressBookUpdatedLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Empty Serializable type; SettingType returns it, and it carries no settings.
    /// </summary>
    [Serializable]
    public class BeforeAddressBookUpdatedLinkEventSetting
    {

    }

}
