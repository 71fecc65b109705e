/*
 * Publishes fixed IEvent metadata, grouped in a region, for the advanced shipping event described
 * as coming before a batch send to hold. SubGroup is Before and the acting object is the business
 * Shipment type. SettingType names an empty serializable class declared below. The constructor
 * only assigns four injected services to private fields. Each member returns a constant, so
 * callers can read them in any order.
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
    public class BeforeBatchSendToHold : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public BeforeBatchSendToHold(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #region IEvent Members

        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
        }

        /// <summary>
        /// Null, paired with ControlForEditingRequired returning false, so no editing control type
        /// is offered or needed.
        /// </summary>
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
            get { return "Shipping: Before Batch Send To Hold"; }
        }

        public string Group
        {
            get { return "Shipping Advanced"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public string ListeningID
        {
            get { return "Shipping_BEFORE_BATCH_SEND_TO_HOLD_20170616"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeBatchSendToHoldSetting); }
        }

        public string SubGroup
        {
            get { return "Before"; }
        }

        /// <summary>
        /// Returns true for any input without reading Values or persistedSettings, so null or empty
        /// arguments make no difference.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Has no fields, only a parameterless constructor, so its serialized form carries no settings.
    /// </summary>
    [Serializable]
    public class BeforeBatchSendToHoldSetting
    {
        public BeforeBatchSendToHoldSetting()
        {

        }
    }
}
