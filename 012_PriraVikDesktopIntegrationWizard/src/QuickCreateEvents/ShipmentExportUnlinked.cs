/*
 * Publishes a request to create an export sub-mapping for shipments without inserting any wizard
 * event first. CreateEventMapping generates a fresh GUID for UniqueMappingID, sets EventID to -1,
 * fills the same data type, direction, grouping and type identifiers as an event-based export, and
 * publishes the payload on the event aggregator. The private helpers each resolve the sub-item
 * provider from the container and insert wizard sub-items keyed by an event ID passed in: a
 * save-values action carrying a mapping GUID, and two shipment trigger events.
 */
using System;
using System.Collections.Generic;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Common;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;


namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
	public class ShipmentExportUnlinked : PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate
	{
		#region constants
		public const string ReturnsGUID = "RETURNS-4E8D-8F1F-4AF9AF969664";
		public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		private string _ListeningFieldId = "Returns_IntegrationID";
		#endregion

		public ShipmentExportUnlinked(IEventAggregator eventaggregator,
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

		/// <summary>
		/// Fixed label for this quick-create option.
		/// </summary>
		public string Description
		{
			get { return "Shipment Export (unlinked)"; }
		}

		public void CreateEventMapping(int integrationParentID)
		{
			var _EventType = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType>();
			var _WizardEventProvider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider>();
			var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

			// This GUID reaches only the payload's UniqueMappingID in this method.
			var _UniqueID = Guid.NewGuid().ToString();
			// No wizard event is stored here, so the payload carries -1 instead of an ID returned
			// by an insert.
			int EventID = -1;

			// Requests an export sub-mapping with the AfterShipment model as its data type, linked
			// to the integration passed in.
			var _CreatePayload = new IntegrationWizardCreateNewSubMappingPayload();
			_CreatePayload.DataType = typeof(Models.AfterShipment);
			_CreatePayload.EventID = EventID;
			_CreatePayload.ImportExport = Client.Infrastructure.Integration.IntegrationImportExportType.Export;
			_CreatePayload.IntegrationID = integrationParentID;
			_CreatePayload.UniqueMappingID = _UniqueID;
			_CreatePayload.IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC";
			_CreatePayload.IntegrationTypeGuid = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7";
			_CreatePayload.Description = "Shipment Reply";

			// Creation happens in whatever subscribes to this Prism event; this method returns
			// once the payload is published.
			_EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>()
				.Publish(_CreatePayload);

		}

		/// <summary>
		/// Resolves the save-object settings type by its full name, instantiates it, and writes
		/// uniqueID to the IntegrationUniqueID destination before inserting it as an Action
		/// sub-item for eventID.
		/// </summary>
		private void WriteAction(int eventID, string uniqueID)
		{
			var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

			Type _Settings = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Integration.Business.Action.SaveObjectActionSettings");
			object _NewSettings = Activator.CreateInstance(_Settings);

			List<ImportValues> _SettingValues = new List<ImportValues>();
			_SettingValues.Add(
				new ImportValues()
				{
					Destination = "->IntegrationUniqueID",
					Value = uniqueID
				}
				);

			// Passed by ref, so the reference stored in Item is whatever SetFields leaves in
			// _NewSettings.
			ObjectsToFields.SetFields(ref _NewSettings, _SettingValues);


			var _NewSubItem = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
			_NewSubItem.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action;
			_NewSubItem.EventID = eventID;
			_NewSubItem.Item = _NewSettings;
			_NewSubItem.Name = "Save Values: `Shipment Export`";
			_NewSubItem.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AND;
			// The sub-item's own UniqueID is a fresh GUID, distinct from the uniqueID written into
			// its settings.
			_NewSubItem.UniqueID = Guid.NewGuid().ToString();
			var _NewItem = _SubItemProvider.Insert(_NewSubItem);
		}

		private void WriteLogicHandler(int eventID)
		{
		}

		/// <summary>
		/// Inserts two Event sub-items for eventID, one for shipment creation and one for adding a
		/// package, each with a fixed UniqueID and joined with AND.
		/// </summary>
		private void WriteEventListener(int eventID)
		{
			var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

			//Event

			var _Settings = new AfterCreateShipmentSettings();
			var _SubItem = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
			_SubItem.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Event;
			_SubItem.EventID = eventID;
			_SubItem.Name = "Shipping: after create shipment";
			_SubItem.UniqueID = "Shipping_AFTER_CREATE_SHIPMENT_20150313";
			_SubItem.Item = _Settings;
			_SubItem.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AND;
			var _NewItem = _SubItemProvider.Insert(_SubItem);

			var _Settings2 = new AfterAddPackageToShipmentSetting();
			var _SubItem2 = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
			_SubItem2.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Event;
			_SubItem2.EventID = eventID;
			_SubItem2.Name = "Shipping: after add package to shipment";
			_SubItem2.UniqueID = "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313";
			_SubItem2.Item = _Settings2;
			_SubItem2.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AND;
			var _NewItem2 = _SubItemProvider.Insert(_SubItem2);
		}
		#endregion
	}
}
