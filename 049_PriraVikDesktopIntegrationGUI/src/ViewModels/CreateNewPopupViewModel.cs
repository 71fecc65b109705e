/*
 * Runs the popup that creates a new Batch or Link profile, or clones an existing one when
 * CloneDatabaseID is set. The constructor loads the available save levels (user or group targets)
 * from DatabaseSecurity and preselects the first one. Create checks that Name is not blank. With
 * no clone id it inserts an Integration on the calling thread, opens an
 * EditIntegrationPopupViewModel for the new id, and publishes creation and list-reload events.
 * With a clone id it hands over to Clone. Clone copies the profile, its mappings, its events and
 * their sub-items on a BackgroundWorker, and reports progress through status-dialog events keyed
 * by one GUID. Each time the window becomes Visible, a delayed toggle of FocusStart is scheduled.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;

using PriraVik.DataHelper;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class CreateNewPopupViewModel : PopupViewModelBase,ICreateNewPopupViewModel
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        

        /// <summary>
        /// This field drives both the Caption text and the business IntegrationType written on
        /// inserted profiles.
        /// </summary>
        private IntegrationTypes _IntegrationType;
        /// <summary>
        /// Null means Create makes a fresh profile. Any value switches Create to the Clone path,
        /// with this value as the source profile id.
        /// </summary>
        private int? _CloneDatabaseID = null;

        private RelayCommand _CancelCommand;
        private RelayCommand _CreateCommand;

        private string _Name;

        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;
        private DatabaseType _SelectedSaveLevel;
        private DatabaseType _SelectedSaveList;
        #endregion

        #region Properties
        public IntegrationTypes IntegrationType
        {
            get { return _IntegrationType; }
            set
            {
                // Only the Batch and Integration cases change Caption. Any other value leaves
                // Caption as it was.
                _IntegrationType = value;
                OnPropertyChanged("IntegrationType");

                switch (value)
                {
                    case GUI.IntegrationTypes.Batch: Caption = "New Batch Profile"; break;
                    case GUI.IntegrationTypes.Integration: Caption = "New Link Profile"; break;
                }
            }
        }

        //have to hold the list of group ids for future updates (as a temporary holder list)
        public List<string> GroupingIDs { get; set; }
        #endregion

        #region Constructor
        public CreateNewPopupViewModel(ICreateNewPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            :base(view,container,"New Link Profile","Link User Interface","CreateNewIntegration",PopupWindowState.Hidden)
        {
            // The type is set before the service fields are assigned. This works because the
            // setter only raises notification and changes Caption, and never touches
            // _EventAggregator.
            this.IntegrationType = GUI.IntegrationTypes.Integration;

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // No user is passed, so DatabaseSecurity receives null for the user.
            PopulateUserGroupList();
            // The name starts empty, so Create rejects the form until a non-blank name is typed.
            Name = "";

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");

            // The handler is attached after the initial property assignments, so those assignments
            // do not trigger it. Dispose detaches it.
            this.PropertyChanged += new PropertyChangedEventHandler(CreateNewPopupViewModel_PropertyChanged);
        }
        #endregion

        #region Property Methods
        /// <summary>
        /// Detaching with a new delegate instance works because C# delegate equality compares the
        /// target and the method. Any exception during removal is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.PropertyChanged -= new PropertyChangedEventHandler(CreateNewPopupViewModel_PropertyChanged);
            }
            catch (Exception e)
            {}
        }

        public int? CloneDatabaseID
        {
            get { return _CloneDatabaseID; }
            set { _CloneDatabaseID = value; OnPropertyChanged("CloneDatabaseID"); }
        }
        #endregion

        #region Property Changed Handler
        private void CreateNewPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of WindowState to Visible reacts here. Hiding the window schedules
            // nothing.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Visible)
            {
                BackgroundWorker workerWindow = new BackgroundWorker()
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };

                workerWindow.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    // The 300 ms wait runs on a worker thread, so the calling thread is not
                    // blocked while it passes.
                    System.Threading.Thread.Sleep(300);
                });

                workerWindow.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    // Setting false and then true gives FocusStart a false-to-true transition on
                    // every opening, even if it was already true.
                    this.FocusStart = false;
                    this.FocusStart = true;
                });

                workerWindow.RunWorkerAsync();
            }
        }
        #endregion
        #region Commands
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        this.WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// This is the clone command
        /// </summary>
        private void Clone()
        {
            // One GUID ties together the open, update and close messages of the status dialog for
            // this clone run.
            var processID = Guid.NewGuid().ToString();

            try
            {
                var db = _Container.Resolve<IIntegrationProvider>();
                var mappings = _Container.Resolve<IIntegrationMappingProvider>();
                var eventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
                var eventSubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                var itg = new PriraVik.Integration.Business.Integration();
                // Both owner ids stay null unless the selected save level is a Group or a User.
                itg.GroupID = null;
                itg.UserID = null;
                itg.Name = Name;
                itg.ModifyDate = DateTime.Now;

                if (SelectedSaveLevel != null)
                {
                    // A Group level sets only GroupID and a User level sets only UserID. Any other
                    // SelectedType leaves both ids null.
                    switch (SelectedSaveLevel.SelectedType)
                    {
                        case DatabasesType.Group:
                            { itg.GroupID = SelectedSaveLevel.ID; break; }

                        case DatabasesType.User:
                            { itg.UserID = SelectedSaveLevel.ID; break; }


                    }
                }

                var workerDB = new BackgroundWorker()
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = true
                };

                var status = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Cloning Profile",
                    Title = "Cloning Profile"
                };
                var msg = new StatusUpdateMessage();
                msg.JobGUID = processID;

                // The status dialog opens before the worker starts. Both the completion handler
                // and the outer catch close it with the same processID.
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);

                // -1 is the failure sentinel. It stays -1 if the insert throws and is reset to -1
                // by the catch below, which keeps the completion handler from opening the new
                // profile.
                var databaseID = -1;
                var errorMsg = "";

                workerDB.DoWork += new DoWorkEventHandler((s, args) =>
                {
                    // The type is read when the worker runs, not when Clone is called.
                    switch (_IntegrationType)
                    {
                        case GUI.IntegrationTypes.Batch: itg.IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Batch; break;
                        case GUI.IntegrationTypes.Integration: itg.IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Integration; break;
                    }

                    try
                    {
                        //do the clone
                        databaseID = db.Insert(itg);

                        //mappings
                        foreach (var originalMapping in mappings.GetMappings(CloneDatabaseID.Value))
                        {
                            // Each source mapping is fetched again by its DatabaseID and
                            // re-parented to the new profile id before it is inserted.
                            // CloneDatabaseID.Value is read on the worker thread.
                            var newMapping = mappings.Get(originalMapping.DatabaseID.Value);
                            newMapping.IntegrationParentID = databaseID;

                            // A single StatusUpdateMessage instance is reused, and its text is
                            // overwritten for each mapping.
                            msg.Message = "Cloning mapping: " + newMapping.Mapping;
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

                            mappings.Insert(newMapping);
                        }

                        // Each source event object gets the new IntegrationID and is inserted. Its
                        // sub-items are then looked up by originalEvent.DatabaseID and re-pointed
                        // to newEventID before being inserted.
                        foreach (var originalEvent in eventProvider.LoadIntegrationEvents(CloneDatabaseID.Value))
                        {
                            originalEvent.IntegrationID = databaseID;
                            var newEventID = eventProvider.Insert(originalEvent);

                            foreach (var originalEventSubItem in eventSubItemProvider.GetEvent(originalEvent.DatabaseID.Value))
                            {
                                originalEventSubItem.EventID = newEventID;
                                eventSubItemProvider.Insert(originalEventSubItem);
                            }
                        }
                    }
                    catch (Exception contextE)
                    {
                        // Any exception stops the remaining copy steps, keeps its message for the
                        // completion handler, and resets the id so the new profile is not opened.
                        errorMsg = contextE.Message;
                        databaseID = -1;
                    }
                });

                workerDB.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
                {
                    //update status window to close
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                    //see if there is an error
                    if (errorMsg.Length > 0)
                    {
                        var dbErr = new Message() { Title = "Database Error", MessageContents = errorMsg };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(dbErr);
                    }

                    // On success, the handler publishes IntegrationCreatedEvent and then an
                    // EditIntegrationsEvent carrying the new id, instead of opening an editor view
                    // model directly as the plain create path does.
                    if (databaseID > -1)
                    {
                        _EventAggregator.GetEvent<PriraVik.Integration.Business.Events.IntegrationCreatedEvent>().Publish(databaseID);

                        var msgLoad = new PriraVik.Desktop.Integration.GUI.Events.EditIntegrationPayload();
                        msgLoad.IntegrationID = databaseID;
                        _EventAggregator.GetEvent<PriraVik.Desktop.Integration.GUI.Events.EditIntegrationsEvent>().Publish(msgLoad);
                    }

                    // The popup is hidden and both the batch and integration lists are reloaded,
                    // whether the clone succeeded or failed.
                    this.WindowState = PopupWindowState.Hidden;
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ReloadBatchListEvent>().Publish("Saved Batch");
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.IntegrationReloadList>().Publish("Save Integration");
                    
                });

                workerDB.RunWorkerAsync();
            }
            catch (Exception err)
            {
                // This catch covers failures before the worker starts, such as a container resolve
                // throwing. Exceptions thrown inside DoWork are handled by the inner catch
                // instead.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                var msg = new Message() { Title = "Error", MessageContents = "Clone Error:" + err.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }

        public ICommand CreateCommand
        {
            get
            {
                if (_CreateCommand == null)
                {
                    _CreateCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            //check if there is a cloning process
                            if ((this._CloneDatabaseID != null) && ((Name == null) || (Name.Trim() == "")))
                            {
                                throw new Exception("Integration name can not be empty.");
                            }
                            // The clone path returns straight away. Hiding the popup is left to
                            // Clone's completion handler or its error path.
                            if (this._CloneDatabaseID != null)
                            {
                                this.Clone();
                                return;
                            }

                            //probably a new integration
                            var db = _Container.Resolve<IIntegrationProvider>();

                            // The id moves from -5 (initial) to -3 (insert failed) or the real id.
                            // Only a value above -1 opens the editor and publishes events.
                            var databaseID = -5;
                            if ((Name == null) || (Name.Trim() == ""))
                            {
                                // This throw is caught below and shown as a "Create Error".
                                // WindowState is not changed, so the popup stays open for
                                // correction.
                                throw new Exception("Integration name can not be empty.");
                            }
                            else
                            {
                                var itg = new PriraVik.Integration.Business.Integration();
                                itg.GroupID = null;
                                itg.UserID = null;
                                itg.Name = Name;
                                itg.ModifyDate = DateTime.Now;

                                switch (_IntegrationType)
                                {
                                    case GUI.IntegrationTypes.Batch: itg.IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Batch; break;
                                    case GUI.IntegrationTypes.Integration: itg.IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Integration; break;
                                }

                                if (SelectedSaveLevel != null)
                                {
                                    switch (SelectedSaveLevel.SelectedType)
                                    {
                                        case DatabasesType.Group:
                                            { itg.GroupID = SelectedSaveLevel.ID; break; }

                                        case DatabasesType.User:
                                            { itg.UserID = SelectedSaveLevel.ID; break; }


                                    }
                                }

                                var msgDBError = "";
                                try
                                {
                                    // This insert runs on the calling thread, unlike the clone
                                    // path, which inserts on a BackgroundWorker.
                                    databaseID = db.Insert(itg);
                                        
                                }
                                catch (Exception eDB)
                                {
                                    msgDBError = eDB.Message;
                                    databaseID = -3;
                                }

                                if (msgDBError.Length > 0)
                                {
                                    var msgDB = new Message() { Title = "Database Error", MessageContents = msgDBError };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msgDB);
                                }

                                if (databaseID > -1)
                                {
                                    // A new EditIntegrationPopupViewModel is resolved from the
                                    // container, given the new id and this popup's GroupingIDs
                                    // list, and opened through OpenPopupWindow.
                                    var win = _Container.Resolve<EditIntegrationPopupViewModel>();
                                    win.DatabaseID = databaseID;
                                    win.GroupingIDs = this.GroupingIDs;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(win);

                                    _EventAggregator.GetEvent<PriraVik.Integration.Business.Events.IntegrationCreatedEvent>().Publish(databaseID);

                                    // The batch list reload is published only for Batch profiles.
                                    // The integration list reload is published for both types.
                                    if (_IntegrationType == GUI.IntegrationTypes.Batch)
                                    {
                                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ReloadBatchListEvent>().Publish("Batch Added");
                                    }
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.IntegrationReloadList>().Publish("Save Integration");
                                }
                            }

                            // The popup is hidden even after a database error, once that error has
                            // been shown.
                            this.WindowState = PopupWindowState.Hidden;
                        
                        }
                        catch (Exception err)
                        {
                            var msg = new Message() { Title = "Create Error", MessageContents = err.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    }, param => true);
                }

                return _CreateCommand;
            }
        }
        private void PopulateUserGroupList(IUser u = null)
        {
            // If the returned list is null or empty, SelectedSaveLevel stays unset, and profiles
            // are then saved with neither GroupID nor UserID.
            this.DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(this._Container, u);

            if (this.DatabaseSaveLevels != null)
            {
                if (this.DatabaseSaveLevels.Count > 0)
                {
                    this.SelectedSaveLevel = this.DatabaseSaveLevels[0];
                }
            }
        }
        public string Name
        {
            get { return _Name; }
            // Both Create and Clone read this value. Create's validation treats null and
            // whitespace-only names as empty.
            set { _Name = value; OnPropertyChanged("Name"); }
        }


        #endregion
        #region Saving Properties
        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get { return _DatabaseSaveLevels; }
            set { _DatabaseSaveLevels = value; OnPropertyChanged("DatabaseSaveLevels"); }
        }

        public DatabaseType SelectedSaveLevel
        {
            get { return _SelectedSaveLevel; }
            set { _SelectedSaveLevel = value; OnPropertyChanged("SelectedSaveLevel"); }
        }

        public DatabaseType SelectedSaveList
        {
            get { return _SelectedSaveList; }
            set { _SelectedSaveList = value; OnPropertyChanged("SelectedSaveList"); }
        }
        #endregion
    }
}
