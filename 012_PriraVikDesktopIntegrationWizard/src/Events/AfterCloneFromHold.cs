/*
 * Supplies constant IEvent metadata for a hold-file event whose description speaks of duplicating
 * a shipment from hold. Group and SubGroup place it with the hold-file events in the After
 * subgroup. The acting object is the business Shipment type, not a hold-file record. The
 * constructor keeps the Prism event aggregator, Unity container, logger and permission service in
 * private fields, and no member changes any state afterwards.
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
    public class AfterCloneFromHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterCloneFromHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            // A WPF pack URI in the relative /assembly;component/path form, naming an image
            // resource compiled into that assembly. Each event class shown here returns this same
            // path.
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
            get { return "Shipping: After Duplicate Shipment From Hold"; }
        }

        /// <summary>
        /// Returns true unconditionally, because neither argument is examined; a null dictionary or
        /// null settings object still yields true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "after_duplicate_from_hold_event"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterCloneFromHoldSettings); }
        }
        
        public Type ActingObjectType
        {
            // The result is the plain Shipment type, while the delete and status hold-file events
            // name HoldFileShipment instead.
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
        }
    }

    [Serializable]
    public class AfterCloneFromHoldSettings
    {
        public AfterCloneFromHoldSettings()
        {
        }
    }
}
