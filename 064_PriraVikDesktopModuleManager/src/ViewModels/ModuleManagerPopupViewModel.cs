/*
 * Drives the feature manager popup, where the user browses module repositories, installs or
 * removes modules, switches auto-update for each module and opens related setup popups. Most
 * commands bound by the view share one pattern: a BackgroundWorker runs a password, override-code
 * or dialog prompt in DoWork, and its completion handler acts on the captured result and publishes
 * popups or events through the event aggregator. Repository lists are fetched when the window
 * state changes to Normal; each RepositoryModules object then loads itself, and its DisplayWait
 * changes feed DisplayItemWait. Installs and removals set a shared flag that later makes the
 * window offer an application restart, and the first install-or-remove request per instance backs
 * up the module catalog file.
 */
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PriraVik.Desktop.ModuleManager.Events;
using PriraVik.Desktop.ModuleManager.Services;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Settings;
using System.Reflection;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Modules;
using ModuleItem = PriraVik.Desktop.ModuleManager.Models.ModuleItem;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    /// <summary>
    /// Commands and handlers here start their BackgroundWorkers from the UI thread. Each
    /// RunWorkerCompleted handler therefore runs back on that thread and may set bound properties,
    /// while DoWork bodies run on a pool thread. A local such as status is captured by both
    /// lambdas: DoWork writes it, and the completion handler reads it afterwards.
    /// </summary>
    public class ModuleManagerPopupViewModel : PopupViewModelBase, IModuleManagerPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private bool _DonwloadingModuleList = false;

        private ObservableCollection<ModuleItem> _FeaturesModules;

        private bool _CoreFeatures;
        /// <summary>
        /// Switches the popup into core-feature mode. Setting it to true renames the caption, while
        /// false leaves the caption untouched, which is why the constructor assigns Caption
        /// explicitly afterwards. The setter raises no notification of its own. The window-state
        /// handler passes this flag to OnlineRepositories.Get and uses it to skip the restart
        /// prompt.
        /// </summary>
        public bool CoreFeatures
        {
            get { return _CoreFeatures; }
            set { _CoreFeatures = value; if (value) Caption = "Core Feature Manager"; }
        }

        private bool _AllowEditOfUpdate = false;

        /// <summary>
        /// Starts false, and only SupportOverrideCommand turns it on, after a verified override
        /// code; nothing in this class turns it back off.
        /// </summary>
        public bool AllowEditOfUpdate
        {
            get { return _AllowEditOfUpdate; }
            set { _AllowEditOfUpdate = value; OnPropertyChanged("AllowEditOfUpdate"); }
        }

        private RelayCommand _HiddenCommand;
        private bool _FocusUpdate;

        /// <summary>
        /// The notification name comes from the running accessor: "set_FocusUpdate".Substring(4)
        /// gives "FocusUpdate". The name therefore follows the property, but the trick only works
        /// when called directly inside a property setter.
        /// </summary>
        public bool FocusUpdate
        {
            get { return _FocusUpdate; }
            set { _FocusUpdate = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// The base starts the popup Maximized with its captions and key. Repositories stay null
        /// until the window state changes to Normal, so DisplayItemWait reads true until then, and
        /// handlers that walk the list must cope with null.
        /// </summary>
        public ModuleManagerPopupViewModel(IModuleManagerPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Application Features", "Module Manager", "ModuleManagerFeatureManager", PopupWindowState.Maximized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            CoreFeatures = false;

            // Publishes QuickLinksClosed with the payload "CloseLinks" each time this view model
            // is built, before any of its own data is loaded.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("CloseLinks");
            _EventAggregator.GetEvent<ImageCatalogUpdatedEvent>().Subscribe(UpdateImagePackPaths);
            _EventAggregator.GetEvent<RepositoryChangedLocationEvent>().Subscribe(RepositoryChanged);
            _EventAggregator.GetEvent<ReloadModuleCatalog>().Subscribe(ReloadCatalog);

            // Hooks its own PropertyChanged so that WindowState changes drive the repository load
            // and the restart prompt.
            PropertyChanged += ModuleManagerPopupViewModel_PropertyChanged;
            Caption = "Application Features";

            // Starts the image-catalog refresh without waiting for it; repositories pick up images
            // through UpdateImagePackPaths whenever ImageCatalogUpdatedEvent is published.
            DownloadImageCatalogs();
        }

        /// <summary>
        /// Runs IUpdateImageCatalog.UpdateImages on a pool thread with no completion handler. An
        /// exception thrown there is kept in the worker's completion arguments and never surfaces.
        /// </summary>
        private void DownloadImageCatalogs()
        {
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += (s, args) =>
            {
                // Resolved inside DoWork, so both the container lookup and UpdateImages run off
                // the UI thread.
                var updateimages = _Container.Resolve<IUpdateImageCatalog>();
                updateimages.UpdateImages();
            };

            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Handler for ImageCatalogUpdatedEvent; the payload string is ignored. If the event
        /// arrives before Repositories is filled, the null list throws and the empty catch drops
        /// it. Any exception from one repository also ends the loop, so later repositories keep
        /// their old images.
        /// </summary>
        private void UpdateImagePackPaths(string s)
        {
            try
            {
                foreach (var r in this.Repositories)
                    r.UpdateModuleImages();
            }
            catch (Exception)
            {

            }
        }

        #region Public Properties
        /// <summary>
        /// Set by the window-state handler: hidden with fewer than two repositories and shown
        /// otherwise, so a single repository appears without tabs.
        /// </summary>
        private bool _TabHeaderShow = true;
        public bool TabHeaderShow
        {
            get { return _TabHeaderShow; }
            set
            {
                _TabHeaderShow = value;
                OnPropertyChanged("TabHeaderShow");
            }
        }
        /// <summary>
        /// Built on first read and then cached, like every command here; its can-execute check
        /// always returns true.
        /// </summary>
        public ICommand HiddenCommand
        {
            get
            {
                if (_HiddenCommand == null)
                    _HiddenCommand = new RelayCommand(
                        (param) =>
                        {
                            // Reloads every repository with both the download and hidden flags
                            // true; HiddenCommand is the only caller that passes hidden as true.
                            DownloadRepositoryModuleLists(true, true);
                            // SelectedTab notifies on every assignment, so the bound selection
                            // moves to -5 and then to 0 and ends on the first tab, even if that
                            // tab was already selected.
                            SelectedTab = -5;
                            SelectedTab = 0;
                        },
                        (param) => true);

                return _HiddenCommand;
            }
        }
        private RelayCommand _SupportOverrideCommand;
        public ICommand SupportOverrideCommand
        {
            get
            {
                if (_SupportOverrideCommand == null)
                    _SupportOverrideCommand = new RelayCommand(
                        (param) =>
                        {
                            // The override-code service is resolved on the UI thread, and only the
                            // verification itself runs on the worker.
                            var service = _Container.Resolve<IOverrideCodeBox>();
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                status = service.VerifyOverrideCode();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                // Only a true result changes anything; false leaves edit rights as
                                // they were.
                                if (status)
                                {
                                    AllowEditOfUpdate = true;
                                }
                            };
                            worker.RunWorkerAsync();
                        },
                        (param) => true);

                return _SupportOverrideCommand;
            }
        }

        private string _ImagePath="";

        private List<RepositoryModules> _Repositories;
        /// <summary>
        /// Assigning the list also raises ResetVisible, which depends on its count. DisplayItemWait
        /// is not raised here; it follows later through UpdateDisplayWait.
        /// </summary>
        public List<RepositoryModules> Repositories
        {
            get { return _Repositories; }
            set { _Repositories = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("ResetVisible"); }
        }

        /// <summary>
        /// Handler for ReloadModuleCatalog. It queues the refresh on the WPF dispatcher, so the
        /// refresh runs on the UI thread even when the event is published from another thread, and
        /// it reloads each repository with download off. Exceptions while queueing are dropped;
        /// exceptions inside the queued refresh are not caught here.
        /// </summary>
        private void ReloadCatalog(string s)
        {
            try
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    DownloadRepositoryModuleLists(false, false);
                }));
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        #endregion

        private RelayCommand _AppCommand;
        /// <summary>
        /// After the password box returns true, resolves ShellsPopupViewModel and publishes it
        /// through OpenPopupWindow; a false result does nothing.
        /// </summary>
        public ICommand AppCommand
        {
            get
            {
                if (_AppCommand == null)
                    _AppCommand = new RelayCommand(
                        (param) =>
                        {
                            var service = _Container.Resolve<ICICPasswordBoxService>();
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                status = service.Show();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status)
                                {
                                    var p = _Container.Resolve<ShellsPopupViewModel>();
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);
                                }
                            };
                            worker.RunWorkerAsync();

                        }, (param) => true);

                return _AppCommand;
            }
        }

        private RelayCommand _PackagesCommand;
        /// <summary>
        /// Same password-gated flow as AppCommand, except that the service is resolved inside
        /// DoWork on the worker thread and the popup opened is PackagesPopupViewModel.
        /// </summary>
        public ICommand PackagesCommand
        {
            get
            {
                if (_PackagesCommand == null)
                    _PackagesCommand = new RelayCommand(
                        (param) =>
                        {
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                var service = _Container.Resolve<ICICPasswordBoxService>();
                                status = service.Show();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status)
                                {
                                    var p = _Container.Resolve<PackagesPopupViewModel>();
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);
                                }
                            };
                            worker.RunWorkerAsync();

                        }, (param) => true);

                return _PackagesCommand;
            }
        }

        private RelayCommand _UpdateCommand;
        /// <summary>
        /// Starts the auto-update check directly on the calling thread, with no password prompt.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                    _UpdateCommand = new RelayCommand(
                        (param) =>
                        {
                            AutoUpdateCheck.StartAutoUpdate(_EventAggregator, _Container);
                        }, (param) => true);

                return _UpdateCommand;
            }
        }


        private bool _AutoUpdateEnabled = false;

        /// <summary>
        /// Loads the catalog settings and stores the inverse of DoNotInstallUpdates, so
        /// _AutoUpdateEnabled is true when updates may be installed. Any failure while loading
        /// leaves the previous value, which starts as false.
        /// </summary>
        private void LoadAutoUpdateFlag(string s = "")
        {
            try
            {
                var module = new ModuleCatalogSettings(null, _Container);
                module.Load();
                _AutoUpdateEnabled = !module.DoNotInstallUpdates;
            }
            catch (Exception ex)
            {
                var x = ex.Message;
            }
        }

        /// <summary>
        /// Each read builds the backup folder path under Paths.SettingsPath and creates the folder
        /// if missing, so callers can write to it at once. The trailing backslash lets a file name
        /// be appended directly.
        /// </summary>
        public static string ModuleCatalogBackupPath
        {
            get
            {
                string path = Paths.SettingsPath + "ModuleCatalogBackups\\";
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);

                return path;
            }
        }
        private bool _CatalogBackupCompleted = false;
        /// <summary>
        /// Copies the current catalog to a name made of the local time formatted yyyyMMdd_HHmmss,
        /// an underscore and ModuleCatalogFileName. With no catalog file there is nothing to keep,
        /// and the backup still counts as done. If a file with the same timestamp, to the second,
        /// already exists, it returns without marking completion, so the next request tries again.
        /// A failing copy throws to the caller before the flag is set.
        /// </summary>
        public void ModuleCatalogBackup()
        {
            if (System.IO.File.Exists(Paths.ModuleCatalogPath))
            {
                string dest = ModuleCatalogBackupPath + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + ModuleCatalogFileName;
                if (System.IO.File.Exists(dest))
                    return;

                System.IO.File.Copy(Paths.ModuleCatalogPath, dest);
            }

            _CatalogBackupCompleted = true;

        }
        public static string ModuleCatalogFileName
        {
            get { return "ModuleCatalog.XML"; }
        }

        /// <summary>
        /// Keeps UserInstalledModuleGroups.cfg as one module id per line by reading the whole text,
        /// deleting the file, editing the text and writing it back. Removal replaces id plus
        /// newline with nothing, so text "A⏎B⏎" with id A becomes "B⏎". Adding appends id plus
        /// newline only when the text does not already contain the id. File errors are swallowed,
        /// and the method always ends with a 200 ms sleep on the calling thread.
        /// </summary>
        private void WriteInstalledModules(string id, bool remove)
        {

            try
            {
                var path = Paths.SettingsPath + "\\UserInstalledModuleGroups.cfg";

                var text = "";
                if (System.IO.File.Exists(path))
                    text = System.IO.File.ReadAllText(path);

                try
                {
                    // The old file is removed before the rewrite. A failed delete is ignored,
                    // because WriteAllText below overwrites an existing file anyway.
                    System.IO.File.Delete(path);
                }
                catch (Exception) { }

                if (remove)
                    text = text.Replace(id + Environment.NewLine, "");
                else
                {
                    if (!text.Contains(id))
                        text = text + id + Environment.NewLine;
                }
                try
                {

                    System.IO.File.WriteAllText(path, text);
                    FileIOSecurity.AdjustReadWriteFile(path);
                }
                catch (Exception) { }
            }
            catch (Exception)
            {

 
            }

            Thread.Sleep(200);

        }

        private RelayCommand _InstallChangedCommand;
        /// <summary>
        /// The parameter must be a ModuleItem, or the cast throws. An item whose Installed flag is
        /// true goes down the removal path with a Yes/No confirmation; otherwise the module is
        /// installed from the repository recorded in RepositoryIDUsedToDownloadModule.
        /// </summary>
        public ICommand InstallChangedCommand
        {
            get
            {
                if (_InstallChangedCommand == null)
                    _InstallChangedCommand = new RelayCommand(
                        (param) =>
                        {
                            // Backs up the catalog before the first change this instance makes;
                            // _CatalogBackupCompleted stops later calls from copying again once a
                            // backup has succeeded.
                            if (!_CatalogBackupCompleted)
                                ModuleCatalogBackup();

                            var m = (ModuleItem)param;

                            if (m.Installed)  // remove
                            {
                                string header = "Are you sure you wish to remove " + m.ModuleName + " from the application?";
                                if (m.CoreModule)
                                    header = "Deleting a core feature can results in an unstable application if the feature is not replaced by a custom module.  Are you sure you want to remove the " + m.ModuleName + "  feature?";

                                var db = new DialogBox();
                                db.Title = "Remove Feature?";
                                db.Message = header;
                                db.Buttons.Yes = true;
                                db.Buttons.No = true;
                                DialogBoxStatus status = DialogBoxStatus.NotApplicable;
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;
                                worker.DoWork += (s, args) =>
                                {
                                    var service = _Container.Resolve<DialogBoxService>();
                                    status = service.Show(db);
                                };
                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    // Yes hands over to RemoveModule, which may still ask for a
                                    // password; No sets Installed to true so the item stays marked
                                    // installed.
                                    if (status == DialogBoxStatus.Yes)
                                    {
                                        RemoveModule(m);

                                    }
                                    else
                                        m.Installed = true;

                                     // Set whichever button was chosen, so the next maximize of
                                     // this window offers a restart even after a declined removal.
                                     _Installed = true;

                                };
                                worker.RunWorkerAsync();
                            }
                            else
                            {
                                // First throws if no repository carries the id the module was
                                // downloaded with, and the exception leaves the command.
                                var r = Repositories.First(k => k.RepositoryID == m.RepositoryIDUsedToDownloadModule);

                                var packageService = _Container.Resolve<ModuleInstaller.IToolboxPackageInstaller>();

                                // Nothing happens when that repository's list lacks the module, or
                                // when its entry has no versions.
                                if (r.Modules.Count(k => k.ModuleID == m.ModuleID) > 0)
                                {
                                    var authenticationManager = _Container.Resolve<IModuleManagerAuthenticatedUser>();
                                    var module = r.Modules.First(k => k.ModuleID == m.ModuleID);
                                    // Copies the source repository id onto the repository's entry,
                                    // which is then handed to the package installer and the update
                                    // popup.
                                    module.RepositoryID = m.RepositoryIDUsedToDownloadModule;
                                    if (module.Versions != null && module.Versions.Count > 0)
                                    {
                                        // First throws when no version in the list matches
                                        // LatestVersionNumber.
                                        var package = module.Versions.First(k => k.Version == module.LatestVersionNumber);

                                        var install = false;
                                        var worker = new BackgroundWorker();
                                        worker.WorkerReportsProgress = true;
                                        worker.WorkerSupportsCancellation = false;
                                        worker.DoWork += (s, args) =>
                                        {
                                            // Development-restricted modules need the SPEED team
                                            // flag or a valid override code. PriraVik-restricted
                                            // modules accept either the user flag or the SPEED
                                            // flag, otherwise the password box is shown. A
                                            // successful check is remembered on the shared
                                            // authentication manager, so later installs skip the
                                            // prompt.
                                            if (module.DevelopmentRestricted)
                                            {
                                                if (authenticationManager.SPEEDTeamAuthenticated)
                                                    install = true;
                                                else
                                                {
                                                    install = _Container.Resolve<IOverrideCodeBox>().VerifyOverrideCode();
                                                    if (install)
                                                        authenticationManager.SPEEDTeamAuthenticated = true;
                                                }
                                            }
                                            else if (module.PriraVikRestricted)
                                            {
                                                if (authenticationManager.PriraVikUserAuthenticated || authenticationManager.SPEEDTeamAuthenticated)
                                                    install = true;
                                                else
                                                {
                                                    var service = _Container.Resolve<ICICPasswordBoxService>();
                                                    install = service.Show();
                                                    if (install)
                                                        authenticationManager.PriraVikUserAuthenticated = true;
                                                }
                                            }
                                            else
                                                install = true;

                                            // The product-code check runs after the restriction
                                            // checks and replaces their result. An unrestricted
                                            // module (install true) with a three-character check
                                            // digit and a security GUID longer than four
                                            // characters ends with install false if Verify fails.
                                            // Equally, a result refused above becomes whatever
                                            // Verify returns.
                                            if (module.ThreeDigitProductCode && module.ProductCodeCheckDigit.Trim().Length == 3 && module.ModuleUniqueSecurityGUID != null && module.ModuleUniqueSecurityGUID.Trim().Length > 4)
                                            {
                                                var service = _Container.Resolve<IVerifyProductCodeService>();
                                                install = service.Verify(module.ProductCodeCheckDigit, module.ModuleUniqueSecurityGUID, module.ModuleName);
                                            }
                                        };
                                        worker.RunWorkerCompleted += (s, args) =>
                                        {
                                            // A refused check leaves no record and does not set
                                            // _Installed. On success the id is added to the user
                                            // install list and the package installer records the
                                            // source repository before the update popup opens with
                                            // this module as its SingleDownloadItem.
                                            if (install)
                                            {

                                                 WriteInstalledModules(m.ModuleID, false);
                                                 packageService.UpdateModulesRepository(module.ModuleID, module.RepositoryID);

                                                var item = _Container.Resolve<ShellModuleUpdatePopupViewModel>();
                                                item.SingleDownloadItem = module;
                                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(item);
                                                _Installed = true;

                                            }
                                        };
                                        worker.RunWorkerAsync();
                                    }
                                }
                            }

                        }, (param) => true);

                return _InstallChangedCommand;
            }
        }
        private RelayCommand _ResetRepositoriesCommand;

        /// <summary>
        /// Shows a status dialog, which cannot be cancelled, tagged with a fresh GUID, and resets
        /// the stored repository ids on a worker. It then closes that dialog by publishing
        /// StatusDialogCanceled with the same GUID and reloads the lists with download off. The
        /// GUID ties the close to this dialog, so both publishes must carry the same value.
        /// </summary>
        private void ResetRepositories()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            var packageService = _Container.Resolve<ModuleInstaller.IToolboxPackageInstaller>();

            string processID = Guid.NewGuid().ToString();

            var evt = new OpenStatusEvent();
            evt.AllowCancel = false;
            evt.JobGUID = processID;
            evt.Message = "Resetting";
            evt.Title = "Resetting Module Repository Locations";
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);

            worker.DoWork += (s, args) =>
            {
                packageService.ResetRepositoriyIDs();

            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                DownloadRepositoryModuleLists(false, false);
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Gated by the password box. ResetRepositories runs from the completion handler, so its
        /// status dialog is opened from the UI thread.
        /// </summary>
        public ICommand ResetRepositoriesCommand
        {
            get
            {
                if (_ResetRepositoriesCommand == null)
                    _ResetRepositoriesCommand = new RelayCommand(
                        (param) =>
                        {
                            var service = _Container.Resolve<ICICPasswordBoxService>();
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                status = service.Show();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status)
                                {
                                    ResetRepositories();
                                }
                            };
                            worker.RunWorkerAsync();

                        }, (param) => true);

                return _ResetRepositoriesCommand;
            }
        }

        /// <summary>
        /// True only with two or more repositories; null or a single repository hides the reset
        /// option.
        /// </summary>
        public bool ResetVisible
        {
            get
            {
                if (Repositories == null || Repositories.Count < 2)
                    return false;

                return true;
            }
        }


        /// <summary>
        /// Drops the id from the user install list first, on the calling thread and before any
        /// password check, so the id is gone from that file whatever the check returns. Non-core
        /// modules skip the prompt; core modules need the password.
        /// </summary>
        private void RemoveModule(ModuleItem m)
        {
            WriteInstalledModules(m.ModuleID, true);
            bool status = true;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                if (!m.CoreModule)
                {
                    status = true;
                    return;
                }
                var service = _Container.Resolve<ICICPasswordBoxService>();
                status = service.Show();

            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                // On success the item is marked uninstalled with AutoUpdate on, and the package
                // installer deletes the installed module by id. An OK-only dialog then announces
                // the restart, and OK publishes ExitRestartApplication with "Uninstall".
                if (status)
                {
                    m.Installed = false;
                    m.AutoUpdate = true;

                    // The item must be an OnlineModule here: the as cast yields null for any other
                    // ModuleItem, and reading ModuleID from null throws.
                    var o = m as OnlineModule;
                    _Container.Resolve<ModuleInstaller.IToolboxPackageInstaller>().DeleteInstalledModule( o.ModuleID);
                    var db = new DialogBox();
                    db.Title = "Restart";
                    db.Message = "A full application restart is required after a module is removed.  ";
                    db.Buttons.Ok = true;
                    DialogBoxStatus status2 = DialogBoxStatus.NotApplicable;

                    BackgroundWorker worker2 = new BackgroundWorker();
                    worker2.WorkerReportsProgress = true;
                    worker2.WorkerSupportsCancellation = false;
                    worker2.DoWork += (s1, args1) =>
                    {
                        var service = _Container.Resolve<DialogBoxService>();
                        status2 = service.Show(db);
                    };
                    worker2.RunWorkerCompleted += (s1, args1) =>
                    {
                        if (status2 == DialogBoxStatus.Ok)
                        {

                            _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Uninstall");
                        }
                    };
                    worker2.RunWorkerAsync();


                }


            };
            worker.RunWorkerAsync();
        }

        private void Restart()
        {

        }
        private RelayCommand _AutoUpdateChangedCommand;
        /// <summary>
        /// Ignores any parameter that is not a ModuleItem. If m.AutoUpdate is currently true, the
        /// password is required; if false, no prompt is shown. The stored value is the inverse of
        /// the current flag: AutoUpdate true plus a correct password stores false. The lists then
        /// reload with download off.
        /// </summary>
        public ICommand AutoUpdateChangedCommand
        {
            get
            {
                if (_AutoUpdateChangedCommand == null)
                    _AutoUpdateChangedCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param != null && param is ModuleItem)
                            {
                                var m = (ModuleItem)param;
                                bool status = false;
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = false;
                                worker.DoWork += (s, args) =>
                                {
                                    if (m.AutoUpdate)
                                    {
                                        var service = _Container.Resolve<ICICPasswordBoxService>();

                                        status = service.Show();
                                    }
                                    else
                                        status = true;
                                };
                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    if (status)
                                    {
                                        InstallModule2.UpdateAutoUpdateStatus(m.ModuleID, !m.AutoUpdate);
                                        DownloadRepositoryModuleLists(false, false);
                                    }
                                };
                                worker.RunWorkerAsync();

                            }
                        }, (param) => true);

                return _AutoUpdateChangedCommand;
            }
        }

        #region Core DownLoad Commands
        private RelayCommand _CoreDownloadCommand;
        /// <summary>
        /// After the password, resolves a ModuleManagerPopupViewModel from the container and sets
        /// CoreFeatures before publishing, so its caption and its repository query already reflect
        /// core features when the shell opens it.
        /// </summary>
        public ICommand CoreDownloadCommand
        {
            get
            {
                if (_CoreDownloadCommand == null)
                    _CoreDownloadCommand = new RelayCommand(
                        (param) =>
                        {
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                var service = _Container.Resolve<ICICPasswordBoxService>();
                                status = service.Show();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status)
                                {
                                    var p = _Container.Resolve<ModuleManagerPopupViewModel>();
                                    p.CoreFeatures = true;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);

                                }
                            };
                            worker.RunWorkerAsync();

                        }, (param) => true);

                return _CoreDownloadCommand;
            }
        }
        #endregion

        private int _SelectedTab;
        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public int SelectedTab
        {
            get { return _SelectedTab; }
            set { _SelectedTab = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        private RelayCommand _OnlineCatalogSetupCommand;
        /// <summary>
        /// Password-gated. The settings popup type is looked up by its full name through
        /// GetTypes.ReturnType and resolved from the container.
        /// </summary>
        public ICommand OnlineCatalogSetupCommand
        {
            get
            {
                if (_OnlineCatalogSetupCommand == null)
                    _OnlineCatalogSetupCommand = new RelayCommand(
                        (param) =>
                        {
                            var service = _Container.Resolve<ICICPasswordBoxService>();
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                status = service.Show();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status)
                                {
                                    // Any exception while finding, resolving, casting or
                                    // publishing the popup is shown as an "Error Opening Setup"
                                    // message instead of escaping the completion handler.
                                    try
                                    {
                                        var type = GetTypes.ReturnType("PriraVik.Desktop.Client.ViewModels.ModuleRepositorySettingsPopupViewModel");
                                        var popup = (PopupViewModelBase)_Container.Resolve(type);
                                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                                    }
                                    catch (Exception ex)
                                    {
                                        var sett = new Message();
                                        sett.Title = "Error Opening Setup";
                                        sett.MessageContents = ex.Message;
                                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(sett);
                                    }
                                }
                            };
                            worker.RunWorkerAsync();

                        }, (param) => true);

                return _OnlineCatalogSetupCommand;
            }
        }


        /// <summary>
        /// Reacts only to WindowState changes. For Normal, the worker's only job is a 50 ms sleep,
        /// so the load runs a moment later from the completion handler on the UI thread.
        /// </summary>
        private void ModuleManagerPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Normal)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += (s, args) =>
                {
                    Thread.Sleep(50);
                };
                worker.RunWorkerCompleted += (s, args) =>
                {

                    FocusUpdate = true;
                    // Repositories are fetched anew on every transition to Normal, selected by
                    // CoreFeatures, and then told to load with download on.
                    var r = OnlineRepositories.Get(_EventAggregator, this.Container, _Logger, CoreFeatures);
                    Repositories = r;

                    if (Repositories.Count < 2)
                        TabHeaderShow = false;
                    else
                        TabHeaderShow = true;

                    DownloadRepositoryModuleLists();
                };
                worker.RunWorkerAsync();
            }
            // Normal and Maximized both name the open state: each opening after at least one
            // install or removal has finished in this instance also offers the restart.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Maximized)
            {
                // The core feature manager never offers it from here.
                if (CoreFeatures || !_Installed)
                    return;


                // Yes publishes ExitRestartApplication with "NewInstall". _Installed is never
                // cleared, so after No the question comes back on the next maximize.
                var db = new DialogBox();
                db.Title = "Restart?";
                db.Message = "The installation of new features requires an application restart.  Would you like to restart now?";
                db.Buttons.Yes = true;
                db.Buttons.No = true;
                DialogBoxStatus status = DialogBoxStatus.NotApplicable;
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                worker.DoWork += (s, args) =>
                {
                    var service = _Container.Resolve<DialogBoxService>();
                    status = service.Show(db);
                };
                worker.RunWorkerCompleted += (s, args) =>
                {
                    if (status == DialogBoxStatus.Yes)
                    {

                        _EventAggregator.GetEvent<ExitRestartApplication>().Publish("NewInstall");
                    }
                };
                worker.RunWorkerAsync();
            }

        }

        private RelayCommand _TestConnectionSetupCommand;
        /// <summary>
        /// Opens the connection-test popup directly, with no password.
        /// </summary>
        public ICommand TestConnectionSetupCommand
        {
            get
            {
                if (_TestConnectionSetupCommand == null)
                    _TestConnectionSetupCommand = new RelayCommand(
                        (param) =>
                        {
                            var p = _Container.Resolve<TestOnlineCatalogPopupViewModel>();
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);
                            return;
                        }, (param) => true);

                return _TestConnectionSetupCommand;
            }
        }

        private OnlineModule _SelectedOnlineDownloadModule;
        /// <summary>
        /// Also raises the dotted name "SelectedOnlineDownloadModule.Versions". The
        /// additional-versions area is shown only when the module has at least one version; a null
        /// module, a null list or an empty list hide it.
        /// </summary>
        public OnlineModule SelectedOnlineDownloadModule
        {
            get { return _SelectedOnlineDownloadModule; }
            set
            {
                _SelectedOnlineDownloadModule = value;
                OnPropertyChanged("SelectedOnlineDownloadModule");
                OnPropertyChanged("SelectedOnlineDownloadModule.Versions");
                if (value == null || value.Versions == null || value.Versions.Count == 0)
                    AdditionalVersionsVisibility = false;
                else
                    AdditionalVersionsVisibility = true;
            }
        }

        private bool _AdditionalVersionsVisibility = false;
        public bool AdditionalVersionsVisibility
        {
            get { return _AdditionalVersionsVisibility; }
            set
            {
                _AdditionalVersionsVisibility = value;
                OnPropertyChanged("AdditionalVersionsVisibility");
            }
        }
        public bool DownloadingModuleList
        {
            get { return _DonwloadingModuleList; }
            set
            {
                _DonwloadingModuleList = value;
                OnPropertyChanged("DownloadingModuleList");
            }
        }

        private ObservableCollection<OnlineImageItem> _LocalImages;
        public ObservableCollection<OnlineImageItem> LocalImages
        {
            get { return _LocalImages; }
            set
            {
                _LocalImages = value;
                OnPropertyChanged("LocalImages");
            }
        }
     
        private ModuleCatalog _InstalledModules;

        /// <summary>
        /// Raises DisplayItemWait first and stops there while there is no repository list yet. The
        /// download flag is true from RepositoryChanged, HiddenCommand and the Normal transition.
        /// It is false after a catalog reload, a repository reset or an auto-update change. Both
        /// flags go to RepositoryModules.Load unchanged.
        /// </summary>
        private void DownloadRepositoryModuleLists(bool download = true, bool hidden = false)
        {
            UpdateDisplayWait();

            if (Repositories == null)
                return;
            foreach (var r in Repositories)
            {
                // The handler is added again on every load, so subscriptions accumulate over
                // reloads; each extra call only re-raises DisplayItemWait.
                r.PropertyChanged += R_PropertyChanged;
                r.Load(download, hidden);
            }
        }

        /// <summary>
        /// Forwards each repository's DisplayWait change as a DisplayItemWait change; other
        /// property names are ignored.
        /// </summary>
        private void R_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DisplayWait")
            {
                UpdateDisplayWait();
            }
        }

        private void UpdateImageList()
        {
        }


        private void UpdateDisplayWait()
        {
            OnPropertyChanged("DisplayItemWait");
        }
        /// <summary>
        /// True while there are no repositories yet, or while any of them still has DisplayWait
        /// set. With three repositories and one still waiting it returns true, and it returns false
        /// only once all three are done.
        /// </summary>
        public bool DisplayItemWait
        {
            get
            {
                if (Repositories == null || Repositories.Count < 1)
                    return true;
                foreach (var r in Repositories)
                {
                    if (r.DisplayWait == true)
                        return true;
                }

                return false;
            }
        }
        private RelayCommand _HelpDownloadCommand;
        public ICommand HelpDownloadCommand
        {
            get
            {
                if (_HelpDownloadCommand == null)
                    _HelpDownloadCommand = new RelayCommand(
                        (param) =>
                        {
                            // Opens the help popup directly, with no password.
                            var p = _Container.Resolve<HelpPopupViewModel>();
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);
                            return;
                        }, (param) => true);

                return _HelpDownloadCommand;
            }
        }

        private RelayCommand _WebRepositoryCommand;
        public ICommand WebRepositoryCommand
        {
            get
            {
                if (_WebRepositoryCommand == null)
                    _WebRepositoryCommand = new RelayCommand(
                        (param) =>
                        {
                            return;
                        }, (param) => true);

                return _WebRepositoryCommand;
            }
        }


        /// <summary>
        /// The payload is ignored: any location change reloads every repository with download on.
        /// </summary>
        private void RepositoryChanged(RepositoryChangedLocationPayload r)
        {
            DownloadRepositoryModuleLists(true, false);
        }

        #region Development Override Commands
        private RelayCommand _DevelopmentCommand;
        /// <summary>
        /// Set after an install passes its checks or after a removal prompt closes. It is never
        /// cleared, and only the maximize handler reads it, to offer a restart.
        /// </summary>
        private bool _Installed;
        /// <summary>
        /// Password-gated; opens IntegrationPopupViewModel limited to Development packages with
        /// Restart off. IntegrationCommand below differs only in showing Integration packages.
        /// </summary>
        public ICommand DevelopmentCommand
        {
            get
            {
                if (_DevelopmentCommand == null)
                    _DevelopmentCommand = new RelayCommand(
                        (param) =>
                        {
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                var service = _Container.Resolve<ICICPasswordBoxService>();
                                status = service.Show();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status)
                                {
                                    var p = _Container.Resolve<IntegrationPopupViewModel>();
                                    p.VisiblePackages = ModuleType.Development;
                                    p.Restart = false;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);

                                }
                            };
                            worker.RunWorkerAsync();

                        }, (param) => true);

                return _DevelopmentCommand;
            }
        }

        private RelayCommand _IntegrationCommand;
        public ICommand IntegrationCommand
        {
            get
            {
                if (_IntegrationCommand == null)
                    _IntegrationCommand = new RelayCommand(
                        (param) =>
                        {
                            var status = false;
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;
                            worker.DoWork += (s, args) =>
                            {
                                var service = _Container.Resolve<ICICPasswordBoxService>();
                                status = service.Show();

                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (status)
                                {
                                    var p = _Container.Resolve<IntegrationPopupViewModel>();
                                    p.VisiblePackages = ModuleType.Integration;
                                    p.Restart = false;
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);

                                }
                            };
                            worker.RunWorkerAsync();

                        }, (param) => true);

                return _IntegrationCommand;
            }
        }
        #endregion
    }
}
