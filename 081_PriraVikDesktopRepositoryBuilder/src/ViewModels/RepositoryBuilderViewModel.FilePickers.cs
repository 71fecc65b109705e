/*
 * Holds the repository builder view model's file and folder picking, along with small helpers for
 * versions, deletes and the import package. Each picker resolves a dialog service from the
 * container, fills a request object and shows it. When something is picked, it copies the path
 * into the matching current item or shell property. Most pickers drop a focus flag before the
 * dialog and raise one afterwards so a bound field can take focus again. Adding a package reads it
 * on a BackgroundWorker while a status dialog opened through the event aggregator is shown, then
 * closes the dialog and puts the result in CurrentImportPackage.
 */
#pragma warning disable IDE1006 // Naming Styles

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RepositoryBuilder.Models;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public partial class RepositoryBuilderViewModel : ViewModelBase, IRepositoryBuilderViewModel
    {

        #region file info

        private string HighestVersion(List<PriraVik.Client.Infrastructure.Modules.InstallPackage> packages)
        {
            ModuleVersion version = new ModuleVersion("0.0.0.1");
            try
            {
                foreach (var p in packages)
                {
                    try
                    {
                        // A version that fails to parse skips only that package, so the remaining
                        // packages are still compared.
                        ModuleVersion v = new ModuleVersion(p.VersionNumber);
                        if (v > version) { version = v; }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
            return version.ToString();
        }

        /// <summary>
        /// Setting FocusImportPackageName to false before it is set back to true guarantees a real
        /// change of the flag. A bound view sees a transition even if the flag was already true,
        /// and focus returns to the name field on the fresh, empty PackageItem.
        /// </summary>
        private void ClearImportPackage()
        {
            FocusImportPackageName = false;
            CurrentImportPackage = new PackageItem();
            FocusImportPackageName = true;
        }

        /// <summary>
        /// Clears the package being imported
        /// </summary>
        public ICommand ClearImportPackageCommand
        {
            get
            {
                // Built once and kept in the backing field, so every read from a binding returns
                // the same command. Its can-execute check always returns true.
                if (_ClearImportPackageCommand == null)
                {
                    _ClearImportPackageCommand = new RelayCommand(
                        param => this.ClearImportPackage(),
                        param => true
                    );
                }
                return _ClearImportPackageCommand;
            }
        }

        /// <summary>
        /// Same lazy, cached pattern as the import command. It runs ClearAddImage and can always
        /// execute.
        /// </summary>
        public ICommand ClearImageCommand
        {
            get
            {
                if (_ClearImageCommand == null)
                {
                    _ClearImageCommand = new RelayCommand(
                        param => this.ClearAddImage(),
                        param => true
                    );
                }
                return _ClearImageCommand;
            }
        }
        #endregion

        

        /// <summary>
        /// Attempts to delete a folder and all files within that folder
        /// </summary>
        /// <param name="s">Folder to delete</param>
        private static void tryDeleteFolder(string s)
        {
            // Deletes the folder recursively. Any exception, such as a missing folder or a locked
            // file, is swallowed, so the caller gets no sign of whether the delete happened.
            try { Directory.Delete(s, true); }
            catch (Exception) { }
        }

        /// <summary>
        /// Attempts to delete a file
        /// </summary>
        /// <param name="s">File to delete</param>
        private static void tryDeleteFile(string s)
        {
            // Any exception from the delete is swallowed, as with the folder helper, so the caller
            // cannot tell if the file was removed.
            try { System.IO.File.Delete(s); } catch (Exception) { }
        }

        /// <summary>
        /// Indicates if the repository downloader is not installed
        /// </summary>
        public bool DisplayDownloaderWarning
        {
            // Looked up by type name on every read. It is true when GetTypes.ReturnType cannot
            // find the downloader's main view model type.
            get { return GetTypes.ReturnType("RepositoryDownloader.ViewModels.MainViewModel") == null; }
        }

        public string DownloaderError { get; set; }

        /// <summary>
        /// Opens a dialog to get a file for the EULA
        /// </summary>
        /// <param name="param"></param>
        private void ChangeEULAFile(object param)
        {
            // Focus leaves the EULA name field while the dialog is open and is restored at the
            // end, whether or not a file was picked.
            FocusEULAName = false;
            var openFile = _Container.Resolve<IOpenFileDialogService>();
            OpenFile obj = new OpenFile();
            obj.Filter = @"EULA XPS (*.xps)|*.xps|All files (*.*)|*.* ";
            obj.Title = "Select EULA XPS Package";
            obj.MultiSelect = false;
            obj.StartingPath = @"C:\ELBETIA MODULES\ZippedModules";
            this.FocusHelpModule = false;
            // The dialog service fills obj through the ref parameter. FileSelected and
            // SelectedFileName are only meaningful after this call.
            openFile.OpenFileDialog(ref obj);
            if (obj.FileSelected == true)
            {
                // MultiSelect is false, so only the first selected name is used. PublishDate
                // records when the file was picked, not the file's own timestamp.
                CurrentEULA.FileName = obj.SelectedFileName[0];
                CurrentEULA.PublishDate = DateTime.Now;
                // Only members of CurrentEULA changed, not the property itself, so the
                // notification is raised by name to refresh bindings on the item.
                OnPropertyChanged("CurrentEULA");
            }
            FocusEULAName = true;
        }

        /// <summary>
        /// Opens a dialog to get a file for the help package
        /// </summary>
        /// <param name="param"></param>
        private void ChangeHelpFile(object param)
        {
            var openFile = _Container.Resolve<IOpenFileDialogService>();
            OpenFile obj = new OpenFile();
            obj.Filter = @"PriraVik HELP Package (*.zip)|*.zip|All files (*.*)|*.* ";
            obj.Title = "Select HELP Package";
            obj.MultiSelect = false;
            obj.StartingPath = @"C:\ELBETIA MODULES\ZippedModules";
            this.FocusHelpModule = false;
            openFile.OpenFileDialog(ref obj);
            if (obj.FileSelected == true)
            {
                // Same flow as the EULA picker. It sets the path and a pick-time PublishDate, then
                // raises the notification for CurrentHelpFile.
                CurrentHelpFile.FileName = obj.SelectedFileName[0];
                CurrentHelpFile.PublishDate = DateTime.Now;
                OnPropertyChanged("CurrentHelpFile");
            }
            this.FocusHelpModule = true;
        }

        /// <summary>
        /// Opens a dialog to get a file for the Core Library
        /// </summary>
        /// <param name="param"></param>
        private void ChangeLibraryFile(object param)
        {
            var openFile = _Container.Resolve<IOpenFileDialogService>();
            OpenFile obj = new OpenFile();
            obj.Filter = @"PriraVik ZIP files (*.zip)|*.*";
            obj.StartingPath = _LastPath;
            obj.Title = "Select Core Library";
            obj.MultiSelect = false;
            obj.StartingPath = @"C:\ELBETIA MODULES\ZippedModules";
            this.FocusImageDesc = false;
            openFile.OpenFileDialog(ref obj);
            if (obj.FileSelected == true)
            {
                CurrentLibrary.FileName = obj.SelectedFileName[0];
                CurrentLibrary.PublishDate = DateTime.Now;
                OnPropertyChanged("CurrentLibrary");
                // Remembers the folder of the chosen file in _LastPath, the same field the image
                // picker updates.
                _LastPath = System.IO.Path.GetDirectoryName(obj.SelectedFileName[0]);
            }
            FocusLibraryName = true;
        }

        private void ChangeImageFile(object param)
        {
            var openFile = _Container.Resolve<IOpenFileDialogService>();
            OpenFile obj = new OpenFile();
            obj.Filter = @"All files (*.*)|*.*";
            obj.StartingPath = _LastPath;
            obj.Title = "Select Image";
            obj.MultiSelect = false;
            obj.StartingPath = @"C:\ELBETIA MODULES\ZippedModules";
            this.FocusImageDesc = false;
            openFile.OpenFileDialog(ref obj);
            if (obj.FileSelected == true)
            {
                CurrentImageItem.FileName = obj.SelectedFileName[0];
                CurrentImageItem.PublishDate = DateTime.Now;
                OnPropertyChanged("CurrentImageItem");
                // Stores the chosen file's folder in _LastPath, shared with the library picker.
                _LastPath = System.IO.Path.GetDirectoryName(obj.SelectedFileName[0]);
            }
            this.FocusImageDesc = true;
        }

        /// <summary>
        /// Opens a dialog to get a file for the Shell Library
        /// </summary>
        /// <param name="param"></param>
        private void ChangeShellFile(object param)
        {
            var openFile = _Container.Resolve<IOpenFileDialogService>();
            OpenFile obj = new OpenFile();
            obj.Filter = @"PriraVik Shell Package (*.zip)|*.zip|All files (*.*)|*.* ";
            obj.Title = "Select Shell Package";
            obj.MultiSelect = false;
            obj.StartingPath = @"C:\ELBETIA MODULES\ZippedModules";
            this.FocusImportPackageName = false;
            openFile.OpenFileDialog(ref obj);

            if (obj.FileSelected == true)
            {
                // The shell is held in separate view model properties rather than an item. The
                // path and date are set, and ShellVersion is reset to an empty string alongside
                // them.
                ShellFileName = obj.SelectedFileName[0];
                ShellDate = DateTime.Now;
                ShellVersion = "";
            }
        }

        /// <summary>
        /// Opens a dialog to get a file for the SEED file
        /// </summary>
        /// <param name="param"></param>
        private void ChangeSEEDFile(object param)
        {
            var openFile = _Container.Resolve<IOpenFileDialogService>();
            OpenFile obj = new OpenFile();
            obj.Filter = @"PriraVik SEED Package (*.zip)|*.zip|All files (*.*)|*.* ";
            obj.Title = "Select SEED Package";
            obj.MultiSelect = false;
            obj.StartingPath = @"C:\ELBETIA MODULES\ZippedModules";
            this.FocusSEEDDescription = false;
            openFile.OpenFileDialog(ref obj);

            if (obj.FileSelected == true)
            {
                // Unlike the other pickers, only the file name is stored here. No PublishDate is
                // set and no change notification is raised for the seed item.
                CurrentSeedItem.FileName = obj.SelectedFileName[0];
            }
            this.FocusSEEDDescription = true;
        }

        private void ClickImportPackages(object param)
        {
            // The folder dialog starts at My Computer and does not allow creating new folders.
            // Only a confirmed selection is passed on to ImportPackagesFolder.
            var openFolder = new OpenFolder
            {
                CreateFolderAllowed = false,
                Title = "Select Existing Module Folder",
                RootFolder = System.Environment.SpecialFolder.MyComputer
            };

            var folderDialog = _Container.Resolve<IOpenFolderDialogService>();
            folderDialog.GetSelectedFolder(ref openFolder);
            if (openFolder.FolderSelected)
            {
                ImportPackagesFolder(openFolder.SelectedFolder);
            }
        }

        private void ClickPackagesAdd(object param)
        {
            var openFile = _Container.Resolve<IOpenFileDialogService>();
            OpenFile obj = new OpenFile();
            obj.Filter = @"PriraVik Package (*.zip)|*.zip|All files (*.*)|*.* ";
            obj.Title = "Select Package";
            obj.MultiSelect = false;
            obj.StartingPath = @"C:\ELBETIA MODULES\ZippedModules\";
            string otherFolder = @"Y:\ZippedModules\";
            // The fixed local folder is the default starting path. If the Y: folder exists, it
            // replaces the default.
            if (System.IO.Directory.Exists(otherFolder)) { obj.StartingPath = otherFolder; }
            this.FocusImportPackageName = false;
            openFile.OpenFileDialog(ref obj);

            if (obj.FileSelected == true)
            {
                // Each selected file gets its own worker, job GUID and status dialog. With
                // MultiSelect false, this loop runs at most once.
                foreach (string file in obj.SelectedFileName)
                {
                    var bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    PackageItem pi = new PackageItem();

                    // Show dialog (for info only)
                    string processID = System.Guid.NewGuid().ToString();
                    // The GUID in processID ties this open event to the cancel event raised on
                    // completion, so the matching status dialog is closed.
                    var sendOpenEvent = new OpenStatusEvent();
                    sendOpenEvent.AllowCancel = false;
                    sendOpenEvent.JobGUID = processID;
                    sendOpenEvent.Message = "Reading Package";
                    sendOpenEvent.Title = "Reading Package";
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(sendOpenEvent);

                    // Start task to read data
                    bw.DoWork += (s, args) =>
                    {
                        // Runs on a worker thread and replaces the captured pi with the item read
                        // from the file. FileName is set afterwards so the item records the path
                        // that was picked.
                        pi = ReadPackageItem(file);
                        pi.FileName = file;
                    };

                    // Close dialog and use data
                    bw.RunWorkerCompleted += (s, args) =>
                    {
                        // Raised through the worker's captured synchronization context, and raised
                        // even if DoWork threw. In that case pi is still the empty PackageItem
                        // created before the worker started.
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                        // If a package with the same name already exists and has an UpdateID, that
                        // ID is copied onto the newly read item before it becomes the current
                        // import package.
                        OnlinePackageRepositoryItem opri = Packages.FirstOrDefault(k => k.Name == pi.Name);
                        if (opri != null && opri.UpdateID != null) { pi.UpdateID = opri.UpdateID; }
                        CurrentImportPackage = pi;
                        this.FocusImportPackageName = true;
                    };
                    bw.RunWorkerAsync();
                }
            }
        }
    }
}
