/*
 * Backs the user profiles popup. It lists profiles for the chosen security scope, opens the add,
 * clone and settings popups, deletes profiles after a yes/no prompt, and remembers which profile
 * is the default. Choosing a scope in SelectedSecuredList starts LoadProfiles, which queries the
 * profile provider on a background worker and fills Profiles when it finishes; deletes and any
 * ReloadEditProfileListEvent reload the list the same way. The default profile is read from
 * DefaultUserProfileEnabledSettings after each load and written back when WindowState changes to
 * Hide. Popups are opened by publishing a newly resolved view model through OpenPopupWindow.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.BusinessObjects.Common;
using PriraVik.BusinessObjects.Shipping;
using Microsoft.Practices.Prism.Events;
using System;
using System.Data;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Unity;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Linq;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Settings;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Desktop.UserProfiles.GUI.Models;
using PriraVik.Desktop.UserProfiles.GUI.Events;
using PriraVik.Desktop.UserProfiles.GUI.Views;
using DatabasesType = PriraVik.Desktop.UserProfiles.GUI.Models.DatabasesType;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.UserProfiles.GUI.ViewModels
{
    public class ProfilesPopupViewModel : PopupViewModelBase, IProfilesPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Holds the default profile's DatabaseID. LoadProfiles reads it to restore
        /// SelectedDefaultProfile, and the PropertyChanged handler writes it when the popup hides.
        /// </summary>
        private DefaultUserProfileEnabledSettings _DefaultProfileSettings;

        /// <summary>
        /// Each command is built on the first get of its property and cached in these fields.
        /// </summary>
        private RelayCommand _CloneCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _AddCommand;
        private Profile _SelectedDefaultProfile;

        private ObservableCollection<Profile> _Profiles;
        public ProfilesPopupViewModel(IProfilesPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Setting Profiles", "User Profiles", "userProfiles", PopupWindowState.Hide)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Profiles is created before PopulateUserGroupList because selecting the first scope
            // there starts LoadProfiles, which clears and fills this collection.
            Profiles = new ObservableCollection<Profile>();
            // The first load begins here, before _DefaultProfileSettings is assigned below; that
            // load's completion handler reads the settings when its worker finishes.
            PopulateUserGroupList();

            // Other popups can publish this event to ask for a refresh; its string payload is
            // ignored.
            _EventAggregator.GetEvent<ReloadEditProfileListEvent>().Subscribe(ReloadProfiles);

            _DefaultProfileSettings = _Container.Resolve<DefaultUserProfileEnabledSettings>();
            // Listening to its own PropertyChanged lets the default profile be saved whenever the
            // popup is hidden, whether by CloseCommand or by other code setting WindowState.
            this.PropertyChanged += ProfilesPopupViewModel_PropertyChanged;
        }

        void ProfilesPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName== "WindowState" && WindowState == PopupWindowState.Hide)
            {
                // A selection whose Name is null counts as no selection. The stored value is the
                // profile's DatabaseID, not its name.
                if (SelectedDefaultProfile != null && SelectedDefaultProfile.Name != null)
                {
                    _DefaultProfileSettings.DefaultUserProfileName = SelectedDefaultProfile.DatabaseID;
                }
                else
                {
                    // This value is not above zero, so the next LoadProfiles sets
                    // SelectedDefaultProfile to null.
                    _DefaultProfileSettings.DefaultUserProfileName = -15;
                }
            }
        }

        /// <summary>
        /// Handles ReloadEditProfileListEvent; the string argument is not used.
        /// </summary>
        private void ReloadProfiles(string s)
        {
            LoadProfiles();
        }
        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                {
                    // The Profile passed as the command parameter is the clone source: its
                    // DatabaseID becomes CloneProfileID on a new ProfileAddClonePopupViewModel
                    // from the container, which is then published for display. Any other parameter
                    // does nothing.
                    _CloneCommand = new RelayCommand((param) =>
                    {
                        if (param is Profile)
                        {
                            Profile pro = (Profile)param;
                            var window = _Container.Resolve<ProfileAddClonePopupViewModel>();
                            window.Clone = true;
                            window.CloneProfileID = pro.DatabaseID;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(window);
                        }
                    }, (param) =>
                    {
                        // Can-execute returns true here and in the other commands, so the commands
                        // never disable their buttons.
                        return true;
                    });
                }
                return _CloneCommand;
            }

        }


        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand((param) =>
                    {
                        if (param is Profile)
                        {
                            Profile profile = (Profile)param;
                            // The prompt is shown from the worker's DoWork through
                            // DialogBoxService. The answer is stored in the captured status
                            // variable, and RunWorkerCompleted reads it afterwards. Any answer
                            // other than Yes, or a profile with no DatabaseID, deletes nothing.
                            var db = new DialogBox();
                            db.Title = "Delete?";
                            db.Message = "Do you wish to remove completely the profile and it's settings?";
                            db.Buttons.Yes = true;
                            db.Buttons.No = true;
                            DialogBoxStatus status = DialogBoxStatus.Undefined;
                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = false;
                            bw.DoWork += (s, args) =>
                            {
                                DialogBoxService diaboxService = _Container.Resolve<DialogBoxService>();
                                status = diaboxService.Show(db);
                            
                            };
                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                if (status == DialogBoxStatus.Yes)
                                {
                                    if (profile.DatabaseID != null)
                                    {
                                        Delete(profile.DatabaseID.Value);                                    
                                    }
                                    
                                }
                            };
                            bw.RunWorkerAsync();
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _DeleteCommand;
            }

        }

        /// <summary>
        /// Deletes the profile's items and then the profile record on a background thread. An
        /// exception from either call is shown through DisplayMessageEvent and then caught, so the
        /// completion handler still runs: in every case it reloads the list, publishes
        /// UserProfileReloadList and fires a DatabaseUpdateEvent with action Updated and the id.
        /// </summary>
        private void Delete(int id)
        {
            BackgroundWorker bgDelete = new BackgroundWorker();
            bgDelete.WorkerReportsProgress = true;
            bgDelete.WorkerSupportsCancellation = true;
            string operationID = Guid.NewGuid().ToString();

            var database = _Container.Resolve<IProfileProvider>();

            var profiel = _Container.Resolve<IProfileItemProvider>();

            bgDelete.DoWork += (s, args) =>
            {
                try
                {
                    // Items are deleted first, then the profile itself. If DeleteProfile throws,
                    // database.Delete is not called.
                    profiel.DeleteProfile(id);
                    database.Delete(id);
                }
                catch (Exception return_ex)
                {
                    Message message = new Message { Title = "Delete Error", MessageContents = return_ex.Message.ToString() };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }

            };
            bgDelete.RunWorkerCompleted += (s, args) =>
            {
                LoadProfiles();
                // Published through the dispatcher so that subscribers run on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<UserProfileReloadList>().Publish("");
                }));
                FireDatabaseEvent(id, DatabaseAction.Updated);
            };
            bgDelete.RunWorkerAsync();
        }

        /// <summary>
        /// Packs item and action into a DatabaseUpdatePayload named "USER PROFILE" and queues its
        /// publication on the UI thread through the dispatcher. Nothing is sent when there is no
        /// event aggregator, and exceptions raised while building or queueing the payload are
        /// discarded.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_EventAggregator == null)
                    return;

                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "USER PROFILE";
                payload.Item = item;

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }));
            }
            catch (Exception ex)
            { }

        }

        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand((param) =>
                    {
                        if (param is Profile)
                        {
                            Profile pro = (Profile)param;
                            var window = _Container.Resolve<ProfileSettingsPopupViewModel>();
                            window.Profile = pro;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(window);
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _EditCommand;
            }

        }

        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        // Setting WindowState to Hide also triggers the save of the default
                        // profile in ProfilesPopupViewModel_PropertyChanged.
                        WindowState = PopupWindowState.Hide;
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _CloseCommand;
            }

        }

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand((param) =>
                    {
                        // This is the same popup that cloning uses, but with Clone false and no
                        // CloneProfileID set.
                        var window = _Container.Resolve<ProfileAddClonePopupViewModel>();
                        window.Clone = false;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(window);
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _AddCommand;
            }

        }

        /// <summary>
        /// Refreshes Profiles for the current SelectedSecuredList. The list is cleared at once on
        /// the calling thread, the provider query runs in DoWork, and the sorted results and the
        /// default selection are applied in RunWorkerCompleted.
        /// </summary>
        private void LoadProfiles()
        {
            if(Profiles == null)
            {
                Profiles = new ObservableCollection<Profile>();
            }
            Profiles.Clear();
            List<Profile> shipments = new List<Profile>();
            var user = _Container.Resolve<IUser>();

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            string operationID = Guid.NewGuid().ToString();
            // Computed on the calling thread before the worker starts. It supplies the UserID and
            // Groups used in the GlobalUserGroup and User cases.
            var securedDatabaseLocation = DatabaseSecurity.GetItemSecurity(_Container, "MagicStringForExampleOnly", SelectedSecuredList, SecuredSourceList.ToList());

         
            var database = _Container.Resolve<IProfileProvider>();
            bw.DoWork += (s, args) =>
            {
                // The scope type decides the provider arguments. Global passes no user, no groups
                // and true. GlobalUserGroup passes the secured user id, its groups and true. Group
                // passes only the selected scope's ID as a group, with false. User passes the user
                // id alone, with false. Any other type leaves shipments as the empty list.
                switch (SelectedSecuredList.SelectedType)
                {
                    case DatabasesType.Global:
                        shipments = database.Get(null, new List<int>(), true);
                        break;
                    case DatabasesType.GlobalUserGroup:
                        shipments = database.Get(securedDatabaseLocation.UserID, securedDatabaseLocation.Groups, true);
                        break;
                    case DatabasesType.Group:
                        List<int> members = new List<int>();
                        members.Add(_SelectedSecuredList.ID);
                        shipments = database.Get(null, members, false);
                        break;
                    case DatabasesType.User:
                        shipments = database.Get(securedDatabaseLocation.UserID, new List<int>(), false);
                        break;
                }
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                // Results are added in Name order, so profiles loaded as "Beta" then "Alpha"
                // appear as Alpha, Beta.
                foreach (var ship in shipments.OrderBy(k=>k.Name))
                {
                    Profiles.Add(ship);
                }
                // A stored id above zero selects the loaded profile with that DatabaseID, or null
                // if this scope's list lacks it. Zero, negative and null values clear the
                // selection.
                int? defaultProfileID = _DefaultProfileSettings.DefaultUserProfileName;
                if (defaultProfileID > 0 && defaultProfileID != null)
                {
                    SelectedDefaultProfile = Profiles.Where(k => k.DatabaseID == defaultProfileID).FirstOrDefault();
                    
                }
                else
                {
                    SelectedDefaultProfile = null;
                    
                }
            };
            bw.RunWorkerAsync();

        }
        /// <summary>
        /// Replacing the collection raises PropertyChanged. LoadProfiles instead clears and refills
        /// the same instance.
        /// </summary>
        public ObservableCollection<Profile> Profiles
        {
            get
            {
                return _Profiles;
            }
            set
            {
                _Profiles = value;
                OnPropertyChanged("Profiles");
            }
        }

        private ObservableCollection<DatabaseType> _SecuredSourceList = null;
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get
            {
                return _SecuredSourceList;
            }
            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        }

        DatabaseType _SelectedSecuredList = null;
        /// <summary>
        /// Every assignment raises the change and reloads Profiles, even when the value is the
        /// same.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get
            {
                return _SelectedSecuredList;
            }
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadProfiles();
                    
            }
        }

        public Profile SelectedDefaultProfile
        {
            get
            {
                return _SelectedDefaultProfile;
            }
            set
            {
                _SelectedDefaultProfile = value;
                OnPropertyChanged("SelectedDefaultProfile");
            }
        }

        /// <summary>
        /// Builds the scopes available to the current user and selects the first one, which starts
        /// the first LoadProfiles. An empty list makes the [0] index throw.
        /// </summary>
        private void PopulateUserGroupList()
        {
            var user = _Container.Resolve<IUser>();
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_Container, user);
            SelectedSecuredList = SecuredSourceList[0];
        }
    }
}
