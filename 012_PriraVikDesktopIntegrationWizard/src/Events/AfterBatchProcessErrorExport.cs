/*
 * Describes one shipping event to the integration wizard through the IEvent contract, and every
 * member returns a fixed value. Group and SubGroup file it under the common shipping events in the
 * After subgroup, and Description gives its display text. SettingType and ActingObjectType name
 * the settings class and the wizard's AfterShipment model as the object the event concerns. The
 * constructor only stores four injected services in private fields. No getter depends on state or
 * call order, so members can be read in any order and any number of times.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class AfterBatchProcessErrorExport : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterBatchProcessErrorExport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Group
        {
            get { return "Shipping Common"; }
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

        public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Shipping: After Batch Process Error"; }
        }

        /// <summary>
        /// Returns true for any input without reading Values or persistedSettings, so a null or
        /// empty dictionary and a null settings object give the same result.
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
            get { return typeof(AfterBatchProcessErrorExportSetting); }
        }
        
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment); }
        }
    }

    /// <summary>
    /// Has no fields, so a serialized instance carries no options for this event.
    /// </summary>
    [Serializable]
    public class AfterBatchProcessErrorExportSetting
    {
        public AfterBatchProcessErrorExportSetting()
        {
        }
    }
}
