/*
 * Creates a ZIP backup of the settings folder and keeps the list of earlier backups for a popup
 * window. A backup runs on a worker task. The settings folder is copied recursively into a
 * timestamped temp folder while the local database server is stopped. The copy is then zipped into
 * the chosen backup folder, the temp folder is removed and the ZIP is recorded in the
 * ToolboxBackups store. Progress reaches a status dialog through events that all carry processId:
 * ShowStatus opens it, Notify updates it and CloseNotify closes it.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Views;
using PriraVik.DataHelper;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using PriraVik.Desktop.Client.Models;
using Paths = PriraVik.Client.Infrastructure.Paths;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class BackupToolboxFolderPopupViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, PriraVik.Desktop.Client.ViewModels.IBackupToolboxFolderPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IDispatcher _Dispatcher;
        private IApplicationCommands _Commands;
        private ToolboxBackups _backups;
        /// <summary>
        /// One id per view model instance. Every status event of every backup started here carries
        /// it, so the dialog opened by ShowStatus matches the one Notify updates and CloseNotify
        /// closes.
        /// </summary>
        private string processId = Guid.NewGuid().ToString();
        public BackupToolboxFolderPopupViewModel(IBackupToolboxFolderPopupView view,
                                                 IEventAggregator eventaggregator,
                                                 IUnityContainer container,
                                                 PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
                                                 IUserSecurityPermissions securityRegistry)
            : base(view, container, "Toolbox Folder Backup", "SHELL", "ToolboxFolderBackup", PriraVik.Client.Infrastructure.PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _Dispatcher = _Container.Resolve<IDispatcher>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            // The default target is a ToolboxBackups folder under the user's Personal folder. It
            // already ends in a backslash, so file names can be appended by plain concatenation.
            this.BackupFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ToolboxBackups\\"; ;
            // The store is built over the settings path. Backups() reads the recorded backups from
            // it, and the property is reassigned after each add or delete so the bound list
            // refreshes.
            _backups = new ToolboxBackups(PriraVik.Client.Infrastructure.Paths.SettingsPath);
            // The default name is "TB_" plus today's yyyyMMdd. Because it already holds today's
            // date, Backup does not append the date a second time when naming the ZIP.
            this.BackupName = "TB_" + DateTime.Now.ToString("yyyyMMdd");
            Backups = _backups.Backups();
        }

        private string _BackupFolderPath;
        public string BackupFolderPath
        {
            get { return _BackupFolderPath; }
            set
            {
                _BackupFolderPath = value;
                // BackupMessage is built from BackupFolderPath, so its change is raised here as
                // well.
                OnPropertyChanged("BackupFolderPath");
                OnPropertyChanged("BackupMessage");

            }
        }

        public string BackupMessage
        {
            get
            {
                string message = "Select the folder path where a backup of Toolbox should be created.\n\nAdministrator rights may be required.";
                message = message.Replace("DELETE_PATH", PriraVik.Client.Infrastructure.Paths.SettingsPath);
                message = message.Replace("COPY_PATH", BackupFolderPath);
                return message;
            }
        }

        private string _BackupName;
        public string BackupName
        {
            get { return _BackupName; }
            set
            {
                _BackupName = value;
                OnPropertyChanged("BackupName");
            }
        }

        #region Commands

        /// <summary>
        /// Runs on the worker task started by CreateBackupCommand. Any exception it throws is
        /// caught there, and its message is shown on the UI thread after the status dialog is
        /// closed.
        /// </summary>
        private void Backup()
        {
            ShowStatus(processId);
            // Assigning through the property raises change notifications. The trailing backslash
            // lets the ZIP name below be appended by plain concatenation.
            if (!BackupFolderPath.EndsWith(@"\")) BackupFolderPath = BackupFolderPath + @"\";
            if (!System.IO.Directory.Exists(this.BackupFolderPath)) System.IO.Directory.CreateDirectory(this.BackupFolderPath);
            // The temp folder name carries the current date and time to the second, under the
            // system temp path.
            string copyFolder = System.IO.Path.GetTempPath() + "\\PriraVikToolbox_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            if (!System.IO.Directory.Exists(copyFolder)) System.IO.Directory.CreateDirectory(copyFolder);
            // The local database server is stopped only for the copy. It is restarted on the copy
            // failure path and again before zipping, so every path out of this step starts it
            // again.
            Database.StopLocalDBServer();
            try
            {
                Copy(processId, PriraVik.Client.Infrastructure.Paths.SettingsPath, copyFolder);
            }
            catch
            {
                // On a copy failure the server is restarted and the partial temp copy is removed.
                // The original exception is then rethrown with its stack intact.
                Database.StartLocalDBServer();
                TryDeleteFolder(copyFolder);
                throw;
            }
            Notify(processId, "Building Toolbox ZIP Backup file.  This may take up to 5 minutes.");
            DateTime dt = DateTime.Now;
            string cutOff = dt.ToString("yyyyMMdd");
            // Spaces and slashes are stripped from the name. Example: "My Backup" gives
            // "<folder>Toolbox_MyBackup", which lacks today's date, so "_yyyyMMdd" is added and
            // then "_HHmmss_fffff.ZIP". The default "TB_<today>" already holds the date and gets
            // only the time part.
            string zipFn = this.BackupFolderPath + "Toolbox_" + this.BackupName.Replace(" ", "").Replace("/", "");
            if (!zipFn.Contains(cutOff)) zipFn = zipFn + "_" + dt.ToString("yyyyMMdd");
            if (!zipFn.Contains(cutOff)) zipFn = zipFn + "_" + dt.ToString("yyyyMMdd");
            zipFn = zipFn + dt.ToString("_HHmmss_fffff") + ".ZIP";
            // Restarted before zipping because the archive is built only from the temp copy, not
            // from the live settings folder.
            Database.StartLocalDBServer();
            try
            {
                // CreateFromDirectory fails if a file named zipFn already exists. The time part
                // down to fractions of a second makes names from separate runs differ.
                ZipFile.CreateFromDirectory(copyFolder, zipFn);
            }
            catch (Exception ex1)
            {
                TryDeleteFolder(copyFolder);
                // The temp copy is removed first. The error is then rethrown as a new Exception
                // carrying only the message text; the database server is already running at this
                // point.
                throw new Exception("Error creating ZIP backup file. " + ex1.Message);
            }
            Notify(processId, "Purging Temp Folder");
            // TryDeleteFolder ignores failures, so a temp folder that cannot be removed stays
            // behind without any message.
            TryDeleteFolder(copyFolder);
            TryDeleteFolder(copyFolder);
            // The backup is recorded only after the ZIP was written. CreateBackupCommand then
            // reloads Backups on the UI thread.
            _backups.Add(new ToolboxBackupFile()
            {
                FilePath = zipFn,
                CreateDate = dt,
                Name = this.BackupName
            });
        }

        /// <summary>
        /// Deletes the folder and everything under it if it exists, and swallows every exception so
        /// cleanup never replaces the error that led to it.
        /// </summary>
        private void TryDeleteFolder(string copyFolder)
        {
            try
            {
                if (System.IO.Directory.Exists(copyFolder))
                {
                    System.IO.Directory.Delete(copyFolder, true);
                }
            }
            catch (Exception) { }
        }
        private RelayCommand _RevertToBackupCommand;
        public ICommand RevertToBackupCommand
        {
            get
            {
                if (_RevertToBackupCommand == null)
                {
                    // Starts RestoreToolbox.exe from the core library path without waiting for it.
                    // It then publishes ExitApplicationAbortThreads with "ToolboxExit" and shuts
                    // the application down.
                    _RevertToBackupCommand = new RelayCommand((param) =>
                    {
                        string fn = Paths.CoreLibraryPath + "\\RestoreToolbox.exe";
                        if (System.IO.File.Exists(fn))
                        {

                            System.Diagnostics.Process.Start(fn);
                            _EventAggregator.GetEvent<ExitApplicationAbortThreads>().Publish("ToolboxExit");
                            System.Windows.Application.Current.Shutdown();
                        }
                        else
                        {
                            // Nothing in this command catches the exception, so it leaves the
                            // command's execute call.
                            throw new Exception(fn + " does not exist.  Please install the optional core library using the module manager.");
                        }
                    }, (param) => true);
                }

                return _RevertToBackupCommand;
            }
        }

        private List<ToolboxBackupFile> _Backups;
        public List<ToolboxBackupFile> Backups
        {
            get { return _Backups; }
            set
            {
                _Backups = value;
                OnPropertyChanged("Backups");
            }
        }

        private RelayCommand _DeleteBackupCommand;
        public ICommand DeleteBackupCommand
        {
            get
            {
                if (_DeleteBackupCommand == null)
                {
                    _DeleteBackupCommand = new RelayCommand((param) =>
                    {
                        // A null parameter, or one that is not a ToolboxBackupFile, is ignored.
                        // After a delete, the list is read again from the store and reassigned so
                        // PropertyChanged fires.
                        if (param != null && param is ToolboxBackupFile)
                        {
                            ToolboxBackupFile tbbf = (ToolboxBackupFile)param;
                            _backups.DeleteBackup(tbbf);
                            this.Backups = _backups.Backups();
                        }
                    }, (param) => true);
                }

                return _DeleteBackupCommand;
            }
        }

        private RelayCommand _CreateBackupCommand;
        public ICommand CreateBackupCommand
        {
            get
            {
                if (_CreateBackupCommand == null)
                {
                    _CreateBackupCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // These checks run synchronously on the calling thread. A failure is
                            // shown at once by the outer catch, and no status dialog is opened.
                            if (string.IsNullOrEmpty(BackupName)) throw new Exception("Backup Name is not populated.");
                            if (string.IsNullOrEmpty(BackupFolderPath)) throw new Exception("Backup folder path is not populated.");
                            if (!System.IO.Directory.Exists(this.BackupFolderPath)) System.IO.Directory.CreateDirectory(this.BackupFolderPath);
                            // The worker writes error and the continuation reads it, which happens
                            // only after the task body has finished.
                            string error = "";
                            Task.Run(() =>
                            {
                                try
                                {
                                    Backup();
                                }
                                catch (Exception ex)
                                {
                                    error = ex.Message;
                                }
                                // Runs whether Backup succeeded or failed, because Backup's
                                // exceptions are caught just above, so the status dialog is closed
                                // in both cases.
                                CloseNotify();
                            }).ContinueWith((antecedent) =>
                                {
                                    // The continuation only runs when the task ran to completion.
                                    // Since the body catches Backup's errors, it is skipped only
                                    // if CloseNotify itself throws. It moves to the UI dispatcher
                                    // to show any error and reload Backups.
                                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        if (!string.IsNullOrEmpty(error)) _Commands.DisplayMessage("Error", error);
                                        this.Backups = _backups.Backups();
                                    }));
                                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                        catch (Exception ex)
                        {
                            _Commands.DisplayMessage("Error", ex.Message);
                        }
                    }, (param) => true);
                }

                return _CreateBackupCommand;
            }
        }

        /// <summary>
        /// Resolves the dispatcher again and posts StatusDialogCanceled with processId, the same
        /// JobGUID that ShowStatus and Notify used.
        /// </summary>
        private void CloseNotify()
        {
            IDispatcher dispatcher = _Container.Resolve<IDispatcher>();
            dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = this.processId
                });
            }));
        }
        /// <summary>
        /// Deletes one file if present and ignores any failure. CleanFolder calls it for each XML
        /// file.
        /// </summary>
        private void TryDelete(string file)
        {
            try
            {
                if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
            }
            catch (Exception) { }
        }

        private RelayCommand _SelectPathCommand;
        public ICommand SelectPathCommand
        {
            get
            {
                if (_SelectPathCommand == null)
                {
                    _SelectPathCommand = new RelayCommand((param) =>
                    {

                        string initialDirectory = BackupFolderPath;
                        string title = "Select Backup Folder";
                        var firstOpenFolder = new OpenFolder { Title = title, CreateFolderAllowed = true, RootFolder = Environment.SpecialFolder.MyComputer };
                        var wpfOpenFolderDialogService = _Container.Resolve<IOpenFolderDialogService>();
                        // The dialog service fills the OpenFolder passed by ref. BackupFolderPath
                        // changes only when FolderSelected is true, so cancelling keeps the old
                        // path.
                        wpfOpenFolderDialogService.GetSelectedFolder(ref firstOpenFolder);
                        if (firstOpenFolder.FolderSelected)
                        {
                            BackupFolderPath = firstOpenFolder.SelectedFolder;
                        }
                    }, (param) => true);
                }

                return _SelectPathCommand;
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Deletes only top-level files ending in .XML (any case); subfolders are not touched.
        /// A file path or a missing folder has nothing to clean.
        /// </summary>
        private void CleanFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                if (file.ToUpper().EndsWith(".XML")) TryDelete(file);
            }
        }

        /// <summary>
        /// Called from the worker task. The open event is posted through the dispatcher instead of
        /// being published from the worker thread, and Notify then queues the first update.
        /// </summary>
        private void ShowStatus(string guid)
        {
            var reltype = _Container.Resolve<PriraVik.Client.Infrastructure.Services.IDispatcher>();
            reltype.BeginInvoke(new Action(() =>
            {
                string message = "";
                while (message.Length < 70) message = message + "_";
                PriraVik.Client.Infrastructure.Events.OpenStatusEvent payload = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent()
                {
                    AllowCancel = false, JobGUID = guid, Message = message, Title =
                "Creating Backup"
                };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(payload);

            }));
            Notify(guid, "Starting Backup");
        }

        private void Notify(string processID, string message)
        {

            // Example: an 85-character message keeps its first 70 characters after trimming. The
            // cut happens before BeginInvoke, so the queued action captures the shortened text.
            string m = message.Trim();
            if (m.Length > 70) m = m.Substring(0, 70);
            var reltype = _Container.Resolve<PriraVik.Client.Infrastructure.Services.IDispatcher>();
            reltype.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogUpdate>().Publish(new PriraVik.Client.Infrastructure.Events.StatusUpdateMessage()
                {
                    JobGUID = processID,
                    Message = m
                });
            }));
        }

        /// <summary>
        /// Wraps both paths in DirectoryInfo and starts the recursive copy.
        /// </summary>
        public void Copy(string processID, string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);
            CopyAll(processID, diSource, diTarget);
        }

        /// <summary>
        /// Depth-first copy. It copies the files of the current folder first, each overwriting any
        /// existing target file, and then makes one recursive call per subfolder. Each file name is
        /// sent to the status dialog and written to the console.
        /// </summary>
        public void CopyAll(string processID, DirectoryInfo source, DirectoryInfo target)
        {
            Notify(processID, "Creating folder" + Path.GetDirectoryName(target.FullName));
            // CreateDirectory does nothing when the folder already exists, as the temp root
            // created by Backup does.
            Directory.CreateDirectory(target.FullName);
            foreach (FileInfo fi in source.GetFiles())
            {
                string m = "Copying " + target.FullName + @"\" + fi.Name;
                Console.WriteLine(m);
                Notify(processID, fi.Name);
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }

            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory returns the new target folder, which becomes the target for
                // the next level down.
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(processID, diSourceSubDir, nextTargetSubDir);
            }
        }
        #endregion
    }
}
