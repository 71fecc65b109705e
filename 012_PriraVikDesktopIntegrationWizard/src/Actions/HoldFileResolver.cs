/*
 * Editor behind the send-to-hold action. It opens no window. While DatabaseID is null or negative,
 * Show builds a record through DatabaseItem holding a new SendToHoldAction.SendToHoldSettings. It
 * inserts that record through the sub-item provider from the Unity container, stores the returned
 * ID and publishes LogicItemSavedEvent. A step that already has a non-negative ID is not written
 * again.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public class HoldFileResolver : ISubItemControl, IHoldFileResolver
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        private ISavedScriptsAndTranslationService _scripts;

        private Nullable<int> _DatabaseID;
        private Nullable<int> _EventParentID;
        private Object _Item;

        public HoldFileResolver(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Item starts as an empty string and is not read when the record is built.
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

        public string Name
        {
            // Constant label; the setter ignores any assignment.
            get { return "Cancel shipment send to hold"; }
            set { }
        }

        public void Show()
        {
            
            // Skips the save when the step already has a non-negative ID.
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

                // Announces the ID from Insert once the record exists.
                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
            }
        }

        /// <summary>
        /// Created anew on every read, and each missing ID becomes -500, so null DatabaseID and
        /// null EventParentID give -500 for both. The payload is a fresh SendToHoldSettings from
        /// SendToHoldAction, with join type NONE and item type Action.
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
                item.Item = new SendToHoldAction.SendToHoldSettings();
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
        /// Always empty, because this step takes no input.
        /// </summary>
        public string ValidationErrors
        {
            get { return ""; }
        }
    }
}
