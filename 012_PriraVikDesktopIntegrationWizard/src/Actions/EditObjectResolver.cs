/*
 * Editor for the set-values action. It lets the user map values onto the object type of the event
 * being edited and saves those mappings as a wizard sub-item. Show gets the type from
 * IEditingEventType, or uses string if that throws. It takes any existing List<ImportMapping> from
 * Item and runs ISetObjectValues.EditMappedValues on a BackgroundWorker. When the worker finishes,
 * the handler builds a record whose payload is the mapping list. It updates the record if
 * DatabaseID is non-negative, inserts it otherwise, and then publishes LogicItemSavedEvent. Show
 * returns as soon as the worker starts.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public class EditObjectResolver : ISubItemControl, IEditObjectResolver
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        private ISavedScriptsAndTranslationService _scripts;

        private Nullable<int> _DatabaseID;
        private Nullable<int> _EventParentID;
        private Object _Item;
        private Type _ItemType;

        /// <summary>
        /// The mapping list the view edits and that is saved as the record's payload. Both the
        /// constructor and Show keep it non-null.
        /// </summary>
        private List<ImportMapping> _MappedValues;

        public EditObjectResolver(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _MappedValues = new List<ImportMapping>();
            // ItemType can be set here and starts as string.
            ItemType = typeof(string);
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
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        public string Name
        {
            get { return "Set Values Shipping Process"; }
            set { }
        }

        public void Show()
        {
            Type t;
            // If resolving IEditingEventType or reading its ObjectType fails for any reason, the
            // type falls back to String so editing can still begin.
            try
            {
                IEditingEventType eventType = _Container.Resolve<IEditingEventType>();
                t = eventType.ObjectType;
            }
            catch (Exception)
            {
                t = typeof(String);
            }
            if (_MappedValues == null)
                _MappedValues = new List<ImportMapping>();
            PriraVik.Client.Infrastructure.Services.ISetObjectValues view = _Container.Resolve<PriraVik.Client.Infrastructure.Services.ISetObjectValues>();
            // When Item already holds mappings, that same list object goes to the editor, so
            // changes made in place show through Item as well. If Item is null or of another type,
            // the current _MappedValues is kept.
            if (Item != null && Item is List<ImportMapping>)
            {
                _MappedValues = (List<ImportMapping>)Item;
            }
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                // Runs on a thread-pool thread. Passing the field by ref lets the view replace the
                // list; DatabaseItem then reads whatever the field holds, while Item still points
                // to the earlier list.
                view.EditMappedValues(t, ref _MappedValues);
            };
            // Raised through the synchronization context captured by RunWorkerAsync, which is the
            // UI thread when Show is called from it. It runs whether or not the edit threw, and it
            // saves in both cases.
            worker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
            {

                IIntegrationWizardEventSubItemProvider dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                WizardEventSubItem dbItem = DatabaseItem;

                // An existing ID leads to Update, so reopening a stored step rewrites it instead
                // of adding a second record.
                if (DatabaseID.HasValue && DatabaseID.Value > -1)
                {
                    dataProvider.Update(dbItem);
                }
                else
                {
                    DatabaseID = dataProvider.Insert(dbItem);
                }

                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Builds a fresh record on each read, with -500 marking a missing ID. For example, no
        /// DatabaseID and EventParentID 3 give DatabaseID -500 and EventID 3.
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
                item.Item = _MappedValues;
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

        public string ValidationErrors
        {
            get { return ""; }
        }
    }
}
