/*
 * Adds to an existing integration an import mapping that, after a shipment is sent to the screen,
 * calls the package import when the integration package key field holds text. CreateEventMapping
 * inserts the WizardEvent, then writes three sub-items under its ID in this order: the listener, a
 * logic group testing the key field, and a CallIntegration action. The action and the published
 * sub-mapping share two values: the GUID in uniqueID, and the import key
 * "PELVAVIO_Shipping_Import_Packages", which is both the action's ImportGUID and the payload's
 * IntegrationTypeGuid. _ListeningFieldId names the field that both the logic test and the action
 * read.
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
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public class LinkImportPackages : IEventQuickCreate
    {
        #region Private Variables
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Used twice, as the source column of the logic test and as the action's DataField, so
        /// both work on the same field.
        /// </summary>
        string _ListeningFieldId = "PELVAVIO_INTEGRATION_PACKAGE_LOOKUP_KEY";
        #endregion

        #region Constructor
        public LinkImportPackages(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion
        
        #region IEventQuickCreate Members
        public string Description
        {
            get { return "PELVAVIO Package Import after Shipment Sent To Screen"; }
        }

        /// <summary>
        /// Create the ListeningEvent with its listener, logic and action items
        /// </summary>
        /// <param name="integrationParentID">This is the existing integration ID that this ListeningEvent will be added to</param>
        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType eventtype = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider eventprovider = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // One GUID per call, passed to WriteAction and also set as p.UniqueMappingID.
            string uniqueID = Guid.NewGuid().ToString();

            //Create the ListeningEvent
            WizardEvent we = new WizardEvent();
            we.Events.Add(new ListeningEventItem() { EventDescription = Resources.Link_Event_AFTER_SHIPMENT_SENT_TO_SCREEN });
            we.IntegrationID = integrationParentID;
            // Unlike the export quick-creates, this one also sets a Description on the
            // WizardEvent.
            we.Description = "Import Package using Integration Package Key";

            int eventmappingid = eventprovider.Insert(we);

            //write Listener item
            WriteEventListener(eventmappingid);
            //write Logic item
            WriteLogicHandler(eventmappingid);
            //Write CallIntegration action item
            WriteAction(eventmappingid, uniqueID);

            IntegrationWizardCreateNewSubMappingPayload p = new IntegrationWizardCreateNewSubMappingPayload();
            // Imported rows are PELVAVIOIntegrationPackage objects, and ImportExport is Import
            // rather than Export.
            p.DataType = typeof(PELVAVIOIntegrationPackage);
            p.EventID = eventmappingid;
            p.ImportExport = IntegrationImportExportType.Import;
            p.IntegrationID = integrationParentID;
            p.UniqueMappingID = uniqueID;
            p.IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP";
            // Must match integrationKey in WriteAction, which the action uses as its ImportGUID.
            p.IntegrationTypeGuid = "PELVAVIO_Shipping_Import_Packages";
            p.Description = "PELVAVIO Packages";
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(p);
        }

        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            //GET NEW OBJECT
            Type tType = GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            // CallIntegrationSettings is resolved by its full name, and Activator.CreateInstance
            // needs it to have a public parameterless constructor.
            object subObject = Activator.CreateInstance(tType);
            //INITIALIZE
            List<ImportValues> useValues = new List<ImportValues>();

            // Same literal as p.IntegrationTypeGuid in CreateEventMapping; changing one without
            // the other leaves the action naming a different import.
            string integrationKey = "PELVAVIO_Shipping_Import_Packages";
            //DATAFIELD
            useValues.Add(new ImportValues() { Destination = "->DataField", Value = _ListeningFieldId });
            //IMPORTGUID
            useValues.Add(new ImportValues() { Destination = "->ImportGUID", Value = integrationKey });
            //UNIQUEID
            useValues.Add(new ImportValues() { Destination = "->UniqueMappingID", Value = uniqueID });
            // Fills DataField, ImportGUID and UniqueMappingID; the export quick-creates set
            // IntegrationUniqueID on their SaveObject action instead.
            ObjectsToFields.SetFields(ref subObject, useValues);

            WizardEventSubItem item = new WizardEventSubItem();
            item.ItemType = SubItemType.Action;
            item.EventID = eventID;
            item.Item = subObject;
            item.Name = "Call Integration: `PELVAVIO Package Import`";
            item.JoinType = SubItemJoinType.None;
            item.UniqueID = Guid.NewGuid().ToString();

            int linkInID = subprovider.Insert(item);
        }

        /// <summary>
        /// Writes a LogicGroup sub-item holding a single condition on _ListeningFieldId.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            LogicItem li = new LogicItem();
            li.Column = new DataColumn();
            li.Column.Manipulations = new ManipulateData();
            li.Column.SourceColumnName = _ListeningFieldId;
            li.ComparisonOperator = LogicComparisons.NotEqual;
            // Not equal to the empty value: fires only when the field has text.
            li.ComparisonValue = string.Empty;
            // JoinCondition is None because the list holds a single condition with nothing to join
            // to.
            li.JoinCondition = JoinOperation.None;
            // Each logic item carries its own GUID.
            li.UniqueID = Guid.NewGuid().ToString();

            List<LogicItem> logicItems = new List<LogicItem>();
            logicItems.Add(li);

            WizardEventSubItem item = new WizardEventSubItem();
            item.ItemType = SubItemType.LogicGroup;
            item.EventID = eventID;
            item.Name = "Fire when not empty: `PELVAVIO Integration Package Key`";
            // Item holds the list of conditions, not a single settings object as the listener and
            // action items do.
            item.Item = logicItems;
            item.JoinType = SubItemJoinType.None;

            int logicHandlerID = subprovider.Insert(item);
        }

        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            Type eventSettingType = typeof(PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterShipShipmentLinkEventSetting);
            // Created with Activator.CreateInstance from a compile-time typeof, which yields a new
            // instance just as a direct constructor call would.
            object eventSetting = Activator.CreateInstance(eventSettingType);

            WizardEventSubItem item = new WizardEventSubItem();
            item.ItemType = SubItemType.Event;
            item.EventID = eventID;
            item.Name = Resources.Link_Event_AFTER_SHIPMENT_SENT_TO_SCREEN;
            // Equals LinkEvents.AFTER_SHIPMENT_SENT_TO_SCREEN, written as a literal.
            item.UniqueID = "PELVAVIO_AFTER_SHIPMENT_SENT_TO_SCREEN";
            item.Item = eventSetting;
            item.JoinType = SubItemJoinType.None;

            int eveSetID = subprovider.Insert(item);
        }
        #endregion
    }
}
