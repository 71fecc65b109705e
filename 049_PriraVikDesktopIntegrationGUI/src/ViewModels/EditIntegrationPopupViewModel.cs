/*
 * Backs the popup that edits one stored link profile. Assigning DatabaseID loads the profile, its
 * child import and export mappings and its saved wizard events. The commands create, edit, back
 * up, restore and delete those items. Six panel flags (quick create, advanced create, data
 * mappings, event mappings, imports, exports) hide one another through their setters, and the
 * import and export flags also refilter EventIntegrations. Editing is handed to other popup view
 * models resolved from the Unity container and opened by publishing OpenPopupWindow on the Prism
 * event aggregator. Deletes confirm through DialogBoxService and run their storage calls on
 * BackgroundWorker threads behind a status dialog. The constructor subscribes to reload events and
 * Dispose removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Action;
using PriraVik.Integration.Business.BackupRestore;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using ImportExport = PriraVik.Integration.Business.ImportExport;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{

    /// <summary>
    /// View model for the edit-profile popup. The base constructor receives the view, the
    /// container, three fixed strings and a Normal window state. Most state stays empty until
    /// DatabaseID is assigned, because that setter drives LoadItem.
    /// </summary>
    public class EditIntegrationPopupViewModel : PopupViewModelBase, IEditIntegrationPopupViewModel, IDisposable
    {
        /// <summary>
        /// Panel flag. Like the other five, its setter stores the value and raises PropertyChanged
        /// even when the value is unchanged. Only a true value cascades, and the only flag a
        /// cascade sets true is DataMappingsShowing (from Imports or Exports). Since
        /// DataMappingsShowing itself only clears flags, every chain of setter calls ends.
        /// </summary>
        private bool _AdvancedCreateShowing = false;
        public bool AdvancedCreateShowing
        {
            get
            {
                return _AdvancedCreateShowing;
            }
            set
            {
                _AdvancedCreateShowing = value;
                OnPropertyChanged("AdvancedCreateShowing");

                // Advanced create takes the whole popup, so it clears quick create, data mappings,
                // event mappings, imports and exports.
                if (value)
                {
                    QuickCreateShowing = false;
                    DataMappingsShowing = false;
                    EventMappingsShowing = false;
                    ImportsShowing = false;
                    ExportsShowing = false;
                }
            }
        }
        private bool _ExportsShowing = false;
        public bool ExportsShowing
        {
            get
            {
                return _ExportsShowing;
            }
            set
            {
                _ExportsShowing = value;
                OnPropertyChanged("ExportsShowing");

                // Exports are a sub-view of the data mappings panel. Turning exports on also turns
                // DataMappingsShowing on, which hides quick create, events and advanced create.
                // ImportsShowing is cleared before SetVisibleIntegrationMappings runs so the
                // filter keeps only Export mappings.
                if (value)
                {
                    DataMappingsShowing = true;
                    ImportsShowing = false;
                    SetVisibleIntegrationMappings();
                    ImportExportTitle = "Export Mappings";
                }
            }
        }
        private bool _ImportsShowing = false;
        public bool ImportsShowing
        {
            get
            {
                return _ImportsShowing;
            }
            set
            {
                 // Mirrors ExportsShowing. For example, while exports are showing, setting this to
                 // true clears ExportsShowing (a false set never cascades) and shows data
                 // mappings. The filter then keeps only Import mappings and the title becomes
                 // Import Mappings.
                 _ImportsShowing = value;
                OnPropertyChanged("ImportsShowing");

                if (value)
                {
                    ExportsShowing = false;
                    DataMappingsShowing = true;
                    SetVisibleIntegrationMappings();
                    ImportExportTitle = "Import Mappings";
                }
            }
        }

        private bool _QuickCreateShowing = false;
        public bool QuickCreateShowing
        {
            get
            {
                return _QuickCreateShowing;
            }
            set
            {
                _QuickCreateShowing = value;
                OnPropertyChanged("QuickCreateShowing");


                // Quick create is exclusive: turning it on clears all five other panel flags.
                if (value)
                {
                    DataMappingsShowing = false;
                    EventMappingsShowing = false;
                    ImportsShowing = false;
                    ExportsShowing = false;
                    AdvancedCreateShowing = false;
                }
            }
        }
        private bool _EventMappingsShowing = false;
        public bool EventMappingsShowing
        {
            get
            {
                return _EventMappingsShowing;
            }
            set
            {
                _EventMappingsShowing = value;
                OnPropertyChanged("EventMappingsShowing");

                // The event panel replaces the data mappings view. Imports and exports are cleared
                // too, so neither filter flag stays on while events show.
                if (value)
                {
                    QuickCreateShowing = false;
                    DataMappingsShowing = false;

                    ImportsShowing = false;
                    ExportsShowing = false;
                    AdvancedCreateShowing = false;
                }


            }
        }
        private bool _DataMappingsShowing = false;
        public bool DataMappingsShowing
        {
            get
            {
                return _DataMappingsShowing;
            }
            set
            {
                _DataMappingsShowing = value;
                OnPropertyChanged("DataMappingsShowing");

                // Data mappings hides quick create, events and advanced create but leaves
                // ImportsShowing and ExportsShowing alone, because those choose what is listed
                // inside this panel.
                if (value)
                {
                    QuickCreateShowing = false;
                    EventMappingsShowing = false;
                    AdvancedCreateShowing = false;

                }
            }
        }

        /// <summary>
        /// Construction order matters. IntegrationType is set before LoadIntegrationTypes, so the
        /// first filter pass keeps GetData items. The event list and save levels are ready before
        /// any profile is loaded by DatabaseID.
        /// </summary>
        public EditIntegrationPopupViewModel(IEditIntegrationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view, container, "Edit Link Profile", "Link User Interface", "EditIntegrationWizardItem", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;

            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Defaults to a non-batch profile. LoadItem overwrites this from the stored profile
            // once DatabaseID is assigned.
            IntegrationType = IntegrationTypes.Integration;

            LoadEvents();

            PopulateUserGroupList();

            LoadIntegrationTypes();

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration");

            // Both reload events go to LoadIntegrations. The method group binds to the overload
            // whose parameter matches each event's payload type, and the int overload ignores ids
            // that belong to other profiles.
            _EventAggregator.GetEvent<IntegrationMappingSaved>().Subscribe(LoadIntegrations);
            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Subscribe(LoadIntegrations);
            
            // Requests to edit an action's event logic open an event popup parented to this
            // profile.
            _EventAggregator.GetEvent<EditActionEventLogicEvent>().Subscribe(EditNewActionEvent);

            try
            {
                // Quick-create providers are every registration of IEventQuickCreate, sorted by
                // Description for display. If resolution throws, the exception is swallowed and
                // QuickCreate keeps its previous value, which is null at construction.
                var quickCreates = container.ResolveAll<IEventQuickCreate>();

                QuickCreate = quickCreates.OrderBy(k => k.Description).ToList();
            }
            catch (Exception e)
            {

            }

            // Watches this object's own WindowState, so restoring the popup to Normal calls
            // UpdateDate for the loaded profile.
            PropertyChanged += EditIntegrationPopupViewModel_PropertyChanged;

            Caption += "   v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Removes the three aggregator subscriptions and the self PropertyChanged handler added in
        /// the constructor, using the same method groups so they can be matched. An exception stops
        /// the remaining steps but does not escape Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _EventAggregator.GetEvent<IntegrationMappingSaved>().Unsubscribe(LoadIntegrations);
                _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Unsubscribe(LoadIntegrations);
                _EventAggregator.GetEvent<EditActionEventLogicEvent>().Unsubscribe(EditNewActionEvent);
                QuickCreate.Clear();

                PropertyChanged -= EditIntegrationPopupViewModel_PropertyChanged;
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Opens the event editor for the listener named in the payload and asks it to create the
        /// given logic item on start. A null payload does nothing.
        /// </summary>
        private void EditNewActionEvent(EditActionEventLogicPayload p)
        {
            if (p != null)
            {
                EditEventPopupViewModel eewpvm = _Container.Resolve<EditEventPopupViewModel>();
                eewpvm.EventID = p.ParentEventListnerID;
                eewpvm.LogicItemCreateOnStart = p.LogicItemToCreate;
                // Reads _DatabaseID.Value without a check, so a profile must already be loaded
                // when this event arrives.
                eewpvm.IntegrationParentID = _DatabaseID.Value;

                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(eewpvm);
            }
        }
        /// <summary>
        /// Fires for every property change; only a WindowState notification that finds the window
        /// Normal updates the stored date.
        /// </summary>
        private void EditIntegrationPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
            {
                UpdateDate();
            }
        }
        private string _ImportExportTitle = "Import/Export Mappings";

        private IUserSecurityPermissions _SecurityRegistry;

        private ICommand _CreateNewQuickCreateCommand;
        /// <summary>
        /// Runs the chosen quick-create provider against the current profile. It then refreshes
        /// local data and tells the integration wizard to reload.
        /// </summary>
        public ICommand CreateNewQuickCreateCommand
        {
            get
            {
                if (_CreateNewQuickCreateCommand == null)
                {
                    _CreateNewQuickCreateCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is IEventQuickCreate)
                            {
                                IEventQuickCreate createMapping = (IEventQuickCreate)param;

                                // The provider writes its mapping under the loaded profile id, so
                                // DatabaseID must be set. The reload that follows also rebuilds
                                // SavedEvents, which the event panel lists.
                                createMapping.CreateEventMapping(_DatabaseID.Value);

                                LoadIntegrations("");
                                _EventAggregator.GetEvent<ReloadIntegrationWizard>().Publish("ReloadEventProcessed.");
                                // The event mappings panel shows the new mapping.
                                EventMappingsShowing = true;
                            }
                        },
                        param => true
                    );
                }
                return _CreateNewQuickCreateCommand;
            }
        }

        /// <summary>
        /// Quick-create providers shown in the quick-create panel, filled once in the constructor
        /// and cleared by Dispose.
        /// </summary>
        public List<IEventQuickCreate> QuickCreate
        {
            get
            {
                return _QuickCreate;
            }
            set
            {
                _QuickCreate = value;
                OnPropertyChanged("QuickCreate");
            }
        }

        /// <summary>
        /// Handler for reload events whose payload is a profile id. It reloads only when the id
        /// equals this popup's DatabaseID. For example, a reload for profile 7 is ignored by a
        /// popup editing profile 12.
        /// </summary>
        private void LoadIntegrations(int i)
        {
            if (_DatabaseID.HasValue && i == _DatabaseID.Value)
                LoadIntegrations("");
        }
        /// <summary>
        /// Rebuilds MappingOptions from the integration service. It keeps only the process type
        /// that fits the profile kind, picks the first entry, then narrows by GroupingIDs when that
        /// list is non-empty.
        /// </summary>
        private void LoadIntegrationTypes()
        {
            if (MappingOptions == null)
            {
                MappingOptions = new System.Collections.ObjectModel.ObservableCollection<IntegrationServiceItem>();
            }
            // The same collection instance is cleared and refilled rather than replaced, so bound
            // views keep their reference.
            MappingOptions.Clear();

            var integrationService = _Container.Resolve<IIntegrationService>();

            if (integrationService != null)
            {
                foreach (var item in integrationService.IntegrationItems)
                {
                    // Batch profiles list InitiateAction items and ordinary profiles list GetData
                    // items. Any other pairing is dropped, so a GetData item never appears for a
                    // batch profile.
                    if (IntegrationType == IntegrationTypes.Batch && item.ProcessType == IntegrationProcessType.InitiateAction)
                    {
                        MappingOptions.Add(item);
                    }
                    else if (IntegrationType == IntegrationTypes.Integration && item.ProcessType == IntegrationProcessType.GetData)
                    {
                        MappingOptions.Add(item);
                    }


                }
            }

            // Selects the first remaining option so CreateNewCommand always has a type to use when
            // the list is non-empty.
            if (MappingOptions.Count > 0)
                SelectedMappingOption = MappingOptions[0];

            // When GroupingIDs has entries, an option survives only if its IntegrationGroupingID
            // or its BatchGroupingID is in the list. If nothing survives, SelectedMappingOption
            // keeps the entry chosen before filtering.
            if (GroupingIDs != null && GroupingIDs.Count > 0)
            {
                var list = MappingOptions.ToList();

                MappingOptions.Clear();

                foreach (var item in list)
                {
                    if (GroupingIDs.Contains(item.IntegrationGroupingID) || GroupingIDs.Contains(item.BatchGroupingID))
                        MappingOptions.Add(item);
                }

                if (MappingOptions.Count > 0)
                    SelectedMappingOption = MappingOptions[0];
            }
        }

        /// <summary>
        /// Builds _BatchItems from the batch service. Each item gets an Import: or Export: prefix
        /// and the list is sorted by the prefixed description. A failure at any step is swallowed
        /// and leaves whatever was built so far.
        /// </summary>
        private void LoadBatches()
        {
            try
            {
                var batchList = _Container.Resolve<IBatchService>();

                if (_BatchItems == null)
                {
                    _BatchItems = new List<BatchServiceItem>();
                }

                _BatchItems.Clear();

                foreach (var i in batchList.BatchItems)
                {
                    // Descriptions are changed on the object returned by Clone, not on the
                    // service's item. Any ProcessType other than Import is labelled Export; for
                    // example, an Import batch Orders becomes Import: Orders.
                    var clone = i.Clone();

                    if (clone.ProcessType == BatchProcessType.Import)
                    {
                        clone.Description = "Import: " + i.Description;
                    }
                    else
                    {
                        clone.Description = "Export: " + i.Description;
                    }

                    _BatchItems.Add(clone);
                }

                // Sorting on the prefixed text groups the entries by direction, so every Export:
                // entry precedes every Import: entry.
                _BatchItems = _BatchItems.OrderBy(k => k.Description).ToList();
            }
            catch (Exception e)
            {

            }
        }



        private List<IEvent> _Events;
        /// <summary>
        /// Every event type known to the container, sorted by description; LoadEvents also groups
        /// these into EventGroups.
        /// </summary>
        public List<IEvent> Events
        {
            get
            {
                return _Events;
            }
            set
            {
                _Events = value;
                OnPropertyChanged("Events");
            }
        }



        private bool _QuickHelpSelected = false;
        /// <summary>
        /// Works as a trigger rather than a state. The setter always stores false, so the getter
        /// reads false after any set, and only a true value opens the help topic.
        /// </summary>
        public bool QuickHelpSelected
        {
            get
            {
                return _QuickHelpSelected;
            }
            set
            {
                _QuickHelpSelected = false;

                if (value)
                {
                    ShowQuickHelp();
                }
            }
        }
        /// <summary>
        /// Loads the help catalog and opens this module's topic by its key. If Open returns false,
        /// the user is told the help is not downloaded, through a DisplayMessageEvent.
        /// </summary>
        private void ShowQuickHelp()
        {
            HelpFileCatalog help = new HelpFileCatalog();

            help.Load();

            if (!help.Open("LINK_955D-94FCD2C934A8"))
            {
                Message m = new Message() { Title = "Help Error", MessageContents = "Help for the module is currently not downloaded.  Please try again later." };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }


        private ObservableCollection<EventGroup> _EventGroups;

        /// <summary>
        /// Groups of event types shown for creating new events, ordered by LoadEvents with the
        /// favoured groups first and expanded.
        /// </summary>
        public ObservableCollection<EventGroup> EventGroups
        {
            get
            {
                return _EventGroups;
            }
            set
            {
                _EventGroups = value;
                OnPropertyChanged("EventGroups");
            }
        }

        /// <summary>
        /// Gathers every IEvent registration, groups them by Group and SubGroup, and orders the
        /// groups for display. The groups' Events lists are filled here, so the collection is
        /// rebuilt in place on each call.
        /// </summary>
        private void LoadEvents()
        {
            if (_EventGroups == null)
            {
                _EventGroups = new ObservableCollection<EventGroup>();
            }

            List<IEvent> allEvents = new List<IEvent>();

            try
            {

                foreach(var step in _Container.ResolveAll<IEvent>())
                 {
                     allEvents.Add(step);
                 }
                

                // With no registrations found, a single resolution of IEvent is tried so the list
                // is not empty. If that throws too, the catch leaves allEvents empty.
                if (allEvents.Count < 1)
                {
                    var eventx = _Container.Resolve<IEvent>();

                    allEvents.Add(eventx);
                }

                allEvents = allEvents.OrderBy(k=>k.Description).ToList();
                
            }
            catch (Exception e)
            {

            }

            // The Events setter raises PropertyChanged, and the grouping below reads back through
            // the property.
            Events = allEvents;

            List<EventGroup> eventGroups = new List<EventGroup>();

            foreach (IEvent evente in Events)
            {
                EventGroup eventGroup = new EventGroup();

                // An existing group is reused when both GroupName and SubGroupName match. For
                // example, two events with Group Screen and SubGroup Orders share one EventGroup,
                // while a third with SubGroup Labels gets its own.
                if (eventGroups.Where(k => k.SubGroupName == evente.SubGroup && k.GroupName == evente.Group).Count() > 0)
                {
                    eventGroup = eventGroups.Where(k => k.SubGroupName == evente.SubGroup && k.GroupName == evente.Group).First();
                }
                else
                {
                    eventGroup.GroupName = evente.Group;
                    eventGroup.SubGroupName = evente.SubGroup;

                    eventGroups.Add(eventGroup);
                }

                eventGroup.Events.Add(evente);
            }

            // Groups whose Title starts with one of these prefixes are listed first, in this
            // prefix order, and are expanded.
            List<string> lineOrder = new List<string>();
            

            lineOrder.Add("integration");
            lineOrder.Add("screen");
            lineOrder.Add("shipping common");

            EventGroups.Clear();

            foreach(string line in lineOrder)
            {
                // The match lowercases the Title, so Screen Events and SCREEN events both match
                // screen. Within one prefix, groups are ordered by Title.
                foreach(EventGroup e in eventGroups.Where(k=>k.Title.ToLower().StartsWith(line)).OrderBy(k=>k.Title))
                {
                    e.Expanded = true;
                    EventGroups.Add(e);
                }
            }

            // Every other group follows in Title order with Expanded left as constructed. The
            // Contains check keeps groups already placed by the prefix pass from appearing twice.
            // For example, titles Other, Screen A and Integration B end up as Integration B,
            // Screen A, Other.
            foreach (EventGroup eventGroup in eventGroups.OrderBy(k => k.Title))
            {
                if (!EventGroups.Contains(eventGroup))
                {
                    EventGroups.Add(eventGroup);
                }
            }
        }



        private List<WizardEvent> _SavedEvents;
        /// <summary>
        /// Wizard events saved under this profile, loaded by LoadIntegrations. After removals it is
        /// replaced by a new list, set to null first, so bindings see a change.
        /// </summary>
        public List<WizardEvent> SavedEvents
        {
            get
            {
                return _SavedEvents;
            }
            set
            {
                _SavedEvents = value;
                OnPropertyChanged("SavedEvents");
            }
        }

        /// <summary>
        /// Restricts mapping options to these grouping ids. Assigning it immediately reruns
        /// LoadIntegrationTypes, which also resets SelectedMappingOption.
        /// </summary>
        public List<string> GroupingIDs
        {
            get
            {
                return _GroupingIDs;
            }
            set
            {
                _GroupingIDs = value;
                LoadIntegrationTypes();
            }
        }
        List<string> _GroupingIDs;
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        /// <summary>
        /// Chooses between batch and ordinary profiles. Setting it rewrites Caption but does not
        /// reload MappingOptions, so callers that change it also call LoadIntegrationTypes, as
        /// LoadItem does.
        /// </summary>
        public IntegrationTypes IntegrationType
        {
            get
            {
                return _IntegrationType;
            }
            set
            {
                _IntegrationType = value;

                OnPropertyChanged("IntegrationType");

                // Only the two known kinds set a caption text; any other value keeps the current
                // caption and still gets the version appended.
                switch (value)
                {
                    case IntegrationTypes.Batch:
                        Caption = "Edit Batch Link Profile";
                        break;
                    case IntegrationTypes.Integration:
                        Caption = "Edit Link Profile";
                        break;
                }

                Caption += "   v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        
        IntegrationTypes _IntegrationType;




        /// <summary>
        /// Backing fields for the lazily created commands. Each getter builds its RelayCommand
        /// once, reuses it afterwards and gives it a can-execute predicate that always returns
        /// true.
        /// </summary>
        RelayCommand _CreateNewEventCommand;
        RelayCommand _ExportMappingCommand;
        RelayCommand _RestoreMappingCommand;
        private RelayCommand _CreateNewCommand;

        List<IEventQuickCreate> _QuickCreate;
        /// <summary>
        /// Filled only by LoadBatches.
        /// </summary>
        List<BatchServiceItem> _BatchItems;

        ObservableCollection<IntegrationServiceItem> _MappingOptions;

        ObservableCollection<DatabaseType> _DatabaseSaveLevels;

        DatabaseType _SelectedSaveLevel;

        IntegrationServiceItem _SelectedMappingOption;
        
        RelayCommand _EditCommand;

        /// <summary>
        /// _Integrations holds every child mapping of the profile; _EventIntegrations holds the
        /// subset shown by the imports or exports view.
        /// </summary>
        List<IntegrationChildMapping> _Integrations;

        List<IntegrationChildMapping> _EventIntegrations;

        private RelayCommand _DeleteCommand;

        /// <summary>
        /// The mapping type that CreateNewCommand uses for a new mapping; LoadIntegrationTypes sets
        /// it to the first available option.
        /// </summary>
        public IntegrationServiceItem SelectedMappingOption
        {
            get
            {
                return _SelectedMappingOption;
            }
            set
            {
                _SelectedMappingOption = value;
                OnPropertyChanged("SelectedMappingOption");
            }
        }

        /// <summary>
        /// Asks the integration provider to update the stored date of the loaded profile; without a
        /// DatabaseID nothing is written.
        /// </summary>
        private void UpdateDate()
        {
            var data = _Container.Resolve<IIntegrationProvider>();

            if (_DatabaseID.HasValue)
                data.UpdateDate(_DatabaseID.Value);
        }

        /// <summary>
        /// Opens the mapping editor for an existing child mapping. The matching integration type
        /// comes from the service when the GUID is found there, or is rebuilt from the stored
        /// mapping otherwise. If neither works, an error message is shown.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                        param =>
                        {


                            if (param != null && param is IntegrationChildMapping)
                            {
                                // The profile's date is updated before the editor opens.
                                UpdateDate();

                                bool found = false;

                                var item = (IntegrationChildMapping)param;
                                EditMappingPopupViewModel eewpvm = _Container.Resolve<EditMappingPopupViewModel>();

                                var integrationService = _Container.Resolve<IIntegrationService>();

                                if (integrationService != null)
                                {
                                    // The editor's IntegrationType is assigned for each service
                                    // item with a matching GUID, so when several match, the last
                                    // one wins.
                                    foreach (var i in integrationService.IntegrationItems.Where(k => k.IntegrationGUID == item.MappingTypeGUID))
                                    {
                                        eewpvm.IntegrationType = i;
                                        found = true;
                                    }
                                }
                                // The editor gets both the parent profile id and the mapping's own
                                // id. A null mapping id leaves the fallback below unable to run.
                                eewpvm.IntegrationParentID = _DatabaseID;

                                eewpvm.DatabaseID = item.DatabaseID;

                                // Batch mode follows the profile kind of this popup, not anything
                                // stored on the mapping.
                                if (_IntegrationType == IntegrationTypes.Batch)
                                {
                                    eewpvm.Batch = true;
                                }
                                else
                                {

                                    eewpvm.Batch = false;
                                }
                                if (!found)
                                {
                                    _Container.Resolve<IEditingEventType>();

                                    IIntegrationMappingProvider provider = _Container.Resolve<IIntegrationMappingProvider>();

                                    _Container.Resolve<IIntegrationWizardEventProvider>();
                                    _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                                    if (item.DatabaseID.HasValue)
                                    {

                                        // Fallback for a type absent from the loaded service list.
                                        // It reads the stored child mapping by its id and needs a
                                        // non-null MappingName to go on.
                                        var integrationChild = provider.Get(item.DatabaseID.Value);

                                        if (integrationChild.MappingName != null)
                                        {
                                            // The object type is looked up by the stored
                                            // MappingName, and the direction comes from the stored
                                            // MappingType, with anything other than Export treated
                                            // as Import.
                                            Type type = PriraVik.Client.Infrastructure.GetTypes.ReturnType(integrationChild.MappingName);

                                            var importexporttype = IntegrationImportExportType.Import;

                                            if (integrationChild.MappingType == ImportExport.Export)
                                            {
                                                importexporttype = IntegrationImportExportType.Export;
                                            }

                                            // The editor receives an IntegrationServiceItem built
                                            // from the stored mapping: its GUID, the resolved
                                            // object type and direction, the GetData process type,
                                            // a fixed integration grouping ID and batch options
                                            // turned off.
                                            eewpvm.IntegrationType = new IntegrationServiceItem { BatchDisplayBlockingStatus = false, BatchDisplayResultMessage = false, BatchGroupingID = "", BatchProvider = null, BatchThreadingAllowed = false, IntegrationGroupingID = "1827C355-A278-404A-A1EA-FC26898F17AC", IntegrationGUID = integrationChild.MappingTypeGUID, IntegrationMappingType = importexporttype, IntegrationProvider = null, ObjectType = type, ProcessType = IntegrationProcessType.GetData };
                                            found = true;
                                        }
                                    }
                                }
                                // The editor opens only when a type was found by either route;
                                // otherwise a DisplayMessageEvent explains that the needed module
                                // is not loaded.
                                if (found)
                                {
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(eewpvm);
                                }
                                else
                                {
                                    var message = new Message() { Title = "Error", MessageContents = "The integration type which this mapping is associated with is not loaded into the framework.  Please verify that the appropriate modules are loaded before attempting to edit this mapping." };

                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                }
                            }
                        },
                        param => true
                    );
                }
                return _EditCommand;
            }
        }
        /// <summary>
        /// Creates a new wizard event for the chosen event type and stores it at once, then opens
        /// the editors on the saved rows. DatabaseID must be set, since its Value is read without a
        /// check.
        /// </summary>
        public ICommand CreateNewEventCommand
        {
            get
            {
                if (_CreateNewEventCommand == null)
                {
                    _CreateNewEventCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is IEvent)
                            {
                                IEvent evente = (IEvent)param;

                                IIntegrationWizardEventProvider integrationWizardEventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();

                                IIntegrationWizardEventSubItemProvider subDatabase = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                                WizardEvent evt = new WizardEvent();

                                // The event row carries only its creation time and the owning
                                // profile id. Insert returns the new row id, which parents the sub
                                // item below.
                                evt.CreateDate = DateTime.Now;

                                evt.IntegrationID = _DatabaseID.Value;

                                int eventID = integrationWizardEventProvider.Insert(evt);

                                WizardEventSubItem item = new WizardEventSubItem();

                                item.ItemType = SubItemType.Event;
                                // The settings object is a new instance of the event's SettingType
                                // made with Activator.CreateInstance, so that type needs a public
                                // parameterless constructor.
                                item.Item = Activator.CreateInstance(evente.SettingType);
                                item.Name = evente.Description;
                                // The sub item is an Event entry named by the event's description
                                // and keyed by its ListeningID; Insert returns its id for the
                                // listener popup.
                                item.UniqueID = evente.ListeningID;
                                item.EventID = eventID;

                                int subItemID = subDatabase.Insert(item);

                                EditEventPopupViewModel eewpvm = _Container.Resolve<EditEventPopupViewModel>();

                                eewpvm.EventType = evente;

                                eewpvm.EventID = eventID;

                                eewpvm.IntegrationParentID = _DatabaseID.Value;

                                // The rows already exist in storage before the editor opens, and
                                // the editor is marked with CancelMeansDelete true.
                                eewpvm.CancelMeansDelete = true;

                                var editingEventType = _Container.Resolve<IEditingEventType>();
                                // The editing-event-type service resolved from the container is
                                // set to the type the event acts on, before any popup opens.
                                editingEventType.ObjectType = evente.ActingObjectType;

                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(eewpvm);

                                // Events that need an editing control also get a listener popup
                                // for the new sub item. It is published after the event editor and
                                // is tied to the same event and profile.
                                if (evente.ControlForEditingRequired)
                                {
                                    EditEventListenerPopupViewModel listenerPopup = _Container.Resolve<EditEventListenerPopupViewModel>();
                                    listenerPopup.DatabaseID = subItemID;

                                    listenerPopup.ParentIntegrationID = _DatabaseID.Value;
                                    listenerPopup.EventID = eventID;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(listenerPopup);
                                }
                            }
                        },
                        param => true
                    );
                }
                return _CreateNewEventCommand;
            }
        }







        /// <summary>
        /// Backs up one child mapping through IChildMappingBackup. The mapping must have a
        /// DatabaseID, since its Value is read without a check.
        /// </summary>
        public ICommand ExportMappingCommand
        {
            get
            {
                if (_ExportMappingCommand == null)
                {
                    _ExportMappingCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is IntegrationChildMapping)
                            {
                                var integrationChildMapping = (IntegrationChildMapping)param;

                                var backup = _Container.Resolve<IChildMappingBackup>();

                                backup.Backup(integrationChildMapping.DatabaseID.Value, "");
                            }
                        },
                        param => true
                    );
                }
                return _ExportMappingCommand;
            }
        }

        /// <summary>
        /// Restores a mapping backup into the loaded profile. It does nothing without a DatabaseID,
        /// and any exception is shown to the user with its message text.
        /// </summary>
        public ICommand RestoreMappingCommand
        {
            get
            {
                if (_RestoreMappingCommand == null)
                {
                    _RestoreMappingCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                var restore = _Container.Resolve<IChildMappingBackup>();

                                if (DatabaseID.HasValue)
                                    restore.Restore(DatabaseID.Value);
                            }
                            catch (Exception e)
                            {
                                Message m = new Message() {Title = "Error", MessageContents = e.Message};
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                        },
                        param => true
                    );
                }
                return _RestoreMappingCommand;
            }
        }

        /// <summary>
        /// Opens the mapping editor for a new mapping of SelectedMappingOption after two checks on
        /// import mappings. Export mappings are never blocked here.
        /// </summary>
        public ICommand CreateNewCommand
        {
            get
            {
                if (_CreateNewCommand == null)
                {
                    _CreateNewCommand = new RelayCommand(
                        param =>
                        {
                            // First check: a batch profile that already has an import mapping may
                            // not add another import unless the selected type is batch-mergeable
                            // and enabled. For example, a batch with one import plus a
                            // non-mergeable import type is refused.
                            if (IntegrationType == IntegrationTypes.Batch && Integrations.Count(k => k.MappingType == ImportExport.Import) > 0 && SelectedMappingOption.IntegrationMappingType == IntegrationImportExportType.Import
                                && (SelectedMappingOption.BatchMergeable == null || !SelectedMappingOption.BatchMergeable.Enabled))
                            {
                                var error = "Batch profiles support only one import mapping.  If you wish to map another import batch you will have to create a new profile.";

                                var m = new Message() {Title = "Error", MessageContents = error};

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                                
                            else if (SelectedMappingOption.IntegrationMappingType == IntegrationImportExportType.Import && Integrations.Count(k=>k.MappingTypeGUID == SelectedMappingOption.IntegrationGUID) > 0)
                            {
                                // Second check, for both profile kinds: an import whose type GUID
                                // already appears among the profile's mappings is refused, even
                                // when the type is mergeable.
                                var error = "An import mapping already exists for the selected type of integration.  Please edit the existing integration instead of attempting to create a new one.";

                                Message m = new Message() { Title = "Error", MessageContents = error };

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            else
                            {

                                EditMappingPopupViewModel eewpvm = _Container.Resolve<EditMappingPopupViewModel>();
                                
                                // A null DatabaseID marks the editor's mapping as new.
                                eewpvm.DatabaseID = null;

                                
                                if (IntegrationType == IntegrationTypes.Batch)
                                {
                                    eewpvm.Batch = true;
                                    // Mergeable batch import types open the editor with
                                    // BatchSubPull set.
                                    if (SelectedMappingOption.BatchMergeable != null && SelectedMappingOption.BatchMergeable.Enabled)
                                    {
                                        eewpvm.BatchSubPull = true;

                                    }
                                }
                                else
                                {
                                    
                                    eewpvm.Batch = false;
                                }

                                eewpvm.IntegrationType = SelectedMappingOption;

                                // The parent id is passed as the nullable value, so this path
                                // reads no Value.
                                eewpvm.IntegrationParentID = _DatabaseID;

                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(eewpvm);
                            }
                        },
                        param => true
                    );
                }
                return _CreateNewCommand;
            }
        }

        /// <summary>
        /// Mapping types offered for new mappings, filtered by LoadIntegrationTypes.
        /// </summary>
        public ObservableCollection<IntegrationServiceItem> MappingOptions
        {
            get
            {
                return _MappingOptions;
            }
            set
            {
                _MappingOptions = value;
                OnPropertyChanged("MappingOptions");
            }
        }

        /// <summary>
        /// Places a profile can be saved to, built by DatabaseSecurity. LoadItem matches entries by
        /// SelectedType (User, Group or Global) and ID.
        /// </summary>
        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get
            {
                return _DatabaseSaveLevels;
            }
            set
            {
                _DatabaseSaveLevels = value;
                OnPropertyChanged("DatabaseSaveLevels");
            }
        }

        public DatabaseType SelectedSaveLevel
        {
            get
            {
                return _SelectedSaveLevel;
            }
            set
            {
                _SelectedSaveLevel = value;
                OnPropertyChanged("SelectedSaveLevel");
            }
        }

        /// <summary>
        /// Fills DatabaseSaveLevels for the given user, or with no user by default, and selects the
        /// first entry when any exist.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            DatabaseSaveLevels = Models.DatabaseSecurity.PopulateUserGroupList(_Container, u);

            if (DatabaseSaveLevels != null && DatabaseSaveLevels.Count > 0)
            {
                SelectedSaveLevel = DatabaseSaveLevels[0];
            }
        }

        /// <summary>
        /// Reloads the profile's mappings and saved events, marks which mappings events call, names
        /// mappings after their types, and for ordinary profiles picks the panel to show. Without a
        /// DatabaseID the two lists keep their previous values.
        /// </summary>
        private void LoadIntegrations(string ID = "")
        {
            var mappingProvider = _Container.Resolve<IIntegrationMappingProvider>();

            if (_DatabaseID.HasValue)
                Integrations = mappingProvider.GetMappings(_DatabaseID.Value);

            var eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();

            if (_DatabaseID.HasValue)
                SavedEvents = eventProvider.LoadIntegrationEvents(_DatabaseID.Value);

            // UpdateLinking has to run after both loads, because it walks SavedEvents and marks
            // entries in the freshly loaded Integrations.
            UpdateLinking();

            // A mapping's UserDefinedName becomes the Description of the first mapping option with
            // the same GUID. Types missing from MappingOptions keep the name the provider gave.
            if (MappingOptions != null && Integrations != null)
            {
                foreach (var mapping in Integrations)
                {
                    if (MappingOptions.Count(k => k.IntegrationGUID == mapping.MappingTypeGUID) > 0)
                    {
                        mapping.UserDefinedName = MappingOptions.First(k => k.IntegrationGUID == mapping.MappingTypeGUID).Description;
                    }
                }
            }

            // Ordinary profiles open on imports when any mapping exists, otherwise on events when
            // any are saved, otherwise on quick create. Batch profiles keep their current panels.
            if (!Batch)
            {
                if (Integrations.Count > 0)
                {
                    ImportsShowing = true;
                    return;
                }

                if (SavedEvents.Count > 0)
                {
                    EventMappingsShowing = true;
                    return;
                }

                QuickCreateShowing = true;
            }
        }

        /// <summary>
        /// Marks each mapping that a saved event's action reaches as Linked and appends the event's
        /// description to its Callers. Only CallIntegrationSettings and SaveObjectActionSettings
        /// actions count.
        /// </summary>
        private void UpdateLinking()
        {
            var subProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            foreach (var savedEvent in SavedEvents)
            {
                foreach (var subItem in subProvider.GetEvent(savedEvent.DatabaseID.Value))
                {
                    // Sub items of any other kind, such as the Event entry, are skipped.
                    if (subItem.ItemType != SubItemType.Action)
                        continue;

                    // The action's settings object is read from Get on the sub item's id, not from
                    // the GetEvent result.
                    var fullItem = subProvider.Get(subItem.DatabaseID.Value);

                    if (fullItem.Item is CallIntegrationSettings)
                    {
                        var settings = (CallIntegrationSettings)fullItem.Item;

                        var uniqueIDs = new List<string>();
                        uniqueIDs.Add(settings.UniqueMappingID);

                        // A call action can reach several mappings: its main UniqueMappingID plus
                        // any AdditionalMappings.
                        if (settings.AdditionalMappings != null)
                            uniqueIDs.AddRange(settings.AdditionalMappings);

                        foreach (var uniqueID in uniqueIDs)
                        {
                            foreach (var mapping in Integrations.Where(k => k.MappingUniqueID == uniqueID))
                            {
                                mapping.Linked = true;

                                // Callers is built as a comma-separated list and must not be null.
                                // For example, a mapping called by events A and B ends with
                                // Callers A, B.
                                if (mapping.Callers.Length > 0)
                                    mapping.Callers = mapping.Callers + ", ";

                                mapping.Callers = mapping.Callers + savedEvent.EventDescriptions;
                            }
                        }
                    }
                    else if (fullItem.Item is SaveObjectActionSettings)
                    {
                        var settings = (SaveObjectActionSettings)fullItem.Item;

                        // A save action links the single mapping named by IntegrationUniqueID.
                        foreach (var mapping in Integrations.Where(k => k.MappingUniqueID == settings.IntegrationUniqueID))
                        {
                            mapping.Linked = true;

                            if (mapping.Callers.Length > 0)
                                mapping.Callers = mapping.Callers + ", ";

                            mapping.Callers = mapping.Callers + savedEvent.EventDescriptions;
                        }
                    }
                }
            }
        }

        private RelayCommand _EditEventCommand;
        private RelayCommand _CreateEventCommand;
        private RelayCommand _DeleteEventCommand;

        public List<IntegrationChildMapping> Integrations
        {
            get
            {
                return _Integrations;
            }
            set
            {
                _Integrations = value;
                OnPropertyChanged("Integrations");
            }
        }

        /// <summary>
        /// The mappings shown by the imports or exports view, rebuilt by
        /// SetVisibleIntegrationMappings.
        /// </summary>
        public List<IntegrationChildMapping> EventIntegrations
        {
            get
            {
                return _EventIntegrations;
            }
            set
            {
                _EventIntegrations = value;
                OnPropertyChanged("EventIntegrations");
            }
        }

        /// <summary>
        /// Rebuilds EventIntegrations from _Integrations, keeping imports when ImportsShowing is on
        /// and exports when ExportsShowing is on, sorted by MappingName. With both flags off the
        /// result is empty.
        /// </summary>
        private void SetVisibleIntegrationMappings()
        {
            if (_Integrations == null)
            {
                // A missing list is replaced by an empty one through the property, so the loop
                // below always has a list to read.
                Integrations = new List<IntegrationChildMapping>();
            }

            List<IntegrationChildMapping> filteredIntegrations = new List<IntegrationChildMapping>();

            foreach (IntegrationChildMapping item in _Integrations)
            {
                if (ImportsShowing && item.MappingType == ImportExport.Import)
                {
                    filteredIntegrations.Add(item);
                }

                if (ExportsShowing && item.MappingType == ImportExport.Export)
                {
                    filteredIntegrations.Add(item);
                }
            }

            EventIntegrations = filteredIntegrations.OrderBy(k => k.MappingName).ToList();
        }

        /// <summary>
        /// Asks for confirmation and deletes the chosen mapping only on Yes. The dialog is shown
        /// from a BackgroundWorker, and its answer is kept in the captured result variable.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null && param is IntegrationChildMapping)
                            {
                                var dialogBox = new PriraVik.Client.Infrastructure.Services.DialogBox() { Title = "Delete?", Message = "Are you sure you wish to delete the selected integration mapping?" };

                                dialogBox.Buttons.Yes = true;
                                dialogBox.Buttons.No = true;

                                // Starts as Canceled, so a dialog that throws or returns nothing
                                // else never leads to a delete.
                                var result = DialogBoxStatus.Canceled;




                                var worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;

                                worker.DoWork += ((s, args) =>
                                {
                                    var dialogService = _Container.Resolve<DialogBoxService>();

                                    result = dialogService.Show(dialogBox);



                                });

                                // RunWorkerCompleted runs after DoWork ends and reads the captured
                                // result; on a UI thread it is raised back on that thread.
                                worker.RunWorkerCompleted +=
                                    ((s, args) =>
                                        {
                                            if (result == DialogBoxStatus.Yes)
                                            {
                                                DeleteMapping((IntegrationChildMapping)param);
                                            }
                                        });

                                worker.RunWorkerAsync();
                            }
                        },
                        param => true
                    );
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Removes the event from the local list at once, then deletes its sub items and its row in
        /// the background while a status dialog shows. Afterwards it asks this and any other
        /// listener to reload the profile.
        /// </summary>
        private void DeleteEvent(int id)
        {
            if (SavedEvents.Where(k => k.DatabaseID == id).Count() > 0)
            {
                WizardEvent WizardEvent = SavedEvents.Where(k => k.DatabaseID == id).First();

                SavedEvents.Remove(WizardEvent);

                var newList = SavedEvents.ToList();

                // Setting null then the new list makes the setter raise two notifications, so
                // bindings to the unchanged List see the removal.
                SavedEvents = null;
                SavedEvents = newList;
            }

            var database = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider sub = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            var worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            // A fresh job GUID links the status dialog opened here to the cancel message that
            // closes it on completion.
            var processID = Guid.NewGuid().ToString();

            var _Event = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Deleting Event", Title = "Deleting Event" };

            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(_Event);

            worker.DoWork += ((s, args) =>
            {
                // Sub items are deleted before the event row that owns them.
                sub.DeleteEvent(id);
                database.Delete(id);
            });

            worker.RunWorkerCompleted += ((s, args) =>
            {

                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                // The reload reaches this popup's own LoadIntegrations(int) as well, which
                // rebuilds the lists from storage.
                if (_DatabaseID.HasValue)
                    _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(_DatabaseID.Value);

                // The event panel is shown last, after any panel choice the reload made.
                EventMappingsShowing = true;


            });

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Opens the editor for a saved event with its id and description; events that have no
        /// DatabaseID are ignored.
        /// </summary>
        public ICommand EditEventCommand
        {
            get
            {
                if (_EditEventCommand == null)
                {
                    _EditEventCommand = new RelayCommand(
                        param =>
                        {
                            if (param is WizardEvent)
                            {
                                WizardEvent i = (WizardEvent)param;

                                if (!i.DatabaseID.HasValue)
                                {
                                    return;
                                }

                                EditEventPopupViewModel eewpvm = _Container.Resolve<EditEventPopupViewModel>();
                                eewpvm.EventID = i.DatabaseID;
                                eewpvm.Description = i.EventDescriptions;
                                eewpvm.IntegrationParentID = _DatabaseID.Value;

                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(eewpvm);

                            }
                        },
                        param => true
                    );
                }
                return _EditEventCommand;
            }
        }

        /// <summary>
        /// Opens the event editor with no id and an empty description for a brand-new event under
        /// this profile.
        /// </summary>
        public ICommand CreateEventCommand
        {
            get
            {
                if (_CreateEventCommand == null)
                {
                    _CreateEventCommand = new RelayCommand(
                        param =>
                        {

                            EditEventPopupViewModel eewpvm = _Container.Resolve<EditEventPopupViewModel>();
                            eewpvm.EventID = null;
                            eewpvm.Description = "";
                            eewpvm.IntegrationParentID = _DatabaseID.Value;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(eewpvm);
                        },
                        param => true
                    );
                }
                return _CreateEventCommand;
            }
        }

        /// <summary>
        /// Confirms like DeleteCommand and, on Yes, deletes the event through DeleteEvent when it
        /// has a DatabaseID.
        /// </summary>
        public ICommand DeleteEventCommand
        {
            get
            {
                if (_DeleteEventCommand == null)
                {
                    _DeleteEventCommand = new RelayCommand(
                        param =>
                        {
                            if (param is WizardEvent)
                            {


                                var dialogBox = new PriraVik.Client.Infrastructure.Services.DialogBox() { Title = "Delete?", Message = "Are you sure you wish to delete the selected event mapping?" };

                                dialogBox.Buttons.Yes = true;
                                dialogBox.Buttons.No = true;

                                var result = DialogBoxStatus.Canceled;




                                var worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;

                                worker.DoWork += ((s, args) =>
                                {
                                    var dialogService = _Container.Resolve<DialogBoxService>();

                                    result = dialogService.Show(dialogBox);
                                });

                                worker.RunWorkerCompleted +=
                                    ((s, args) =>
                                    {
                                        if (result == DialogBoxStatus.Yes)
                                        {
                                            WizardEvent i = (WizardEvent)param;

                                            if (i.DatabaseID.HasValue)
                                            {
                                                DeleteEvent(i.DatabaseID.Value);
                                            }
                                        }
                                    });

                                worker.RunWorkerAsync();

                            }
                        },
                        param => true
                    );
                }
                return _DeleteEventCommand;
            }
        }

        /// <summary>
        /// Heading of the data mappings panel; it stays Import/Export Mappings until imports or
        /// exports are shown.
        /// </summary>
        public string ImportExportTitle
        {
            get
            {
                return _ImportExportTitle;
            }
            set
            {
                _ImportExportTitle = value;
                OnPropertyChanged("ImportExportTitle");
            }
        }

        /// <summary>
        /// Removes the mapping from the list at once, then in the background deletes each saved
        /// event whose actions use it, followed by the mapping row. On completion the filtered view
        /// and SavedEvents are updated.
        /// </summary>
        private void DeleteMapping(IntegrationChildMapping m)
        {
            if (m == null)
            {
                return;
            }

            // The panel flags are captured now and set again on completion, which reruns the
            // filter against the shortened list.
            var export = _ExportsShowing;
            var import = _ImportsShowing;

            // Remove, copy, null and reassign so bindings to Integrations are notified of the
            // change.
            Integrations.Remove(m);

            var temp = Integrations.ToList();

            Integrations = null;
            Integrations = temp;

            // The storage services are resolved here, on the calling thread, and used from the
            // worker.
            var database = _Container.Resolve<IIntegrationMappingProvider>();
            IIntegrationWizardEventProvider eventDatabase = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider subDatabase = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();



            var worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            var processID = Guid.NewGuid().ToString();

            var _Event = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Deleting", Title = "Deleting" };

            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(_Event);

            string filterName1 = "PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events.AfterCreateShipmentSettings";
            string filterName3 = "PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events.AfterAddPackageToShipmentSetting";

            Type createdWhere = PriraVik.Client.Infrastructure.GetTypes.ReturnType(filterName1);
            Type detailType = PriraVik.Client.Infrastructure.GetTypes.ReturnType(filterName3);

            // Collects the events deleted in the background, so the completion handler can remove
            // them from SavedEvents.
            var lannevel = new List<WizardEvent>();

            worker.DoWork += ((s, args) =>
            {
                // Events are matched against the mapping's unique id, not its database id.
                string guid = m.MappingUniqueID;

                foreach (var evente in SavedEvents)
                {
                    var found = false;

                    // An event is tied to the mapping when a call action names it as
                    // UniqueMappingID or a save action names it as IntegrationUniqueID; tied
                    // events have their sub items and row deleted.
                    foreach (object evet in evente.ActionSettings)
                    {
                        if (evet is CallIntegrationSettings)
                        {
                            if (((CallIntegrationSettings)evet).UniqueMappingID == guid)
                            {
                                found = true;
                            }
                        }
                        else if (evet is SaveObjectActionSettings)
                        {
                            if (((SaveObjectActionSettings)evet).IntegrationUniqueID == guid)
                            {
                                found = true;
                            }
                        }

                        if (found)
                        {
                            subDatabase.DeleteEvent(evente.DatabaseID.Value);
                            eventDatabase.Delete(evente.DatabaseID.Value);
                            lannevel.Add(evente);
                        }
                    }
                }



                // The mapping row itself is deleted after the events that use it, and only when it
                // has a database id.
                if (m.DatabaseID.HasValue)
                    database.Delete(m.DatabaseID.Value);

            });

            worker.RunWorkerCompleted += ((s, args) =>
            {

                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });


                // For example, with imports showing, ExportsShowing false does nothing more, and
                // ImportsShowing true refilters to the remaining imports.
                ExportsShowing = export;
                ImportsShowing = import;

                // Deleted events are removed from a copy, and SavedEvents is set to null before
                // the copy is assigned, so bindings see the change.
                if (lannevel.Count > 0)
                {
                    var collection = SavedEvents.ToList();

                    SavedEvents = null;

                    foreach (var e in lannevel)
                    {
                        collection.Remove(e);
                    }

                    SavedEvents = collection;

                }


            });

            worker.RunWorkerAsync();
        }

        bool _Batch = false;
        /// <summary>
        /// Marks a batch profile. Setting it true hides the event, quick-create, imports and
        /// exports panels, and LoadIntegrations then leaves the panels alone for batch profiles.
        /// </summary>
        public bool Batch
        {
            get
            {
                return _Batch;
            }

            set
            {
                _Batch = value;
                OnPropertyChanged("Batch");

                if (value)
                {
                    EventMappingsShowing = false;
                    QuickCreateShowing = false;
                    ImportsShowing = false;
                    ExportsShowing = false;
                }
            }
        }


        /// <summary>
        /// Loads the profile named by DatabaseID. It resets Name, sets the profile kind, reloads
        /// mapping options, chooses the save level and finally loads mappings and events. A null
        /// DatabaseID changes nothing.
        /// </summary>
        private void LoadItem()
        {
           
            if (DatabaseID.HasValue)
            {
                Clear();

                var provider = _Container.Resolve<IIntegrationProvider>();

                var item = provider.Get(DatabaseID.Value);

                // The stored business type picks both IntegrationType and Batch.
                // LoadIntegrationTypes has to follow, because the option filter depends on
                // IntegrationType.
                if (item.IntegrationType == PriraVik.Integration.Business.IntegrationTypes.Batch)
                {
                    IntegrationType = IntegrationTypes.Batch;
                    Batch = true;
                }
                else
                {
                    IntegrationType = IntegrationTypes.Integration;
                    Batch = false;
                    
                }

                LoadIntegrationTypes();

                Name = item.Name;

                // With a single save level, that level is used. Otherwise the order is user, then
                // group, then global. User and group each need exactly one matching entry, and a
                // set UserID that matches nothing leaves the earlier selection without trying the
                // group.
                if (DatabaseSaveLevels.Count == 1)
                {
                    SelectedSaveLevel = DatabaseSaveLevels[0];
                }
                else
                {
                    if (item.UserID != null)
                    {
                        if (_DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.User && k.ID == item.UserID.Value) == 1)
                        {
                            SelectedSaveLevel = _DatabaseSaveLevels.First(k => k.SelectedType == DatabasesType.User && k.ID == item.UserID.Value);
                        }
                    }
                    else if (item.GroupID != null)
                    {
                        if (_DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Group && k.ID == item.GroupID.Value) == 1)
                        {
                            SelectedSaveLevel = _DatabaseSaveLevels.First(k => k.SelectedType == DatabasesType.Group && k.ID == item.GroupID.Value);
                        }
                    }
                    else if (_DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Global) > 0)
                    {
                        SelectedSaveLevel = _DatabaseSaveLevels.First(k => k.SelectedType == DatabasesType.Global);
                    }

                }

                // Runs last, so MappingOptions already fits the profile kind when mapping names
                // are filled in.
                LoadIntegrations("");
            }
        }

        /// <summary>
        /// Resets only Name before a new profile is read.
        /// </summary>
        private void Clear()
        {
            Name = "";
        }

        /// <summary>
        /// Database id of the profile being edited. Many commands read its Value without a check
        /// and need it set.
        /// </summary>
        private int? _DatabaseID;
        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
                OnPropertyChanged("DatabaseID");

                // Every assignment reloads the profile, even with the same value, and a null value
                // leaves the shown data as it was.
                LoadItem();
            }
        }

        private string _Name;
        /// <summary>
        /// Profile name shown for editing, set by LoadItem from the stored profile.
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
    }
}
