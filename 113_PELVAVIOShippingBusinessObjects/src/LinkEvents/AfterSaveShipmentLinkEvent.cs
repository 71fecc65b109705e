/*
 * Implements IEvent by returning fixed values: a literal identifier, display text and grouping
 * read from Resources, string as the acting object type, and the empty
 * AfterSaveShipmentLinkEventSetting as the settings type. Nothing is computed from instance state,
 * and the four services passed to the constructor are held in fields.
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
    public class AfterSaveShipmentLinkEvent : IEvent
    {
        #region IEvent Members

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        public string ListeningID
        {
            // A literal rather than a resource lookup, so it stays the same whatever text
            // Resources returns for Description.
            get { return "PELVAVIO_AFTER_SAVE_SHIPMENT"; }
        }

        public string Description
        {
            get { return Resources.Link_Event_AFTER_SAVE_SHIPMENT; }
        }

        public Type ActingObjectType
        {
            get { return typeof(string); }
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
        /// <summary>
        /// Neither argument is read, so null, empty or any other input gives true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        public Type SettingType
        {
            get { return typeof(AfterSaveShipmentLinkEventSetting); }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                // Follows ControlForEditing, which returns null, so this is false; returning a
                // type there would make it true with no change here.
                return ControlForEditing != null;
            }
        }

        public AfterSaveShipmentLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
    }

    /// <summary>
    /// SettingType points here; with no fields, a serialized instance holds no values.
    /// </summary>
    [Serializable]
    public class AfterSaveShipmentLinkEventSetting
    {

    }

}
