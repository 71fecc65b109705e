/*
 * Sets up a returns import that runs when a watched form field loses focus. CreateEventMapping
 * inserts one wizard event and then adds three sub-items under its ID: a field-lost-focus
 * listener, a logic condition on the same field, and a call-integration action. It then publishes
 * an import sub-mapping payload. The field name, the ReturnsGUID constant and one generated GUID
 * string are each written into more than one place, which is how the listener, condition, action
 * and mapping refer to one another.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    public class ReturnImport : IEventQuickCreate
    {
        /// <summary>
        /// Used both as the action's ImportGUID and as the payload's IntegrationTypeGuid, so the
        /// two always share this value.
        /// </summary>
        public const string ReturnsGUID = "RETURNS-4E8D-8F1F-4AF9AF969664";
        public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// The watched field name: the listener's FieldName, the logic's SourceColumnName and the
        /// action's DataField all read it, so the three stay in step.
        /// </summary>
        private string _ListeningFieldId = "Returns_IntegrationID";

        public ReturnImport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
        IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Fixed label this quick-create exposes through IEventQuickCreate.
        /// </summary>
        public string Description { get { return "Return Import on Integration ID lost cursor"; } }

        public void CreateEventMapping(int integrationParentID)
        {
            var ewport = _Container.Resolve<IEditingEventType>();
            var ewprov = _Container.Resolve<IIntegrationWizardEventProvider>();
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // Shared by the action's UniqueMappingID and the payload's UniqueMappingID; a new
            // value is generated on each call.
            var UniqueID = Guid.NewGuid().ToString();

            WizardEvent ewek = new WizardEvent();

            ewek.Events.Add(new ListeningEventItem() { EventDescription = "Shipping Import from field `Shipping Integration ID`" });


            ewek.IntegrationID = integrationParentID;


            // The inserted event ID is needed by every sub-item, so the event is inserted first.
            int ewid = ewprov.Insert(ewek);

            WriteEventListener(ewid);
            WriteLogicHandler(ewid);
            WriteAction(ewid, UniqueID);

            var payload = new IntegrationWizardCreateNewSubMappingPayload();

            // The data type is looked up by its full name rather than referenced with typeof.
            payload.DataType = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Returns");

            payload.EventID = ewid;
            // Import direction, unlike the export mappings built by Rerate and ShipmentDelete.
            payload.ImportExport = IntegrationImportExportType.Import;
            payload.IntegrationID = integrationParentID;
            payload.UniqueMappingID = UniqueID;
            payload.IntegrationGroupingID = ShippingGroupingID;
            payload.IntegrationTypeGuid = ReturnsGUID;
            payload.Description = "Shipment";
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(payload);




        }

        /// <summary>
        /// Adds a call-integration action. Its settings type is created by name and filled through
        /// SetFields with the field to read, the import GUID and the mapping ID.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            //Call Integration
            var type = GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");//call integration

            var _item = Activator.CreateInstance(type);
            var replacements = new List<ImportValues>();
            replacements.Add(new ImportValues()
            {
                Destination = "->DataField",
                Value = _ListeningFieldId,
            });
            replacements.Add(new ImportValues()
            {
                Destination = "->ImportGUID",
                Value = ReturnsGUID,
            });
            replacements.Add(new ImportValues()
            {
                Destination = "->UniqueMappingID",
                Value = uniqueID,
            });
            // Each ImportValues entry targets one destination on the created object; the three
            // values here match the listener field, the payload type GUID and the payload mapping
            // ID.
            ObjectsToFields.SetFields(ref _item, replacements);

            WizardEventSubItem callid = new WizardEventSubItem();

            callid.ItemType = SubItemType.Action;
            callid.EventID = eventID;
            callid.Item = _item;
            callid.Name = "Call Integration: `Return Import`";//event description
            callid.JoinType = SubItemJoinType.And;
            callid.UniqueID = Guid.NewGuid().ToString();
            int iid = ewsiprov.Insert(callid);


        }

        /// <summary>
        /// Builds a one-item condition list on the watched field, using NotEqual against an empty
        /// ComparisonValue; the sub-item name reads this as firing only when the field has a value.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            LogicItem logic = new LogicItem();

            logic.Column = new DataColumn();
            logic.Column.Manipulations = new ManipulateData();

            logic.Column.SourceColumnName = _ListeningFieldId;//returns integration id
            logic.ComparisonOperator = LogicComparisons.NotEqual;
            logic.ComparisonValue = "";
            logic.JoinCondition = JoinOperation.And;
            logic.UniqueID = Guid.NewGuid().ToString();

            var logics = new List<LogicItem>();
            logics.Add(logic);


            WizardEventSubItem logid = new WizardEventSubItem();

            logid.ItemType = SubItemType.Logic;
            logid.EventID = eventID;
            logid.Name = "Fire when not empty: `Shipping Integration ID`";//event description
            // Item holds the whole list rather than a single LogicItem, so more conditions could
            // be joined to the same sub-item.
            logid.Item = logics;
            logid.JoinType = SubItemJoinType.And;
            int logcid = ewsiprov.Insert(logid);



        }

        /// <summary>
        /// Creates the field listener settings by type name and uses SetFields to set its event
        /// description, its event GUID string and the watched field name. It then stores the result
        /// under a fixed UniqueID.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();


            var type = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");
            var _item = Activator.CreateInstance(type);
            var replacements = new List<ImportValues>();
            replacements.Add(new ImportValues()
            {
                Destination = "Event->Description",
                Value = "Field Lost Cursor",
            });
            replacements.Add(new ImportValues()
            {
                Destination = "Event->EventGUID",
                Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015",
            });
            // FieldName comes from _ListeningFieldId, the same field the logic and action use.
            replacements.Add(new ImportValues()
            {
                Destination = "Field->FieldName",
                Value = _ListeningFieldId,
            });


            ObjectsToFields.SetFields(ref _item, replacements);


            WizardEventSubItem addpackage = new WizardEventSubItem();

            addpackage.ItemType = SubItemType.Event;
            addpackage.EventID = eventID;
            addpackage.Name = "Field Lost Focus: `Returns Integration ID`";//event description
            addpackage.UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845";
            addpackage.Item = _item;
            addpackage.JoinType = SubItemJoinType.And;
            int wzid = ewsiprov.Insert(addpackage);

        }
    }
}
