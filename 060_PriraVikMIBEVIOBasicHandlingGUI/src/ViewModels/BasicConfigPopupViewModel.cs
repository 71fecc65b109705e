/*
 * Backs the basic user-profile popup. It loads the list of profiles, picks or creates the user's
 * default, and loads that profile's items into the basic handling, advanced handling, rating and
 * tracking settings objects that the view binds to. Choosing a profile through
 * SelectedDefaultProfile calls UpdateProfile, which fetches the profile items on a background task
 * and hands them to ProfileSettingsHandler to fill the screen. Saving runs the other way: the
 * handler writes the four settings objects back into the shared _ProfileItems list, and Save
 * deletes the stored profile and re-inserts the items on a BackgroundWorker while a status dialog
 * shows progress. The nested DependencyObjectHelper lets the constructor find and collapse Save
 * buttons in an embedded startup-settings view, which is saved through StartupSaveCommand instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup.Primitives;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;
using PriraVik.MIBEVIO.BasicHandling.GUI.Interface;
using PriraVik.MIBEVIO.BasicHandling.GUI.Models;
using PriraVik.MIBEVIO.BasicHandling.GUI.Utilities;
using PriraVik.MIBEVIO.BasicHandling.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

using Behaviour = PriraVik.BusinessObjects.UserProfile.Behaviours;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.ViewModels
{
    public class BasicConfigPopupViewModel : PopupViewModelBase, IBasicConfigPopupViewModel, IDisposable
    {
        /// <summary>
        /// Searches a WPF element tree for elements whose bindings target a given path. The
        /// constructor uses it to find elements in another view that are bound to SaveCommand.
        /// </summary>
        public static class DependencyObjectHelper
        {
            /// <summary>
            /// Gets <see cref="DependencyObject"/>s with <see cref="Binding"/> to specified property.
            /// </summary>
            /// <param name="dependencyObject">Root <see cref="DependencyObject"/> that should be scanned</param>
            /// <param name="propertyName">property name, to which the binding is made</param>
            public static IList<DependencyObject> GetDependencyObjectsWithBindingToProperty(
                DependencyObject dependencyObject, string propertyName)
            {
                // One shared list collects matches across the whole recursion. An element is added
                // at most once, because the match predicate rejects elements already in the list.
                List<DependencyObject> sourceList = new List<DependencyObject>();
                GetDependencyObjectsWithBindingToPropertyRecursive(propertyName, dependencyObject, sourceList);
                return sourceList;
            }
            /// <summary>
            /// Visits one element, checks its bindings, then recurses depth-first into its logical
            /// children. Only LogicalTreeHelper children are followed, so content that exists only
            /// in the visual tree, such as template parts, is not scanned.
            /// </summary>
            private static void GetDependencyObjectsWithBindingToPropertyRecursive(string propertyName, DependencyObject dependencyObject, ICollection<DependencyObject> sources)
            {
                List<DependencyProperty> dependencyProperties = new List<DependencyProperty>();
                // Gathers the dependency properties that MarkupWriter reports for this element.
                // Bindings on properties it does not report are never examined.
                dependencyProperties.AddRange(  // get non-attached dependency properties
                    MarkupWriter.GetMarkupObjectFor(dependencyObject).Properties.Where(x => x.DependencyProperty != null)
                        .Select(x => x.DependencyProperty).ToList());
                dependencyProperties.AddRange(  // get attached dependency properties
                    MarkupWriter.GetMarkupObjectFor(dependencyObject).Properties.Where(x => x.IsAttached && x.DependencyProperty != null)
                        .Select(x => x.DependencyProperty).ToList());

                // select all BindingBase
                List<BindingBase> bindingBaseList =
                    dependencyProperties.Select(x => BindingOperations.GetBindingBase(dependencyObject, x)).Where(
                        x => x != null).ToList();

                // helper Predicate to build lambda expression for check whether given Binding has specified property's name in the Path
                Predicate<Binding> condition = binding => binding != null && binding.Path.Path == propertyName && !sources.Contains(dependencyObject);


                // A match needs the binding's Path string to equal propertyName exactly. For
                // example, Path "SaveCommand" matches "SaveCommand", while "Parent.SaveCommand"
                // does not.
                foreach (BindingBase bindingBase in bindingBaseList)
                {
                    if (bindingBase is Binding)
                    {
                        if (condition(bindingBase as Binding))
                            sources.Add(dependencyObject);
                    }
                    else if (bindingBase is MultiBinding)   // scan single Bindings assotiated with MultiBinding class
                    {
                        // For a MultiBinding, the element matches if any child binding matches.
                        // Children that are not plain Binding objects become null through the as
                        // cast, and the predicate rejects them.
                        if (((MultiBinding)bindingBase).Bindings.Any(bindingBase2 => condition(bindingBase2 as Binding)))
                        {
                            sources.Add(dependencyObject);
                        }
                    }
                    else if (bindingBase is PriorityBinding)    // scan single Bindings assotiated with PriorityBinding class
                    {
                        // The rule is the same as for MultiBinding: one matching binding in the
                        // priority list is enough.
                        if (((PriorityBinding)bindingBase).Bindings.Any(bindingBase2 => condition(bindingBase2 as Binding)))
                        {
                            sources.Add(dependencyObject);
                        }
                    }
                }

                // recursive call to scan inside childrens
                List<DependencyObject> children = LogicalTreeHelper.GetChildren(dependencyObject)
                    .OfType<DependencyObject>().ToList();
 
                // A leaf element ends the recursion here.
                if (children.Count == 0) return;
 
                foreach (DependencyObject child in children)
                {
                    GetDependencyObjectsWithBindingToPropertyRecursive(propertyName, child, sources);
                }
            }
        }

        ILogger _Logger;
        private IUnityContainer _Container;        
        IUserSecurityPermissions _SecurityRegistry = null;
        IEventAggregator _EventAggregator;
        /// <summary>
        /// Holds the current profile's items. UpdateProfile replaces this list when a profile is
        /// loaded, ImportSettings copies it into the settings objects, and SaveBasicSettings writes
        /// the settings back into it before Save persists it.
        /// </summary>
        private List<ProfileItem> _ProfileItems;
        /// <summary>
        /// Converts between the profile item list and the four settings objects. InitializeHandler
        /// must be called with the current objects before either direction is used, as
        /// ImportSettings and SaveBasicSettings both do.
        /// </summary>
        private  ProfileSettingsHandler _ProfileSettings;

        /// <summary>
        /// A fresh ProfileItem is created on each import or save and passed to InitializeHandler.
        /// </summary>
        ProfileItem _ProfileItem = null;
        
        /// <summary>
        /// Backing field for <see cref="Rate"/> property.
        /// </summary>
        RatingSettings _Rate;
        /// <summary>
        /// Backing field for <see cref="RateCollections"/> property.
        /// </summary>
        RatingCollections _RateCollections;

        /// <summary>
        /// Backing field for <see cref="Track"/> property.
        /// </summary>
        TrackSettings _Track;
        /// <summary>
        /// Backing field for <see cref="TrackCollections"/> property.
        /// </summary>
        TrackCollections _TrackCollections;

        /// <summary>
        /// Set to a new GUID on every save.
        /// </summary>
        private string _UniqueID = "";

        #region Properties
        /// <summary>
        /// Rating Settings
        /// </summary>
        public RatingSettings Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                _Rate = value;
                OnPropertyChanged("Rate");
            }
        }

        /// <summary>
        /// Rating Display Collections
        /// </summary>
        public RatingCollections RateCollections
        {
            get
            {
                return _RateCollections;
            }
            set
            {
                _RateCollections = value;
                OnPropertyChanged("RateCollections");
            }
        }

        /// <summary>
        /// Track Settings
        /// </summary>
        public TrackSettings Track
        {
            get
            {
                return _Track;
            }
            set
            {
                _Track = value;
                OnPropertyChanged("Track");
            }
        }

        /// <summary>
        /// Track Display Collections
        /// </summary>
        public TrackCollections TrackCollections
        {
            get
            {
                return _TrackCollections;
            }
            set
            {
                _TrackCollections = value;
                OnPropertyChanged("TrackCollections");
            }
        }

        /// <summary>
        /// These tab-selection flags are exposed for the view; nothing in this class sets them
        /// after construction.
        /// </summary>
        bool _TabHandlingSelected;
        public bool TabHandlingSelected
        {
            get
            {
                return _TabHandlingSelected;
            }
            set
            {
                _TabHandlingSelected = value;
                OnPropertyChanged("TabHandlingSelected");
            }
        }
        bool _TabRatingSelected = false;
        public bool TabRatingSelected
        {
            get
            {
                return _TabRatingSelected;
            }
            set
            {
                _TabRatingSelected = value;
                OnPropertyChanged("TabRatingSelected");
            }
        }
        bool _TabTrackingSelected = false;
        public bool TabTrackingSelected
        {
            get
            {
                return _TabTrackingSelected;
            }
            set
            {
                _TabTrackingSelected = value;
                OnPropertyChanged("TabTrackingSelected");
            }
        }
        /// <summary>
        /// Source list for the handling application type choices; LoadComboBoxes refills it.
        /// </summary>
        private List<HandlingChargeApplicationType> _HandlingApplicationTypes;
        public List<HandlingChargeApplicationType> HandlingApplicationTypes
        {
            get { return _HandlingApplicationTypes; }
            set
            {
                _HandlingApplicationTypes = value;
                OnPropertyChanged("HandlingApplicationTypes");
            }
        }

        private List<HandlingChargeType> _HandlingChargeTypes;
        public List<HandlingChargeType> HandlingChargeTypes
        {
            get { return _HandlingChargeTypes; }
            set
            {
                _HandlingChargeTypes = value;
                OnPropertyChanged("HandlingChargeTypes");
            }
        }

        /// <summary>
        /// The basic and advanced settings objects are created once in the constructor.
        /// ProfileSettingsHandler fills and reads them in place.
        /// </summary>
        private BasicHandlingSettings _SelectedBasic;
        public BasicHandlingSettings SelectedBasic
        {
            get
            {
                return _SelectedBasic;
            }

            set
            {
                _SelectedBasic = value;
                OnPropertyChanged("SelectedBasic");
            }
        }

        private AdvHandlingSettings _SelectedAdv;
        public AdvHandlingSettings SelectedAdv
        {
            get
            {
                return _SelectedAdv;
            }

            set
            {
                _SelectedAdv = value;
                OnPropertyChanged("SelectedAdv");
            }
        }

        private Profile _SelectedDefaultProfile;
        public Profile SelectedDefaultProfile
        {
            get
            {
                return _SelectedDefaultProfile;
            }

            // Setting the profile also reloads it. A profile with a DatabaseID passes that ID to
            // UpdateProfile, while null or an unsaved profile passes -1, which UpdateProfile
            // treats as "resolve the stored default". For example, selecting a profile with
            // DatabaseID 7 calls UpdateProfile(7) and loads its stored items.
            set
            {
                _SelectedDefaultProfile = value;
                OnPropertyChanged("SelectedDefaultProfile");

                int tempValue = -1;
                if (value != null && value.DatabaseID.HasValue)
                    tempValue = value.DatabaseID.Value;

                UpdateProfile(tempValue);
            }
        }

        private ObservableCollection<Profile> _profiles;
        public ObservableCollection<Profile> Profiles
        {
            get { return _profiles; }
            set
            {
                _profiles = value;
                OnPropertyChanged("Profiles");
            }
        }
        #endregion

        
        /// <summary>
        /// Resolves the startup settings view model by full type name and hides its Save buttons.
        /// It then subscribes to the profile reload events, creates empty settings objects and
        /// starts the profile load.
        /// </summary>
        public BasicConfigPopupViewModel(IBasicConfigPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            :base(view, container, "Basic User Profile", "Basic User Profile", "BasicConfigurationScreen", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;            
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // IApplicationCommands reaches objects from other modules by name: GetContainerObject
            // here, and CallMethod in StartupSaveCommand.
            var appCommands = _Container.Resolve<IApplicationCommands>();
            //have to dynamically get start up view model
             StartupViewModel = (ViewModelBase)appCommands.GetContainerObject("PriraVik.Desktop.Client.ViewModels.StartupModuleSettingPopupViewModel");

            // Every element in the startup view bound to SaveCommand is found, but only Buttons
            // are collapsed. That view's save runs through StartupSaveCommand instead.
            var childViewButtons = DependencyObjectHelper.GetDependencyObjectsWithBindingToProperty((UserControl)StartupViewModel.View, "SaveCommand");
            foreach(DependencyObject dependencyObject in childViewButtons)
            {
                if (dependencyObject is Button)
                {
                    ((Button)dependencyObject).Visibility = Visibility.Collapsed;
                }
            }

            // UserProfileReloadProfile carries a profile ID that goes straight into UpdateProfile;
            // Save publishes it when it finishes, so the saved profile is reloaded.
            // UserProfileReloadList reloads the whole list. Dispose removes both subscriptions.
            _EventAggregator.GetEvent<UserProfileReloadProfile>().Subscribe(UpdateProfile);
            _EventAggregator.GetEvent<UserProfileReloadList>().Subscribe(UserProfilesAdded);

            _ProfileSettings = new ProfileSettingsHandler(_Container, _EventAggregator);

            // Assigning an unsaved Profile runs UpdateProfile(-1) at once. Because Profiles is
            // still null here, that call loads no items. The real load happens after
            // UpdateProfileList, started by SetBasicScreen, fills Profiles and selects a profile.
            SelectedDefaultProfile = new Profile();



            // These lists must exist before SetBasicScreen, because LoadComboBoxes clears and
            // refills them in place.
            HandlingApplicationTypes = new List<HandlingChargeApplicationType>();
            HandlingChargeTypes = new List<HandlingChargeType>();
            SelectedBasic = new BasicHandlingSettings();
            SelectedAdv = new AdvHandlingSettings();
            Rate = new RatingSettings();
            RateCollections = new RatingCollections();
            Track = new TrackSettings();
            TrackCollections = new TrackCollections();

            SetBasicScreen();
        }


        #region UserConfigCommand

        
        /// <summary>
        /// This is another module's view model, obtained by name. The constructor casts its View to
        /// UserControl to scan it for Save buttons.
        /// </summary>
        private ViewModelBase _StartupViewModel;
        public ViewModelBase StartupViewModel
        {
            get
            {
                return _StartupViewModel;
            }
            set
            {
                _StartupViewModel = value;
                OnPropertyChanged("StartupViewModel");
            }
        }


        private ICommand _StartupSaveCommand;
        public ICommand StartupSaveCommand
        {
            get
            {
                if (_StartupSaveCommand == null)
                    _StartupSaveCommand = new RelayCommand(param => {
                        var appCommands = _Container.Resolve<IApplicationCommands>();
                        appCommands.CallMethod("Save()", StartupViewModel);
                        SaveBasicSettings();
                        }, param => true );
                return _StartupSaveCommand;
            }
        }

        private ICommand _ExitCommand;
        public ICommand ExitCommand
        {
            get
            {
                if (_ExitCommand == null)
                    _ExitCommand = new RelayCommand(param => { WindowState = PopupWindowState.Minimized; }, param => true);
                return _ExitCommand;
            }
        }

        RelayCommand _EnableAdvancedCommand;
        public ICommand EnableAdvancedCommand
        {
            get
            {
                if (this._EnableAdvancedCommand == null)
                    this._EnableAdvancedCommand = new RelayCommand(param =>
                    {
                        // The advanced profiles popup is looked up by full type name at run time.
                        // If GetTypes.ReturnType cannot find it, the command throws instead of
                        // opening anything. Otherwise the container builds the popup, and it is
                        // published with OpenPopupWindow.
                        string className = "PriraVik.Desktop.UserProfiles.GUI.ViewModels.ProfilesPopupViewModel";
                        var type = GetTypes.ReturnType(className);
                        if (type == null)
                            throw new Exception("Advanced Profiles not installed");
                        PopupViewModelBase newWindow = ((PopupViewModelBase)_Container.Resolve(type));
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(newWindow);
                        
                    }, param => true);
                return this._EnableAdvancedCommand;
            }
        }
        #endregion 

        /// <summary>
        /// Removes both event aggregator subscriptions so reload events no longer reach this
        /// instance, then empties and releases the choice lists.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<UserProfileReloadProfile>().Unsubscribe(UpdateProfile);
            _EventAggregator.GetEvent<UserProfileReloadList>().Unsubscribe(UserProfilesAdded);

            if (HandlingApplicationTypes != null)
                HandlingApplicationTypes.Clear();
            HandlingApplicationTypes = null;
            if (HandlingChargeTypes != null)
                HandlingChargeTypes.Clear();
            HandlingChargeTypes = null;
        }


        /// <summary>
        /// Fills the choice lists from the enums: every HandlingChargeApplicationType except
        /// Unknown, and every HandlingChargeType value. The lists are refilled in place, so their
        /// property setters raise no change notification here.
        /// </summary>
        private void LoadComboBoxes()
        {
            HandlingApplicationTypes.Clear();
            foreach (HandlingChargeApplicationType hcat in Enum.GetValues(typeof(HandlingChargeApplicationType)))
            {
                if (hcat != HandlingChargeApplicationType.Unknown)
                    HandlingApplicationTypes.Add(hcat);
            }
            HandlingChargeTypes.Clear();
            foreach (HandlingChargeType hct in Enum.GetValues(typeof(HandlingChargeType)))
            {
                HandlingChargeTypes.Add(hct);
            }
        }


        /// <summary>
        /// Runs the initial screen load. The choice lists are filled synchronously, then the
        /// profile list starts loading and completes asynchronously.
        /// </summary>
        private void SetBasicScreen()
        {
            
            LoadComboBoxes();
            UpdateProfileList();

        }


        /// <summary>
        /// This is the screen-filling direction. It binds the handler to the current settings
        /// objects and _ProfileItems, then copies the loaded items into those objects.
        /// UpdateProfile calls it at its end.
        /// </summary>
        private void ImportSettings()
        {
            _ProfileItem = new ProfileItem();
            _ProfileSettings.InitializeHandler(SelectedAdv, SelectedBasic, Rate, Track, _ProfileItems, _ProfileItem);         
            _ProfileSettings.ApplyProfileToSettingsScreen(_ProfileItems);
        }

        /// <summary>
        /// This is the save direction. The handler is rebound to the current objects, and the four
        /// settings groups are written into _ProfileItems on a thread-pool task in the order basic,
        /// advanced, rating, tracking. The list is persisted only after that task finishes.
        /// </summary>
        private async void SaveBasicSettings()
        {
            _ProfileItem = new ProfileItem();
            _ProfileSettings.InitializeHandler(SelectedAdv, SelectedBasic, Rate, Track, _ProfileItems, _ProfileItem);            

            _UniqueID = Guid.NewGuid().ToString();
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
        
                    // Each Build method takes a list but gets exactly one settings object here, so
                    // each loop runs once.
                    List<BasicHandlingSettings> BasicSettings = new List<BasicHandlingSettings>();
                    BasicSettings.Add(SelectedBasic);
                    BuildBasicHandlingProfileItems(BasicSettings);

                    List<AdvHandlingSettings> AdvSettings = new List<AdvHandlingSettings>();
                    AdvSettings.Add(SelectedAdv);
                    BuildAdvancedHandlingProfileItems(AdvSettings);

                    List<RatingSettings> RateSettings = new List<RatingSettings>();
                    RateSettings.Add(Rate);
                    BuildRateProfileItems(RateSettings);

                    List<TrackSettings> TrackSettingsList = new List<TrackSettings>();
                    TrackSettingsList.Add(Track);
                    BuildTrackProfileItems(TrackSettingsList);
                
            });

            // Requires the selected profile to have a DatabaseID; otherwise nothing is saved.
            if (SelectedDefaultProfile != null && SelectedDefaultProfile.DatabaseID.HasValue)
                Save(SelectedDefaultProfile.DatabaseID.Value, _ProfileItems);
        }

        /// <summary>
        /// Passes each tracking settings object to the handler, which writes it into _ProfileItems.
        /// </summary>
        private void BuildTrackProfileItems(List<TrackSettings> trackSettings)
        {
            foreach (var trSetting in trackSettings)
            {
                _ProfileSettings.ApplyTrackProfileSettings(_ProfileItems, trSetting);                
            }
        }

        /// <summary>
        /// Passes each rating settings object to the handler, which writes it into _ProfileItems.
        /// </summary>
        private void BuildRateProfileItems(List<RatingSettings> rateSettings)
        {
            foreach (var raSetting in rateSettings)
            {
                _ProfileSettings.ApplyRateProfileSettings(_ProfileItems, raSetting);                
            }

        }

        /// <summary>
        /// Advanced settings are written using the application type chosen in SelectedBasic, so
        /// SelectedBasic must hold the current choice before this runs.
        /// </summary>
        private void BuildAdvancedHandlingProfileItems(List<AdvHandlingSettings> advSettings)
        {
            foreach (var advSetting in advSettings)
            {
                _ProfileSettings.ApplyAdvancedHandlingProfileSettings(_ProfileItems, advSetting, SelectedBasic.HandlingChargeApplicationType);               
            }
        }

        /// <summary>
        /// Basic settings are written together with the application type read from SelectedBasic
        /// itself.
        /// </summary>
        private void BuildBasicHandlingProfileItems(List<BasicHandlingSettings> basicSettings)
        {
            foreach (var basicSetting in basicSettings)
            {
                _ProfileSettings.ApplyBasicHandlingProfileSettings(_ProfileItems, basicSetting, SelectedBasic.HandlingChargeApplicationType);                
            }
        }


        /// <summary>
        /// Persists a profile by replacing it. The stored profile's items are deleted on the
        /// calling thread. Then every item whose Behaviour is not None is inserted with ProfileID
        /// set to profileID on a BackgroundWorker. A status dialog identified by processID tracks
        /// the job, and the completion handler reloads the profile and closes the dialog.
        /// </summary>
        private void Save(int profileID, List<ProfileItem> profileItems, string processID = "")
        {

            // Create a random process ID if one was not supplied
            if (processID == string.Empty)
                processID = System.Guid.NewGuid().ToString();

            // One message object is reused for all progress updates; only its Message text changes
            // per item.
            StatusUpdateMessage newMessage = new StatusUpdateMessage();
            newMessage.JobGUID = processID;

            IProfileItemProvider DB = (IProfileItemProvider)_Container.Resolve(typeof(IProfileItemProvider));

            // Deletion happens before any insert, so an item whose insert fails is absent from the
            // stored profile afterwards.
            DB.DeleteProfile(profileID);
            string error = "";
            BackgroundWorker _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;

            // Cancel is disabled for this dialog. It is closed by the StatusDialogCanceled event
            // that the completion handler publishes with the same JobGUID.
            OpenStatusEvent Dialog = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Title = "Saving Profile" };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(Dialog);

            _worker.DoWork += (s, args) =>
            {
                // Save Profile Items from newly built profile
                foreach (ProfileItem newItem in profileItems.Where(k => k.Behaviour != Behaviour.None))
                {
                    // A failing insert does not stop the loop. Its name and exception text are
                    // appended to error as one line, such as "Error saving: `<name>` <message>"
                    // followed by a newline.
                    try
                    {
                        newItem.ProfileID = profileID;
                        DB.Insert(newItem);
                        // processID was filled above when it was empty, so this check passes and
                        // each inserted item publishes an "Updating:" message.
                        if (processID != "")
                        {
                            newMessage.Message = "Updating: " + newItem.Name;
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(newMessage);
                        }

                    }
                    catch (Exception ex)
                    {
                        error += "Error saving: `" + newItem.Name + "` " + ex.Message.ToString() + "\n";
                    }
                }                
            };

            // Runs once every insert has been attempted. The reload is queued on the application
            // dispatcher, so UpdateProfile and the other subscribers run on the UI thread.
            _worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _EventAggregator.GetEvent<UserProfileReloadProfile>().Publish(profileID);
                }));
                // Close the status dialog
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                // All per-item failures are reported together as one message, one line per item
                // name.
                if (error.Length > 0)
                {
                    WriteToLog(new List<string> { "Save method: " + error + Environment.NewLine });
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { MessageContents = error, Title = "Saving Profile" });
                }
            };
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Handles UserProfileReloadList. The string payload is ignored and the whole list is
        /// reloaded.
        /// </summary>
        private void UserProfilesAdded(string s)
        {
            UpdateProfileList();
        }

        /// <summary>
        /// Loads profiles through ILoadProfilesAsyncOperation and adopts its default choice. An
        /// empty list selects null, and either assignment reloads the profile through the
        /// SelectedDefaultProfile setter. Any exception is only written to the log file.
        /// </summary>
        private async void UpdateProfileList()
        {
            List<string> logMessages = new List<string>();

            try
            {
                ILoadProfilesAsyncOperation loadOp = (ILoadProfilesAsyncOperation)_Container.Resolve(typeof(ILoadProfilesAsyncOperation));

                await loadOp.UpdateProfileList();

                this.Profiles = loadOp.Profiles;
                SelectedDefaultProfile = this.Profiles.Count == 0 ? null : loadOp.SelectedDefaultProfile;
            }
            catch (Exception e)
            {
                logMessages.Add("UpdateProfileList method: " + e.Message + Environment.NewLine);
                WriteToLog(logMessages);
            }
        }

        /// <summary>
        /// Loads the items for a profile and pushes them to the screen. A negative id means no
        /// specific profile: SetDefaultorCreateProfile finds or creates the default. If that
        /// changed the selection, the setter has already re-entered UpdateProfile with the new ID,
        /// so this call stops. Example: with stored default 5, UpdateProfile(-1) selects profile 5,
        /// the setter calls UpdateProfile(5), and the outer call returns.
        /// </summary>
        private async void UpdateProfile(int id = -1)
        {
            if (id < 0)
            {
                Profile previousProfile = _SelectedDefaultProfile;
                SetDefaultorCreateProfile();
                if (_SelectedDefaultProfile != previousProfile)
                    return;
            }

            // Starts from an empty list. If loading throws before an assignment, ImportSettings
            // still runs with this empty list.
            _ProfileItems = new List<ProfileItem>();

            if (this.Profiles != null)
            {
                if (_SelectedDefaultProfile != null)
                {
                    IUser user = (IUser)_Container.Resolve(typeof(IUser));

                    _ProfileItems.Clear();

                    await System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        List<string> logMessages = new List<string>();
                        logMessages.Add("Loading User Profile" + Environment.NewLine);
                        try
                        {
                            // Records the selected profile as this user's default whenever it has
                            // a stored ID of zero or more.
                            if (_SelectedDefaultProfile.DatabaseID != null && _SelectedDefaultProfile.DatabaseID > -1)
                            {
                                IDefaultUserProfileProvider DUDB = (IDefaultUserProfileProvider)_Container.Resolve(typeof(IDefaultUserProfileProvider));
                                DUDB.AddUpdate(new DefaultProfile() { ProfileID = _SelectedDefaultProfile.DatabaseID.Value, UserName = user.UserName });
                            }
                            // Stored items are loaded only when the requested id matches the
                            // selected profile; a negative or different id gets the clean profile
                            // instead. For example, with profile 5 selected, id 5 loads profile
                            // 5's items, while id -1 gets the clean item set.
                            if (id < 0 || _SelectedDefaultProfile.DatabaseID.Value != id)
                            {
                                ILoadUserProfile profiles = (ILoadUserProfile)_Container.Resolve(typeof(ILoadUserProfile));
                                _ProfileItems = profiles.CleanProfile;
                            }
                            else
                            {
                                ILoadUserProfile profiles = (ILoadUserProfile)_Container.Resolve(typeof(ILoadUserProfile));
                                _ProfileItems = profiles.LoadedProfile(_SelectedDefaultProfile.DatabaseID.Value);
                            }
                        }
                        catch (Exception ex)
                        {
                            logMessages.Add("Error: " + ex.Message);
                        }

                        WriteToLog(logMessages);
                    });
                }
                // Runs whenever Profiles has been loaded, even when no profile is selected.
                ImportSettings();
            }
        }

        /// <summary>
        /// Finds the user's stored default profile ID and selects it, or falls back to a profile
        /// named "default" or a newly created one. The value -42 marks "no valid profile" at each
        /// stage and is also the result on any exception.
        /// </summary>
        private int SetDefaultorCreateProfile()
        {
            List<string> logMessages = new List<string>();
            try
            {
                int? profileID = -42;
                IEnumerable<IModuleProfileItems> loadedItems = _Container.ResolveAll<IModuleProfileItems>();
                IProfileProvider DBProfile = (IProfileProvider)_Container.Resolve(typeof(IProfileProvider));
                IProfileItemProvider DBItems = (IProfileItemProvider)_Container.Resolve(typeof(IProfileItemProvider));
                // The DefaultUserProfileName setting holds a profile ID. A null setting, a missing
                // profile, a profile with an empty name or an exception from the lookup each reset
                // it to -42.
                profileID = _Container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;
                if (profileID == null)
                    profileID = -42;
                
                try
                {
                    var tempPro = DBProfile.Get(profileID.Value);
                    if (tempPro == null || string.IsNullOrEmpty(tempPro.Name))
                    {
                        profileID = -42;
                    }
                }
                catch (Exception)
                {
                    profileID = -42;
                }                

                // The stored ID is selected only when exactly one loaded profile has it; selecting
                // it reloads that profile through the setter.
                if ((this.Profiles != null) && this.Profiles.Count > 0)
                {
                    if (Profiles.Count(k => k.DatabaseID == profileID) == 1)
                    {
                        SelectedDefaultProfile = Profiles.Single(k => k.DatabaseID == profileID);
                        base.OnPropertyChanged("SelectedDefaultProfile");
                    }
                }
                // Without a valid stored default, the first profile named "default" in any letter
                // case becomes the default, and profileID stays -42. If there is none, a profile
                // named "Default" is inserted and filled with each registered module's items whose
                // Behaviour is not None.
                if (profileID < 0)
                {
                    if (Profiles.Count(k => k.Name.ToLower() == "default") > 0)
                    {
                        var tempID = Profiles.First(k => k.Name.ToLower() == "default");
                        UpdateDefaultProfile(tempID.DatabaseID.Value);
                    }
                    else
                    {
                        profileID = DBProfile.Insert(new Profile() { Name = "Default" });
                        foreach (IModuleProfileItems lis in loadedItems)
                        {
                            foreach (ProfileItem item in lis.ProfileItems.Where(k => k.Behaviour != Behaviour.None))
                            {
                                item.ProfileID = profileID;
                                DBItems.Insert(item);
                            }
                        }
                        // The new profile's ID is stored as the default and then returned.
                        UpdateDefaultProfile(profileID.Value);
                    }
                }
                if (profileID != null)
                {
                    return profileID.Value;

                }

                throw new Exception("Error finding default profile or creating a new profile. Are you sure this database is stable?");
            }
            catch (Exception e)
            {
                logMessages.Add("SetDefaultorCreateProfile method: " + e.Message + Environment.NewLine);
                WriteToLog(logMessages);
                return -42;
            }
           
        }

        /// <summary>
        /// Makes id the user's default in two places: the DefaultUserProfileEnabledSettings object
        /// and the per-user DefaultProfile record. The existing record is deleted first. Errors
        /// there, such as no record for the user, are ignored, so the insert still runs.
        /// </summary>
        private void UpdateDefaultProfile(int id)
        {
            _Container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName = id;
            IUser user = (IUser)_Container.Resolve(typeof(IUser));
            IDefaultUserProfileProvider DUDB = (IDefaultUserProfileProvider)_Container.Resolve(typeof(IDefaultUserProfileProvider));
            try
            {
                var defaultP = DUDB.Get(user.UserName);
                DUDB.Delete(defaultP.ProfileID.Value);
            }
            catch (Exception) { }
            DUDB.Insert(new DefaultProfile() { ProfileID = id, UserName = user.UserName });
        }

        /// <summary>
        /// Appends each message to the configuration log file, creating the file for the first
        /// message. Any I/O exception is swallowed, so logging failures never reach the caller.
        /// </summary>
        private void WriteToLog(List<string> logMessages)
        {
            try
            {
                foreach (string log in logMessages)
                {
                    if (!File.Exists(Paths.BasicMIBEVIOConfigurationLogPath))
                    {
                        File.WriteAllText(Paths.BasicMIBEVIOConfigurationLogPath, log);
                    }
                    else
                    {
                        File.AppendAllText(Paths.BasicMIBEVIOConfigurationLogPath, log);
                    }

                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Resolves a BasicConfigPopupViewModel from the container and publishes it with
        /// OpenPopupWindow.
        /// </summary>
        public void ShowBasicView()
        {
            BasicConfigPopupViewModel popup = _Container.Resolve<BasicConfigPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
        }

    }
}
