/*
 * Publishes the point before address verification as a wizard event through constant IEvent
 * members. It is filed under "Shipping Advanced" / "Before", acts on the Address business object,
 * and declares BeforeAddressVerifiSetting, serializable and with no members, as its settings type.
 * The constructor stores four injected services, and EventFired returns true for all input.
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
    /// The class name is spelled BeforeAddressVerificaion, and any code referring to the type must
    /// use that spelling.
    /// </summary>
    public class BeforeAddressVerificaion : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Assigns the four services to their fields with no null checks.
        /// </summary>
        public BeforeAddressVerificaion(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// The acting type is Address rather than AddressBookItem, which sets this event apart from
        /// the address-book events in the same folder.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Address); }

        }
        /// <summary>
        /// Returns null; with ControlForEditingRequired returning false, the event provides no
        /// editing control.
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
            get { return "Shipping: Before Address Verification"; }
        }

        /// <summary>
        /// Neither argument is read, so null Values or null settings still produce true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Returned exactly as written; callers matching this identifier must use this precise
        /// spelling.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_ADDRES_SVERIFICATION_20150313"; }
        }
        /// <summary>
        /// Refers to BeforeAddressVerifiSetting, a name that does not follow the class name, so
        /// renaming either type means updating this typeof.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeAddressVerifiSetting); }
        }
        #endregion
    }
    /// <summary>
    /// Empty serializable settings: every instance is equivalent, and nothing beyond the type is
    /// stored.
    /// </summary>
    [Serializable]
    public class BeforeAddressVerifiSetting
    {
        public BeforeAddressVerifiSetting() { }
    }
}
