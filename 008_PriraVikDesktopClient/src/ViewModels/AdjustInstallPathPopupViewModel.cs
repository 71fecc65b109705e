/*
 * Lets the user copy the application's settings folder and launcher into a folder of their choice.
 * The copy either becomes a standalone instance with its own launcher, batch file and desktop
 * shortcut, or the current install moves to it. WriteCommand opens a status dialog under a fresh
 * GUID and runs Write on a BackgroundWorker, then closes that dialog with the same GUID and
 * reports any error. Write copies files through CopyAll, which stops the local database server,
 * mirrors folders and files, rewrites the copied catalog and database settings files, and starts
 * the server again. After copying, Write records the new location with Paths.WriteNewSettingsPath
 * and publishes a result message; BrowseCommand fills Path from a folder dialog.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class AdjustInstallPathPopupViewModel : PopupViewModelBase, IAdjustInstallPathPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Constructor

        /// <summary>
        /// Passes a fixed title, two fixed identifying strings and the Small window state to the
        /// base popup; the container is also kept here for resolving dialog services later.
        /// </summary>
        public AdjustInstallPathPopupViewModel(IAdjustInstallPathPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
                : base(view, container, "Toolbox Install Path", "SHELL", "PriraVikToolboxInstallPath", PopupWindowState.Small)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            MoveInstallPath = true;
            // CurPath starts at the current settings path, but Write declares a local of the same
            // name and reads Paths.SettingsPath itself, so this property is not the copy source
            // there.
            CurPath = Paths.SettingsPath;
            
            
        }
        #endregion

        #region Public Properties
        public string CurPath { get; set; }
        /// <summary>
        /// Neither MoveInstallPath nor its backing field is read by Write; only CreateNewLauncher
        /// picks the branch.
        /// </summary>
        private bool _MoveInstallPath = false;
        public bool MoveInstallPath
        {
            get { return _MoveInstallPath; }
            set
            {
                _MoveInstallPath = value;
                OnPropertyChanged("MoveInstallPath");
            }
        }

        private bool _CreateNewLauncher = false;
        public bool CreateNewLauncher
        {
            get { return _CreateNewLauncher; }
            set
            {
                _CreateNewLauncher = value;
                OnPropertyChanged("CreateNewLauncher");
            }
        }

        private string _InstanceName = "Beta Install";
        public string InstanceName
        {
            get { return _InstanceName; }
            set
            {
                if (value == null) value = "";
                // Null becomes empty, then every character that is not a word character, dot, @ or
                // hyphen is stripped, so "My Beta #2" becomes "MyBeta2"; the result is part of the
                // desktop shortcut's file name.
                value = Regex.Replace(value, @"[^\w\.@-]", "", RegexOptions.None);
                _InstanceName = value;
                OnPropertyChanged("InstanceName");
            }
        }

        private string _Path = @"C:\PriraVikToolbox\";
        public string Path
        {
            get { return _Path; }
            set
            {
                // Ensures a trailing backslash, e.g. "D:\Tb" becomes "D:\Tb\"; null is stored as
                // null, and Write then does nothing.
                if (value != null && !value.EndsWith(@"\")) value += @"\";
                _Path = value;
                OnPropertyChanged("Path");
            }
        }
        /// <summary>
        /// Creates the folder only if it is missing.
        /// </summary>
        private void CreateDirectory(string s)
        {
            if (!System.IO.Directory.Exists(s))
            {
                System.IO.Directory.CreateDirectory(s);
            }
        }
        /// <summary>
        /// Runs on the worker thread from WriteCommand; a null or blank Path makes it return
        /// without copying or publishing any message, so the status dialog just closes.
        /// </summary>
        private void Write()
        {
            if (Path != null && Path.Trim() != "")
            {
                // Reads the settings folder in use at the start of the run; this is the source for
                // CopyAll, and it is read before WriteNewSettingsPath is called further down.
                String CurPath = Paths.SettingsPath;
                if(_CreateNewLauncher)
                {
                    // Path always ends in a backslash, so the concatenation yields a doubled
                    // separator that Replace collapses. For example "D:\Tb\" gives "D:\Tb\\PriraVik
                    // Client\" and then "D:\Tb\PriraVik Client\".
                    string newLocalPath=(Path + @"\PriraVik Client\").Replace(@"\\", @"\").Trim();
                    string newLauncherPath = (Path + @"\Launcher\").Replace(@"\\", @"\").Trim();
                    // This file is only rewritten when it already exists, i.e. when it came across
                    // with the copied settings.
                    string launcherCfg = Path +@"\PriraVik Client\ApplicationLauncherPath.cfg";
                    
                    CreateDirectory(Path);
                    CreateDirectory(newLocalPath);
                    CreateDirectory(newLauncherPath);
                    // Settings go into the new client folder; CopyAll also rewrites the catalog
                    // and database paths in the copies to point at that folder.
                    CopyAll(CurPath, newLocalPath);

                    // The launcher is looked for first under the x86 Program Files folder, then
                    // under Program Files; if neither exists the new Launcher folder stays empty.
                    String launchDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                    String launchDirOld = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";
                    
                    if (Directory.Exists(launchDir))
                    {
                        CopyAll(launchDir, newLauncherPath);
                    }
                    else if (Directory.Exists(launchDirOld))
                    {
                        CopyAll(launchDirOld, newLauncherPath);
                    }
                    if (File.Exists(launcherCfg))
                    {
                        File.Delete(launcherCfg);
                        // newLauncherPath ends in a backslash, so "D:\Tb\" gives
                        // "D:\Tb\Launcher\PriraVikClientStart.exe".
                        File.WriteAllText(launcherCfg, newLauncherPath + @"PriraVikClientStart.exe");
                    }
                    // Records the new root together with the launcher folder; the move branch
                    // passes an empty launcher path instead.
                    Paths.WriteNewSettingsPath(Path, newLauncherPath);
                    
                    
                    
                    string deskTopPath = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    using (StreamWriter runFile = new StreamWriter(newLauncherPath + @"\Toolbox.bat"))
                    {
                        // The first two characters must be a drive spec such as "D:" so the batch
                        // file can switch drives; then "cd\" goes to the root and
                        // "cd\Tb\Launcher\" enters the launcher folder before starting the
                        // executable.
                        string driveDir = newLauncherPath.Substring(0, 2);
                        runFile.WriteLine(driveDir);
                        runFile.WriteLine(@"cd\");
                        runFile.WriteLine(@"cd" + newLauncherPath.Substring(2));
                        runFile.WriteLine(@"PriraVikClientStart.exe");
                        runFile.Flush();
                    }



                    // The shortcut name includes the sanitized InstanceName, so instances with
                    // different names keep separate shortcuts, while one with the same name is
                    // replaced.
                    String launchFile = deskTopPath + @"\Toolbox ~  " + InstanceName + @".url";
                    if (File.Exists(launchFile)) File.Delete(launchFile);
                    using (StreamWriter runFile = new StreamWriter(launchFile))
                    {
                        // The .url file uses the InternetShortcut format, pointing a file URL at
                        // the batch file and taking its icon from the launcher folder.
                        runFile.WriteLine(@"[InternetShortcut]");
                        runFile.WriteLine(@"URL=file:///" + newLauncherPath + @"\Toolbox.bat");
                        runFile.WriteLine(@"IconIndex=0");
                        runFile.WriteLine(@"IconFile=" + newLauncherPath + @"\truck.ico");
                        runFile.Flush();
                    }
                    

                    string msg = "A standalone version of Toolbox has been created in `" + Path + "` and a .bat launcher file was created on your desktop.  You may be required to make additional changes if you wish to redirect this version to an alternate module catalog.";
                    Message dialogMessage = new Message() { Title = "Files Copied", MessageContents = msg };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(dialogMessage);
                    // Closing the popup here happens only in the standalone branch; the move
                    // branch decides below from the application data path.
                    this.WindowState = PopupWindowState.Closed;
                }
                else
                {
                    String newLocalPath = (Path + @"\PriraVik Client\").Replace(@"\\", @"\").Trim();
                    String newLauncherPath = (Path + @"\Launcher\").Replace(@"\\", @"\").Trim();
                    String launcherCfg = Path + @"\PriraVik Client\ApplicationLauncherPath.cfg";
                    

                    CreateDirectory(Path);
                    CreateDirectory(newLocalPath);
                    CreateDirectory(newLauncherPath);
                    CopyAll(CurPath, newLocalPath);
                    String launchDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                    String launchDirOld = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";
                    // Unlike the standalone branch, no launcher is copied; the config is pointed
                    // at an installed launcher folder if one exists, otherwise at the empty new
                    // Launcher folder.
                    if (Directory.Exists(launchDir))
                    {
                        newLauncherPath = launchDir;
                    }
                    else if (Directory.Exists(launchDirOld))
                    {
                        newLauncherPath = launchDirOld;
                    }
                    if (File.Exists(launcherCfg))
                    {
                        File.Delete(launcherCfg);
                        File.WriteAllText(launcherCfg, newLauncherPath + @"PriraVikClientStart.exe");
                    }
                    // The settings path is written only after the copy above has succeeded.
                    PriraVik.Client.Infrastructure.Paths.WriteNewSettingsPath(Path, "");

                    // Compared as exact strings: Path always ends in a backslash, so a value
                    // differing in case or trailing separator counts as different and takes the
                    // restart branch.
                    String qq = PriraVik.Client.Infrastructure.Paths.ApplicationDataPath;
                    if (qq != Path)
                    {
                        // This message goes out under the title "Error" and the popup is left
                        // open.
                        string msg = "You have elected to move Toolbox to the new installation folder `" + qq + "`.  You may be required to make additional changes after restart if you are using a local database.  A full manual restart of Toolbox is required.";
                        Message dialogMessage = new Message() { Title = "Error", MessageContents = msg };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(dialogMessage);
                    }
                    else
                    {
                        string msg = "A standalone version of Toolbox has been created in `" + Path + "` and a .bat launcher file was created on your desktop.  You may be required to make additional changes if you wish to redirect this version to an alternate module catalog.";
                        Message dialogMessage = new Message() { Title = "Files Copied", MessageContents = msg };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(dialogMessage);
                        this.WindowState = PopupWindowState.Closed;
                        // The state is set to Closed and then straight to Small, so the popup ends
                        // in its Small state.
                        this.WindowState = PopupWindowState.Small;
                    }
                }
                
            }
        }



        #region Commands
        private RelayCommand _WriteCommand;
        public ICommand WriteCommand
        {
            get
            {
                if (_WriteCommand == null)
                {
                    // CanExecute always returns true, so the command can be started again while a
                    // copy is still running; each run gets its own worker and GUID.
                    _WriteCommand = new RelayCommand(param =>
                    {
                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        // The GUID ties the status dialog opened here to the cancel event
                        // published on completion.
                        string processID = Guid.NewGuid().ToString();
                        OpenStatusEvent os = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Installing Software",
                            Title = "Copying Software",
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(os);
                        // An exception thrown in Write ends up in args.Error, which the completion
                        // handler reports to the user.
                        worker.DoWork += (s, args) =>
                        {
                            Write();
                        };
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            // The status dialog is closed on every completion, successful or
                            // failed, before any error is shown.
                            StatusCancel stopper = new StatusCancel() { JobGUID = processID };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(stopper);
                            if (args.Error != null)
                            {
                                Message errorMessage = new Message() { Title = "Error", MessageContents = args.Error.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                            }
                        };
                        worker.RunWorkerAsync();

                    }, param => true);
                }
                return _WriteCommand;
            }

        }

        /// <summary>
        /// Shows a Yes/No dialog on a worker thread through the resolved DialogBoxService;
        /// ExitRestartApplication is published only when the returned status equals OK.
        /// </summary>
        private void Restart()
        {
            string msg = "Changing the installation path of Toolbox requires a full restart.  Upon restart, be prepared to complete the new install wizard if necessary.  Would you like to restart now?";

            DialogBox dialogBox = new DialogBox();
            dialogBox.Title = "Restart?";
            dialogBox.Message = msg;
            dialogBox.Buttons.Yes = true;
            dialogBox.Buttons.No = true;
            DialogBoxStatus status = DialogBoxStatus.NoResponse;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                DialogBoxService dialog = _Container.Resolve<DialogBoxService>();
                status = dialog.Show(dialogBox);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (status == DialogBoxStatus.OK)
                {
                    _EventAggregator.GetEvent<ExitRestartApplication>().Publish("New install path");
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Normalizes DestinationPath to single separators and a trailing backslash. Each catalog's
        /// copy is then located by swapping the SourcePath prefix in its current path, e.g.
        /// "C:\Data\x.xml" becomes "D:\Tb\PriraVik Client\x.xml", and every SourcePath inside it is
        /// rewritten.
        /// </summary>
        private static void ModifyCatalogs(String SourcePath, String DestinationPath)
        {
            DestinationPath = DestinationPath.Replace(@"\\", @"\").Trim();
            if(!DestinationPath.EndsWith(@"\"))DestinationPath += @"\";
            string ModulePath = PriraVik.Client.Infrastructure.Paths.ModuleCatalogPath.Replace(SourcePath, DestinationPath);
            ReplacePathInFile(ModulePath, SourcePath, DestinationPath);

            string ShellCatalogPath = PriraVik.Client.Infrastructure.Paths.SettingsPath.Replace(SourcePath, DestinationPath) + "ShellCatalog.XML";
            ReplacePathInFile(ShellCatalogPath, SourcePath, DestinationPath);

            string CoreLibraryCatalogPath = PriraVik.Client.Infrastructure.Paths.CoreLibraryCatalogPath.Replace(SourcePath, DestinationPath);
            ReplacePathInFile(CoreLibraryCatalogPath, SourcePath, DestinationPath);

            string TempBuildCatalogPath = PriraVik.Client.Infrastructure.Paths.SettingsPath.Replace(SourcePath, DestinationPath) + "TempAssemblies\\Link\\BuildScripts.XML";
            ReplacePathInFile(TempBuildCatalogPath, SourcePath, DestinationPath);

            string HelpCatalogPath = PriraVik.Client.Infrastructure.Paths.HelpCatalogPath.Replace(SourcePath, DestinationPath);
            ReplacePathInFile(HelpCatalogPath, SourcePath, DestinationPath);

        }

        /// <summary>
        /// A missing file is skipped; otherwise every occurrence is replaced, the file is deleted
        /// and rewritten, and its read/write access is adjusted.
        /// </summary>
        private static void ReplacePathInFile(String file, String SourcePath, String DestinationPath)
        {
            if(File.Exists(file))
            {
                string txt = File.ReadAllText(file);
                txt = txt.Replace(SourcePath, DestinationPath);
                File.Delete(file);
                File.WriteAllText(file, txt);
                PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(file);
            }
        }
        /// <summary>
        /// Only the database settings file at the destination root is changed; it must already have
        /// been copied there by CopyAll.
        /// </summary>
        private static void ModifyDatabasePath(String SourcePath, String DestinationPath)
        {
            DestinationPath = DestinationPath.Replace(@"\\", @"\").Trim();
            if (!DestinationPath.EndsWith(@"\")) DestinationPath += @"\";
            String dbPath = DestinationPath + "Settings_ToolboxDatabaseV1.XML";
            if (File.Exists(dbPath))
            {
                System.String txt = File.ReadAllText(dbPath);
                txt = txt.Replace(SourcePath, DestinationPath);
                File.Delete(dbPath);
                File.WriteAllText(dbPath, txt);
                PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(dbPath);
            }
        }

        /// <summary>
        /// The local database server is stopped for the whole copy so that its files are not
        /// locked. The server is started again however the copy ends.
        /// </summary>
        private static void CopyAll(String SourcePath, String DestinationPath)
        {
            PriraVik.Client.Infrastructure.Database.StopLocalDBServer();
            try
            {

                // A missing source returns early, and the server is still started again
                // by the finally block.
                if (!Directory.Exists(SourcePath))
                return;

            //Now Create all of the directories  
            if (!System.IO.Directory.Exists(DestinationPath))
                System.IO.Directory.CreateDirectory(DestinationPath);

            // Folders are created in parallel; Directory.CreateDirectory also creates missing
            // parents, so the order in which these tasks run does not matter.
            Parallel.ForEach(Directory.GetDirectories(SourcePath, "*.*", SearchOption.AllDirectories), dirPath => {
                Directory.CreateDirectory(dirPath.Replace(SourcePath, DestinationPath));
            });

            //Copy all the files, skipping any that already exist  
            Parallel.ForEach(Directory.GetFiles(SourcePath, "*.*", SearchOption.AllDirectories), newPath => {
                // The target is found by string-replacing the source prefix, so SourcePath and the
                // enumerated paths must share the same spelling.
                String destinationPath = newPath.Replace(SourcePath, DestinationPath);
                if (!File.Exists(destinationPath)) File.Copy(newPath, destinationPath);
            });

            // These rewrites read the copied files, so they must run after the copy loops; an
            // exception here still reaches the finally block and then Write's caller.
            ModifyCatalogs(SourcePath, DestinationPath);
            ModifyDatabasePath(SourcePath, DestinationPath);
            }
            finally
            {
                PriraVik.Client.Infrastructure.Database.StartLocalDBServer();
            }
        }


        private RelayCommand _BrowseCommand;
        public ICommand BrowseCommand
        {
            get
            {
                if (_BrowseCommand == null)
                {
                    _BrowseCommand = new RelayCommand(param =>
                    {
                        // The chosen folder goes through the Path setter, which adds the trailing
                        // backslash.
                        string selectedFolder = this.Path;

                        String title = "Select Toolbox Folder";
                        PriraVik.Client.Infrastructure.Services.OpenFolder folder = new PriraVik.Client.Infrastructure.Services.OpenFolder()
                        {
                            Title = title,
                            CreateFolderAllowed = true,
                            RootFolder = Environment.SpecialFolder.MyComputer
                        };
                        IOpenFolderDialogService dbs = _Container.Resolve<IOpenFolderDialogService>();
                        // The dialog service fills the passed object by reference, including
                        // FolderSelected and SelectedFolder.
                        dbs.GetSelectedFolder(ref folder);

                        if (folder.FolderSelected)
                        {
                            selectedFolder = folder.SelectedFolder;
                            Path = selectedFolder;
                            try
                            {
                                // Any failure creating the chosen folder is swallowed; Path keeps
                                // the chosen value regardless.
                                if (!System.IO.Directory.Exists(selectedFolder))
                                {
                                    System.IO.Directory.CreateDirectory(selectedFolder);
                                }
                            }
                            catch (Exception) { }
                        }
                    }, param => true);
                }
                return _BrowseCommand;
            }

        }

        #endregion

        private void WriteFile()
        {
            StringBuilder b = new StringBuilder();
            b.Append(@"del C:\Program Files (x86)\PriraVikToolbox\").Append(Environment.NewLine);
        }
        #endregion
    }

}
