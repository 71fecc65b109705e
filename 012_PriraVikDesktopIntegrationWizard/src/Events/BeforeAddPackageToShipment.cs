/*
 * Exposes the point just before a package is added to a shipment as a wizard event, through
 * constant IEvent answers. The acting object is the business-object Package from
 * BusinessObjects.Shipping, and SettingType points at BeforeAddPackageSetting, a serializable
 * class with no members. The constructor stores four injected services, and EventFired returns
 * true whatever it receives.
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
    /// Differs from BeforeAddLANNEVELPackage mainly in its Package type, description and
    /// identifier. Group, SubGroup and image path are the same strings.
    /// </summary>
    public class BeforeAddPackageToShipment : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Each parameter is copied into its matching field with no validation, so null references
        /// are kept as they are.
        /// </summary>
        public BeforeAddPackageToShipment(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Qualified with BusinessObjects.Shipping to pick this Package over the
        /// Shipping.Integration one. Both namespaces are imported, so the short name alone would be
        /// ambiguous.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(PriraVik.BusinessObjects.Shipping.Package); }
        }
        /// <summary>
        /// Returns null and, with ControlForEditingRequired returning false, reports that this
        /// event has no editing control.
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
            get { return "Shipping: Before Add Package To Shipment"; }
        }

        /// <summary>
        /// Ignores both arguments and returns true, so a null Values dictionary or null settings
        /// object gives the same result as any other input.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Returned verbatim; callers matching on this identifier see exactly this text.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_ADD_PACKAGETO_SHIPMENT_20150313"; }
        }


        /// <summary>
        /// The settings type is named BeforeAddPackageSetting, without "ToShipment", so any code
        /// that resolves it by name must use that spelling.
        /// </summary>
        public Type SettingType
        {
            get { return typeof (BeforeAddPackageSetting); }
        }
        #endregion
    }

    /// <summary>
    /// A serializable class with no state: every instance is equivalent, and serializing one stores
    /// only the type.
    /// </summary>
    [Serializable]
    public class BeforeAddPackageSetting
    {
        public BeforeAddPackageSetting() { }
    }
}
