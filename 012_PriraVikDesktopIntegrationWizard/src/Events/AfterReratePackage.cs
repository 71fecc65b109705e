/*
 * Exposes fixed IEvent metadata for the event described as re-rating a shipment, placed in the
 * advanced shipping group under After. Unlike the hold-file events, its acting object type comes
 * from the Actions namespace, which is why that namespace is imported. SettingType names an empty
 * serializable class. The constructor stores four injected services in private fields, and the
 * remaining members return constants, so their order of access is irrelevant.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class AfterReratePackage : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterReratePackage(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Shipping Advanced"; }
        }

        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: After Re-rate Shipment"; }
        }

        /// <summary>
        /// Returns true whatever it is given; neither the dictionary nor the persisted settings are
        /// looked at, so both may be null.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "AfterRate_A4B9AED9-4319-4E03-884F-4FF66F6DCA54"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterShipmentRerateSetting); }
        }
        
        public Type ActingObjectType
        {
            // Names ShipmentRateAfterProcess from the Actions namespace rather than a business
            // object or model type, differing from each other event here.
            get { return typeof(PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions.ShipmentRateAfterProcess); }
        }
    }

    /// <summary>
    /// Carries no fields, so serializing it records nothing beyond its type.
    /// </summary>
    [Serializable]
    public class AfterShipmentRerateSetting
    {
        public AfterShipmentRerateSetting()
        {
        }
    }
}
