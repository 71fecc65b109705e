/*
 * Builds a wizard event that saves pickup values when the after-create pickup hook fires.
 * CreateEventMapping inserts the event, adds a listener sub item keyed to that hook and a
 * save-values action, then publishes a sub-mapping message describing an export mapping over
 * Models.AfterCreatePickup. The action and the published payload carry the same generated mapping
 * ID, which is what connects the saved values to that mapping. Grouping and write-back IDs hold
 * the same values as PickupImport's constants.
 */
using System;
using System.Collections.Generic;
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
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Client.Infrastructure.SDKWorkarounds;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction.QuickCreateEvents
{
    public class PickupsExport : IEventQuickCreate
    {
        #region variables
        /// <summary>
        /// Same value as PickupImport.PickupsGroupingGUID; it goes into the payload's
        /// IntegrationGroupingID.
        /// </summary>
        public const string PickupsGroupingGUID = "PickupGroup-4238-89A3-4741DCE37043";
        /// <summary>
        /// Becomes the payload's IntegrationTypeGuid; PickupImport declares a field with the same
        /// value.
        /// </summary>
        public static string PickupsWritebackID = "PickupWriteBack-943C-9D31C3128F6B";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _ListeningFieldId = "Pickups_IntegrationID";

        #endregion
        #region Ctor

        public PickupsExport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            get { return "Pickup Create Export"; }
        }

        /// <summary>
        /// This function will create the events needed to export a Pickup.
        /// </summary>
        /// <param name="integrationParentID"></param>
        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType _editor = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider _eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider _eventSubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // One ID per call, written into the action as IntegrationUniqueID and into the payload
            // as UniqueMappingID.
            string uniqueid = Guid.NewGuid().ToString();
            //create the event
            WizardEvent evt = new WizardEvent();
            evt.Events.Add(new ListeningEventItem() { EventDescription = "Pickup Create Export" });
            evt.IntegrationID = integrationParentID;
            // Inserted before the sub items, because the listener and the action are both stored
            // with the ID returned here.
            int eventID = _eventProvider.Insert(evt);

            //write the event listener
            WriteEventListener(eventID);
            //write the mapping
            WriteLogicHandler(eventID);
            //write the action to call
            WriteAction(eventID, uniqueid);

            //let the mapping Control know a new sub mapping was created
            IntegrationWizardCreateNewSubMappingPayload eventnewpayload = new IntegrationWizardCreateNewSubMappingPayload();


            // Taken with typeof rather than looked up by name as PickupImport does; it is also the
            // acting object type the after-create hook reports.
            eventnewpayload.DataType = typeof(PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterCreatePickup);
            eventnewpayload.EventID = eventID;
            // Export direction, the opposite of the ImportToDeveloper value PickupImport
            // publishes.
            eventnewpayload.ImportExport = IntegrationImportExportType.ExportFromDeveloper;
            eventnewpayload.IntegrationID = integrationParentID;
            eventnewpayload.UniqueMappingID = uniqueid;
            eventnewpayload.IntegrationGroupingID = PickupsGroupingGUID;
            // The type key is the write-back ID, and the description names the reply side of the
            // pickup.
            eventnewpayload.IntegrationTypeGuid = PickupsWritebackID;
            eventnewpayload.Description = "Pickup Reply";
            // Publish returns nothing, so this method cannot tell whether any subscriber created
            // the mapping.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(eventnewpayload);
        }
        /// <summary>
        /// Adds a save-values action whose settings object is created by type name and given only
        /// this call's mapping ID.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider _eventSubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            // Resolved from its full name and built through its parameterless constructor before
            // SetFields fills it.
            Type actionSettings = GetTypes.ReturnType("PriraVik.Integration.Business.Action.SaveObjectActionSettings");
            object _actionSettingItem = Activator.CreateInstance(actionSettings);

            

            List<ImportValues> importValues = new List<ImportValues>();
            importValues.Add(new ImportValues() { Destination = "->IntegrationUniqueID", Value = uniqueID });

            // Passed by ref, so SetFields may replace the instance; the possibly new object is the
            // one stored as the action's Item.
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref _actionSettingItem, importValues);

            WizardEventSubItem actionLogicMapper = new WizardEventSubItem();
            actionLogicMapper.ItemType = SubItemType.Action;
            actionLogicMapper.EventID = eventID;
            actionLogicMapper.Item = _actionSettingItem;
            actionLogicMapper.Name = "Save Values: `Pickup Export`";
            actionLogicMapper.JoinType = SubItemJoinType.Hard;
            // A new GUID for each action, unlike the listener's fixed UniqueID.
            actionLogicMapper.UniqueID = Guid.NewGuid().ToString();
            int actionItemID = _eventSubProvider.Insert(actionLogicMapper);
        }
        private void WriteLogicHandler(int eventID)
        {
        }


        /// <summary>
        /// Adds the listener that ties this event to the after-create pickup hook.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider _eventSubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            //add an event listener for the after create pickup event
            PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events.AfterCreatePickupSettings listenerSettingsItem = new PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Events.AfterCreatePickupSettings();

            WizardEventSubItem eventListener = new WizardEventSubItem();
            eventListener.ItemType = SubItemType.Listener;
            eventListener.EventID = eventID;

            eventListener.Name = "Pickups: after create";
            // Equal to the ListeningID of Events.AfterCreatePickup, the hook this listener belongs
            // to; the two strings have to change together.
            eventListener.UniqueID = "PICKUP_AFTER_CREATE_20150908";
            // Item is an empty AfterCreatePickupSettings, the type that hook reports as its
            // SettingType.
            eventListener.Item = listenerSettingsItem;
            eventListener.JoinType = SubItemJoinType.Hard;
            int eventListenerID = _eventSubProvider.Insert(eventListener);



        }
        #endregion
    }
}
