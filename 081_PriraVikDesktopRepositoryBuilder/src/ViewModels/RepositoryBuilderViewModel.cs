/*
 * Serves as the view model for a repository-building screen. The constructor stores the injected
 * services, creates the editing objects and collections, resets each editing area, subscribes
 * handlers to aggregator events, and starts a background load of catalog settings that selects the
 * repository automatically when exactly one is configured. Commands open the root catalog folder,
 * open the downloader view by type name, or publish a popup for choosing offline packages.
 * AutoCheckIn, raised by the AutoRegisterModules event, sends each downloaded file to shell,
 * language-file or package registration. It then matches the registered packages against each
 * module's latest package group to add new version groups, and publishes a text report of the
 * outcome.
 */
using PriraVik.Desktop.RepositoryBuilder.Views;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PriraVik.Desktop.RepositoryBuilder.Models;
using PriraVik.Desktop.RepositoryBuilder.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using System.Windows;
using System.ComponentModel;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Diagnostics;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel, IViewModel
    {

        //*****************************************************************************
        //
        //  Private Members
        //
        //
        //*****************************************************************************
        #region Private ViewModel members

        #region Common
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Path fields start as empty strings, while _RootCatalogPath stays null until the
        /// constructor assigns it a fixed folder.
        /// </summary>
        private string _Path = "";
        private string _CatalogPath = "";
        private string _PackageCatalogPath = "";
        private string _ShellCatalogPath = "";
        private string _RootCatalogPath;
        private string _SEEDCatalogPath = "";
        private string _ShellPath = "";
        private string _SEEDPath = "";
        private string _HelpFilePath = "";
        private string _ImageFilePath = "";
        private string _HelpFileCatalogPath = "";
        private string _ImageFileCatalogPath = "";
        private string _CoreLibraryCatalogPath = "";
        private string _CoreLibraryPath = "";

        private string _EULACatalogPath = "";
        private string _EULALibraryPath = "";

        #endregion
        #region PELVAVIO

        /// <summary>
        /// Package names grouped under the PELVAVIO region; PELVAVIOCore holds the same text that
        /// AutoCheckIn compares a package FolderName against as a literal.
        /// </summary>
        private string[] _PELVAVIOMigration = new string[] { "PriraVik.Desktop.GUI.PELVAVIO.Import" };
        private string[] _PELVAVIOLocation = new string[] { "PELVAVIO.Location.DataProvider" };
        private string PELVAVIOCore = "PELVAVIOShipping";
        private string TNTLMF = "PELVAVIOLocationProvider";
        private string[] _PELVAVIOCore = new string[] {
                "PelvavioDllPrint",
               "PELVAVIO.WebServices",
               "PELVAVIO.Shipping.ShippingProvider",
               "PELVAVIO.Shipping.ShipmentValidation",
               "PELVAVIO.Shipping.ServiceAvailability",
               "PELVAVIO.Shipping.GUI",
               "PELVAVIO.Shipping.EDI",
               "PELVAVIO.Shipping.DataProvider",
               "PELVAVIO.Shipping.Database.GUI",
               "PELVAVIO.Shipping.BusinessObjects" };
        #endregion

        private RelayCommand _OpenPathCommand;
        /// <summary>
        /// Starting folder, the root of the C: drive.
        /// </summary>
        private string _LastPath = @"C:\";
        private string uploadGUID = "";
        #endregion



        //*****************************************************************************
        //
        // ViewModel Constructor
        //
        //
        //*****************************************************************************
        #region Public ViewModel Constructors

        public RepositoryBuilderViewModel(IRepositoryBuilderView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Repository Builder")
        {
            _EventAggregator = eventaggregator;
            _Container = container;

            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // LoadPath is also the SettingsSaved handler, so it takes a string; here it runs once
            // with an empty string before _RootCatalogPath is assigned on the next line.
            LoadPath("");
            _RootCatalogPath = @"C:\0_ToolboxCatalog\";
            // The editing objects and collections are created here, before any subscribed handler
            // or the background load can run, so those code paths find non-null instances.
            Packages = new ObservableCollection<PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageRepositoryItem>();
            ModuleEditing = new ParentModule();
            CurrentPackage = new Package();
            CurrentSeedItem = new SEEDItem();
            CurrentImageItem = new ImageItem();
            CurrentEULA = new EulaItem();
            EULAs = new ObservableCollection<PriraVik.Client.Infrastructure.ModuleRepository.EulaItem>();
            Images = new ObservableCollection<PriraVik.Client.Infrastructure.ModuleRepository.OnlineImageItem>();

            CurrentLibrary = new CoreLibrary();
            // The downloader warning text is preset, so it is available to the view from the
            // start.
            DownloaderError = "Warning:  Some features may not function until the Repository Downloader Module is installed.";


            ClearAddModule();
            ClearAddPackage();
            ClearShell();
            ClearSeedItem();
            ClearLibrary();
            ClearEULA();
            ClearHelpFile();
            



            // Each aggregator event is wired to its handler before DisplayOnStart starts the
            // background load, which is the last step of construction.
            this._EventAggregator.GetEvent<SettingsSaved>().Subscribe(LoadPath);
            this._EventAggregator.GetEvent<ReloadPackageRepositoryEvent>().Subscribe(SelectAndLoadParent);
            _EventAggregator.GetEvent<RepositorySelected>().Subscribe(LoadRepository);
            _EventAggregator.GetEvent<AutoRegisterModules>().Subscribe(AutoCheckIn);
            _EventAggregator.GetEvent<FileUploaded>().Subscribe(FTPFile);
            _EventAggregator.GetEvent<FTPUploadStatus>().Subscribe(FTPUpdate);
            DisplayOnStart();

        }

        private void SelectSingleRepository()
        {


        }


        /// <summary>
        /// Loads the catalog settings off the UI thread after a 100 ms pause, then marshals the
        /// repository selection back to the UI dispatcher. DisplaySelectRepository runs from
        /// RunWorkerCompleted once DoWork has returned.
        /// </summary>
        private void DisplayOnStart()
        {


            //run in background
            BackgroundWorker loadProcess = new BackgroundWorker();
            loadProcess.WorkerReportsProgress = true;
            loadProcess.WorkerSupportsCancellation = false;
            // Declared outside the delegate so the dispatched action closes over the same loaded
            // settings instance.
            ModuleCatalogSettings gatheredSettingsPayload = null;
            loadProcess.DoWork += delegate (object s, DoWorkEventArgs args)
            {

                Thread.Sleep(100);
                gatheredSettingsPayload = new ModuleCatalogSettings(null, _Container);
                gatheredSettingsPayload.Load();
                // BeginInvoke queues the selection on the UI dispatcher and does not wait, so
                // DoWork returns right after queuing it.
                Application.Current.Dispatcher.BeginInvoke(
                   new Action(() =>
                   {
                       // Auto-selection only happens with exactly one configured repository; with
                       // zero or several, _ActiveRepository is left as it was.
                       if (gatheredSettingsPayload.Repositories.Count == 1)
                       {
                           _ActiveRepository = PriraVik.Client.Infrastructure.ModuleRepository.ActiveModuleRepository.GetRepository(_Container, gatheredSettingsPayload.Repositories[0].UniqueID);
                           // The field is set directly rather than through a property, so the
                           // change notification is raised by hand.
                           OnPropertyChanged("ActiveRepository");
                           RepositoryName = gatheredSettingsPayload.Repositories[0].Description;
                       }
                   }));


            };
            loadProcess.RunWorkerCompleted += delegate (Object s, RunWorkerCompletedEventArgs args)
            {
                DisplaySelectRepository();

            };
            loadProcess.RunWorkerAsync();
        }

        #endregion





        //*****************************************************************************
        //
        //  Public Properties
        //
        //
        //*****************************************************************************

        #region Public ViewModel Properties

        public string RootCatalogPath
        {
            get { return _RootCatalogPath; }
        }
        #endregion

        #region Public Commands

        /// <summary>
        /// Created on first access and then reused; CanExecute always returns true.
        /// </summary>
        public ICommand OpenPathCommand
        {
            get
            {
                if (_OpenPathCommand == null)
                {
                    _OpenPathCommand = new RelayCommand(param =>
                {
                    // UseShellExecute with the "open" verb passes the folder path to the OS shell,
                    // which opens it in the file browser instead of trying to run it as a program.
                    Process.Start(new ProcessStartInfo { FileName = _RootCatalogPath, UseShellExecute = true, Verb = "open" });

                }, param => true);
                }
                return _OpenPathCommand;
            }
        }
        #region DownloadGUI

        private RelayCommand _DownloadCommand;
        public ICommand DownloadCommand
        {
            get
            {
                if (_DownloadCommand == null)
                {
                    _DownloadCommand = new RelayCommand(param =>
                    {

                        // The view type is looked up from a full type-name string, so this project
                        // needs no compile-time reference to it; the resolved type is then handed
                        // to OpenView under the title "Repository Builder"'s sibling name
                        // "Repository Downloader".
                        Type T = GetTypes.ReturnType("RepositoryDownloader.ViewModels.MainViewModel");
                        _Container.Resolve<IApplicationCommands>().OpenView("Repository Downloader", T);
                    }, param => true);
                }
                return _DownloadCommand;

            }
        }
        #endregion
      
        #region AutoCheckInCommand

        private RelayCommand _AutoCheckInCommand;
        public ICommand AutoCheckInCommand
        {
            get
            {
                if (_AutoCheckInCommand == null)
                {
                    _AutoCheckInCommand = new RelayCommand(param =>
                    {

                        // CanExecute is always true, so the command stays enabled and the
                        // missing-repository check happens only when it executes, by throwing.
                        if (_ActiveRepository == null)
                        {
                            throw new Exception("Repository must be selected.");
                        }
                        // The popup view model comes from the container and is shown by publishing
                        // it on OpenPopupWindow, not by opening a window directly.
                        SelectOfflinePackagesPopupViewModel vm = _Container.Resolve<SelectOfflinePackagesPopupViewModel>();

                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

                    }, param => true);
                }
                return _AutoCheckInCommand;

            }
        }

        #endregion
        /// <summary>
        /// Writes the Repository list into the directory that contains _CatalogPath, then runs the
        /// remaining save steps in a fixed order, ending with the core repository.
        /// </summary>
        private void SaveAll()
        {
            CatalogHelper.SaveRepository(Repository.ToList(), Path.GetDirectoryName(_CatalogPath));

            SaveUpdateTime();
            SavePackages();
            SaveRepository();
            SaveShells();
            SaveImages();
            SaveEULAs();
            SaveHelp();
            SaveCoreRepository();

        }
      


        /// <summary>
        /// Replaces the languages zip in the core library with the given file after three checks.
        /// The file must exist, the version must be non-empty, and registerDate must be no older
        /// than 30 days. For example, a date 31 days back throws, while AutoCheckIn always passes
        /// DateTime.Now and so passes this check.
        /// </summary>
        private void AddLanguageFile(string fileName, string version, DateTime registerDate)
        {



            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                throw new Exception("Shell file not found.");
            }

            if (string.IsNullOrEmpty(version))
            {
                throw new Exception("Shell version can not be empty.");
            }
            if (registerDate < DateTime.Now.AddDays(-30))
            {
                throw new Exception("registration date is too old.");
            }




            // First throws if no entry has exactly this file name. The entry is taken out,
            // updated, and added back, so it ends up after the other items.
            var pkg = CoreLibrary.First(k => k.FileName == "PriraVik.Languages.zip");
            CoreLibrary.Remove(pkg);
            pkg.PublishDate = DateTime.Now;
            // The version string is parsed by ModuleVersion; AutoCheckIn supplies it from the
            // downloaded item's Version.ToString().
            pkg.Version = new ModuleVersion(version);





            CoreLibrary.Add(pkg);



            // _CoreLibraryPath is joined by plain concatenation, so it must already end with a
            // directory separator.
            string ShellFilePath = _CoreLibraryPath + "PriraVik.Languages.zip";
            // The old file is removed first because File.Copy without an overwrite flag throws
            // when the destination already exists.
            if (File.Exists(ShellFilePath))
            {
                tryDeleteFile(ShellFilePath);
            }

            File.Copy(fileName, ShellFilePath);



            //save the repository
            SaveCoreRepository();
        }

        /// <summary>
        /// Runs in two phases. First, each downloaded file is routed by a case-insensitive name
        /// match: "SHELL" is tested before "LANGUAGES FILE", so a name containing both goes to
        /// AddShell. Everything else is registered as a package. Second, the registered packages
        /// are grouped into new versions of existing modules, and a report is published.
        /// </summary>
        private void AutoCheckIn(ModulesToInstallPayload payload)
        {

            string report = "";

            List<PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageRepositoryItem> RegisteredPackages = new List<PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageRepositoryItem>();
            foreach (var item in payload.Files)
            {


                if (item.Name.ToUpper().Contains("SHELL"))
                {
                    AddShell(item.DownloadPath, item.Version.ToString(), DateTime.Now);

                    report += "Shell automaticly installed ver: " + item.Version.ToString() + Environment.NewLine;

                }
                else if (item.Name.ToUpper().Contains("LANGUAGES FILE"))
                {
                    AddLanguageFile(item.DownloadPath, item.Version.ToString(), DateTime.Now);
                    report += "PriraVik Languages automaticly installed ver: " + item.Version.ToString() + Environment.NewLine;

                }
                else
                {

                    // The UpdateID is resolved in order: an existing package with the same Name
                    // and a non-null UpdateID, then one with the same FolderName, then fixed IDs
                    // for two specific folder names. Otherwise the method throws, which ends the
                    // whole check-in, while files handled earlier in the loop stay registered.
                    PackageItem pi = ReadPackageItem(item.DownloadPath);
                    pi.FileName = item.DownloadPath;
                    var ex = Packages.FirstOrDefault(k => k.Name == pi.Name);
                    if (ex != null && ex.UpdateID != null)
                    {
                        pi.UpdateID = ex.UpdateID;
                    }
                    else
                    {
                        ex = Packages.FirstOrDefault(k => k.FolderName == pi.FolderName);
                        if (ex != null && ex.UpdateID != null)
                        {
                            pi.UpdateID = ex.UpdateID;
                        }
                        else if (pi.FolderName == "PELVAVIOShipping")
                        {
                            pi.UpdateID = "edf5a735-3533-4ff4-b67c-9a9ab1f85b49"; //hard coded temp fix
                        }
                        else if (pi.FolderName == "")
                        {
                            pi.UpdateID = "fe8e9ca5-da2b-4ab6-a89c-4b26fd794744";//launch pad,
                        }
                        else
                        {

                            throw new Exception("You must manually import packages because item: " + pi.Name + " is new and has no existing update ID");
                        }
                    }

                    // The item AddPackage returns is collected so the second phase can match it by
                    // FolderName and UpdateID.
                    PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageRepositoryItem packageItem = AddPackage(pi);

                    RegisteredPackages.Add(packageItem);
                }
            }

            string errorString = "";
            // For each module, the package group to compare against is its only version or the one
            // matching LatestVersionNumber.
            foreach (PriraVik.Client.Infrastructure.ModuleRepository.OnlineModule RepositoryItem in Repository)
            {



                PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageGroup PackageGroup = null;
                try
                {
                    // An empty Versions list makes the index throw. That error is caught and
                    // appended to errorString, PackageGroup stays null, and the module is skipped.
                    if (RepositoryItem.Versions.Count < 2)
                    {
                        PackageGroup = RepositoryItem.Versions[0];
                    }
                    else
                    {
                        // Versions are matched by their string form, so First throws when no
                        // group's version text equals LatestVersionNumber's.
                        PackageGroup = RepositoryItem.Versions.First(k => k.Version.ToString() == RepositoryItem.LatestVersionNumber.ToString());
                    }
                }
                catch (Exception ex)
                {

                    errorString += "Error finding item for: " + RepositoryItem.ModuleName + ex.Message;
                }

                if (PackageGroup == null)
                {
                    continue;
                }

                foreach (PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageRepositoryItem pkg in PackageGroup.Packages)
                {
                    try
                    {
                        // The first package in the group with a registered match triggers the
                        // build of a new group. The inner loop removes every matching registered
                        // package, so later packages of the same group find no match and no second
                        // group is built.
                        if (RegisteredPackages.Count(k => k.FolderName == pkg.FolderName && k.UpdateID == pkg.UpdateID) > 0)
                        {
                            string repred = "";
                            PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageGroup newPackageGroup = new PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageGroup();


                            // The new group gets a fresh GUID, the current time, and a change note
                            // marking it as an automatic check-in.
                            newPackageGroup.FeatureChanges = "Auto Check In" + DateTime.Now.ToString();
                            newPackageGroup.PackageGroupID = Guid.NewGuid().ToString();
                            newPackageGroup.PublishDate = DateTime.Now;
                            foreach (PriraVik.Client.Infrastructure.ModuleRepository.OnlinePackageRepositoryItem pk1 in PackageGroup.Packages)
                            {
                                if (RegisteredPackages.Count(k => k.FolderName == pk1.FolderName && k.UpdateID == pk1.UpdateID) > 0)
                                {
                                    var offlineItem = RegisteredPackages.First(k => k.FolderName == pk1.FolderName && k.UpdateID == pk1.UpdateID);
                                    RegisteredPackages.Remove(offlineItem);
                                    repred += "  " + offlineItem.FileName + Environment.NewLine;
                                    newPackageGroup.Packages.Add(offlineItem);
                                    // The group's version is overwritten on every match, so it
                                    // ends as the version of the last matched package.
                                    newPackageGroup.Version = offlineItem.Version;
                                }
                            }




                            // The new group is accepted only if every package of the latest group
                            // was matched. For example, a three-package group with two matches is
                            // reported as a failure, and those two packages, already removed from
                            // RegisteredPackages, are not listed later as not installed.
                            if (newPackageGroup.Packages.Count == PackageGroup.Packages.Count)
                            {

                                repred = "Updated " + RepositoryItem.ModuleName + " to ver: " + newPackageGroup.Version + Environment.NewLine + repred + Environment.NewLine;
                                // The new group's version must be strictly greater than the
                                // module's latest; an equal version is rejected with an error.
                                if (newPackageGroup.Version > RepositoryItem.LatestVersionNumber)
                                {
                                    RepositoryItem.Versions.Add(newPackageGroup);

                                }
                                else
                                {
                                    errorString += "Can not register group: " + RepositoryItem.ModuleName + " because the version number is not greater." + Environment.NewLine + repred;

                                }


                            }
                            else
                            {

                                errorString += "Module group " + RepositoryItem.ModuleName + " failure to match existing packages.  You must manually edit." + Environment.NewLine;

                            }

                            // The listing of matched files is appended to the report on success
                            // and failure alike.
                            report = report + repred;
                        }
                    }
                    catch (Exception ex)
                    {

                        errorString += "Error finding item for: " + RepositoryItem.ModuleName + ex.Message;
                    }

                }




            }
            // Packages no group consumed are each put at the front of the report, so they appear
            // in reverse order of registration.
            foreach (var i in RegisteredPackages)
            {
                report = i.FileName + " not installed." + Environment.NewLine + report;
            }
            // Any collected errors put a header and the error text ahead of the rest of the
            // report.
            if (errorString.Length > 0)
            {
                report = " !!!! ERROR  !!!!" + Environment.NewLine + "Module catalog can not be auto mapped" + Environment.NewLine + errorString + Environment.NewLine + report;
            }
            // The whole result is shown by publishing a DisplayTextString event titled "Module
            // Registration", not by returning it.
            _EventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem { Text = report, TitleName = "Module Registration" });

            return;
        }

        #endregion
    }
}
