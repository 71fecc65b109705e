/*
 * Registers constant IEvent details for the event described as processing a held shipment. It
 * groups the event with the hold-file events in the After subgroup and names the business Shipment
 * type as its acting object. The constructor only assigns the four injected services to private
 * fields. Because each getter returns a literal or a typeof result, reading them has no side
 * effects and cannot fail.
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
    public class AfterProcessFromHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterProcessFromHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return null; }
        }

        /// <summary>
        /// False, together with the null ControlForEditing above, means this event needs no editing
        /// control.
        /// </summary>
        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: After Process Hold Shipment"; }
        }

        /// <summary>
        /// Always returns true without consulting its arguments, so null or empty input makes no
        /// difference to the outcome.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "after_process_from_hold_20150319"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterProcessFromHoldSettings); }
        }
        
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
        }
    }

    /// <summary>
    /// Has no members beyond a parameterless constructor, so a persisted instance holds no data.
    /// </summary>
    [Serializable]
    public class AfterProcessFromHoldSettings
    {
        public AfterProcessFromHoldSettings()
        {
        }
    }
}
