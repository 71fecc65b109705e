/*
 * Defines the wizard event raised before an address-book entry is sent to the return screen,
 * answering each IEvent member with a constant. The event sits under "Shipping Advanced" /
 * "Before", acts on AddressBookItem, and uses the member-less serializable
 * BeforeAddressBookSendToReturnsSetting as its settings type. Four services are stored by the
 * constructor, and EventFired returns true unconditionally.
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
    /// Shares its acting type and grouping with BeforeAddressBookSendToScreen; the two differ in
    /// description, identifier and settings type.
    /// </summary>
    public class BeforeAddressBookSendToReturnScreen : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Copies all four arguments straight into private fields without null checks.
        /// </summary>
        public BeforeAddressBookSendToReturnScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// AddressBookItem is the same acting type the insert, update and send-to-screen
        /// address-book events report.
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
        /// This description text is what separates the event from its ship-screen counterpart,
        /// which ends in "Ship Screen" instead of "Return Screen".
        /// </summary>
        public string Description
        {
            get { return "Shipping: Before Address Book Send to Return Screen"; }
        }

        /// <summary>
        /// Returns true for every call, with null Values, an empty dictionary or any
        /// persistedSettings alike, because no argument is read.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Returned as written; any edit to this string changes the identifier seen by callers.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN_20150313"; }
        }

        /// <summary>
        /// The settings class is spelled BeforeAddressBookSendToReturnsSetting, with "Returns"
        /// rather than "ReturnScreen", and this typeof must keep that exact name.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeAddressBookSendToReturnsSetting); }
        }
        #endregion
    }
    /// <summary>
    /// Has no members, so all instances are interchangeable and serialize to just their type.
    /// </summary>
    [Serializable]
    public class BeforeAddressBookSendToReturnsSetting
    {
        public BeforeAddressBookSendToReturnsSetting() { }
    }
}
