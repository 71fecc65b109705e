/*
 * Exposes fixed IEvent details for the advanced shipping event described as a batch process error,
 * grouped under After. The acting object is the business Shipment type, and SettingType names the
 * empty serializable class declared below. The constructor only stores the Prism aggregator, Unity
 * container, logger and permissions service in fields. Every getter returns a constant, so results
 * never vary between calls.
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
    public class BatchErrorExportShipment : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public BatchErrorExportShipment(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
        }

        public Type ControlForEditing
        {
            // Null, with ControlForEditingRequired false below, meaning no editor control is
            // supplied for this event.
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: After Batch Process Error"; }
        }

        /// <summary>
        /// Returns true regardless of input; neither argument is read, so a null dictionary or null
        /// settings object gives the same true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_Batch_AfterError_SHIPMENT_Export_20161020"; }
        }

        public Type SettingType
        {
            get { return typeof(BatchErrorExportShipmentSetting); }
        }
    }

    /// <summary>
    /// Contains no data beyond a parameterless constructor, so persisting it records no choices.
    /// </summary>
    [Serializable]
    public class BatchErrorExportShipmentSetting
    {
        public BatchErrorExportShipmentSetting()
        {
        }
    }
}
