/*
 * Holds the repository builder's EULA, module, package and upload commands, plus the code that
 * works out the local repository folder layout from saved settings. LoadPath reads the root folder
 * and FTP settings, builds every sub-folder and catalog path from that root, and creates the
 * folders; the other methods then read and write catalogs at those paths. The package and cleaning
 * commands change the in-memory Repository and Packages and then save both catalogs, reloading the
 * repository where the saved state must be re-read. FTP and SFTP uploads save all catalogs first,
 * then push the whole root folder on a BackgroundWorker, sending progress to FTPStatus and to a
 * status dialog keyed by uploadGUID.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Wizard;
using PriraVik.Client.Infrastructure.ShellInitialization;
using PriraVik.Desktop.RepositoryBuilder.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {
        /// <summary>
        /// Each command here is created once on first read and cached in its backing field, and its
        /// CanExecute always returns true. This one gives the current EULA a new GUID string as its
        /// UniqueID, and does nothing while CurrentEULA is null.
        /// </summary>
        public ICommand GenerateEulaIDCommand
        {
            get
            {
                if (_GenerateEulaIDCommand == null)
                {
                    _GenerateEulaIDCommand = new RelayCommand(
                        (param) =>
                        {
                            if (CurrentEULA != null)
                            {
                                CurrentEULA.UniqueID = Guid.NewGuid().ToString();
                            }
                        },
                            (param) =>
                            {
                                return true;
                            }
                        );
                }
                return _GenerateEulaIDCommand;
            }
        }
        public ICommand ClearEulaCommand
        {
            get
            {
                if (_ClearEulaCommand == null)
                {
                    _ClearEulaCommand = new RelayCommand(
                        (param) =>
                        {
                            // Setting focus to false before the new EulaItem is assigned makes the
                            // later assignment to true always a change from false, even when focus
                            // was already requested.
                            FocusEulaFileName = false;
                            CurrentEULA = new Models.EulaItem();
                            FocusEulaFileName = true;
                        },
                            (param) =>
                            {
                                return true;
                            }
                        );
                }
                return _ClearEulaCommand;
            }
        }

        public ICommand GenerateEulaUpdateIDCommand
        {
            get
            {
                if (_GenerateEulaUpdateIDCommand == null)
                {
                    _GenerateEulaUpdateIDCommand = new RelayCommand(
                        (param) =>
                        {
                            if (CurrentEULA != null)
                            {
                                // Sets the grouping ID rather than UniqueID, so a new EULA entry
                                // can share one EulaGroupingID with the entries it updates while
                                // keeping its own UniqueID.
                                CurrentEULA.EulaGroupingID = Guid.NewGuid().ToString();
                            }
                        },
                            (param) =>
                            {
                                return true;
                            }
                        );
                }
                return _GenerateEulaUpdateIDCommand;
            }
        }

        public ObservableCollection<PriraVik.Client.Infrastructure.ModuleRepository.EulaItem> EULAs
        {
            get { return _EULAs; }
            // Replacing the whole collection raises a change notice for EULAs, so bindings pick up
            // the new instance; changes inside the collection are reported by ObservableCollection
            // itself.
            set
            {
                _EULAs = value;
                OnPropertyChanged("EULAs");
            }
        }
        public ICommand ImportPackageCommand
        {
            get
            {
                if (_ImportPackageCommand == null)
                {
                    _ImportPackageCommand = new RelayCommand(
                        (param) =>
                        {
                            // The command parameter is passed to ClickPackagesAdd unchanged.
                            ClickPackagesAdd(param);
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }
                return _ImportPackageCommand;
            }
        }

        public ICommand CleanCommand
        {
            get
            {
                if (_CleanCommand == null)
                {
                    _CleanCommand = new RelayCommand(
                        (param) =>
                        {
                            CleanCatalog();
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }
                return _CleanCommand;
            }
        }

        /// <summary>
        /// Trims the catalogs to the newest version of each module, then drops every package that
        /// no remaining version refers to. Both catalogs are reloaded from disk first, so any
        /// unsaved in-memory edits are thrown away before trimming.
        /// </summary>
        private void CleanCatalog()
        {
            ///Lets remove any older entries
            LoadRepository();
            LoadPackages();
            foreach (var mod in Repository)
            {
                // Example: versions 1.0, 1.1 and 2.0 with LatestVersionNumber 2.0 leave only 2.0.
                // Any version entries equal to the latest are all kept. A module with one version
                // is not touched.
                if (mod.Versions.Count > 1)
                {
                    var latest = mod.LatestVersionNumber;
                    mod.Versions.RemoveAll(k => k.Version != latest);
                }
            }
            ///Lets make sure no one is keeping old non-current packages
            List<OnlinePackageRepositoryItem> Delete = new List<OnlinePackageRepositoryItem>();
            // A package is kept if any PackageID in any remaining version matches it. The scan
            // runs after version trimming, so packages used only by removed versions are collected
            // here.
            foreach (var p in Packages)
            {
                bool found = false;
                foreach (var mod in Repository)
                {
                    foreach (var v in mod.Versions)
                    {
                        if (v.Packages.Count(k => k.PackageID == p.PackageID) > 0)
                        {
                            found = true;
                        }
                    }
                }
                if (!found)
                {
                    Delete.Add(p);
                }
            }
            // Removal happens in a second loop because removing from Packages while the first
            // foreach is still running over it would throw.
            foreach (var d in Delete)
            {
                Packages.Remove(d);
            }
            // Packages are saved before the repository, in the same order AddPackageCommand uses.
            SavePackages();
            SaveRepository();
        }
        public ICommand AddPackageCommand
        {
            get
            {
                if (_AddPackageCommand == null)
                {
                    _AddPackageCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // Builds a version entry for the selected module from the package
                                // form. A null SelectedRepositoryItem or CurrentPackage, or a
                                // version string that ModuleVersion cannot take, throws here and
                                // is reported by the catch below.
                                var pack = new OnlinePackageGroup()
                                {
                                    FeatureChanges = CurrentPackage.AdditionalInformation,
                                    ParentGroupID = SelectedRepositoryItem.ModuleID,
                                    Packages = CurrentPackage.Packages.ToList(),
                                    PublishDate = CurrentPackage.PublishDate,
                                    Version = new ModuleVersion(CurrentPackage.Version),
                                    PackageGroupID = CurrentPackage.PackageID
                                };
                                SelectedRepositoryItem.Versions.Add(pack);
                                // The selected module is held in a local so its ModuleID is still
                                // at hand after LoadRepository replaces the repository objects.
                                // The reload means the object bound before is no longer the one in
                                // _repository.
                                var selected = SelectedRepositoryItem;
                                SavePackages();
                                SaveRepository();
                                ClearAddPackage();
                                LoadRepository();
                                // Single throws if the reloaded repository has no module with this
                                // ModuleID, or has more than one. That exception is shown as a
                                // Package Error message, even though the version has already been
                                // saved by then.
                                SelectedRepositoryItem = _repository.Single(k => k.ModuleID == selected.ModuleID);
                            }
                            catch (Exception ex)
                            {
                                // Any failure in the steps above is turned into a message shown
                                // through the event aggregator instead of being rethrown.
                                var msg = new Message()
                                {
                                    Title = "Package Error",
                                    MessageContents = ex.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }
                return _AddPackageCommand;
            }
        }

        private void SelectParent(string guid)
        {

        }
        private void ClearAddModule()
        {
            // Resets the module form to a blank ParentModule and allows the GUID to be edited,
            // unlike EditModuleCommand, which sets EditGUID to false for an existing module.
            ModuleEditing = new ParentModule();
            ///Set focus to the name
            FocusName = true;
            EditGUID = true;
        }
        public bool FocusImagePath
        {
            get { return _FocusImagePath; }
            set
            {
                _FocusImagePath = value;
                OnPropertyChanged("FocusImagePath");
            }
        }
        private void ClearAddImage()
        {
            // Clears the image form and requests focus on the image path field.
            CurrentImageItem = new ImageItem();
            ///Set focus to the components
            FocusImagePath = true;
        }

        public ICommand RemoveAllModulesCommand
        {
            get
            {
                if (_RemoveAllModulesCommand == null)
                {
                    _RemoveAllModulesCommand = new RelayCommand(
                        (param) =>
                        {
                            // Parameters that are not an OnlineModule are ignored.
                            if (param is OnlineModule)
                            {
                                var mod = (OnlineModule)param;

                                var db = new DialogBox
                                {
                                    Title = "Delete?",
                                    Message = "Do you wish to remove completely the module directory structure on the local system?"
                                };
                                db.Buttons.Yes = true;
                                db.Buttons.No = true;
                                // The status starts at Cancel, so if the dialog never returns Yes
                                // (or DoWork throws), the directory is kept. Only a Yes result
                                // deletes it.
                                var status = DialogBoxStatus.Cancel;
                                // The confirmation dialog is shown from DoWork, and its result is
                                // written to the captured status variable, which the completion
                                // handler then reads.
                                var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                                worker.DoWork += (s, args) =>
                                {
                                    var dialogService = _Container.Resolve<DialogBoxService>();
                                    status = dialogService.Show(db);
                                };
                                worker.RunWorkerCompleted += (s, args) =>
                                {
                                    try
                                    {
                                        if (status == DialogBoxStatus.Yes)
                                        {
                                            // The folder is the module's name under the local
                                            // Modules folder. It is deleted recursively, and any
                                            // I/O error is swallowed, so a failed delete leaves no
                                            // message.
                                            var fullPath = _Path + "\\" + mod.ModuleName;
                                            if (Directory.Exists(fullPath))
                                            {
                                                Directory.Delete(fullPath, true);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                };
                                worker.RunWorkerAsync();
                                // These lines run right after the worker starts and do not wait
                                // for the answer. The module is removed from the catalog and saved
                                // whatever the user picks; the dialog result only decides whether
                                // the local folder is deleted.
                                Repository.Remove(mod);
                                SaveRepository();
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }
                return _RemoveAllModulesCommand;
            }
        }
        public ICommand EditModuleCommand
        {
            get
            {
                if (_EditModuleCommand == null)
                {
                    _EditModuleCommand = new RelayCommand(
                        (param) =>
                        {
                            ///If Param is an actual Online Module lets make it a parent and edit
                            if (param is OnlineModule)
                            {
                                // Copies the module's fields into a ParentModule for the edit
                                // popup. EditGUID is set to false so an existing module keeps its
                                // ID.
                                var mod = (OnlineModule)param;
                                EditGUID = false;
                                var editModule = new ParentModule()
                                {
                                    CoreModule = mod.CoreModule,
                                    Description = mod.Description,
                                    Name = mod.ModuleName,
                                    GUID = mod.ModuleID,
                                    DevRestricted = mod.DevelopmentRestricted,
                                    PriraVikRestricted = mod.PriraVikRestricted,
                                    InstallWizard = mod.InstallWizardVisible,
                                    HiddenPackage = mod.Hidden,
                                    ThreeDigitProductCode = mod.ThreeDigitProductCode,
                                    ProductCodeCheckDigit = mod.ProductCodeCheckDigit,
                                    ProductSolutionGUID = mod.ModuleUniqueSecurityGUID
                                };
                                // The image is attached only when Images is loaded and contains an
                                // entry whose ImageGUID matches the module's ImageID. Otherwise
                                // the edit model has no image set.
                                if (Images != null && Images.Count(k => k.ImageGUID == mod.ImageID) > 0)
                                {
                                    editModule.Image = Images.First(k => k.ImageGUID == mod.ImageID);
                                }
                                // The popup view model comes from the container and gets the
                                // shared image list and catalog path. Publishing OpenPopupWindow
                                // hands it to whatever subscriber shows the window.
                                var p = _Container.Resolve<PackageGroupPopupViewModel>();
                                p.Images = Images;
                                p.CatalogPath = _CatalogPath;
                                p.ModuleEditing = editModule;
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                    }
                return _EditModuleCommand;
            }
        }

        /// <summary>
        /// Creates the folder if it is missing. Failures are shown as an I/O message instead of
        /// being thrown, so MakeFolders goes on to the remaining folders after one fails.
        /// </summary>
        private void CreateFolder(string folder)
        {
            try
            {
                //Create the directory if it does not exist
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }
            catch (Exception ex)
            {
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message()
                {
                    Title = "I/O Folder Error",
                    MessageContents = "Error creating folder: " + Environment.NewLine + folder + Environment.NewLine + ex.Message
                });
            }
        }
        private void LoadPath(string s = "")
        {
            // Chooses the level and key for loading settings. With no settings context it uses the
            // machine level and the local machine name. A Machine context uses its MachineName, a
            // User context uses its UserName, and any other level keeps an empty key.
            var implLevel = default(SettingsImplementationLevel);
            string mach = "";
            var contxt = _Container.Resolve<ISettingsContext>();
            if (contxt == null)
            {
                implLevel = SettingsImplementationLevel.Machine;
                mach = Environment.MachineName;
            }
            else
            {
                implLevel = contxt.ImplementationLevel;
                if (contxt.ImplementationLevel == SettingsImplementationLevel.Machine)
                {
                    mach = contxt.MachineName;
                }
                else if (contxt.ImplementationLevel == SettingsImplementationLevel.User)
                {
                    mach = contxt.UserName;
                }
            }
            // When the named settings collection is null, no paths are set. Each Single call
            // throws if its key is missing or appears more than once.
            var set = _Container.Resolve<ISettingsCollection>("Repository Settings");
            if (set != null)
            {
                set.Load(implLevel, mach);
                _RootCatalogPath = set.Values.Single(k => k.Key == "Modules-44F1-repPath-20180820").Value;
                sFTP = set.Values.Single(k => k.Key == "Repo_IsFTP").ValueBool;
                FTPServer = set.Values.Single(k => k.Key == "Repo_FTPUrl").Value;
                FTPUser = set.Values.Single(k => k.Key == "Repo_FTP_USERID").Value;
                FTPPort = set.Values.Single(k => k.Key == "Repo_Port").Value;
                // Makes sure the root ends with a backslash before the sub-folders are appended.
                // Example: a root of D:\Repo becomes D:\Repo\, giving D:\Repo\Modules\ and
                // D:\Repo\Modules\Catalog.XML.
                if (!_RootCatalogPath.EndsWith(@"\"))
                {
                    _RootCatalogPath += @"\";
                }
                if (!_Path.EndsWith(@"\"))
                {
                    _Path += @"\";
                }

                // Every working folder is derived from the root, so changing the root setting
                // moves the whole layout. The package catalog sits beside the module catalog in
                // Modules.
                _Path = _RootCatalogPath + @"Modules\";
                _CatalogPath = _Path + @"Catalog.XML";
                _PackageCatalogPath = _Path + @"PackageCatalog.XML";
                _ShellPath = _RootCatalogPath + @"Shells\";
                _SEEDPath = _RootCatalogPath + @"SEEDS\";
                _HelpFilePath = _RootCatalogPath + @"Help\";
                _EULALibraryPath = _RootCatalogPath + @"EULA\";
                _ImageFilePath = _RootCatalogPath + @"Images\";
                _CoreLibraryPath = _RootCatalogPath + @"CoreLibrary\";
                // Folders are created before the catalog file paths are built. The sub-folder
                // paths already end with a backslash here because they are built from literals
                // that do, so the checks below leave them unchanged.
                MakeFolders();
                if (!_HelpFilePath.EndsWith(@"\"))
                {
                    _HelpFilePath += @"\";
                }
                if (!_ShellPath.EndsWith(@"\"))
                {
                    _ShellPath += @"\";
                }
                if (!_SEEDPath.EndsWith(@"\"))
                {
                    _SEEDPath += @"\";
                }
                if (!_EULALibraryPath.EndsWith(@"\"))
                {
                    _EULALibraryPath += @"\";
                }

                if (!_ImageFilePath.EndsWith(@"\"))
                {
                    _ImageFilePath += @"\";
                }
                if (!_CoreLibraryPath.EndsWith(@"\"))
                {
                    _CoreLibraryPath += @"\";
                }

                // Each catalog file lives inside its own folder. The shell catalog uses the same
                // file name as the module catalog, but in the Shells folder.
                _CoreLibraryCatalogPath = _CoreLibraryPath + @"CoreLibraryCatalog.XML";
                _ShellCatalogPath = _ShellPath + @"Catalog.XML";
                _SEEDCatalogPath = _SEEDPath + @"SeedList.XML";
                _HelpFileCatalogPath = _HelpFilePath + @"HelpFileCatalog.XML";
                _ImageFileCatalogPath = _ImageFilePath + @"ImageCatalog.XML";
                _EULACatalogPath = _EULALibraryPath + @"EULACatalog.XML";
            }

        }
        /// <summary>
        /// Creates the root first, then each sub-folder, using the paths LoadPath has just set.
        /// </summary>
        private void MakeFolders()
        {
            CreateFolder(_RootCatalogPath);
            CreateFolder(_Path);
            CreateFolder(_ShellPath);
            CreateFolder(_CoreLibraryPath);
            CreateFolder(_SEEDPath);
            CreateFolder(_HelpFilePath);
            CreateFolder(_ImageFilePath);
            CreateFolder(_EULALibraryPath);
        }
        public string FTPServer
        {
            get { return _FTPServer; }
            set
            {
                _FTPServer = value;
                OnPropertyChanged("FTPServer");
            }
        }
        public string FTPUser
        {
            get { return _FTPUser; }
            set
            {
                _FTPUser = value;
                OnPropertyChanged("FTPUser");
            }
        }
        public string FTPPort
        {
            get { return _FTPPort; }
            set
            {
                _FTPPort = value;
                OnPropertyChanged("FTPPort");
            }
        }

        public string FTPPassword
        {
            get { return _FTPPassword; }
            set
            {
                _FTPPassword = value;
                OnPropertyChanged("FTPPassword");
            }
        }
        /// <summary>
        /// Chooses SFTP over plain FTP for both the URL scheme and the upload service used in
        /// FTPUpload.
        /// </summary>
        public bool sFTP
        {
            get { return _sFTP; }
            set
            {
                _sFTP = value;
                OnPropertyChanged("sFTP");
            }
        }
        public ICommand UploadDEVCommand
        {
            get
            {
                if (_UploadDEVCommand == null)
                {
                    _UploadDEVCommand = new RelayCommand(
                        (param) =>
                        {
                            // The parameter must be the view's PasswordBox; any other non-null
                            // type throws InvalidCastException here. The false argument sends the
                            // upload to the development folder.
                            var pass = (System.Windows.Controls.PasswordBox) param;
                            FTPUpload(false, pass);
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }
                return _UploadDEVCommand;
            }
        }
        public ICommand OpenSettingsCommand
        {
            get
            {
                if (_OpenSettingsCommand == null)
                {
                    _OpenSettingsCommand = new RelayCommand(
                        (param) =>
                        {
                            OpenSettings();
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }
                return _OpenSettingsCommand;
            }
        }

        public ICommand UploadPRODCommand
        {
            get
            {
                if (_UploadPRODCommand == null)
                {
                    _UploadPRODCommand = new RelayCommand(
                        (param) =>
                        {
                            ///Bring up a proceed popup.
                            var msg = "Are you sure you want to upload to the pre-production staging environment?";
                            var title = "Pre-Stage Upload";
                            var proceedStatus = false;
                            var proceed = _Container.Resolve<IProceedPopupService>();
                            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                            worker.DoWork += (s, args) =>
                            {
                                proceedStatus = proceed.GetProceedStatus(msg, title);
                            };
                            worker.RunWorkerCompleted += (s, args) =>
                            {
                                if (proceedStatus)
                                {
                                    // The PasswordBox is cast only after confirmation, and true
                                    // selects the production folder.
                                    var pass = (System.Windows.Controls.PasswordBox)param;
                                    FTPUpload(true, pass);
                                }
                                else
                                {
                                    _Container.Resolve<IApplicationCommands>().NotificationAreaMessage("Pre-Release upload aborted.");
                                }
                            };
                            worker.RunWorkerAsync();
                        },
                        (param) =>
                        {
                            return true;
                        }
                        );
                }
                return _UploadPRODCommand;
            }
        }

        private void OpenSettings()
        {
            // Uses the same context rules as LoadPath to pick the settings level and key, so the
            // editor shows the same settings values that LoadPath reads.
            var implLevel = default(SettingsImplementationLevel);
            string mach = "";
            var contxt = _Container.Resolve<ISettingsContext>();
            if (contxt == null)
            {
                implLevel = SettingsImplementationLevel.Machine;
                mach = Environment.MachineName;
            }
            else
            {
                implLevel = contxt.ImplementationLevel;
                if (contxt.ImplementationLevel == SettingsImplementationLevel.Machine)
                {
                    mach = contxt.MachineName;
                }
                else if (contxt.ImplementationLevel == SettingsImplementationLevel.User)
                {
                    mach = contxt.UserName;
                }
            }
            var set = _Container.Resolve<ISettingsCollection>("Repository Settings");
            if (set != null)
            {
                set.Load(implLevel, mach);
                // The editor view model is found from its type name and typed as dynamic, so the
                // SettingItem assignment is bound at run time. Nothing opens when the settings
                // collection is null.
                dynamic s = _Container.Resolve(GetTypes.ReturnType("PriraVik.Desktop.Client.ViewModels.SettingEditItemPopupViewModel"));
                s.SettingItem = set;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(s);
            }
        }
        private void FTPFile(string status)
        {
            // Posts a line to the status dialog for the current upload job through the UI
            // dispatcher, using the job ID set by FTPUpload.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = uploadGUID, Message = status });
            }));
               
        }

        /// <summary>
        /// Parses FTPPort and falls back to 22 when it is not a valid integer. Example: "2222"
        /// gives 2222, while "" or "abc" gives 22. Only the SFTP upload gets this number; the FTP
        /// URL uses the raw FTPPort text.
        /// </summary>
        private int ftpPort
        {
            get
            {
                int result = 22; ///sftp
                if (!int.TryParse(this.FTPPort, out result))
                {
                    result = 22;
                }
                return result;
            }
        }
        private void FTPUpload(bool prod, System.Windows.Controls.PasswordBox p)
        {
            // Every catalog and the update time are saved before the upload starts, so the
            // uploaded tree holds the current state.
            CatalogHelper.SaveRepository(Repository.ToList(), Path.GetDirectoryName(_CatalogPath));
            SaveUpdateTime();
            SaveAll();
            string url = "";
            if (sFTP)
            {
                url = "sftp://" + FTPServer + ":" + FTPPort;
            }
            else
            {
                url = "ftp://" + FTPServer + ":" + FTPPort;
            }
            if (prod)
            {
                url += "/" + @"Production Repository/";
            }
            else
            {
                url += "/" + @"Development Repository/";
            }
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // A new job ID is created for each upload. It ties the status dialog opened here to
            // the close event sent when the worker finishes. The dialog cannot be cancelled.
            uploadGUID = System.Guid.NewGuid().ToString();
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = uploadGUID,
                Message = "Uploading Files",
                Title = "Uploading Files"
            });
            worker.DoWork += (s, args) =>
            {
                try
                {
                    FTPUpdate("******************************************************************");
                    FTPUpdate("Starting FTP Upload to: " + url + " from " + _RootCatalogPath);
                    FTPUpdate("******************************************************************");
                    FTPUpdate("");
                    if (sFTP)
                    {
                        // Uploads the whole local root folder. A null PasswordBox throws at
                        // SecurePassword inside this try, so it is logged like any other upload
                        // failure.
                        _Container.Resolve<IsFTPUpload>().Upload(url, _RootCatalogPath, FTPUser, p.SecurePassword, ftpPort);

                    }
                    else
                    {
                        _Container.Resolve<IFTPUpload>().Upload(url, _RootCatalogPath, FTPUser, p.SecurePassword);
                    }
                }
                catch (Exception ex)
                {
                    // Upload errors are not rethrown. They only show up as a line in FTPStatus.
                    FTPUpdate("Upload Exception: " + ex.Message);
                }
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                // Closes the status dialog for this job whether the upload succeeded or failed.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = uploadGUID
                });
            };
            worker.RunWorkerAsync();
        }
        private void FTPUpdate(string s)
        {
            // Called from the worker thread, so the change is dispatched to the UI thread. Each
            // line goes in front of the text, so the newest line comes first. Example: after "A"
            // and then "B" the text is B, newline, A, newline.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                FTPStatus = s + Environment.NewLine + FTPStatus;
            }));
        }

        public string FTPStatus
        {
            get { return _FTPStatus; }
            set
            {
                _FTPStatus = value;
                // Inside the setter the current method name is set_FTPStatus. Dropping its first
                // four characters gives FTPStatus, the property name sent in the change notice.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
    }
}
