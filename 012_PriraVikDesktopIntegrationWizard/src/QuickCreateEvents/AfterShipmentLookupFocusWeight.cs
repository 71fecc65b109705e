/*
 * Creates a stored wizard event that, once a Shipment object has been loaded, moves keyboard focus
 * to the package weight field. CreateEventMapping inserts the parent WizardEvent first, writes the
 * listener and the action as sub-items under the returned id, and then publishes
 * IntegrationReloadList so listeners can refresh with the new entries. The listener is an
 * ObjectSetEventSettings object whose TypeName names the Shipment business type. The action is a
 * run-time-typed list holding one field action built by reflection.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.IntegrationWizard;
    using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.DataHelper.ImportTemplate;
    using Microsoft.Practices.Prism.Events;
    using Unity;

    public class AfterShipmentLookupFocusWeight : IEventQuickCreate
    {
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";

        /// <summary>
        /// The same fixed listening id appears in AfterShipmentLookupReadWeight, so both
        /// quick-create events hook the same "after shipment loaded" trigger.
        /// </summary>
        private const string ListeningID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public AfterShipmentLookupFocusWeight(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Description => "After Shipment Import Focus Weight";

        /// <summary>
        /// Order matters: the parent insert returns the eventID that every sub-item needs, and the
        /// reload message goes out only after all inserts have run.
        /// </summary>
        public void CreateEventMapping(int integrationParentID)
        {
            var editEventProvider = _Container.Resolve<IEditingEventType>();
            var eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
            var eventSubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            var uniqueID = Guid.NewGuid().ToString();

            var wizardEvent = new WizardEvent();
            wizardEvent.Events.Add(new ListeningEventItem { EventDescription = Description });
            wizardEvent.IntegrationID = integrationParentID;

            var eventID = eventProvider.Insert(wizardEvent);

            WriteEventListener(eventID);
            WriteLogicHandler(eventID);
            WriteAction(eventID, uniqueID);

            _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");
        }

        /// <summary>
        /// Both field-action types are looked up by full name at run time and built with Activator,
        /// so this code works with them only as object.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            var actionProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            var fieldActionTypeForList = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.FieldActionToSave");
            var fieldActionType = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.FieldAction");

            // MakeGenericType builds List<FieldActionToSave> because the element type is known
            // only at run time; the result is then used through the non-generic IList to add the
            // item.
            Type listType = typeof(List<>);
            var constructedListType = listType.MakeGenericType(fieldActionTypeForList);
            var list = Activator.CreateInstance(constructedListType);

            var fieldObject = Activator.CreateInstance(fieldActionTypeForList);

            // The Action entry carries FieldAction as its DestinationType, while FieldID is set
            // from a plain string naming the package weight field.
            var setList = new List<ImportValues> { new ImportValues { Destination = "->Action", Value = "SetFocus", DestinationType = fieldActionType }, new ImportValues { Destination = "->FieldID", Value = "Shipping_Shipment_PackageWeight" } };
            ObjectsToFields.SetFields(ref fieldObject, setList);

            ((IList)list).Add(fieldObject);

            var action = new WizardEventSubItem();
            action.ItemType = SubItemType.Action;
            action.EventID = eventID;
            action.Item = list;
            action.Name = "Set Focus: `Shipment Weight`";
            action.JoinType = SubItemJoinType.None;
            action.UniqueID = Guid.NewGuid().ToString();

            var actionID = actionProvider.Insert(action);
        }

        private void WriteLogicHandler(int eventID)
        {
        }

        /// <summary>
        /// Stores an ObjectSetEventSettings trigger whose TypeName is the Shipment class name,
        /// inserted as an Event sub-item with the fixed listening id.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            var subItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            var objectSet = GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Events.ObjectSetEventSettings");

            var eventArgs = Activator.CreateInstance(objectSet);

            var setList = new List<ImportValues> { new ImportValues { Destination = "->TypeName", Value = "PriraVik.BusinessObjects.Shipping.Shipment", DestinationType = typeof(string) } };
            ObjectsToFields.SetFields(ref eventArgs, setList);

            var eventSubItem = new WizardEventSubItem();
            eventSubItem.ItemType = SubItemType.Event;
            eventSubItem.EventID = eventID;
            eventSubItem.Name = "Shipping: after shipment loaded";
            eventSubItem.UniqueID = ListeningID;
            eventSubItem.Item = eventArgs;
            eventSubItem.JoinType = SubItemJoinType.None;

            var id = subItemProvider.Insert(eventSubItem);
        }
    }
}
