/*
 * Creates a stored wizard event that, after a Shipment is loaded, reads the scale and writes the
 * result into the package weight text box. CreateEventMapping inserts the parent WizardEvent to
 * obtain its id, writes the listener and then the action under that id, and finally publishes
 * IntegrationReloadList. The trigger is identical to the one in AfterShipmentLookupFocusWeight:
 * ObjectSetEventSettings for the Shipment type with the same fixed listening id. Only the action
 * differs, being a single ReadScaleSetFieldAction object instead of a list of field actions.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    using System;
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

    public class AfterShipmentLookupReadWeight : IEventQuickCreate
    {
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";

        private const string ListeningID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public AfterShipmentLookupReadWeight(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Description => "After Shipment Import Read Scale";

        /// <summary>
        /// The parent must be inserted before WriteEventListener and WriteAction, since both stamp
        /// their sub-item with the eventID it returns.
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

        private void WriteAction(int eventID, string uniqueID)
        {
            var actionProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // The scale action type is resolved by full name and created with Activator, then
            // configured only through ObjectsToFields.
            var setWeightType = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.ReadScaleSetFieldAction");

            var setWeightObject = Activator.CreateInstance(setWeightType);

            // Field->FieldName and Field->FieldType use a two-step path to fill members of the
            // Field member, naming the package weight text box; ReportScaleErrors is given as the
            // text "true" with bool as its destination type.
            var setList = new List<ImportValues> {
                new ImportValues { Destination = "->Field->FieldName", Value = "Shipping_Shipment_PackageWeight", DestinationType = typeof(string) },
                new ImportValues { Destination = "->Field->FieldType", Value = "TextBox", DestinationType = typeof(string) },
                new ImportValues { Destination = "->ReportScaleErrors", Value = "true", DestinationType = typeof(bool) }
            };

            ObjectsToFields.SetFields(ref setWeightObject, setList);

            var action = new WizardEventSubItem();
            action.ItemType = SubItemType.Action;
            action.EventID = eventID;

            action.Item = setWeightObject;
            action.Name = "Read Scale Set To: `Shipping Package Weight`";
            action.JoinType = SubItemJoinType.None;
            // A new GUID per call gives the action its own identity, while the listener keeps the
            // shared fixed id.
            action.UniqueID = Guid.NewGuid().ToString();

            var actionID = actionProvider.Insert(action);
        }

        private void WriteLogicHandler(int eventID)
        {
        }

        /// <summary>
        /// Stores an ObjectSetEventSettings trigger with TypeName set to the Shipment class name,
        /// under the same name and listening id as the focus-weight event.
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
