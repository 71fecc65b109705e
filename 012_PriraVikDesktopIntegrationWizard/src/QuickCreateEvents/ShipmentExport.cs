/*
 * Sets up an export mapping for shipments in the integration wizard. CreateEventMapping first
 * stores a new wizard event under the given integration, then attaches sub-items to the event ID
 * that this returns: two triggers (after a shipment is created, after a package is added to a
 * shipment) and a save-values action. One fresh GUID is written both into the action's
 * IntegrationUniqueID setting and into the UniqueMappingID of the payload published at the end, so
 * the action and the requested sub-mapping carry the same identifier.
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
    public class ShipmentExport : PriraVik.Client.Infrastructure.IntegrationWizard.IEventQuickCreate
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

        public ShipmentExport(IEventAggregator eventaggregator,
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
            get { return "Shipment Create Export"; }
        }

        public void CreateEventMapping(int integrationParentID)
        {
            var _EventType = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType>();
            var _WizardEventProvider = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider>();
            var _SubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // Generated once per call and shared by WriteAction and the payload below; generating
            // a separate GUID for each would leave the saved action and the sub-mapping with
            // different identifiers.
            var _UniqueID = Guid.NewGuid().ToString();

            var _NewEvent = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEvent();
            // The event carries a single listening item whose description covers both triggers
            // written by WriteEventListener.
            _NewEvent.Events.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.ListeningEventItem()
            {
                EventDescription = "Shipment Create / Add Package Export"
            });

            _NewEvent.IntegrationID = integrationParentID;
            // Insert returns the new event's integer ID, and every sub-item written below is keyed
            // by it, so this insert has to happen before the Write calls.
            int EventID = _WizardEventProvider.Insert(_NewEvent);

            // Sub-items are written in the order listeners, logic, action, all against the same
            // EventID.
            WriteEventListener(EventID);
            WriteLogicHandler(EventID);
            WriteAction(EventID, _UniqueID);

            // The payload asks for an export sub-mapping whose source data type is the
            // AfterShipment model, linked to both the event and the integration.
            var _CreatePayload = new IntegrationWizardCreateNewSubMappingPayload();
            _CreatePayload.DataType = typeof(Models.AfterShipment);
            _CreatePayload.EventID = EventID;
            _CreatePayload.ImportExport = Client.Infrastructure.Integration.IntegrationImportExportType.Export;
            _CreatePayload.IntegrationID = integrationParentID;
            _CreatePayload.UniqueMappingID = _UniqueID;
            _CreatePayload.IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC";
            _CreatePayload.IntegrationTypeGuid = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7";
            _CreatePayload.Description = "Shipment Reply";

            // Publishing goes through the Prism event aggregator, so the mapping is created by
            // whatever subscribes to this event and not by this method.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>()
                .Publish(_CreatePayload);

        }

        /// <summary>
        /// Builds the save-values action: the settings type is looked up by its full name at
        /// runtime, instantiated with Activator, and filled from destination/value pairs through
        /// ObjectsToFields.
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

            // The settings object is passed by ref, so Item below receives whatever reference
            // SetFields leaves in _NewSettings.
            ObjectsToFields.SetFields(ref _NewSettings, _SettingValues);


            var _NewSubItem = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
            _NewSubItem.ItemType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemType.Action;
            _NewSubItem.EventID = eventID;
            _NewSubItem.Item = _NewSettings;
            _NewSubItem.Name = "Save Values: `Shipment Export`";
            _NewSubItem.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.AND;
            // The action gets its own fresh GUID as UniqueID, separate from the mapping GUID
            // stored in its settings.
            _NewSubItem.UniqueID = Guid.NewGuid().ToString();
            var _NewItem = _SubItemProvider.Insert(_NewSubItem);
        }

        private void WriteLogicHandler(int eventID)
        {
        }

        /// <summary>
        /// Writes two Event sub-items for the same event, joined with AND, each holding a directly
        /// constructed settings object and a fixed UniqueID string.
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
