/*
 * Adds to an existing integration a mapping that exports a ShipmentReply after the after-ship
 * event. CreateEventMapping first inserts the WizardEvent to obtain its ID, then writes the
 * listener and action sub-items under that ID, and finally publishes a new sub-mapping request
 * carrying the same ID. A single GUID links the SaveObject action to that sub-mapping: it is
 * written as the action's IntegrationUniqueID and sent as the payload's UniqueMappingID. The
 * providers are resolved from the Unity container on each call, and no field is changed after
 * construction.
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
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public class LinkExportQuickCreate : IEventQuickCreate
    {
        #region Private Variables
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        string _ListeningFieldId = "PELVAVIO_LINK_INTEGRATION_ID";
        #endregion

        #region Constructor
        public LinkExportQuickCreate(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

        #region IEventQuickCreate Members
        /// <summary>
        /// Fixed text returned as this quick-create's description; unlike the item names, it does
        /// not come from Resources.
        /// </summary>
        public string Description
        {
            get { return "PELVAVIO Shipment Export after Ship"; }
        }

        /// <summary>
        /// Create the ListeningEvent with its listener and action items
        /// </summary>
        /// <param name="integrationParentID">This is the existing integration ID that this ListeningEvent will be added to</param>
        public void CreateEventMapping(int integrationParentID)
        {
            IEditingEventType eventtype = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider eventprovider = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            
            // Generated once per call and reused both in WriteAction and as p.UniqueMappingID,
            // which ties the action to the sub-mapping; each call therefore yields a new,
            // unrelated pair.
            string uniqueID = Guid.NewGuid().ToString();
            //Create the ListeningEvent
            WizardEvent we = new WizardEvent();
            we.Events.Add(new ListeningEventItem() { EventDescription = Resources.Link_Event_AFTER_SHIP_SHIPMENT });
            we.IntegrationID = integrationParentID;
            // The ID returned by Insert becomes the EventID of every sub-item and of the payload,
            // so the event row has to be written before anything else.
            int eventmappingid = eventprovider.Insert(we);
                        
            //write Listener item
            WriteEventListener(eventmappingid);
            //write Logic item
            WriteLogicHandler(eventmappingid);
            //Write SaveObject action item
            WriteAction(eventmappingid, uniqueID);

            IntegrationWizardCreateNewSubMappingPayload p = new IntegrationWizardCreateNewSubMappingPayload();
            // The exported data type is ShipmentReply; the EDI variant exports Shipment under the
            // same grouping ID and type GUID.
            p.DataType = typeof(ShipmentReply);
            p.EventID = eventmappingid;
            p.ImportExport = IntegrationImportExportType.Export;
            p.IntegrationID = integrationParentID;
            p.UniqueMappingID = uniqueID;
            p.IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP";
            p.IntegrationTypeGuid = "PELVAVIO_Shipping_Export";
            p.Description = "PELVAVIO Shipment Reply";
            // Published last, after the sub-items are inserted, handing the new event ID and the
            // shared GUID to the handlers of IntegrationWizardCreateNewSubMappingEvent.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(p);
        }

        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            //GET NEW OBJECT
            Type tType = GetTypes.ReturnType("PriraVik.Integration.Business.Action.SaveObjectActionSettings");
            // The settings type is found by its full name at run time, so Activator.CreateInstance
            // needs it to resolve to a non-null type with a public parameterless constructor.
            object subObject = Activator.CreateInstance(tType);
            //INITIALIZE
            List<ImportValues> useValues = new List<ImportValues>();

            //UNIQUEID
            useValues.Add(new ImportValues() { Destination = "->IntegrationUniqueID", Value = uniqueID });
            // SetFields takes the object by ref, hence the object variable; each ImportValues
            // entry fills the member named by its Destination.
            ObjectsToFields.SetFields(ref subObject, useValues);

            WizardEventSubItem item = new WizardEventSubItem();
            item.ItemType = SubItemType.Action;
            item.EventID = eventID;
            item.Item = subObject;
            item.Name = Resources.Link_Export_Shipment;
            item.JoinType = SubItemJoinType.None;
            // Each sub-item gets its own fresh GUID, separate from the mapping-wide uniqueID
            // passed in.
            item.UniqueID = Guid.NewGuid().ToString();

            int linkOutID = subprovider.Insert(item);
        }

        /// <summary>
        /// Empty, so this mapping gets no LogicGroup sub-item; LinkImportPackages shows how one is
        /// written.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
        }

        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterShipShipmentLinkEventSetting eventSetting = new PELVAVIO.Shipping.BusinessObjects.LinkEvents.AfterShipShipmentLinkEventSetting();

            WizardEventSubItem item = new WizardEventSubItem();

            item.ItemType = SubItemType.Event;
            item.EventID = eventID;
            item.Name = Resources.Link_Event_AFTER_SHIP_SHIPMENT;
            // Must equal LinkEvents.AFTER_SHIP_SHIPMENT, written here as a literal rather than
            // through the constant.
            item.UniqueID = "PELVAVIO_AFTER_SHIP_SHIPMENT";
            item.Item = eventSetting;
            item.JoinType = SubItemJoinType.None;

            int eveSetID = subprovider.Insert(item);
        }
        #endregion
    }
}
