/*
 * Backs the repository builder screen: it selects and loads a module repository, downloads its
 * catalogs, and lets the user add core libraries, images and help files. Those files are copied
 * into local storage folders and recorded in observable collections. Loading a repository looks it
 * up by its unique ID or falls back to an HTTP repository, clears every entry form, downloads all
 * lists and then reloads the local views. The EULA catalog is kept on disk at _EULACatalogPath as
 * an XML-serialized List<EulaItem>; LoadEULAs reads it and SaveEULAs rewrites it after a
 * background download. Adding an item whose ID already exists asks for confirmation on a
 * BackgroundWorker and, on Yes, removes the old entries and their files before adding the new one.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region Methods
        /// <summary>
        /// Resets every entry form and the shown repository name before asking for a new
        /// repository, so nothing from the previous repository stays visible while the popup is
        /// open.
        /// </summary>
        private void DisplaySelectRepository()
        {
            ClearAddModule();
            ClearAddPackage();
            ClearShell();
            ClearSeedItem();
            ClearLibrary();
            ClearEULA();
            ClearHelpFile();
            RepositoryName = "Not Selected.";
            // The popup view model comes from the Unity container and is handed to whatever
            // listens for OpenPopupWindow; this method does not wait for a selection.
            SelectRepositoryPopupViewModel selectRepository = _Container.Resolve<SelectRepositoryPopupViewModel>();
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(selectRepository);
        }
        #endregion
    }
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region Commands

        /// <summary>
        /// Created on first read and cached in _QuickCheckInCommand; its can-execute predicate
        /// returns true, so the command is always enabled.
        /// </summary>
        public ICommand QuickCheckInCommand
        {
            get
            {
                if (_QuickCheckInCommand == null)
                {
                    _QuickCheckInCommand = new RelayCommand(param => QuickCheckIn(),
                        param => true);
                }
                return (_QuickCheckInCommand);
            }
        }

        #endregion
        #region Command Methods

        /// <summary>
        /// Asks for a folder through the dialog service resolved from the container; folder
        /// creation is allowed and browsing starts at My Computer.
        /// </summary>
        private void QuickCheckIn()
        {
            IOpenFolderDialogService folderDialogService = _Container.Resolve<IOpenFolderDialogService>();

            string title = "Select Clean Assembly Folder";
            OpenFolder openFolder = new()
            {
                Title = title,
                CreateFolderAllowed = true,
                RootFolder = Environment.SpecialFolder.MyComputer
            };

            // OpenFolder is passed by reference so the service can fill in FolderSelected and
            // SelectedFolder; when FolderSelected stays false nothing further happens.
            folderDialogService.GetSelectedFolder(ref openFolder);
            if (openFolder.FolderSelected)
            {
                string path = openFolder.SelectedFolder;



            }

        }
        #endregion
    }
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region Commands

        /// <summary>
        /// Same lazy pattern as the other commands: one RelayCommand cached in the backing field,
        /// always executable, running DisplaySelectRepository.
        /// </summary>
        public ICommand SelectRepositoryCommand
        {
            get
            {
                if (_SelectRepositoryCommand == null)
                {
                    _SelectRepositoryCommand = new RelayCommand(param => DisplaySelectRepository(),
                        param => true);
                }
                return (_SelectRepositoryCommand);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Text shown for the current repository: DisplaySelectRepository sets a placeholder and
        /// LoadRepository sets the repository description. The setter raises PropertyChanged on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        public string RepositoryName
        {
            get { return _RepositoryName; }
            set
            {
                _RepositoryName = value;
                OnPropertyChanged("RepositoryName");
            }
        }

        #endregion
    }
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region Private Methods

        private void CleanRepositoryFolder(string folder)
        {
            folder = folder.Trim();
            if (folder.Length == 0) return;
        }
        /// <summary>
        /// Makes the given setting item the active repository and rebuilds every view from it. A
        /// null item returns before anything is changed.
        /// </summary>
        private void LoadRepository(PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem repository)
        {
            if (repository is null) return;

            // Any exception from the lookup by UniqueID falls back to a new HTTP repository built
            // from the item's description and module path, so loading goes on even when
            // ActiveModuleRepository cannot resolve the ID.
            try
            {
                _ActiveRepository = ActiveModuleRepository.GetRepository(_Container, repository.UniqueID);
            }
            catch (Exception)
            {
                HTTPRepository repo = new(_EventAggregator, _Container, _Logger);
                repo.SetRepositorySettings(new PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem
                {
                    Description = repository.Description,
                    ModulePath = repository.ModulePath,
                    ProviderName = "HTTP"
                });
                _ActiveRepository = repo;
            }

            RepositoryName = repository.Description;

            // Forms are cleared after _ActiveRepository is set and before the downloads start, so
            // no half-entered item from the previous repository is added to the new one.
            ClearAddModule();
            ClearAddPackage();
            ClearShell();
            ClearSeedItem();
            ClearLibrary();
            ClearEULA();
            ClearHelpFile();

            // DownloadAll may purge and recreate the catalog folders and starts the list
            // downloads. DownloadEULAs runs on a background worker, so the Load calls below read
            // whatever is on disk at that moment, and the EULA list is replaced again when its
            // download completes.
            DownloadAll();

            LoadPackages();
            LoadShells();
            LoadRepository();
            LoadSEEDs();
            LoadHelpFile();
            LoadImageFile();
            LoadEULAs();
        }
        /// <summary>
        /// Refreshes the module list and the add-module form, then selects the first module whose
        /// ModuleID equals id; if none matches, SelectedRepositoryItem is left as it is.
        /// </summary>
        private void SelectAndLoadParent(string id)
        {
            LoadRepository();

            ClearAddModule();

            if (Repository.Count(k => k.ModuleID == id) > 0)
            {
                SelectedRepositoryItem = Repository.FirstOrDefault(k => k.ModuleID == id);
            }
        }
        /// <summary>
        /// Rebuilds EULAs from the XML catalog at _EULACatalogPath, oldest PublishDate first. A
        /// missing file leaves an empty collection, and a deserialization error is swallowed before
        /// any item is added, leaving it empty as well.
        /// </summary>
        private void LoadEULAs()
        {
            EULAs = [];
            if (File.Exists(_EULACatalogPath))
            {
                List<EulaItem> eulaItems = [];
                // The serializer is built for List<EulaItem>, the same type SaveEULAs writes, so
                // the file round-trips between the two methods; the empty list only supplies that
                // type.
                XmlSerializer serializer = new(eulaItems.GetType());
                using StreamReader reader = new(_EULACatalogPath);
                {
                    try
                    {
                        List<EulaItem> list = (List<EulaItem>)serializer.Deserialize(reader);

                        IOrderedEnumerable<EulaItem> sortedList = list.OrderBy(k => k.PublishDate);
                        foreach (EulaItem item in sortedList)
                        {
                            EULAs.Add(item);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Replaces the EULA list with the one from the repository. GetEULAList runs on a
        /// BackgroundWorker while a status dialog keyed by a fresh GUID is shown; the completion
        /// handler closes that dialog and then updates EULAs and the catalog file.
        /// </summary>
        private void DownloadEULAs(IWebRepository repository)
        {
            // The list is emptied right away, so until the worker finishes the view shows no
            // EULAs.
            if (EULAs is null) EULAs = [];
            EULAs.Clear();

            BackgroundWorker worker = new()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            // The same job ID is published with StatusDialogOpen here and with
            // StatusDialogCanceled on completion, which is how the dialog being closed is matched
            // to this download.
            var processID = Guid.NewGuid().ToString();

            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Downloading Repository",
                Title = "Downloading EULAs Repository"
            });

            // items and downloadFailed are captured by both handlers: DoWork writes them and
            // RunWorkerCompleted reads them after the work has finished.
            List<EulaItem> items = [];
            bool downloadFailed = false;

            worker.DoWork += (s, args) =>
            {

                try
                {
                    // An exception from the repository sets downloadFailed instead of escaping, so
                    // a failed call reaches the completion handler through the flag rather than
                    // through the event arguments.
                    items = repository.GetEULAList();
                }
                catch (Exception) { downloadFailed = true; }
            };
            // BackgroundWorker raises this on the starting thread when that thread has a
            // synchronization context, such as the WPF dispatcher, which lets the handler update
            // EULAs and publish UI events.
            worker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                {
                    JobGUID = processID
                });

                // On failure the catalog file has not been touched, so reloading it restores the
                // list that was cleared when the download started.
                if (downloadFailed)
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message()
                    {
                        Title = "EULA Download Error",
                        MessageContents = "The EULA list could not be downloaded. The local catalog was left unchanged."
                    });
                    LoadEULAs();
                    return;
                }

                // Cleared again because LoadEULAs, called by LoadRepository after DownloadAll, may
                // have filled the collection from disk while the download was running.
                EULAs.Clear();
                foreach (EulaItem item in items.OrderBy(k => k.PublishDate))
                {
                    EULAs.Add(item);
                }

                // Persisting straight after the update makes the next LoadEULAs return the
                // downloaded list.
                SaveEULAs();

            };

            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Writes the current EULAs collection to _EULACatalogPath as an XML List&lt;EulaItem&gt;,
        /// replacing any existing file. The snapshot taken by ToList is what gets written, and the
        /// writer is disposed, flushing the file, when the method returns.
        /// </summary>
        private void SaveEULAs()
        {
            if (File.Exists(_EULACatalogPath))
            {
                File.Delete(_EULACatalogPath);
            }

            List<EulaItem> eulas = [];
            XmlSerializer serializer = new(eulas.GetType());
            using StreamWriter writer = new(_EULACatalogPath);
            serializer.Serialize(writer, EULAs.ToList());
        }
        #endregion
    }
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region Commands

        /// <summary>
        /// Discards unsaved changes to EULAs by rereading the catalog file.
        /// </summary>
        public ICommand ReloadEULACommand
        {
            get
            {
                if (_ReloadEULACommand is null)
                {
                    _ReloadEULACommand = new RelayCommand(param => LoadEULAs(),
                        param => true);
                }
                return (_ReloadEULACommand);
            }
        }

        /// <summary>
        /// Writes the in-memory EULA list to the local catalog file; nothing is sent to the
        /// repository here.
        /// </summary>
        public ICommand SaveEULARepositoryCommand
        {
            get
            {
                if (_SaveEULARepositoryCommand is null)
                {
                    _SaveEULARepositoryCommand = new RelayCommand(param => SaveEULAs(),
                        param => true);
                }
                return (_SaveEULARepositoryCommand);
            }
        }
        #endregion
    }
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region Private Methods

        /// <summary>
        /// Refreshes every catalog list from _ActiveRepository, so that field has to be set first,
        /// as LoadRepository does.
        /// </summary>
        private void DownloadAll()
        {
            // The message box is modal. When the catalog folder already exists, Yes deletes it,
            // recreates the folder structure and records a new update time; No keeps the existing
            // files and goes straight to the downloads.
            if (Directory.Exists(RootCatalogPath))
            {
                if ((System.Windows.MessageBox.Show("The catalog path exists.  For non-production loads we recommend purging this folder.  Can we purge this folder?", "Purge Folder", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes))
                {
                    tryDeleteFolder(RootCatalogPath);
                    MakeFolders();
                    SaveUpdateTime();
                }
            }
            // Downloads are started in this order; DownloadEULAs returns as soon as its worker
            // starts, so its results arrive after this method returns.
            DownloadShellList(_ActiveRepository);
            DownloadDatabaseSeedList(_ActiveRepository);
            DownloadModuleList(_ActiveRepository);
            DownloadHelpList(_ActiveRepository);
            DownloadImageList(_ActiveRepository);
            DownloadCoreLibraryList(_ActiveRepository);
            DownloadEULAs(_ActiveRepository);
        }
        #endregion
    }
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        #region Private Clears

        /// <summary>
        /// Starts a fresh help entry. Focus is set false before the new item and true after, so the
        /// flag changes from false to true on each call and a view reacting to that change
        /// refocuses the file name field even if the flag was already true.
        /// </summary>
        private void ClearHelpFile()
        {
            FocusHelpFileName = false;
            CurrentHelpFile = new();
            FocusHelpFileName = true;
        }
        /// <summary>
        /// Bound by the view to focus the EULA file field; the setter notifies on every assignment,
        /// which the false-then-true toggle in ClearEULA relies on.
        /// </summary>
        public bool FocusEulaFileName
        {
            get { return _FocusEulaFileName; }
            set
            {
                _FocusEulaFileName = value;
                OnPropertyChanged("FocusEulaFileName");
            }
        }
        public Models.EulaItem CurrentEULA
        {
            get { return _CurrentEULA; }
            set
            {
                _CurrentEULA = value;
                OnPropertyChanged("CurrentEULA");
            }
        }
        /// <summary>
        /// Same reset pattern as ClearHelpFile, applied to CurrentEULA and FocusEulaFileName.
        /// </summary>
        private void ClearEULA()
        {
            FocusEulaFileName = false;
            CurrentEULA = new();
            FocusEulaFileName = true;
        }
        public bool FocusHelpFileName
        {
            get { return _FocusHelpFileName; }
            set
            {
                _FocusHelpFileName = value;
                OnPropertyChanged("FocusHelpFileName");
            }
        }
        public HelpFile CurrentHelpFile
        {
            get { return _CurrentHelpFile; }
            set
            {
                _CurrentHelpFile = value;
                OnPropertyChanged("CurrentHelpFile");
            }
        }
        public Models.ImageItem CurrentImageItem
        {
            get { return _CurrentImageItem; }
            set
            {
                _CurrentImageItem = value;
                OnPropertyChanged("CurrentImageItem");
            }
        }
        public Models.CoreLibrary CurrentLibrary
        {
            get { return _CurrentLibrary; }
            set
            {
                _CurrentLibrary = value;
                OnPropertyChanged("CurrentLibrary");
            }
        }
        public bool FocusLibraryFile
        {
            get { return _FocusLibraryFile; }
            set
            {
                _FocusLibraryFile = value;
                OnPropertyChanged("FocusLibraryFile");
            }
        }
        #endregion

        #region CoreLibrary Commands
        /// <summary>
        /// Exposed as ClearCoreCommand but cached in _ClearLibraryCommand; it resets the library
        /// form without touching CoreLibrary.
        /// </summary>
        public ICommand ClearCoreCommand
        {
            get
            {
                if (_ClearLibraryCommand == null)
                {
                    _ClearLibraryCommand = new RelayCommand(param => ClearLibrary(),
                        param => true);
                }
                return (_ClearLibraryCommand);
            }
        }
        /// <summary>
        /// Replaces CurrentLibrary with a new item and toggles FocusLibraryFile so the file field
        /// regains focus.
        /// </summary>
        private void ClearLibrary()
        {
            FocusLibraryFile = false;
            CurrentLibrary = new();
            FocusLibraryFile = true;
        }
        #endregion
        #region CoreLibrary Commands

        /// <summary>
        /// Validates CurrentLibrary, then adds it to CoreLibrary. An existing entry with the same
        /// ItemUniqueID leads to an overwrite question; otherwise the library is added at once.
        /// </summary>
        public ICommand AddCoreCommand
        {
            get
            {
                if (_AddLibraryCommand == null)
                {
                    _AddLibraryCommand = new RelayCommand(param =>
                    {
                        // Validate yields an empty string for a valid item; any other text is
                        // shown as the error message and nothing is added.
                        var validate = CurrentLibrary.Validate;
                        if (validate.Length > 0)
                        {
                            var msg = new Message()
                            {
                                Title = "Library Error",
                                MessageContents = validate
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            return;
                        }

                        // Duplicates are detected by ItemUniqueID alone, so a different file or
                        // version that shares the ID still counts as an overwrite.
                        if (CoreLibrary.Count(k => k.ItemUniqueID == CurrentLibrary.ItemUniqueID) > 0)
                        {
                            var dialogBox = new DialogBox()
                            {
                                Title = "Overwrite?",
                                Message = "Adding the selected library file will override an existing version.  Do you wish to continue?"
                            };
                            dialogBox.Buttons.Yes = true;
                            dialogBox.Buttons.No = true;

                            // status is captured by both handlers: the dialog result is written in
                            // DoWork and read in RunWorkerCompleted.
                            DialogBoxStatus status = DialogBoxStatus.None;

                            BackgroundWorker worker = new()
                            {
                                WorkerReportsProgress = true,
                                WorkerSupportsCancellation = false
                            };
                            worker.DoWork += (s, args) =>
                            {
                                // The dialog is shown inside DoWork, and the removal and add run
                                // only in the completion handler, so CoreLibrary changes only
                                // after the user has answered.
                                var service = _Container.Resolve<DialogBoxService>();
                                status = service.Show(dialogBox);
                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status == DialogBoxStatus.YesButton)
                                {
                                    // Every entry with the matching ID is removed, not just the
                                    // first, and ToList copies them beforehand so CoreLibrary is
                                    // not modified while it is being enumerated.
                                    var seedItems = CoreLibrary.Where(k => k.ItemUniqueID == CurrentLibrary.ItemUniqueID).ToList();
                                    foreach (OnlineCoreLibraryItem item in seedItems)
                                    {
                                        CoreLibrary.Remove(item);
                                        // Paths are joined by plain concatenation, so
                                        // _CoreLibraryPath has to end with a directory separator;
                                        // a failed delete of the old file is ignored and the add
                                        // still goes ahead.
                                        try
                                        {
                                            // Remove File
                                            if (File.Exists(_CoreLibraryPath + item.FileName))
                                            {
                                                File.Delete(_CoreLibraryPath + item.FileName);
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                    // AddLibrary reads CurrentLibrary, so it has to run before the
                                    // ClearLibrary below replaces it.
                                    AddLibrary();
                                }
                                else
                                {
                                    // Declining keeps CoreLibrary and its files as they were; the
                                    // form is still cleared by the next step.
                                    FocusLibraryFile = true;
                                }
                                ClearLibrary();
                            };

                            worker.RunWorkerAsync();
                        }
                        else
                        {
                            AddLibrary();
                        }
                    },
                        param => true);
                }
                return _AddLibraryCommand;
            }
        }
        #endregion
        #region SEED Properties
        public bool FocusSeedFileName
        {
            get { return _FocusSeedFileName; }
            set
            {
                _FocusSeedFileName = value;
                OnPropertyChanged("FocusSeedFileName");
            }
        }
        #endregion
        #region Image Properties

        /// <summary>
        /// Assigning a new collection raises PropertyChanged for Images; adding or removing items
        /// relies on the collection's own change notification instead.
        /// </summary>
        public ObservableCollection<OnlineImageItem> Images
        {
            get { return _Images; }
            set
            {
                _Images = value;
                OnPropertyChanged("Images");
            }
        }
        #endregion
        #region Help Properties

        public ObservableCollection<OnlineHelpItem> Help
        {
            get { return _Help; }
            set
            {
                _Help = value;
                OnPropertyChanged("Help");
            }
        }
        #endregion
        #region Repository Properties

        public ObservableCollection<SeedItem> Seeds
        {
            get { return _Seeds; }
            set
            {
                _Seeds = value;
                OnPropertyChanged("Seeds");
            }
        }

        #endregion
        #region Package Properties

        public ObservableCollection<OnlinePackageRepositoryItem> Packages
        {
            get { return _Packages; }
            set
            {
                _Packages = value;
                OnPropertyChanged("Packages");
            }
        }

        #endregion
        #region Image Commands

        /// <summary>
        /// Same validate-then-confirm flow as AddCoreCommand, keyed on ImageGUID and adding through
        /// AddImg.
        /// </summary>
        public ICommand AddImageCommand
        {
            get
            {
                if (_AddImageCommand == null)
                {
                    _AddImageCommand = new RelayCommand(param =>
                    {
                        var validate = CurrentImageItem.Validate;
                        if (validate.Length > 0)
                        {
                            var msg = new Message()
                            {
                                Title = "Image Error",
                                MessageContents = validate
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            return;
                        }

                        if (Images.Count(k => k.ImageGUID == CurrentImageItem.ImageGUID) > 0)
                        {
                            var dialogBox = new DialogBox()
                            {
                                Title = "Overwrite?",
                                Message = "Adding the selected image file will override an existing version.  Do you wish to continue?"
                            };
                            dialogBox.Buttons.Yes = true;
                            dialogBox.Buttons.No = true;

                            DialogBoxStatus status = DialogBoxStatus.None;

                            BackgroundWorker worker = new()
                            {
                                WorkerReportsProgress = true,
                                WorkerSupportsCancellation = false
                            };
                            worker.DoWork += (s, args) =>
                            {
                                var service = _Container.Resolve<DialogBoxService>();
                                status = service.Show(dialogBox);
                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status == DialogBoxStatus.YesButton)
                                {
                                    // All images with the same ImageGUID are removed from Images,
                                    // and each one's file under _ImageFilePath is deleted,
                                    // ignoring any delete error.
                                    var seedItems = Images.Where(k => k.ImageGUID == CurrentImageItem.ImageGUID).ToList();
                                    foreach (OnlineImageItem seed in seedItems)
                                    {
                                        Images.Remove(seed);
                                        try
                                        {
                                            // Remove File
                                            if (File.Exists(_ImageFilePath + seed.FileName))
                                            {
                                                File.Delete(_ImageFilePath + seed.FileName);
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                    AddImg();
                                }
                                else
                                {
                                    // On No the existing image stays, and the form is reset by
                                    // ClearAddImage afterwards.
                                    FocusImagePath = true;
                                }
                                ClearAddImage();
                            };

                            worker.RunWorkerAsync();
                        }
                        else
                        {
                            AddImg();
                        }
                    },
                        param => true);
                }
                return _AddImageCommand;
            }
        }

        /// <summary>
        /// Copies the selected image into an Images subfolder of _ImageFilePath, creating the
        /// folder when needed, and records it under its bare file name; for example a source ending
        /// in \logo.png is stored as _ImageFilePath + \Images\logo.png and listed as logo.png.
        /// </summary>
        private void AddImg()
        {
            // Move To File Storage

            var fileName = Path.GetFileName(CurrentImageItem.FileName);
            string folderPath = _ImageFilePath + "\\Images\\";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // File.Copy without the overwrite flag throws when the target exists, so an earlier
            // copy with the same name is deleted first.
            if (File.Exists(folderPath + fileName))
            {
                File.Delete(folderPath + fileName);
            }
            File.Copy(CurrentImageItem.FileName, folderPath + fileName);


            // Only the file name is kept in the entry; the folder is implied by where the file was
            // copied above.
            Images.Add(new OnlineImageItem()
            {
                Description = CurrentImageItem.Description,
                FileName = Path.GetFileName(CurrentImageItem.FileName),
                ImageGUID = CurrentImageItem.ImageGUID,
                PublishDate = CurrentImageItem.PublishDate,
            });

            // The images catalog is saved after each add, and only then is the form reset.
            SaveImages();
            ClearAddImage();
        }

        /// <summary>
        /// Copies the library file into _CoreLibraryPath and adds an OnlineCoreLibraryItem built
        /// from CurrentLibrary, then saves the core catalog and clears the form.
        /// </summary>
        private void AddLibrary()
        {
            // Save File

            var fileName = CurrentLibrary.FileName;

            // Only an existing source file is copied; otherwise no copy is made and the entry
            // keeps FileName exactly as entered, path included.
            if (File.Exists(CurrentLibrary.FileName))
            {
                fileName = Path.GetFileName(CurrentLibrary.FileName);
                string folderPath = _CoreLibraryPath;
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                // Deleting first lets File.Copy, which does not overwrite, succeed when a file of
                // that name is already stored.
                if (File.Exists(folderPath + fileName))
                {
                    File.Delete(folderPath + fileName);
                }
                File.Copy(CurrentLibrary.FileName, folderPath + fileName);
            }
            // The entry reads the backing field _CurrentLibrary, the same object the
            // CurrentLibrary getter returns; Version is converted to a ModuleVersion from the
            // entered value.
            CoreLibrary.Add(new OnlineCoreLibraryItem()
            {
                FileName = fileName,
                ItemUniqueID = _CurrentLibrary.ItemUniqueID,
                LibraryName = _CurrentLibrary.LibraryName,
                LibraryUniqueID = _CurrentLibrary.LibraryUniqueID,
                PublishDate = _CurrentLibrary.PublishDate,
                SubFolder = _CurrentLibrary.SubFolder,
                Version = new ModuleVersion(_CurrentLibrary.Version),
                Retired = _CurrentLibrary.Retired,
            });

            // The catalog is saved before ClearLibrary replaces the item the entry was copied
            // from.
            SaveCoreRepository();
            ClearLibrary();
        }
        #endregion
        #region Help Commands

        /// <summary>
        /// Adds CurrentHelpFile as the help file of its associated module. A module has to be
        /// chosen first, and an existing help entry for the same ModuleID is replaced only after
        /// the user confirms.
        /// </summary>
        public ICommand AddHelpFileCommand
        {
            get
            {
                if (_AddHelpFileCommand == null)
                {
                    _AddHelpFileCommand = new RelayCommand(param =>
                    {
                        // A null, empty or whitespace-only ModuleID counts as no module selected.
                        if ((CurrentHelpFile.ModuleID == null) || (CurrentHelpFile.ModuleID.Trim() == ""))
                        {
                            var msg = new Message()
                            {
                                Title = "Selection Error",
                                MessageContents = "Associated Module has not been selected."
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            return;
                        }
                        // Unlike libraries and images, duplicates here are per module: any help
                        // entry with the same ModuleID counts as an overwrite.
                        if (Help.Count(k => k.ModuleID == CurrentHelpFile.ModuleID) > 0)
                        {
                            var dialogBox = new DialogBox()
                            {
                                Title = "Overwrite?",
                                Message = "Adding the selected help file will override an existing version.  Do you wish to continue?"
                            };
                            dialogBox.Buttons.Yes = true;
                            dialogBox.Buttons.No = true;

                            DialogBoxStatus status = DialogBoxStatus.None;

                            BackgroundWorker worker = new()
                            {
                                WorkerReportsProgress = true,
                                WorkerSupportsCancellation = false
                            };
                            worker.DoWork += (s, args) =>
                            {
                                var service = _Container.Resolve<DialogBoxService>();
                                status = service.Show(dialogBox);
                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status == DialogBoxStatus.YesButton)
                                {
                                    // Old entries for the module are removed from Help and their
                                    // files deleted from _HelpFilePath before SaveHelpItem adds
                                    // the new one; delete failures are ignored.
                                    var helpItems = Help.Where(k => k.ModuleID == CurrentHelpFile.ModuleID).ToList();
                                    foreach (OnlineHelpItem seed in helpItems)
                                    {
                                        Help.Remove(seed);
                                        try
                                        {
                                            // Remove File
                                            if (File.Exists(_HelpFilePath + seed.FileName))
                                            {
                                                File.Delete(_HelpFilePath + seed.FileName);
                                            }
                                        }
                                        catch (Exception) { }
                                    }

                                    SaveHelpItem();
                                }
                                else
                                {
                                    // On No the form keeps what was entered; only the file name
                                    // field is focused again.
                                    FocusHelpFileName = true;
                                }
                            };

                            worker.RunWorkerAsync();
                        }
                        else
                        {
                            SaveHelpItem();
                        }
                    },
                        param => true);
                }
                return (_AddHelpFileCommand);
            }
        }
        /// <summary>
        /// Copies the selected help file into _HelpFilePath under a generated name, adds a matching
        /// OnlineHelpItem to Help, then clears the form and saves the help catalog.
        /// </summary>
        private void SaveHelpItem()
        {
            // Move To File Storage

            OnlineHelpItem item = new()
            {
            };

            // A missing PublishDate is set to the current time on CurrentHelpFile itself, so the
            // stamp in the file name and the item's PublishDate agree.
            if (CurrentHelpFile.PublishDate is null) CurrentHelpFile.PublishDate = DateTime.Now;

            // The stored name is HELP_, the publish time as MMddyyyyhhmmss, an underscore, the
            // source name without its extension, then .ZIP; a source named guide.zip becomes
            // HELP_<stamp>_guide.ZIP. The hh part is the 12-hour clock hour, with no AM/PM marker.
            item.FileName = "HELP_" + CurrentHelpFile.PublishDate.Value.ToString("MMddyyyyhhmmss") + "_" + Path.GetFileNameWithoutExtension(CurrentHelpFile.FileName) + ".ZIP";
            // An existing file with the generated name is deleted so File.Copy, which does not
            // overwrite, can succeed.
            if (File.Exists(_HelpFilePath + item.FileName))
            {
                File.Delete(_HelpFilePath + item.FileName);
            }
            File.Copy(CurrentHelpFile.FileName, _HelpFilePath + item.FileName);
            item.ModuleName = CurrentHelpFile.ModuleName;
            item.HelpFileName = CurrentHelpFile.HelpFileName;
            // Every save gets a new HelpFileUniqueID, even when it replaces an earlier help file
            // for the same module.
            item.HelpFileUniqueID = Guid.NewGuid().ToString();
            item.ModuleID = CurrentHelpFile.ModuleID;
            item.PublishDate = CurrentHelpFile.PublishDate;
            item.Version = new ModuleVersion(CurrentHelpFile.Version);

            Help.Add(item);

            // All fields were copied into item before this point, so clearing the form does not
            // change the entry already added to Help.
            ClearHelpFile();
            SaveHelp();

        }

        #endregion
    }
}
