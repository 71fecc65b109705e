/*
 * Describes the wizard event before a shipment is deleted, answering each IEvent member with a
 * constant. It is grouped as "Shipping Common" / "Before", and its settings type is the empty
 * serializable BeforeDeleteShipmentSetting. Four injected services are stored by the constructor,
 * and EventFired returns true whatever it receives.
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
    /// Structured the same as BeforeDeletePackage; description, identifier and settings class are
    /// what distinguish them.
    /// </summary>
    public class BeforeDeleteShipment : IEvent
    {

        #region Private Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Stores the four constructor arguments directly, without null checks.
        /// </summary>
        public BeforeDeleteShipment(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion
        #region IEvent Members

        /// <summary>
        /// Uses the "Shipping Common" group, like the other delete event and BeforeBatch.
        /// </summary>
        public string Group
        {
            get { return "Shipping Common"; }
        }

        public string SubGroup
        {
            get { return "Before"; }
        }

        public string ImagePackPath
        {
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public Type ActingObjectType
        {
            get { return typeof(BeforeDeleteShipment); }
        }
        /// <summary>
        /// Returns null, and ControlForEditingRequired returns false, so this event has no editing
        /// control.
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
            get { return "Shipping: Before Delete Shipment"; }
        }

        /// <summary>
        /// Returns true whether Values and persistedSettings are null, empty or populated, since
        /// neither is read.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Returned exactly as written on every call.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_DELETE_SHIPMENT_20150313"; }
        }


        /// <summary>
        /// Links to BeforeDeleteShipmentSetting, whose only member is a parameterless constructor.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeDeleteShipmentSetting); }
        }
        #endregion
    }

    /// <summary>
    /// Carries no state; a serialized instance contains nothing but its type.
    /// </summary>
    [Serializable]
    public class BeforeDeleteShipmentSetting
    {
        public BeforeDeleteShipmentSetting() { }
    }
}
