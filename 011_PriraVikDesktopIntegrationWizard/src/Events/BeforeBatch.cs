/*
 * Describes the pickups "before batch" event to the integration wizard through IEvent, and every
 * property returns a fixed value. It reports the Pickups group, the Before subgroup and the shared
 * image path. Pickup is the acting object type and BeforeBatchSetting is the settings type.
 * EventFired reads neither argument and always returns true, and no editing control is offered.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.Pickup.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using Constants = PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.Constants;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events
{
    public class BeforeBatch : IEvent
    {
        private IEventAggregator _EventAggregator;

        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        //constructors

        public BeforeBatch(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
        /// Null pairs with ControlForEditingRequired returning false, so no editor type is given
        /// for this event's settings.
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

                return "Pickups: before batch";

            }
        }

        /// <summary>
        /// Neither the values dictionary nor the persisted settings is read, so null or empty
        /// arguments still yield true.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {

            return true;

        }

        /// <summary>
        /// Returns the BEFORE_BATCH constant, which no other event class here returns.
        /// </summary>
        public string ListeningID
        {
            get
            {

                return PickupIntegrationWizardEventIDs.BEFORE_BATCH;

            }
        }

        /// <summary>
        /// BeforeBatchSetting has no members, so persisting it stores no configuration.
        /// </summary>
        public System.Type SettingType
        {
            get
            {

                return typeof(BeforeBatchSetting);

            }
        }
        #endregion
    }
}
