/*
 * Moves a Shipment held for a wizard before-event into the hold file and stops that event.
 * ApplyAction resolves IIntegrationWizardBeforeObjectService and checks that its ReceivedObject is
 * a Shipment. It then saves the shipment through a new HoldFile, sets Proceed to false and queues
 * a clear-button press on the UI dispatcher. Any other object type leaves everything as it was.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects.Shipping;
using System.Windows;
using PriraVik.Shipping.Integration;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    /// <summary>
    /// Wizard action that saves a shipment on the screen to the hold file, then cancels it by
    /// stopping the pending event and pressing the clear button.
    /// </summary>
    public class SendToHoldAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public SendToHoldAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// The outcome depends only on the object held by the before-object service, not on Values
        /// or settings.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            
            IIntegrationWizardBeforeObjectService wizObj = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
            ISetObjectValues svc = _Container.Resolve<ISetObjectValues>();
            // HoldFile and ShippingScreen are created anew on each call and share the action's
            // aggregator, container and logger.
            HoldFile hldf = new HoldFile(this._EventAggregator, this._Container, this._Logger);
            ShippingScreen ssSvc = new ShippingScreen(this._EventAggregator, this._Container, this._Logger);
            if (wizObj.ReceivedObject is Shipment)
            {
                // The shipment goes to the hold file before the screen is cleared, so a failed
                // save leaves it on the screen.
                hldf.Save((Shipment)wizObj.ReceivedObject);
                wizObj.Proceed = false;

                // BeginInvoke queues the IntegrationPressButton publish and does not wait for it.
                // When ApplyAction runs on the UI thread, the press happens only after the current
                // work there ends. Application.Current must exist.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => { _EventAggregator.GetEvent<IntegrationPressButton>().Publish("Shipping_Shipment_ClearButton"); }), null);

            }
        }

        public Type ControlForEditing
        {
            get
            {
                return typeof(HoldFileResolver);
            }
        }

        public string Description
        {
            get { return "Shipping: Cancel and Send to Hold"; }
        }

        public Type SettingType
        {
            get
            {
                return typeof(SendToHoldSettings);
            }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }
        /// <summary>
        /// Settings type reported by SettingType; it has no members, so this action has nothing to
        /// configure.
        /// </summary>
        [Serializable()]
        public class SendToHoldSettings
        {
            public SendToHoldSettings()
            {
            }
        }
    }
}
