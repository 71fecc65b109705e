/*
 * Sets up a shipment import that runs when the user leaves the Shipping_Shipment_IntegrationID
 * field. CreateEventMapping inserts a wizard event and then writes three sub-items against its ID:
 * a field-lost-focus listener on that field, a logic rule comparing the field against an empty
 * string, and a call-integration action. The listener, logic rule and action all take the field
 * name from _ListeningFieldId, so changing that field moves all three together. The action and the
 * published sub-mapping payload share one fresh GUID as the mapping identifier and the
 * ShippingGUID constant as the import type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Common;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
	public class ShippingImport : PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate
	{
		#region constants
		public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";
		public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		/// <summary>
		/// Read by WriteEventListener as Field-&gt;FieldName, by WriteLogicHandler as
		/// SourceColumnName and by WriteAction as -&gt;DataField.
		/// </summary>
		private string _ListeningFieldId = "Shipping_Shipment_IntegrationID";
		#endregion

		public ShippingImport(IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry)
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
		}

		#region IEventQuickCreate Members

		public string Description
		{
			// Fixed label for this quick-create option.
			get { return "Shipment Import on Integration ID lost cursor"; }
		}

		public void CreateEventMapping(int integrationParentID)
		{
			var _EventType = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType>();
			var _WizardEventProvider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider>();
			var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

			// Shared by the action's UniqueMappingID setting and the payload's UniqueMappingID, so
			// both refer to the same mapping.
			var _UniqueID = Guid.NewGuid().ToString();

			var _NewEvent = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEvent();
			_NewEvent.Events.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.ListeningEventItem()
			{
				EventDescription = "Shipping Import from field `Shipping Integration ID`"
			});

			_NewEvent.IntegrationID = integrationParentID;
			// Insert returns the event ID that each sub-item below is keyed by, so it must run
			// before the Write calls.
			int EventID = _WizardEventProvider.Insert(_NewEvent);

			WriteEventListener(EventID);
			WriteLogicHandler(EventID);
			WriteAction(EventID, _UniqueID);

			var _CreatePayload = new IntegrationWizardCreateNewSubMappingPayload();
			// The data type is resolved from its full type name at runtime rather than referenced
			// with typeof.
			_CreatePayload.DataType = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.BusinessObjects.Shipping.Shipment");
			_CreatePayload.EventID = EventID;
			_CreatePayload.ImportExport = Client.Infrastructure.Integration.IntegrationImportExportType.Import;
			_CreatePayload.IntegrationID = integrationParentID;
			_CreatePayload.UniqueMappingID = _UniqueID;
			// These constants are also written into the action settings (ShippingGUID as
			// ImportGUID), so the action and the mapping carry the same import type.
			_CreatePayload.IntegrationGroupingID = ShippingGroupingID;
			_CreatePayload.IntegrationTypeGuid = ShippingGUID;
			_CreatePayload.Description = "Shipment";

			_EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>()
				.Publish(_CreatePayload);

		}

		/// <summary>
		/// Builds the call-integration action: the settings type is found by full name,
		/// instantiated, then given three values, namely the field to read, the import type GUID
		/// and the mapping GUID created in CreateEventMapping.
		/// </summary>
		private void WriteAction(int eventID, string uniqueID)
		{
			var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

			Type _Settings = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
			object _NewSettings = Activator.CreateInstance(_Settings);

			List<ImportValues> _SettingValues = new List<ImportValues>();
			_SettingValues.Add(
				new ImportValues()
				{
					Destination = "->DataField",
					Value = _ListeningFieldId
				}
				);

			_SettingValues.Add(
				new ImportValues()
				{
					Destination = "->ImportGUID",
					Value = ShippingGUID
				}
				);
			_SettingValues.Add(
				new ImportValues()
				{
					Destination = "->UniqueMappingID",
					Value = uniqueID
				}
				);

			// Passed by ref, so Item below receives whatever reference SetFields leaves in
			// _NewSettings.
			ObjectsToFields.SetFields(ref _NewSettings, _SettingValues);


			var _NewSubItem = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
			_NewSubItem.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action;
			_NewSubItem.EventID = eventID;
			_NewSubItem.Item = _NewSettings;
			_NewSubItem.Name = "Call Integration: `Shipping Import`";
			_NewSubItem.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AND;
			_NewSubItem.UniqueID = Guid.NewGuid().ToString();
			var _NewItem = _SubItemProvider.Insert(_NewSubItem);
		}

		/// <summary>
		/// Writes a Logic sub-item holding a list with one LogicItem that compares the listened
		/// field with NotEqual against string.Empty. For example, a field value of "SHP-1" differs
		/// from the empty string, while an empty field equals it.
		/// </summary>
		private void WriteLogicHandler(int eventID)
		{
			var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

			LogicItem item = new LogicItem();
			item.Column = new DataColumn();
			item.Column.Manipulations = new ManipulateData();
			item.Column.SourceColumnName = _ListeningFieldId;
			item.ComparisonOperator = LogicComparisons.NotEqual;
			item.ComparisonValue = string.Empty;
			item.JoinCondition = JoinOperation.And;
			// Only the logic item gets a fresh GUID here; the Logic sub-item itself is inserted
			// without a UniqueID being set.
			item.UniqueID = Guid.NewGuid().ToString();

			List<LogicItem> _LogicItems = new List<LogicItem>();
			_LogicItems.Add(item);

			var _NewSubItem = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
			_NewSubItem.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Logic;
			_NewSubItem.EventID = eventID;
			_NewSubItem.Name = "Fire when not empty: `Shipping Integration ID`";
			_NewSubItem.Item = _LogicItems;
			_NewSubItem.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AND;
			var _NewItem = _SubItemProvider.Insert(_NewSubItem);
		}

		/// <summary>
		/// Builds the listener settings by type name and fills the event description, the event
		/// identifier and the watched field name through destination paths before inserting them as
		/// an Event sub-item.
		/// </summary>
		private void WriteEventListener(int eventID)
		{
			var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

			Type _Settings = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.EventFieldListenerSettings");
			object _NewSettings = Activator.CreateInstance(_Settings);

			List<ImportValues> _SettingValues = new List<ImportValues>();
			_SettingValues.Add(
				new ImportValues()
				{
					Destination = "Event->Description",
					Value = "Field Lost Cursor"
				}
				);
			_SettingValues.Add(
				new ImportValues()
				{
					Destination = "Event->EventGUID",
					Value = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015"
				}
				);
			_SettingValues.Add(
				new ImportValues()
				{
					Destination = "Field->FieldName",
					Value = _ListeningFieldId
				}
				);

			ObjectsToFields.SetFields(ref _NewSettings, _SettingValues);


			var _NewSubItem = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
			_NewSubItem.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Event;
			_NewSubItem.EventID = eventID;
			_NewSubItem.Name = "Field Lost Focus: `Shipping Integration ID`";
			// A fixed UniqueID, unlike the action's per-call GUID.
			_NewSubItem.UniqueID = "FldEvt-8B4C4FD29A963EE8B8C91845";
			_NewSubItem.Item = _NewSettings;
			_NewSubItem.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AND;
			var _NewItem = _SubItemProvider.Insert(_NewSubItem);
		}
		#endregion
	}
}
