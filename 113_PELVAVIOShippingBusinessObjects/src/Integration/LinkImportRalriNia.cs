/*
 * Writes one complete wizard event to the integration's stored configuration in a single call. The
 * configuration has a listener for the after-shipment-sent-to-screen link event, a rule that fires
 * only when the RalriNia lookup field has a value, and an action that calls the group address
 * import. It then publishes a request for a matching LinkGroupAddress import mapping. The parent
 * event is inserted first because every sub-item is stored against its ID. One GUID made in
 * CreateEventMapping is given to both the action and the published mapping, which links the two.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Languages.Resources;
using System.Collections.Generic;
using PriraVik.DataHelper.ImportTemplate;
using PELVAVIO.Shipping.BusinessObjects.LinkEvents;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// Quick-create event mapping for the Integration Wizard
    /// </summary>
    public class LinkImportRalriNia : IEventQuickCreate
    {
        /// <summary>
        /// IEventAggregator object that will be used to publish/subscribe events
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolved from Unity Container
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// Variable representing the global logger
        /// </summary>
        private ILogger _Logger;
        /// <summary>
        /// Represents security access object for resolving operations and actions available to a user
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;


        /// <summary>
        /// A simple description of the quick-create mapping
        /// </summary>
        public string Description
        {
            // Returns the same fixed text for every instance.
            get
            {
                return "PELVAVIO RalriNia Addresses Import after Shipment Sent To Screen";
            }
        }

        /// <summary>
        /// Serves both as the logic rule's source column and as the action's DataField, so the rule
        /// tests the same field the action takes its key from.
        /// </summary>
        private string _ListeningFieldId = "PELVAVIO_INTEGRATION_RALRINIA_LOOKUP_KEY";

        /// <summary>
        /// Plugin Entry Point
        /// </summary>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public LinkImportRalriNia(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }


        /// <summary>
        /// Method called by the service to write out new maping
        /// </summary>
        /// <param name="integrationParentID">Parent integration mapping ID</param>
        public void CreateEventMapping(int integrationParentID)
        {
       
            IEditingEventType dialog = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider wp = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider wp2 = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            // Generated once per call and given to both the action's UniqueMappingID and the
            // payload's UniqueMappingID, which pairs the action with the new mapping. Calling the
            // method again creates another event with its own pair.
            string UniqueID = System.Guid.NewGuid().ToString();


            // Insert new Wizard/Event Template
            WizardEvent w = new WizardEvent();
            // The parent event names the event it listens to by resource text, the same text the
            // listener item below uses as its name.
            w.Events.Add(new ListeningEventItem() { EventDescription = Resources.Link_Event_AFTER_SHIPMENT_SENT_TO_SCREEN });
            w.IntegrationID = integrationParentID;
            w.Description = "Import RalriNia Addresses using Integration RalriNia/Group Key";
            // Insert returns the new event's ID, and each helper below stores its sub-item against
            // that ID.
            int eventParentID = wp.Insert(w);

            // Each helper resolves its own sub-item provider and inserts one item under
            // eventParentID, in the order listener, logic handler, action.
            WriteEventListener(eventParentID);
            WriteLogicHandler(eventParentID);
            WriteAction(eventParentID, UniqueID);

            IntegrationWizardCreateNewSubMappingPayload p = new IntegrationWizardCreateNewSubMappingPayload();
            // The data type whose fields the published import mapping targets.
            p.DataType = typeof(LinkGroupAddress);
            p.EventID = eventParentID;
            p.ImportExport = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Import;
            p.IntegrationID = integrationParentID;
            p.UniqueMappingID = UniqueID;
            // IntegrationTypeGuid is the same constant WriteAction stores as ImportGUID, so the
            // mapping and the action refer to one import type.
            p.IntegrationGroupingID = CONSTANTS.GROUPING_ID;
            p.IntegrationTypeGuid = CONSTANTS.GROUP_ADDRESS_IMPORT;
            p.Description = "PELVAVIO RalriNia/Group Addresses";

            //Publish event to add the datatype mapping
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(p);

        }

        /// <summary>
        /// Builds the action item that runs the group address import when the rule passes.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider wp2 =  _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
           
            // The action type is found by its full name at run time. If that lookup yields null,
            // Activator.CreateInstance throws ArgumentNullException. In that case the event,
            // listener and logic handler are already inserted, but no action is saved.
            System.Type t = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            object actionInstance = System.Activator.CreateInstance(t);

            //Sets the field values
            List<ImportValues> values = new List<ImportValues>();
            // Each ImportValues pairs a destination with a value that SetFields applies to the
            // action: the field to read, the import type and the mapping ID shared with the
            // payload.
            values.Add(new ImportValues() { Destination = "->DataField", Value = _ListeningFieldId });
            values.Add(new ImportValues() { Destination = "->ImportGUID", Value = CONSTANTS.GROUP_ADDRESS_IMPORT });
            values.Add(new ImportValues() { Destination = "->UniqueMappingID", Value = uniqueID });

            // Passed by ref, so SetFields may replace actionInstance, and the item saved below
            // holds whatever object it ends with.
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref actionInstance, values);


            //Finally, save the action item against the event for the WIZARD
            WizardEventSubItem newItem5 = new WizardEventSubItem();
            newItem5.ItemType = SubItemType.Action;
            newItem5.EventID = eventID;
            newItem5.Item = actionInstance;
            newItem5.Name = "Call Integration: `PELVAVIO RalriNia Group Import`";
            newItem5.JoinType = SubItemJoinType.Binary;
            // Gets a fresh GUID on every call, unlike the listener item, whose UniqueID is fixed.
            newItem5.UniqueID = System.Guid.NewGuid().ToString();
            int id5 = wp2.Insert(newItem5);
        }
        /// <summary>
        /// Builds a handler with a single rule on the listening field.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            IIntegrationWizardEventSubItemProvider wp2 = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            LogicItem newLogicItem = new PriraVik.DataHelper.Translation.LogicItem();
            // An empty DataColumn and ManipulateData are created so the rule has a column to name;
            // no manipulation of the value is configured.
            newLogicItem.Column = new DataColumn();
            newLogicItem.Column.Manipulations = new ManipulateData();

            //Column Tag
            newLogicItem.Column.SourceColumnName = _ListeningFieldId;

            // Not equal to the empty string: the rule fires only when the field is not empty.
            newLogicItem.ComparisonOperator = LogicComparisons.NotEqual;
            newLogicItem.ComparisonValue = "";
            // The rule's join condition is And, and this list holds only one rule.
            newLogicItem.JoinCondition = JoinOperation.And;
            newLogicItem.UniqueID = System.Guid.NewGuid().ToString();

            List<LogicItem> logicItems = new List<LogicItem>();
            logicItems.Add(newLogicItem);

            WizardEventSubItem newItem3 = new WizardEventSubItem();
            newItem3.ItemType = SubItemType.LogicHandler;
            newItem3.EventID = eventID;
            newItem3.Name = "Fire when not empty: `PELVAVIO Integration RalriNia Group Key`";
            // The handler's Item is the whole list of rules, not a single LogicItem.
            newItem3.Item = logicItems;
            newItem3.JoinType = SubItemJoinType.Binary;
            int id3 = wp2.Insert(newItem3);
        }
        /// <summary>
        /// Stores a default-constructed AfterShipShipmentLinkEventSetting as the listener, so the
        /// event reacts to that link event with default settings.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider wp2 = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
      
            System.Type t = typeof(AfterShipShipmentLinkEventSetting);
            object obj = System.Activator.CreateInstance(t);

            WizardEventSubItem newItem2 = new WizardEventSubItem();
            newItem2.ItemType = SubItemType.EventTypeListener;
            newItem2.EventID = eventID;
            newItem2.Name = Resources.Link_Event_AFTER_SHIPMENT_SENT_TO_SCREEN;
            // Every mapping this class creates gets a listener with this same fixed ID, whereas
            // each action gets a new GUID.
            newItem2.UniqueID = "PELVAVIO_AFTER_SHIPMENT_SENT_TO_SCREEN";
            newItem2.Item = obj;
            newItem2.JoinType = SubItemJoinType.Binary;
            int id2 = wp2.Insert(newItem2);
        }


    }
}
