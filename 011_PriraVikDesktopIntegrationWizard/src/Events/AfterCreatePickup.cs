/*
 * Declares the pickups "after create pickup" hook to the integration wizard by returning fixed
 * metadata and the types for its settings and acting object. PickupsExport builds its listener
 * from this hook, storing an AfterCreatePickupSettings instance as the listener item and this
 * hook's ListeningID string as the listener's UniqueID. EventFired always answers true, so
 * filtering is left to the sub items attached to the wizard event.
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
    public class AfterCreatePickup : IEvent
    {
        #region Instance Variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion
        #region Constructors
        public AfterCreatePickup(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Shared sub group of the pickup "after" hooks in this folder.
        /// </summary>
        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            // WPF pack URI; ";component" loads the icon from the ShippingInteraction assembly's
            // resources, not this assembly's.
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public Type ControlForEditing
        {
            // No editor; the flag below is false and the settings class has no members.
            get { return null; }
        }

         public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Pickups: after pickup create"; }
        }

        /// <summary>
        /// The result is returned to the IntegrationWizard to tell it to proceed in processing this event.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
           // Ignores its arguments and returns true every time.
           return true;
        }

        public string ListeningID
        {
            // Same string that PickupsExport writes as its listener's UniqueID, so changing one
            // without the other breaks the link between them.
            get { return "PICKUP_AFTER_CREATE_20150908"; }
        }

        public Type SettingType
        {
            // PickupsExport stores a new instance of this settings class as its listener's Item.
            get { return typeof(AfterCreatePickupSettings); }
        }

        public Type ActingObjectType
        {
            // Also the DataType PickupsExport publishes for its export mapping, so both describe
            // the same pickup, reply, time, machine and user data.
            get { return typeof(PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterCreatePickup); }
        }


        #endregion
    }
    /// <summary>
    /// Empty and serializable: saving it writes no values.
    /// </summary>
    [Serializable()]
    public class AfterCreatePickupSettings
    {
    }
}
