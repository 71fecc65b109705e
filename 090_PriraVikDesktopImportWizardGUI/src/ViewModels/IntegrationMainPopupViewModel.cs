/*
 * Runs the popup that lists saved import templates for one chosen save level: global, combined
 * global-user-group, group or user. From that list the user runs, creates, edits, clones or
 * deletes templates. Restoring the window fetches the save levels, and choosing the first level
 * reloads the template list; saves announced by other popups reload it again. Lookups and deletes
 * run on BackgroundWorker threads behind a status dialog keyed by a fresh GUID, and the completion
 * handlers refill the bound Items collection. Templates come from two providers; rows from the
 * basic one carry a null DataSourceID, which the run, delete, edit and clone commands read to pick
 * the basic path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utils;
using PriraVik.Client.Infrastructure.Views.Popup;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Desktop.ImportWizard.GUI.Views;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    /// <summary>
    /// View model for the template picker; each command takes the clicked grid row as its parameter
    /// and acts only when that row is a DatabaseDataSourceSettingFile.
    /// </summary>
    public class IntegrationMainPopupViewModel : PopupViewModelBase, IIntegrationMainPopupViewModel, IViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Import context set by whoever opens the wizard; Run passes its fields to the importer,
        /// and LoadSavedIntegrations reads its ImportDataType, so it must be set before a save
        /// level is selected.
        /// </summary>
        private ImportEvent _ImportEventData;
        private RelayCommand _RunCommand;
        private string _ProcessingJOBID;
        private RelayCommand _CreateNewCommand;
        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;
        private DatabaseType _SelectedSaveLevel;
        private DatabaseType _SelectedList;
        private RelayCommand _DeleteIntegrationCommand;
        private RelayCommand _EditIntegrationCommand;
        private RelayCommand _CloneCommand;
        private ObservableCollection<DatabaseDataSourceSettingFile> _Items;
        /// <summary>
        /// Starts true; only the ImportEventData setter lowers it, and nothing in this class raises
        /// it again.
        /// </summary>
        private bool _CanRun = true;

        /// <summary>
        /// The base popup is created in the minimized state, so the save levels are not fetched
        /// here; that happens in the WindowState handler when the window becomes Normal.
        /// ImportSavedEvent reloads the current list, and ImportSavedAdjustGrouping may move the
        /// selection to the level an item was saved under.
        /// </summary>
        public IntegrationMainPopupViewModel(IIntegrationMainPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Imports", "Import Wizard GUI", "ImportsWizardFromModule", PopupWindowState.Minimized)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Created up front so the view has a collection to bind and LoadSavedIntegrations can
            // clear it in place.
            this.Items = new ObservableCollection<DatabaseDataSourceSettingFile>();

            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Imports Wizard");

            this.PropertyChanged += IntegrationMainPopupViewModel_PropertyChanged;
            _EventAggregator.GetEvent<ImportSavedEvent>().Subscribe(LoadSavedItem);

            this._EventAggregator.GetEvent<ImportSavedAdjustGrouping>().Subscribe(ListenForListChange);
        }

        /// <summary>
        /// Handler for ImportSavedEvent; the string payload is ignored and the list is reloaded for
        /// whatever SelectedList is current.
        /// </summary>
        private void LoadSavedItem(string s)
        {
            LoadSavedIntegrations();
        }

        /// <summary>
        /// A value whose ReturnDataTable is true disables running; a later value with
        /// ReturnDataTable false, or a null value, leaves CanRun as it was.
        /// </summary>
        public ImportEvent ImportEventData
        {
            get { return _ImportEventData; }
            set
            {
                _ImportEventData = value;
                if (value != null)
                {
                    if (value.ReturnDataTable)
                    {
                        CanRun = false;
                    }
                }
                
            }
        }

        /// <summary>
        /// Built on first read and cached in the field, so the view binds one command instance. The
        /// can-execute delegate always returns true, so the CanRun check inside is what blocks a
        /// run, and it shows a message instead of doing nothing.
        /// </summary>
        public ICommand RunCommand
        {
            get
            {
                return _RunCommand ?? (_RunCommand = new RelayCommand(
                                                                    param =>
                                                                    {
                                                                        if (!CanRun)
                                                                        {
                                                                            // An alternate service was used to run this -- we don't have a way to run it.
                                                                            // Show visible error, rather than silently ignoring
                                                                            Message m = new Message() { Title="Can not run", MessageContents = "The import template can not run because it is run by an alternate service and does not have an associated import provider."};
                                                                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                                                            return;
                                                                        }

                                                                        if (param is DatabaseDataSourceSettingFile)
                                                                        {
                                                                            var saveFile = (DatabaseDataSourceSettingFile) param;
                                                                            
                                                                            // A row without a DatabaseID has no stored template
                                                                            // to run and is skipped without a message.
                                                                            if (saveFile.DatabaseID != null)
                                                                            {
                                                                                bool basic = false;
                                                                                // A null DataSourceID marks a row copied from the
                                                                                // basic settings provider in LoadSavedIntegrations,
                                                                                // so the importer is told to run it as a basic
                                                                                // import.
                                                                                if (saveFile.DataSourceID == null)
                                                                                {
                                                                                    basic = true;
                                                                                }
                                                                                Run(saveFile.DatabaseID.Value, basic);

                                                                            }
                                                                            
                                                                        }
                                                                    },
                                                                    param => true));
            }
        }

        public string ProcessingJOBID
        {
            get { return _ProcessingJOBID; }
            set { _ProcessingJOBID = value; }
        }

        /// <summary>
        /// Minimizes the popup first, then resolves an IImportFromTemplate and passes the template
        /// ID, the basic flag and the fields of the import context. Any exception from resolving or
        /// running the import is shown as a Run Error message instead of being rethrown. That
        /// includes the one raised when ImportEventData is null.
        /// </summary>
        private void Run(int id, bool basic)
        {
            try
            {
                WindowState = PopupWindowState.Minimized;

                // Resolved on every run, so each run uses whatever instance the container returns
                // at that moment.
                IImportFromTemplate import = _Container.Resolve<IImportFromTemplate>();
                import.RunImport(id, _ImportEventData.StorageProvider, _ImportEventData.ImportDataType, _ImportEventData.ImportGUID, _ImportEventData.AdditionalDatasouceDataType, _ImportEventData.WaitForExitBlockingMessage, basic);
            }
            catch (Exception ex)
            {
                Message m = new Message() { Title = "Run Error", MessageContents = "Error running import:\n" + ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
            
        }

        /// <summary>
        /// Reacts only when WindowState changes to Normal. A status dialog opens, and the worker
        /// just sleeps 200 ms. The completion handler closes the dialog by its GUID and refetches
        /// the save levels. Setting those selects the first level, and the SelectedList setter then
        /// reloads the templates.
        /// </summary>
        void IntegrationMainPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Normal)
                {
                    // had been minimized, now back up
                    // reload users, groups
                    var bg = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    // The same GUID goes into the open event and the cancel event, so the close is
                    // matched to this particular status dialog.
                    var processID = Guid.NewGuid().ToString();
                    var e2 = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Loading Users", Title = "Loading User and Groups" };
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e2);

                    bg.DoWork += (s, args) =>
                    {
                        System.Threading.Thread.Sleep(200);
                    };
                    bg.RunWorkerCompleted += (s, args) =>
                    {
                        // Closes the dialog before the refetch, so the Loading Imports dialog
                        // started by the reload is a separate one with its own GUID.
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                        PopulateUserGroupList();

                    };
                    bg.RunWorkerAsync();
                }
            }
        }

        private void EditIntegration(EditIntegrationPayload p)
        {
            EditIntegration(p.IntegrationID);
        }

        /// <summary>
        /// Opens the mapping editor for a new template: DatabaseID null, with the current import
        /// context. SetList is called after the popup is published and gets the selected level read
        /// from the field.
        /// </summary>
        public ICommand CreateNewCommand
        {
            get
            {
                return _CreateNewCommand ?? (_CreateNewCommand = new RelayCommand(
                                                                    param =>
                                                                    {
                                                                        EditMappingPopupViewModel view = _Container.Resolve<EditMappingPopupViewModel>();
                                                                        view.ImportEventData = ImportEventData;
                                                                        view.DatabaseID = null;
                                                                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);

                                                                        // set list on edit mapping
                                                                        view.SetList(this._SelectedList);
                                                                        
                                                                    },
                                                                    param => true));
            }
        }

        private void IntegrationCreated(int id)
        {
            LoadSavedIntegrations();
        }

        /// <summary>
        /// Refetches the save levels; selecting the first of them reloads the template list through
        /// the SelectedList setter.
        /// </summary>
        public void Clear()
        {
            PopulateUserGroupList();

        }

        /// <summary>
        /// Holds the levels built by DatabaseSecurity. LoadSavedIntegrations reads the backing
        /// field to turn the group and user IDs on each row into display names.
        /// </summary>
        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get { return _DatabaseSaveLevels; }
            set
            {
                _DatabaseSaveLevels = value;
                OnPropertyChanged("DatabaseSaveLevels");
            }
        }

        public DatabaseType SelectedSaveLevel
        {
            get { return _SelectedSaveLevel; }
            set
            {
                _SelectedSaveLevel = value;
                OnPropertyChanged("SelectedSaveLevel");
            }
        }

        /// <summary>
        /// Every assignment starts a reload, even a repeat of the same value or null; with null the
        /// reload only empties Items.
        /// </summary>
        public DatabaseType SelectedList
        {
            get { return _SelectedList; }
            set
            {
                _SelectedList = value;
                OnPropertyChanged("SelectedList");

                LoadSavedIntegrations();
            }
        }


        /// <summary>
        /// Replaces the level list and selects its first entry, which triggers a reload. When
        /// DatabaseSecurity returns null or an empty list, SelectedList is left as it was and no
        /// reload happens here.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {

            this.DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(_Container, u);

            if (this.DatabaseSaveLevels != null)
            {
                if (this.DatabaseSaveLevels.Count > 0)
                {
                    this.SelectedList = this.DatabaseSaveLevels[0];
                }
            }
        }

        /// <summary>
        /// Empties Items at once. If a level is selected, it maps that level to query filters and
        /// runs both template lookups on a worker thread behind a status dialog. The completion
        /// handler refills Items with advanced rows first and basic rows after, each with a name
        /// suffix and an owner label. With no selection, the method ends with Items empty.
        /// </summary>
        private void LoadSavedIntegrations()
        {
            try
            {

                if (this.Items == null)
                {
                    this.Items = new ObservableCollection<DatabaseDataSourceSettingFile>();
                }
                else
                {
                    this.Items.Clear();
                }

                // The providers and the current user are resolved on the calling thread, before
                // the worker starts; only the queries themselves run on the worker.
                IDataSourceSettingFileProvider database = _Container.Resolve<IDataSourceSettingFileProvider>();
                ISettingFileProvider databaseSettings = _Container.Resolve<ISettingFileProvider>();

                IUser u = _Container.Resolve<IUser>();

                if (this.SelectedList != null)
                {
                    int? UserID;
                    List<int> Groups = new List<int>();
                    UserID = null;

                    bool Global = false;

                    if (this.SelectedList != null)
                    {
                        // Maps the level to filters. Example: a Group level with ID 12 gives
                        // Global false, UserID null and Groups [12]. A GlobalUserGroup level gives
                        // Global true, the current user's ID and each of that user's non-null
                        // group IDs. Any other type keeps the defaults: Global false, no user, no
                        // groups.
                        switch (this.SelectedList.SelectedType)
                        {
                            case DatabasesType.Global:

                                Global = true;
                                break;
                            case DatabasesType.GlobalUserGroup:
                                Global = true;
                                UserID = u.UserId;

                                // A user whose Groups is null gets an empty group list; group
                                // entries with a null GroupId are skipped.
                                if (u.Groups != null)
                                {
                                    foreach (Group g in u.Groups)
                                    {
                                        if (g.GroupId != null)
                                        {
                                            Groups.Add(g.GroupId.Value);
                                        }
                                    }
                                }

                                break;
                            case DatabasesType.Group:
                                Global = false;
                                UserID = null;
                                // Uses the selected level's own ID as the one group filter, not
                                // the current user's memberships.
                                Groups.Add(this._SelectedList.ID);
                                break;

                            case DatabasesType.User:
                                Global = false;
                                UserID = u.UserId;
                                // A fresh empty list, so a user level filters on the user ID
                                // alone.
                                Groups = new List<int>();
                                break;
                        }
                        // Both providers filter on the full type name of ImportMappingModel as
                        // setting type and on the import data type's full name as sub type. A null
                        // ImportEventData throws here, and the catch at the end shows it as a
                        // message.
                        var SettingType = typeof(ImportMappingModel).FullName;
                        var SubType = this.ImportEventData.ImportDataType.FullName;

                        var backgroundWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                        var processID = Guid.NewGuid().ToString();
                        var e = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Loading Imports", Title = "Loading Imports" };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);

                        // Both lists are replaced inside DoWork and read only in the completion
                        // handler, after the worker has ended.
                        List<DatabaseDataSourceSettingFile> itemz = new List<DatabaseDataSourceSettingFile>();
                        List<DatabaseSettingFile> basic = new List<DatabaseSettingFile>();

                        // Only the two queries run on the worker thread. The parameters were
                        // captured above on the UI thread. An exception thrown here does not reach
                        // the catch below. In that case the completion handler shows the error as a
                        // message.
                        backgroundWorker.DoWork += (s, args) =>
                        {
                        
                            itemz = database.GetItemNames(SettingType, SubType, UserID, Groups, Global);
                            basic = databaseSettings.GetItemNames(SettingType, SubType, UserID, Groups, Global);
                        };

                        backgroundWorker.RunWorkerCompleted += (s, args) =>
                        {
                            // The dialog is closed before the error check, so it closes on the
                            // failure path as well as on success.
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                            // On a failed query Items stays empty from the clear at the start of
                            // the method, and the worker's exception text is shown.
                            if (args.Error != null)
                            {
                                Message em = new Message() { Title = "Error", MessageContents = args.Error.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(em);
                                return;
                            }

                            // Cleared again because another load may have started and finished in
                            // the meantime. Without this, two overlapping loads would both append
                            // and rows would appear twice; as written, the load that completes
                            // last decides the contents.
                            this.Items.Clear();
                            foreach (DatabaseDataSourceSettingFile DBFile in itemz)
                            {
                                // The suffix tells advanced rows apart from basic rows of the same
                                // name; advanced rows keep the DataSourceID returned by their
                                // provider.
                                DBFile.Name = DBFile.Name + " - Advanced Import";
                                // The owner label prefers group over user, so a row with both IDs
                                // gets a group label. Example: GroupID 5 with a Group level whose
                                // ID is 5 and name Sales gives "Group: Sales". If no level
                                // matches, SettingSubType keeps the provider's value.
                                if (DBFile.GroupID != null)
                                {
                                    if (_DatabaseSaveLevels != null)
                                    {
                                        if (this._DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Group) > 0)
                                        {
                                            foreach (DatabaseType d in _DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.Group))
                                            {
                                                if (d.ID == DBFile.GroupID.Value)
                                                {
                                                    DBFile.SettingSubType = "Group: " + d.Name;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (DBFile.UserID != null)
                                {
                                    if (_DatabaseSaveLevels != null)
                                    {
                                        if (this._DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.User) > 0)
                                        {
                                            // When more than one User level has the matching ID,
                                            // the last one in the list sets the label.
                                            foreach (DatabaseType d in _DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.User))
                                            {
                                                if (d.ID == DBFile.UserID.Value)
                                                {
                                                    DBFile.SettingSubType = "User: " + d.Name;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Rows with neither a group nor a user ID are labelled Global.
                                    DBFile.SettingSubType = "Global";
                                }
                                this.Items.Add(DBFile);
                            }

                            // Basic templates are copied field by field into the row type the grid
                            // binds to, so both kinds can share one collection.
                            foreach (DatabaseSettingFile db in basic)
                            {
                                DatabaseDataSourceSettingFile ds = new DatabaseDataSourceSettingFile();
                                // Setting DataSourceID to null marks the row as basic. Run,
                                // delete, edit and clone each check this field to choose the basic
                                // provider or the editor's LoadBasic mode.
                                ds.DataSourceID = null;
                                ds.CreateDate = db.CreateDate;
                                ds.DatabaseID = db.DatabaseID;
                                ds.GroupID = db.GroupID;
                                ds.Name = db.Name;
                                // Copied from the provider first; the owner label below overwrites
                                // it unless a group or user ID has no matching level.
                                ds.SettingSubType = db.SettingSubType;
                                ds.SettingType = db.SettingType;
                                ds.UserID = db.UserID;
                                ds.XML = db.XML;
                                ds.Name = ds.Name + " - Basic Import";


                                // Same owner labelling as for advanced rows, with group winning
                                // over user.
                                if (db.GroupID != null)
                                {
                                    if (_DatabaseSaveLevels != null)
                                    {
                                        if (this._DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Group) > 0)
                                        {
                                            foreach (DatabaseType d in _DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.Group))
                                            {
                                                if (d.ID == db.GroupID.Value)
                                                {
                                                    ds.SettingSubType = "Group: " + d.Name;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (db.UserID != null)
                                {
                                    if (_DatabaseSaveLevels != null)
                                    {
                                        if (this._DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.User) > 0)
                                        {
                                            foreach (DatabaseType d in _DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.User))
                                            {
                                                if (d.ID == db.UserID.Value)
                                                {
                                                    ds.SettingSubType = "User: " + d.Name;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ds.SettingSubType = "Global";
                                }
                                this.Items.Add(ds);
                            }
                        };
                        // Returns at once. Items is refilled later, when the worker completes, by
                        // the handler raised on the thread that started it.
                        backgroundWorker.RunWorkerAsync();

                        
                    }
                    
                }
            }
            catch (Exception e)
            {
                // Catches only failures before the worker starts, such as resolving a provider or
                // reading a null ImportEventData. Exceptions thrown inside DoWork arrive through
                // args.Error instead.
                Message m = new Message() { Title = "Error", MessageContents = e.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes from the provider that matches the row's kind. The
        /// dialog is shown from DoWork through DialogBoxService.Show. Its answer reaches the
        /// completion handler through the captured status variable. Any answer other than Yes
        /// deletes nothing; that includes None, left in place when Show throws.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return _DeleteIntegrationCommand ?? (_DeleteIntegrationCommand = new RelayCommand(
                    param =>
                       {
                           if (param is DatabaseDataSourceSettingFile)
                           {
                               var integration = (DatabaseDataSourceSettingFile)param;
                               if (integration.DatabaseID != null)
                               {
                                   DialogBox db = new DialogBox
                                                      {
                                                          Title = "Delete?",
                                                          Message = "Do you wish to delete the import `" +
                                                                    integration.Name + "`?"
                                                      };
                                   db.Buttons.Yes = true;
                                   db.Buttons.No = true;
                                   // Starts as None, so a dialog that fails or closes without Yes
                                   // leaves the template in place.
                                   DialogBoxStatus status = DialogBoxStatus.None;

                                   BackgroundWorker backgroundWorker = new BackgroundWorker() {WorkerReportsProgress = true, WorkerSupportsCancellation = false};
                                   backgroundWorker.DoWork += (s, args) =>
                                                                  {
                                                                      // The dialog service is resolved and shown on the
                                                                      // worker thread; status is written there and read
                                                                      // only after the worker has completed.
                                                                      DialogBoxService formaux = _Container.Resolve<DialogBoxService>();
                                                                      status = formaux.Show(db);
                                                                  };
                                   backgroundWorker.RunWorkerCompleted += (s, args) =>
                                                                              {
                                                                                  if (status == DialogBoxStatus.Yes)
                                                                                  {
                                                                                      bool basic = false;
                                                                                      if (integration.DataSourceID == null)
                                                                                      {
                                                                                          basic = true;
                                                                                      }
                                                                                      // The cast cannot throw here because the outer check
                                                                                      // required a non-null DatabaseID.
                                                                                      DeleteIntegration((int) integration.DatabaseID, basic);
                                                                                     
                                                                                  }
                                                                              };


                                   backgroundWorker.RunWorkerAsync();
                                   
                               }
                           }
                       },
                    param => true));
            }
        }

        /// <summary>
        /// Deletes by ID on a worker, behind a Deleting status dialog. A basic row is deleted from
        /// the basic settings provider, any other row from the data source provider. The list is
        /// then reloaded for the current level. The try covers only resolving the providers and
        /// starting the worker; an exception from Delete ends up in the worker's args.Error.
        /// </summary>
        private void DeleteIntegration(int id, bool basic)
        {
            try 
	        {
                IDataSourceSettingFileProvider database = _Container.Resolve<IDataSourceSettingFileProvider>();
                ISettingFileProvider databaseSettings = _Container.Resolve<ISettingFileProvider>();

                var backgroundWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                var processID = Guid.NewGuid().ToString();
                var e = new OpenStatusEvent { AllowCancel = false, JobGUID = processID, Message = "Deleting", Title = "Deleting Import" };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(e);

                backgroundWorker.DoWork += (s, args) =>
                {
                    
                        if (basic)
                        {
                            databaseSettings.Delete(id);
                        }
                        else
                        {
                            database.Delete(id);
                        }
                    
                    
                   
                };

                backgroundWorker.RunWorkerCompleted += (s, args) =>
                {
                    // Closes the status dialog by the GUID it was opened with before the reload
                    // opens its own.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    // Reloads after the worker has ended, so the list is fetched again for the
                    // level still selected.
                    this.LoadSavedIntegrations();
                };
                backgroundWorker.RunWorkerAsync();
            }

	        
            catch (Exception q)
            {
                Message m = new Message { Title = "Delete Error", MessageContents = "Error deleting import:\n" + q.Message.ToString() };
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Opens the mapping editor on an existing template. LoadBasic is set only for basic rows,
        /// and the context and DatabaseID are assigned before the popup is published. Unlike create
        /// and clone, SetList is not called here.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                return _EditIntegrationCommand ?? (_EditIntegrationCommand = new RelayCommand(
                                                                    param =>
                                                                    {
                                                                        if (param is DatabaseDataSourceSettingFile)
                                                                        {
                                                                            var integration = (DatabaseDataSourceSettingFile)param;

                                                                            // is this a new integration?
                                                                            if (integration.DatabaseID != null)
                                                                            {
                                                                                EditMappingPopupViewModel view = _Container.Resolve<EditMappingPopupViewModel>();

                                                                                if (integration.DataSourceID == null)
                                                                                {
                                                                                    view.LoadBasic = true;
                                                                                }


                                                                                view.ImportEventData = _ImportEventData;

                                                                                view.DatabaseID = integration.DatabaseID.Value;

                                                                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                                                                            }

                                                                        }
                                                                        
                                                                    },
                                                                    param => true));
            }
        }

        /// <summary>
        /// Handler for ImportSavedAdjustGrouping. When the combined GlobalUserGroup level is
        /// showing, the list is just reloaded in place. Otherwise the selection is cleared, which
        /// empties Items, and moved to the level whose ID and Name both equal the payload's. If
        /// none matches, SelectedList stays null and the grid stays empty.
        /// </summary>
        private void ListenForListChange(DatabaseType m)
        {
            

            if (this.SelectedList != null && this.SelectedList.SelectedType == DatabasesType.GlobalUserGroup)
            {
                LoadSavedIntegrations();
            }
            else
            {

                if (_DatabaseSaveLevels != null)
                {
                    if (_DatabaseSaveLevels.Count > 0)
                    {
                        // This assignment runs the setter, so Items is emptied before the search
                        // starts.
                        SelectedList = null;

                        foreach (DatabaseType t in _DatabaseSaveLevels)
                        {
                            // Both ID and Name must match; a group and a user level can share an
                            // ID, and the name tells them apart.
                            if ((t.ID == m.ID) && (t.Name == m.Name))
                            {
                                // The setter already starts a reload and the call below starts a
                                // second one; the second Clear in the completion handler keeps
                                // their rows from doubling.
                                SelectedList = t;
                                LoadSavedIntegrations();
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the editor on a copy of an existing template: Clone is set, and LoadBasic for
        /// basic rows. DatabaseID is assigned before ImportEventData here, the reverse of Edit. As
        /// in create, SetList gets the current level after the popup is published.
        /// </summary>
        public ICommand CloneCommand
        {
            get
            {
                return _CloneCommand ?? (_CloneCommand = new RelayCommand(
                                                                    param =>
                                                                    {
                                                                        if (param is DatabaseDataSourceSettingFile)
                                                                        {
                                                                            var integration = (DatabaseDataSourceSettingFile)param;

                                                                            // is this a new integration?
                                                                            if (integration.DatabaseID != null)
                                                                            {
                                                                                EditMappingPopupViewModel view = _Container.Resolve<EditMappingPopupViewModel>();

                                                                                // make sure it's not saved on clone
                                                                                view.Clone = true;
                                                                                if (integration.DataSourceID == null)
                                                                                {
                                                                                    view.LoadBasic = true;
                                                                                }

                                                                                view.DatabaseID = integration.DatabaseID.Value;
                                                                                view.ImportEventData = _ImportEventData;

                                                                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);

                                                                                // set list on edit mapping
                                                                                view.SetList(this._SelectedList);
                                                                            }

                                                                        }
                                                                        
                                                                    },
                                                                    param => true));
            }
        }

        private void EditIntegration(int id)
        {
        }


        #region Service Calls

        /// <summary>
        /// Replacing the collection raises a change so bindings follow the new instance;
        /// LoadSavedIntegrations normally clears and refills the same instance instead.
        /// </summary>
        public ObservableCollection<DatabaseDataSourceSettingFile> Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        #endregion

        /// <summary>
        /// Raises a change so bindings can follow it; the run command reads it on every execution
        /// rather than through can-execute.
        /// </summary>
        public bool CanRun
        {
            get { return _CanRun; }
            set
            {
                _CanRun = value;
                OnPropertyChanged("CanRun");
            }
        }



    }
}
