/*
 * Lets the repository builder's view model fill its module, package and help catalogues from a web
 * repository and keep local lists of shells, seed files and packages. Each download or folder
 * import opens a status dialog under a fresh job GUID, does the slow work on a BackgroundWorker,
 * then closes the dialog by publishing a cancel event with that same GUID. When the worker
 * finishes, the completed handler copies the collected items into the bound observable collections
 * and persists them through the Save methods. Adding a shell, seed or package copies its source
 * file into the matching repository folder under a built file name, adds an entry and saves the
 * list. Removing one takes the entry out of its list first, then tries to delete the file. Every
 * command is created lazily on first read and is always enabled.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.RepositoryBuilder.Models;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels {
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel {

        /// <summary>
        /// Replaces the module catalogue (Repository) and the package catalogue (Packages) with the
        /// lists fetched from the given web repository. It saves both only when both fetches
        /// succeed.
        /// </summary>
        private void DownloadModuleList(PriraVik.Client.Infrastructure.ModuleRepository.IWebRepository repository) {
            // The completed handler clears and refills Packages, so the collection must exist
            // before the worker starts.
            if (Packages == null) {
                Packages = new System.Collections.ObjectModel.ObservableCollection<OnlinePackageRepositoryItem>();
            }
            BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // The job GUID ties the status dialog opened here to the cancel event published when
            // the worker ends, so only this dialog closes.
            string processID = Guid.NewGuid().ToString();

            Client.Infrastructure.Events.OpenStatusEvent os = new Client.Infrastructure.Events.OpenStatusEvent {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Downloading Repository",
                Title = "Downloading Repository"
            };
            // AllowCancel is false, so the dialog stays open until the completed handler closes
            // it, even though the worker supports cancellation.
            _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogOpen>().Publish(os);

            // These locals are replaced by whole new lists inside DoWork and read later in
            // RunWorkerCompleted. The empty starting lists are only what the completed handler
            // would see if DoWork never assigned them.
            List<OnlineModule> modules = new List<OnlineModule>();
            List<OnlinePackageRepositoryItem> packages = new List<OnlinePackageRepositoryItem>();

            bw.DoWork += new DoWorkEventHandler(
                    delegate (object s, DoWorkEventArgs args) {
                        // If either fetch throws, the error reaches the completed handler in
                        // args.Error, which shows it and leaves both lists and catalogues as they
                        // were.
                        modules = repository.GetModuleList();
                        // Packages are ordered by name, so the view shows them alphabetically no
                        // matter what order the server returns.
                        packages = repository.GetPackageList().OrderBy(k => k.Name).ToList();
                        foreach (OnlineModule module in modules) {
                            // Each module's versions are sorted newest first. If a module has
                            // versions 1.0, 3.0 and 2.0, the list becomes 3.0, 2.0, 1.0, so the
                            // first entry is the latest.
                            module.Versions = module.Versions.OrderByDescending(k => k.Version).ToList();
                        }
                    });

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object s, RunWorkerCompletedEventArgs args) {
                // The dialog is closed before the error check, so it closes on both success and
                // failure.
                _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });
                if (args.Error != null) {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message(args.Error.Message, "Download Error"));
                    return;
                }

                // The catalogue is cleared and refilled item by item, not replaced, so views bound
                // to the existing collection see the new contents.
                Repository.Clear();
                foreach (OnlineModule module in modules) {
                    Repository.Add(module);
                }
                // The module catalogue is saved before Packages is rebuilt. If the package save
                // fails, the module save has already happened.
                this.SaveRepository();
                Packages.Clear();
                foreach (var pkg in packages) {
                    Packages.Add(pkg);
                }
                this.SavePackages();

            });

            // RunWorkerCompleted is raised on the thread that called RunWorkerAsync when that
            // thread has a synchronization context, such as the UI thread. That is what lets the
            // handler change bound collections.
            bw.RunWorkerAsync(); //run the worker thread
        }
        /// <summary>
        /// Help is cleared before the fetch starts, so the view is empty while downloading; a
        /// failed fetch is shown and the local catalogue is read back.
        /// </summary>
        private void DownloadHelpList(IWebRepository repository) {
            // A missing Help collection is created rather than replaced, so the clear below always
            // has a collection to work on.
            if (this.Help == null) {
                this.Help = new System.Collections.ObjectModel.ObservableCollection<OnlineHelpItem>();
            }
            this.Help.Clear();
            BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            string processID = Guid.NewGuid().ToString();

            Client.Infrastructure.Events.OpenStatusEvent os = new Client.Infrastructure.Events.OpenStatusEvent {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Downloading Repository",
                Title = "Downloading Help Repository"
            };
            // This has the same open and close pattern as the module download, keyed by its own
            // job GUID.
            _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogOpen>().Publish(os);

            List<OnlineHelpItem> helpItems = new List<OnlineHelpItem>();

            bw.DoWork += new DoWorkEventHandler(
                    delegate (object s, DoWorkEventArgs args) {
                        // Only the fetched help list is kept here. Help itself is filled in on the
                        // completed side.
                        helpItems = repository.GetHelpList();
                    });

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object s, RunWorkerCompletedEventArgs args) {
                _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });
                if (args.Error != null) {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message(args.Error.Message, "Download Error"));
                    // After a failed fetch, the local help file is loaded back, because Help was
                    // already emptied before the worker started.
                    LoadHelpFile();
                    return;
                }

                // Help is cleared a second time in case anything was added to it while the worker
                // ran.
                this.Help.Clear();
                foreach (var helpItem in helpItems) {
                    this.Help.Add(helpItem);
                }
                SaveHelp();
                // The module repository is saved again after the help list. Both saves happen only
                // when the help download succeeded.
                this.SaveRepository();
            });

            bw.RunWorkerAsync(); //run the worker thread
        }

        #region Reload, Save, and Download Repository  
        #region Save Repository
        public ICommand SaveRepositoryCommand {
            get {
                if (_SaveRepositoryCommand == null) {
                    // The command is built once and cached in its backing field, so every read of
                    // the property returns the same instance. The always-true predicate keeps it
                    // enabled.
                    _SaveRepositoryCommand = new RelayCommand(param => { this.SaveRepository(); },
                                                                param => true);
                }
                return _SaveRepositoryCommand;
            }
        }
        #endregion

        #region Save Shell
        public ICommand SaveShellRepositoryCommand {
            get {
                if (_SaveShellRepositoryCommand == null) {
                    // Saves the shell list as it stands now. The file copies made by AddShell
                    // already happened when each shell was added.
                    _SaveShellRepositoryCommand = new RelayCommand(param => { this.SaveShells(); },
                                                                param => true);
                }
                return _SaveShellRepositoryCommand;
            }
        }
        #endregion

        #region Load Shells
        public ICommand ReloadShellCommand {
            get {
                if (_ReloadShellCommand == null) {
                    // Reloads the shell list through LoadShells, which replaces what is in memory
                    // with what LoadShells returns.
                    _ReloadShellCommand = new RelayCommand(param => { this.LoadShells(); },
                                                           param => true);
                }
                return _ReloadShellCommand;
            }
        }
        #endregion


        #region Download Shell Repository
        public ICommand DownloadShellRepositoryCommand {
            get {
                if (_DownloadShellRepositoryCommand == null) {
                    _DownloadShellRepositoryCommand = new RelayCommand(param => {
                        // _ActiveRepository is read when the command runs, not when it is created,
                        // so switching the active repository later changes where shells come from.
                        DownloadShellList(_ActiveRepository);
                    },
                       param => true);
                }
                return _DownloadShellRepositoryCommand;
            }
        }
        #endregion

        #region Add New Shell
        public ICommand AddShellCommand {
            get {
                if (_AddShellCommand == null) {
                    // The command passes the three bound shell fields to AddShell. Because
                    // AddShell validates first, nothing is copied when the file, version or date
                    // is rejected.
                    _AddShellCommand = new RelayCommand(param => { AddShell(this.ShellFileName, this.ShellVersion, this.ShellDate); },
                                                                param => true);
                }
                return _AddShellCommand;
            }
        }

        /// <summary>
        /// Copies a shell zip into _ShellPath under a name built from its version and publish date,
        /// appends a ShellRepositoryItem, resets the entry fields and saves the list. It throws
        /// before touching any file if the input fails validation.
        /// </summary>
        private void AddShell(string fileName, string version, DateTime shellDate) {
            // An empty path or a path that does not exist both fail here with the same message.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) {
                throw new Exception("Shell file not found.");
            }

            if (string.IsNullOrEmpty(version)) {
                throw new Exception("Shell version can not be empty.");
            }

            // A publish date earlier than 30 days before now is rejected. Today and future dates
            // pass.
            if (shellDate < DateTime.Now.AddDays(-30)) {
                throw new Exception("Shell date is too old.");
            }

            ShellRepositoryItem si = new ShellRepositoryItem();
            si.PublishDate = shellDate;
            si.ShellVersion = new ModuleVersion(version);
            // This FileName is only temporary; it is overwritten below with the built repository
            // name.
            si.FileName = Path.GetFileName(fileName);

            // The name is "v", then the version text, an underscore, the date as two-digit month,
            // two-digit day and four-digit year, then "Shell.zip". A shell added twice with the
            // same version and date maps to the same name.
            string FileNameOnly = "v" + si.ShellVersion.ToString() + "_" + si.PublishDate.ToString("MMddyyyy") + "Shell.zip";
            if (File.Exists(_ShellPath + FileNameOnly)) {
                // An earlier file with the same built name is removed first, because File.Copy
                // without the overwrite flag throws if the target exists.
                tryDeleteFile(_ShellPath + FileNameOnly);
            }

            File.Copy(fileName, _ShellPath + FileNameOnly);
            si.FileName = FileNameOnly;

            if (this.Shells == null) {
                this.Shells = new System.Collections.ObjectModel.ObservableCollection<ShellRepositoryItem>();
            }

            // The item is added only after the copy, so a failed copy leaves the shell list
            // unchanged.
            this.Shells.Add(si);

            // The entry fields are reset before saving, so the form is cleared even if SaveShells
            // then fails.
            ClearShell();
            SaveShells();
        }
        /// <summary>
        /// Replacing the whole collection raises a change notification for Shells, so bindings
        /// switch to the new collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ShellRepositoryItem> Shells {
            get { return _Shells; }
            set {
                _Shells = value;
                OnPropertyChanged("Shells");
            }
        }
        #endregion

        #region Select Shell File 
        public ICommand SelectShellCommand {
            get {
                if (_SelectShellCommand == null) {
                    // Opening a shell file is handled by ChangeShellFile, which receives the
                    // command parameter.
                    _SelectShellCommand = new RelayCommand(new Action<object>(ChangeShellFile),
                                                                param => true);
                }
                return _SelectShellCommand;
            }
        }
        #endregion

        #region Focus SEED Description
        /// <summary>
        /// Raises a change every time it is set, even to the same value, so the view can move focus
        /// to the seed description field on request.
        /// </summary>
        public bool FocusSEEDDescription {
            get { return _FocusSEEDDescription; }
            set {
                _FocusSEEDDescription = value;
                OnPropertyChanged("FocusSEEDDescription");
            }
        }
        #endregion
        
        #region Select SEED File
        public ICommand SelectSeedCommand {
            get {
                if (_SelectSeedCommand == null) {
                    // Choosing the seed file is handled by ChangeSEEDFile, which receives the
                    // command parameter.
                    _SelectSeedCommand = new RelayCommand(new Action<object>(ChangeSEEDFile),
                                                                param => true);
                }
                return _SelectSeedCommand;
            }
        }
        #endregion

        #region Add SEED
        public ICommand AddSEEDCommand {
            get {
                if (_AddSEEDCommand == null) {
                    _AddSEEDCommand = new RelayCommand(param => {
                        // If the chosen file does not exist, the command does nothing and shows no
                        // message.
                        if (File.Exists(CurrentSeedItem.FileName)) {
                            Client.Infrastructure.ModuleRepository.SeedItem newSeed = new Client.Infrastructure.ModuleRepository.SeedItem();
                            newSeed.Description = CurrentSeedItem.Description;
                            newSeed.PublishDate = CurrentSeedItem.PublishDate;
                            newSeed.SeedID = CurrentSeedItem.SeedID;
                            // Fields are copied into a new SeedItem, so later edits to
                            // CurrentSeedItem do not change the entry stored in Seeds.
                            newSeed.Required = CurrentSeedItem.Requried;

                            // A seed without a publish date gets the current time. This also gives
                            // the file name below its time stamp.
                            if (newSeed.PublishDate == null) {
                                newSeed.PublishDate = DateTime.Now;
                            }

                            // The stored name is "SEED_", the publish date and time as
                            // MMddyyyyhhmmss (hh is the 12-hour clock), an underscore, the
                            // source's base name, then ".ZIP". A source named base.zip becomes
                            // SEED_<stamp>_base.ZIP.
                            newSeed.FileName = "SEED_" + newSeed.PublishDate.Value.ToString("MMddyyyyhhmmss") + "_" + Path.GetFileNameWithoutExtension(CurrentSeedItem.FileName) + ".ZIP";
                            // No existing target is deleted first, so copying to a name that
                            // already exists throws and the seed is not added.
                            File.Copy(CurrentSeedItem.FileName, _SEEDPath + newSeed.FileName);
                            this.Seeds.Add(newSeed);
                            // The list is saved before the form is cleared. A failing save leaves
                            // the entered values in place.
                            this.SaveSEEDList();
                            ClearSeedItem();
                        }

                    },
                                                                param => true);
                }
                return _AddSEEDCommand;
            }
        }
        #endregion

        public ICommand ClearShellCommand {
            get {
                if (_ClearShellCommand == null) {
                    // Clears the shell entry fields without saving anything.
                    _ClearShellCommand = new RelayCommand(param => { ClearShell(); },
                                                                param => true);
                }
                return _ClearShellCommand;
            }
        }

        /// <summary>
        /// This is the version text typed for a new shell. AddShell rejects it when empty and
        /// otherwise parses it into a ModuleVersion.
        /// </summary>
        public string ShellVersion {
            get { return _ShellVersion; }
            set {
                _ShellVersion = value;
                OnPropertyChanged("ShellVersion");
            }
        }

        /// <summary>
        /// This is the full path of the source shell file. AddShell checks that it exists and
        /// copies from it.
        /// </summary>
        public string ShellFileName {
            get { return _ShellFileName; }
            set {
                _ShellFileName = value;
                OnPropertyChanged("ShellFileName");
            }
        }

        /// <summary>
        /// This is the shell's publish date. AddShell rejects dates more than 30 days in the past
        /// and puts the date into the stored file name.
        /// </summary>
        public DateTime ShellDate {
            get { return _ShellDate; }
            set {
                _ShellDate = value;
                OnPropertyChanged("ShellDate");
            }
        }

        /// <summary>
        /// Resets the shell form to an empty version, empty file name and today's date, ready for
        /// the next entry.
        /// </summary>
        private void ClearShell() {
            // Setting FocusShellFile to false first means the later true assignment is always a
            // change of value, even when it was already true.
            FocusShellFile = false;
            ShellVersion = "";
            ShellDate = DateTime.Now;
            ShellFileName = "";
            FocusShellFile = true;
        }

        #region Reload Server Repository
        public ICommand ReloadCommand {
            get {
                if (_ReloadCommand == null) {
                    // Runs LoadRepository, which replaces the module catalogue in memory with what
                    // LoadRepository reads.
                    _ReloadCommand = new RelayCommand(param => { this.LoadRepository(); },
                                                                param => true);
                }
                return _ReloadCommand;
            }
        }
        #endregion

        /// <summary>
        /// Asks the user for a repository path and stores it under the given settings key. It then
        /// reloads paths through LoadPath.
        /// </summary>
        private void SetSettingsPath(string title, string key) {
            title = "Select " + title + " Repository Path";
            Client.Infrastructure.Settings.SettingsImplementationLevel sl = Client.Infrastructure.Settings.SettingsImplementationLevel.Global;
            string SettingsCategoryId = "";

            // If the container returns no settings context, the method falls back to machine-level
            // settings keyed by this computer's name.
            ISettingsContext ISettingsContext = _Container.Resolve<ISettingsContext>();
            if (ISettingsContext == null) {
                sl = Client.Infrastructure.Settings.SettingsImplementationLevel.Machine;
                SettingsCategoryId = Environment.MachineName;
            } else {
                sl = ISettingsContext.ImplementationLevel;
                // The category id follows the context's level: the machine name for Machine, the
                // user name for User, and empty for any other level.
                if (ISettingsContext.ImplementationLevel == Client.Infrastructure.Settings.SettingsImplementationLevel.Machine) {
                    SettingsCategoryId = ISettingsContext.MachineName;
                } else if (ISettingsContext.ImplementationLevel == Client.Infrastructure.Settings.SettingsImplementationLevel.User) {
                    SettingsCategoryId = ISettingsContext.UserName;
                }
            }

            // The named "Repository Settings" collection is loaded at the level and category
            // chosen above. If it resolves to null, nothing is asked or saved.
            ISettingsCollection SettingsCollection = _Container.Resolve<ISettingsCollection>("Repository Settings");
            if (SettingsCollection != null) {
                SettingsCollection.Load(sl, SettingsCategoryId);
                string path = SetPath(title);
                // Single throws unless exactly one setting has this key, so the key must already
                // exist once in the loaded collection.
                SettingsCollection.Values.Single(k => k.Key == key).Value = path;
                // The values are saved at Global level with an empty category, whatever level they
                // were loaded from.
                SettingsCollection.Save(Client.Infrastructure.Settings.SettingsImplementationLevel.Global, "");
                LoadPath("");
            }
        }
        #endregion

        #region Add Packages
        #region New Import Package

        /// <summary>
        /// Current Item
        /// </summary>
        public PackageItem NewPackage {
            get { return _NewPackage; }
            set {
                _NewPackage = value;
                OnPropertyChanged("NewPackage");
            }
        }
        #endregion


        /// <summary>
        /// Raises a change every time it is set, so the view can move focus to the import package
        /// name field.
        /// </summary>
        public bool FocusImportPackageName {
            get { return _FocusImportPackageName; }
            set {
                _FocusImportPackageName = value;
                OnPropertyChanged("FocusImportPackageName");
            }
        }

        #region Import Selected Package Folder 
        public ICommand ImportPackageFolderCommand {
            get {
                if (_ImportPackageFolderCommand == null) {
                    // Choosing the folder to import is handled by ClickImportPackages, which
                    // receives the command parameter.
                    _ImportPackageFolderCommand = new RelayCommand(new Action<object>(ClickImportPackages),
                                                                param => true);
                }
                return _ImportPackageFolderCommand;
            }
        }
        /// <summary>
        /// Allow us to import a entire folder of packages that are already zipped
        /// </summary>
        /// <param name="folder">Folder name to load packages from</param>
        private void ImportPackagesFolder(string folder) {
            // Imports every zip under a folder, including its subfolders, on a worker thread. The
            // new catalogue entries are added to Packages once the worker completes.
            BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            string processID = Guid.NewGuid().ToString();

            Client.Infrastructure.Events.OpenStatusEvent os = new Client.Infrastructure.Events.OpenStatusEvent {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Importing Packages",
                Title = "Importing Packages"
            };
            _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogOpen>().Publish(os);

            // ImportPackageFolder fills this list through its ref parameter. The completed handler
            // then appends its items to Packages.
            List<OnlinePackageRepositoryItem> pkgs = new List<OnlinePackageRepositoryItem>();

            bw.DoWork += new DoWorkEventHandler(
                    delegate (object s, DoWorkEventArgs args) {
                        string errors = "";
                        // The error text collected here stays inside the worker. Each failing file
                        // is also reported by its own error event.
                        ImportPackageFolder(folder, processID, ref errors, ref pkgs);
                        SavePackages();
                    });

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object s, RunWorkerCompletedEventArgs args) {

                // Items are appended, not merged, so a package already in Packages gets a second
                // entry with the same name. LoadPackages then reloads the catalogue from what was
                // just saved.
                foreach (OnlinePackageRepositoryItem pkg in pkgs) {
                    Packages.Add(pkg);
                }
                SavePackages();
                LoadPackages();
                // Here the dialog is closed only after the catalogue has been saved and reloaded,
                // which is the reverse of the order used by the downloads.
                _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });

            });

            bw.RunWorkerAsync(); //run the worker thread


        }
        /// <summary>
        /// Recurse through the folders to find the zipped packages
        /// </summary>
        /// <param name="folderName">Folder name to import</param>
        private void ImportPackageFolder(string folderName, string GUID, ref string Errors, ref List<OnlinePackageRepositoryItem> packages) {
            // Searches depth-first: zips directly in this folder are processed first, then each
            // subfolder in turn.
            foreach (string s in Directory.GetFiles(folderName)) {
                // The extension check ignores case, so .zip and .ZIP are both imported. Other
                // files are skipped without any message.
                if (s.ToUpper().EndsWith(".ZIP")) {
                    string namemeOnly = Path.GetFileNameWithoutExtension(s);
                    // The dialog's text shows the name of the zip being imported, using the job
                    // GUID of the dialog opened by the caller.
                    _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogUpdate>().Publish(new Client.Infrastructure.Events.StatusUpdateMessage() { JobGUID = GUID, Message = "Importing: " + namemeOnly });
                    PackageItem pi = ReadPackageItem(s);
                    // FileName is set to the source zip's full path, so the existence check and
                    // copy below use the original file.
                    pi.FileName = s;

                    //We do this to preserve the update IDS 
                    OnlinePackageRepositoryItem oldItem = Packages.FirstOrDefault(k => k.Name == pi.Name);
                    // A package already in the catalogue keeps its update ID when it is
                    // re-imported. Otherwise a package imported earlier in this same run reuses
                    // its ID, and only a name seen nowhere gets a new GUID.
                    if (oldItem != null && oldItem.UpdateID != null) {
                        pi.UpdateID = oldItem.UpdateID;
                    } else {
                        OnlinePackageRepositoryItem item = packages.FirstOrDefault(k => k.Name == pi.Name);
                        if (item == null || item.UpdateID == null || item.UpdateID == "") {
                            pi.UpdateID = Guid.NewGuid().ToString();
                        } else {
                            pi.UpdateID = item.UpdateID;
                        }
                    }

                    string errs = "";

                    if (!File.Exists(pi.FileName)) {
                        errs += "Import file does not exist;";
                    }
                    // Problems are gathered into one semicolon-separated message, so a file with
                    // several missing fields reports them all at once.
                    if (pi.FolderName == null || pi.FolderName == "") {
                        errs += "Folder name is empty;";
                    }
                    if (pi.Name == null || pi.Name == "") {
                        errs += "Package name is empty;";
                    }
                    if (pi.PackageID == null || pi.PackageID == "") {
                        errs += "Package ID is empty;";
                    }
                    if (pi.UpdateID == null || pi.UpdateID == "") {
                        errs += "Update ID is empty;";
                    }
                    if (errs.Length > 0) {
                        Errors = Errors + "Import error `" + s + "` " + errs;
                        Client.Infrastructure.Events.DisplayErrorPayload error = new Client.Infrastructure.Events.DisplayErrorPayload() { ErrorTitle = "Package Error", Message = errs };
                        _EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayErrorEvent>().Publish(error);
                        // The return stops this folder's remaining zips and its subfolders. The
                        // caller's loop still goes on with its sibling folders.
                        return;
                    }

                    // Each package goes into a subfolder of _Path named by its FolderName, which
                    // is created if missing.
                    string path = _Path + pi.FolderName + "\\";
                    if (!Directory.Exists(path)) {
                        Directory.CreateDirectory(path);
                    }
                    string FileNameOnly = Path.GetFileNameWithoutExtension(pi.FileName);
                    // A version suffix is added unless the name already contains "_Ver".
                    // Widget.zip with version 2.1 becomes Widget_Ver2.1.zip, while
                    // Widget_Ver2.0.zip keeps its name.
                    if (!FileNameOnly.Contains("_Ver")) {
                        FileNameOnly = FileNameOnly + "_Ver" + pi.Version;
                    }

                    FileNameOnly = FileNameOnly + Path.GetExtension(pi.FileName);

                    // A file already there with the built name is replaced, so re-importing the
                    // same name and version overwrites it.
                    if (File.Exists(path + FileNameOnly)) {
                        File.Delete(path + FileNameOnly);
                    }

                    File.Copy(pi.FileName, path + FileNameOnly);
                    OnlinePackageRepositoryItem newItem = new OnlinePackageRepositoryItem() {
                        FileName = FileNameOnly,
                        FolderName = pi.FolderName,
                        Name = pi.Name,
                        UpdateID = pi.UpdateID,
                        PackageID = pi.PackageID,
                        Version = new ModuleVersion(pi.Version),
                    };
                    // The entry records only the built file name, not the full path. Later code
                    // joins it with _Path and FolderName.
                    packages.Add(newItem);


                }
            }
            foreach (string f in Directory.GetDirectories(folderName)) {
                ImportPackageFolder(f, GUID, ref Errors, ref packages);
            }
        }
        #endregion

        #region Remove SEED Command 
        public ICommand RemoveSeedCommand {
            get {
                if (_RemoveSeeCommand == null) {
                    _RemoveSeeCommand = new RelayCommand(param => {
                        if (param is Client.Infrastructure.ModuleRepository.SeedItem) {
                            Client.Infrastructure.ModuleRepository.SeedItem seed = (Client.Infrastructure.ModuleRepository.SeedItem)param;
                            // The seed is taken out of the list before the file is deleted. A
                            // failed delete is ignored, and the shorter list is still saved.
                            this.Seeds.Remove(seed);
                            try {
                                if (File.Exists(_SEEDPath + seed.FileName)) {
                                    File.Delete(_SEEDPath + seed.FileName);
                                }
                            } catch (Exception ex) {
                            }
                            this.SaveSEEDList();

                        }

                    },
                                                                param => true);
                }
                return _RemoveSeeCommand;
            }
        }
        #endregion

        #region Remove Package Command 
        public ICommand RemovePackageCommand {
            get {
                if (_RemovePackageCommand == null) {
                    _RemovePackageCommand = new RelayCommand(param => {
                        if (param is OnlinePackageRepositoryItem) {
                            OnlinePackageRepositoryItem pkg = (OnlinePackageRepositoryItem)param;
                            // The entry is removed from the catalogue first, so the package
                            // disappears from the list even if its file cannot be deleted.
                            this.Packages.Remove(pkg);
                            string path = _Path + "\\" + pkg.FolderName + "\\";
                            try {
                                if (File.Exists(path + pkg.FileName)) {
                                    File.Delete(path + pkg.FileName);
                                }
                                //need to remove empty folders
                                if (Directory.GetFiles(path).Count() < 1) {
                                    Directory.Delete(path);
                                }
                            } catch (Exception ex) {
                            }
                            // The catalogue is saved in every case, whether or not the file
                            // operations succeeded.
                            this.SavePackages();
                        }

                    },
                                                                param => true);
                }
                return _RemovePackageCommand;
            }
        }
        #endregion

        #region Remove Shell Item Command 
        public ICommand RemoveShellItemCommand {
            get {
                if (_RemoveShellItemCommand == null) {
                    _RemoveShellItemCommand = new RelayCommand(param => {
                        if (param != null && param is ShellRepositoryItem) {
                            ShellRepositoryItem seed = (ShellRepositoryItem)param;
                            // Only the list entry is removed and saved. The shell zip copied into
                            // _ShellPath is left on disk.
                            this.Shells.Remove(seed);
                            SaveShells();
                        }

                    },
                                                                param => true);
                }
                return _RemoveShellItemCommand;
            }
        }
        #endregion


        /// <summary>
        /// Add a package into the repository - import or explicity
        /// </summary>
        private OnlinePackageRepositoryItem AddPackage(PackageItem package) {

            // Unlike the folder import, every problem found here ends with a newline. The combined
            // text is thrown as one exception before any file is copied.
            string errs = "";

            if (!File.Exists(package.FileName)) {
                errs += "Import file does not exist.\n";
            }
            if (package.FolderName == null || package.FolderName == "") {
                errs += "Folder name is empty.\n";
            }
            if (package.Name == null || package.Name == "") {
                errs += "Package name is empty.\n";
            }
            if (package.PackageID == null || package.PackageID == "") {
                errs += "Package ID is empty.\n";
            }
            if (package.UpdateID == null || package.UpdateID == "") {
                errs += "Update ID is empty\n";
            }
            if (errs.Length > 0) {
                throw new Exception(errs);
            }
            string path = _Path + package.FolderName + "\\";
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            // This builds the file name the same way the folder import does, adding "_Ver" and the
            // version unless the name already has it.
            string FileNameOnly = Path.GetFileNameWithoutExtension(package.FileName);
            if (!FileNameOnly.Contains("_Ver")) {
                FileNameOnly = FileNameOnly + "_Ver" + package.Version;
            }

            FileNameOnly = FileNameOnly + Path.GetExtension(package.FileName);

            if (File.Exists(path + FileNameOnly)) {
                File.Delete(path + FileNameOnly);
            }

            // The repository copy replaces any earlier file with the same built name, removed just
            // above.
            File.Copy(package.FileName, path + FileNameOnly);
            OnlinePackageRepositoryItem newItem = new OnlinePackageRepositoryItem() {
                FileName = FileNameOnly,
                FolderName = package.FolderName,
                Name = package.Name,
                UpdateID = package.UpdateID,
                PackageID = package.PackageID,
                Version = new ModuleVersion(package.Version),
            };
            // The entry is added and saved, then LoadPackages reloads the catalogue. After that
            // the import form is cleared.
            Packages.Add(newItem);
            SavePackages();
            LoadPackages();
            ClearImportPackage();
            return newItem;
        }
        #region Add packages
        #region Add Individual Import Package 

        public ICommand AddImportPackageCommand {
            get {
                if (_AddImportPackageCommand == null) {
                    // The command adds whatever CurrentImportPackage holds at the moment it runs.
                    // AddPackage's validation throws if a required field is missing.
                    _AddImportPackageCommand = new RelayCommand(param => { AddPackage(this.CurrentImportPackage); },
                                                                param => true);
                }
                return _AddImportPackageCommand;
            }
        }
        #endregion

        #region Generate Import Update ID Command 
        public ICommand GenerateImportUpdateIDCommand {
            get {
                if (_GenerateImportUpdateIDCommand == null) {
                    _GenerateImportUpdateIDCommand = new RelayCommand(param => {
                        if (this.CurrentImportPackage != null) {
                            // A new GUID replaces any update ID already on the package being
                            // imported. With no current package, nothing happens.
                            this.CurrentImportPackage.UpdateID = Guid.NewGuid().ToString();
                        }
                    }

                    ,
                                                                param => true);
                }
                return _GenerateImportUpdateIDCommand;
            }
        }
        #endregion

        #region Generate Import Package ID Command 
        public ICommand GenerateImportPackageIDCommand {
            get {
                if (_GenerateImportPackageIDCommand == null) {
                    _GenerateImportPackageIDCommand = new RelayCommand(param => {
                        if (this.CurrentImportPackage != null) {
                            // A new GUID replaces the current import package's ID. The folder
                            // import takes its package IDs from the zip and never generates them.
                            this.CurrentImportPackage.PackageID = Guid.NewGuid().ToString();
                        }
                    },
                                                                param => true);
                }
                return _GenerateImportPackageIDCommand;
            }
        }
        #endregion


        #endregion
        #endregion

    }


}
