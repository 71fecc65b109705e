/*
 * Backs a popup that picks which stored mapping a "Save Values" action setting uses, and saves
 * that choice as a sub item of a wizard event. Setting EventParentID runs LoadIntegrationTypes. It
 * finds the integration that owns the event and keeps only mappings whose MappingName matches the
 * editing object's type. It also puts a placeholder entry first, then uses the ID remembered by
 * the Item setter to preselect a mapping. SaveCommand turns the current selection into a
 * SaveObjectActionSettings through the Item getter, inserts or updates the sub item, and publishes
 * LogicItemSavedEvent. CreateNewMapping and EditCommand instead send an EditMappingPopupViewModel
 * through OpenPopupWindow so the mapping itself can be created or changed, resolving their
 * providers from the container on each use.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IoC;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.Extensions;
using PriraVik.Desktop.Integration.GUI.Services;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Desktop.Integration.GUI.Views.Configuration;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Action;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Popup for editing the save values action
    /// </summary>
    public class SaveObjectActionPopupViewModel : PopupViewModelBase, ISaveObjectActionPopupViewModel
    {
        #region "Protected Members"

        /// <summary>
        /// Contains the event aggregator
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// Contains the unity container
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// Contains the logger
        /// </summary>
        private ILogger _Logger;

        /// <summary>
        /// Contains the user security permissions
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion


        #region "Constructor and Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="securityRegistry"></param>
        /// <param name="logger"></param>
        /// <param name="container"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="view"></param>
        public SaveObjectActionPopupViewModel(ISaveObjectActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Link - Save Values", "Link User Interface", "SaveObjectValuesAfterEvent", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // _Select is the placeholder first entry of every loaded list. ValidationErrors and
            // EditCommand compare against this exact instance by reference, so it is created once
            // here and never replaced. Its MappingUniqueID "DoNotUse" is what the Item getter
            // yields while it is selected, and the Item setter ignores that value.
            _Select = new IntegrationChildMapping();
            _Select.Description = "Select Save Type";
            _Select.MappingUniqueID = "DoNotUse";
        }

        /// <summary>
        /// Dispse of things
        /// </summary>
        public void Dispose()
        {
            
        }
        #endregion


        #region "Public Commands"

        /// <summary>
        /// Contains the cancel command
        /// </summary>
        private RelayCommand _CancelCommand;

        /// <summary>
        /// Contains the cancel command
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Closing through WindowState writes nothing to the providers; the current
                    // selection stays only in this view model.
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Closed;
                    },
                    param => true);
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// Contains the save command
        /// </summary>
        private RelayCommand _SaveCommand;

        /// <summary>
        /// Contains the save function
        /// </summary>
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        IIntegrationWizardEventProvider iwep = _Container.Resolve<IIntegrationWizardEventProvider>();
                        IIntegrationWizardEventSubItemProvider iwtwep = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();


                        // The sub item carries the settings from the Item getter, which reads
                        // SelectedMapping, so a selection and an EventParentID value are both
                        // needed at this point.
                        PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem item = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
                        item.ItemType = SubItemType.ActionSetting;
                        item.Item = this.Item;
                        item.Name = "Save Values";
                        item.EventID = EventParentID.Value;

                        // A DatabaseID means the action already exists, so that row is updated and
                        // its ID published. Otherwise Insert creates the row and the ID it returns
                        // is published, so listeners of LogicItemSavedEvent get the ID in both
                        // cases.
                        if (DatabaseID.HasValue == true)
                        {
                            item.DatabaseID = DatabaseID.Value;
                            iwtwep.Update(item);
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                        }
                        else
                        {
                            int databaseID = iwtwep.Insert(item);
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(databaseID);
                        }

                        WindowState = PopupWindowState.Closed;
                    },
                    param => true);
                }

                return _SaveCommand;
            }
        }

        /// <summary>
        /// Contains the create new command
        /// </summary>
        private RelayCommand _CreateNewCommand;

        /// <summary>
        /// Contains the create new command
        /// </summary>
        public System.Windows.Input.ICommand CreateNewCommand
        {
            get
            {
                if (_CreateNewCommand == null)
                {
                    _CreateNewCommand = new RelayCommand(param =>
                    {

                        // CreateNewMapping does its own insert and opens the mapping editor, so
                        // this popup just closes afterwards without going through SaveCommand.
                        CreateNewMapping();

                        WindowState = PopupWindowState.Closed;

                    },
                    param => true);
                }

                return _CreateNewCommand;
            }
        }


        /// <summary>
        /// Contains the edit command
        /// </summary>
        private RelayCommand _EditCommand;

        /// <summary>
        /// Contains the edit command
        /// </summary>
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(param =>
                    {
                        // Nothing happens when no mapping or the placeholder is selected, because
                        // there is no stored mapping to open.
                        if (SelectedMapping != null && SelectedMapping != _Select)
                        {
                            IEditingEventType ieet = _Container.Resolve<IEditingEventType>();

                            IIntegrationMappingProvider imp = _Container.Resolve<IIntegrationMappingProvider>();
                            IIntegrationWizardEventProvider iwep = _Container.Resolve<IIntegrationWizardEventProvider>();
                            IIntegrationWizardEventSubItemProvider iwtwep = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            

                            Type objectType = ieet.ObjectType;

                            // The mapping editor is tied to the integration that owns the event,
                            // found by looking up the event that EventParentID refers to.
                            int parentmappingID = iwep.Get(EventParentID.Value).IntegrationID;

                            EditMappingPopupViewModel popup = _Container.Resolve<EditMappingPopupViewModel>();
                            popup.Batch = false;
                            // Describes a synchronous, non-batch mapping for the editing object's
                            // type, named after the selected mapping; the grouping and GUID
                            // strings match those used in CreateNewMapping.
                            popup.IntegrationType = new IntegrationServiceItem()
                            {
                                BatchDisplayBlockingStatus = false,
                                BatchDisplayResultMessage = false,
                                BatchGroupingID = "",
                                BatchProvider = null,
                                BatchThreadingAllowed = false,
                                Description = SelectedMapping.MappingName,
                                IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC",
                                IntegrationGUID = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7",
                                IntegrationMappingType = IntegrationImportExportType.Mapping,
                                IntegrationProvider = null,
                                ObjectType = objectType,
                                ProcessType = IntegrationProcessType.Synchronous
                            };
                            // The selected mapping's unique ID and database ID tell the editor
                            // which stored mapping it works on.
                            popup.IntegrationParentID = parentmappingID;
                            popup.IntegrationUnqiueID = SelectedMapping.MappingUniqueID;
                            popup.DatabaseID = SelectedMapping.DatabaseID;

                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);

                            popup.Description = SelectedMapping.Description;

                        }



                    },
                    param => true);
                }

                return _EditCommand;
            }
        }

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Contains the database ID
        /// </summary>
        public int? DatabaseID
        {
            // Holds the stored sub item's ID; null makes SaveCommand insert rather than update.
            get;
            set;
        }

        /// <summary>
        /// Contains the event parent ID
        /// </summary>
        private int? _EventParentID;

        /// <summary>
        /// Contains the event this is bound to. Comes from the tree data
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
                // A non-null value reloads the mapping list at once; null only stores the value
                // and leaves Mappings and SelectedMapping as they were.
                if (value.HasValue)
                {
                    LoadIntegrationTypes();
                }
            }
        }


        /// <summary>
        /// Contains the item that is being sent for editing. When set this screen updates
        /// </summary>
        public object Item
        {
            get
            {
                // A new settings object is built on every read from the current SelectedMapping;
                // with the placeholder selected it carries "DoNotUse".
                SaveObjectActionSettings settings = new SaveObjectActionSettings();

                settings.IntegrationUniqueID = SelectedMapping.MappingUniqueID;

                return settings;
            }
            set
            {
                // Only the unique ID is kept, in _selectedID, and it is matched only when
                // LoadIntegrationTypes runs. Item therefore has to be set before EventParentID for
                // the stored mapping to be preselected. Null, other types and the placeholder's ID
                // are ignored, so any earlier _selectedID stays in place.
                if (value != null && value is SaveObjectActionSettings)
                {
                    SaveObjectActionSettings settings = (SaveObjectActionSettings)value;
                    if (settings.IntegrationUniqueID == "DoNotUse")
                    {
                        return;
                    }
                    _selectedID = settings.IntegrationUniqueID;
                }
            }
        }

        /// <summary>
        /// Contains the type of sub item that this is
        /// </summary>
        public Type ItemType
        {
            get
            {
                return typeof(SaveObjectActionSettings);
            }
        }

        /// <summary>
        /// Name of the item. Derived in the edit method.
        /// </summary>
        public string Name
        {
            get
            {
                // With a mapping described as "Orders" selected this gives "Save Values: Orders";
                // the setter discards any value.
                return "Save Values: " + SelectedMapping.Description;
            }

            set
            {
            }
        }



        /// <summary>
        /// Shows the window popup
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }



        /// <summary>
        /// Create a new save values item and open its mapping for editing
        /// </summary>
        public void CreateNewMapping()
        {
            IEditingEventType ieet = _Container.Resolve<IEditingEventType>();

            IIntegrationMappingProvider imp = _Container.Resolve<IIntegrationMappingProvider>();
            IIntegrationWizardEventProvider iwep = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider iwtwep = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            String strGuid = Guid.NewGuid().ToString();
            int? databaseID = null;

            // Without an EventParentID there is no event to attach to, so nothing is inserted,
            // published or opened.
            if (EventParentID.HasValue)
            {
                int parentmappingID = iwep.Get(EventParentID.Value).IntegrationID;

                databaseID = null;

                Type objectType = ieet.ObjectType;

                // This fresh GUID is both stored in the action settings inserted below and handed
                // to the mapping editor as its unique ID, so the saved action and the mapping
                // being created share the same ID.
                string unqiueID = Guid.NewGuid().ToString();

                string description = ieet.EventName;

                if (description == null && ieet.ObjectType != null)
                {
                    description = ieet.ObjectType.Name;
                }
                else
                {
                    description = "Save Values";
                }

                SaveObjectActionSettings settings = new SaveObjectActionSettings();
                settings.IntegrationUniqueID = unqiueID;

                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem item = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
                item.ItemType = SubItemType.ActionSetting;
                item.Item = settings;
                item.Name = "Save Values";
                item.EventID = EventParentID.Value;

                // The action row is inserted before the editor opens, so it exists whatever
                // happens in the mapping editor.
                iwtwep.Insert(item);


                if (databaseID.HasValue == true)
                {
                    _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(databaseID.Value);
                }
                else
                {
                    _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(-1);
                }



                // The editor receives a null DatabaseID and, after publishing, an empty
                // description, unlike EditCommand, which passes the selected mapping's values.
                EditMappingPopupViewModel popup = _Container.Resolve<EditMappingPopupViewModel>();
                popup.Batch = false;
                popup.IntegrationType = new IntegrationServiceItem()
                {
                    BatchDisplayBlockingStatus = false,
                    BatchDisplayResultMessage = false,
                    BatchGroupingID = "",
                    BatchProvider = null,
                    BatchThreadingAllowed = false,
                    Description = description,
                    IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC",
                    IntegrationGUID = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7",
                    IntegrationMappingType = IntegrationImportExportType.Mapping,
                    IntegrationProvider = null,
                    ObjectType = objectType,
                    ProcessType = IntegrationProcessType.Synchronous
                };
                popup.IntegrationParentID = parentmappingID;
                popup.DatabaseID = databaseID;

                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);

                // These two are assigned after the popup is published, on the same instance that
                // was sent through OpenPopupWindow.
                popup.Description = "";
                popup.IntegrationUnqiueID = unqiueID;
            }
        }


        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.ActionSetting;
            }
        }

        /// <summary>
        /// Validation errors
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                // The check is by reference against the placeholder. An empty string means the
                // selection is acceptable, so an error appears only while "Select Save Type" is
                // chosen.
                if (SelectedMapping == _Select)
                {
                    return "You must select a valid save type or create a new save type.";
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Load the integration types (save tyoe)
        /// </summary>
        private void LoadIntegrationTypes()
        {
            if (!EventParentID.HasValue)
            {
                return;
            }

            // The accepted names start with the editing object's full type name; a mapping is
            // offered when its MappingName equals any entry in typenames.
            Type objectType = _Container.Resolve<IEditingEventType>().ObjectType;

            IIntegrationMappingProvider imp = _Container.Resolve<IIntegrationMappingProvider>();
            IIntegrationWizardEventProvider iwep = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider iwtwep = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            int parentmappingID = iwep.Get(EventParentID.Value).IntegrationID;
            List<IntegrationChildMapping> mappings = imp.GetMappings(parentmappingID);

            List<IntegrationChildMapping> localmappings = new List<IntegrationChildMapping>();

            List<string> typenames = new List<string>();
            typenames.Add(objectType.FullName);

            // Allow the post view to be reported and saved
            if (objectType.FullName == "PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterAddPackageToShipmentModel")
            {
                typenames.Add("PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment");
            }

            foreach (IntegrationChildMapping mapping in mappings)
            {
                if (typenames.Contains(mapping.MappingName))
                {
                    localmappings.Add(mapping);
                }
            }

            // The placeholder goes first and is selected by default, so a fresh action stays
            // invalid until a real mapping is chosen.
            localmappings.Insert(0, _Select);

            Mappings = localmappings;
            SelectedMapping = _Select;

            // Try and load the mapping with the save selected value
            if (_selectedID != null && _selectedID.Trim() != "")
            {
                // Each matching entry is selected in turn, so with duplicate unique IDs the last
                // one wins; with no match the placeholder stays selected.
                foreach (var mapping in Mappings)
                {
                    if (mapping.MappingUniqueID == _selectedID)
                    {
                        SelectedMapping = mapping;
                    }
                }
            }
                
                    
        }

        /// <summary>
        /// Contains the mappings
        /// </summary>
        private List<IntegrationChildMapping> _Mappings;

        /// <summary>
        /// Contains the mappings 
        /// </summary>
        public List<IntegrationChildMapping> Mappings
        {
            get
            {
                return _Mappings;
            }

            set
            {
                _Mappings = value;
            }
        }


        /// <summary>
        /// Contains the selected ID
        /// </summary>
        private string _selectedID = "";

        /// <summary>
        /// Contains the select item
        /// </summary>
        private IntegrationChildMapping _Select;

        /// <summary>
        /// Contains the mapping property
        /// </summary>
        private IntegrationChildMapping _Mapping;

        /// <summary>
        /// Contains the selected mapping
        /// </summary>
        public IntegrationChildMapping SelectedMapping
        {
            get
            {
                return _Mapping;
            }

            set
            {
                _Mapping = value;
                // Raising the change lets a bound selection follow values set in code, such as the
                // preselection in LoadIntegrationTypes.
                OnPropertyChanged("SelectedMapping");
            }
        }
        #endregion
    }
}
