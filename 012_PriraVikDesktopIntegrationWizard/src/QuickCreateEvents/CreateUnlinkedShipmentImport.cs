/*
 * Sets up an unlinked shipment import quick-create. CreateEventMapping stores nothing itself: it
 * publishes an IntegrationWizardCreateNewSubMappingEvent requesting a new import sub-mapping of
 * the Shipment business type. That request is tagged with the shipping type and grouping GUIDs and
 * a freshly generated mapping ID, and its EventID is -1 rather than a stored event's ID. The
 * private helpers build event sub-items around one field: a lost-focus listener on it, a logic
 * check that it is not empty, and an action that calls the shipping import with a given mapping
 * ID. Each helper resolves the sub-item provider from the container per call, and they share
 * _ListeningFieldId and ShippingGUID so listener, logic and action refer to the same field and
 * import.
 */
using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    public class CreateUnlinkedShipmentImport : IEventQuickCreate
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// This is the field ID watched by the listener, tested by the logic item and written into
        /// the action's DataField. Changing it here changes all three together.
        /// </summary>
        string _ListeningFieldId = "Shipping_Shipment_IntegrationID";
        /// <summary>
        /// Used both as the sub-mapping's IntegrationTypeGuid and as the action's ImportGUID, so
        /// both point at the same import type.
        /// </summary>
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";
        public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

        public CreateUnlinkedShipmentImport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #region IEventQuickCreate Members

        public string Description
        {
            get { return "Shipment Import (unlinked)"; }
        }

        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType er = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider IntegrationWizardEventType = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // A new GUID is generated per call, so each sub-mapping requested here gets its own
            // UniqueMappingID.
            string UniqueActionID = System.Guid.NewGuid().ToString();

            IntegrationWizardCreateNewSubMappingPayload payload = new IntegrationWizardCreateNewSubMappingPayload();
            // Resolves the Shipment type by its full name at runtime and uses it as the mapping's
            // DataType.
            payload.DataType = GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Shipment");
            payload.EventID = -1;
            payload.ImportExport = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Import;
            payload.IntegrationID = integrationParentID;
            payload.UniqueMappingID = UniqueActionID;
            payload.IntegrationGroupingID = ShippingGroupingID;
            payload.IntegrationTypeGuid = ShippingGUID;
            payload.Description = "Shipment";

            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(payload);
        }

        /// <summary>
        /// Builds a CallIntegrationSettings object by reflection and fills its DataField,
        /// ImportGUID and UniqueMappingID from the field ID, ShippingGUID and uniqueID. It then
        /// stores that object as an Action sub-item with its own new GUID.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            Type callIntegrationSettingsType = GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            object callIntegrationSettings = Activator.CreateInstance(callIntegrationSettingsType);

            List<PriraVik.DataHelper.ImportTemplate.ImportValues> actionSpecificSettings = new List<DataHelper.ImportTemplate.ImportValues>();
            actionSpecificSettings.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->DataField", Value = _ListeningFieldId });
            actionSpecificSettings.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->ImportGUID", Value = ShippingGUID });
            actionSpecificSettings.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->UniqueMappingID", Value = uniqueID });

            // SetFields takes the settings object by ref and writes each ImportValues.Value into
            // the member its Destination names.
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref callIntegrationSettings, actionSpecificSettings);

            WizardEventSubItem subItem = new WizardEventSubItem();
            subItem.ItemType = SubItemType.Action;
            subItem.EventID = eventID;
            subItem.Item = callIntegrationSettings;
            subItem.Name = "Call Integration: `Shipping Import`";
            subItem.JoinType = SubItemJoinType.Insert;
            subItem.UniqueID = System.Guid.NewGuid().ToString();

            int subItemid = IntegrationWizardEventSubItem.Insert(subItem);
        }

        /// <summary>
        /// Stores a Logic sub-item with a single condition: the _ListeningFieldId column compared
        /// NotEqual against an empty comparison value. That condition matches when the field has a
        /// value, as the sub-item name states.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            LogicItem checkForEmptyItemValueLogic = new LogicItem();
            checkForEmptyItemValueLogic.Column = new DataColumn();
            checkForEmptyItemValueLogic.Column.Manipulations = new ManipulateData();
            checkForEmptyItemValueLogic.Column.SourceColumnName = this._ListeningFieldId;
            checkForEmptyItemValueLogic.ComparisonOperator = LogicComparisons.NotEqual;
            checkForEmptyItemValueLogic.ComparisonValue = "";
            // JoinCondition says how this item combines with others. The list built below holds
            // only this item, so it is the only condition.
            checkForEmptyItemValueLogic.JoinCondition = JoinOperation.Or;
            checkForEmptyItemValueLogic.UniqueID = System.Guid.NewGuid().ToString();

            //LIST NEEDS TO BE CREATED INSIDE EACH SCOPE
            List<PriraVik.DataHelper.Translation.LogicItem> userDefinedLogic = new List<DataHelper.Translation.LogicItem>();
            userDefinedLogic.Add(checkForEmptyItemValueLogic);

            WizardEventSubItem logicItem = new WizardEventSubItem();
            logicItem.ItemType = SubItemType.Logic;
            logicItem.EventID = eventID;
            logicItem.Name = "Fire when not empty: `Shipping Integration ID`";
            logicItem.Item = userDefinedLogic;
            logicItem.JoinType = SubItemJoinType.Insert;
            int subItemid = IntegrationWizardEventSubItem.Insert(logicItem);
        }

        /// <summary>
        /// Stores an EventListener sub-item built from an EventFieldListenerSettings instance and
        /// set up for the field lost-focus event on _ListeningFieldId. The UniqueID is a fixed
        /// string rather than a new GUID, so repeated runs produce listeners with the same
        /// UniqueID.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            Type fieldListenerSettingsType = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");
            object fieldListenerSettings = Activator.CreateInstance(fieldListenerSettingsType);

            List<PriraVik.DataHelper.ImportTemplate.ImportValues> _FieldListingEventData = new List<DataHelper.ImportTemplate.ImportValues>();
            _FieldListingEventData.Add(new DataHelper.ImportTemplate.ImportValues { Destination = "Event->Description", Value = "Field Lost Cursor" });
            _FieldListingEventData.Add(new DataHelper.ImportTemplate.ImportValues { Destination = "Event->EventGUID", Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015" });
            _FieldListingEventData.Add(new DataHelper.ImportTemplate.ImportValues { Destination = "Field->FieldName", Value = this._ListeningFieldId });

            // Fills Event->Description, Event->EventGUID and Field->FieldName on the listener
            // settings through SetFields, each from the matching Value above.
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref fieldListenerSettings, _FieldListingEventData);

            WizardEventSubItem subitem = new WizardEventSubItem();
            subitem.ItemType = SubItemType.EventListener;
            subitem.EventID = eventID;
            subitem.Name = "Field Lost Focus: `Shipping Integration ID`";
            subitem.UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845";
            subitem.Item = fieldListenerSettings;
            subitem.JoinType = SubItemJoinType.Insert;

            int subItemid = IntegrationWizardEventSubItem.Insert(subitem);
        }
        #endregion
    }
}
