/*
 * Adds to an existing integration a mapping that exports a Shipment once an EDI line has been
 * created. It follows the same sequence as the after-ship export: insert the WizardEvent for its
 * ID, write the listener item and a SaveObject action under that ID, then publish a sub-mapping
 * request. One GUID created in CreateEventMapping becomes both the action's IntegrationUniqueID
 * and the payload's UniqueMappingID, and that shared value is what ties the saved export to its
 * field mapping.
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
    public class LinkExportQuickCreateEDI : IEventQuickCreate
    {
        #region Private Variables
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        string _ListeningFieldId = "PELVAVIO_LINK_INTEGRATION_ID";
        #endregion

        #region Constructor
        public LinkExportQuickCreateEDI(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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
            // Fixed text; this string, the listened event and the payload's DataType are what set
            // this class apart from LinkExportQuickCreate.
            get { return "PELVAVIO Shipment Export after EDI"; }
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

            // Kept in one variable so that WriteAction and p.UniqueMappingID receive the same
            // GUID.
            string uniqueID = Guid.NewGuid().ToString();
            //Create the ListeningEvent
            WizardEvent we = new WizardEvent();
            we.Events.Add(new ListeningEventItem() { EventDescription = Resources.Link_Event_AFTER_CREATE_EDI_LINE });
            we.IntegrationID = integrationParentID;
            // eventmappingid is the parent key for the listener, the action and the payload, so
            // this insert has to come first.
            int eventmappingid = eventprovider.Insert(we);

            //write Listener item
            WriteEventListener(eventmappingid);
            //write Logic item
            WriteLogicHandler(eventmappingid);
            //Write SaveObject action item
            WriteAction(eventmappingid, uniqueID);

            IntegrationWizardCreateNewSubMappingPayload p = new IntegrationWizardCreateNewSubMappingPayload();

            // Shipment, not ShipmentReply: this mapping exports the shipment itself, while
            // IntegrationGroupingID and IntegrationTypeGuid are the same as in the after-ship
            // export.
            p.DataType = typeof(Shipment);

            p.EventID = eventmappingid;
            p.ImportExport = IntegrationImportExportType.Export;
            p.IntegrationID = integrationParentID;
            p.UniqueMappingID = uniqueID;
            p.IntegrationGroupingID = "PELVAVIO_SHIPPING_GROUP";
            p.IntegrationTypeGuid = "PELVAVIO_Shipping_Export";
            p.Description = "PELVAVIO Shipment Reply";
            // Published after both sub-items are inserted, passing the new event ID and the GUID
            // to whatever handles IntegrationWizardCreateNewSubMappingEvent.
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(p);
        }

        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider subprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            //GET NEW OBJECT
            Type tType = GetTypes.ReturnType("PriraVik.Integration.Business.Action.SaveObjectActionSettings");
            // The SaveObject settings class is loaded by name; the object is built empty and then
            // filled through SetFields.
            object subObject = Activator.CreateInstance(tType);
            //INITIALIZE
            List<ImportValues> useValues = new List<ImportValues>();

            //UNIQUEID
            useValues.Add(new ImportValues() { Destination = "->IntegrationUniqueID", Value = uniqueID });
            // Only the IntegrationUniqueID member is set; every other setting keeps the value the
            // settings class gives it on construction.
            ObjectsToFields.SetFields(ref subObject, useValues);

            WizardEventSubItem item = new WizardEventSubItem();
            item.ItemType = SubItemType.Action;
            item.EventID = eventID;
            item.Item = subObject;
            item.Name = Resources.Link_Export_Shipment;
            item.JoinType = SubItemJoinType.None;
            // A new GUID for each sub-item, independent of uniqueID.
            item.UniqueID = Guid.NewGuid().ToString();

            int linkOutID = subprovider.Insert(item);
        }

        /// <summary>
        /// Writes nothing, so no condition sub-item is attached to this mapping.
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
            item.Name = Resources.Link_Event_AFTER_CREATE_EDI_LINE;
            // Same text as LinkEvents.AFTER_CREATE_EDI_LINE; the two must stay equal.
            item.UniqueID = "PELVAVIO_AFTER_CREATE_EDI_LINE";
            item.Item = eventSetting;
            item.JoinType = SubItemJoinType.None;

            int eveSetID = subprovider.Insert(item);
        }
        #endregion
    }
}
