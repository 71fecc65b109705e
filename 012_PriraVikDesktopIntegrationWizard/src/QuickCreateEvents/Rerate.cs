/*
 * Builds a two-event integration wizard setup for shipment re-rating and announces the resulting
 * export mapping. CreateEventMapping inserts a first event, which listens for shipment creation
 * and package additions and runs a rate action. It then inserts a second event, which listens for
 * the after-re-rate notification and runs a save-values action. One generated GUID string is
 * shared by that save action and the published sub-mapping payload, which ties the saved values to
 * the mapping. Each helper resolves the sub-item provider from the container and inserts sub-items
 * under an event ID returned by the event insert, so an event must exist before its sub-items.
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
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    public class Rerate : IEventQuickCreate
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// This string and writebackID become the payload's IntegrationGroupingID and
        /// IntegrationTypeGuid respectively in CreateEventMapping.
        /// </summary>
        private string groupingID = "D725E689-6349-46B0-BE82-1482D039A59B";
        private string writebackID = "B042EE6E-3E43-4421-9438-21D1F3FE6844";

        /// <summary>
        /// Stores the injected services; the container is used on each call to resolve the wizard
        /// data providers rather than holding them as fields.
        /// </summary>
        public Rerate(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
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
        public string Description { get { return "Shipment Create (re-rate for package values) Export"; } }

        public void CreateEventMapping(int integrationParentID)
        {
            var ewport = _Container.Resolve<IEditingEventType>();
            var ewprov = _Container.Resolve<IIntegrationWizardEventProvider>();
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // Generated once per call, so the re-rate save action and the published payload carry
            // the same value; a second call builds a separate mapping with a new value.
            var UniqueID = Guid.NewGuid().ToString();

            WizardEvent ewek = new WizardEvent();


            ewek.Events.Add(new ListeningEventItem() { EventDescription = "Shipment Create / Add Rate Details" });

            ewek.IntegrationID = integrationParentID;


            // Insert returns the new event's ID, which the sub-items below use as their EventID,
            // so this insert has to come before the Write calls.
            int ewid = ewprov.Insert(ewek);

            WriteEventListener(ewid);
            // WriteLogicHandler has an empty body, so this event gets no logic sub-item.
            WriteLogicHandler(ewid);
            // Adds the rating action to the first event.
            WriteAction(ewid, UniqueID);
            //rerate

            WizardEvent rerate = new WizardEvent();


            rerate.Events.Add(new ListeningEventItem() { EventDescription = "Shipment After Re-rate" });

            rerate.IntegrationID = integrationParentID;

            // A second, separate event under the same integration; its ID drives the re-rate
            // sub-items and the payload's EventID.
            var rerateID = ewprov.Insert(rerate);

            WriteRerateEventListener(rerateID);
            // Receives the same UniqueID as the payload, linking the saved values to the mapping
            // published below.
            WriteRerateAction(rerateID, UniqueID);
            //end rerate


            var payload = new IntegrationWizardCreateNewSubMappingPayload();

            // The mapping is attached to the re-rate event, not the first event, and exports
            // ShipmentRateAfterProcess data.
            payload.DataType = typeof(ShipmentRateAfterProcess);
            payload.EventID = rerateID;
            payload.ImportExport = IntegrationImportExportType.Export;
            payload.IntegrationID = integrationParentID;
            payload.UniqueMappingID = UniqueID;
            payload.IntegrationGroupingID = groupingID;
            payload.IntegrationTypeGuid = writebackID;
            payload.Description = "Rate After Ship Reply";
            // Publishing hands the payload to subscribers on the Prism event aggregator; the
            // mapping itself is not inserted in this class.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(payload);

            // Afterwards asks subscribers to reload the integration list, passing the label "Save
            // Integration".
            _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");

        }

        /// <summary>
        /// Adds a save-values action to the re-rate event. The settings type is resolved from its
        /// full name and created with Activator.CreateInstance, which needs a public parameterless
        /// constructor on that type.
        /// </summary>
        private void WriteRerateAction(int eventID, string uniqueID)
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
            // SetFields writes uniqueID into the object's IntegrationUniqueID destination; passing
            // by ref lets it replace the object reference.
            ObjectsToFields.SetFields(ref _item, replacements);

            WizardEventSubItem callid = new WizardEventSubItem();

            callid.ItemType = SubItemType.Action;
            callid.EventID = eventID;
            callid.Item = _item;
            callid.Name = "Save Values: `Re-Rate Export`";//event description
            callid.JoinType = SubItemJoinType.And;
            // Action sub-items get a fresh GUID each time, while the listener sub-items use fixed
            // UniqueID strings.
            callid.UniqueID = Guid.NewGuid().ToString();
            int iid = ewsiprov.Insert(callid);


        }

        /// <summary>
        /// Adds the rating action sub-item to the first event.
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
            //calls rate
            callid.Item = new RateActionSettings();
            // The stored Item is a new RateActionSettings.
            callid.Name = "Rate: `Shipment Re-Rate After Ship`";//event description
            callid.JoinType = SubItemJoinType.And;
            callid.UniqueID = Guid.NewGuid().ToString();
            int iid = ewsiprov.Insert(callid);


        }

        private void WriteLogicHandler(int eventID)
        {
        }

        /// <summary>
        /// Registers the after-re-rate listener on the second event under a fixed UniqueID string.
        /// </summary>
        private void WriteRerateEventListener(int eventID)
        {
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events.AfterShipmentRerateSetting aaa = new AfterShipmentRerateSetting();

            WizardEventSubItem addpackage = new WizardEventSubItem();

            addpackage.ItemType = SubItemType.Event;
            addpackage.EventID = eventID;
            addpackage.Name = "Shipping: after re-rate shipment details";//event description
            addpackage.UniqueID = "AfterRate_A4B9AED9-4319-4E03-884F-4FF66F6DCA54";
            addpackage.Item = aaa;
            addpackage.JoinType = SubItemJoinType.And;
            int wzid = ewsiprov.Insert(addpackage);


        }

        /// <summary>
        /// Registers two listener sub-items on the first event, one for after create shipment and
        /// one for after add package, each with a fixed UniqueID string and And as its JoinType.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            var ewsiprov = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();




            AfterCreateShipmentSettings aaa = new AfterCreateShipmentSettings();

            //shipment create
            WizardEventSubItem addpackage = new WizardEventSubItem();

            addpackage.ItemType = SubItemType.Event;
            addpackage.EventID = eventID;
            addpackage.Name = "Shipping: after create shipment";//event description
            addpackage.UniqueID = "Shipping_AFTER_CREATE_SHIPMENT_20150313";

            addpackage.Item = aaa;
            addpackage.JoinType = SubItemJoinType.And;
            int wzid = ewsiprov.Insert(addpackage);


            //add package
            PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events.AfterAddPackageToShipmentSetting bbb = new AfterAddPackageToShipmentSetting();

            WizardEventSubItem pkg = new WizardEventSubItem();

            pkg.ItemType = SubItemType.Event;
            pkg.EventID = eventID;
            pkg.Name = "Shipping: after add package to shipment";//event description
            pkg.UniqueID = "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313";
            pkg.Item = bbb;
            pkg.JoinType = SubItemJoinType.And;
            int ppkid = ewsiprov.Insert(pkg);

        }


    }
}
