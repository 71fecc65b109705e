/*
 * Drives the screen that copies a module repository into a dated offline catalog folder. The
 * constructor subscribes to events for repository selection, download failures and download
 * messages. When the saved catalog settings list exactly one repository, it preselects that
 * repository. The chosen repository is stored on a container-resolved ICustomOnlineRepo rather
 * than in this view model. DownloadCommand runs in this order: an optional clean of the catalog
 * folder, during which a worker thread waits on the _cleaning flag; then creation of the folder
 * and its fixed subfolders; then publication of a ShellModuleUpdatePopupViewModel that receives
 * the catalog path. Error and progress text arrive through events and are marshalled to the UI
 * dispatcher.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;

using RepositoryDownloader.Events;
using RepositoryDownloader.Services;
using RepositoryDownloader.Views;

namespace RepositoryDownloader.ViewModels
{
    public class MainViewModel : ViewModelBase, IMainViewModel
    {
        #region private properties

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Target folder for the offline catalog, set from the constructor default or by
        /// BrowseCommand, and read when cleaning and downloading. DownloadShellList appends
        /// subfolder names directly to it, so a trailing backslash matters there.
        /// </summary>
        private string _CatalogPath;

        /// <summary>
        /// Each get and set resolves ICustomOnlineRepo from the container again and reads or writes
        /// its OnlineRepository. The value is therefore held on the resolved object, and
        /// _OnlineRepo is refreshed as a side effect. Neither accessor raises a change
        /// notification.
        /// </summary>
        public IWebRepository OnlineRepository
        {
            get
            {
                _OnlineRepo = _Container.Resolve<ICustomOnlineRepo>();
                return _OnlineRepo.OnlineRepository;
            }
            set
            {
                _OnlineRepo = _Container.Resolve<ICustomOnlineRepo>();
                _OnlineRepo.OnlineRepository = value;
            }
        }

        /// <summary>
        /// Cached ICustomOnlineRepo, first filled in the constructor and replaced on every access
        /// to OnlineRepository.
        /// </summary>
        private ICustomOnlineRepo _OnlineRepo;

        private string _RepositoryName;
        public string RepositoryName
        {
            get { return _RepositoryName; }
            set
            {
                _RepositoryName = value;
                // Inside the setter the current method is named set_RepositoryName, so
                // Substring(4) drops the set_ prefix and raises the change for RepositoryName. The
                // DownloadErrors and DownloadMessage setters use the same approach.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion private properties

        #region constructors and destructors

        public MainViewModel(IMainView view,
                                         IEventAggregator eventaggregator,
                                         IUnityContainer container,
                                         ILogger logger,
                                         IUserSecurityPermissions securityRegistry)
            : base(view, container, "Repository Downloader")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            DownloadItems = new ObservableCollection<DownloadFile>();

            // The default path is the C drive root, then the current date formatted as yyyyMMdd,
            // then the _ToolboxOfflineCatalog suffix and a closing backslash, so each day gets its
            // own folder.
            _CatalogPath = @"C:\" + DateTime.Now.ToString("yyyyMMdd") + "_ToolboxOfflineCatalog" + @"\";
            _OnlineRepo = _Container.Resolve<ICustomOnlineRepo>();
            // Placeholder shown until a repository is chosen; SelectSingleRepository may overwrite
            // it straight away.
            RepositoryName = "[Not Selected]";

            // RepositorySelected feeds LoadRepository, which turns the selected settings item into
            // the online repository.
            _EventAggregator.GetEvent<RepositorySelected>().Subscribe(LoadRepository);
            _EventAggregator.GetEvent<DownloadFailureMessage>().Subscribe(UpdateErrors);
            _EventAggregator.GetEvent<DownloadMessage>().Subscribe(UpdateMessage);

            // Must run after _OnlineRepo has been resolved above, because it writes into it.
            SelectSingleRepository();
        }

        #endregion constructors and destructors

        #region public commands

        private ICommand _CopyErrorCommand;

        public ICommand CopyErrorCommand
        {
            get
            {
                if (_CopyErrorCommand == null)
                {
                    // Copies the accumulated error text to the clipboard and does nothing when
                    // none has been collected. The command is always enabled.
                    _CopyErrorCommand = new RelayCommand(param =>
                    {
                        if (!string.IsNullOrEmpty(DownloadErrors)) Clipboard.SetText(DownloadErrors);
                    },
                    param => true);
                }
                return _CopyErrorCommand;
            }
        }

        /// <summary>
        /// Loads the saved module catalog settings. Only when exactly one repository is configured
        /// does it make that repository the online one and show its description. With zero or
        /// several repositories, the placeholder name stays.
        /// </summary>
        private void SelectSingleRepository()
        {
            ModuleCatalogSettings modsettings = new ModuleCatalogSettings(null, _Container);

            modsettings.Load();

            if (modsettings.Repositories.Count == 1)
            {
                var d = ActiveModuleRepository.GetRepository(_Container, modsettings.Repositories[0].UniqueID);
                _OnlineRepo.OnlineRepository = d;
                // The repository was written straight into _OnlineRepo, bypassing the property, so
                // the change notification is raised by hand.
                OnPropertyChanged("OnlineRepository");
                RepositoryName = modsettings.Repositories[0].Description;
            }
        }

        /// <summary>
        /// Handles RepositorySelected and ignores a null selection. It asks ActiveModuleRepository
        /// for the repository by UniqueID. If that lookup throws, it builds an HTTPRepository from
        /// the selection's description and module path with the HTTP provider name, so every
        /// non-null selection yields a repository.
        /// </summary>
        private void LoadRepository(PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem repository)
        {
            if (repository == null) return;
            _OnlineRepo.OnlineRepository = OnlineRepository;
            try
            {
                OnlineRepository = ActiveModuleRepository.GetRepository(_Container, repository.UniqueID);
            }
            catch (Exception exx)
            {
                HTTPRepository newrepo = new HTTPRepository(_EventAggregator, _Container, _Logger);
                newrepo.SetRepositorySettings(new PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem()
                {
                    Description = repository.Description,
                    ModulePath = repository.ModulePath,
                    ProviderName = "HTTP"
                });
                OnlineRepository = newrepo;
            }
            // Both branches assign through the property, whose setter does not notify, so the
            // binding is refreshed here.
            OnPropertyChanged("OnlineRepository");
            RepositoryName = repository.Description;
        }

        /// <summary>
        /// Appends each failure message on its own line, oldest first, and drops null payloads or
        /// messages. BeginInvoke moves the update onto the UI thread's dispatcher.
        /// </summary>
        private void UpdateErrors(DownloadFailureMessagePayload p)
        {
            if (p != null && p.Message != null)
            {
                Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    DownloadErrors += p.Message + Environment.NewLine;
                }), null);
            }
        }
        /// <summary>
        /// Unlike UpdateErrors, this prepends, so the newest message sits at the top of
        /// DownloadMessage.
        /// </summary>
        private void UpdateMessage(DownloadFailureMessagePayload p)
        {
            if (p != null && p.Message != null)
            {
                Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    DownloadMessage = p.Message + Environment.NewLine + DownloadMessage;
                }), null);
            }
        }

        private string _DownloadErrors;
        public string DownloadErrors
        {
            get { return _DownloadErrors; }
            set
            {
                _DownloadErrors = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private string _DownloadMessage;
        public string DownloadMessage
        {
            get { return _DownloadMessage; }
            set
            {
                _DownloadMessage = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        private ICommand _SelectCommand;

        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand(param =>
                    {
                        // The popup view model is resolved fresh for each click and handed to
                        // whatever handles OpenPopupWindow.
                        var vm = _Container.Resolve<SelectRepositoryPopupViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    },
                    param => true);
                }
                return _SelectCommand;
            }
        }

        public string CatalogPath
        {
            get { return _CatalogPath; }
            set
            {
                _CatalogPath = value;
                OnPropertyChanged("CatalogPath");
            }
        }

        private ICommand _BrowseCommand;

        public ICommand BrowseCommand
        {
            get
            {
                if (_BrowseCommand == null)
                {
                    _BrowseCommand = new RelayCommand(param =>
                    {
                        string descriptionText = "Select Folder";
                        // RootFolder MyComputer lets the user pick any drive. The OpenFolder
                        // object is passed by ref and is read back for FolderSelected and
                        // SelectedFolder.
                        OpenFolder openfolder = new OpenFolder { Title = descriptionText, CreateFolderAllowed = true, RootFolder = Environment.SpecialFolder.MyComputer };
                        IOpenFolderDialogService folderpicker = _Container.Resolve<IOpenFolderDialogService>();
                        folderpicker.GetSelectedFolder(ref openfolder);
                        // Cancelling leaves CatalogPath unchanged.
                        if (openfolder.FolderSelected)
                        {
                            CatalogPath = openfolder.SelectedFolder;
                        }
                    },
                    param => true);
                }
                return _BrowseCommand;
            }
        }


        /// <summary>
        /// Handshake flag between CleanFolder and DownloadCommand's worker, which polls it every 50
        /// ms. Every path out of CleanFolder must eventually set it false, or that worker never
        /// completes.
        /// </summary>
        private bool _cleaning = false;
        /// <summary>
        /// Asks whether to empty the catalog folder, using a modal DialogBoxService dialog shown
        /// from a BackgroundWorker. On Yes it deletes the folder and recreates it empty. When the
        /// folder does not exist, it returns at once with the flag cleared.
        /// </summary>
        private void CleanFolder()
        {
            _cleaning = true;
            if (!Directory.Exists(_CatalogPath))
            {
                _cleaning = false;
                return;
            }

            var msg = new DialogBox()
            {
                Title = "Delete?",
                Message = "Would you like to clean the download folder?  The folder is:" + _CatalogPath
            };
            msg.Buttons.Yes = true;
            msg.Buttons.No = true;
            DialogBoxStatus selectedButton = DialogBoxStatus.Negative;

            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                _cleaning = true;
                DialogBoxService modalbox = _Container.Resolve<DialogBoxService>();
                selectedButton = modalbox.Show(msg);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                try
                {
                    // Any result other than Affirmative, including the initial Negative value,
                    // leaves the folder alone.
                    if (selectedButton == DialogBoxStatus.Affirmative)
                    {
                        // Guards against wiping a drive root: C:\ is three characters long, so any
                        // path shorter than five throws. The outer catch then ends the handler
                        // with no deletion.
                        if (_CatalogPath.Length < 5) throw new Exception("Can not clean root folder.");
                        if (Directory.Exists(_CatalogPath))
                        {
                            try
                            {
                                // Deletes recursively, then recreates the empty folder. Failures
                                // are ignored so that the flag below is still cleared.
                                Directory.Delete(_CatalogPath, true);
                                Directory.CreateDirectory(_CatalogPath);
                            }
                            catch (Exception exx)
                            {
                            }
                        }
                    }
                }
                catch (Exception exx)
                {
                }
                // Cleared last, after the delete attempt, which releases the polling loop in
                // DownloadCommand.
                _cleaning = false;
            };
            worker.RunWorkerAsync();
        }

        private ICommand _DownloadCommand;

        public ICommand DownloadCommand
        {
            get
            {
                if (_DownloadCommand == null)
                {
                    _DownloadCommand = new RelayCommand(param =>
                    {
                        // Without a repository, an error DisplayMessageEvent is published and
                        // nothing else happens.
                        if (OnlineRepository == null)
                        {
                            Message m;
                            m = new Message { Title = "Error", MessageContents = "You must select a repostiory to download." };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;
                        }
                        System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;
                        worker.DoWork += (s, args) =>
                        {
                            // Set before calling CleanFolder so the wait loop cannot exit before
                            // the dialog has run. CleanFolder clears it when done, or at once when
                            // there is nothing to clean.
                            _cleaning = true;
                            CleanFolder();
                            while (_cleaning) Thread.Sleep(50);
                        };
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            // After cleaning, the folder may have been recreated or may never have
                            // existed, so it is created if missing before Download builds
                            // subfolders in it.
                            if (!Directory.Exists(_CatalogPath))
                            {
                                Directory.CreateDirectory(_CatalogPath);
                            }
                            Download();
                        };
                        worker.RunWorkerAsync();
                    },
                    param => true);
                }
                return _DownloadCommand;
            }
        }


        /// <summary>
        /// Returns true when the path has no files and no subdirectories, and also when the path
        /// does not exist.
        /// </summary>
        private bool IsFolderEmpty(string path)
        {
            if (Directory.Exists(path))
            {
                if (Directory.GetFiles(path).Count() > 0 || Directory.GetDirectories(path).Count() > 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the error field without notifying and creates the eight fixed catalog subfolders.
        /// It then hands the catalog path to a ShellModuleUpdatePopupViewModel opened through
        /// OpenPopupWindow, so the transfer itself is left to that popup.
        /// </summary>
        private void Download()
        {
            _DownloadErrors = "";
            MakeFolder("CoreLibrary");
            MakeFolder("DatabaseInstallers");
            MakeFolder("EULA");
            MakeFolder("Help");
            MakeFolder("Images");
            MakeFolder("Modules");
            MakeFolder("SEEDS");
            MakeFolder("Shells");
            ShellModuleUpdatePopupViewModel newVM = _Container.Resolve<ShellModuleUpdatePopupViewModel>();
            newVM.CatalogPath = _CatalogPath;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(newVM);
        }

        void MakeFolder(string subFolder)
        {
            // Inserts its own separator before the subfolder name; folders that already exist are
            // left untouched.
            var folder = this._CatalogPath + "\\" + subFolder + "\\";
            if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }
        }

        private List<DownloadFile> _UpdateItems;
        public List<DownloadFile> UpdateItems
        {
            get { return _UpdateItems; }
            set
            {
                _UpdateItems = value;
                OnPropertyChanged("UpdateItems");
            }
        }

        /// <summary>
        /// Created in the constructor and appended to by DownloadShellList.
        /// </summary>
        private ObservableCollection<DownloadFile> _DownloadItems;
        public ObservableCollection<DownloadFile> DownloadItems
        {
            get { return _DownloadItems; }
            set
            {
                _DownloadItems = value;
                OnPropertyChanged("DownloadItems");
            }
        }

        /// <summary>
        /// Downloads the shell list
        /// </summary>
        private void DownloadShellList()
        {
            // Appends Shells\ directly, relying on the trailing backslash of the catalog path.
            string folder = _CatalogPath + "Shells\\";
            if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }

            // The fetched shell list is written to Catalog.XML in the Shells folder, with
            // XmlSerializer over the list's runtime type, before any item entries are created.
            string ShellCatalog = folder + "Catalog.XML";
            var newlist = OnlineRepository.GetShellList();
            System.Xml.Serialization.XmlSerializer serializer;
            serializer = new System.Xml.Serialization.XmlSerializer(newlist.GetType());
            using (StreamWriter writer = new StreamWriter(ShellCatalog))
            {
                serializer.Serialize(writer, newlist);
            }
            // Each shell becomes a ShellZip DownloadFile named Desktop Shell plus its version. The
            // four version parts are copied into a ModuleVersion, and the module and package IDs
            // stay empty.
            foreach (var si in newlist)
            {
                var df = new DownloadFile();
                var nf = new DownloadFile
                {
                    DownloadPath = "" + si + si.FileName,
                    FileType = DownloadItemType.ShellZip,
                    SubFolder = "",
                    FileName = si.FileName,
                    ModuleID = "",
                    PackageID = "",
                    PublishDate = si.PublishDate,
                    Name = "Desktop Shell " + si.ShellVersion,
                    Version = new ModuleVersion
                    {
                        Build = si.ShellVersion.Build,
                        Major = si.ShellVersion.Major,
                        Minor = si.ShellVersion.Minor,
                        Revision = si.ShellVersion.Revision
                    },
                };
                _DownloadItems.Add(nf);
            }
        }
    }
    #endregion public commands
}
