/*
 * Describes the pickups "before pickup taken from screen" event through IEvent, and every property
 * returns a fixed value. It reports the Pickups group, the Before subgroup and the shared image
 * path, with BeforePickupTakenSettings as its settings type. ActingObjectType sits in its own
 * region at the end but still returns Pickup. EventFired ignores its arguments and always returns
 * true, and no editing control is offered.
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
    public class BeforePickupTakenFromScreen : IEvent
    {
        private IEventAggregator _EventAggregator;

        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        //constructors

        public BeforePickupTakenFromScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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

        /// <summary>
        /// Null, pairing with ControlForEditingRequired returning false, so no editor type is
        /// given.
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

                return "Pickups: before pickup taken from screen";

            }
        }

        /// <summary>
        /// Neither argument is read, so null or empty input still yields true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {

            return true;
        }

        /// <summary>
        /// The BEFORE_PICKUP_TAKEN_FROM_SCREEN value is written in lowercase, unlike the other
        /// identifier constants.
        /// </summary>
        public string ListeningID
        {
            get
            {

                return PickupIntegrationWizardEventIDs.BEFORE_PICKUP_TAKEN_FROM_SCREEN;

            }
        }

        /// <summary>
        /// BeforePickupTakenSettings is empty, so persisting it stores no configuration.
        /// </summary>
        public System.Type SettingType
        {
            get
            {

                return typeof(BeforePickupTakenSettings);

            }
        }

        #endregion
        #region IEvent Members


        /// <summary>
        /// Declared apart from the other members but, like them, returns a fixed type: Pickup.
        /// </summary>
        public System.Type ActingObjectType
        {
            get { return typeof(Pickup); }
        }

        #endregion
    }

}
