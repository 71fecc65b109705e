/*
 * Supplies constant IEvent members for the advanced shipping event described as coming before a
 * batch reprocess of a shipment error. It uses the Before subgroup and names the wizard's
 * AfterShipment model as its acting object, as BatchReturnReprocess does for returns. SettingType
 * names an empty serializable class. The constructor only stores its four injected services, and
 * every other member is a fixed return.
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
    public class BatchShipmentReprocess : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public BatchShipmentReprocess(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }
        public Type ActingObjectType
        {
            // Names the wizard's own AfterShipment model from the Models namespace, not the
            // business Shipment type used by the batch export-error events.
            get { return typeof(PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment); }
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
            get { return "Shipping: Before Batch Reprocess Shipment Error"; }
        }

        /// <summary>
        /// Always answers true; no argument is read, so null for the dictionary or settings still
        /// gives true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_Batch_BEFORE_REPROCESS_ERROR_SHIPMENT_20161020"; }
        }

        public Type SettingType
        {
            get { return typeof(BatchShipmentReprocessSetting); }
        }
    }

    /// <summary>
    /// Has no fields, so serializing it stores no options.
    /// </summary>
    [Serializable]
    public class BatchShipmentReprocessSetting
    {
        public BatchShipmentReprocessSetting()
        {
        }
    }
}
