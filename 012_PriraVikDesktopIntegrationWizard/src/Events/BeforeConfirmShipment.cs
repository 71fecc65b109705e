/*
 * Represents the point before a shipment is confirmed as a wizard event, through constant IEvent
 * answers. It sits under "Shipping Advanced" / "Before", acts on Shipment, and uses
 * BeforeConfirmSetting, a serializable class with no members, as its settings type. The
 * constructor keeps four injected services, and EventFired returns true no matter what is passed.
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
    /// Shares its acting type with BeforeBatch but differs in group: "Shipping Advanced" here,
    /// "Shipping Common" there.
    /// </summary>
    public class BeforeConfirmShipment : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Assigns every argument to its field with no validation.
        /// </summary>
        public BeforeConfirmShipment(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Shipment from BusinessObjects.Shipping is the acting type, the same one BeforeBatch
        /// reports.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Shipment); }

        }
        /// <summary>
        /// No control type is given, and ControlForEditingRequired returns false to match.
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
            get { return "Shipping: Before Confirm Shipment"; }
        }

        /// <summary>
        /// Returns true for any Values and persistedSettings, because neither is read.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Returned verbatim; changing this literal changes the identifier callers see.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_CONFIRM_SHIPMENT_20150313"; }
        }
        /// <summary>
        /// The settings type is BeforeConfirmSetting, shorter than the class name, and this typeof
        /// must match that name.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeConfirmSetting); }
        }
        #endregion
    }
    /// <summary>
    /// Member-less and serializable, so an instance carries nothing to configure.
    /// </summary>
    [Serializable]
    public class BeforeConfirmSetting
    {
        public BeforeConfirmSetting() { }
    }
}
