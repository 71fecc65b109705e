/*
 * Declares the wizard event for an address book item sent to the returns screen, using the same
 * constant-returning IEvent pattern as the other address book events. Only the identifier,
 * description and settings class set it apart from AfterAddressBookSendToScreen.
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
    public class AfterAddressBookSendToReturnsScreen : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Keeps the four supplied services in private fields and does nothing else.
        /// </summary>
        public AfterAddressBookSendToReturnsScreen(IEventAggregator eventaggregator, IUnityContainer container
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
        /// The description says Return Screen while the class name says ReturnsScreen; the text is
        /// returned as written.
        /// </summary>
        public string Description
        { get { return "Shipping: After Address Book Send to Return Screen"; } }

        /// <summary>
        /// Unconditionally returns true for any dictionary and settings object, including null.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// This abbreviated identifier differs from AfterAddressBookSendToScreen's only in the
        /// RET_SCN versus SCREEN ending.
        /// </summary>
        public string ListeningID
        { get { return "Shipping_AFT_ADDS_BK_SEND_TO_RET_SCN_20150313"; } }

        /// <summary>
        /// Points at the empty settings class declared at the end of this file.
        /// </summary>
        public Type SettingType
        { get { return typeof(AfterAddressBookSendToReturnsScreenSettings); } }

        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.AddressBookItem); } }
    }

    /// <summary>
    /// Has no fields, so serializing it yields an empty object.
    /// </summary>
    [Serializable]
    public class AfterAddressBookSendToReturnsScreenSettings 
    {

    }
}
