/*
 * Describes an after-batch-process-shipment hook in the advanced shipping group to the integration
 * wizard through constant properties. Every getter returns a fixed value and EventFired returns
 * true. Results therefore never depend on call order, on earlier calls or on the injected
 * services. The settings type declared at the end of the file carries no data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.Logging.Constants;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Helper;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using System.Windows;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class AfterBatch : IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The four services are assigned without validation, so a null argument is stored
        /// unchanged and nothing here throws.
        /// </summary>
        public AfterBatch(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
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

        public System.Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            // False matches ControlForEditing returning null: no editing control type is offered
            // and none is demanded.
            get { return false; }
        }

        /// <summary>
        /// Description of the Event
        /// </summary>
        public string Description
        {
            get { return "Shipping: After Batch Process Shipment"; }
        }

        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            // Returned verbatim, so changing any character, including case, gives a different
            // identifier string.
            get { return "Shipping_AFTER_BATCH_20150313"; }
        }

        public System.Type SettingType
        {
            get { return typeof(AfterBatchSettings); }
        }

        public System.Type ActingObjectType
        {
            // Uses the AfterShipment model from the Models namespace, the same acting type
            // declared by the confirm, create and create-return shipment hooks.
            get { return typeof(AfterShipment); }
        }
    }

    [Serializable]
    public class AfterBatchSettings
    {
        public AfterBatchSettings()
        { }
    }
}
