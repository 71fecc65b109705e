/*
 * Publishes fixed IEvent metadata for the hold-file event described as deleting from hold, grouped
 * with the other hold-file events in the After subgroup. It names HoldFileShipment as the object
 * acted on and an empty serializable class as its settings type. The four constructor arguments
 * are only copied into private fields. Each property returns a constant and EventFired returns
 * true, so the class behaves identically however often and in whatever order it is queried.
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
    public class AfterDeleteFromHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterDeleteFromHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            // Returns null, which matches ControlForEditingRequired returning false: no editor
            // type is offered and none is demanded.
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: After Delete From Hold"; }
        }

        /// <summary>
        /// Ignores both arguments and reports true, so any dictionary contents, including none, are
        /// accepted.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "after_delete_from_hold_event"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterDeleteFromHoldSettings); }
        }
        
        public Type ActingObjectType
        {
            // Names the hold-file record type rather than Shipment, the same choice made by
            // BeforeDeleteFromHold and AfterStatusHold.
            get { return typeof(PriraVik.BusinessObjects.Shipping.HoldFileShipment); }
        }
    }

    [Serializable]
    public class AfterDeleteFromHoldSettings
    {
        public AfterDeleteFromHoldSettings()
        {
        }
    }
}
