/*
 * Creates a stored wizard event that runs before a shipment is processed, attaches an action that
 * can change the shipment object, and then requests a logic item for that event. Unlike the other
 * quick-create events, it takes its listener and action definitions from resolved
 * BeforeProcessShipmentObject and SetObjectAction instances, using their Description, ListeningID
 * and SettingType instead of type names. After the parent event and both sub-items are inserted,
 * it publishes EditActionEventLogicEvent with the event id and the full name of the logic item
 * type to create.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    using System;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.IntegrationWizard;
    using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
    using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
    using Microsoft.Practices.Prism.Events;
    using Unity;

    public class CheckObjectPriorToProcess : IEventQuickCreate
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public CheckObjectPriorToProcess(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Description => "Shipment check and change values (Object Level)";

        public void CreateEventMapping(int integrationParentID)
        {
            var editEventProvider = _Container.Resolve<IEditingEventType>();
            var eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
            var eventSubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            var uniqueID = Guid.NewGuid().ToString();

            var wizardEvent = new WizardEvent();
            wizardEvent.Events.Add(new ListeningEventItem { EventDescription = "Check and change shipment values after left screen" });
            wizardEvent.IntegrationID = integrationParentID;

            // eventID from this insert is passed to both sub-items and to the logic request, so
            // the parent must be stored first.
            var eventID = eventProvider.Insert(wizardEvent);

            WriteEventListener(eventID);
            WriteAction(eventID, uniqueID);

            // Published last, so the subscriber receives the id of an event whose listener and
            // action already exist.
            _EventAggregator.GetEvent<PriraVik.Integration.Business.Events.EditActionEventLogicEvent>().Publish(new PriraVik.Integration.Business.Events.EditActionEventLogicPayload { ParentEventListnerID = eventID, LogicItemToCreate = "PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Logic.BeforeLogicItem" });
        }

        private void WriteAction(int eventID, string uniqueID)
        {
            var actionProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            // SetObjectAction is resolved only to read its SettingType and Description; a blank
            // instance of that settings type becomes the stored item.
            var action = _Container.Resolve<Actions.SetObjectAction>();

            var actionObject = Activator.CreateInstance(action.SettingType);

            var eventSubItem = new WizardEventSubItem();
            eventSubItem.ItemType = SubItemType.Action;
            eventSubItem.EventID = eventID;
            eventSubItem.Name = action.Description;

            eventSubItem.Item = actionObject;
            eventSubItem.JoinType = SubItemJoinType.None;

            var id = actionProvider.Insert(eventSubItem);
        }

        private int WriteLogicHandler(int eventID)
        {
            return 0;
        }

        private void WriteEventListener(int eventID)
        {
            var subItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            // The listener's name and UniqueID come from the resolved event definition, and its
            // stored item is a new instance of that definition's SettingType.
            var quickEvent = _Container.Resolve<BeforeProcessShipmentObject>();

            Type eventsModelType = typeof(BeforeShipEventSettings);

            var eventArgs = Activator.CreateInstance(eventsModelType);

            var eventSubItem = new WizardEventSubItem();
            eventSubItem.ItemType = SubItemType.Event;
            eventSubItem.EventID = eventID;
            eventSubItem.Name = quickEvent.Description;
            eventSubItem.UniqueID = quickEvent.ListeningID;
            eventSubItem.Item = Activator.CreateInstance(quickEvent.SettingType);
            eventSubItem.JoinType = SubItemJoinType.None;

            var id = subItemProvider.Insert(eventSubItem);
        }
    }
}
