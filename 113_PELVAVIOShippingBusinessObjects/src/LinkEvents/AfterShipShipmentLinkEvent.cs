/*
 * Implements IEvent for the ship-shipment event with constant getters, and is one of two classes
 * in this folder whose acting object type is not string: it reports ShipmentReply. Description and
 * grouping come from Resources under the after-subgroup, and AfterShipShipmentLinkEventSetting is
 * the settings type.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System.Windows.Controls;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Shipping.BusinessObjects.LinkEvents
{
    public class AfterShipShipmentLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            get { return "PELVAVIO_AFTER_SHIP_SHIPMENT"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_SHIP_SHIPMENT; }
        }

        /// <summary>
        /// Most event classes in this folder report string here; this one reports ShipmentReply,
        /// giving only the type and creating no instance.
        /// </summary>
        public Type ActingObjectType
        {
            get { return typeof(ShipmentReply); }
        }

        public string Group
        {
            get
            { return Resources.Link_Event_Group; }
        }

        public string SubGroup
        {
            get { return Resources.Link_After_Group; }
        }

        public string ImagePackPath
        {
            get { return ""; }
        }
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            // Input is ignored; every call returns true, whatever Values or persistedSettings
            // hold.
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterShipShipmentLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // Derived from ControlForEditing, which is null, so this reads false.
                return ControlForEditing != null;
            }
        }

        /// <summary>
        /// The four services go into fields unchecked, so a null argument is kept.
        /// </summary>
        public AfterShipShipmentLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// Serializable with no fields; an instance serializes to no settings data.
    /// </summary>
    [Serializable]
    public class AfterShipShipmentLinkEventSetting
    {

    }

}
