/*
 * Backs the popup for creating and managing link (integration) profiles and batch profiles. It
 * lists the profiles the current user can see at a chosen access level, creates new ones, and
 * starts the edit, clone, restore, export, import and delete flows. Storage and backup work goes
 * through services resolved from the Unity container, while Prism event-aggregator messages open
 * other popups, show status dialogs and errors, and tell other screens to reload. Setting
 * GroupingIDs loads the mapping options that later narrow the batch list. Restoring the window to
 * Normal repopulates the access levels, and selecting the first level starts the background list
 * load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Client.Objects;
using PriraVik.Integration.Business.BackupRestore;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Views;
using System.ComponentModel;
using PriraVik.Integration.Business.Events;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Popup view model built on PopupViewModelBase, which supplies Caption, WindowState and
    /// OnPropertyChanged; the base constructor receives the view, the container, three strings and
    /// a Minimized starting state.
    /// </summary>
    public class IntegrationMainPopupViewModel : PopupViewModelBase, IIntegrationMainPopupViewModel, IDisposable
    {
        #region Declarations
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Backing flag for Display; the constructor seeds it from DisplayLink.Show, and every
        /// write through Display is passed on to DisplayLink.Set.
        /// </summary>
        private bool _Display;
        private RelayCommand _VisibleCommand;
        private ObservableCollection<ExtendedConfigItem> _ConfigItems;
        private RelayCommand _ConfigCommand;
        private bool _ShowAllBatchTypes;
        private RelayCommand _CreateNewCommand;
        private string _IntegrationName;
        private int? _DatabaseID;
        /// <summary>
        /// Grouping identifiers supplied from outside; they limit which mapping options
        /// LoadIntegrationTypesz keeps and are handed on to every EditIntegrationPopupViewModel
        /// this class opens.
        /// </summary>
        private List<String> _GroupingIDs;
        /// <summary>
        /// Levels the user may work at. SelectedSaveLevel decides who owns a newly created profile,
        /// while SelectedList decides which saved profiles are listed; the two selections are
        /// independent.
        /// </summary>
        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;
        private DatabaseType _SelectedSaveLevel;
        private DatabaseType _SelectedList;
        /// <summary>
        /// Mapping choices for the current type, rebuilt by LoadIntegrationTypesz; the batch list
        /// filter also reads their GUIDs through LoadIntegrationTypesID, so this must be loaded
        /// before a batch list load is useful.
        /// </summary>
        private ObservableCollection<IntegrationServiceItem> _MappingOptions;
        private IntegrationServiceItem _SelectedMappingOption;
        private string _ProfileName;
        private RelayCommand _RestoreMappingCommand;
        private RelayCommand _ExportMappingCommand;
        private RelayCommand _ImportMappingCommand;
        private RelayCommand _RestartIntegrationClientsCommand;
        private RelayCommand _DeleteIntegrationCommand;
        private RelayCommand _EditIntegrationCommand;
        private RelayCommand _CloneCommand;
        private int _showingID = 0;
        /// <summary>
        /// Collection bound to the manage list; LoadSavedIntegrations creates it once, then clears
        /// it and refills it in place, so bindings keep the same instance.
        /// </summary>
        private ObservableCollection<PriraVik.Integration.Business.Integration> _Integrations;

        #endregion

        #region Models
        /// <summary>
        /// Defaults to Integration, which matches the default HeaderCaption; assign through
        /// IntegrationType rather than this field so that captions, grid height and notifications
        /// follow.
        /// </summary>
        private IntegrationTypes _IntegrationType = IntegrationTypes.Integration;
        /// <summary>
        /// Get/Set Integrationtype
        /// </summary>
        public IntegrationTypes IntegrationType
        {
            get
            {
                return _IntegrationType;
            }
            set
            {
                // Batch is computed from this value, so its change is announced together with
                // IntegrationType; without that, bindings on Batch would keep the old answer.
                _IntegrationType = value;
                OnPropertyChanged("IntegrationType"); OnPropertyChanged("Batch");
                // Each of the two known types resets Caption and HeaderCaption to fixed text
                // before the version suffix is added, so switching types does not stack suffixes
                // on those captions.
                switch (value)
                {
                    case IntegrationTypes.Batch:
                        Caption = "Batch Wizard";
                        HeaderCaption = "Create a Batch Profile";
                        break;
                    case IntegrationTypes.Integration:
                        Caption = "Link Integration Wizard";
                        HeaderCaption = "Create a Link Profile";
                        break;
                }
                // Adds three spaces, a "v" and the four-part version of the executing assembly,
                // e.g. "Batch Wizard   v" followed by that version.
                Caption = Caption + "   v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Only the batch layout raises the grid limit, from its initial 150 to 400;
                // switching back to Integration leaves whatever value is already set.
                if (Batch)
                {
                    GridMaxHeight = 400;
                }
            }
        }


		/// <summary>
		/// Default text for the Integration type, kept in step with the IntegrationType setter's
		/// Integration case.
		/// </summary>
		private string _HeaderCaption = "Create a Link Profile";
		/// <summary>
		/// Get/Set HeaderCaption
		/// </summary>
		public string HeaderCaption
		{
			get { return _HeaderCaption; }
			set { _HeaderCaption = value; OnPropertyChanged("HeaderCaption"); }
        }
        /// <summary>
        /// Both grid limits start at 150; the batch type later raises the maximum to 400.
        /// </summary>
        private int _GridMaxHeight = 150;
        private int _GridMinHeight = 150;
        /// <summary>
        /// Writes go to the backing field and also to DisplayLink.Set. No PropertyChanged is raised
        /// here, so bindings learn of the change only through whatever DisplayLink does.
        /// </summary>
        public bool Display
        {
            get
            {
                return _Display;
            }
            set
            {
                _Display = value;
                DisplayLink.Set(value);
            }
        }
        #endregion
        #region constructor
        /// <summary>
        /// Stores the injected services, builds the configuration tile list, adds the version to
        /// the base caption and subscribes the handlers that Dispose removes again.
        /// </summary>
        public IntegrationMainPopupViewModel(IIntegrationMainPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            :
            base((IView)view, container, "Link Profiles", "Link User Interface", "IntegrationWizardFromModule", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Starts from the value already held by DisplayLink, so a new instance shows the same
            // display state.
            _Display = DisplayLink.Show;
            ConfigItems = new ObservableCollection<ExtendedConfigItem>();
            // Every registered IIntegrationWizardConfigItem is turned into a tile, sorted by Name.
            // If anything throws, the empty catch ends discovery silently and keeps the tiles
            // added so far.
            try
            {
                foreach (IIntegrationWizardConfigItem i in _Container.ResolveAll<IIntegrationWizardConfigItem>().OrderBy((q) => { return q.Name; }).ToList())
                {
                    ExtendedConfigItem e = new ExtendedConfigItem();
                    // Only the runtime type is kept; ConfigCommand later resolves a fresh instance
                    // of that type from the container when the tile is used.
                    e.ConfigType = i.GetType();
                    // Null or whitespace-only names leave the tile's Name unset, and any other
                    // name is stored trimmed.
                    if (i.Name != null && i.Name.Trim() != "")
                    {
                        e.Name = i.Name.Trim();
                    }

                    // The image path is checked after trimming but stored untrimmed; a blank path
                    // leaves ImagePath unset.
                    if (i.ImagePackPath != null && i.ImagePackPath.Trim() != "")
                    {
                        e.ImagePath = i.ImagePackPath;
                    }
                    ConfigItems.Add(e);
                }
            }
            catch (Exception)
            {
            }
            // Drops the tile whose runtime type has the full name written below. First throws when
            // no tile matches, and the empty catch absorbs that; only the first match is removed.
            try
            {
                // remove the junk
                var itemToRemove = ConfigItems.First((k) => { return k.ConfigType.ToString() == "PriraVik.Desktop.Client.ViewModels.DefaultProfileExtension"; });
                ConfigItems.Remove(itemToRemove);
            }
            catch (Exception)
            {
            }

            // Adds the assembly version to the caption set by the base constructor. The
            // IntegrationType setter does the same whenever the type is assigned later.
            Caption = Caption + "   v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Announces this screen to QuickLinksClosed with the fixed payload "Integration
            // Wizard".
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");

            // Every IntegrationCreatedEvent, including the one CreateNewCommand publishes from
            // this instance, reloads the saved list through IntegrationCreated.
            _EventAggregator.GetEvent<IntegrationCreatedEvent>().Subscribe(IntegrationCreated);
            _EventAggregator.GetEvent<EditIntegrationsEvent>().Subscribe(EditIntegration);
            // Listens to its own property changes so that WindowState transitions can toggle the
            // timer and trigger reloads.
            this.PropertyChanged += IntegrationMainPopupViewModel_PropertyChanged;
            _EventAggregator.GetEvent<CloseLinkCoreScreenEvent>().Subscribe(CloseScreen);

        }
        #endregion

        #region destructor
        /// <summary>
        /// Removes exactly the three event subscriptions and the PropertyChanged handler added in
        /// the constructor. Any failure during removal is swallowed, so calling Dispose more than
        /// once does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _EventAggregator.GetEvent<IntegrationCreatedEvent>().Unsubscribe(IntegrationCreated);
                _EventAggregator.GetEvent<EditIntegrationsEvent>().Unsubscribe(EditIntegration);
                _EventAggregator.GetEvent<CloseLinkCoreScreenEvent>().Unsubscribe(CloseScreen);
                this.PropertyChanged -= IntegrationMainPopupViewModel_PropertyChanged;
            }
            catch (Exception) { }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Get VisibleCommand Command
        /// </summary>
        public System.Windows.Input.ICommand VisibleCommand
        {
            get
            {
                // Each command is created on first read and then cached; the same lazy pattern is
                // used by every command property in this class.
                if (_VisibleCommand == null)
                {
                    _VisibleCommand = new RelayCommand(
                        param =>
                        {
                            // Anything other than a business Integration, including null, is
                            // ignored.
                            if (param != null && param is PriraVik.Integration.Business.Integration)
                            {
                                var itm = (PriraVik.Integration.Business.Integration)param;
                                // The flag is flipped on the bound object first, so the list
                                // updates at once, and then saved. DatabaseID.Value throws if the
                                // record has no id, and nothing here catches it.
                                itm.Visible = !itm.Visible;
                                _Container.Resolve<IIntegrationProvider>().UpdateVisibleState(itm.DatabaseID.Value, itm.Visible);
                                // Other screens hear about the visibility change through the
                                // delayed reload events.
                                NotifyIntegrationUpdate();
                            }
                        },
                        param =>
                        {
                            // The can-execute check accepts every parameter, so the command is
                            // never disabled; the execute branch does its own type test.
                            return true;
                        }); ;
                }
                return _VisibleCommand;
            }
        }
        /// <summary>
        /// Publishes the two reload events after a short background pause. The worker only sleeps
        /// 20 ms, and the completion handler does the actual work.
        /// </summary>
        private void NotifyIntegrationUpdate()
        {
            BackgroundWorker bw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };

            bw.DoWork += new DoWorkEventHandler(
            delegate (object s, DoWorkEventArgs args)
            {
                System.Threading.Thread.Sleep(20);
            });
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object s, RunWorkerCompletedEventArgs args)
            {
                // The completion handler posts the publishes to the WPF application dispatcher, so
                // subscribers receive them on the UI thread.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Both events are published with fixed payload strings, whichever type of
                    // profile changed.
                    _EventAggregator.GetEvent<ReloadBatchListEvent>().Publish("Batch Added");
                    _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");
                }));
            });

            bw.RunWorkerAsync();
        }
        /// <summary>
        /// Handler for CloseLinkCoreScreenEvent; the string payload is not read. Setting
        /// WindowState to Minimized is what the PropertyChanged handler reacts to when the base
        /// raises the change.
        /// </summary>
        private void CloseScreen(string s)
        {
            WindowState = PopupWindowState.Minimized;
        }
        /// <summary>
        /// Tiles built once in the constructor; replacing the collection raises ConfigItems.
        /// </summary>
        public ObservableCollection<ExtendedConfigItem> ConfigItems
        {
            get
            {
                return _ConfigItems;
            }
            set
            {
                _ConfigItems = value;
                OnPropertyChanged("ConfigItems");
            }
        }
        /// <summary>
        /// Get ConfigCommand Command
        /// </summary>
        public System.Windows.Input.ICommand ConfigCommand
        {
            get
            {
                if (_ConfigCommand == null)
                {
                    _ConfigCommand = new RelayCommand(
                        param =>
                        {
                            // Null parameters and non-tile parameters do nothing. A tile resolves
                            // a new instance of its stored type from the container and calls Show
                            // on it, so resolution errors propagate out of the command.
                            if (param != null && param is ExtendedConfigItem)
                            {
                                var configitem = (ExtendedConfigItem)param;
                                ((IIntegrationWizardConfigItem)_Container.Resolve(configitem.ConfigType)).Show();
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _ConfigCommand;
            }
        }
        /// <summary>
        /// Runs for every property change of this instance, but only WindowState is acted on.
        /// </summary>
        private void IntegrationMainPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Putting the screen away (Minimized, the frame's X Closed, or Hidden) turns the
            // background timer back on, and restoring to Normal turns it off and reloads the
            // level list. Other window states change nothing.
            if (e.PropertyName == "WindowState" && (WindowState == PopupWindowState.Minimized || WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Hidden))
            {
                // now we are leaving the screen, so we want to turn on the timer.
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Integration.Events.TimerChangeStatus>().Publish(true);
            }
            else if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Integration.Events.TimerChangeStatus>().Publish(false);
                // need to reload everything!
                // Work in background
                BackgroundWorker bw = new BackgroundWorker
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = true

                };
                // A fresh GUID ties the status dialog opened here to the cancel message sent on
                // completion, so only this dialog is closed.
                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent open = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Change Message",
                    Title = "Change Title"

                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(open);

                bw.DoWork += new DoWorkEventHandler(
                delegate (object s, DoWorkEventArgs args)
                {
                    // The worker only waits 200 ms, which lets the status dialog appear; the
                    // reload happens in the completion handler.
                    System.Threading.Thread.Sleep(200);
                });
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    // The cancel message uses the same JobGUID as the open message above, which
                    // closes the status dialog.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    // Rebuilds the access levels. Selecting the first level through SelectedList
                    // starts LoadSavedIntegrations, so restoring the window reloads the whole
                    // list.
                    PopulateUserGroupList();
                });

                bw.RunWorkerAsync();
            }
        }
        #endregion
        /// <summary>
        /// Upper grid height bound, 150 at start and raised to 400 by the batch type.
        /// </summary>
        public int GridMaxHeight
        {
            get
            {
                return _GridMaxHeight;
            }
            set
            {
                _GridMaxHeight = value;
                OnPropertyChanged("GridMaxHeight");
            }
        }


        public int GridMinHeight
        {
            get
            {
                return _GridMinHeight;
            }
            set
            {
                _GridMinHeight = value;
                OnPropertyChanged("GridMinHeight");


            }
        }
        /// <summary>
        /// Changing the flag reloads the list at once. It only matters for batch lists, where true
        /// keeps profiles that the mapping-type filter would otherwise drop.
        /// </summary>
        public bool ShowAllBatchTypes
        {
            get
            {
                return _ShowAllBatchTypes;
            }
            set
            {
                _ShowAllBatchTypes = value;
                OnPropertyChanged("ShowAllBatchTypes");
                LoadSavedIntegrations();
            }
        }
        /// <summary>
        /// Unwraps EditIntegrationsEvent payloads into the id-and-flag overload, which opens the
        /// editor.
        /// </summary>
        private void EditIntegration(EditIntegrationPayload p)
        {
            EditIntegration(p.IntegrationID, p.Batch);
        }
        #region Create Tab
        /// <summary>
        /// Get CreateNew Command
        /// </summary>
        public System.Windows.Input.ICommand CreateNewCommand
        {
            get
            {
                // Creates a profile record and opens the next editor for it. Any exception on the
                // way, including the ones thrown here for validation, ends up as a "Create Error"
                // message instead of leaving the command.
                if (_CreateNewCommand == null)
                {
                    _CreateNewCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // An empty or null name stops creation before anything is written.
                                // A name made only of spaces still passes.
                                if (String.IsNullOrEmpty(ProfileName))
                                {
                                    throw new Exception("Profile Name is empty.  Please enter a valid profile name.");
                                }
                                var integrationDatabase = _Container.Resolve<IIntegrationProvider>();
                                // Placeholder id until Insert returns a real one.
                                int id = -5;
                                PriraVik.Integration.Business.Integration itg = new PriraVik.Integration.Business.Integration
                                {
                                    GroupID = null,
                                    UserID = null,
                                    Name = ProfileName,
                                    ModifyDate = DateTime.Now

                                };
                                // Maps this view model's IntegrationTypes onto the business-layer
                                // enum of the same name; the two are distinct types.
                                switch (_IntegrationType)
                                {
                                    case IntegrationTypes.Batch:
                                        itg.IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Batch;
                                        break;
                                    case IntegrationTypes.Integration:
                                        itg.IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Integration;
                                        break;
                                }

                                // Ownership follows the chosen save level. Global and
                                // GlobalUserGroup leave both GroupID and UserID null, Group stores
                                // the level's ID as GroupID, and User stores it as UserID. With no
                                // level selected, the record is saved with both null.
                                if (SelectedSaveLevel != null)
                                {
                                    switch (SelectedSaveLevel.SelectedType)
                                    {
                                            case DatabasesType.Global:
                                            case DatabasesType.GlobalUserGroup:
                                            break;
                                        case DatabasesType.Group:
                                            itg.GroupID = SelectedSaveLevel.ID;
                                            break;
                                        case DatabasesType.User:
                                            itg.UserID = SelectedSaveLevel.ID;
                                            break;
                                    }
                                }
                                // Insert returns the new record's id; any negative value counts as
                                // failure and goes to the catch as a message.
                                id = integrationDatabase.Insert(itg);
                                if (id < 0)
                                {
                                    throw new Exception("Error creating new integration or batch mapping.");
                                }

                                // A batch profile goes straight to the mapping editor with the new
                                // record as parent. A link profile opens the integration editor on
                                // the new record instead.
                                if (Batch)
                                {
                                    var popup = _Container.Resolve<EditMappingPopupViewModel>();
                                    popup.DatabaseID = null;
                                    if (_IntegrationType == IntegrationTypes.Batch)
                                    {
                                        popup.Batch = true;
                                        // Only the batch path reads SelectedMappingOption, so it
                                        // must be set there. A mergeable option with Enabled true
                                        // also marks the mapping as a batch sub-pull.
                                        if (SelectedMappingOption.BatchMergeable != null && SelectedMappingOption.BatchMergeable.Enabled)
                                        {
                                            popup.BatchSubPull = true;
                                        }
                                    }
                                    else
                                    {
                                        popup.Batch = false;
                                    }

                                    popup.IntegrationType = SelectedMappingOption;
                                    popup.IntegrationParentID = id;
                                    // The editor description joins the profile name and the option
                                    // description, e.g. "Daily" and "Rate Quote" give "Daily -
                                    // Rate Quote".
                                    popup.Description = ProfileName + " - " + SelectedMappingOption.Description;
                                    // The popup is published before its two data-source flags are
                                    // set; the flags are written to the same instance afterwards.
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                                    popup.SimpleDataSource = true;
                                    popup.AdvancedDataSource = false;
                                }
                                else
                                {
                                    // The link editor gets the new id and the current grouping
                                    // identifiers, the same way EditIntegration opens an existing
                                    // record.
                                    var integrationPopup = _Container.Resolve<EditIntegrationPopupViewModel>();
                                    integrationPopup.DatabaseID = id;
                                    integrationPopup.GroupingIDs = GroupingIDs;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(integrationPopup);

                                }
                                // This instance is itself subscribed to IntegrationCreatedEvent,
                                // so publishing the id also reloads this screen's list.
                                _EventAggregator.GetEvent<IntegrationCreatedEvent>().Publish(id);
                                if (_IntegrationType == IntegrationTypes.Batch)
                                {
                                    // The batch list reload event is only sent for batch profiles,
                                    // but the integration list reload always follows.
                                    _EventAggregator.GetEvent<ReloadBatchListEvent>().Publish("Batch Added");
                                }
                                _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");
                                // Once the editor is open, the wizard minimizes itself, which also
                                // turns the background timer back on through the PropertyChanged
                                // handler.
                                WindowState = PopupWindowState.Minimized;
                            }
                            catch (Exception ex)
                            {
                                // Exception text, including the validation messages thrown above,
                                // reaches the user through DisplayMessageEvent under the "Create
                                // Error" title.
                                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                                {
                                    Title = "Create Error",
                                    MessageContents = ex.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _CreateNewCommand;
            }
        }

        /// <summary>
        /// The created id is not used; every creation reloads the whole list.
        /// </summary>
        private void IntegrationCreated(int id)
        {
            LoadSavedIntegrations();
        }
        /// <summary>
        /// Resets the id field directly, so no DatabaseID notification is raised, blanks the name,
        /// and repopulates the access levels, which in turn reloads the list.
        /// </summary>
        public void Clear()
        {
            _DatabaseID = null;
            IntegrationName = "";
            PopulateUserGroupList();
        }
        public String IntegrationName
        {
            get
            {
                return _IntegrationName;
            }
            set
            {
                _IntegrationName = value;
                OnPropertyChanged("IntegrationName");
            }
        }
        /// <summary>
        /// Raises DatabaseID on set; Clear bypasses this setter and writes the field.
        /// </summary>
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
            }
        }
        /// <summary>
        /// Setting the grouping identifiers rebuilds the mapping options at once, so assign this
        /// after IntegrationType. Options are filtered by the type current at the time of the
        /// rebuild.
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
                // Inside a setter, GetCurrentMethod returns "set_GroupingIDs", and dropping its
                // first four characters leaves "GroupingIDs", the property name.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                LoadIntegrationTypesz();
            }
        }
        /// <summary>
        /// Replacing the levels also announces UserListVisible, which is computed from this
        /// collection.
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
                OnPropertyChanged("DatabaseSaveLevels"); OnPropertyChanged("UserListVisible");
            }
        }
        /// <summary>
        /// Read only by CreateNewCommand, to decide whether a new profile belongs to a group, a
        /// user or nobody.
        /// </summary>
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
        /// Each selection triggers a full list reload, including the automatic selection made by
        /// PopulateUserGroupList.
        /// </summary>
        public DatabaseType SelectedList
        {
            get { return _SelectedList; }
            set
            {
                _SelectedList = value; OnPropertyChanged("SelectedList");
                LoadSavedIntegrations();
            }
        }
        /// <summary>
        /// This flag is read-only; DatabaseSaveLevels' setter announces it.
        /// </summary>
        public bool UserListVisible
        {
            get
            {
                // True only for a non-null collection holding at least one level.
                if (DatabaseSaveLevels != null && DatabaseSaveLevels.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Asks DatabaseSecurity for the levels of user u, null when called without an argument. A
        /// non-empty result selects its first entry, which reloads the list; an empty or null
        /// result leaves SelectedList as it was and loads nothing.
        /// </summary>
        private void PopulateUserGroupList(IUser u=null)
        {
            DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(_Container, u);
            if (DatabaseSaveLevels != null && DatabaseSaveLevels.Count > 0)
            {
                SelectedList = DatabaseSaveLevels[0];
            }
        }

        /// <summary>
        /// Passes the id to the provider's UpdateDate; EditIntegration calls this before opening an
        /// editor.
        /// </summary>
        private void UpdateDate(int id)
        {
            _Container.Resolve<IIntegrationProvider>().UpdateDate(id);
        }
        /// <summary>
        /// Get/Set ProfileName
        /// </summary>
        public string ProfileName
        {
            get { return _ProfileName; }
            // The same setter-name trick as GroupingIDs: "set_ProfileName" minus four characters
            // raises "ProfileName".
            set { _ProfileName = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        /// <summary>
        /// Returns true if window is a Batch wizard window
        /// </summary>
        public bool Batch
        {
            // Computed from IntegrationType, so it has no setter; the IntegrationType setter
            // announces its changes.
            get
            {
                return (IntegrationType == IntegrationTypes.Batch);
            }
        }
        /// <summary>
        /// Returns true if window is an Integration Wizard window.
        /// </summary>
        public bool Integration
        {
            get
            {
                return (IntegrationType == IntegrationTypes.Integration);
            }
        }
		/// <summary>
		/// Get/Set MappingOptions
		/// </summary>
		public ObservableCollection<IntegrationServiceItem> MappingOptions
		{
			// Rebuilt in place by LoadIntegrationTypesz, which creates the collection only when it
			// is null.
			get { return _MappingOptions; }
			set { _MappingOptions = value; OnPropertyChanged("MappingOptions"); }
        }
		/// <summary>
		/// Get/Set SelectedMappingOption
		/// </summary>
		public IntegrationServiceItem SelectedMappingOption
		{
			// LoadIntegrationTypesz selects the first remaining option after each rebuild;
			// CreateNewCommand reads this in batch mode.
			get { return _SelectedMappingOption; }
			set { _SelectedMappingOption = value; OnPropertyChanged("SelectedMappingOption"); }
		}
        #endregion
        /// <summary>
        /// Refills Integrations with the profiles visible at SelectedList. Filter values are worked
        /// out on the calling thread, the fetch runs on a BackgroundWorker, and owner labels are
        /// set as items are added in the completion handler.
        /// </summary>
        private void LoadSavedIntegrations()
        {
            try
            {
                if (Integrations == null)
                {
                    // Created only on first use; later loads reuse the collection so existing
                    // bindings stay attached.
                    Integrations = new ObservableCollection<PriraVik.Integration.Business.Integration>();
                }
                // The list is emptied right away and only refilled when the background fetch
                // completes.
                Integrations.Clear();

                // The current user supplies the user id, the groups and the names used for owner
                // labels.
                var user = _Container.Resolve<IUser>();
                // With no level selected, the list simply stays empty.
                if (SelectedList != null)
                {
                    int? UserID;
                    List<int> Groups = new List<int>();
                    UserID = null;
                    bool Global = false;

                    if (SelectedList != null)
                    {
                        // Each level turns into a filter of user id, group ids and a global flag
                        // for the provider's Get. Groups with no GroupId are skipped. Example:
                        // user 7 in groups 3, none and 5 at GlobalUserGroup gives Get(7, [3, 5],
                        // true, ...).
                        switch (SelectedList.SelectedType)
                        {
                            case DatabasesType.Global:
                                Global = true;
                                break;
                            // GlobalUserGroup combines the global profiles with the user's own and
                            // those of the user's groups.
                            case DatabasesType.GlobalUserGroup:
                                Global = true;
                                UserID = user.UserId;
                                if (user.Groups != null)
                                {
                                    foreach (Group g in user.Groups)
                                    {
                                        if (g.GroupId.HasValue)
                                        {
                                            Groups.Add(g.GroupId.Value);
                                        }
                                    }
                                }
                                break;
                            // Group lists only the user's groups' profiles, with no user id and no
                            // global ones.
                            case DatabasesType.Group:
                                Global = false;
                                UserID = null;
                                if (user.Groups != null)
                                {
                                    foreach (Group g in user.Groups)
                                    {
                                        if (g.GroupId.HasValue)
                                        {
                                            Groups.Add(g.GroupId.Value);
                                        }
                                    }
                                }
                                break;
                            // User lists only the user's own profiles, with an empty group list.
                            case DatabasesType.User:
                                Global = false;
                                UserID = user.UserId;
                                Groups = new List<int>();
                                break;
                        }

                        // The worker and its completion handler share this local through the
                        // closure; DoWork reassigns it and the completion reads the final value.
                        List<PriraVik.Integration.Business.Integration> items = new List<PriraVik.Integration.Business.Integration>();
                        var ints = _Container.Resolve<IIntegrationProvider>();
                        // Both providers are resolved on the calling thread, before the work
                        // starts, and then used inside DoWork.
                        var mappingProvider = _Container.Resolve<IIntegrationMappingProvider>();
                        BackgroundWorker bw = new BackgroundWorker
                        {
                            WorkerReportsProgress = true,
                            WorkerSupportsCancellation = false
                        };

                        bw.DoWork += new DoWorkEventHandler(
                        delegate (object s, DoWorkEventArgs args)
                        {
                            // Batch lists fetch batch records and then keep only those whose ids
                            // appear in the mapping provider's answer for the current
                            // mapping-option GUIDs.
                            if (IntegrationType == IntegrationTypes.Batch)
                            {
                                items = ints.Get(UserID, Groups, Global, PriraVik.Integration.Business.IntegrationTypes.Batch, true);
                                // The GUIDs come from MappingOptions as they stand when the worker
                                // runs, so the options should be loaded (via GroupingIDs) before
                                // the list.
                                var typeIDs = LoadIntegrationTypesID();
                                var ids = mappingProvider.IntegrationParentIDsWithGroupingType(typeIDs);
                                List<PriraVik.Integration.Business.Integration> batchItems = new List<PriraVik.Integration.Business.Integration>();
                                foreach (var itm in items)
                                {
                                    // Membership is tested with DatabaseID.Value, so every fetched
                                    // batch record is expected to carry an id.
                                    if (ids.Contains(itm.DatabaseID.Value))
                                    {
                                        batchItems.Add(itm);
                                    }
                                }
                                // In this branch Batch is already true, so the filtered list is
                                // used unless ShowAllBatchTypes is set, in which case every
                                // fetched batch record stays.
                                if (!(Batch && ShowAllBatchTypes))
                                {
                                    items = batchItems;
                                }
                            }
                            else
                            {
                                items = ints.Get(UserID, Groups, Global, PriraVik.Integration.Business.IntegrationTypes.Integration, true);
                            }
                            // Sorted by Name with the default string comparer before being handed
                            // to the completion handler.
                            items = items.OrderBy((k) => { return k.Name; }).ToList();
                        });
                        // The completion handler labels each item's owner and adds it to
                        // Integrations; the surrounding try only covers the steps up to
                        // RunWorkerAsync.
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate (object s, RunWorkerCompletedEventArgs args)
                        {
                            foreach (PriraVik.Integration.Business.Integration integration in items)
                            {
                                // A user id always gives the current user's name, e.g. "User: "
                                // followed by UserName, without comparing the record's user id to
                                // the current user.
                                if (integration.UserID != null)
                                {
                                    integration.Owner = "User: " + user.UserName;
                                }
                                else if (integration.GroupID != null)
                                {
                                    // A group id found among the user's groups gives that group's
                                    // name. One not found gives the fixed text "Group: Security
                                    // Violation". Records with neither id are labelled "Global".
                                    if (user.Groups.Count((k) => { return k.GroupId == integration.GroupID.Value; }) > 0)
                                    {
                                        integration.Owner = "Group: " + user.Groups.First((k) => { return k.GroupId == integration.GroupID.Value; }).GroupName;
                                    }
                                    else
                                    {
                                        integration.Owner = "Group: Security Violation";
                                    }
                                }
                                else
                                {
                                    integration.Owner = "Global";
                                }
                                Integrations.Add(integration);
                            }

                        });

                        // The method returns before the list is filled; callers that need the
                        // items must rely on later collection change notifications.
                        bw.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the synchronous part, such as resolving the user or providers, are
                // shown under the "Error" title.
                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message { Title = "Error", MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }
        #region Restore Tab
        /// <summary>
        /// Get RestoreMapping Command
        /// </summary>
        public System.Windows.Input.ICommand RestoreMappingCommand
        {
            get
            {
                if (_RestoreMappingCommand == null)
                {
                    // Restores a mapping backup under the trimmed profile name and opens the
                    // editor on the restored record.
                    _RestoreMappingCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // A null ProfileName is treated as empty, so Restore always
                                // receives a non-null profile string.
                                string profile = (ProfileName == null ? "" : ProfileName).Trim();
                                var result = _Container.Resolve<IIntegrationMappingBackup>().Restore("",profile);
                                // Restore returns a nullable id. Null or any negative value skips
                                // the editor, and 0 or more opens it.
                                if (result != null && result.HasValue && result.Value > -1)
                                {
                                    // The Batch flag is passed on, but the editor is the same
                                    // EditIntegrationPopupViewModel either way.
                                    EditIntegration(result.Value, this.Batch);
                                }
                            }
                            catch (Exception ex)
                            {
                                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                                {
                                    Title = "Error",
                                    MessageContents = ex.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _RestoreMappingCommand;
            }
        }
        #endregion
        #region Manage Tab and load
        /// <summary>
        /// Rebuilds MappingOptions from the integration service for the current type and
        /// GroupingIDs, selects the first remaining option, and for batch screens may rename
        /// Caption from the option descriptions.
        /// </summary>
        private void LoadIntegrationTypesz()
        {
            if (MappingOptions == null)
            {
                MappingOptions = new ObservableCollection<IntegrationServiceItem>();
            }
            // Clearing before the GroupingIDs check means null or empty grouping identifiers leave
            // an empty option list and keep the previous selection.
            MappingOptions.Clear();
            if (GroupingIDs == null || GroupingIDs.Count < 1)
            {
                return;
            }

            IIntegrationService service = _Container.Resolve<IIntegrationService>();
            if (service != null)
            {
                foreach (IntegrationServiceItem item in service.IntegrationItems)
                {
                    // Options are first narrowed by process type. Batch screens keep batch items
                    // and link screens keep integration items; any other pairing is skipped.
                    if (IntegrationType == IntegrationTypes.Batch && item.ProcessType == PriraVik.Client.Infrastructure.Integration.IntegrationProcessType.Batch)
                    {
                        // Batch screens also exclude items whose BatchMergeable is present and
                        // enabled, and items of the BatchOnly mapping type.
                        if ((item.BatchMergeable == null || !item.BatchMergeable.Enabled) &&
                        item.IntegrationMappingType != PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType.BatchOnly)
                        {
                            MappingOptions.Add(item);
                        }
                    }
                    else if (IntegrationType == IntegrationTypes.Integration && item.ProcessType == PriraVik.Client.Infrastructure.Integration.IntegrationProcessType.Integration)
                    {
                        MappingOptions.Add(item);
                    }
                }
            }
            // The first candidate is selected before the grouping filter, then replaced by the
            // first survivor if any remain; if none survive, this earlier selection stays.
            if (MappingOptions.Count > 0)
            {
                SelectedMappingOption = MappingOptions[0];
            }
            if (GroupingIDs != null && GroupingIDs.Count > 0)
            {
                var list = MappingOptions.ToList();
                MappingOptions.Clear();
                foreach (var item in list)
                {
                    // An item survives when either its integration grouping id or its batch
                    // grouping id is among GroupingIDs.
                    if (GroupingIDs.Contains(item.IntegrationGroupingID) || GroupingIDs.Contains(item.BatchGroupingID))
                    {
                        MappingOptions.Add(item);
                    }
                }
                if (MappingOptions.Count > 0)
                {
                    SelectedMappingOption = MappingOptions[0];
                }
            }

            // For batch screens, Caption is renamed from option descriptions. Keywords are tested
            // in the order rate, shipping, track, checker, loc, pick, case-insensitively, and the
            // first hit per item wins.
            if (Batch)
            {
                var profilename = "";
                var name = "Batch Profiles - ";
                // Later items overwrite earlier ones, so the last option with a keyword sets the
                // caption. Example: options described "Tracking" then "Pickup Request" end as
                // "Batch Profiles - Schedule Pickups".
                foreach (var item in MappingOptions)
                {
                    if (IntegrationType == IntegrationTypes.Batch && item.ProcessType == PriraVik.Client.Infrastructure.Integration.IntegrationProcessType.Batch)
                    {
                        if (item.Description.ToLower().Contains("rate"))
                        {
                            profilename = name + "Rating";
                        }
                        else if (item.Description.ToLower().Contains("shipping"))
                        {
                            profilename = name + "Shipping";
                        }
                        else if (item.Description.ToLower().Contains("track"))
                        {
                            profilename = name + "Tracking";
                        }
                        else if (item.Description.ToLower().Contains("checker"))
                        {
                            profilename = name + "Address Checker";
                        }
                        else if (item.Description.ToLower().Contains("loc"))
                        {
                            profilename = name + "Find PriraVik Locations";
                        }
                        else if (item.Description.ToLower().Contains("pick"))
                        {
                            profilename = name + "Schedule Pickups";
                        }

                    }
                }
                // With no keyword hit, Caption keeps its earlier text, including the version
                // suffix; a keyword caption replaces that text entirely.
                if (!string.IsNullOrEmpty(profilename))
                {
                    Caption = profilename;
                }

            }
        }
        /// <summary>
        /// Collects the distinct IntegrationGUID values of the current mapping options in
        /// first-seen order, e.g. A, B, A gives [A, B]. LoadSavedIntegrations uses this list to
        /// filter batch records.
        /// </summary>
        private List<String> LoadIntegrationTypesID()
        {
            List<String> list = new List<string>();
            foreach (IntegrationServiceItem item in MappingOptions)
            {
                if (!list.Contains(item.IntegrationGUID))
                {
                    list.Add(item.IntegrationGUID);
                }
            }
            return list;
        }

        /// <summary>
        /// Get ExportMapping Command
        /// </summary>
        public System.Windows.Input.ICommand ExportMappingCommand
        {
            get
            {
                if (_ExportMappingCommand == null)
                {
                    // Backs up the clicked record by id. Items that are not business Integrations,
                    // or have no id, are skipped, and backup errors become an "Export Error"
                    // message prefixed "Error: ".
                    _ExportMappingCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param != null && param is PriraVik.Integration.Business.Integration)
                                {
                                    var itm = (PriraVik.Integration.Business.Integration)param;
                                    if (itm.DatabaseID != null)
                                    {
                                        _Container.Resolve<IIntegrationMappingBackup>().Backup(itm.DatabaseID.Value);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                                {
                                    Title = "Export Error",
                                    MessageContents = "Error: " + ex.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _ExportMappingCommand;
            }
        }
        /// <summary>
        /// Get ImportMapping Command
        /// </summary>
        public System.Windows.Input.ICommand ImportMappingCommand
        {
            get
            {
                if (_ImportMappingCommand == null)
                {
                    // Calls Restore with no arguments, unlike RestoreMappingCommand. It opens no
                    // editor and does not reload the list, and errors are shown as a message.
                    _ImportMappingCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                _Container.Resolve<IIntegrationMappingBackup>().Restore();
                            }
                            catch (Exception ex)
                            {
                                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                                {
                                    Title = "Export Error",
                                    MessageContents = "Error: " + ex.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _ImportMappingCommand;
            }
        }
        /// <summary>
        /// Get RestartIntegrationClients Command
        /// </summary>
        public System.Windows.Input.ICommand RestartIntegrationClientsCommand
        {
            get
            {
                if (_RestartIntegrationClientsCommand == null)
                {
                    _RestartIntegrationClientsCommand = new RelayCommand(
                        param =>
                        {
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _RestartIntegrationClientsCommand;
            }
        }
        /// <summary>
        /// Get DeleteIntegration Command
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                if (_DeleteIntegrationCommand == null)
                {
                    // Asks for confirmation and deletes the record with its child mappings only on
                    // Yes. Items that are not business Integrations, or have no id, do nothing.
                    _DeleteIntegrationCommand = new RelayCommand(
                        param =>
                        {
                            if (param is PriraVik.Integration.Business.Integration)
                            {
                                var itg = (PriraVik.Integration.Business.Integration)param;
                                if (itg.DatabaseID != null)
                                {
                                    var db = new DialogBox
                                    {
                                        Title = "Delete?",
                                        Message = "Do you wish to delete the integration and all child integration mappings?"
                                    };
                                    db.Buttons.Yes = true;
                                    db.Buttons.No = true;
                                    // Starts as None and is overwritten inside the worker; the
                                    // completion handler reads it through the closure.
                                    var status = PriraVik.Client.Infrastructure.Services.DialogBoxStatus.None;

                                    BackgroundWorker bw = new BackgroundWorker
                                    {
                                        WorkerReportsProgress = true,
                                        WorkerSupportsCancellation = false
                                    };

                                    bw.DoWork += new DoWorkEventHandler(
                                    delegate (object s, DoWorkEventArgs args)
                                    {
                                        // The dialog service is resolved and shown inside DoWork,
                                        // and the answer is only read after the worker completes.
                                        var dbs = _Container.Resolve<DialogBoxService>();
                                        status = dbs.Show(db);
                                    });
                                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                                    delegate (object s, RunWorkerCompletedEventArgs args)
                                    {
                                        // Any answer other than Yes, including None, leaves the
                                        // record in place.
                                        if (status == PriraVik.Client.Infrastructure.Services.DialogBoxStatus.Yes)
                                        {
                                            DeleteIntegration(itg.DatabaseID.Value);
                                        }
                                    });

                                    bw.RunWorkerAsync();
                                }
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _DeleteIntegrationCommand;
            }
        }
        /// <summary>
        /// Deletes the record on a background worker behind a status dialog, then closes the
        /// dialog, reloads this list and tells other screens. The try covers only the setup; errors
        /// thrown by Delete inside the worker are not shown by this catch.
        /// </summary>
        private void DeleteIntegration(int id)
        {
            try
            {
                var database = _Container.Resolve<IIntegrationProvider>();
                BackgroundWorker bw = new BackgroundWorker
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = true

                };
                // As in the window-restore handler, one GUID links the status open and cancel
                // messages.
                string processID = Guid.NewGuid().ToString();
				OpenStatusEvent open = new OpenStatusEvent
				{
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Deleting",
                    Title = "Deleting Integration"

                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(open);
                bw.DoWork += new DoWorkEventHandler(
                    delegate (object s, DoWorkEventArgs args)
                    {
                        database.Delete(id);
                    });
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
               delegate (object s, RunWorkerCompletedEventArgs args)
               {
                   // Batch screens also send the batch reload event, with the same "Batch Added"
                   // payload used after creation.
                   if (_IntegrationType == IntegrationTypes.Batch)
                   {
                       _EventAggregator.GetEvent<ReloadBatchListEvent>().Publish("Batch Added");
                   }
                   _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                   // The local reload starts before the "deleted" notice goes out, and it fills
                   // the list asynchronously.
                   LoadSavedIntegrations();
                   _EventAggregator.GetEvent<IntegrationReloadList>().Publish("deleted");

               });
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                {
                    Title = "Delete Error",
                    MessageContents = "Error deleting integration:\n" + ex.Message.ToString()
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }

        /// <summary>
        /// Get EditIntegration Command
        /// </summary>
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                if (_EditIntegrationCommand == null)
                {
                    // Opens the editor for the clicked record. The batch flag comes from the
                    // record's own type, not from this screen's type; records without an id are
                    // ignored.
                    _EditIntegrationCommand = new RelayCommand(
                        param =>
                        {
                            if (param is PriraVik.Integration.Business.Integration)
                            {
                                var itg = (PriraVik.Integration.Business.Integration)param;
                                bool batch = false;
                                if (itg.IntegrationType == PriraVik.Integration.Business.IntegrationTypes.Batch)
                                {
                                    batch = true;
                                }
                                if (itg.DatabaseID != null)
                                {
                                    // ModifyDate is set on the bound object only; the stored date
                                    // is updated by UpdateDate inside EditIntegration.
                                    itg.ModifyDate = DateTime.Now;
                                    EditIntegration(itg.DatabaseID.Value, batch);
                                }
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _EditIntegrationCommand;
            }
        }

        /// <summary>
        /// Get Clone Command
        /// </summary>
        public System.Windows.Input.ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                {
                    // Opens a CreateNewPopupViewModel with this screen's type, the caption "Clone
                    // Profile" and the source record's id; this command writes nothing itself.
                    // Records without an id are ignored.
                    _CloneCommand = new RelayCommand(
                        param =>
                        {
                            if (param is PriraVik.Integration.Business.Integration)
                            {
                                var itg = (PriraVik.Integration.Business.Integration)param;
                                if (itg.DatabaseID != null)
                                {
                                    CreateNewPopupViewModel popup = _Container.Resolve<CreateNewPopupViewModel>();
                                    popup.IntegrationType = this._IntegrationType;
                                    popup.Caption = "Clone Profile";
                                    popup.CloneDatabaseID = itg.DatabaseID;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                                }
                            }
                        },
                        param =>
                        {
                            return true;
                        }); ;
                }
                return _CloneCommand;
            }
        }

        /// <summary>
        /// Shared path for editing: updates the stored date, then publishes a newly resolved editor
        /// carrying the id and the current grouping identifiers. The batch argument is not read
        /// here.
        /// </summary>
        private void EditIntegration(int id, bool batch)
        {
            UpdateDate(id);
            EditIntegrationPopupViewModel popup = _Container.Resolve<EditIntegrationPopupViewModel>();
            popup.DatabaseID = id;
            popup.GroupingIDs = GroupingIDs;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
        }
        /// <summary>
        /// Get/Set Integrations
        /// </summary>
        public ObservableCollection<PriraVik.Integration.Business.Integration> Integrations
        {
            // Replacing the collection raises Integrations, but LoadSavedIntegrations normally
            // refills the existing instance instead.
            get { return _Integrations; }
            set { _Integrations = value; OnPropertyChanged("Integrations"); }
        }
        #endregion
    }
}
