/*
 * Sets up a quick-create event that presses the Ship button once a shipment object has been set.
 * CreateEventMapping inserts a wizard event under the given integration, then writes its listener,
 * logic and action sub-items in that order against the returned event ID, and finally publishes
 * IntegrationReloadList. The listener watches for the Shipment business type. The action is a list
 * holding one field action that presses Shipping_Shipment_ShipButton. Types from other assemblies
 * are loaded by name and filled through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents
{
    public class ProcessAfterImport : IEventQuickCreate
    {
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// A fixed UniqueID for the listener sub-item, so every event built here shares the same
        /// listener ID.
        /// </summary>
        private const string ListeningID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";

        public ProcessAfterImport(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #region IEventQuickCreate Members

        public string Description
        {
            get { return "Shipment Import Press Ship Button"; }
        }

        public void CreateEventMapping(int integrationParentID)
        {

            IEditingEventType er = _Container.Resolve<IEditingEventType>();
            IIntegrationWizardEventProvider IntegrationWizardEventType = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            string UniqueActionID = System.Guid.NewGuid().ToString();

            WizardEvent eventType = new WizardEvent();
            // The stored event's description reuses the Description property, so the event and the
            // quick-create entry show the same text.
            eventType.Events.Add(new ListeningEventItem() { EventDescription = Description });
            eventType.IntegrationID = integrationParentID;

            // The event is inserted first because it yields the ID that each Write call attaches
            // its sub-item to.
            int eventID = IntegrationWizardEventType.Insert(eventType);
            WriteEventListener(eventID);
            WriteLogicHandler(eventID);
            WriteAction(eventID, UniqueActionID);

            // Published only after the event and all its sub-items are stored, with "Save
            // Integration" as the payload.
            _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");
        }

        /// <summary>
        /// Builds a one-entry List of FieldActionToSave by reflection and stores it as an Action
        /// sub-item of the event under a new GUID.
        /// </summary>
        private void WriteAction(int eventID, string uniqueID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            Type editingButtonsType = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.FieldActionToSave");
            Type fieldActionType = GetTypes.ReturnType("PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.FieldAction");
            Type actionListType = typeof(System.Collections.Generic.List<>);
            // FieldActionToSave is known only by name, so List<> is closed over it at runtime. For
            // example, this yields List<FieldActionToSave> without a compile-time reference.
            Type constructedListType = actionListType.MakeGenericType(new Type[] { editingButtonsType });
            object itemAction = Activator.CreateInstance(constructedListType);

            // The entry and the list are both held as object because their types are only known at
            // runtime. After SetFields fills the entry, it is added through the non-generic IList
            // interface that List<T> implements.
            object actionIndividual = Activator.CreateInstance(editingButtonsType);
            List<PriraVik.DataHelper.ImportTemplate.ImportValues> actionSpecificSettings = new List<DataHelper.ImportTemplate.ImportValues>();
            // The Action value carries FieldAction as its DestinationType, while the FieldID value
            // has no DestinationType.
            actionSpecificSettings.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->Action", Value = "PressButton", DestinationType = fieldActionType });
            actionSpecificSettings.Add(new PriraVik.DataHelper.ImportTemplate.ImportValues { Destination = "->FieldID", Value = "Shipping_Shipment_ShipButton" });

            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref actionIndividual, actionSpecificSettings);

            ((IList)itemAction).Add(actionIndividual);

            WizardEventSubItem subItem = new WizardEventSubItem();
            subItem.ItemType = SubItemType.Action;
            subItem.EventID = eventID;
            // Item holds the whole list rather than the single entry, so the stored action is a
            // collection of field actions.
            subItem.Item = itemAction;
            subItem.Name = "Press Button: `Ship`";
            subItem.JoinType = SubItemJoinType.Insert;
            subItem.UniqueID = System.Guid.NewGuid().ToString();

            int subItemid = IntegrationWizardEventSubItem.Insert(subItem);
        }

        /// <summary>
        /// Adds no sub-item, so the event is stored with only its listener and its action.
        /// </summary>
        private void WriteLogicHandler(int eventID)
        {
        }

        /// <summary>
        /// Stores an EventListener sub-item from an ObjectSetEventSettings instance whose TypeName
        /// is the Shipment business object's full name, keyed by the ListeningID constant.
        /// </summary>
        private void WriteEventListener(int eventID)
        {
            IIntegrationWizardEventSubItemProvider IntegrationWizardEventSubItem = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            Type objectSetSettings = GetTypes.ReturnType("PriraVik.Desktop.Integration.GUI.Events.ObjectSetEventSettings");
            object objectSettings = Activator.CreateInstance(objectSetSettings);

            // DestinationType is set to String here, so TypeName receives the name as text rather
            // than a resolved Type.
            var shippingSettings = new System.Collections.Generic.List<PriraVik.DataHelper.ImportTemplate.ImportValues>()
                        {
                            new DataHelper.ImportTemplate.ImportValues { Destination = "->TypeName", Value = "PriraVik.BusinessObjects.Shipping.Shipment", DestinationType = typeof(String) }
                        };
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.SetFields(ref objectSettings, shippingSettings);

            WizardEventSubItem subitem = new WizardEventSubItem();
            subitem.ItemType = SubItemType.EventListener;
            subitem.EventID = eventID;
            subitem.Name = "Shipping: after shipment loaded";
            subitem.UniqueID = ListeningID;
            subitem.Item = objectSettings;
            subitem.JoinType = SubItemJoinType.Insert;

            int subItemid = IntegrationWizardEventSubItem.Insert(subitem);
        }
        #endregion
    }
}
