/*
 * Rewrites the object that a wizard before-event is about to process. ApplyAction treats the
 * settings as a list of ImportMapping and has ISetObjectValues apply them to the before-object
 * service's ReceivedObject. It writes the result back, so later steps see the edited object.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects.Shipping;
using System.Windows;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public class SetObjectAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        public SetObjectAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        /// <summary>
        /// Settings of any other type, null included, make this a no-op; Values is left as passed.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            IIntegrationWizardBeforeObjectService wizObj = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
            ISetObjectValues svc = _Container.Resolve<ISetObjectValues>();

            //Save the values, shipment, return shipment, or order.
            if (settings is List<ImportMapping>)
            {
                List<ImportMapping> l = (List<ImportMapping>)settings;
                // ReceivedObject is a property and cannot be passed by ref, so it goes through a
                // local and is assigned back; this also keeps any replacement instance that
                // SetValues creates.
                object promoObj = wizObj.ReceivedObject;
                svc.SetValues(ref promoObj, l);
                wizObj.ReceivedObject = promoObj;
            }
        }

        public Type ControlForEditing
        {
            get { return typeof(EditObjectResolver); }

        }

        public string Description
        {
            get { return "Shipping: edit before processing event"; }
        }

        /// <summary>
        /// A list of ImportMapping is the settings shape that ApplyAction checks for.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(List<ImportMapping>); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }
    }
}
