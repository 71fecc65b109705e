/*
 * Editor behind the cancel action. It shows no window and instead saves the step as a wizard
 * sub-item record. Show does its work only while DatabaseID is null or negative, which means the
 * step has not been stored yet. In that case it builds a record through DatabaseItem, inserts it
 * with the sub-item provider from the container, keeps the returned ID and publishes
 * LogicItemSavedEvent with it. Once DatabaseID holds a non-negative ID, later Show calls do
 * nothing.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public class CancelResolver : ISubItemControl, ICancelResolver
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        private ISavedScriptsAndTranslationService _scripts;

        /// <summary>
        /// Stays null until the wizard assigns a stored ID or Show inserts the record.
        /// </summary>
        private Nullable<int> _DatabaseID;
        private Nullable<int> _EventParentID;
        private Object _Item;

        public CancelResolver(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Starts as an empty string to match ItemType. The saved payload comes from
            // DatabaseItem, not from Item.
            Item = "";

            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        public Nullable<int> DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }

        public Nullable<int> EventParentID
        {
            get { return _EventParentID; }
            set { _EventParentID = value; }
        }

        public object Item
        {
            get { return _Item; }
            set { _Item = value; }
        }

        public Type ItemType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// Fixed label. Assignments are ignored, so the saved record always carries this name.
        /// </summary>
        public string Name
        {
            get { return "Cancel Shipping Process"; }
            set { }
        }

        public void Show()
        {
            
            // A non-negative DatabaseID means the record already exists, so nothing is written.
            if (!_DatabaseID.HasValue || _DatabaseID.Value < 0)
            {
                IIntegrationWizardEventSubItemProvider dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                WizardEventSubItem dbItem = DatabaseItem;

                if (DatabaseID.HasValue && DatabaseID.Value > -1)
                {
                    dataProvider.Update(dbItem);
                }
                else
                {
                    DatabaseID = dataProvider.Insert(dbItem);
                }

                // Publishes the ID from Insert after the record has been written.
                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
            }
        }

        /// <summary>
        /// Builds a new record on every read, and any missing ID becomes -500. For example,
        /// DatabaseID null and EventParentID 7 give DatabaseID -500 and EventID 7. The payload is
        /// always a fresh CancelBeforeShipmentEventSettings with join type NONE and item type
        /// Action.
        /// </summary>
        WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem item = new WizardEventSubItem();
                if (DatabaseID.HasValue)
                    item.DatabaseID = DatabaseID.Value;
                else
                    item.DatabaseID = -500;
                if (EventParentID.HasValue)
                    item.EventID = EventParentID.Value;
                else
                    item.EventID = -500;
                item.Item = new CancelBeforeShipmentEventSettings();
                item.Name = Name;
                item.JoinType = SubItemJoinType.NONE;
                item.ItemType = SubItemType.Action;
                return item;
            }
        }

        public SubItemType SubItemType
        {
            get { return SubItemType.Action; }
        }

        /// <summary>
        /// Always empty, because the step takes no input.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }
    }
}
