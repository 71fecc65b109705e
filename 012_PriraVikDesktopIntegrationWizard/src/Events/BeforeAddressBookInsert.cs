/*
 * Registers the moment before an address-book insert as a wizard event, using fixed IEvent answers
 * under "Shipping Advanced" / "Before". Its acting object type is AddressBookItem, and its
 * settings type is the empty serializable BeforeAddressBookInsertSetting. The constructor holds
 * four injected services, and EventFired returns true for any input.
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
    /// All metadata is constant, and the class keeps no mutable state apart from the four
    /// references set once in the constructor.
    /// </summary>
    public class BeforeAddressBookInsert : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Stores the aggregator, container, logger and permission registry exactly as passed,
        /// including nulls.
        /// </summary>
        public BeforeAddressBookInsert(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// AddressBookItem is also the acting type of the address-book update and both
        /// send-to-screen events in this folder, so all four report the same kind of object.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.AddressBookItem); }

        }
        /// <summary>
        /// There is no editing control: this returns null, and ControlForEditingRequired returns
        /// false to match.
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
            get { return "Shipping: Before Insert into Address Book"; }
        }

        /// <summary>
        /// Neither Values nor persistedSettings is inspected, so the result is true even when both
        /// are null.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// The identifier string is returned unchanged; altering it changes what callers receive
        /// for this event.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_ADDRESSBOOK_INSERT_20150313"; }
        }
        /// <summary>
        /// Links the event to BeforeAddressBookInsertSetting, which has only a parameterless
        /// constructor, so a new instance is already complete.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeAddressBookInsertSetting); }
        }
        #endregion
    }

    /// <summary>
    /// Marked [Serializable] with no fields, so a serialized form holds nothing beyond the type
    /// identity.
    /// </summary>
    [Serializable]
    public class BeforeAddressBookInsertSetting
    {
        public BeforeAddressBookInsertSetting() { }
    }
}
