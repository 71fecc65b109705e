/*
 * Exposes an after-insert point for address book items as an IEvent whose members return
 * constants, under Shipping Advanced and After, with the shared Shipping20 icon. The constructor's
 * four services are kept in fields, and EventFired accepts every call.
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
    public class AfterAddressBookInsert : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Stores the injected aggregator, container, logger and permissions as received; nothing
        /// here validates them.
        /// </summary>
        public AfterAddressBookInsert(IEventAggregator eventaggregator, IUnityContainer container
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

        /// <summary>
        /// No editing control is offered, and ControlForEditingRequired below stays false to match.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: After Address Book Insert"; } }

        /// <summary>
        /// Returns true without inspecting Values or persistedSettings, so the outcome is the same
        /// for null, empty or populated input.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        { get { return "Shipping_AFTER_ADDRESSBOOK_INSERT_20150313"; } }

        /// <summary>
        /// Uses a plural Settings suffix where the LANNEVEL events use singular Setting names. The
        /// typeof must name the class declared below exactly.
        /// </summary>
        public Type SettingType
        { get { return typeof(AfterAddressBookInsertSettings); } }

        /// <summary>
        /// The acting object is AddressBookItem, the same type the other address book events
        /// report.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.AddressBookItem); } }
    }

    /// <summary>
    /// Serializable with no members, so it stores nothing.
    /// </summary>
    [Serializable]
    public class AfterAddressBookInsertSettings 
    {
        //NO Settings required
    }
}
