/*
 * Exposes the before-process-from-hold point to the wizard through IEvent, reporting
 * HoldFileShipment as its acting object. It shares the Shipping Hold File group with
 * BeforeSendToHold and BeforeStatusHold. Like them, it returns constants from every property, and
 * EventFired always returns true.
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
    /// <summary>
    /// This is the Event that raised when process hold shipment.
    /// </summary>
    public class BeforeProcessFromHold : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Stores the event aggregator, container, logger and permissions exactly as given.
        /// </summary>
        public BeforeProcessFromHold(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        /// <summary>
        /// The Shipping Hold File group, used here and by the send-to-hold and edit-status events.
        /// </summary>
        public string Group
        { get { return "Shipping Hold File"; } }

        public string SubGroup
        { get { return "Before"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// A null editor type; the settings class is empty, so there is nothing to edit.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: Before Process Hold Shipment"; } }

        /// <summary>
        /// No checks are run on Values or persistedSettings; the method returns true for all input,
        /// null included.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// A lowercase identifier, unlike the Shipping_ prefixed identifiers of the package and
        /// address book events.
        /// </summary>
        public string ListeningID
        { get { return "before_process_from_hold_20150319"; } }

        public Type SettingType
        { get { return typeof(BeforeProcessFromHoldSettings); } }

        /// <summary>
        /// HoldFileShipment, not Shipment, is the acting object here.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.Shipping.HoldFileShipment); } }
   }

    /// <summary>
    /// A serializable settings holder with no fields.
    /// </summary>
    [Serializable]
    public class BeforeProcessFromHoldSettings
    {
        //No Settings required
    }
}
