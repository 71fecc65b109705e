#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Client.Infrastructure.Events;


using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;

#endregion

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// Link Plugin for when a field loses focus.
    /// </summary>
    /// <remarks>
    /// This integration item expects 1 field to exist on the screen with the name being supplied when this event is selected
    /// </remarks>
    public class LinkImportFullGroupAddress : IEventQuickCreate
    {
        #region Link Required Objects
        
        /// <summary>
        /// These are injected through the constructor and kept for the later calls to
        /// CreateEventMapping.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion


        /// <summary>
        /// This field name is written into the listener, the logic check and the action. All three
        /// must agree, or the event fires on one field and reads another.
        /// </summary>
        private string _ListeningFieldId = "PELVAVIO_LINK_INTEGRATION_ID"; 


        /// <summary>
        /// Constructor to implement the IEventQuickCreate interface
        /// </summary>
        /// <param name="eventaggregator">Prism event aggregator instance</param>
        /// <param name="container">Unity container instance</param>
        /// <param name="logger">Used to log messages to the log file</param>
        /// <param name="securityRegistry">User security permissions instance</param>
        public LinkImportFullGroupAddress(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Localized Description property
        /// </summary>
        public string Description
        {
            get
            {
                return "PELVAVIO Group Shipment Import on Integration ID lost cursor";
            }
        }

        /// <summary>
        /// Builds one complete wizard mapping for the given integration. It inserts the event, then
        /// adds a listener, a logic check and an action under that event's ID, and finally
        /// publishes a sub-mapping request. The event must be inserted first because every sub-item
        /// needs the ID that Insert returns.
        /// </summary>
        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType EditingEventTypeInstance = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider IntegrationWizardEventProviderInstance = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubProviderInstance = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // A new GUID is made on each call, so each mapping gets its own ID. This same value
            // goes to both the action and the payload so the wizard can pair them.
            string mappingUniqueID = Guid.NewGuid().ToString();

            // Create the Event
            WizardEvent w = new WizardEvent();

            // Notify each module that you are creating a new items.
            w.Events.Add(new ListeningEventItem() { EventDescription = "PELVAVIO Group Shipment Import from field `PELVAVIO Shipment Integration ID`" });
            w.IntegrationID = integrationParentID;

            // This is the database ID that every sub-item below is attached to.
            int eventID = IntegrationWizardEventProviderInstance.Insert(w);

            // create event listener
            WriteEventListener(eventID); // only adds to the <WizardEventSubItem> table, does not affect UI

            // Create Logic Handler
            WriteLogicHandler(eventID);

            // Create Action
            WriteAction(eventID, mappingUniqueID);

            // Create Event Mapping
            IntegrationWizardCreateNewSubMappingPayload p = new IntegrationWizardCreateNewSubMappingPayload();

            // The import is read into PELVAVIOIntegrationShipment objects.
            p.DataType = typeof(PELVAVIOIntegrationShipment);

            p.EventID = eventID;
            p.ImportExport = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Import;
            p.IntegrationID = integrationParentID;

            // The unique ID that we provide here matches to the "CallImportXXX" module we call in the action step.
            // This unique ID was provided in the next action performed and the integration wizard config UI looks up the 
            // item in the list of integration data providers
            p.UniqueMappingID = mappingUniqueID;

            // This is the key used when the wizard looks up the corresponding integration class in the list of installed modules
            p.IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP";  // must be unique for this integration type
            p.IntegrationTypeGuid = "PELVAVIO_FULL_GROUP_SHIPMENT_IMPORT"; // must match the value in the IntegrationBusinessObject itself

            p.Description = "PELVAVIO Group Shipment";

            // The payload is published instead of being inserted directly, so the wizard UI does
            // the mapping setup from this payload.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(p);
        }

        /// <summary>
        /// Adds the action step that calls the group shipment import with the watched field. The
        /// step is tied to the mapping by uniqueID.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            // call an integration module
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubProviderInstance = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // The action type is looked up by its full name at run time, so no compile-time
            // reference to that assembly is needed. Renaming that type on the other side breaks
            // this lookup.
            Type CallIntegrationModuleActionBase = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            object actionObj = Activator.CreateInstance(CallIntegrationModuleActionBase);

            List<ImportValues> l = new List<ImportValues>();
            // The "->Name" destinations are set on the created object by ObjectsToFields. The
            // import GUID must match IntegrationTypeGuid in CreateEventMapping.
            l.Add(new ImportValues() { Destination = "->DataField", Value = _ListeningFieldId });
            l.Add(new ImportValues() { Destination = "->ImportGUID", Value = "PELVAVIO_FULL_GROUP_SHIPMENT_IMPORT" });
            l.Add(new ImportValues() { Destination = "->UniqueMappingID", Value = uniqueID });
            ObjectsToFields.SetFields(ref actionObj, l);

            WizardEventSubItem wizardEventSubItem = new WizardEventSubItem();
            wizardEventSubItem.ItemType = SubItemType.Action;
            wizardEventSubItem.EventID = eventID;
            wizardEventSubItem.Item = actionObj;
            wizardEventSubItem.Name = "Call Integration: `PELVAVIO Group Shipment Import`";
            wizardEventSubItem.JoinType = SubItemJoinType.None;
            wizardEventSubItem.UniqueID = System.Guid.NewGuid().ToString();

            int actionItemID = IntegrationWizardEventSubProviderInstance.Insert(wizardEventSubItem);
        }

        /// <summary>
        /// Adds a single condition so the action runs only when the watched field is not empty.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubProviderInstance = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // This shouldhave only 1 condition to check for a potential value.
            List<LogicItem> logiclist = new List<LogicItem>();

            LogicItem l = new LogicItem();
            l.Column = new DataColumn();
            l.Column.Manipulations = new ManipulateData();
            l.Column.SourceColumnName = _ListeningFieldId;
            // Compares against the empty string, so a blank field does not trigger an import.
            l.ComparisonOperator = LogicComparisons.NotEqual;
            l.ComparisonValue = "";
            // The join operator has no effect while this list holds only one condition.
            l.JoinCondition = JoinOperation.And;
            l.UniqueID = System.Guid.NewGuid().ToString();

            logiclist.Add(l);

            WizardEventSubItem wizardEventSubItem = new WizardEventSubItem();
            wizardEventSubItem.ItemType = SubItemType.LogicHandler;
            wizardEventSubItem.EventID = eventID;
            wizardEventSubItem.Name = "Fire when not empty: `PELVAVIO Group Shipment Integration ID`";
            wizardEventSubItem.Item = logiclist;
            wizardEventSubItem.JoinType = SubItemJoinType.None;

            int logicItemID = IntegrationWizardEventSubProviderInstance.Insert(wizardEventSubItem);            
        }

        /// <summary>
        /// Write a wizard-event listener for the event that is going to occur.  
        /// </summary>
        /// <param name="eventID"></param>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubProviderInstance = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            Type esType = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");

            object esObj = Activator.CreateInstance(esType);

            // Decouple using assembly search instead of referencing the library directly
            List<ImportValues> l = new List<ImportValues>();

            // Use a GUI event first, since WPF may wrap events and making the Refect SRC code fail to find the event
            l.Add(new ImportValues() { Destination = @"Event->Description", Value = "Field Lost Cursor" });
            // This GUID picks the field-lost-focus event type. It must match the value the
            // listener module registers.
            l.Add(new ImportValues() { Destination = @"Event->EventGUID", Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015" });
            // The listener watches the same field that the logic check and the action read.
            l.Add(new ImportValues() { Destination = @"Field->FieldName", Value = _ListeningFieldId });

            ObjectsToFields.SetFields(ref esObj, l);

            WizardEventSubItem wizardEventSubItem = new WizardEventSubItem();
            wizardEventSubItem.ItemType = SubItemType.EventListener;  // The type of object we are adding
            wizardEventSubItem.EventID = eventID;                     // The ID of the event we are adding it to
            wizardEventSubItem.Name = "Field Lost Focus: `PELVAVIO Group Shipment Integration ID`";    // Description. This is stored in the database table, but does not affect the functionality
            // This is a fixed string, unlike the GUIDs used by the other sub-items, so every
            // mapping created here has the same listener UniqueID.
            wizardEventSubItem.UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845";                      // A unique number to combine with with the Wizard Event objects
            wizardEventSubItem.Item = esObj;                          // Instance of Event Listener that we are filling. Had to make this a local variable so we could use the ObjectsToFields control
            wizardEventSubItem.JoinType = SubItemJoinType.None;       // Join commands (None, AND, OR)

            int eventItemID = IntegrationWizardEventSubProviderInstance.Insert(wizardEventSubItem);
        }

    }
}
