/*
 * Declares the wizard event that precedes deleting a package, using constant IEvent members. It
 * belongs to "Shipping Common" / "Before", and its settings type is BeforeDeletePackageSetting,
 * serializable and empty. The constructor stores four injected services, and EventFired returns
 * true without looking at its arguments.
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
    /// Every IEvent answer is fixed, so the class's output depends on no instance state.
    /// </summary>
    public class BeforeDeletePackage : IEvent
    {

        #region Private Fields
        
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Constructor
        /// <summary>
        /// Each service is kept as given; a null argument leaves the matching field null.
        /// </summary>
        public BeforeDeletePackage(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion
        #region IEvent Members

        /// <summary>
        /// Shares "Shipping Common" with BeforeBatch and BeforeDeleteShipment, apart from the
        /// "Shipping Advanced" events.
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
            get { return typeof(BeforeDeletePackage); }
        }
        /// <summary>
        /// Null, matched by ControlForEditingRequired returning false: no editing control is
        /// offered or needed.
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
            get { return "Shipping: Before Delete Package"; }
        }

        /// <summary>
        /// Returns true for every input, null arguments included, as neither parameter is used.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Constant identifier text, returned unchanged.
        /// </summary>
        public string ListeningID
        {
            get { return "Shipping_BEFORE_DELETE_PACKAGE_20150313"; }
        }


        /// <summary>
        /// Names BeforeDeletePackageSetting, which needs no constructor arguments.
        /// </summary>
        public Type SettingType
        {
            get { return typeof (BeforeDeletePackageSetting); }
        }
        #endregion
    }

    /// <summary>
    /// No fields, so serialization stores only the type, and all instances are alike.
    /// </summary>
    [Serializable]
    public class BeforeDeletePackageSetting
    {
        public BeforeDeletePackageSetting() { }
    }
}
