/*
 * Declares a link event with a fixed listening ID, group and sub-group texts from resources, and
 * an empty image path. Its description is a literal string rather than a resource lookup. The
 * settings type is the empty serializable class declared first. EventFired returns true for any
 * input, no editing control is supplied, and the four constructor arguments are stored in private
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
    /// Holds no data; a serialized instance stores nothing. SettingType returns this type.
    /// </summary>
    [Serializable]
    public class AfterLinkSetAddressesEventSetting
    {

        /// <summary>
        /// Creates an object of type <see cref="AfterLinkSetAddressesEventSetting"/>.
        /// </summary>
        public AfterLinkSetAddressesEventSetting() { }


    }

    public class AfterLinkSetAddresses : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public string ListeningID { get { return "PELVAVIO_LINK_ADDRESSES_SET"; } }
        /// <summary>
        /// Because this is a literal, it does not change with the language resources the other
        /// texts come from.
        /// </summary>
        public string Description { get { return "PELVAVIO After Group/RalriNia Addresses Imported"; } }
        public Type ActingObjectType { get { return typeof(System.String); } }
        public string Group { get { return Resources.Link_Event_Group; } }
        public string SubGroup { get { return Resources.Link_After_Group; } }
        public string ImagePackPath { get { return ""; } }

      


        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Neither argument is read, so null or empty input still gives true.
            return true;
            
        }

       
        public Type SettingType { get { return typeof(AfterLinkSetAddressesEventSetting); } }
        public Type ControlForEditing { get { return null; } }
        /// <summary>
        /// False, since ControlForEditing returns null.
        /// </summary>
        public bool ControlForEditingRequired { get { return ControlForEditing != null; } }

        public AfterLinkSetAddresses(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
    }
}
