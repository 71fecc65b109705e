/*
 * Lets the user choose, for one wizard event, an export-task mapping and an export scope, and
 * stores that choice as an action sub-item of the event. The constructor fills ExportTypes from
 * the enum and builds a placeholder "Select Save Type" mapping. Setting EventParentID loads the
 * export-task mappings of the event's integration into Mappings, with the placeholder first, and
 * reselects the mapping whose ID was stored earlier through Item. For that reselection to happen,
 * Item must be set before EventParentID. SaveCommand wraps Item in a WizardEventSubItem, then
 * updates or inserts it depending on DatabaseID and closes the popup; CreateNewCommand and
 * EditCommand open the mapping editor popup through OpenPopupWindow.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Action;
using PriraVik.Integration.Business.DataProviders;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using ImportExport = PriraVik.Integration.Business.ImportExport;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    ///     View model for popup screen for IEOD Save
    /// </summary>
    public class EODExportActionSettingsPopupViewModel : PopupViewModelBase, IEODExportActionSettingsPopupViewModel
    {
        /// <summary>
        ///     Event aggreagator object.
        /// </summary>
        private IEventAggregator _EventAggregator = null;

        /// <summary>
        ///     Unity container object
        /// </summary>
        private IUnityContainer _Container = null;

        /// <summary>
        ///     logger object
        /// </summary>
        private ILogger _Logger = null;

        /// <summary>
        ///     Security permissions
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        ///     Links a popup view.
        /// </summary>
        public EODExportActionSettingsPopupViewModel(IEODExportActionSettingsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Link - Demand Save Values", "Link User Interface", "SaveObjectValuesAfterEvent", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // Placeholder entry shown while nothing is chosen. ValidationErrors and EditCommand
            // recognise it by reference, and its MappingUniqueID "DoNotUse" is the value the Item
            // setter ignores when settings are loaded back.
            this._Select = new IntegrationChildMapping();
            this._Select.Description = "Select Save Type";
            this._Select.MappingUniqueID = "DoNotUse";
            List<EODExportTypes> exportTypes = new List<EODExportTypes>();

            // Enum.GetValues yields every EODExportTypes value as a boxed object, each cast back,
            // so the list always holds the whole enum in ascending numeric order.
            foreach (object exportType in Enum.GetValues(typeof(EODExportTypes)))
            {
                exportTypes.Add((EODExportTypes)exportType);
            }

            this.ExportTypes = exportTypes;
            this.ExportType = EODExportTypes.Everything;
            // EventParentID is still null during construction, so this call returns at once; the
            // list is really filled when EventParentID is assigned.
            this.LoadIntegrationTypes();
        }

        /// <summary>
        ///     IEOD export type selected
        /// </summary>
        private EODExportTypes _ExportType;

        /// <summary>
        ///     Gets or sets the IEOD export type
        /// </summary>
        public EODExportTypes ExportType
        {
            get
            {
                return this._ExportType;
            }

            set
            {
                this._ExportType = value;
                // Inside the setter GetCurrentMethod returns the accessor "set_ExportType", and
                // Substring(4) strips the "set_" prefix, so the notification carries "ExportType".
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        ///     Collection of IEOD export types
        /// </summary>
        private List<EODExportTypes> _ExportTypes;

        /// <summary>
        ///     Gets or sets the Collection of IEOD export types
        /// </summary>
        public List<EODExportTypes> ExportTypes
        {
            get
            {
                return this._ExportTypes;
            }

            set
            {
                this._ExportTypes = value;
                // Same prefix stripping as ExportType: "set_ExportTypes" becomes "ExportTypes".
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        ///     Cancel command, closes popup.
        /// </summary>
        private RelayCommand _CancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (this._CancelCommand == null)
                {
                    this._CancelCommand = new RelayCommand((param) =>
                    {
                        // Only the window state changes, so nothing is stored and edits made in
                        // the popup are simply dropped.
                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => true);
                }

                return this._CancelCommand;
            }
        }

        /// <summary>
        ///     Save Command, updates popup turns it off.
        /// </summary>
        private RelayCommand _SaveCommand;

        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand((param) =>
                    {
                        IIntegrationWizardEventProvider eventProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
                        IIntegrationWizardEventSubItemProvider itemProvider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                        // The sub-item is rebuilt from current popup state on every save. Item
                        // reads SelectedMapping, so a mapping (the placeholder at least) must be
                        // selected here.
                        WizardEventSubItem eventItem = new WizardEventSubItem();
                        eventItem.ItemType = SubItemType.Action;
                        eventItem.Item = this.Item;
                        eventItem.Name = "Save Values on Demand";
                        // EventParentID must hold a value; reading .Value on an empty nullable
                        // throws InvalidOperationException.
                        eventItem.EventID = this._EventParentID.Value;

                        // A DatabaseID means an existing sub-item is being edited, so it is
                        // updated and its own ID published; otherwise a new row is inserted and
                        // the ID returned by Insert is published instead.
                        if (this._DatabaseID.HasValue)
                        {
                            eventItem.DatabaseID = this._DatabaseID.Value;
                            itemProvider.Update(eventItem);
                            this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(this._DatabaseID.Value);
                        }
                        else
                        {
                            int id = itemProvider.Insert(eventItem);
                            this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(id);
                        }

                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => true);
                }

                return this._SaveCommand;
            }
        }

        /// <summary>
        ///     Clear command, resets the export type and the selected mapping.
        /// </summary>
        private RelayCommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand((param) =>
                    {
                        // Resets the scope to the constructor default.
                        this.ExportType = EODExportTypes.Everything;

                        // After a load, Mappings[0] is always the placeholder, so this returns the
                        // selection to "Select Save Type".
                        if (this.Mappings.Count > 0)
                        {
                            this.SelectedMapping = this.Mappings[0];
                        }
                    },
                    (param) => true);
                }

                return this._ClearCommand;
            }
        }

        /// <summary>
        ///     Create new mapping
        /// </summary>
        private RelayCommand _CreateNewCommand;

        public ICommand CreateNewCommand
        {
            get
            {
                if (this._CreateNewCommand == null)
                {
                    this._CreateNewCommand = new RelayCommand((param) =>
                    {
                        // CreateNewMapping stores a new sub-item and opens the editor popup
                        // itself; this popup is closed afterwards.
                        this.CreateNewMapping();
                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => true);
                }

                return this._CreateNewCommand;
            }
        }

        /// <summary>
        ///     Edit Existing Mapping
        /// </summary>
        private RelayCommand _EditCommand;

        public ICommand EditCommand
        {
            get
            {
                if (this._EditCommand == null)
                {
                    this._EditCommand = new RelayCommand((param) =>
                    {
                        // Nothing happens for an empty selection or the placeholder, since neither
                        // has a stored mapping to open.
                        if (this.SelectedMapping != null && this.SelectedMapping != this._Select)
                        {
                            IEditingEventType typeProvider = this._Container.Resolve<IEditingEventType>();
                            IIntegrationMappingProvider mappingProvider = this._Container.Resolve<IIntegrationMappingProvider>();
                            IIntegrationWizardEventProvider eventProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
                            IIntegrationWizardEventSubItemProvider itemProvider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            Type type = typeProvider.ObjectType;
                            // The editor is given the integration that owns the event, looked up
                            // from the event ID, not the event ID itself.
                            int parentID = eventProvider.Get(this._EventParentID.Value).IntegrationID;
                            EditMappingPopupViewModel vm = this._Container.Resolve<EditMappingPopupViewModel>();
                            vm.Batch = false;
                            // Describes the mapping as a synchronous, non-batch export task for
                            // the event's object type, with the same fixed grouping and
                            // integration GUIDs that CreateNewMapping uses.
                            vm.IntegrationType = new IntegrationServiceItem()
                            {
                                BatchDisplayBlockingStatus = false,
                                BatchDisplayResultMessage = false,
                                BatchGroupingID = string.Empty,
                                BatchProvider = null,
                                BatchThreadingAllowed = false,
                                Description = this.SelectedMapping.MappingName,
                                IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC",
                                IntegrationGUID = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7",
                                IntegrationMappingType = IntegrationImportExportType.ExportTask,
                                IntegrationProvider = null,
                                ObjectType = type,
                                ProcessType = IntegrationProcessType.Synchronous
                            };
                            // Unique ID and DatabaseID come from the selected mapping, so the
                            // editor addresses that existing mapping.
                            vm.IntegrationParentID = parentID;
                            vm.IntegrationUnqiueID = this.SelectedMapping.MappingUniqueID;
                            vm.DatabaseID = this.SelectedMapping.DatabaseID;
                            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                            vm.Description = this.SelectedMapping.Description;
                        }
                    },
                    (param) => true);
                }

                return this._EditCommand;
            }
        }

        /// <summary>
        ///     Database ID
        /// </summary>
        private int? _DatabaseID = null;

        /// <summary>
        ///     Gets or sets the database id
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return this._DatabaseID;
            }

            set
            {
                // No change notification; the value only decides between update and insert in
                // SaveCommand.
                this._DatabaseID = value;
            }
        }

        /// <summary>
        ///     Id of parent wizard event
        /// </summary>
        private int? _EventParentID = null;

        /// <summary>
        ///     Gets or sets the parent id for event action is attached to.
        /// </summary>
        public int? EventParentID
        {
            get
            {
                return this._EventParentID;
            }

            set
            {
                this._EventParentID = value;

                // Only a real value reloads the mappings; assigning null leaves the current list
                // and selection as they are.
                if (value.HasValue)
                {
                    this.LoadIntegrationTypes();
                }
            }
        }

        /// <summary>
        ///     Object to be saved and persisted in db.
        /// </summary>
        public object Item
        {
            get
            {
                // A fresh settings object is built on each read from the current selection and
                // scope; if the placeholder is selected the stored ID is "DoNotUse".
                return new EODSaveActionSettings()
                {
                    IntegrationUniqueID = this.SelectedMapping.MappingUniqueID,
                    ExportType = this.ExportType
                };
            }

            set
            {
                if (value != null && value is EODSaveActionSettings)
                {
                    EODSaveActionSettings settings = (EODSaveActionSettings)value;

                    // The placeholder ID means no mapping was chosen when the settings were saved,
                    // so the current selection and export type are kept.
                    if (settings.IntegrationUniqueID == "DoNotUse")
                    {
                        return;
                    }

                    // The ID is only remembered here; it takes effect the next time
                    // LoadIntegrationTypes runs, which is why Item has to be set before
                    // EventParentID.
                    this._selectedID = settings.IntegrationUniqueID;
                    this.ExportType = settings.ExportType;
                }
            }
        }

        /// <summary>
        ///     Type of object to be saved and persisted in db.
        /// </summary>
        public Type ItemType
        {
            get
            {
                return typeof(SaveObjectActionSettings);
            }
        }

        /// <summary>
        ///     The name to write to the db table field displayed to the user.
        /// </summary>
        public string Name
        {
            get
            {
                // Built from the selected mapping, e.g. a mapping described as "Orders" gives
                // "Save Values: Orders", and the placeholder gives "Save Values: Select Save
                // Type".
                return "Save Values: " + this.SelectedMapping.Description;
            }

            set
            {
            }
        }

        /// <summary>
        ///     Opens this popup.
        /// </summary>
        public void Show()
        {
            PopupViewModelBase viewModel = this;

            if (viewModel != null)
            {
                // The popup is shown by whatever handles OpenPopupWindow; this view model only
                // publishes itself.
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
            }
        }

        /// <summary>
        ///     Create New Mapping
        /// </summary>
        public void CreateNewMapping()
        {
            IEditingEventType typeProvider = this._Container.Resolve<IEditingEventType>();
            IIntegrationMappingProvider mappingProvider = this._Container.Resolve<IIntegrationMappingProvider>();
            IIntegrationWizardEventProvider eventProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider itemProvider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            // One GUID string links the new settings stored on the event with the mapping created
            // in the editor popup opened below.
            string integrationUniqueID = Guid.NewGuid().ToString();

            // Without a parent event there is nothing to attach the action to, so the method does
            // nothing.
            if (this._EventParentID.HasValue)
            {
                int parentID = eventProvider.Get(this._EventParentID.Value).IntegrationID;
                int? newDatabaseID = null;
                Type type = typeProvider.ObjectType;
                string jobName = typeProvider.EventName;

                if (jobName == null && typeProvider.ObjectType != null)
                {
                    jobName = typeProvider.ObjectType.Name;
                }
                else
                {
                    jobName = "Save Values";
                }

                // The stored settings carry only the new unique ID; the editor popup fills in the
                // mapping under that ID.
                SaveObjectActionSettings newSettings = new SaveObjectActionSettings();
                newSettings.IntegrationUniqueID = integrationUniqueID;
                WizardEventSubItem actionToSaveForEvent = new WizardEventSubItem();
                actionToSaveForEvent.ItemType = SubItemType.Action;
                actionToSaveForEvent.Item = newSettings;
                actionToSaveForEvent.Name = "Save Values";
                actionToSaveForEvent.EventID = this._EventParentID.Value;
                // The sub-item is inserted before the editor opens, so the event already holds the
                // action even if the editor is closed without saving.
                itemProvider.Insert(actionToSaveForEvent);

                if (newDatabaseID.HasValue)
                {
                    this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(newDatabaseID.Value);
                }
                else
                {
                    this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(-1);
                }

                // The editor gets the same export-task description as EditCommand, but with the
                // job name as description and a null DatabaseID because the mapping is new.
                var vm = this._Container.Resolve<EditMappingPopupViewModel>();
                vm.Batch = false;
                vm.IntegrationType = new IntegrationServiceItem()
                {
                    BatchDisplayBlockingStatus = false,
                    BatchDisplayResultMessage = false,
                    BatchGroupingID = string.Empty,
                    BatchProvider = null,
                    BatchThreadingAllowed = false,
                    Description = jobName,
                    IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC",
                    IntegrationGUID = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7",
                    IntegrationMappingType = IntegrationImportExportType.ExportTask,
                    IntegrationProvider = null,
                    ObjectType = type,
                    ProcessType = IntegrationProcessType.Synchronous
                };
                vm.IntegrationParentID = parentID;
                vm.DatabaseID = newDatabaseID;
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                vm.Description = "";
                // Description and unique ID are assigned after the open event is published, so the
                // editor receives them after it has been handed the view model.
                vm.IntegrationUnqiueID = integrationUniqueID;
            }
        }

        /// <summary>
        ///     Type of subitem, action, rule, logic
        /// </summary>
        public SubItemType SubItemType
        {
            get
            {
                // Fixed: this popup only ever produces action sub-items.
                return SubItemType.Action;
            }
        }

        /// <summary>
        ///     Gets the errors happened.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                // Reference comparison: only the placeholder object itself fails, not a real
                // mapping with the same description.
                if (this.SelectedMapping == this._Select)
                {
                    return "You must select a valid save type or create a new save type.";
                }

                return string.Empty;
            }
        }

        /// <summary>
        ///     Loads the integration save types.
        /// </summary>
        private void LoadIntegrationTypes()
        {
            // Guard that makes the constructor call harmless; mappings can only be found once the
            // parent event is known.
            if (!this._EventParentID.HasValue)
            {
                return;
            }

            IEditingEventType typeProvider = this._Container.Resolve<IEditingEventType>();
            Type type = typeProvider.ObjectType;
            IIntegrationMappingProvider mappingProvider = this._Container.Resolve<IIntegrationMappingProvider>();
            IIntegrationWizardEventProvider eventProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
            
            IIntegrationWizardEventSubItemProvider itemProvider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            // Mappings belong to the integration that owns the event, so the event is looked up
            // first to get its IntegrationID.
            int integrationParentID = eventProvider.Get(this._EventParentID.Value).IntegrationID;
            List<IntegrationChildMapping> mappings = mappingProvider.GetMappings(integrationParentID);
            List<IntegrationChildMapping> foundMappings = new List<IntegrationChildMapping>();
            List<string> names = new List<string>();
            names.Add(type.FullName);

            if (type.FullName == "PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterAddPackageToShipmentModel")
            {
                names.Add("PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment");
            }

            // Only ExportTask mappings are offered; mappings of any other type are dropped.
            foreach (var map in mappings)
            {
                if (map.MappingType == ImportExport.ExportTask)
                {
                    foundMappings.Add(map);
                }
            }

            // The placeholder goes to index 0, so it is the default selection and the entry
            // ClearCommand returns to.
            foundMappings.Insert(0, this._Select);
            this.Mappings = foundMappings;
            this.SelectedMapping = this._Select;

            // Restores the earlier choice by MappingUniqueID. If several mappings share the ID the
            // last one wins; if none matches, the placeholder stays selected.
            if (this._selectedID != null && this._selectedID.Trim() != string.Empty)
            {
                foreach (IntegrationChildMapping map in this.Mappings)
                {
                    if (map.MappingUniqueID == this._selectedID)
                    {
                        this.SelectedMapping = map;
                    }
                }
            }
        }

        /// <summary>
        /// Mappings
        /// </summary>
        private List<IntegrationChildMapping> _Mappings = null;

        /// <summary>
        /// Gets or sets the Mappings
        /// </summary>
        public List<IntegrationChildMapping> Mappings
        {
            get
            {
                return this._Mappings;
            }

            set
            {
                this._Mappings = value;
                this.OnPropertyChanged("Mappings");
            }
        }

        /// <summary>
        /// SelectedConfiguration
        /// </summary>
        private IntegrationChildMapping _Mapping = null;

        /// <summary>
        /// Gets or sets the selectedConfiguration
        /// </summary>
        public IntegrationChildMapping SelectedMapping
        {
            get
            {
                return this._Mapping;
            }

            set
            {
                this._Mapping = value;
                this.OnPropertyChanged("SelectedMapping");
            }
        }

        /// <summary>
        /// Starts empty, so the restore loop is skipped until Item supplies an ID.
        /// </summary>
        private string _selectedID = "";
        /// <summary>
        /// Created once in the constructor and reused by every reload, so reference checks against
        /// it stay valid.
        /// </summary>
        private IntegrationChildMapping _Select = null;
    }
}
