/*
 * Provides constant IEvent metadata for the advanced shipping event described as a batch returns
 * process error, in the After subgroup. ActingObjectType names the business Shipment type, and
 * SettingType names a settings class by typeof. The constructor copies the four injected services
 * into private fields. The getters return literals or types, so they may be read in any order
 * without side effects.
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
    public class BatchErrorExportReturn : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public BatchErrorExportReturn(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// <summary>
        /// Declared before the editing members here, but member order in the class has no effect on
        /// the results.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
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
            get { return "Shipping: After Batch Returns Process Error"; }
        }

        /// <summary>
        /// Unconditionally true; the dictionary and settings object are never examined, so their
        /// contents and nullness are irrelevant.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_Batch_AfterError_RETURNS_Export_20161020"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeProcessReturnSetting); }
        }
    }

    /// <summary>
    /// Serializable with no fields and only a parameterless constructor, so an instance stores
    /// nothing.
    /// </summary>
    [Serializable]
    public class BatchErrorExportReturnSetting
    {
        public BatchErrorExportReturnSetting()
        {
        }
    }
}
