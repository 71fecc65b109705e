/*
 * Link action that publishes ClearShippingScreenEvent with the string "link action" and leaves the
 * Values dictionary untouched. The event aggregator, its only dependency, is passed straight into
 * the constructor rather than resolved from a container.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.GUI.Events;

namespace PELVAVIO.Shipping.GUI.LinkActions
{
    [Serializable]
    public class ClearPELVAVIOShippingScreenSettings
    {
        public ClearPELVAVIOShippingScreenSettings()
        {
        }
    }
    public class ClearPELVAVIOShippingScreenAction : IAction
    {
        private IEventAggregator                  _EventAggregator;
         public ClearPELVAVIOShippingScreenAction(IEventAggregator ev)
        {
            _EventAggregator             = ev;
        }

        public string Description
        {
            get { return "PELVAVIO Shipping: Clear Screen"; }
        }

        public Type SettingType
        {
            get { return typeof(ClearPELVAVIOShippingScreenSettings); }
        }

        public Type ControlForEditing
        {
            get
            {
                return null; 
            }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// The action writes no Proceed entry, so whether processing continues is left entirely to
        /// the caller.
        /// </summary>
        public bool ProceedSet
        {
            get { return false; } 
        }

        /// <summary>
        /// There is no try/catch here, so an exception raised while publishing propagates to
        /// whoever runs the action.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings)
        {
            ClearPELVAVIOShippingScreenSettings lSettings = new ClearPELVAVIOShippingScreenSettings();
            if (persistedSettings !=null && persistedSettings is ClearPELVAVIOShippingScreenSettings) lSettings = (ClearPELVAVIOShippingScreenSettings)persistedSettings;

            // Subscribers receive the string "link action" as the event argument.
            _EventAggregator.GetEvent<ClearShippingScreenEvent>().Publish("link action");                                        
        }
    }
}
