/*
 * Supplies constant IEvent members for the event described as sending a shipment to hold, filed
 * with the hold-file events in the After subgroup. The acting object is the business Shipment
 * type, because the shipment is not yet a hold-file record at this point according to the
 * description. The constructor keeps four injected services in fields. Each getter returns a
 * literal or typeof value, so reads are repeatable and side-effect free.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class AfterSendToHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterSendToHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Shipping Hold File"; }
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
            // Null, with ControlForEditingRequired false, so no editing control type is provided
            // or expected.
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: After Shipment Send To Hold"; }
        }

        /// <summary>
        /// Reports true for every call; the values and settings arguments go unread, so null or
        /// empty input changes nothing.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "after_sent_to_hold_20150319"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterShipmentsentToHoldSettings); }
        }
        
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
        }
    }

    /// <summary>
    /// A serializable class with only a parameterless constructor, so it holds no settings data.
    /// </summary>
    [Serializable]
    public class AfterShipmentsentToHoldSettings
    {
        public AfterShipmentsentToHoldSettings()
        {
        }
    }
}
