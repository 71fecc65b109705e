/*
 * Describes, through fixed IEvent members, the common shipping event for startup or clearing,
 * placed in the After subgroup. It is the only event here whose ActingObjectType is null, so it
 * names no object for the event to act on. SettingType names an empty serializable class. The
 * constructor just stores its four services in private fields, and nothing else reads or changes
 * state.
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
    public class AfterShippingClearOrStartup : IEvent
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        public AfterShippingClearOrStartup(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return "Shipping: After Startup or Clear"; }
        }

        /// <summary>
        /// Returns true without inspecting Values or persistedSettings, so null or empty arguments
        /// still produce true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_After_Start_Or_Clear_20160315"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterShippingClearOrStartupSetting); }
        }
        
        public Type ActingObjectType
        {
            // Null rather than a type, unlike each other event shown; code reading this property
            // has to allow for no acting object.
            get { return null; }
        }
    }

    /// <summary>
    /// Has no fields, so its serialized form carries no options.
    /// </summary>
    [Serializable]
    public class AfterShippingClearOrStartupSetting
    {
        public AfterShippingClearOrStartupSetting()
        {
        }
    }
}
