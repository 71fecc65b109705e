/*
 * Backs a maximized popup that configures a "run multiple imports" action sub-item: the user picks
 * an import integration type and, optionally, a default mapping for that type. Construction fills
 * the type list. Setting EventParentID loads the parent event's mappings. The Item setter applies
 * saved settings. SetMappings narrows the mapping list to the chosen type each time the type or
 * the loaded mappings change. Save inserts or updates the sub-item through the sub-item provider
 * and publishes LogicItemSavedEvent. CreateNew may insert the sub-item first and then opens the
 * mapping editor with a fresh unique id.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    #region Using Directives

    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Client.Infrastructure.IntegrationWizard;
    using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.Integration.GUI.Actions;
    using PriraVik.Desktop.Integration.GUI.Views;
    using PriraVik.Integration.Business;
    using PriraVik.Integration.Business.DataProviders;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    #endregion

    public class CallMultipleIntegrationMappingsSetupPopupViewModel : PopupViewModelBase, ICallMultipleIntegrationMappingsSetupPopupViewModel, ISubItemControl, IDisposable
    {
        #region Private variables

        /// <summary>
        /// Unique id of the mapping to preselect, taken from settings given to the Item setter;
        /// SetMappings reads it on each run, and it is never cleared.
        /// </summary>
        private string _idToSet = "";

        private IEventAggregator _EventAggregator;

        private IUnityContainer _Container;

        private ILogger _Logger;

        private IUserSecurityPermissions _SecurityRegistry;

        private RelayCommand _CreateNewCommand;

        // Mapping section
        private IntegrationChildMapping _Select;

        /// <summary>
        /// Changing this through its property re-filters AvailableMappings, so the mapping list
        /// always follows the chosen integration type.
        /// </summary>
        private IntegrationServiceItem _SelectedMappingOption;

        private ObservableCollection<IntegrationServiceItem> _MappingOptions;

        // data for logic item
        private int? _DatabaseID;
        /// <summary>
        /// Id of the parent wizard event; every mapping lookup and the CreateNew command depend on
        /// it.
        /// </summary>
        private int? _EventParentID;

        // to enable hydrate, saveas of xml
        private List<IntegrationChildMapping> _Mappings = new List<IntegrationChildMapping>();

        /// <summary>
        /// Always begins with the _Select placeholder, followed by the mappings whose
        /// MappingTypeGUID matches the selected option.
        /// </summary>
        private List<IntegrationChildMapping> _AvailableMappings;

        /// <summary>
        /// Holding the _Select placeholder here means no default mapping is chosen, and the Item
        /// getter then leaves DefaultUniqueMappingID unset.
        /// </summary>
        private IntegrationChildMapping _SelectedMapping;

        // bottom section of buttons
        private RelayCommand _ClearCommand;

        private RelayCommand _CancelCommand;

        private RelayCommand _SaveCommand;
        #endregion Private variables

        #region Constructors

        public CallMultipleIntegrationMappingsSetupPopupViewModel(ICallMultipleIntegrationMappingsSetupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Run Multiple Link Mapping", "Link User Interface", "RunApplication", PopupWindowState.Maximized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _Mappings = new List<IntegrationChildMapping>();

            // Runs at construction, before EventParentID is set, so the first SetMappings call
            // sees only an empty mapping list.
            LoadIntegrationTypes();
        }     

        #endregion Constructors

        #region IDisposable
        public void Dispose()
        {
            // A second Dispose meets nulled fields and throws; the catch swallows that and any
            // other error.
            try 
            {
                _MappingOptions.Clear();
                _MappingOptions = null;
                _Mappings.Clear();
                _Mappings = null;
            }
            catch (Exception) 
            { 
                    // just ignore this
            }
        }

        #endregion IDisposable


        #region Public Properties                

        #region Mapping Section

        #region CreateNewCommand
        public System.Windows.Input.ICommand CreateNewCommand
        {
            get
            {
                if (_CreateNewCommand == null)
                {

                    // Built lazily once and cached in _CreateNewCommand, so every binding shares
                    // one instance.
                    _CreateNewCommand = new RelayCommand(param =>
                    {
                        try
                        {

                            var provider = _Container.Resolve<IIntegrationMappingProvider>();
                            var logicProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            // If EventParentID has no value, .Value throws here, and the catch
                            // below shows the error as a "Creation Error" popup.
                            var event1 = _Container.Resolve<IIntegrationWizardEventProvider>().Get(_EventParentID.Value);


                            var integrationParentID = event1.IntegrationID;

                            string uniqueId = Guid.NewGuid().ToString();
                            // The sub-item has to be stored first so that its
                            // DefaultUniqueMappingID already holds the GUID the new mapping will
                            // receive.
                            if (!DatabaseID.HasValue)  // it doesn't exist yet - create it so we can pass along defaults uid to mapping
                            {
                                // save the item
                                var logicItem = this.DatabaseItem;
                                // This replaces the settings built by DatabaseItem, which would
                                // name the currently selected mapping rather than the new id.
                                logicItem.Item = new CallMultipleImportsActionSettings
                                {
                                    ImportGUID = SelectedMappingOption.IntegrationGUID,
                                    DefaultUniqueMappingID = uniqueId
                                };

                                // Storing the returned id makes a later Save take the Update path
                                // instead of inserting a second row.
                                DatabaseID = logicProvider.Insert(logicItem);
                            }

                            IntegrationChildMapping child = (IntegrationChildMapping)param;

                            var editMappingWindow = _Container.Resolve<EditMappingPopupViewModel>();
                            _Container.Resolve<IIntegrationService>();

                            // The editor is set to create a new mapping under the parent event's
                            // integration, without batch mode or its own event.
                            editMappingWindow.IntegrationType = SelectedMappingOption;
                            editMappingWindow.IntegrationParentID = integrationParentID;
                            editMappingWindow.DatabaseID = null;
                            editMappingWindow.Batch = false;
                            editMappingWindow.DeleteEventOnCancel = false;
                            editMappingWindow.EventID = null;
                            editMappingWindow.CancelSaveEvent = true;

                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(editMappingWindow);

                            // set the key value of calling app to match the new mapping's id
                            editMappingWindow.IntegrationUnqiueID = uniqueId;
                            // publish an update request in case we need it
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(integrationParentID);
                            // Puts this popup back to maximized once the editor has been opened.
                            WindowState = PopupWindowState.Maximized;
                        }
                        catch (Exception ex)
                        {
                            var message = "Error creating integration mapping: " + ex.Message;

                            var popupMessage = new Message { Title = "Creation Error", MessageContents = message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(popupMessage);
                        }
                    }, param => true);
                }

                return _CreateNewCommand;
            }
        }
        #endregion

        /// <summary>
        /// Lists only integrations that are SendReceive and Import. Selecting the first one goes
        /// through the property setter, which also runs SetMappings.
        /// </summary>
        private void LoadIntegrationTypes()
        {
            if (MappingOptions == null) { MappingOptions = new ObservableCollection<IntegrationServiceItem>(); }
            MappingOptions.Clear();

            var integrationService = _Container.Resolve<IIntegrationService>();

            if (integrationService != null)
            {
                foreach (var integration in integrationService.IntegrationItems.Where(k => k.ProcessType == IntegrationProcessType.SendReceive && k.IntegrationMappingType == IntegrationImportExportType.Import))
                {
                    MappingOptions.Add(integration);
                }
            }

            if (MappingOptions.Count > 0)
            {
                SelectedMappingOption = MappingOptions[0];
            }
        }

        #region MappingOptions

        public IntegrationServiceItem SelectedMappingOption
        {
            get { return _SelectedMappingOption; }
            set
            {
                _SelectedMappingOption = value;

                OnPropertyChanged("SelectedMappingOption");

                // Each type change rebuilds AvailableMappings and resets SelectedMapping.
                SetMappings();
            }
        }

        public ObservableCollection<IntegrationServiceItem> MappingOptions
        {
            get { return _MappingOptions; }
            set
            {
                _MappingOptions = value;

                OnPropertyChanged("MappingOptions");
            }
        }

        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set { _DatabaseID = value; }
        }

        public int? EventParentID
        {
            get
            {
                return _EventParentID;
            }
            set
            {
                _EventParentID = value;
                // Setting null keeps the mappings already loaded; only a non-null id triggers a
                // reload.
                if (value != null)
                {
                    LoadImportMappings();
                }
            }
        }

        // hydrate the object after\before other selections are loaded
        public void LoadImportMappings()
        {
            if (_EventParentID != null)
            {
                var eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
                var mappingProvider = _Container.Resolve<IIntegrationMappingProvider>();

                var parentEvent = eventProvider.Get(_EventParentID.Value);

                // Loads every mapping of the parent event's integration; SetMappings then filters
                // them by type.
                _Mappings = mappingProvider.GetMappings(parentEvent.IntegrationID);

                SetMappings();          
            }
            else
            {
                // Without a parent event the mapping list is emptied, so only the placeholder
                // remains in AvailableMappings.
                _Mappings = new List<IntegrationChildMapping>();

                SetMappings();
            }
        }

        #endregion MappingOptions

        #region SelectedMapping

        public List<IntegrationChildMapping> AvailableMappings
        {
            get { return _AvailableMappings; }
            set
            {
                _AvailableMappings = value;

                OnPropertyChanged("AvailableMappings");
            }
        }        

        public IntegrationChildMapping SelectedMapping
        {
            get { return _SelectedMapping; }
            set
            {
                _SelectedMapping = value;

                OnPropertyChanged("SelectedMapping");
            }
        }

        // on combobox change - set the available values for the available mappings combo (filter by type) and set the selected mapping value
        private void SetMappings()
        {
            // Example: if three mappings are loaded and two have the selected option's GUID, the
            // list becomes [placeholder, m1, m2].
            List<IntegrationChildMapping> available = new List<IntegrationChildMapping>();
            available.Add(_Select);

            if (_Mappings != null)
            {
                foreach (var m in _Mappings.Where(k => k.MappingTypeGUID == SelectedMappingOption.IntegrationGUID))
                {
                    available.Add(m);
                }
            }

            AvailableMappings = available;

            // Selection falls back to the placeholder first and only moves when a mapping with the
            // stored _idToSet is in the filtered list.
            SelectedMapping = _Select;
            var idToSet = _idToSet;

            // The Item setter stores _idToSet after switching the option, so its mapping is picked
            // on the next SetMappings run. Setting EventParentID after Item therefore selects it.
            if (idToSet != null && idToSet.Trim() != "" && AvailableMappings.Count(k => k != null && k.MappingUniqueID == idToSet) > 0)
            {
                SelectedMapping = AvailableMappings.FirstOrDefault(k => k != null && k.MappingUniqueID == idToSet);
            }
        }

        #endregion SelectedMapping

        #endregion Mapping Section               

        #region Bottom buttons section

        // clear button
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Re-selects the first type. Because _idToSet is kept, SetMappings can select
                    // the stored mapping again if it belongs to that type.
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // init to defaults
                        if (MappingOptions != null && MappingOptions.Count > 0)
                        {
                            SelectedMappingOption = MappingOptions[0];
                        }
                    }, param => true);
                }

                return _ClearCommand;
            }
        }

        // cancel button
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                      {
                          // Closes without saving. A sub-item already inserted by CreateNew stays
                          // stored.
                          WindowState = PopupWindowState.Closed;
                      }, param => true);
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// Creates a new item on every read. Missing ids are written as -500, and the settings and
        /// name come from the current selections.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem item = new WizardEventSubItem();

                if (DatabaseID != null)
                {
                    item.DatabaseID = DatabaseID.Value;
                }
                else
                {
                    item.DatabaseID = -500;
                }

                if (EventParentID != null)
                {
                    item.EventID = EventParentID.Value;
                }
                else
                {
                    item.EventID = -500;
                }

                item.Item = Item;
                item.Name = Name;

                // This sub-item is always stored with an OR join, as an action.
                item.JoinType = SubItemJoinType.OR;
                item.ItemType = SubItemType.Action;

                return item;
            }
        }

        // save button
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Updates when DatabaseID is known (loaded or set by CreateNew) and inserts
                    // otherwise, keeping the returned id.
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {                            
                            var logicProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                            var item = DatabaseItem;

                            if (DatabaseID.HasValue)
                            {
                                // update
                                logicProvider.Update(item);
                            }
                            else
                            {
                                // new
                                DatabaseID = logicProvider.Insert(item);
                            }
                    
                            // Listeners receive the sub-item's id. The CreateNew path publishes
                            // the parent integration id instead.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            // On failure the popup stays open with its selections unchanged, so
                            // the user can retry.
                            var popupMessage = new Message { Title = "Database Error", MessageContents = "Error saving logic item: " + ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(popupMessage);
                        }
                    }, param => true);
                }

                return _SaveCommand;
            }
        }

        #endregion Bottom button section




        #region ISubItemControl
        public object Item
        {
            get
            {
                // Builds new settings on each read from the current type and, if a real mapping is
                // selected, its unique id.
                var actionSettings = new CallMultipleImportsActionSettings();

                actionSettings.ImportGUID = SelectedMappingOption.IntegrationGUID;

                if (SelectedMapping != _Select)
                {
                    actionSettings.DefaultUniqueMappingID = SelectedMapping.MappingUniqueID;
                }

                return actionSettings;
            }

            set
            {

                // Values of any other type are ignored. A blank or unknown ImportGUID keeps the
                // current type, but the mapping id is still stored.
                if (value != null && value is CallMultipleImportsActionSettings)
                {
                    var selectedMapping = (CallMultipleImportsActionSettings)value;

                    if (selectedMapping.ImportGUID != null && (selectedMapping.ImportGUID.Trim()) != "")
                    {
                        if (MappingOptions != null && MappingOptions.Count(k => k.IntegrationGUID == selectedMapping.ImportGUID) > 0)
                        {
                            SelectedMappingOption = MappingOptions.FirstOrDefault(k => k.IntegrationGUID == selectedMapping.ImportGUID);
                        }

                    }

                    _idToSet = selectedMapping.DefaultUniqueMappingID;
                }
            }
        }

        public Type ItemType
        {
            get { return typeof(CallMultipleImportsActionSettings); }
        }

        public string Name
        {
            get
            {
                // Built from the selected option's Description. The setter discards any value, so
                // the name always follows the selection.
                return "Run Multiple Integrations - Defaults:" + SelectedMappingOption.Description;
            }

            set { /* do nothing */ }
        }

        public void Show()
        {                // popup the window
            if (this != null)
            {
                // Asks the shell to open this view model as a popup through the event aggregator.
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this as PopupViewModelBase);
            }
        }

        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Filter;
            }

        }

        public string ValidationErrors
        {
            get
            {
                var ret = "";
                // Returns an empty string when valid. Otherwise each failed check adds one
                // newline-terminated message, and only the integration selection is checked.
                if (SelectedMappingOption == null || SelectedMappingOption.IntegrationGUID == null || SelectedMappingOption.IntegrationGUID.Trim() == "") { ret += "A default integration to run must be selected.\n"; }

                return ret;
            }
        }

        #endregion ISubItemControl
    }

    #endregion Public Properties
}
