/*
 * Backs a popup that sets up an action to start an external program or URL. The user edits the
 * file, working directory, arguments, shell flag, window style and no-window flag, can pick the
 * file or folder through dialog services, and can launch the program at once to test it. Item
 * packs these fields into a RunAppActionSetting and unpacks one back, and DatabaseItem wraps that
 * setting with the record and parent event IDs into a WizardEventSubItem. SaveCommand inserts that
 * sub-item when DatabaseID is empty and updates it otherwise, then publishes the saved ID and
 * minimizes the popup. Failures while saving or test-launching are shown through a
 * DisplayMessageEvent rather than thrown.
 */
using System;
using System.Collections.Generic;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;

using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Actions;

using System.ComponentModel;
using System.Security;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using System.Diagnostics;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class StartApplicationActionPopupViewModel : PopupViewModelBase, IStartApplicationActionPopupViewModel, IDisposable
    {
        #region Member Variables

            private IEventAggregator _EventAggregator;
            private IUnityContainer _Container;
            private ILogger _Logger;
            private IUserSecurityPermissions _SecurityRegistry;
            /// <summary>
            /// Null until the item has been stored. SaveCommand uses that null to choose Insert
            /// over Update, then fills it with the ID that Insert returns.
            /// </summary>
            private int? _DatabaseID = null;
            /// <summary>
            /// ID of the parent event this action hangs under; when null, DatabaseItem writes -500
            /// in its place.
            /// </summary>
            private int? _EventParentID = null;
            private RelayCommand _ClearCommand;
            private RelayCommand _CancelCommand;
            private RelayCommand _SaveCommand;

            /// <summary>
            /// Backing fields for the launch settings. TestCommand reads these fields directly, and
            /// Item reads _Arguments directly and the rest through their properties.
            /// </summary>
            private string _FileName;
            private string _WorkingDirectory;
            private string _Arguments;
            private bool _UseOperatingSystemShell;
            private AppWindowStyles _WindowStyle;
            private bool _CreateNoWindow;
            /// <summary>
            /// Choice list for WindowStyle, filled once in the constructor from the enum.
            /// </summary>
            private List<AppWindowStyles> _WindowStyles;
            private RelayCommand _SelectFileCommand;
            private RelayCommand _SelectFolderCommand;
            private RelayCommand _TestCommand;
            private string _idToSet = "";
        #endregion

        #region Constructors
        
            /// <summary>
            /// Starts minimized under the given titles. The window-style list holds every
            /// AppWindowStyles value in the order Enum.GetValues returns them, so a new enum member
            /// appears in the list with no further code.
            /// </summary>
            public StartApplicationActionPopupViewModel(IStartApplicationActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            :base((IView)view, container, "Run External Application", "Link User Interface", "RunIntegrationImport", PopupWindowState.Minimize)
            {
                this._EventAggregator = eventaggregator;
                this._Container = container;

                this._Logger = logger;
                this._SecurityRegistry = securityRegistry;

                List<AppWindowStyles> styles = new List<AppWindowStyles>();
                foreach (var value in Enum.GetValues(typeof(AppWindowStyles)))
                {
                    styles.Add((AppWindowStyles) value);
                }

                this.WindowStyles = styles;
                // Subscribing to its own notifications lets the handler react when WindowState
                // changes; Dispose removes this subscription.
                this.PropertyChanged += StartApplicationActionPopupViewModel_PropertyChanged;
            }

            public void Dispose()
            {
                try
                {
                    // Any exception from detaching is swallowed, so Dispose does not throw.
                    this.PropertyChanged -= StartApplicationActionPopupViewModel_PropertyChanged;
                }
                catch (Exception ex)
                {

                }
            }


            /// <summary>
            /// When the popup turns Normal, FocusStart drops to false at once and goes back to true
            /// after a 40 ms wait on a worker thread, so anything bound to FocusStart sees a
            /// false-to-true change just after the window opens. RunWorkerCompleted is raised on
            /// the synchronization context captured by RunWorkerAsync, so when that is called from
            /// the UI thread the reset runs there.
            /// </summary>
            void StartApplicationActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if(e.PropertyName == "WindowState"  && this.WindowState == PopupWindowState.Normal)
                {
                    this.FocusStart = false;

                    BackgroundWorker background = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

                    background.DoWork += (s, args) =>
                    {
                        Thread.Sleep(40);
                    };

                    background.RunWorkerCompleted += (s, args) =>
                    {
                        this.FocusStart = true;
                    };


                    background.RunWorkerAsync();
                }
            }
        #endregion

        #region Properties

            /// <summary>
            /// No PropertyChanged is raised for DatabaseID or EventParentID; they are plain values
            /// read by DatabaseItem and SaveCommand.
            /// </summary>
            public int? DatabaseID
            {
                get { return this._DatabaseID; }
                set
                {
                    this._DatabaseID = value;
                }
            }

            public int? EventParentID
            {
                get { return this._EventParentID; }
                set
                {
                    this._EventParentID = value;
                }
            }

            public ICommand ClearCommand
            {
                get
                {
                    if (_ClearCommand == null)
                    {
                        // Resets every launch setting to its blank state (window style Normal,
                        // both flags off) but keeps DatabaseID and EventParentID, so saving after
                        // a clear still updates the same record. FocusStart is toggled around the
                        // reset just as in the window-state handler.
                        _ClearCommand = new RelayCommand((param) =>
                        {
                            this.FocusStart = false;
                            this.FileName = "";
                            this.WorkingDirectory = "";
                            this.WindowStyle = AppWindowStyles.Normal;

                            this.CreateNoWindow = false;
                            this.UseOperatingSystemShell = false;
                            this.Arguments = "";
                            this.FocusStart = true; 
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _ClearCommand;
                }
            }

            public ICommand CancelCommand
            {
                get
                {
                    if (_CancelCommand == null)
                    {
                        _CancelCommand = new RelayCommand((param) =>
                        {
                            // Only minimizes; the edited values are neither reverted nor saved.
                            this.WindowState = PopupWindowState.Minimize;
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _CancelCommand;
                }
            }

            /// <summary>
            /// Builds a fresh sub-item on each read, with -500 for each missing ID. Example: a new
            /// action under event 12 has DatabaseID null and EventParentID 12, giving DatabaseID
            /// -500 and EventID 12. Name comes from the Name property, so it tracks the current
            /// FileName.
            /// </summary>
            private WizardEventSubItem DatabaseItem
            {
                get
                {
                    WizardEventSubItem item = new WizardEventSubItem();

                    if (DatabaseID.HasValue == true)
                    { item.DatabaseID = DatabaseID.Value; }
                    else
                    { item.DatabaseID = -500; }

                    if (this.EventParentID.HasValue == true)
                    { item.EventID = EventParentID.Value; }
                    else
                    { item.EventID = -500; }


                    item.Item = this.Item;
                    item.Name = this.Name;

                    item.JoinType = SubItemJoinType.Action;
                    item.ItemType = SubItemType.Action;
                    return item;
                }
            }

            public ICommand SaveCommand
            {
                get
                {
                    if (_SaveCommand == null)
                    {
                        _SaveCommand = new RelayCommand((param) =>
                        {
                            try
                            {
                                // The provider is resolved from the container on each save.
                                IIntegrationWizardEventSubItemProvider provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                WizardEventSubItem AppSetting = this.DatabaseItem;

                                // A null DatabaseID means the item has not been stored yet. The ID
                                // that Insert returns is kept, so the next save from this popup
                                // goes through Update.
                                if (DatabaseID.HasValue == true)
                                {
                                    provider.Update(AppSetting);
                                }
                                else
                                {
                                    DatabaseID = provider.Insert(AppSetting);
                                }

                                // Subscribers receive the stored record ID. The popup is minimized
                                // only after this, so an exception anywhere above leaves it open
                                // with the error shown.
                                this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                                this.WindowState = PopupWindowState.Minimize;
                            }
                            catch (Exception ex)
                            {
                                // Failures from resolving, inserting, updating or publishing are
                                // shown to the user through DisplayMessageEvent instead of
                                // escaping the command.
                                Message message = new Message();
                                message.Title = "Database Error";
                                message.MessageContents = "Error saving logic item: " + ex.Message;

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }


                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _SaveCommand;
                }
            }


            /// <summary>
            /// Returns a new RunAppActionSetting built from the current values on every read, so
            /// changes made to the returned object do not flow back into the view model.
            /// </summary>
            public Object Item { 
                get 
                {
                    RunAppActionSetting setting = new RunAppActionSetting();
                    setting.CommandLineArguments = this._Arguments;
                    setting.CreateNoWindow = this.CreateNoWindow;
                    setting.FileNameOrURL = this.FileName;
                    setting.UseOperatingShell = this.UseOperatingSystemShell;
                    setting.WindowStyle = this.WindowStyle;
                    setting.WorkingDirectory = this.WorkingDirectory;
                    return setting; 
                } 
                set 
                {
                    // A null, or a value of any other type, is ignored and leaves the fields as
                    // they are. Each assignment goes through a property setter and so raises
                    // PropertyChanged.
                    if(value != null && value is RunAppActionSetting)
                    {
                        RunAppActionSetting runApp = (RunAppActionSetting)value;

                        this.FileName = runApp.FileNameOrURL;
                        this.Arguments = runApp.CommandLineArguments;
                        this.CreateNoWindow = runApp.CreateNoWindow;
                        this.UseOperatingSystemShell = runApp.UseOperatingShell;
                        this.WindowStyle = runApp.WindowStyle;
                        this.WorkingDirectory = runApp.WorkingDirectory;
                    }
                } 
            }

            public bool CreateNoWindow 
            {
                get { return this._CreateNoWindow; }
                set
                {
                    this._CreateNoWindow = value;
                    this.OnPropertyChanged("CreateNoWindow");
                }
            }


            public List<AppWindowStyles> WindowStyles
            {
                get
                {
                    return this._WindowStyles;
                }
                set
                {
                    _WindowStyles = value;
                    this.OnPropertyChanged("WindowStyles");
                }
            }


            public AppWindowStyles WindowStyle
            {
                get
                {
                    return this._WindowStyle;
                }
                set
                {
                    this._WindowStyle = value;
                    this.OnPropertyChanged("WindowStyle");
                }
            }

            public bool UseOperatingSystemShell 
            {
                get
                {
                    return this._UseOperatingSystemShell;
                } 
                set
                {
                    this._UseOperatingSystemShell = value;
                    this.OnPropertyChanged("UseOperatingSystemShell");
                }
            }

            public string Arguments 
            {
                get
                {
                    return this._Arguments;
                } 
                set
                {
                    this._Arguments = value;
                    this.OnPropertyChanged("Arguments");
                }
            }


            public string WorkingDirectory 
            {
               get
                {
                    return this._WorkingDirectory;
                } 
                set
                {
                    this._WorkingDirectory = value;
                    this.OnPropertyChanged("WorkingDirectory");
                }
            }

            public string FileName 
            {
               get
                {
                    return this._FileName;
                } 
                set
                {
                    this._FileName = value;
                    this.OnPropertyChanged("FileName");
                }
            }


            public ICommand SelectFileCommand
            {
                get
                {
                    if (_SelectFileCommand == null)
                    {
                        // Opens a single-selection file dialog that starts at the current
                        // FileName; the dialog service fills in the OpenFile passed by ref.
                        _SelectFileCommand = new RelayCommand((param) =>
                        {
                            string Filter = "All files (*.*)|*.* ";
                            string Title = "Select File";

                            IOpenFileDialogService dialog = _Container.Resolve<IOpenFileDialogService>();
                            OpenFile file = new OpenFile();
                            file.Filter = Filter;
                            file.Title = Title;
                            file.MultiSelect = false;
                            file.StartingPath = this.FileName;
                            dialog.OpenFileDialog(ref file);

                            if (file.FileSelected == true)
                            {
                                // Each selected name is assigned in turn, so if the collection
                                // holds more than one, the last one ends up in FileName.
                                foreach (string s in file.SelectedFileName)
                                {
                                    this.FileName = s;
                                }
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }
                    return _SelectFileCommand;
                }
            }

            public ICommand SelectFolderCommand
            {
                get
                {
                    if (_SelectFolderCommand == null)
                    {
                        _SelectFolderCommand = new RelayCommand((param) =>
                        {
                            string Title = "Select Working Directory";

                                OpenFolder folder = new OpenFolder();
                                folder.Title = Title;
                                folder.CreateFolderAllowed = true;
                                folder.RootFolder = System.Environment.SpecialFolder.MyComputer;

                                // A non-blank working directory is handed to the dialog as the
                                // preselected folder and marked as selected.
                                if(this.WorkingDirectory != null && this.WorkingDirectory.Trim() != "")
                                {
                                    folder.SelectedFolder = this.WorkingDirectory;
                                    folder.FolderSelected = true;
                                }

                                IOpenFolderDialogService dialog = _Container.Resolve<IOpenFolderDialogService>();
                                dialog.GetSelectedFolder(ref folder);

                                // WorkingDirectory changes only when the folder object comes back
                                // with FolderSelected true.
                                if (folder.FolderSelected == true)
                                {
                                    this.WorkingDirectory = folder.SelectedFolder;
                                }
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }
                    return _SelectFolderCommand;
                }
            }

            public ICommand TestCommand
            {
                get
                {
                    if (_TestCommand == null)
                    {
                        // Launches the program with the current, possibly unsaved, settings so
                        // they can be tried before saving.
                        _TestCommand = new RelayCommand((param) =>
                        {
                            ProcessStartInfo info = new ProcessStartInfo();
                            info.Arguments = this._Arguments;
                            info.CreateNoWindow = this._CreateNoWindow;
                            info.FileName = this._FileName;
                            info.UseShellExecute = this._UseOperatingSystemShell;

                            // Maps the view model's enum onto ProcessWindowStyle. A value outside
                            // these four cases leaves info.WindowStyle at the ProcessStartInfo
                            // default.
                            switch (this.WindowStyle)
                            {
                                case AppWindowStyles.Hidden:
                                    {
                                        info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                                        break;
                                    }
                                case AppWindowStyles.Maximized:
                                    {
                                        info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                                        break;
                                    }
                                case AppWindowStyles.Minimized:
                                    {
                                        info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
                                        break;
                                    }
                                case AppWindowStyles.Normal:
                                    {
                                        info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                                        break;
                                    }
                            }

                            info.WorkingDirectory = this._WorkingDirectory;

                            try
                            {
                                // With UseShellExecute off, FileName has to name an executable.
                                // With it on, the shell can also open documents or URLs.
                                System.Diagnostics.Process.Start(info);
                            }
                            catch (Exception ex)
                            {
                                // Launch failures, such as a missing file, are reported through
                                // DisplayMessageEvent instead of thrown.
                                Message message = new Message();
                                message.Title = "Run Application Error";
                                message.MessageContents = "Error starting application: " + ex.Message;

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }

                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _TestCommand;
                }
            }
        #endregion


        #region IIntegrationWizardRulesTreeItem Implementation

            /// <summary>
            /// The setting type that Item produces and accepts.
            /// </summary>
            public Type ItemType
            {
                get
                {
                    return typeof(RunAppActionSetting);
                }
            }

            /// <summary>
            /// Derived from FileName and not stored: FileName notepad.exe gives Run Application:
            /// notepad.exe. Assignments are ignored.
            /// </summary>
            public string Name
            {
                get
                {

                    return "Run Application: " + this.FileName;
                }
                set
                {
                    //Do Nothing...
                }
            }

            public void Show()
            {
                if (this != null)
                {
                    // Publishes the view model itself so a subscriber to OpenPopupWindow can bring
                    // this popup up.
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
                }
            }

            #region ISubItemControl Implementation
            public SubItemType SubItemType
            {
                get
                {
                    return SubItemType.Action;
                }
            }


            /// <summary>
            /// Empty string when valid. Otherwise it holds one message, returned when FileName is
            /// null, empty or only whitespace; no other field is checked.
            /// </summary>
            public string ValidationErrors
            {
                get
                {
                    string errors = "";

                    if(this.FileName == null || this.FileName.Trim() == "")
                    {
                        errors = "A file or url must be populated.";
                        return errors;
                    }

                    return errors;
                }
            }

            #endregion 

        #endregion
    }
}
