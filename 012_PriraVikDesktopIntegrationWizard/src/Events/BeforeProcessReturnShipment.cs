/*
 * Declares a wizard event in group "Shipping Common", subgroup "Before", that acts on the Shipment
 * business type and requires no editing control. The four constructor arguments are kept in
 * private fields. EventFired returns true for any input. SettingType is
 * BeforeProcessReturnSetting, an empty serializable class declared after the event class.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using System.Windows;
using PriraVik.GenericExpress.IntegrationWizard;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class BeforeProcessReturnShipment : PriraVik.Client.Infrastructure.IntegrationWizard.IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// No argument is checked; a null service ends up stored in its field as null.
        /// </summary>
        public BeforeProcessReturnShipment(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        #region IEvent Members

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

        /// <summary>
        /// Same Shipment acting type as BeforeShipEvent, though this event sits in the "Shipping
        /// Common" group rather than "Shipping Advanced".
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }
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
            get { return "Shipping: Before Process Return Shipment"; }
        }

        /// <summary>
        /// Both parameters go unread, so the result is true for whatever dictionary or settings
        /// object arrives, null included.
        /// </summary>
        public bool EventFired(System.Collections.Generic.Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Shipping_BEFORE_CREATE_RETURN_SHIPMENT_20150313"; }
        }

        public Type SettingType
        {
            get { return typeof(BeforeProcessReturnSetting); }
        }

        #endregion
    }
    /// <summary>
    /// Carries no fields, so it persists no settings values.
    /// </summary>
    [Serializable]
    public class BeforeProcessReturnSetting
    {
    }
}
