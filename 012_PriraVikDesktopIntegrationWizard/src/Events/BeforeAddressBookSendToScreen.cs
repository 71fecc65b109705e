/*
 * Defines the wizard event raised before an address-book entry is sent to the ship screen,
 * returning constants for every IEvent member. It is grouped as "Shipping Advanced" / "Before",
 * acts on AddressBookItem, and declares BeforeAddressBookSendToScreenSetting, a serializable class
 * with no fields, as its settings type. The constructor stores four injected services, and
 * EventFired answers true regardless of input.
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
    /// Mirrors BeforeAddressBookSendToReturnScreen except for description, identifier and settings
    /// class.
    /// </summary>
    public class BeforeAddressBookSendToScreen : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Each injected service is stored as received; a null argument simply leaves that field
        /// null.
        /// </summary>
        public BeforeAddressBookSendToScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// The same AddressBookItem type is reported by the other address-book events, so a handler
        /// written for one of them sees the same object type here.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.AddressBookItem); }

        }
        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get { return false; }
        }
        /// <summary>
        /// The trailing "Ship Screen" wording is the only part of the description that differs from
        /// the return-screen event.
        /// </summary>
        public string Description
        {
            get { return "Shipping: Before Address Book Send to Ship Screen"; }
        }

        /// <summary>
        /// Both parameters are ignored, so the method returns true for null, empty or populated
        /// arguments.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Constant identifier, returned unchanged on every call.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN_20150313"; }
        }
        /// <summary>
        /// Points to BeforeAddressBookSendToScreenSetting, whose name matches this class, unlike
        /// the return-screen event's settings class.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeAddressBookSendToScreenSetting); }
        }
        #endregion
    }
    /// <summary>
    /// Carries no data; serializing an instance records only its type.
    /// </summary>
    [Serializable]
    public class BeforeAddressBookSendToScreenSetting
    {
        public BeforeAddressBookSendToScreenSetting() { }
    }
}
