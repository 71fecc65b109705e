/*
 * Backs a popup that creates a new profile for a user or a group, optionally copying the items of
 * an existing profile into it. The constructor builds a filtered list of owner entries, selects
 * the first one, clears the name and starts watching its own property changes so that focus is
 * reset whenever the window opens. AddCommand runs On_Add, which inserts the profile and any
 * cloned items on a BackgroundWorker. On completion it either publishes an error message or clears
 * the form, reloads the lists, closes itself and opens the settings popup for the new profile.
 */
using System;
using System.Windows.Input;
using Unity;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.BusinessObjects.Common.Types;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Desktop.UserProfiles.GUI.Views;
using PriraVik.Desktop.UserProfiles.GUI.Events;
using PriraVik.Desktop.UserProfiles.GUI.Models;

namespace PriraVik.Desktop.UserProfiles.GUI.ViewModels
{
    public class ProfileAddClonePopupViewModel : PopupViewModelBase, IProfileAddClonePopupViewModel
    {
        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        /// Only read when Clone is true, and items are copied only if it also has a value.
        /// </summary>
        private int? _CloneProfileID = null;
        private bool _Clone = false;
        private ObservableCollection<DatabaseType> _SecuredSourceList2 = null;
        /// <summary>
        /// The chosen owner entry. AddCommand can execute only while this is non-null, and its
        /// SelectedType decides whether the new profile gets a user ID or a group ID.
        /// </summary>
        private DatabaseType _SelectedSecuredListToAddTo = null;

        #region "Properties"
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                this.OnPropertyChanged("Name");
            }
        }

        #endregion

        #region "UI Bindings"

        #region "Properties"

        public int? CloneProfileID
        {
            get { return _CloneProfileID; }
            set
            {
                _CloneProfileID = value;
                this.OnPropertyChanged("CloneProfileID");
            }
        }

        public bool Clone
        {
            get { return _Clone; }
            set
            {
                _Clone = value;
                this.OnPropertyChanged("Clone");
            }
        }

        public ObservableCollection<DatabaseType> SecuredSourceList2
        {
            get { return _SecuredSourceList2; }
            set
            {
                _SecuredSourceList2 = value;
                this.OnPropertyChanged("SecuredSourceList2");
            }
        }

        public DatabaseType SelectedSecuredListToAddTo
        {
            get { return _SelectedSecuredListToAddTo; }
            set
            {
                _SelectedSecuredListToAddTo = value;
                this.OnPropertyChanged("SelectedSecuredListToAddTo");
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// FocusStart is set false before the name is reset and true afterwards, so it goes through
        /// a change instead of simply staying true.
        /// </summary>
        private void Clear()
        {
            this.FocusStart = false;

            this.Name = "";

            this.FocusStart = true;
        }

        /// <summary>
        /// Replaces SecuredSourceList2 with a fresh list and then strips two kinds of entries. The
        /// "All" test is case-sensitive, while the second test is case-insensitive and needs both
        /// words: "User Group Admins" is removed, "all users" and "Sales Group" are kept.
        /// </summary>
        private void PopulateUserGroupList()
        {
            IUser user = _Container.Resolve<IUser>();
            this.SecuredSourceList2 = DatabaseSecurity.PopulateUserGroupList(_Container, user);
            // Matches are copied with ToList before removing them, because removing items from the
            // collection while the live query enumerates it would throw.
            IEnumerable<DatabaseType> data = (from k in this.SecuredSourceList2
                                                where k.DisplayName.Contains("All")
                                                select k).ToList();

            foreach (DatabaseType k in data)
            {
                this.SecuredSourceList2.Remove(k);
            }

            data = (from k in this.SecuredSourceList2
                    where k.DisplayName.ToUpper().Contains("USER") && k.DisplayName.ToUpper().Contains("GROUP")
                    select k).ToList();

            foreach (DatabaseType k in data)
            {
                this.SecuredSourceList2.Remove(k);
            }
        }

        #endregion

        #endregion

        #region "Constructor"
        /// <summary>
        /// If the filtered list is null or empty, no entry is selected and AddCommand stays
        /// disabled until a selection is made.
        /// </summary>
        public ProfileAddClonePopupViewModel(IProfileAddClonePopupView view,
                                            IEventAggregator eventaggregator,
                                            IUnityContainer container,
                                            ILogger logger,
                                            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Add Profile", "User Profiles", "AddCloneShippingProfile", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            this.PopulateUserGroupList();
            this.Clone = false;
            this.CloneProfileID = null;
            if (this.SecuredSourceList2 != null && this.SecuredSourceList2.Count > 0)
            {
                this.SelectedSecuredListToAddTo = this.SecuredSourceList2[0];
            }
            this.Clear();

            this.PropertyChanged += ProfileAddClonePopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Reacts only to WindowState becoming Open. It clears FocusStart and sets it true again
        /// after a 50 ms background sleep. The completion handler runs on the thread that started
        /// the worker when that thread has a synchronization context, such as the WPF UI thread.
        /// </summary>
        private void ProfileAddClonePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Open)
                {
                    this.FocusStart = false;

                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = false;

                    worker.DoWork += delegate (object s,
                                        DoWorkEventArgs args)
                    {
                        // mimick a delay
                        System.Threading.Thread.Sleep(50);

                        return;
                    };

                    worker.RunWorkerCompleted += delegate (object s,
                                                            RunWorkerCompletedEventArgs args)
                    {
                        this.FocusStart = true; 
                    };

                    worker.RunWorkerAsync();
                }
            }
        }

        #endregion

        #region "Relay Commands"
        private RelayCommand _CloseCommand = null;
        public ICommand CloseCommand
        {
            get 
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                                        param => { this.WindowState = PopupWindowState.Closed; },
                                        param => true);
                }

                return _CloseCommand; 
            }
        }

        private RelayCommand _AddCommand = null;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    // The CanExecute check guards On_Add, which reads
                    // SelectedSecuredListToAddTo.SelectedType without a null test.
                    _AddCommand = new RelayCommand(
                                        param => { On_Add(param); },
                                        param => { return this.SelectedSecuredListToAddTo != null; });
                }

                return _AddCommand;
            }
        }

        private RelayCommand _ClearCommand = null;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                                        param => { this.Clear(); },
                                        param => true);
                }

                return _ClearCommand;
            }
        }

        #endregion

        /// <summary>
        /// Resolves the providers and builds the Profile on the calling thread, then does the
        /// database work in DoWork. The local error string is written by DoWork and read by
        /// RunWorkerCompleted, and it is the only signal of failure passed between them.
        /// </summary>
        private void On_Add(object param)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            
            string guid = System.Guid.NewGuid().ToString();
            IProfileProvider database = _Container.Resolve<IProfileProvider>();
            IProfileItemProvider databaseItems = _Container.Resolve<IProfileItemProvider>();

            int? userID = null;
            int? groupID = null;
            // For User or GlobalUserGroup, userID comes from the first User entry in the whole
            // list, not from the selected entry. If the list holds no User entry, both IDs stay
            // null. For Group, the selected entry's ID becomes groupID. Any other type leaves both
            // IDs null.
            switch (this.SelectedSecuredListToAddTo.SelectedType)
            {
                case DatabasesType.User:
                case DatabasesType.GlobalUserGroup:
                    if (this.SecuredSourceList2.Count(k => k.SelectedType == DatabasesType.User) > 0)
                    {
                        userID = (from k in this.SecuredSourceList2
                                  where k.SelectedType == DatabasesType.User
                                  select k).ToList()[0].ID;
                    }
                    break;
                case DatabasesType.Group:
                    groupID = this.SelectedSecuredListToAddTo.ID;
                    break;
            }

            string error = "";
            Profile p = new Profile();
            p.UserID = userID;
            p.GroupID = groupID;
            // The trimmed name is stored, so "  Daily " is saved as "Daily".
            p.Name = this.Name.Trim(); 

            worker.DoWork += delegate
            {
                try
                {
                    // The returned value is the new profile's ID. It is kept on p for the settings
                    // popup and is reused as ProfileID for every cloned item.
                    int retVal = database.Insert(p, userID, groupID);
                    p.DatabaseID = retVal;

                    if (this.Clone)
                    {
                        if (this.CloneProfileID.HasValue)
                        {
                            // Each item of the source profile is re-pointed to the new ID and
                            // inserted one at a time. If an insert throws partway through, the
                            // profile and the items already inserted stay, and only the error text
                            // is reported.
                            List<ProfileItem> items = databaseItems.GetProfile(this.CloneProfileID.Value);
                            foreach (ProfileItem k in items)
                            {
                                k.ProfileID = retVal;
                                databaseItems.Insert(k);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Catching here keeps the exception inside DoWork and turns it into text that
                    // the completion handler shows to the user.
                    error = "Error adding profile.\n" + e.Message;
                }
            };
            worker.RunWorkerCompleted += delegate
            {
                // On failure the message is published and the method returns, so the popup stays
                // open with its name and selection unchanged.
                if (error.Length != 0)
                {
                    Message message = new Message()
                    {
                        Title = "Error",
                        MessageContents = error,
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    return;
                }

                // On success the form is cleared, the edit list is told to reload, the popup
                // closes, and a settings popup is opened for p, which now carries its DatabaseID.
                this.Clear();
                _EventAggregator.GetEvent<ReloadEditProfileListEvent>().Publish("Add");
                this.WindowState = PopupWindowState.Closed;

                ProfileSettingsPopupViewModel viewModel = _Container.Resolve<ProfileSettingsPopupViewModel>();
                viewModel.Profile = p;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);

                // refresh screen
                System.Windows.Threading.Dispatcher disp = System.Windows.Application.Current.Dispatcher;
                // BeginInvoke queues the list reload on the application dispatcher, so it runs
                // after the work already queued there rather than immediately.
                disp.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<UserProfileReloadList>().Publish("UserProfilesAdded");
                }), null);
            };
            worker.RunWorkerAsync();
        }

    }
}
