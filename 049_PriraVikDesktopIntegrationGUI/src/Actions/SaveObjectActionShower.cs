/*
 * Lets a user attach a "Save Values" action to a wizard event and then edit the writeback mapping
 * behind it in a popup. Show finds the integration through the parent event and looks up an
 * existing mapping by the stored unique ID. When there is no ID or no match, it inserts a new
 * Action sub-item. Either way it then publishes an OpenPopupWindow event carrying a configured
 * EditMappingPopupViewModel. The unique ID is the shared state: the Item setter loads it from
 * saved settings, Show may generate it, and the Item getter writes it back out. EventParentID must
 * be set before Show, or Show does nothing.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Integration.Business.Action;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public class SaveObjectActionShower : ISubItemControl, ISaveObjectActionShower
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public SaveObjectActionShower(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Empty rather than null, so the first Show on a fresh instance treats the mapping as
            // new and generates an ID.
            _UniqueId = "";
        }


        private int? _DatabaseID;
        private int? _EventParentID;

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }

        /// <summary>
        /// Show reads this to load the parent event, and it becomes the EventID of any sub-item
        /// that Show inserts.
        /// </summary>
        public int? EventParentID
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
            }
        }

        /// <summary>
        /// Builds a new SaveObjectActionSettings on every read, carrying only the current unique
        /// ID, so changes made to the returned object are not kept.
        /// </summary>
        public object Item
        {
            get
            {
                SaveObjectActionSettings playsound = new SaveObjectActionSettings();

                playsound.IntegrationUniqueID = _UniqueId;

                return playsound;

            }
            set
            {
                // Null and any other type are ignored, and the previous unique ID is left in
                // place.
                if (value != null && value is SaveObjectActionSettings)
                {
                    SaveObjectActionSettings playsound = (SaveObjectActionSettings)value;
                    _UniqueId = playsound.IntegrationUniqueID;
                }
            }
        }

        private string _Name;

        public Type ItemType
        {
            get
            {
                return typeof(IntegrationChildMapping);
            }
        }

        private void CreateAction()
        {
            var items = _Container.Resolve<IIntegrationWizardEventProvider>();
            var subitems = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
        }

        private object _Item;
        string _UniqueId;
        public void Show()
        {
            var ied = _Container.Resolve<IEditingEventType>();
            var mappingprovider = _Container.Resolve<IIntegrationMappingProvider>();
            var eventprovider = _Container.Resolve<IIntegrationWizardEventProvider>();
            var subeventprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>(); 

            string guid = Guid.NewGuid().ToString();
            // Without a parent event there is no integration to attach to, so Show returns after
            // only resolving services.
            if (_EventParentID != null)
            {
                var eventitem = eventprovider.Get(_EventParentID.Value);
                int parentintegration = eventitem.IntegrationID;

                bool save = false;
                int? dbid=null;

                //get the selected type
                var t = ied.ObjectType;
                //create a label for the mapping
                string typename = ied.EventName ;
                // The label falls back in order: event name, then the selected type's name, then
                // "Save Values". For example, with no event name and an object type named Invoice,
                // the label becomes "Invoice".
                if (typename == null && ied.ObjectType != null)
                    typename = ied.ObjectType.Name;
                else if (typename == null)
                    typename = "Save Values";

                // A null, empty or whitespace-only ID means no mapping exists yet, so a new GUID
                // becomes its ID and the sub-item must be saved.
                if (_UniqueId == null || _UniqueId.Trim() == "")
                {
                    save = true;
                    _UniqueId = Guid.NewGuid().ToString();
                }
                else
                {
                    // The ID is matched against the MappingUniqueID of every mapping of the parent
                    // integration. If several share it, the first is used; if none match, save is
                    // set instead.
                    var sss = mappingprovider.GetMappings(parentintegration);
                    if (sss.Where(m => m.MappingUniqueID == _UniqueId).Count() > 0)
                    {
                        var s = sss.Where(m => m.MappingUniqueID == _UniqueId).First();

                        dbid = s.DatabaseID;
                        // The summary entry is reloaded by database ID to reach its Mapping. That
                        // mapping's data type then replaces the label, and when its TypeString is
                        // non-blank it also replaces the object type taken from the editing event.
                        s = mappingprovider.Get(s.DatabaseID.Value);
                        typename = s.Mapping.DataType.ToString();
                        if (s.Mapping.DataType.TypeString != null && s.Mapping.DataType.TypeString.Trim() != "")
                            t = PriraVik.Client.Infrastructure.GetTypes.ReturnType(s.Mapping.DataType.TypeString);

                    }
                    else
                        save = true;
                }
                // Runs after the ID is settled, because Item captures _UniqueId and the stored
                // sub-item must carry the same ID the popup receives.
                if (save)
                {
                    //Save the item
                    WizardEventSubItem item1 = new WizardEventSubItem();

                    item1.ItemType = SubItemType.Action;
                    item1.Item = Item;
                    item1.Name = "Save Values";
                    item1.EventID = _EventParentID.Value;
                    subeventprovider.Insert(item1);


                    // dbid is only assigned on the branch that leaves save false, so whenever this
                    // runs dbid is null and -1 is published.
                    if (dbid == null)
                        this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(-1);
                    else
                        this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(dbid.Value);


                }
                // Configures the popup as a single, manually run export into the custom writeback
                // integration. It is keyed by the parent integration, the unique ID and the
                // database ID, which is null for a new mapping.
                var popup = _Container.Resolve<EditMappingPopupViewModel>();
                popup.Batch = false;
                popup.IntegrationType = new PriraVik.Client.Infrastructure.Integration.IntegrationServiceItem()
                {
                    BatchDisplayBlockingStatus = false,
                    BatchDisplayResultMessage = false,
                    BatchGroupingID = "",
                    BatchProvider = null,
                    BatchThreadingAllowed = false,
                    Description = typename,
                    IntegrationGroupingID = Models.CustomWriteback.WRITEBACK_GROUPING_ID,
                    IntegrationGUID = Models.CustomWriteback.WRITEBACK_ID,
                    IntegrationMappingType = PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.Export,
                    IntegrationProvider = null,
                    ObjectType = t,
                    ProcessType = PriraVik.Client.Infrastructure.Integration.IntegrationProcessType.ManuallyRun,
                };
                popup.IntegrationParentID = parentintegration;
                popup.IntegrationUnqiueID = _UniqueId;
                popup.DatabaseID = dbid;


                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                // Set after publishing, so any handler that runs synchronously during Publish
                // still sees the earlier Description.
                popup.Description = "Writeback " + typename;
            }
        }

        





        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Action;
            }
        }


        /// <summary>
        /// Always empty, so this sub-item never reports validation errors.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                return "";
            }
        }
    }
}
