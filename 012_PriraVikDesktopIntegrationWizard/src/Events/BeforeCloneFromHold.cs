/*
 * Exposes constant IEvent metadata for the hold-file event described as coming before duplicating
 * a shipment from hold. It is the Before counterpart of AfterCloneFromHold, with the same group
 * and acting Shipment type. SettingType names an empty serializable class. The constructor stores
 * the four injected services in fields, and the other members return fixed values.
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
    public class BeforeCloneFromHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public BeforeCloneFromHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            // Before, which separates this event from AfterCloneFromHold; the two share Group and
            // ActingObjectType.
            get { return "Before"; }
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
            get { return "Shipping: Before Duplicate Shipment From Hold"; }
        }

        /// <summary>
        /// Unconditionally true; the values and settings arguments are not examined, so null input
        /// still yields true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "before_duplicate_from_hold_event"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeCloneFromHoldSettings); }
        }
        
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
        }
    }

    /// <summary>
    /// Holds no data beyond its parameterless constructor, so a persisted instance records nothing.
    /// </summary>
    [Serializable]
    public class BeforeCloneFromHoldSettings
    {
        public BeforeCloneFromHoldSettings()
        {
        }
    }
}
