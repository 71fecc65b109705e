/*
 * Sets up a shipping quick-create event that checks the ship screen before processing.
 * CreateEventMapping stores a new wizard event under the given integration and attaches a "before
 * shipment taken from screen" listener to it. It then hands logic creation off by publishing an
 * EditActionEventLogicEvent carrying the new event's ID and the name of the logic item type to
 * build. Data providers are resolved from the Unity container on each call rather than held in
 * fields.
 */
using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    public class CheckScreenPriorToShip : IEventQuickCreate
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry;

        public CheckScreenPriorToShip(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #region IEventQuickCreate Members

        public string Description
        {
            get { return "Shipment check and change values (Screen Level)"; }
        }

        /// <summary>
        /// integrationParentID becomes the IntegrationID of the stored event. The event is inserted
        /// first because its returned ID links both the listener sub-item and the published
        /// payload.
        /// </summary>
        public void CreateEventMapping(int integrationParentID)
        {

            IEditingEventType er = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider IntegrationWizardEventType = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            string UniqueActionID = System.Guid.NewGuid().ToString();

            WizardEvent eventType = new WizardEvent();
            eventType.Events.Add(new ListeningEventItem() { EventDescription = "Check ship screen prior to process" });
            eventType.IntegrationID = integrationParentID;

            // Insert returns the stored event's ID, which the listener sub-item and the payload
            // below both refer to.
            int eventID = IntegrationWizardEventType.Insert(eventType);
            WriteEventListener(eventID);

            EditActionEventLogicPayload payload = new EditActionEventLogicPayload();
            payload.ParentEventListnerID = eventID;
            // The logic item is passed as a type-name string rather than a Type, so the compiler
            // does not check that this name exists.
            payload.LogicItemToCreate = "PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics.FieldLogicItem";

            // Publishing last means the payload refers to an event whose listener sub-item has
            // already been stored.
            _EventAggregator.GetEvent<EditActionEventLogicEvent>().Publish(payload);
        }

        private void WriteAction(int eventID, string uniqueID)
        {
        }

        /// <summary>
        /// Stores a Logic sub-item holding an empty LogicItem list under the given event and
        /// returns the new sub-item's ID from the provider.
        /// </summary>
        private int WriteLogicHandler(int eventID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            //LIST NEEDS TO BE CREATED INSIDE EACH SCOPE
            List<PriraVik.DataHelper.Translation.LogicItem> userDefinedLogic = new List<DataHelper.Translation.LogicItem>();

            WizardEventSubItem logicItem = new WizardEventSubItem();
            logicItem.ItemType = SubItemType.Logic;
            logicItem.EventID = eventID;
            logicItem.Name = "Check shipment values";
            logicItem.Item = userDefinedLogic;
            logicItem.JoinType = SubItemJoinType.Insert;
            int subItemid = IntegrationWizardEventSubItem.Insert(logicItem);

            return subItemid;
        }

        /// <summary>
        /// Stores an EventListener sub-item whose payload is a default BeforeShipmentTakenSettings
        /// instance. The UniqueID is a fixed string, so every event created this way gets a
        /// listener with the same UniqueID.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            Type shippingSettingsType = typeof(BeforeShipmentTakenSettings);
            // Calling Activator.CreateInstance on a known type runs its parameterless constructor.
            // It throws at runtime if BeforeShipmentTakenSettings has no such constructor.
            object fieldListenerSettings = Activator.CreateInstance(shippingSettingsType);

            WizardEventSubItem subitem = new WizardEventSubItem();
            subitem.ItemType = SubItemType.EventListener;
            subitem.EventID = eventID;
            subitem.Name = "Shipping: before shipment taken from screen";

            subitem.UniqueID = "before_shipment_taken_from_screen";
            subitem.Item = fieldListenerSettings;
            subitem.JoinType = SubItemJoinType.Insert;

            int subItemid = IntegrationWizardEventSubItem.Insert(subitem);
        }
        #endregion
    }
}
