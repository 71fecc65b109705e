using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    /// <summary>
    /// This class will create a pre-mapped event so the user only really has to turn on the integration. It handles linking the action, event, and logic.
    /// </summary>
    public class LTLShippingImport : PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate
    {
        /// <summary>
        /// this is the single POINT of truth for the shipping GUID
        /// </summary>
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";
        /// <summary>
        /// this is the single POINT of truth for the shipping Grouping ID
        /// </summary>
        public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

        private Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        private global::Unity.IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        #region Constructor
        /// <summary>
        /// The field ID that is listened to, tested by the logic step and passed to the action, so
        /// all three sub items refer to the same field.
        /// </summary>
        private const string _ListeningFieldId = "Shipping_IntegrationID_LTL";

        public LTLShippingImport(Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator,
            global::Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }
        #endregion
        public string Description
        {
            get { return "Shipment Import on Freight Integration ID lost cursor"; }
        }

        /// <summary>
        /// Inserts the event first because its returned ID ties the trigger, logic and action rows
        /// to it; the mapping record is published last so it can carry that ID.
        /// </summary>
        public void CreateEventMapping(int integrationParentID)
        {
            PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType EditingEvent = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider theEventProvider = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider>(_Container, new global::Unity.Resolution.ResolverOverride[0]); ;
            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider ItemProvider = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>(_Container, new global::Unity.Resolution.ResolverOverride[0]);


            // One mapping ID is shared by the action and the published mapping record, so the
            // action can find the mapping created here.
            string uniqueMapID = System.Guid.NewGuid().ToString();

            // create the event
            PriraVik.Client.Infrastructure.IntegrationWizard.WizardEvent we = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEvent();
            we.Events.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.ListeningEventItem { EventDescription = "Shipping Import from field `Shipping Freight Integration ID`" });
            we.IntegrationID = integrationParentID;

            // The parent event must exist before any sub item, since each sub item stores this
            // returned ID as its EventID.
            int eventID = theEventProvider.Insert(we);

            //create the event part field listener
            this.WriteEventListener(eventID);

            //create the logic 
            this.WriteLogicHandler(eventID);
            
            //create the action
            this.WriteAction(eventID, uniqueMapID);


            //create the mapping event record
            PriraVik.Client.Infrastructure.Events.IntegrationWizardCreateNewSubMappingPayload MappingRecord = new Client.Infrastructure.Events.IntegrationWizardCreateNewSubMappingPayload();

            // The shipment type is looked up by name at run time, so renaming that class breaks
            // the mapping without a compile error.
            MappingRecord.DataType = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Shipment");
            MappingRecord.EventID = eventID;
            MappingRecord.ImportExport = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.ImportIntoPriraVikApplication;
            MappingRecord.IntegrationID = integrationParentID;
            MappingRecord.UniqueMappingID = uniqueMapID;
            // These come from the shared constants so the action's ImportGUID and the mapping
            // record always agree.
            MappingRecord.IntegrationGroupingID = ShippingGroupingID;
            MappingRecord.IntegrationTypeGuid = ShippingGUID;
            MappingRecord.Description = "Shipment";
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.IntegrationWizardCreateNewSubMappingEvent>().Publish(MappingRecord);

        }

        /// <summary>
        /// creates the action object and writes to the database
        /// </summary>
        /// <param name="eventID">the parent event id</param>
        /// <param name="uniqueID">the unique id to write the mapping out as</param>
        private void WriteAction(int eventID,string uniqueID)
        {
            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider ItemProvider = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
            
            //create the integration calling action item
            Type ActionIntegrationCall = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            // The action type is created by name through reflection, so its assembly must be
            // loadable when the wizard runs.
            object setupAction = Activator.CreateInstance(ActionIntegrationCall);

            //populate the fields so it is configured. in future edits this will populate itself when opened in the appropriate editor
            List<PriraVik.DataHelper.ImportTemplate.ImportValues> fields = new List<PriraVik.DataHelper.ImportTemplate.ImportValues>();
            // The "->" destinations address properties of the created action object; a name that
            // no longer matches that object leaves the setting unset.
            fields.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->DataField", Value = _ListeningFieldId });
            fields.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->ImportGUID", Value = ShippingGUID });
            fields.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->UniqueMappingID", Value = uniqueID });

            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref setupAction, fields);

            PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem WE = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();

            // Action rows run after the trigger and logic rows on the same event.
            WE.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action;
            WE.EventID = eventID;
            WE.Item = setupAction;
            WE.Name = "Call Integration: `Shipping Import`";
            WE.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.And;
            WE.UniqueID = System.Guid.NewGuid().ToString();


            int id = ItemProvider.Insert(WE);
        }

        /// <summary>
        /// creates the logic object to write in the database
        /// </summary>
        /// <param name="eventID">the event parent ID to tie the logic to</param>
        private void WriteLogicHandler(int eventID)
        {
            // Builds a single NotEmpty test on the listened field, so the import only fires when
            // the field holds a value.
            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider ItemProvider = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>(_Container, new global::Unity.Resolution.ResolverOverride[0]);

            //will create the logic which will include NOT EMPTY - [Field] == _ListeningFieldId
            PriraVik.DataHelper.Translation.LogicItem logicitem = new PriraVik.DataHelper.Translation.LogicItem();
            logicitem.Column = new PriraVik.DataHelper.Translation.DataColumn();
            logicitem.Column.Manipulations = new PriraVik.DataHelper.Translation.ManipulateData();
            logicitem.Column.SourceColumnName = _ListeningFieldId;
            logicitem.ComparisonOperator = PriraVik.DataHelper.Translation.LogicComparisons.NotEqual;
            // NotEmpty does not compare against a value, so the comparison value stays blank.
            logicitem.ComparisonValue = "";
            logicitem.JoinCondition = PriraVik.DataHelper.Translation.JoinOperation.AND;
            logicitem.UniqueID = System.Guid.NewGuid().ToString();

            List<PriraVik.DataHelper.Translation.LogicItem> logiclist = new List<PriraVik.DataHelper.Translation.LogicItem>();
            logiclist.Add(logicitem);

            PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem WE = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();

            // Unlike the action, this row gets no UniqueID of its own.
            WE.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Logic;
            WE.EventID = eventID;
            WE.Name = "Fire when not empty: `Shipping Integration ID`";
            WE.Item = logiclist;
            WE.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.And;

            int id = ItemProvider.Insert(WE);

        }

        /// <summary>
        /// create the event that has the event part for listening to the given field and write it to the database
        /// </summary>
        /// <param name="eventID">the event parent to attach the event part</param>
        private void WriteEventListener(int eventID)
        {
            PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider ItemProvider = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
            
            //create the event class 
            Type FieldListenerSettings = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");
            //initialize it as a base object
            object Eventlistener = Activator.CreateInstance(FieldListenerSettings);

            //populate the fields so it is configured. in future edits this will populate itself when opened in the appropriate editor
            List<PriraVik.DataHelper.ImportTemplate.ImportValues> fields = new List<PriraVik.DataHelper.ImportTemplate.ImportValues>();
            fields.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "Event->Description", Value = "Field Lost Cursor" });
            // This string selects the lost-focus event type and has to match the value the
            // listener side expects.
            fields.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "Event->EventGUID", Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015" });
            fields.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "Field->FieldName", Value = _ListeningFieldId });

            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref Eventlistener, fields);

            PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem WE = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();

            WE.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Trigger;
            WE.EventID = eventID;
            WE.Name = "Field Lost Focus: `Shipping Freight Integration ID`";
            // A fixed UniqueID, so every quick-create gives its trigger row this same ID.
            WE.UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845";
            WE.Item = Eventlistener;
            WE.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.And;

            int id = ItemProvider.Insert(WE);

        }
    }
}
