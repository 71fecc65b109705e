/*
 * Wizard action that clears the shipping screen by acting as if its clear button were pressed. For
 * any non-null settings, ApplyAction queues work on the WPF application dispatcher. That work
 * publishes IntegrationPressButton with the key "Shipping_Shipment_ClearButton". ClearResolver
 * edits the step and stores an empty ClearShipScreenSettings, which is enough to pass the null
 * check.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    /// <summary>
    /// Calls UI inside the application to work just like the user going to screen and editing controls/values.
    /// </summary>
    public class ClearShippingScreen : IAction
    {
        
        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        
        public ClearShippingScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // With null settings nothing is published. The values dictionary is never read.
            if (settings != null)
            {
                // BeginInvoke only queues the publish on the UI thread and returns at once.
                // ApplyAction therefore finishes before the screen clears and cannot see the
                // result.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<IntegrationPressButton>().Publish("Shipping_Shipment_ClearButton");
                }));
            }
        }
        public Type ControlForEditing
        {
            get
            {
                return typeof(ClearResolver);
            }
        }

        public string Description
        {
            get
            {
                return "Shipping: Clear Screen";
            }
        }

        public Type SettingType
        {
            get
            {
                return typeof(ClearShipScreenSettings);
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

    /// <summary>
    /// Empty serializable settings. An instance has no fields; it matters only by being non-null.
    /// </summary>
    [Serializable]
    public class ClearShipScreenSettings
    {
        public ClearShipScreenSettings() { }
    }
}
