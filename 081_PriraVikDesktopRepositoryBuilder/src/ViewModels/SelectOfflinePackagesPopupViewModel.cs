/*
 * Backs a popup that lists archive files from a chosen folder, lets the user tick some of them,
 * and hands the ticked ones to module registration. SelectFolderCommand fills Packages with
 * InstallPackage rows, and SelectAll or each row's Selected flag marks the choice. InstallCommand
 * then reads each selected archive on a BackgroundWorker. It builds a ModulesToInstallPayload and
 * reports progress to a status dialog keyed by a job GUID. When the worker completes, it closes
 * that dialog, publishes AutoRegisterModules with the payload and minimizes the popup.
 * ReadPackageItem and the delete helpers support that read step.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.RepositoryBuilder.Events;
using PriraVik.Desktop.RepositoryBuilder.Models;
using PriraVik.Desktop.RepositoryBuilder.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public class SelectOfflinePackagesPopupViewModel : PopupViewModelBase, ISelectOfflinePackagesPopupViewModel, IDisposable
    {
        /// <summary>
        /// Event hub that drives the status dialog and announces restart, migration flags and the
        /// modules to register.
        /// </summary>
        IEventAggregator _EventAggregator;
        /// <summary>
        /// Passed to the base popup and used later to resolve the folder dialog service on each
        /// folder pick.
        /// </summary>
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public SelectOfflinePackagesPopupViewModel(ISelectOfflinePackagesPopupView view, IEventAggregator eventaggregator
        , IUnityContainer container
        , ILogger logger
        , IUserSecurityPermissions securityRegistry) : base(view, container, "Select Modules to Add", "Repository Builder", "Select Assemblies to add", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Assigned through the setter, so the collection-changed handler is hooked from the
            // start.
            Packages = new ObservableCollection<InstallPackage>();
            base.PropertyChanged += OfflinePackagePopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Detaches the two handlers this class added; any exception while doing so is swallowed,
        /// so this method does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                base.PropertyChanged -= OfflinePackagePopupViewModel_PropertyChanged;
                if (_Packages != null)
                {
                    _Packages.CollectionChanged -= _Packages_CollectionChanged;
                }
            }
            catch (Exception ex)
            {

            }
        }

        //-------------------------------------------

        private void OfflinePackagePopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change named Select, raised on this view model, is re-raised as Selected for
            // bindings.
            if (e.PropertyName == "Select")
            {
                OnPropertyChanged("Selected");
            }

        }

        ObservableCollection<InstallPackage> _Packages;
        /// <summary>
        /// Replacing the collection moves the CollectionChanged subscription from the old instance
        /// to the new one, so only the current list raises notifications; a null value leaves
        /// nothing hooked.
        /// </summary>
        public ObservableCollection<InstallPackage> Packages
        {
            get { return _Packages; }
            set
            {
                if (_Packages != null)
                {
                    _Packages.CollectionChanged -= _Packages_CollectionChanged;
                }

                _Packages = value;
                OnPropertyChanged("Packages");

                if (_Packages != null)
                {
                    _Packages.CollectionChanged += _Packages_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Every add, remove or reset in the current list re-raises Packages, so bindings to the
        /// whole collection refresh.
        /// </summary>
        private void _Packages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Packages");
        }

        //-------------------------------------------
        RelayCommand _SelectFolderCommand;
        /// <summary>
        /// Lazily creates one command that opens the folder picker and reloads Packages; its
        /// can-execute check always returns true.
        /// </summary>
        public ICommand SelectFolderCommand
        {
            get
            {
                if (_SelectFolderCommand == null)
                {
                    _SelectFolderCommand = new RelayCommand((param) => this.SelectFolderFiles(param),
                                                                                                    (param) => true);
                }
                return _SelectFolderCommand;
            }
        }






        RelayCommand _RestartCommand;
        public ICommand RestartCommand
        {
            get
            {
                if (_RestartCommand == null)
                {
                    // Publishes the restart event first, then the migration-flags event, each with
                    // its own fixed source string.
                    _RestartCommand = new RelayCommand((param) =>
                    {
                        _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Offline Install");
                        _EventAggregator.GetEvent<WriteDatabaseMigrationFlags>().Publish("Offline Installer");
                    },
                                                                                                            (param) => true);
                }
                return _RestartCommand;
            }
        }

        //================================
        #region Helpers
        private string CreateTempCopy(string fileName)
        {

            // Copies an existing file to a fresh temp zip path under Paths.DownloadPath by probing
            // counter values 0, 1, 2 and so on until a name is free; a missing source throws.
            string originalFile = "";
            if (System.IO.File.Exists(fileName))
            {
                int i = 0;
                originalFile = buildTempModuleName(i);
                while (System.IO.File.Exists(originalFile))
                {
                    i += 1;
                    originalFile = buildTempModuleName(i);
                }

                System.IO.File.Copy(fileName, originalFile);
            }
            else
            {
                throw new Exception("File `" + fileName + "` does not exist.");
            }

            return originalFile;
        }

        private string buildTempModuleName(int i = 0)
        {
            // The name combines a timestamp, the counter and a dash-free GUID. For example,
            // counter 2 gives a name ending in _2_ followed by 32 hex characters and .zip.
            string Key = System.Guid.NewGuid().ToString().Replace("-", "");
            string path = Paths.DownloadPath + "tempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff") + "_" + i.ToString() + "_" + Key + ".zip";
            return path;
        }

        //----------
        bool _SelectAll;
        /// <summary>
        /// Setting this writes the same value into every package's Selected and then raises
        /// Packages; the notification name SelectAll comes from cutting set_ off the setter name
        /// set_SelectAll.
        /// </summary>
        public bool SelectAll
        {
            get { return _SelectAll; }
            set
            {
                _SelectAll = value;
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // Each row raises its own Selected change as it is set.
                foreach (InstallPackage pk in this.Packages)
                {
                    pk.Selected = value;
                }
                this.OnPropertyChanged("Packages");
            }
        }

        /// <summary>
        /// Unticks the header flag without going through the setter, so the packages' own Selected
        /// values are left as they are.
        /// </summary>
        private void ClearSelectAll()
        {
            this._SelectAll = false;
            this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
        }

        RelayCommand _InstallCommand;
        public ICommand InstallCommand
        {
            get
            {
                if (_InstallCommand == null)
                {
                    _InstallCommand = new RelayCommand((param) =>
                    {
                        // A new worker is built on each invocation, so each click runs its own
                        // read with its own status job.
                        System.ComponentModel.BackgroundWorker bwYes = new System.ComponentModel.BackgroundWorker
                        {
                            WorkerReportsProgress = true,
                            WorkerSupportsCancellation = true
                        };

                        // The action is invoked right after it is built, so all of this setup runs
                        // synchronously on the command's thread before the worker starts.
                        var func = new Action(() =>
                        {
                            // One GUID ties the open, update and close messages to the same status
                            // dialog job.
                            var processID = Guid.NewGuid().ToString();
                            OpenStatusEvent oevent = new OpenStatusEvent
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Reading Assemblies",
                                Title = "Read Files"
                            };
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oevent);

                            // Filled on the worker thread and read in RunWorkerCompleted, which
                            // runs only after DoWork has returned.
                            var payload = new Events.ModulesToInstallPayload();

                            // DoWork runs off the UI thread and enumerates Packages directly. A
                            // package that fails to read is logged, reported on the status dialog
                            // and skipped, and the loop goes on with the remaining packages.
                            bwYes.DoWork += (s, args) =>
                            {
                                try
                                {
                                    // Deferred query, so each package's Selected flag is evaluated
                                    // during the loop on the worker thread.
                                    var k = from p in Packages
                                            where p.Selected
                                            select p;
                                    foreach (InstallPackage pkg in k)
                                    {
                                        try
                                        {
                                        // Matching is case-sensitive; any of the three substrings
                                        // sends the archive down the shell path instead of
                                        // ReadPackageItem.
                                        if (pkg.Name.Contains("ToolboxShell") || pkg.Name.Contains("Shell.zip") || pkg.Name.Contains("Toolbox Shell"))
                                        {
                                            DownloadFile d = new DownloadFile();
                                            d.DownloadPath = pkg.Path;
                                            d.DownloadError = false;
                                            d.Name = "Desktop Shell";
                                            d.Version = new ModuleVersion(0, 0, 0, 1);
                                            d.PublishDate = DateTime.Now;
                                            d.UnzippedFileName = "ToolboxShell";
                                            // The extraction folder name is stamped to the second.
                                            string unzip = Paths.DownloadPath + "\\Shell" + DateTime.Now.ToString("yyyyMMddHHmmss") + "\\";
                                            string shellCheck = unzip + "PriraVik.Desktop.Client.exe";
                                            System.IO.Compression.ZipFile.ExtractToDirectory(pkg.Path, unzip);
                                            if (System.IO.File.Exists(shellCheck))
                                            {
                                                System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(shellCheck);
                                                // The version is the executable's file version
                                                // string.
                                                d.Version = new ModuleVersion(myFileVersionInfo.FileVersion);
                                            }
                                            TryDeleteFolder(unzip);
                                            payload.Files.Add(d);
                                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage
                                            {
                                                JobGUID = processID,
                                                Message = "Found shell: " + d.Version
                                            });

                                        }
                                        else if (pkg.Name.Contains("PriraVik.Languages"))
                                        {
                                            // Same steps as the shell branch, but the version
                                            // comes from PriraVik.Languages.dll.
                                            DownloadFile d = new DownloadFile();
                                            d.DownloadPath = pkg.Path;
                                            d.DownloadError = false;
                                            d.Name = "Languages File";
                                            d.Version = new ModuleVersion(0, 0, 0, 1);
                                            d.PublishDate = DateTime.Now;
                                            d.UnzippedFileName = "PriraVikLangauges";
                                            string unzip = Paths.DownloadPath + "\\Langagues" + DateTime.Now.ToString("yyyyMMddHHmmss") + "\\";
                                            string checkFile = unzip + "PriraVik.Languages.dll";
                                            System.IO.Compression.ZipFile.ExtractToDirectory(pkg.Path, unzip);
                                            if (System.IO.File.Exists(checkFile))
                                            {
                                                System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(checkFile);
                                                d.Version = new ModuleVersion(myFileVersionInfo.FileVersion);
                                            }
                                            TryDeleteFolder(unzip);
                                            payload.Files.Add(d);
                                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage
                                            {
                                                JobGUID = processID,
                                                Message = "Found PriraVik Languages: " + d.Version
                                            });

                                        }
                                        else
                                        {
                                            // Throws on an unreadable or malformed archive; the
                                            // catch below logs the error and the loop continues.
                                            var pkt = ReadPackageItem(pkg.Path);
                                            // ReadPackageItem names settings-only archives
                                            // "Non-Module: " plus the folder, so this upper-case
                                            // check drops them from the payload without an error.
                                            if (!pkt.Name.ToUpper().Contains("NON-MODULE"))
                                            {
                                                DownloadFile d = new DownloadFile();
                                                d.DownloadPath = pkg.Path;
                                                d.DownloadError = false;
                                                d.Name = pkt.Name;
                                                // pkt.Version is the version string read from the
                                                // archive's package.config.
                                                d.Version = new ModuleVersion(pkt.Version);
                                                d.PublishDate = DateTime.Now;
                                                d.UnzippedFileName = pkt.Name;

                                                payload.Files.Add(d);
                                                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage
                                                {
                                                    JobGUID = processID,
                                                    Message = "Found Module: " + d.Name + " ver. " + pkt.Version
                                                });
                                            }
                                        }
                                        }
                                        catch (Exception pkgEx)
                                        {
                                            // The full exception goes to the log, while the dialog
                                            // gets only its message.
                                            _Logger.Log("Error reading " + pkg.Name + ": " + pkgEx, "RepositoryBuilder", severity: TraceEventType.Error);
                                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage
                                            {
                                                JobGUID = processID,
                                                Message = "Error reading " + pkg.Name + ": " + pkgEx.Message
                                            });
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {


                                }

                            };

                            // Runs after DoWork ends, even when the outer catch has swallowed an
                            // error, so the dialog closes and whatever was collected is still
                            // published.
                            bwYes.RunWorkerCompleted += (s, args) =>
                            {
                                // The status dialog is closed through the cancel event for this
                                // job GUID.
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel
                                {
                                    JobGUID = processID
                                });
                                _EventAggregator.GetEvent<AutoRegisterModules>().Publish(payload);
                                this.WindowState = PopupWindowState.Minimized;

                            };

                            bwYes.RunWorkerAsync();

                        });

                        func();
                    },
                                                                                                        (param) => true);
                }
                return _InstallCommand;
            }
        }

        /// <summary>
        /// Extracts an archive into a timestamped folder under Paths.ModulePath and reads its
        /// manifest; settingFile.XML takes priority over package.config when both exist. Problems
        /// are gathered into one message and thrown as a single Exception at the end, so callers
        /// get either a filled PackageItem or an exception.
        /// </summary>
        public PackageItem ReadPackageItem(string file)
        {
            string strmsg = "";
            Models.PackageItem pkg = new Models.PackageItem();
            string path = Paths.ModulePath + "GarbageTempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff");
            try
            {

                // The archive's own creation time becomes the PublishDate.
                DateTime creationTime = System.IO.File.GetCreationTime(file);
                System.IO.Compression.ZipFile.ExtractToDirectory(file, path);
                string csvFilename = path + @"\package.config";
                string settingsFile = path + @"\settingFile.XML";
                if (System.IO.File.Exists(settingsFile))
                {
                    ModuleSettingsFile msf = new ModuleSettingsFile();
                    System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer(msf.GetType());
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(settingsFile))
                    {
                        msf = (ModuleSettingsFile)deserializer.Deserialize(sr);
                        pkg.FolderName = msf.Folder;
                        pkg.FileName = file;
                        // This prefix is what InstallCommand filters out with its NON-MODULE
                        // check.
                        pkg.Name = "Non-Module: " + msf.Folder;
                        pkg.PackageID = Guid.NewGuid().ToString();
                        pkg.Version = msf.Version.ToString();
                        pkg.PublishDate = creationTime;

                    }
                }
                else if (System.IO.File.Exists(csvFilename))
                {
                    // package.config holds an XML-serialized list of the infrastructure
                    // InstallPackage type, not the InstallPackage class in this file.
                    List<PriraVik.Client.Infrastructure.Modules.InstallPackage> entries = new List<PriraVik.Client.Infrastructure.Modules.InstallPackage>();
                    System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer(entries.GetType());
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(csvFilename))
                    {
                        entries = (List<PriraVik.Client.Infrastructure.Modules.InstallPackage>)deserializer.Deserialize(sr);
                    }
                    // An empty list is reported as an error; otherwise only the first entry is
                    // used.
                    if (entries.Count == 0)
                    {
                        strmsg += "Error reading:  (" + file + ") package list is empty." + "\n";
                    }
                    else
                    {
                        // Drops the last four characters of the extract name, so Reports.zip
                        // becomes Reports.
                        pkg.FolderName = entries[0].ExtractFileName.Substring(0, entries[0].ExtractFileName.Length - 4);
                        pkg.Name = entries[0].ModuleName;
                        pkg.PackageID = Guid.NewGuid().ToString();
                        pkg.Version = entries[0].VersionNumber;
                        pkg.PublishDate = creationTime;
                    }
                }
                else
                {
                    strmsg += "Error installing:  (" + file + ") package file is missing." + "\n";
                }
            }
            catch (Exception ex)
            {

                // Clears files left by a partial extraction before the message is built.
                TryDeleteFolder(path);
                string extraMSG = ex.Message.ToUpper();
                var msg1 = "Error decompressing module for import into the client.\n" + ex.Message;
                // Messages containing "is denied" are replaced with the longer explanation, which
                // still ends with the original message.
                if (ex.Message.Contains("is denied"))
                {
                    msg1 = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed.\n" + ex.Message.ToString();
                }
                strmsg += (msg1 + "\n\n");

            }

            // Any accumulated text, whether from a missing or empty manifest or from the catch,
            // becomes one thrown exception.
            if (strmsg.Length > 0)
            {
                throw new Exception(strmsg);
            }
            return pkg;
        }

        /// <summary>
        /// Deletes one file if it exists and swallows any failure.
        /// </summary>
        private void TryDeleteFile(string file)
        {
            try
            {
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Deletes every file under the folder, recursing into subfolders; a failed file deletion
        /// is swallowed by TryDeleteFile.
        /// </summary>
        private void TryDeleteFolder(string folder)
        {
            if (System.IO.Directory.Exists(folder))
            {
                foreach (var i in System.IO.Directory.GetFiles(folder))
                {
                    TryDeleteFile(i);
                }
                foreach (var i in System.IO.Directory.GetDirectories(folder))
                {
                    TryDeleteFolder(i);
                }
            }
        }

        /// <summary>
        /// Lets the user pick a folder, then replaces Packages with that folder's archive files
        /// sorted by name, all unticked.
        /// </summary>
        private void SelectFolderFiles(object param)
        {
            string defaultFolder = @"E:\000 Toolbox Production Packages\";
            string title = "Select Package Folder";

            // FolderSelected starts as true, so the outcome depends on what the dialog service
            // writes back; if it reports no selection, the preset default path is kept.
            var openFolder = new OpenFolder
            {
                Title = title,
                CreateFolderAllowed = true,
                RootFolder = Environment.SpecialFolder.MyComputer,
                SelectedFolder = defaultFolder,
                FolderSelected = true
            };

            var folderDialog = this._Container.Resolve<IOpenFolderDialogService>();

            folderDialog.GetSelectedFolder(ref openFolder);

            if (openFolder.FolderSelected)
            {
                defaultFolder = openFolder.SelectedFolder;
            }

            // An empty or nonexistent folder leaves the current Packages unchanged.
            if (string.IsNullOrEmpty(defaultFolder) || !System.IO.Directory.Exists(defaultFolder))
                return;

            List<InstallPackage> fileList = new List<InstallPackage>();
            foreach (string i in System.IO.Directory.GetFiles(defaultFolder))
            {
                // GetExtension returns only the last part, so a.tar.gz yields .gz.
                var extension = System.IO.Path.GetExtension(i).ToLower().Trim();
                // Substring checks, so for example .tgz also matches through gz.
                if (extension.Contains("zip") || extension.Contains("tar") || extension.Contains("gz") || extension.Contains("ren2zip") || extension.Contains("zap") || extension.Contains("zaz"))
                {
                    InstallPackage pkt = new InstallPackage();
                    pkt.Name = System.IO.Path.GetFileNameWithoutExtension(i);
                    pkt.Path = i;
                    pkt.Selected = false;

                    fileList.Add(pkt);
                }
            }

            //-------------
            Packages = new ObservableCollection<InstallPackage>();
            // The new collection is assigned before filling, so the setter hooks it and each Add
            // raises Packages.
            foreach (InstallPackage pkt in fileList.OrderBy(k => k.Name).ToList())
            {
                Packages.Add(pkt);
            }
        }
        #endregion

    }

    /// <summary>
    /// One archive row in the popup: display name, full file path and a tick flag, each raising
    /// change notification when set.
    /// </summary>
    public class InstallPackage : BaseModel
    {
        string _Name;
        bool _Selected;
        string _Path;

        /// <summary>
        /// Sets the defaults through the setters, so the fields start as false and empty strings
        /// rather than null.
        /// </summary>
        public InstallPackage()
        {
            Selected = false;
            Name = "";
            Path = "";
        }

        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
                // The notification name comes from the setter's method name, so set_Selected
                // becomes Selected.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Path
        {
            get
            {
                return _Path;
            }
            set
            {
                _Path = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
    }
}
