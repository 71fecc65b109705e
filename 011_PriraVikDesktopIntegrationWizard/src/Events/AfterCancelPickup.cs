/*
 * Describes the pickups "after cancel pickup" hook to the integration wizard through constant
 * property values: group, sub group, icon, description, listening key, settings type and the type
 * of object it acts on. EventFired lets every firing through, so any filtering comes from the
 * logic sub items attached to the wizard event rather than from here. The settings class is empty
 * and serializable, so the hook has no options to store.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PriraVik.Desktop.Integration.Wizard.Infrastructure.Shared;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.SDKWorkarounds;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events
{
    public class AfterCancelPickup : IEvent
    {
        #region Instance Variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion
        #region Constructors
        public AfterCancelPickup(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
        #region Ievent Members

        /// <summary>
        /// The group or category of the event for example Shipping, Queries, Returns, Archiving
        /// </summary>
        public string Group
        {
            get { return "Pickups"; }
        }

        /// <summary>
        /// Same sub group value as the other pickup "after" hooks in this folder.
        /// </summary>
        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            // WPF pack URI; the ";component" segment points at a resource inside the
            // ShippingInteraction assembly, not this pickups one.
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public Type ControlForEditing
        {
            // No editing control, matching ControlForEditingRequired returning false and the
            // settings class having no members.
            get { return null; }
        }

         public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Pickups: after cancel pickup"; }
        }

        /// <summary>
        /// The result is returned to the IntegrationWizard to tell it to proceed in processing this event.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
           // Returns true whatever Values and persistedSettings hold, null included, because
           // neither is read.
           return true;
        }

        public string ListeningID
        {
            // Key this hook is known by; no other hook in this folder uses the same string.
            get { return "PICKUPS_AFTER_CANCEL_PICKUP_20150724"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterCancelPickupSettings); }
        }

        public Type ActingObjectType
        {
            // Models.AfterCancelPickup carries the cancel request and cancel reply, not the Pickup
            // and IntegrationReply used by the create hook.
            get { return typeof(PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterCancelPickup); }
        }


        #endregion
    }
    /// <summary>
    /// Serializable but without members, so a saved setting for this hook holds nothing.
    /// </summary>
    [Serializable()]
    public class AfterCancelPickupSettings
    {
    }
}
