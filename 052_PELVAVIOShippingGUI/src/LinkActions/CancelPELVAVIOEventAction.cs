/*
 * Link integration action that stops processing for whatever event fires it. ApplyAction checks no
 * event ID and saves nothing: it sets the Proceed entry of the shared Values dictionary to false,
 * and that is its whole effect.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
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
    public class CancelPELVAVIOEventSettings
    {
        public CancelPELVAVIOEventSettings()
        {
        }
    }

    public class CancelPELVAVIOEventAction : IAction
    {
        private IEventAggregator                  _EventAggregator;
        private ITNTShippingProvider              _PELVAVIOShippingProvider;
        private IUnityContainer                   _Container;
        private IApplicationCommands              _Commands;
        private IDispatcher                       _Dispatcher;
        /// <summary>
        /// Services are resolved from the container when the action is constructed. A missing
        /// registration therefore fails here, outside the catch in ApplyAction.
        /// </summary>
        public CancelPELVAVIOEventAction(IUnityContainer c)
        {
            _Container = c;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _PELVAVIOShippingProvider         = _Container.Resolve<ITNTShippingProvider>();
        }

        public string Description
        {
            get { return "PELVAVIO Shipping: Cancel Processing"; }
        }

        public Type SettingType
        {
            get { return typeof(CancelPELVAVIOEventSettings); }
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
            get { return typeof(String); }
        }

        public bool ProceedSet
        {
            get { return false; } 
        }


        /// <summary>
        /// The event ID in Values is never read, so this behaves the same for every event that
        /// triggers it.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings)
        {
            try
            {
                CancelPELVAVIOEventSettings lSettings = new CancelPELVAVIOEventSettings();
                if (persistedSettings !=null &&persistedSettings is CancelPELVAVIOEventSettings) lSettings = (CancelPELVAVIOEventSettings)persistedSettings;

                // If Values has no Proceed key, nothing is written and the action leaves Values
                // exactly as it was.
                SetProceedFlag(Values, false);
                
            }
            catch (Exception e)
            {
                // Errors are shown as a notification-area message and not rethrown.
                _Commands.NotificationAreaMessage("Error: " + e.Message);
            }
        }      

        /// <summary>
        /// Writes the given value only over an existing Proceed entry and never adds the key. The
        /// default argument is false, and false is the value passed at the call.
        /// </summary>
        private void SetProceedFlag(Dictionary<string, object> Values, bool value = false)
        {
            if (Values.ContainsKey("Proceed"))
            {
                Values["Proceed"] = value;
            }
        }
    }
}
