/*
 * Defines fixed IEvent metadata for the hold-file event described as coming before a delete from
 * hold, in the Before subgroup. ActingObjectType names HoldFileShipment, matching
 * AfterDeleteFromHold, which handles the After side. SettingType names an empty serializable class
 * declared below. The constructor copies four injected services into private fields, and each
 * other member returns a constant.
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
    public class BeforeDeleteFromHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public BeforeDeleteFromHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public Type ControlForEditing
        {
            // Null, matching ControlForEditingRequired returning false, so no editor control is
            // attached to this event.
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: Before Delete From Hold"; }
        }

        /// <summary>
        /// Returns true whatever is passed; neither the dictionary nor the persisted settings are
        /// read, so both may be null.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "before_delete_from_hold_event"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeDeleteFromHoldSettings); }
        }
        
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.HoldFileShipment); }
        }
    }

    /// <summary>
    /// Serializable but empty, so serializing it records no settings.
    /// </summary>
    [Serializable]
    public class BeforeDeleteFromHoldSettings
    {
        public BeforeDeleteFromHoldSettings()
        {
        }
    }
}
