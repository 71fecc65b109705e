/*
 * Describes the pickups "before pickup canceled" event to the integration wizard through IEvent,
 * and each property returns a fixed value. It shares the Pickups group, the Before subgroup and
 * the image path with its sibling events. Pickup is the acting object type and
 * BeforePickupCanceledEventSettings is the settings type. EventFired reads neither argument and
 * always returns true, and no editing control is offered.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PriraVik.BusinessObjects.Pickup.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.UserPrompts;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Messages;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using Constants = PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.Constants;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events
{
    public class BeforeCancelPickup : IEvent
    {
        private IEventAggregator _EventAggregator;

        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        //constructors

        public BeforeCancelPickup(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #region IEvent interface implementation

        public string Group
        {
            get
            {

                return Constants.EventGroup;

            }
        }

        public string SubGroup
        {
            get
            {

                return Constants.EventSubGroupBefore;

            }
        }

        public string ImagePackPath
        {
            get
            {

                return Constants.ImagePackPath;
            }
        }

        public System.Type ActingObjectType
        {
            get
            {
                return typeof(Pickup);
            }
        }

        /// <summary>
        /// Returns null together with ControlForEditingRequired false, meaning no editor type
        /// exists for the settings.
        /// </summary>
        public System.Type ControlForEditing
        {
            get
            {

                return null;

            }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                return false;
            }
        }

        public string Description
        {
            get
            {

                return "Pickups: before pickup canceled";

            }
        }

        /// <summary>
        /// Always true, whatever is passed: neither the values dictionary nor the persisted
        /// settings is read, so nulls cause no failure.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {

            return true;
        }

        /// <summary>
        /// BEFORE_CANCEL_PICKUP is the identifier here, and no other event class returns it.
        /// </summary>
        public string ListeningID
        {
            get
            {

                return PickupIntegrationWizardEventIDs.BEFORE_CANCEL_PICKUP;

            }
        }

        /// <summary>
        /// The settings class has no members, so it carries no per-event configuration.
        /// </summary>
        public System.Type SettingType
        {
            get
            {

                return typeof(BeforePickupCanceledEventSettings);

            }
        }
        #endregion
    }

}
