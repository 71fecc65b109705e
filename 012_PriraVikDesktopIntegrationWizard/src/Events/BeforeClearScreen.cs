/*
 * Exposes the point before the screen is cleared as a wizard event, answering each IEvent member
 * with a constant. It is grouped under "Shipping Advanced" / "Before", reports string as its
 * acting object type, and uses the empty serializable BeforeClearScreenSetting for settings. The
 * constructor stores four injected services, and EventFired returns true unconditionally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.Integration.Service;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Common;
using PriraVik.Client.Infrastructure.Controls;
using PriraVik.DataHelper.Interface.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    /// <summary>
    /// Its acting type is string rather than a business object, the only such case among these
    /// events.
    /// </summary>
    public class BeforeClearScreen : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Copies the four services into private fields without checks.
        /// </summary>
        public BeforeClearScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion
        #region IEvent Members

        public string Group
        {
            get { return "Shipping Advanced"; }
        }

        public string SubGroup
        {
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        /// <summary>
        /// Returns typeof(string), so whatever the event acts on is described as a plain string,
        /// not a shipping or address object.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(string); }

        }
        /// <summary>
        /// No editing control: null here and false from ControlForEditingRequired.
        /// </summary>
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
            get { return "Shipping: Before Clear Screen"; }
        }

        /// <summary>
        /// Ignores its parameters and returns true, null arguments included.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_ BEFORE_CLEAR_SCREEN_20150313"; }
        }
        /// <summary>
        /// Links to BeforeClearScreenSetting, constructible with no arguments.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeClearScreenSetting); }
        }
        #endregion
    }
    /// <summary>
    /// Holds no data; its serialized form carries only the type identity.
    /// </summary>
    [Serializable]
    public class BeforeClearScreenSetting
    {
        public BeforeClearScreenSetting() { }
    }
}
