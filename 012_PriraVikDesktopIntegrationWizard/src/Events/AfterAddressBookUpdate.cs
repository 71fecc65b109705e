/*
 * Declares the after-update point for address book items as a fixed IEvent: Shipping Advanced
 * group, After subgroup, the shared icon path, no editing control and an empty settings class.
 * Apart from storing four services, the code holds no state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class AfterAddressBookUpdate : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Copies each injected dependency into its field in parameter order.
        /// </summary>
        public AfterAddressBookUpdate(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry
)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        public string Group
        { get { return "Shipping Advanced"; } }

        public string SubGroup
        { get { return "After"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        /// <summary>
        /// This description differs from the insert variant's only in its final word.
        /// </summary>
        public string Description
        { get { return "Shipping: After Address Book Update"; } }

        /// <summary>
        /// Returns true for every call; Values and persistedSettings are never consulted.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Same shape as the insert identifier, with UPDATE in place of INSERT.
        /// </summary>
        public string ListeningID
        { get { return "Shipping_AFTER_ADDRESSBOOK_UPDATE_20150313"; } }

        public Type SettingType
        { get { return typeof(AfterAddressBookUpdateSettings); } }

        /// <summary>
        /// Reports AddressBookItem as the type acted on.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.AddressBookItem); } }
    }

    /// <summary>
    /// With no members, the serializable setting carries nothing.
    /// </summary>
    [Serializable]
    public class AfterAddressBookUpdateSettings
    {

    }
}
