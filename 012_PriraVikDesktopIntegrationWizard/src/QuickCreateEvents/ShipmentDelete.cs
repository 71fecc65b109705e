/*
 * Sets up an export that runs after a package is deleted from a shipment. CreateEventMapping
 * inserts one wizard event and adds a listener for the after-delete-package notification. It also
 * adds a save-values action carrying a generated GUID. It then publishes an export sub-mapping
 * payload for DeletePackage data, with the same GUID as its UniqueMappingID. No logic sub-item is
 * written, since WriteLogicHandler is empty.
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
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    public class ShipmentDelete : IEventQuickCreate
    {
        public const string ReturnsGUID = "RETURNS-4E8D-8F1F-4AF9AF969664";
        public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _ListeningFieldId = "Returns_IntegrationID";

        public ShipmentDelete(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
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
        public string Description { get { return "Shipment Delete Export"; } }

        public void CreateEventMapping(int integrationParentID)
        {
            var ewport = _Container.Resolve<IEditingEventType>();
            var ewprov = _Container.Resolve<IIntegrationWizardEventProvider>();
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // Shared by the save action's IntegrationUniqueID and the payload's UniqueMappingID;
            // each call generates a new one.
            var UniqueID = Guid.NewGuid().ToString();

            WizardEvent ewek = new WizardEvent();

            ewek.Events.Add(new ListeningEventItem() { EventDescription = "Delete Shipment Export" });


            ewek.IntegrationID = integrationParentID;


            // Insert returns the event ID that the sub-items need, so it runs before the Write
            // calls.
            int ewid = ewprov.Insert(ewek);

            WriteEventListener(ewid);
            WriteLogicHandler(ewid);
            WriteAction(ewid, UniqueID);

            var payload = new IntegrationWizardCreateNewSubMappingPayload();

            // Exports DeletePackage data, attached to this single event.
            payload.DataType = typeof(DeletePackage);

            payload.EventID = ewid;
            payload.ImportExport = IntegrationImportExportType.Export;
            payload.IntegrationID = integrationParentID;
            payload.UniqueMappingID = UniqueID;
            // The grouping and integration type GUIDs are given as literal strings here.
            payload.IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC";
            payload.IntegrationTypeGuid = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7";
            payload.Description = "Shipment";
            // Hands the payload to subscribers on the Prism event aggregator; unlike Rerate, no
            // list reload is published afterwards.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(payload);




        }

        /// <summary>
        /// Adds a save-values action whose settings type is created from its full name. SetFields
        /// writes uniqueID into IntegrationUniqueID, the same value as the payload's
        /// UniqueMappingID.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            //SaveObjectActionSettings
            var type = GetTypes.ReturnType("PriraVik.Integration.Business.Action.SaveObjectActionSettings");

            var _item = Activator.CreateInstance(type);
            var replacements = new List<ImportValues>();
            replacements.Add(new ImportValues()
            {
                Destination = "->IntegrationUniqueID",
                Value = uniqueID,
            });
            ObjectsToFields.SetFields(ref _item, replacements);

            WizardEventSubItem callid = new WizardEventSubItem();

            callid.ItemType = SubItemType.Action;
            callid.EventID = eventID;
            callid.Item = _item;
            callid.Name = "Save Values: `Shipment Delete`";//event description
            callid.JoinType = SubItemJoinType.And;
            // Each action sub-item gets a fresh GUID, while the listener uses a fixed UniqueID
            // string.
            callid.UniqueID = Guid.NewGuid().ToString();
            int iid = ewsiprov.Insert(callid);


        }

        private void WriteLogicHandler(int eventID)
        {
        }

        /// <summary>
        /// Registers one listener for the after-delete-package notification, under a fixed UniqueID
        /// string.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            AfterDeletePackageSettings aaa = new AfterDeletePackageSettings();

            WizardEventSubItem addpackage = new WizardEventSubItem();

            addpackage.ItemType = SubItemType.Event;
            addpackage.EventID = eventID;
            addpackage.Name = "Shipping: after delete package";//event description
            addpackage.UniqueID = "Shipping_AFTER_DELETE_PACKAGE_20150313";
            addpackage.Item = aaa;
            addpackage.JoinType = SubItemJoinType.And;
            int wzid = ewsiprov.Insert(addpackage);

        }
    }
}
