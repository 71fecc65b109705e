/*
 * Defines AfterStatusHold, an IEvent whose fixed members describe the step after a held shipment's
 * status is edited. Group and SubGroup place it among the hold-file events under After.
 * ActingObjectType names HoldFileShipment, and SettingType names an empty serializable settings
 * class. The constructor copies the four injected services into fields. Every other member returns
 * a constant, so nothing depends on the order of calls.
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
    public class AfterStatusHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterStatusHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            // Shares the After subgroup with the other post-step hold-file events; the Before
            // counterparts return Before instead.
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
            get { return "Shipping: After Hold Shipment Edit Status"; }
        }

        /// <summary>
        /// Accepts every call by returning true; Values and persistedSettings are never read, so
        /// their contents and nullness do not matter.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "after_hold_file_edit_status_comment"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterStatusHoldSettings); }
        }

        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.HoldFileShipment); }
        }
    }

    /// <summary>
    /// Empty apart from its parameterless constructor, so serializing it stores no settings.
    /// </summary>
    [Serializable]
    public class AfterStatusHoldSettings
    {
        public AfterStatusHoldSettings()
        {
        }
    }
}
