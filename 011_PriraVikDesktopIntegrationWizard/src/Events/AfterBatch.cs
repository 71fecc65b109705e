/*
 * Registers a pickups "after batch" hook with the integration wizard by returning fixed values:
 * group, sub group, icon, description, listening key, settings type and acting object type.
 * EventFired never vetoes a firing, so whether an attached action runs is decided by the listener
 * and logic sub items the wizard stores for the event, not by this class. The paired settings
 * class is serializable and has no members, so there is nothing to configure.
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
    public class AfterBatch : IEvent
    {
        #region Instance Variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion
        #region Constructors
        /// <summary>
        /// The constructor only stores the four services it is given; no property below depends on
        /// them.
        /// </summary>
        public AfterBatch(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// All five pickup hooks in this folder return this same sub group, and "Pickups" as their
        /// group.
        /// </summary>
        public string SubGroup
        {
            get { return "After"; }
        }

        public string ImagePackPath
        {
            // WPF pack URI using the ";component" form, so the icon is loaded from the
            // ShippingInteraction assembly's resources rather than from this one.
            get { return "/PriraVik.Desktop.Integration.Wizard.ShippingInteraction;component/Views/Images/Shipping20.png"; }
        }

        public Type ControlForEditing
        {
            // No editor type, in line with ControlForEditingRequired being false and the settings
            // class having no members.
            get { return null; }
        }

         public bool ControlForEditingRequired
        {
            get { return false; }
        }

        public string Description
        {
            get { return "Pickups: after batch process item"; }
        }

        /// <summary>
        /// The result is returned to the IntegrationWizard to tell it to proceed in processing this event.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
           // Both arguments are ignored; every call returns true.
           return true;
        }

        public string ListeningID
        {
            // Constant key for this hook; each hook in this folder has a different one.
            get { return "PICKUPS_AFTER_BATCH_20150724"; }
        }

        public Type SettingType
        {
            get { return typeof(AfterBatchSettings); }
        }

        public Type ActingObjectType
        {
            // Reports Models.AfterCreatePickup, so this hook carries the same pickup, reply, time,
            // machine and user shape as the create hook.
            get { return typeof(PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterCreatePickup); }
        }


        #endregion
    }
    /// <summary>
    /// Persisting an instance of this class stores no values.
    /// </summary>
    [Serializable()]
    public class AfterBatchSettings
    {
    }
}
