/*
 * Builds the integration wizard setup for a given integration: an event that fires after a
 * shipment history delete, its listener and save-object action, and then a matching export
 * sub-mapping request. CreateEventMapping inserts the event first because every sub-item and the
 * mapping payload need the event id it returns. One GUID, generated per call, appears both as the
 * action's IntegrationUniqueID and as the payload's UniqueMappingID, which links the two. The
 * constructor stores its dependencies, and providers are resolved from the Unity container each
 * time they are used.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.DataHelper.ImportTemplate;
using PELVAVIO.Shipping.BusinessObjects.LinkEvents;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public class ShipmentDeleteQuickCreate : IEventQuickCreate
    {
        //Event Aggregator is passed to the class by PRISM whenever the class is initialized. See the constructor
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public string Description
        {
            get { return "PELVAVIO Shipment Delete Export"; }
        }

        private string _ListeningFieldId = "PELVAVIO_LINK_INTEGRATION_ID";

        /// <summary>
        /// All four dependencies are stored as given, with no null checks.
        /// </summary>
        public ShipmentDeleteQuickCreate(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType iEventType = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider subItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

  

            // The same value goes to WriteAction and to UniqueMappingID, so the saved action and
            // the export mapping share one identifier.
            string uniqueDeleteID = Guid.NewGuid().ToString();

            WizardEvent outputEvent = new WizardEvent();
            outputEvent.Events.Add(new ListeningEventItem() { EventDescription = Resources.Link_Event_AFTER_SHIPMENT_HISTORY_DELETE });
            outputEvent.IntegrationID = integrationParentID;
            // Insert returns the new event's id, which every following step uses.
            int eventID = eventProvider.Insert(outputEvent);

           

            // Sub-items are written under the event in this order: listener, logic handler, then
            // action.
            WriteEventListener(eventID);
            WriteLogicHandler(eventID);
            WriteAction(eventID, uniqueDeleteID);

			// write the main level delete export mapping
			IntegrationWizardCreateNewSubMappingPayload nextPayload = new IntegrationWizardCreateNewSubMappingPayload();
			nextPayload.DataType = typeof(ShipmentDeleteInformation);
			nextPayload.EventID = eventID;
			// The mapping is marked as an export, with ShipmentDeleteInformation as its data type.
			nextPayload.ImportExport = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.EXPORT;
			nextPayload.IntegrationID = integrationParentID;
			nextPayload.UniqueMappingID = uniqueDeleteID;
            // The grouping and type strings are fixed, so every call produces mappings with the
            // same grouping and type identifiers.
            nextPayload.IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP";
            nextPayload.IntegrationTypeGuid = "PELVAVIO_Shipping_Delete_Export";
            nextPayload.Description = "PELVAVIO Shipment Writeback Reply";
			// Publishing passes the payload to the event's subscribers; this method does not read
			// any result back.
			_EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(nextPayload);


			

        }

		private void WriteAction(int eventID, string uniqueID)
		{
			IIntegrationWizardEventSubItemProvider subItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
			// The settings type is looked up by its full name at run time and created with
			// Activator, not referenced directly.
			Type saveObjectActionInterface = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Integration.Business.Action.SaveObjectActionSettings");

			object isave = Activator.CreateInstance(saveObjectActionInterface);
			List<ImportValues> setValues = new List<ImportValues>();


            // Destination names the settings field that SetFields fills, here with the shared
            // unique id.
            setValues.Add(new ImportValues() { Destination = "->IntegrationUniqueID", Value = uniqueID });
            
			ObjectsToFields.SetFields(ref isave, setValues);

			WizardEventSubItem fimpoprt = new WizardEventSubItem();
			fimpoprt.ItemType = SubItemType.Action;
			fimpoprt.EventID = eventID;
			fimpoprt.Item = isave;
			fimpoprt.Name = "PELVAVIO Shipment Delete From History";
			fimpoprt.JoinType = SubItemJoinType.Begin;
			// The action's own UniqueID is a fresh GUID, separate from the shared mapping id.
			fimpoprt.UniqueID = Guid.NewGuid().ToString();

			int fimportID = subItemProvider.Insert(fimpoprt);
		}
        private void WriteLogicHandler(int eventID)
        {
        }

        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider subItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            AfterShipShipmentLinkEventSetting evt = new AfterShipShipmentLinkEventSetting();
            

            WizardEventSubItem eventListener = new WizardEventSubItem();
            eventListener.ItemType = SubItemType.EventListener;
            eventListener.EventID = eventID;
            eventListener.Name = Resources.Link_Event_AFTER_SHIPMENT_HISTORY_DELETE;
            // The listener's UniqueID is a fixed string, so it is the same on every call, unlike
            // the action's generated id.
            eventListener.UniqueID = "PELVAVIO_AFTER_SHIPMENT_HISTORY_DELETE";
            eventListener.Item = evt;
            eventListener.JoinType = SubItemJoinType.Begin;
            int subID = subItemProvider.Insert(eventListener);
        }
    }
}
