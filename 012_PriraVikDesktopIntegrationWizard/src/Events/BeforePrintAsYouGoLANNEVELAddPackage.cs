/*
 * Defines a wizard event in group "Shipping Advanced", subgroup "Before", whose acting object is
 * the Package type from PriraVik.Shipping.Integration, with no editing control. The constructor
 * stores four services in private fields. EventFired returns true regardless of its arguments.
 * SettingType points at BeforePrintAsYouGoSetting, an empty serializable class in this file.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.Integration;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class BeforePrintAsYouGoLANNEVELAddPackage : PriraVik.Client.Infrastructure.IntegrationWizard.IEvent
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public BeforePrintAsYouGoLANNEVELAddPackage(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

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

        public Type ActingObjectType
        {
            // This Package comes from the Shipping.Integration namespace, unlike the IPD and
            // Shipment acting types, which live under BusinessObjects.Shipping.
            get { return typeof(PriraVik.Shipping.Integration.Package); }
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
            get { return "Shipping: Before Add Package Print-As-You-Go"; }
        }

        /// <summary>
        /// Values and persistedSettings are never read; the method returns true for every call.
        /// </summary>
        public bool EventFired(System.Collections.Generic.Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public string ListeningID
        {
            get { return "Ship_BEF_PRNT_AS_YOU_GOMPS_ADDPKG_20150313"; }
        }

        public Type SettingType
        {
            // The settings class name leaves out the LANNEVEL and package parts of the event class
            // name, so search for BeforePrintAsYouGoSetting directly.
            get { return typeof(BeforePrintAsYouGoSetting); }
        }

        #endregion
    }

    /// <summary>
    /// No fields, so a serialized instance holds nothing.
    /// </summary>
    [Serializable]
    public class BeforePrintAsYouGoSetting
    {
    }
}
