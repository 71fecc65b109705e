/*
 * Sets up, for one integration, a wizard event that runs the PELVAVIO shipment import when the
 * integration ID field loses focus. CreateEventMapping first inserts the parent WizardEvent to get
 * its ID. It then attaches three sub-items to that ID through the sub-item provider: a field
 * listener, a not-empty condition and an action that calls the integration. Last, it publishes a
 * payload that asks for a matching import sub-mapping. The action and the payload share one
 * generated unique ID, and each sub-item refers to the field named in _ListeningFieldId.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.Translation;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public class LinkImportQuickCreate : IEventQuickCreate
    {
        /// <summary>
        /// Field ID that the listener watches, the condition tests and the action receives as its
        /// DataField. RegisterIntegrations uses the same string as ListeningFieldEventName, so the
        /// two must change together.
        /// </summary>
        private string _ListeningFieldId = "PELVAVIO_LINK_INTEGRATION_ID";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The constructor only stores its dependencies. The providers are resolved from _Container
        /// each time they are needed, not held here.
        /// </summary>
        public LinkImportQuickCreate(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Fixed display text for this quick-create option; nothing in this class reads it.
        /// </summary>
        public string Description
        {
            get { return "PELVAVIO Shipment Import on Integration ID lost cursor"; }
        }

        /// <summary>
        /// integrationParentID is the integration that owns both the new event and the sub-mapping.
        /// The parent event must be inserted first, because each Write method and the payload need
        /// the eventId that Insert returns.
        /// </summary>
        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType eventDocument = _Container.Resolve<IEditingEventType>();
            var eventMapper = _Container.Resolve<IIntegrationWizardEventProvider>();
            var eventDataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            // Generated once and used twice, as the action's UniqueMappingID and as the payload's
            // UniqueMappingID, which links the called integration to the sub-mapping the payload
            // creates.
            var uniqueId = Guid.NewGuid().ToString();

            WizardEvent w = new WizardEvent() { };
            // The event carries only a description item here; its trigger, condition and action
            // are added below as separate sub-items keyed by eventId.
            w.Events.Add(
                new ListeningEventItem()
                    { EventDescription = "PELVAVIO Shipment Import from field `PELVAVIO Shipment Integration ID`" });

            w.IntegrationID = integrationParentID;
            var eventId = eventMapper.Insert(w);

            WriteEventListener(eventId);
            WriteLogicHandler(eventId);
            WriteAction(eventId, uniqueId);

            // The ImportGUID and grouping ID must match the "PELVAVIO_Shipping_Import"
            // registration in RegisterIntegrations.
            var payload = new IntegrationWizardCreateNewSubMappingPayload()
            {
                DataType = typeof (PELVAVIO.Shipping.BusinessObjects.PELVAVIOIntegrationShipment),
                EventID = eventId,
                ImportExport = IntegrationImportExportType.Import,
                IntegrationID = integrationParentID,
                UniqueMappingID = uniqueId,
                IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP",
                IntegrationTypeGuid = "PELVAVIO_Shipping_Import",
                Description = "PELVAVIO Shipment"
            };

            // Sub-mapping creation is handed to the subscribers of this Prism event, and this
            // method gets no result back from it.
            this._EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(payload);
        }

        #region Write Items
        /// <summary>
        /// Builds the action's settings object from a type name through reflection, then fills it
        /// through ObjectsToFields.SetFields. Each ImportValues pair sets the member named by its
        /// Destination path to its Value. The ImportGUID value must equal the IntegrationGUID
        /// registered for the single shipment import.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            var eventDataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            Type t = GetTypes.ReturnType(
                "PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            // Activator.CreateInstance needs a public parameterless constructor on the resolved
            // type. The object is passed by ref because SetFields takes it that way.
            var data = Activator.CreateInstance(t);

            List<ImportValues> importSettings = new List<ImportValues>();
            importSettings.Add(new ImportValues()
            { Destination = "->DataField", Value = _ListeningFieldId });
            importSettings.Add(new ImportValues() { Destination = "->ImportGUID", Value = "PELVAVIO_Shipping_Import" });
            importSettings.Add(new ImportValues() { Destination = "->UniqueMappingID", Value = uniqueID });

            ObjectsToFields.SetFields(ref data, importSettings);

            // The action gets a fresh UniqueID on each call, and JoinType And combines it with the
            // event's other sub-items.
            WizardEventSubItem sub = new WizardEventSubItem()
            {
                ItemType = SubItemType.Action,
                EventID = eventID,
                Item = data,
                Name = "Call Integration: `PELVAVIO Shipment Import`",
                JoinType = SubItemJoinType.And,
                UniqueID = Guid.NewGuid().ToString()
            };

            var id = eventDataProvider.Insert(sub);
        }

        /// <summary>
        /// Writes the condition as a one-element list of LogicItem. It compares the listening
        /// column, with a default ManipulateData, against the empty string using NotEqual. This
        /// sub-item sets no UniqueID of its own; only the LogicItem inside it gets a fresh GUID.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            var eventDataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // fire event only when the ID is not empty.
            var logicItem = new LogicItem()
            {
                Column = new DataColumn()
                {
                    Manipulations = new ManipulateData(),
                    SourceColumnName = _ListeningFieldId
                },
                ComparisonOperator = LogicComparisons.NotEqual,
                ComparisonValue = "",
                JoinCondition = JoinOperation.And,
                UniqueID = Guid.NewGuid().ToString()
            };
            List<LogicItem> logicCollection = new List<LogicItem>();
            logicCollection.Add(logicItem);

            var sub = new WizardEventSubItem()
            {
                ItemType = SubItemType.LogicHandler,
                EventID = eventID,
                Name = "Fire when not empty: `" + "PELVAVIO Shipment Integration ID" + "`",
                Item = logicCollection,
                JoinType = SubItemJoinType.And
            };

            var id = eventDataProvider.Insert(sub);
        }

        /// <summary>
        /// Writes the trigger: a field-lost-focus event bound to _ListeningFieldId, using the event
        /// GUID string exactly as given. Unlike the action, its UniqueID is a fixed literal, so
        /// every event this class creates carries the same listener UniqueID.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            var eventDataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            Type t = GetTypes.ReturnType(
                "PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");
            var data = Activator.CreateInstance(t);

            List<ImportValues> importSettings = new List<ImportValues>();
            importSettings.Add(new ImportValues() { Destination = "Event->Description", Value = "Field Lost Cursor" });
            importSettings.Add(new ImportValues()
            { Destination = "Event->EventGUID", Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015" });
            importSettings.Add(new ImportValues()
            { Destination = "Field->FieldName", Value = _ListeningFieldId});

            ObjectsToFields.SetFields(ref data, importSettings);

            WizardEventSubItem sub = new WizardEventSubItem()
            {
                ItemType = SubItemType.Event,
                EventID = eventID,
                Name = "Field Lost Focus: `" + "PELVAVIO Shipment Integration ID" + "`",
                UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845",
                Item = data,
                JoinType = SubItemJoinType.And
            };

            var id = eventDataProvider.Insert(sub);
        }
        #endregion 
    }
}
