/*
 * Describes the wizard event that precedes an address-book update, giving constant answers to the
 * IEvent members. It belongs to "Shipping Advanced" / "Before", acts on AddressBookItem, and names
 * the empty serializable BeforeAddressBookUpdateSetting as its settings type. The constructor
 * keeps four injected services, and EventFired returns true without reading its arguments.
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
    /// Every property returns a literal, so the class's observable behaviour does not depend on the
    /// services held in its fields.
    /// </summary>
    public class BeforeAddressBookUpdate : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Stores the four constructor arguments directly, with no validation or defaulting.
        /// </summary>
        public BeforeAddressBookUpdate(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Shares AddressBookItem as acting type with the insert and send-to-screen events, which
        /// keeps update and insert handlers working on the same object type.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.AddressBookItem); }

        }
        /// <summary>
        /// Null here, and false from ControlForEditingRequired, together say that no editing
        /// control exists for this event.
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
            get { return "Shipping: Before Update Address Book"; }
        }

        /// <summary>
        /// Returns true whatever Values or persistedSettings contain, null included.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier is a fixed literal, so callers receive identical text on every call.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_ADDRESSBOOK_UPDATE_20150313"; }
        }
        /// <summary>
        /// The settings type named here has only a parameterless constructor, so creating one needs
        /// no input.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeAddressBookUpdateSetting); }
        }
        #endregion
    }
    /// <summary>
    /// No fields: an instance holds nothing to configure, and its serialized form is empty apart
    /// from the type.
    /// </summary>
    [Serializable]
    public class BeforeAddressBookUpdateSetting
    {
        public BeforeAddressBookUpdateSetting() { }
    }
}
