/*
 * Declares the wizard event raised before a shipment and its package are processed. A small item
 * class carries both objects together as the acting object. The event returns constants from every
 * property, stores four injected services and approves every EventFired call. The Description
 * attributes on the item give each of its properties a display text.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class BeforeProcessShipmentObject : IEvent
    {

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public BeforeProcessShipmentObject(IEventAggregator eventaggregator, IUnityContainer container
                                    , ILogger logger, IUserSecurityPermissions securityRegistry
    )
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
         
        }
     
        public string Group
        { get { return "Shipping Common"; } }

        public string SubGroup
        { get { return "Before"; } }

        public string ImagePackPath
        { get { return @"/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; } }

        /// <summary>
        /// The acting object is the composite item declared below, so the shipment and current
        /// package travel as one object.
        /// </summary>
        public Type ActingObjectType
        { get { return typeof(BeforeProcessShipmentObjectItem); } }

        public Type ControlForEditing
        { get { return null; } }

        public bool ControlForEditingRequired
        { get { return false; } }

        /// <summary>
        /// The description names both shipment and package, matching the two properties of the item
        /// class.
        /// </summary>
        public string Description
        { get { return "Shipping: Before Shipment And Package Processed"; } }

        /// <summary>
        /// Returns true regardless of its arguments.
        /// </summary>
        public bool EventFired(Dictionary<string, Object> Values, Object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// Uses an uppercase SHIPPING prefix, unlike the mixed-case prefix of most other
        /// identifiers here.
        /// </summary>
        public string ListeningID
        { get { return "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803"; } }

        /// <summary>
        /// This settings type name does not follow the event name; typeof ties it to the empty
        /// class at the bottom.
        /// </summary>
        public Type SettingType
        { get { return typeof(BeforeShipPkgEventSettings); } }
    }

    /// <summary>
    /// A plain holder with settable properties and no logic; either property stays null until
    /// assigned.
    /// </summary>
    public class BeforeProcessShipmentObjectItem
    {
        /// <summary>
        /// The System.ComponentModel Description attribute gives this property the display text
        /// Shipment.
        /// </summary>
        [Description("Shipment")]
        public PriraVik.BusinessObjects.Shipping.Shipment Shipment { get; set; }

        /// <summary>
        /// Labelled Current Package, for the package paired with the shipment above.
        /// </summary>
        [Description("Current Package")]
        public PriraVik.BusinessObjects.Shipping.Package Package { get; set; }
    }

    /// <summary>
    /// Serializable and empty.
    /// </summary>
    [Serializable]
    public class BeforeShipPkgEventSettings
    {

    }

}
