/*
 * Declares the before-send-to-hold point for shipments as an IEvent with fixed metadata in the
 * Shipping Hold File group. Unlike the other hold-file events, it reports Shipment rather than
 * HoldFileShipment as the acting object. The constructor keeps four services, and EventFired
 * returns true for all input.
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
    /// This is the Event that raised when shipment send to hold file.
    /// </summary>
    public class BeforeSendToHold : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Assigns the four injected dependencies to fields; nothing else happens on construction.
        /// </summary>
        public BeforeSendToHold(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }
        public string Group
        { get { return "Shipping Hold File"; } }

        /// <summary>
        /// The Before subgroup, as with the other hold-file events.
        /// </summary>
        public string SubGroup
        { get { return "Before"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// Returns no editor control type.
        /// </summary>
        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        public string Description
        { get { return "Shipping: Before Shipment Send to Hold"; } }

        /// <summary>
        /// Always true, because the dictionary and persisted settings are not read.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier is spelled sent_to_hold, while the class says SendToHold.
        /// </summary>
        public string ListeningID
        { get { return "before_sent_to_hold_20150319"; } }

        /// <summary>
        /// Refers to the empty settings class below, whose name differs in wording from the event.
        /// </summary>
        public Type SettingType
        { get { return typeof(BeforeShipmentsentToHoldSettings); } }

        /// <summary>
        /// Shipment is the acting object.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); } }

    }

    /// <summary>
    /// Has no fields, so there is nothing to save.
    /// </summary>
    [Serializable]
    public class BeforeShipmentsentToHoldSettings
    {
        //No Settings required
    }
}
