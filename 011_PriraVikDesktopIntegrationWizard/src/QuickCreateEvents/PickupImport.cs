/*
 * Builds, in one call, a complete wizard event that imports a pickup when focus leaves the
 * Pickups_IntegrationID field. CreateEventMapping inserts a WizardEvent under the given
 * integration, then writes three sub items against the event ID it gets back: a field listener, a
 * mapping holding one logic condition on the same field, and an action that calls the import
 * integration. It then publishes a create-new-sub-mapping message describing a Pickup import
 * mapping. The action and that message carry the same generated mapping ID and the PickupsGUID
 * type key, which are the values linking them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using PriraVik.Desktop.Integration.Wizard.Infrastructure.Shared;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.SDKWorkarounds;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.QuickCreateEvents
{
    public class PickupImport : IEventQuickCreate
    {
        #region variables
        /// <summary>
        /// Written both into the action as its ImportGUID and into the published payload as
        /// IntegrationTypeGuid, so changing it changes both sides together.
        /// </summary>
        public const string PickupsGUID = "PickupCreate-AD2B-8CB749C2D46D";
        /// <summary>
        /// Same string as PickupsExport.PickupsGroupingGUID, so the import and export mappings
        /// published by the two classes share one grouping ID.
        /// </summary>
        public const string PickupsGroupingGUID = "PickupGroup-4238-89A3-4741DCE37043"; 
        public const string PickupsBatchGUID = "PickBatch-4311-AD2B-8CB749C2D46D";
        public const string PickupsBatchWriteBackGUID = "PickBatchWrite-AD2B-8CB749C2D46D";
        public static string PickupsDeleteGUID = "PickupDelete-48A8-A019-2CF13C618B2D";
        public static string PickupsWritebackID = "PickupWriteBack-943C-9D31C3128F6B";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// One field name drives all three sub items: the listener's FieldName, the logic item's
        /// SourceColumnName and the action's DataField.
        /// </summary>
        private string _ListeningFieldId = "Pickups_IntegrationID";

        #endregion
        #region Ctor

        public PickupImport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return "Pickup Import on Integration ID lost cursor"; }
        }

        /// <summary>
        /// This function will create the events needed to import a Pickup.
        /// </summary>
        /// <param name="integrationParentID"></param>
        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType _editor = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider _eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider _eventSubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // Generated once per call and passed both to WriteAction and to the payload's
            // UniqueMappingID; calling CreateEventMapping again creates a separate event with its
            // own mapping ID.
            string uniqueid = Guid.NewGuid().ToString();
            //create the event
            WizardEvent evt = new WizardEvent();
            evt.Events.Add(new ListeningEventItem() { EventDescription = "Pickup Import from field `Pickups Integration ID`" });
            evt.IntegrationID = integrationParentID;
            // Inserted first because every sub item written below is stored with the event ID
            // returned here.
            int eventID = _eventProvider.Insert(evt);

            //write the event listener
            WriteEventListener(eventID);
            //write the mapping
            WriteLogicHandler(eventID);
            //write the action to call
            WriteAction(eventID, uniqueid);

             //let the mapping Control know a new sub mapping was created
            IntegrationWizardCreateNewSubMappingPayload eventnewpayload = new IntegrationWizardCreateNewSubMappingPayload();
            // The data type is looked up by its full name at run time, not taken with typeof.
            eventnewpayload.DataType = GetTypes.ReturnType("PriraVik.BusinessObjects.Pickup.Models.Pickup");
            eventnewpayload.EventID = eventID;
            //not a mapping, a function, data will be imported here not exported
            eventnewpayload.ImportExport = IntegrationImportExportType.ImportToDeveloper;
            eventnewpayload.IntegrationID = integrationParentID;
            eventnewpayload.UniqueMappingID = uniqueid;
            // The grouping ID matches PickupsExport's, and IntegrationTypeGuid repeats the
            // ImportGUID written into the action.
            eventnewpayload.IntegrationGroupingID = PickupImport.PickupsGroupingGUID;
            eventnewpayload.IntegrationTypeGuid = PickupImport.PickupsGUID;
            eventnewpayload.Description = "Pickup";
            // Publish hands the payload to Prism's event aggregator and returns nothing, so this
            // method cannot tell whether any subscriber created the mapping.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(eventnewpayload);



        }
        /// <summary>
        /// Adds the action sub item: a call-integration settings object aimed at the listening
        /// field, the PickupsGUID import and this call's mapping ID.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider _eventSubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // The settings type is resolved from its full name and built through its parameterless
            // constructor, then filled in below.
            Type actionSettings = GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            object _actionSettingItem = Activator.CreateInstance(actionSettings);
            
            // Destination and Value pairs for SetFields; the settings object goes in by ref, so
            // SetFields may hand back a different instance, and that one is what gets stored.
            List<ImportValues> importValues = new List<ImportValues>();
            importValues.Add(new ImportValues() { Destination = "->DataField", Value = _ListeningFieldId });
            importValues.Add(new ImportValues() { Destination = "->ImportGUID", Value = PickupsGUID });
            importValues.Add(new ImportValues() { Destination = "->UniqueMappingID", Value = uniqueID });

            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref _actionSettingItem, importValues);

            WizardEventSubItem actionLogicMapper = new WizardEventSubItem();
            actionLogicMapper.ItemType = SubItemType.Action;
            actionLogicMapper.EventID = eventID;
            actionLogicMapper.Item = _actionSettingItem;
            actionLogicMapper.Name = "Call Integration: `Pickup Import`";
            // Hard join, the same join type given to the listener and mapping sub items of this
            // event.
            actionLogicMapper.JoinType = SubItemJoinType.Hard;
            // A fresh GUID for each action, unlike the listener's fixed UniqueID.
            actionLogicMapper.UniqueID = Guid.NewGuid().ToString();
            int actionItemID = _eventSubProvider.Insert(actionLogicMapper);
        }
        /// <summary>
        /// Stores the condition as a Mapping sub item whose Item is a list holding a single
        /// LogicItem on the listening field.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            IIntegrationWizardEventSubItemProvider _eventSubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            //add an action to only be fired when the Pickup integration ID  is not empty
            LogicItem li = new LogicItem();
            // The column reads the same field the listener watches, with a new empty
            // ManipulateData attached.
            li.Column = new PriraVik.DataHelper.Translation.DataColumn();
            li.Column.Manipulations = new ManipulateData();
            li.Column.SourceColumnName = _ListeningFieldId;

            li.ComparisonOperator = LogicComparisons.NotEqual;
            // Not equal to the empty value: the field must hold something.
            li.ComparisonValue = "";
            // Only one condition is written, so the And join has no second item to combine with
            // here.
            li.JoinCondition = JoinOperation.And;
            li.UniqueID = Guid.NewGuid().ToString();
            List<LogicItem> items = new List<LogicItem>();
            items.Add(li);



            WizardEventSubItem logiceMapper = new WizardEventSubItem();
            logiceMapper.ItemType = SubItemType.Mapping;
            logiceMapper.EventID = eventID;
            logiceMapper.Name = "Fire when not empty: `Pickup Integration ID`";
            // Item is the whole list rather than a single LogicItem, so further conditions would
            // be added to the list before Insert.
            logiceMapper.Item = items;
            logiceMapper.JoinType = SubItemJoinType.Hard;
            int logicMapperID = _eventSubProvider.Insert(logiceMapper);


        }


        /// <summary>
        /// Adds the listener sub item that ties this event to focus leaving the
        /// Pickups_IntegrationID field.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider _eventSubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            //add an event listener for the Pickup integration ID field
            Type fieldListenerSettings = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");
            // Settings type from the field-action module, resolved by name and created empty
            // before SetFields fills it.
            object _fieldListenerItem = Activator.CreateInstance(fieldListenerSettings);

            // The Event entries describe which wizard event to react to; the Field entry names the
            // watched field, the same one the logic item and action use.
            List<ImportValues> importValuesFieldListner = new List<ImportValues>();
            importValuesFieldListner.Add(new ImportValues() { Destination = "Event->Description", Value = "Field Lost Cursor" });
            importValuesFieldListner.Add(new ImportValues() { Destination = "Event->EventGUID", Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015" });
            importValuesFieldListner.Add(new ImportValues() { Destination = "Field->FieldName", Value = _ListeningFieldId });

            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref _fieldListenerItem, importValuesFieldListner);

            WizardEventSubItem eventListener = new WizardEventSubItem();
            eventListener.ItemType = SubItemType.Listener;
            eventListener.EventID = eventID;

            eventListener.Name = "Field Lost Focus: `Pickup Integration ID`";
            // Fixed UniqueID, so every call writes the same value, whereas the action gets a new
            // GUID each time.
            eventListener.UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845";
            eventListener.Item = _fieldListenerItem;
            eventListener.JoinType = SubItemJoinType.Hard;
            int eventListenerID = _eventSubProvider.Insert(eventListener);



        }
        #endregion
    }
}
