/*
 * Exposes the point before a LANNEVEL package is edited as a wizard event, with constant IEvent
 * answers. It is filed under "Shipping Advanced" / "Before", acts on Package from
 * Shipping.Integration, and uses the member-less serializable BeforeEditLANNEVELSetting for
 * settings. The constructor stores four injected services, and EventFired returns true without
 * reading its arguments.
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
    /// Shares its acting type with BeforeAddLANNEVELPackage and BeforeEditLANNEVELPackageComplete;
    /// the three differ in description, identifier and settings class.
    /// </summary>
    public class BeforeEditLANNEVEL : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Copies each injected service into its field as received, null included.
        /// </summary>
        public BeforeEditLANNEVEL(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Fully qualified because both imported namespaces, Shipping.Integration and
        /// BusinessObjects.Shipping, declare a Package type, and the short name would be ambiguous.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.Shipping.Integration.Package); }

        }
        /// <summary>
        /// No editing control is supplied, and ControlForEditingRequired returns false to match.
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
            get { return "Shipping: Before LANNEVEL Edit Package"; }
        }

        /// <summary>
        /// Returns true for all arguments, null or otherwise, because they are never read.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// A constant identifier; the same text is returned on every call.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_EDITMPS_PACKAGE_20150313"; }
        }
        /// <summary>
        /// Points at BeforeEditLANNEVELSetting, which can be created without arguments.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(BeforeEditLANNEVELSetting); }
        }
        #endregion
    }
    /// <summary>
    /// Serializable with no fields, so all instances are equivalent and store only their type.
    /// </summary>
    [Serializable]
    public class BeforeEditLANNEVELSetting
    {
        public BeforeEditLANNEVELSetting() { }
    }
}
