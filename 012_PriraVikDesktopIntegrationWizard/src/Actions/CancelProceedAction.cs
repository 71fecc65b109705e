/*
 * Wizard action that stops the current processing run. ApplyAction resolves the wizard's
 * before-object service from the Unity container and sets its Proceed flag to false. The wizard
 * edits this action through CancelResolver, which stores an empty
 * CancelBeforeShipmentEventSettings, so there is nothing to configure.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Providers;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public class CancelProceedAction : IAction
    {

        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;
        public CancelProceedAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        /// <summary>
        /// Neither Values nor settings is read, so every call has the same effect, and repeated
        /// calls leave Proceed false.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            IIntegrationWizardBeforeObjectService wizardInfo = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
            wizardInfo.Proceed = false;
        }
        /// <summary>
        /// CancelResolver opens no dialog; its Show saves the step straight away.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return typeof(CancelResolver);
            }
        }

        public string Description
        {
            get
            {
                return "Shipping: Cancel Processing Event";
            }
        }

        public Type SettingType
        {
            get
            {
                return typeof(CancelBeforeShipmentEventSettings);
            }
        }
        public System.Type ObjectType
        {
            get
            {
                return typeof(string);
            }
        }
        public bool ProceedSet
        {
            get
            {
                return false;
            }
        }
    }
}
