/*
 * Builds, in one call, a stored integration-wizard event that reacts to the shipping screen being
 * cleared by calling another integration, then asks for a matching Shipment import sub-mapping.
 * CreateEventMapping inserts a parent WizardEvent to get its id. WriteEventListener and
 * WriteAction then each insert a sub-item under that id: first the trigger, then the action. One
 * GUID generated per call goes into both the action's settings and the sub-mapping request
 * published at the end, so the called integration and the new mapping carry the same identifier.
 * The parent must be inserted first because both sub-items need the id it returns.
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

    public class AfterClearIntegrationLookup : IEventQuickCreate
    {
        /// <summary>
        /// ShippingGUID is written into the action's ImportGUID and sent as the sub-mapping's
        /// integration type, while ShippingGroupingID is used only as the sub-mapping's grouping
        /// id.
        /// </summary>
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";
        public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private string _ListeningFieldId = "";

        /// <summary>
        /// Dependencies are stored as given; the data providers that write records are resolved
        /// from the container on each call instead of being kept here.
        /// </summary>
        public AfterClearIntegrationLookup(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Description => "Shipment Import Call Integration Lookup on Clear";

        /// <summary>
        /// integrationParentID ties the new event to an existing integration; every call inserts a
        /// fresh event and fresh sub-items, so two calls for the same integration produce two
        /// separate mappings.
        /// </summary>
        public void CreateEventMapping(int integrationParentID)
        {
            var editEventProvider = _Container.Resolve<IEditingEventType>();
            var eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
            var eventSubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // This value links the action written below with the sub-mapping payload, so both must
            // receive the same string.
            var uniqueID = Guid.NewGuid().ToString();

            var wizardEvent = new WizardEvent();
            wizardEvent.Events.Add(new ListeningEventItem { EventDescription = "Shipment Import Call Integration Lookup on Clear" });
            wizardEvent.IntegrationID = integrationParentID;

            var eventID = eventProvider.Insert(wizardEvent);

            // The listener is inserted before the action, so the sub-items are stored in
            // trigger-then-action order under eventID.
            WriteEventListener(eventID);
            WriteAction(eventID, uniqueID);

            // Published only after the records exist, so a subscriber can open a Shipment import
            // sub-mapping bound to eventID and to the same UniqueMappingID as the action.
            var payload = new IntegrationWizardCreateNewSubMappingPayload();
            payload.DataType = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Shipment");
            payload.EventID = eventID;
            payload.ImportExport = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Import;
            payload.IntegrationID = integrationParentID;
            payload.UniqueMappingID = uniqueID;
            payload.IntegrationGroupingID = ShippingGroupingID;
            payload.IntegrationTypeGuid = ShippingGUID;
            payload.Description = "Shipment";

            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(payload);
        }

        /// <summary>
        /// The action settings type is looked up by full name at run time, created with Activator,
        /// filled through ObjectsToFields path strings and inserted as an Action sub-item.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            var actionProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            var customLookup = GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");

            var customLookupObject = Activator.CreateInstance(customLookup);

            // DataField receives an empty value, ImportGUID names the shipping integration type
            // and UniqueMappingID matches the sub-mapping published by CreateEventMapping.
            var customLookupSetList = new List<ImportValues> { new ImportValues { Destination = "->DataField", Value = "" }, new ImportValues { Destination = "->ImportGUID", Value = ShippingGUID }, new ImportValues { Destination = "->UniqueMappingID", Value = uniqueID } };
            ObjectsToFields.SetFields(ref customLookupObject, customLookupSetList);

            var action = new WizardEventSubItem();
            action.ItemType = SubItemType.Action;
            action.EventID = eventID;
            action.Item = customLookupObject;
            action.Name = "Call Integration: `Shipping Import`";
            action.JoinType = SubItemJoinType.None;
            // Each sub-item gets its own new GUID, separate from the mapping id passed in.
            action.UniqueID = Guid.NewGuid().ToString();

            var actionID = actionProvider.Insert(action);
        }

        private void WriteLogicHandler(int eventID)
        {
        }

        /// <summary>
        /// Writes the trigger as a default AfterClearScreenSettings instance, with none of its
        /// fields set, stored as an Event sub-item.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            var subItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            var objectSet = GetTypes.ReturnType("PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events.AfterClearScreenSettings");

            var eventArgs = Activator.CreateInstance(objectSet);

            var setList = new List<ImportValues> { };

            var eventSubItem = new WizardEventSubItem();
            eventSubItem.ItemType = SubItemType.Event;
            eventSubItem.EventID = eventID;
            eventSubItem.Name = "Ship Screen Cleared";
            // The listener id is a fixed string rather than a generated GUID, so every mapping
            // created here carries the same listening identifier.
            eventSubItem.UniqueID = "Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313";
            eventSubItem.Item = eventArgs;
            eventSubItem.JoinType = SubItemJoinType.None;

            var id = subItemProvider.Insert(eventSubItem);
        }
    }
}
