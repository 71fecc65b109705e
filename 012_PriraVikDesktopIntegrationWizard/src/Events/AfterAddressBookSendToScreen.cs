/*
 * Provides the wizard's description of the after-send-to-screen point for address book items.
 * Every property returns a literal and EventFired returns true. The constructor only copies the
 * four injected services into fields, so an instance behaves the same whatever it was built with.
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
    public class AfterAddressBookSendToScreen : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public AfterAddressBookSendToScreen(IEventAggregator eventaggregator, IUnityContainer container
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

        /// <summary>
        /// After subgroup within Shipping Advanced, alongside the insert, update and returns-screen
        /// variants.
        /// </summary>
        public string SubGroup
        { get { return "After"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// A null editor type paired with ControlForEditingRequired returning false.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: After Address Book Send to Screen"; } }

        /// <summary>
        /// No condition is evaluated; both parameters are ignored and the result is always true.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The SEND_TO_SCREEN ending is the only part that separates this from the returns-screen
        /// identifier.
        /// </summary>
        public string ListeningID
        { get { return "Shipping_AFT_ADDS_BK_SEND_TO_SCREEN_20150313"; } }

        public Type SettingType
        { get { return typeof(AfterAddressBookSendToScreenSettings); } }

        /// <summary>
        /// The acting object is an AddressBookItem.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.AddressBookItem); } }
    }

    /// <summary>
    /// Empty serializable settings; there are no values to persist for this event.
    /// </summary>
    [Serializable]
    public class AfterAddressBookSendToScreenSettings
    {

    }
}
