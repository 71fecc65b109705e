/*
 * Edits one user profile's settings, grouped by module, in a popup that starts minimized.
 * Restoring the window to Normal starts a short background delay, then rebuilds one group per
 * module that has profile items, fetches the profile's stored items on a background worker and
 * applies them to every group, and selects the first group that has sub-collections. Saving
 * gathers every item from every group's sub-collections, asks for confirmation when any item is
 * invalid, then deletes and reinserts the profile's items on a worker. The load and save jobs each
 * open and close a status dialog through events keyed by one GUID per job. After a successful
 * save, reload events are published and the window is minimized again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.UserProfiles.GUI.Events;
using PriraVik.Desktop.UserProfiles.GUI.Models;
using PriraVik.Desktop.UserProfiles.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;

namespace PriraVik.Desktop.UserProfiles.GUI.ViewModels
{
    public class ProfileSettingsPopupViewModel : PopupViewModelBase, IProfileSettingsPopupViewModel
    {
        #region Private Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Group currently shown as selected; it is cleared and then chosen again after each
        /// reload.
        /// </summary>
        private PriraVik.Desktop.UserProfiles.GUI.Models.SettingsGroup _SelectedCollection;
        private RelayCommand _BrowseCommand;
        /// <summary>
        /// One group per module that supplies at least one profile item; it is rebuilt on every
        /// restore of the window.
        /// </summary>
        private ObservableCollection<SettingsGroup> _Items;
        private RelayCommand _ClearCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        /// <summary>
        /// Profile being edited; its DatabaseID decides whether anything is loaded or saved.
        /// </summary>
        private Profile _Profile;
        #endregion
        /// <summary>
        /// The base popup starts minimized, so nothing is loaded until WindowState changes to
        /// Normal.
        /// </summary>
        public ProfileSettingsPopupViewModel(IProfileSettingsPopupView view
                , IEventAggregator eventaggregator
                , IUnityContainer container
                , ILogger logger
                , IUserSecurityPermissions securityRegistry)
            : base(view, container, "Profile Settings", "User Profiles", "ProfileSettingsScreen", PopupWindowState.Minimize)
        {
            // Items is created here so that the Profile setter's Clear and the command loops never
            // meet a null collection before the first Load.
            Items = new ObservableCollection<SettingsGroup>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // The view model listens to its own property changes so that it can react when
            // WindowState changes.
            this.PropertyChanged += new PropertyChangedEventHandler(ProfileSettingsPopupViewModel_PropertyChanged);
        }

        private void ProfileSettingsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Normal triggers work, so minimizing does nothing, and every restore
            // reloads the groups from scratch.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;

                // The worker only sleeps 100 ms off the calling thread; its completed handler runs
                // on the starting thread's synchronization context, which is the UI thread when
                // started from WPF.
                bw.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    // Load must run before SelectCollection, because SelectCollection looks for a
                    // group in the Items that Load rebuilds.
                    this.Load();
                    this.SelectCollection();
                };
                bw.RunWorkerAsync();
            }
        }

        private void SelectCollection()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;


            // Clearing the selection first means the later assignment raises a change even when
            // the same group is picked again, and nothing stays selected during the delay.
            this.SelectedCollection = null;

            bw.DoWork += (s, args) =>
            {
                System.Threading.Thread.Sleep(100);
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                // Picks the first group, in Items order, whose SubCollections has at least one
                // entry; if no group qualifies, the selection stays null.
                if (Items != null)
                {
                    foreach (SettingsGroup sg in Items)
                    {
                        if (sg.SubCollections != null && sg.SubCollections.Count > 0)
                        {
                            this.SelectedCollection = sg;
                            // This return leaves only the completed handler, which stops the
                            // search at the first match.
                            return;
                        }
                    }
                }
            };
            bw.RunWorkerAsync();




        }
        #region Public Properties
        public SettingsGroup SelectedCollection
        {
            get { return _SelectedCollection; }
            set
            {
                _SelectedCollection = value;
                OnPropertyChanged("SelectedCollection");
            }
        }
        /// <summary>
        /// The command is created lazily on first access and then reused; its can-execute delegate
        /// always returns true.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                if (_BrowseCommand == null)
                {
                    _BrowseCommand = new RelayCommand(param =>
                    {
                        // Parameters that are not a ProfileItem are ignored, so the command does
                        // nothing for them.
                        if (param != null && param is ProfileItem)
                        {
                            ProfileItem selected = (ProfileItem)param;
                            string oldPath = selected.Value;
                            string title = "Select Save Folder";
                            OpenFolder folder = new OpenFolder
                            {
                                Title = title,
                                CreateFolderAllowed = true,
                                RootFolder = Environment.SpecialFolder.MyComputer
                            };
                            // The dialog service is resolved from the container on each browse,
                            // not held in a field.
                            IOpenFolderDialogService OpenFolderDialogService = _Container.Resolve<IOpenFolderDialogService>();


                            // The request is passed by ref, so the service reports the user's
                            // choice through FolderSelected and SelectedFolder on the object it
                            // leaves in folder.
                            OpenFolderDialogService.GetSelectedFolder(ref folder);

                            // When the dialog is dismissed without a choice, the item's Value is
                            // left as it was.
                            if (folder.FolderSelected)
                            {
                                selected.Value = folder.SelectedFolder;
                                // ProfileItem announces no change, so its row is taken out and put back to show the folder.
                                ObservableCollection<ProfileItem> row = Items.SelectMany(g => g.SubCollections).Select(m => m.Settings).First(k => k.Contains(selected));
                                // Removing the item and inserting it again at the same index
                                // raises two collection changes, so bound views rebuild that row
                                // with the new Value.
                                int index = row.IndexOf(selected);
                                row.RemoveAt(index);
                                row.Insert(index, selected);
                            }
                        }

                        return;

                    }, param => true);
                }
                return _BrowseCommand;
            }
        }

        private void Load()
        {
            try
            {
                // Each module provider that the container resolves for IModuleProfileItems becomes
                // a candidate group.
                IEnumerable<IModuleProfileItems> modules = _Container.ResolveAll<IModuleProfileItems>();
                if (Items == null)
                {
                    Items = new ObservableCollection<SettingsGroup>();
                }

                // Existing groups are dropped, so a reload never duplicates groups from an earlier
                // open.
                Items.Clear();

                List<SettingsGroup> SortItems = new List<SettingsGroup>();
                foreach (IModuleProfileItems module in modules)
                {
                    // Modules with a null or empty ProfileItems list get no group; each group
                    // receives the shared services and the whole module object.
                    if (module.ProfileItems != null && module.ProfileItems.Count >= 1)
                    {
                        SettingsGroup NewItem = new SettingsGroup(_EventAggregator, _Container, _Logger
                                                                                            , _SecurityRegistry)
                        {
                            ModuleName = module.ModuleName
                            ,
                            ProfileItems = module
                        };
                        SortItems.Add(NewItem);
                    }
                }

                // Groups are added to Items only after all modules have been examined, in the
                // order the container returned the modules.
                foreach (SettingsGroup NewItem in SortItems)
                {
                    Items.Add(NewItem);
                }
                // Stored values are fetched only after the groups exist, so that the completed
                // handler in LoadSettings has groups to apply them to.
                LoadSettings();
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
        }
        public ObservableCollection<SettingsGroup> Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Clearing is delegated to each group in turn; what a group resets is up
                        // to SettingsGroup.Clear.
                        foreach (SettingsGroup collection in Items)
                        {
                            collection.Clear();
                        }
                    }, param => true);
                }
                return _ClearCommand;
            }
        }
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {

                            String errors = "";

                            List<ProfileItem> itemsToSave = new List<ProfileItem>();
                            // Groups with null SubCollections add no items to the list and no
                            // lines to the error report.
                            foreach (SettingsGroup group in Items)
                            {
                                if (group.SubCollections != null)
                                {
                                    foreach (SettingsModel subGroup in group.SubCollections)
                                    {
                                        itemsToSave.AddRange(subGroup.Settings.ToList());

                                        foreach (ProfileItem item in subGroup.Settings.Where(k => k.IsValid == false))
                                        {
                                            // Each invalid item adds one line. For example, group
                                            // "Reports", sub-group "Export" and item "Path"
                                            // produce "Reports Export - Path".
                                            errors = errors + group.ModuleName + " " + subGroup.ModuleName + " - " + item.Name + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                            // Any invalid item turns the save into a Yes/No question; with no
                            // invalid items, the save starts at once.
                            if (errors.Length > 0)
                            {
                                errors = "The following entries have invalid values.  Are you sure you wish to save at this time?" + Environment.NewLine + Environment.NewLine + errors;
                                DialogBox sure = new DialogBox
                                {
                                    Title = "Save?"
                                    ,
                                    Message = errors
                                };
                                sure.Buttons.Yes = true;
                                sure.Buttons.No = true;
                                // The default is Cancel, so any answer other than Yes leaves the
                                // stored profile untouched.
                                DialogBoxStatus saveApproval = DialogBoxStatus.Cancel;
                                BackgroundWorker SaveConfirmation = new BackgroundWorker();
                                SaveConfirmation.WorkerReportsProgress = true;
                                SaveConfirmation.WorkerSupportsCancellation = false;

                                // The dialog result is written to the captured local in DoWork and
                                // read in the completed handler, which runs only after DoWork has
                                // finished.
                                SaveConfirmation.DoWork += (s, args) =>
                                {
                                    DialogBoxService _DialogBoxService = _Container.Resolve<DialogBoxService>();
                                    saveApproval = _DialogBoxService.Show(sure);
                                };
                                SaveConfirmation.RunWorkerCompleted += (s, args) =>
                                {
                                    // A confirmed save still goes ahead only when the profile has
                                    // a DatabaseID.
                                    if (saveApproval == DialogBoxStatus.Yes && Profile.DatabaseID.HasValue)
                                    {
                                        Save(Profile.DatabaseID.Value);
                                    }
                                };
                                SaveConfirmation.RunWorkerAsync();
                            }
                            else
                            {
                                Save(Profile.DatabaseID.Value);
                            }
                        }
                        catch (Exception)
                        {
                            
                        }
                        return;

                    }, param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Publishes a DatabaseUpdateEvent for the "USER PROFILE" database with the given action
        /// and item; without an event aggregator it returns without publishing.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {

            try
            {
                if (_EventAggregator == null)
                {
                    return;
                }

                DatabaseUpdatePayload updatePayload = new DatabaseUpdatePayload();
                updatePayload.Action = action;
                updatePayload.DatabaseName = "USER PROFILE";
                updatePayload.Item = item;

                // BeginInvoke queues the publish on the application dispatcher, so subscribers run
                // later on the UI thread, not on the worker that called Save.
                Application.Current.Dispatcher.BeginInvoke(
                   new Action(() =>
                       {
                           _EventAggregator.GetEvent<DatabaseUpdateEvent>().Publish(updatePayload);
                       }));

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs the actual save on a background worker, wrapped in a status dialog whose open and
        /// close events share one GUID.
        /// </summary>
        private void Save(int profileID)
        {
            string processID = Guid.NewGuid().ToString();

            BackgroundWorker save = new BackgroundWorker();
            save.WorkerReportsProgress = true;
            save.WorkerSupportsCancellation = true;
            try
            {
                // The item list is built on the calling thread before the worker starts, so the
                // worker writes this snapshot rather than walking Items itself.
                List<ProfileItem> itemsToSave = new List<ProfileItem>();
                foreach (SettingsGroup group in Items)
                {
                    if (group.SubCollections != null)
                    {
                        foreach (SettingsModel subGroup in group.SubCollections)
                        {
                            itemsToSave.AddRange(subGroup.Settings.ToList());
                        }
                    }
                }
                OpenStatusEvent openEvent = new OpenStatusEvent
                {
                    AllowCancel = false
                    , JobGUID = processID
                    , Message = "Saving Profile"
                    , Title = "Saving Profile"
                };
                // The status dialog opens before the worker starts; the completed handler and the
                // catch block both close it using the same JobGUID.
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);

                save.DoWork += (s, args) =>
                {
                    if (this.Profile.DatabaseID.HasValue)
                    {
                        // Passing processID makes the public Save publish progress lines into this
                        // job's status dialog.
                        this.Save(this.Profile.DatabaseID.Value, itemsToSave, processID);
                    }
                };
                save.RunWorkerCompleted += (s, args) =>
                {
                    // The dialog is closed first, whether the save succeeded or failed.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    // An exception thrown by the public Save arrives here as args.Error; its
                    // message is shown and the popup stays open.
                    if (args.Error != null)
                    {
                        Message saveErrorContents = new Message();
                        saveErrorContents.Title = "Error";
                        saveErrorContents.MessageContents = "Database error\n" + args.Error.Message;
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(saveErrorContents);
                        return;
                    }
                    if (this.Profile.DatabaseID.HasValue)
                    {
                        // Listeners reload the profile by its database id, and the popup
                        // minimizes, which ends the edit.
                        _EventAggregator.GetEvent<ReloadProfileEvent>().Publish(this.Profile.DatabaseID.Value);
                        WindowState = PopupWindowState.Minimize;
                    }
                };
                save.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Failures before the worker starts close the same job's dialog and show the error
                // as a database error message.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                Message saveMessageContents = new Message();

                saveMessageContents.Title = "Error";
                saveMessageContents.MessageContents = "Database error\n" + ex.Message.ToString();
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(saveMessageContents);
            }
        }
        /// <summary>
        /// Replaces a profile's stored items. It deletes them through the provider and then inserts
        /// every item whose Behaviour is not Read_Only, stamping each with profileID first.
        /// </summary>
        public void Save(Int32 profileID, List<ProfileItem> toSave, String GUID = "")
        {
            StatusUpdateMessage message = new StatusUpdateMessage();
            message.JobGUID = GUID;
            IProfileItemProvider database = _Container.Resolve<IProfileItemProvider>();
            // Progress is published only when a job GUID is given; with the default empty GUID no
            // status updates are sent.
            if (GUID != "")
            {
                message.Message = "Deleting Old Profile";
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);
            }
            // The delete runs before any insert, so the insert loop that follows writes the
            // profile's items from scratch.
            database.DeleteProfile(profileID);

            string errors = "";
            foreach (ProfileItem item in toSave.Where(k=> k.Behaviour != Behaviours.Read_Only))
            {
                // A failed insert does not stop the loop; its error is collected and the remaining
                // items are still written.
                try
                {
                    item.ProfileID = profileID;
                    database.Insert(item);
                    if (GUID != "")
                    {
                        // The same message object is reused, so each publish overwrites the text
                        // of the previous one.
                        message.Message = "Updating: " + item.Name;
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);
                    }
                }
                catch (Exception ex)
                {
                    // Each failure adds a line such as "Error saving: `Path` ", followed by the
                    // exception text and a newline.
                    errors = errors + "Error saving: `" + item.Name + "` " + ex.Message.ToString() + "\n";
                }
            }

            // The reload event goes through the dispatcher, so it is queued for the UI thread even
            // when Save runs on a worker.
            Application.Current.Dispatcher.BeginInvoke(
               new Action(() =>
                   {
                       _EventAggregator.GetEvent<UserProfileReloadProfile>().Publish(profileID);
                   }));

            FireDatabaseEvent(this.Profile, DatabaseAction.UPDATE);

            // Throwing here, after the events, means listeners still reload whatever was saved;
            // when called from a BackgroundWorker the exception ends up in the completed arguments
            // and the private Save shows it.
            if (errors.Length > 0)
            {
                Exception ex = new Exception(errors);
                throw ex;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Cancel only minimizes the popup. Edits are not reverted here; the next
                        // restore reloads the groups and stored values.
                        this.WindowState = PopupWindowState.Minimize;

                        return;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }
        /// <summary>
        /// Fetches the current Profile's stored items on a background worker and applies them to
        /// every group; with no Profile it does nothing.
        /// </summary>
        private void LoadSettings()
        {
            string processID = Guid.NewGuid().ToString();

            try 
	        {
                if (this.Profile != null)
                {
                    // The caption follows the profile name, so a profile named "Default" shows
                    // "Default Settings".
                    Caption = this.Profile.Name + " Settings";
                    IProfileItemProvider database = _Container.Resolve<IProfileItemProvider>();
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = true;
                    OpenStatusEvent openEvent = new OpenStatusEvent
                    {
                        AllowCancel = false
                        , JobGUID = processID
                        , Message = "Loading Profile"
                        , Title = "Loading Profile"
                    };
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);
                    // The list is captured by both handlers. DoWork replaces it, and the completed
                    // handler, which runs after DoWork, sees the fetched list.
                    List<ProfileItem> _items = new List<ProfileItem>();
                    bw.DoWork += (s, args) =>
                    {
                        // Without a DatabaseID nothing is fetched, and every group receives the
                        // empty list.
                        if (this.Profile.DatabaseID.HasValue)
                        {
                            _items = database.GetProfile(this.Profile.DatabaseID.Value); 
                        }
                    };
                    bw.RunWorkerCompleted += (s, args) =>
                    {
                        // The loading dialog is closed before any result is handled, whether the
                        // fetch succeeded or failed.
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                        // A fetch error is shown as a database error message and the popup is
                        // minimized, so the edit does not start on missing values.
                        if (args.Error != null)
                        {
                            Message loadErrorContents = new Message();
                            loadErrorContents.Title = "Error";
                            loadErrorContents.MessageContents = "Database error\n" + args.Error.Message;
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(loadErrorContents);
                            WindowState = PopupWindowState.Minimize;
                            return;
                        }
                        // Every group gets the full fetched list through SetValues.
                        foreach (SettingsGroup sg in Items)
	                    {
		                    sg.SetValues(_items);
	                    }
                    };
                    bw.RunWorkerAsync();
                }
	        }
	        catch (Exception)
	        {
	        }
        }
        /// <summary>
        /// Setting Profile empties Items and starts a fetch, so the values reach only the groups
        /// present when the fetch completes; the next restore to Normal rebuilds the groups and
        /// loads again.
        /// </summary>
        public Profile Profile
        {
            get { return _Profile; }
            set
            {
                _Profile = value;
                Items.Clear();
                OnPropertyChanged("Profile");

                LoadSettings();
            }
        }
        #endregion Public Properties

    }
}
