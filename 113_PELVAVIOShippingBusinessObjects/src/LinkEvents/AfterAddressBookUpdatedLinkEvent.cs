/*
 * Declares a link event that reports a fixed listening ID, resource texts for description, group
 * and sub-group, and an empty image path. An empty serializable settings class is declared with it
 * and named by SettingType. EventFired takes a dictionary of values and a settings object but
 * returns true without reading either. The four constructor arguments are stored in private
 * fields.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.LinkEvents
{
    /// <summary>
    /// Holds no data, so every serialized instance is identical. It is the type returned by
    /// SettingType below.
    /// </summary>
    [Serializable]
    public class AddressBookUpdatedLinkEventSetting
    {

        /// <summary>
        /// Creates an object of type <see cref="AddressBookUpdatedLinkEventSetting"/>.
        /// </summary>
        public AddressBookUpdatedLinkEventSetting() { }


    }

    public class AfterAddressBookUpdatedLinkEvent : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        /// Returned exactly as written on every call.
        /// </summary>
        public string ListeningID { get { return "pelvavio_AFTER_ADDRESS_BOOK_UPDATE"; } }
        public string Description { get { return Resources.Link_Event_AFTER_ADDRESS_BOOK_UPDATE; } }
        public Type ActingObjectType { get { return typeof(System.String); } }
        public string Group { get { return Resources.Link_Event_Group; } }
        public string SubGroup { get { return Resources.Link_After_Group; } }
        public string ImagePackPath { get { return ""; } }

      


        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // The values and settings are not examined, so the outcome does not depend on them,
            // including when they are null.
            return true;
            
        }

       
        public Type SettingType { get { return typeof(AddressBookUpdatedLinkEventSetting); } }
        public Type ControlForEditing { get { return null; } }
        /// <summary>
        /// Always false here because ControlForEditing returns null.
        /// </summary>
        public bool ControlForEditingRequired { get { return ControlForEditing != null; } }

        public AfterAddressBookUpdatedLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
    }
}
