/*
 * Writes one complete wizard event to the integration's stored configuration in a single call. The
 * configuration has a listener for the after-packages-sent-to-screen link event, a rule that
 * passes only when the article lookup field is filled, and an action that calls the article
 * import. It then publishes a request for a matching PELVAVIOIntegrationArticle import mapping.
 * The parent event must be inserted first, since its returned ID is what every sub-item is stored
 * under. A GUID made once per call is given to both the action and the published mapping, joining
 * them.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.Languages.Resources;
using System.Collections.Generic;
using PriraVik.DataHelper.ImportTemplate;
using System;
using PELVAVIO.Shipping.BusinessObjects.LinkEvents;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    /// <summary>
    /// Quick-create event mapping for the Integration Wizard
    /// </summary>
    public class LinkQuickImportArticles : IEventQuickCreate
    {
        /// <summary>
        /// IEventAggregator object that will be used to publish/subscribe events
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolved from Unity Container
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// Variable representing the global logger
        /// </summary>
        private ILogger _Logger;
        /// <summary>
        /// Represents security access object for resolving operations and actions available to a user
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;


        /// <summary>
        /// A simple description of the quick-create mapping
        /// </summary>
        public string Description
        {
            // Returns the same fixed text for every instance.
            get
            {
                return "PELVAVIO Articles Import after Packages Sent To Screen";
            }
        }

        /// <summary>
        /// Named both as the rule's source column and as the action's DataField, so the check and
        /// the import read the same field.
        /// </summary>
        private string _ListeningFieldId = "PELVAVIO_INTEGRATION_ARTICLE_LOOKUP_KEY";

        /// <summary>
        /// Plugin Entry Point
        /// </summary>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public LinkQuickImportArticles(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }


        /// <summary>
        /// Method called by the service to write out new maping
        /// </summary>
        /// <param name="integrationParentID">Parent integration mapping ID</param>
        public void CreateEventMapping(int integrationParentID)
        {
       
            IEditingEventType dialog = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider wp = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider wp2 = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            // Created once per call and passed to both WriteAction and the payload's
            // UniqueMappingID, which is what pairs the action with the new article mapping. Each
            // further call produces a separate pair.
            string UniqueID = System.Guid.NewGuid().ToString();


            // Insert new Wizard/Event Template
            WizardEvent w = new WizardEvent();
            // The parent event records the event it listens for by resource text.
            w.Events.Add(new ListeningEventItem() { EventDescription = Resources.Link_Event_AFTER_SHIPMENT_SENT_TO_SCREEN });
            w.IntegrationID = integrationParentID;
            w.Description = "Import Articles using Integration Article Key";
            // The ID returned here is the EventID for every sub-item written below.
            int eventParentID = wp.Insert(w);

            // Inserts the listener, the logic handler and the action under the new event in that
            // order, each through its own resolved provider.
            WriteEventListener(eventParentID);
            WriteLogicHandler(eventParentID);
            WriteAction(eventParentID, UniqueID);

            IntegrationWizardCreateNewSubMappingPayload p = new IntegrationWizardCreateNewSubMappingPayload();
            // The article type whose fields the new import mapping targets.
            p.DataType = typeof(PELVAVIOIntegrationArticle);
            p.EventID = eventParentID;
            p.ImportExport = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Import;
            p.IntegrationID = integrationParentID;
            p.UniqueMappingID = UniqueID;
            p.IntegrationGroupingID = CONSTANTS.GROUPING_ID;
            // The same constant that WriteAction stores as ImportGUID, so the mapping and the
            // action share one import type.
            p.IntegrationTypeGuid = CONSTANTS.ShippingImportArticles;
            p.Description = "PELVAVIO Articles";

            //Publish event to add the datatype mapping
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Publish(p);

        }

        /// <summary>
        /// Builds the action that calls the article import once the rule passes.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider wp2 =  _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
           
            // Looks up the action type by full name at run time. A null result makes
            // Activator.CreateInstance throw ArgumentNullException after the event, listener and
            // rule are already inserted, so no action is saved.
            System.Type t = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Actions.CallIntegrationSettings");
            object actionInstance = System.Activator.CreateInstance(t);

            //Sets the field values
            List<ImportValues> values = new List<ImportValues>();
            // Each entry gives SetFields a destination and a value for the action instance: the
            // field to read, the import type and the shared mapping ID.
            values.Add(new ImportValues() { Destination = "->DataField", Value = _ListeningFieldId });
            values.Add(new ImportValues() { Destination = "->ImportGUID", Value = CONSTANTS.ShippingImportArticles });
            values.Add(new ImportValues() { Destination = "->UniqueMappingID", Value = uniqueID });

            // SetFields takes the instance by ref and may swap it for another object, and the
            // saved item uses whatever instance results.
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref actionInstance, values);


            //Finally, save the action item against the event for the WIZARD
            WizardEventSubItem newItem5 = new WizardEventSubItem();
            newItem5.ItemType = SubItemType.Action;
            newItem5.EventID = eventID;
            newItem5.Item = actionInstance;
            newItem5.Name = "Call Integration: `PELVAVIO Articles Import`";
            newItem5.JoinType = SubItemJoinType.Binary;
            // A new GUID on each call, whereas the listener's UniqueID never changes.
            newItem5.UniqueID = System.Guid.NewGuid().ToString();
            int id5 = wp2.Insert(newItem5);
        }
        /// <summary>
        /// Builds a handler that holds one rule on the article lookup field.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
            IIntegrationWizardEventSubItemProvider wp2 =  _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            LogicItem newLogicItem = new PriraVik.DataHelper.Translation.LogicItem();
            // The column and its ManipulateData start empty, which gives the rule a column to name
            // without changing the value it reads.
            newLogicItem.Column = new DataColumn();
            newLogicItem.Column.Manipulations = new ManipulateData();

            //Column Tag
            newLogicItem.Column.SourceColumnName = _ListeningFieldId;

            // Not equal to the empty string serves as the not-empty check described by the
            // handler name.
            newLogicItem.ComparisonOperator = LogicComparisons.NotEqual;
            newLogicItem.ComparisonValue = "";
            // The join condition is And, and the rule list holds only this one rule.
            newLogicItem.JoinCondition = JoinOperation.And;
            newLogicItem.UniqueID = System.Guid.NewGuid().ToString();

            List<LogicItem> logicItems = new List<LogicItem>();
            logicItems.Add(newLogicItem);

            WizardEventSubItem newItem3 = new WizardEventSubItem();
            newItem3.ItemType = SubItemType.LogicHandler;
            newItem3.EventID = eventID;
            newItem3.Name = "Fire when not empty: `PELVAVIO Integration Article Key`";
            // The handler stores the full list of rules as its Item.
            newItem3.Item = logicItems;
            newItem3.JoinType = SubItemJoinType.Binary;
            int id3 = wp2.Insert(newItem3);
        }
        /// <summary>
        /// Writes the listener item that ties the event to the after-packages-sent-to-screen link
        /// event.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider wp2 = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
      
            // A default-constructed AfterAddPackageToScreenLinkEventSetting is saved as the
            // listener, so the link event is handled with its default settings.
            System.Type t = typeof(AfterAddPackageToScreenLinkEventSetting);
            object obj = System.Activator.CreateInstance(t);

            WizardEventSubItem newItem2 = new WizardEventSubItem();
            newItem2.ItemType = SubItemType.EventTypeListener;
            newItem2.EventID = eventID;
            newItem2.Name = Resources.Link_AFTER_PACKAGES_SENT_TO_SCREEN;
            // A fixed UniqueID, so every article mapping created by this class carries a listener
            // with the same ID.
            newItem2.UniqueID = "PELVAVIO_AFTER_PACKAGES_SENT_TO_SCREEN";
            newItem2.Item = obj;
            newItem2.JoinType = SubItemJoinType.Binary;
            int id2 = wp2.Insert(newItem2);
        }


    }
}
