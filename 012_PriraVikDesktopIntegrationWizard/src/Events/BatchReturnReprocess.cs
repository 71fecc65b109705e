/*
 * Defines constant IEvent metadata for the advanced shipping event described as coming before a
 * batch reprocess of a return error. SubGroup is Before, so the event is listed ahead of the step,
 * not after it. ActingObjectType names the wizard's AfterShipment model, which is also used by the
 * shipment reprocess and batch export-error events. The constructor copies four injected services
 * into fields, and the other members return fixed values.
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
    public class BatchReturnReprocess : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public BatchReturnReprocess(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            // Before, in contrast to the After value returned by the batch export-error events in
            // the same advanced group.
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }
        public Type ActingObjectType
        {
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
            get { return "Shipping: Before Batch Reprocess Return Error"; }
        }

        /// <summary>
        /// Returns true for any arguments; Values and persistedSettings are ignored, so null or
        /// empty input still passes.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_Batch_BEFORE_REPROCESS_ERROR_RETURNS_20161020"; }
        }

        public Type SettingType
        {
            get { return typeof(BatchReturnReprocessSetting); }
        }
    }

    /// <summary>
    /// Has only a parameterless constructor and no fields, so a serialized instance holds no
    /// settings.
    /// </summary>
    [Serializable]
    public class BatchReturnReprocessSetting
    {
        public BatchReturnReprocessSetting()
        {
        }
    }
}
