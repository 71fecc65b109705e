/*
 * Drives a popup that builds a custom mass-install MSI package from the current installation. The
 * create command runs on a BackgroundWorker. The worker writes install flags and copies and prunes
 * the settings folder into a zip named install.fdb. It then backs up the database and copies the
 * MSI template into the output folder. Finally it embeds those payloads as new cabinets in a
 * timestamped copy of the template. Path is the output folder and MovePath the target folder
 * written into the package; both raise property notifications and can be picked with folder
 * dialogs. Progress goes out as status-dialog events keyed by a per-run GUID, and the outcome is
 * shown as a message.
 */
using System;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.MassInstaller.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Collections.Generic;
namespace PriraVik.Desktop.MassInstaller.ViewModels
{
    public class MassInstallerPopupViewModel : PopupViewModelBase, IMassInstallerPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// copyMSI sets this from the template and BuildMSI sets newMsiSize from the finished
        /// package; a run fails when the finished package is not larger than the template.
        /// </summary>
        private long originalMsiSize;
        private long newMsiSize;
        /// <summary>
        /// Output folder that receives the payloads, the template copy and the finished MSI.
        /// </summary>
        private string _Path;
        /// <summary>
        /// An empty value makes the MovePath getter substitute the application data path on its
        /// first read.
        /// </summary>
        private string _MovePath = "";
        /// <summary>
        /// These three names are files inside the output folder: the database backup, the zipped
        /// settings copy and the MSI template.
        /// </summary>
        private string dbFileName = "Database.fdb";
        private string firstZip = "install.fdb";
        private string msiFIle = "SetupToolboxMass.msi";
        public MassInstallerPopupViewModel(IMassInstallerPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Create Toolbox Installer", "Build Installer", "MassInstallerCreation", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Doubled backslashes are collapsed in case the desktop path already ends with one;
            // "C:\Desk\" joined with "\ToolboxCustomInstaller\" would otherwise contain "\\".
            Path = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\ToolboxCustomInstaller\\";
            Path = Path.Replace("\\\\", "\\");
        }
        public string Path
        {
            get
            {
                // The value is trimmed and a trailing backslash is added on read as well as on
                // write, so callers can append file names directly; "C:\Out" reads back as
                // "C:\Out\".
                string TmpMovePath = _Path.Trim();
                if (!TmpMovePath.EndsWith("\\"))
                {
                    TmpMovePath += "\\";
                }
                return TmpMovePath;
            }
            set
            {
                if (value != null)
                {
                    // A whitespace-only value is stored unchanged and reads back as a single
                    // backslash.
                    if (value.Trim() != "" && !value.EndsWith("\\"))
                    {
                        value += "\\";
                    }
                }
                _Path = value;
                OnPropertyChanged("Path");
            }
        }
        public string MovePath
        {
            get
            {
                // The first read with no folder chosen fills the backing field with the
                // application data path, with doubled backslashes collapsed.
                if (_MovePath == "")
                {
                    _MovePath = PriraVik.Client.Infrastructure.Paths.ApplicationDataPath.Replace("\\\\", "\\");
                }
                string TmpMovePath = _MovePath.Trim();
                // An empty value is returned empty; any other value gets a trailing backslash.
                TmpMovePath = (!TmpMovePath.EndsWith("\\") && TmpMovePath != "") ? (TmpMovePath + "\\") : TmpMovePath;
                return TmpMovePath;
            }
            set
            {
                // The value is stored as given, so _MovePath itself may lack the trailing
                // backslash that only the getter adds.
                _MovePath = value;
                OnPropertyChanged("MovePath");
            }
        }
        private bool _Accept;
        public bool Accept
        {
            get { return _Accept; }
            set
            {
                _Accept = value;
                OnPropertyChanged("Accept");
            }
        }
        /// <summary>
        /// This is written into the MSI as the DoUninstallPopUp property, as lowercase "true" or
        /// "false".
        /// </summary>
        private bool _ShowPopUpOnUninstall;        
        public bool ShowPopUpOnUninstall
        {
            get { return _ShowPopUpOnUninstall; }
            set
            {
                _ShowPopUpOnUninstall = value;
                OnPropertyChanged("ShowPopUpOnUninstall");
            }
        }
        private RelayCommand _SelectMoveCommand;
        public ICommand SelectMoveCommand
        {
            get
            {
                if (_SelectMoveCommand == null)
                {
                    // The command is created once and cached, and it can always execute.
                    _SelectMoveCommand = new RelayCommand(
                        param => SelectMove(param),
                        param => true);
                }
                return _SelectMoveCommand;
            }
        }
        private RelayCommand _CreateInstallerCommand;
        public ICommand CreateInstallerCommand
        {
            get
            {
                if (_CreateInstallerCommand == null)
                {
                    _CreateInstallerCommand = new RelayCommand(
                        (param) =>
                        {
                            // The build runs on a worker thread. The status dialog is opened first
                            // and tied to this run by a fresh GUID that every Notify call reuses.
                            BackgroundWorker worker = new BackgroundWorker();
                            string processID = System.Guid.NewGuid().ToString();
                            // The initial dialog message is seventy dashes; Notify cuts later
                            // messages to the same length.
                            string fixedMessage = new string('-', 70);
                            OpenStatusEvent myOpenEvent = new OpenStatusEvent();
                            myOpenEvent.AllowCancel = false;
                            myOpenEvent.JobGUID = processID;
                            myOpenEvent.Message = fixedMessage;
                            myOpenEvent.Title = "Building Installer";
                            Notify(processID, "Starting Builder");
                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(myOpenEvent);
                            // Both handlers capture this variable: DoWork stores any failure here
                            // instead of throwing, and RunWorkerCompleted reads it to choose the
                            // success or error message.
                            Exception ex = null;
                            worker.DoWork += (object s, DoWorkEventArgs args) =>
                            {
                                // Names the step in progress so the error text says where the run
                                // stopped, for example "Failed at: Copying Database".
                                string WhereAreWe = "";
                                try
                                {
                                    // The step order matters. BackupSettings leaves install.fdb in
                                    // Path and BackupDatabase backs up into Path. copyMSI then
                                    // places the template there and records its size. Only after
                                    // that does BuildMSI read all three files.
                                    WhereAreWe = "New Install Flags";
                                    Notify(processID, "Creating new install flags");
                                    NewInstallFlags.WriteNewInstaller.Write(_Container);
                                    WhereAreWe = "Copying Settings";
                                    Notify(processID, "Copying Settings");
                                    BackupSettings(processID);
                                    WhereAreWe = "Copying Database";
                                    Notify(processID, "Copying Database");
                                    BackupDatabase();
                                    WhereAreWe = "Copying MSI Template";
                                    Notify(processID, "Copying MSI Template");
                                    copyMSI();
                                    WhereAreWe = "Building MSI File";
                                    Notify(processID, "Building custom MSI");
                                    BuildMSI(processID, Path);
                                    WhereAreWe = "Compare MSI Size";
                                    // A finished package that did not grow fails the run; for
                                    // example, 5,000,000 bytes against a 5,000,000-byte template
                                    // is rejected.
                                    if (newMsiSize <= originalMsiSize)
                                    {
                                        throw new Exception("Error Creaing MSI file.  Please try using this module with Admin rights, and retrying.");
                                    }
                                    WhereAreWe = "Setting download flags";
                                    Notify(processID, "Setting download database installers flags");
                                    DownloadSQLLocalDB();
                                }
                                catch (Exception myEx)
                                {
                                    // The original exception is kept as the inner exception, and
                                    // its message follows the name of the failing step.
                                    ex = new Exception("Error building installer.  Failed at: " + WhereAreWe + Environment.NewLine + myEx.Message, myEx);
                                }
                            };
                            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                            {
                                // The status dialog for this run is closed through the cancel
                                // event before any result message is shown.
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                if (ex == null)
                                {
                                    PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message();
                                    msg.Title = "Installer Complete";
                                    msg.MessageContents = "Installer Complete";
                                    // On success the output folder is opened through the shell
                                    // before the completion message is published.
                                    System.Diagnostics.Process.Start(Path);
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                                else
                                {
                                    PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message();
                                    msg.Title = "Installer Error";
                                    // The text shown is the wrapped message from DoWork, so it
                                    // includes the step name.
                                    msg.MessageContents = ex.Message;
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                            };
                            worker.RunWorkerAsync();
                        },
                        param => true);
                }
                return _CreateInstallerCommand;
            }
        }

        private void BackupDatabase()
        {
            // A previous backup is removed first. BuildMSI later reads the length of Path +
            // dbFileName, so the provider must leave that file in the output folder or the build
            // throws.
            if (File.Exists(Path + dbFileName))
            {
                File.Delete(Path + dbFileName);
            }
            // The backup provider type is looked up by its full name and then resolved from the
            // container, so that type must be loadable or this step fails.
            Type BkpType = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.Client.BackupRestore.DatabaseBackupRestoreProvider");
            IBackupRestoreProvider myProvider = (IBackupRestoreProvider)_Container.Resolve(BkpType);
            BackupRestoreInformation myBkpRestore = new BackupRestoreInformation();
            myBkpRestore.FolderPath = Path;
            myBkpRestore.JobID = "bk1d";
            // The backup goes into the output folder at the minimal level and overwrites existing
            // output.
            myBkpRestore.Level = RestoreLevel.Minimal;
            myBkpRestore.RestoreType = RestoreAppendOverwriteType.Overwrite;
            myBkpRestore.SecurityID = null;
            myProvider.Backup(myBkpRestore);
        }
        public string TextOut
        {
            get
            {
                return "";
            }
        }
        public string MSIName
        {
            get
            {
                // Uses a date stamp in yyyyMMdd form from the local clock; BuildMSI names its own
                // output separately, with a minute stamp.
                return "ToolboxInstaller_" + System.DateTime.Now.ToString("yyyyMMdd") + ".msi";
            }
        }
        private void DownloadSQLLocalDB()
        {
            // Loads the Database settings collection at company-and-user level, then reads the
            // data driver and the database file path by fixed keys.
            PriraVik.Client.Infrastructure.Settings.ISettingsCollection settings = Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.Settings.ISettingsCollection>(_Container, "Database");
            if (settings != null)
            {
                settings.Load(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.CompanyAndUser);
            }
            string DataDriver = settings.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value;
            string SQLMDF = settings.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value;
            // The warning appears only when the driver is System.Data.SqlClient and the file path
            // exists and ends with ".mdf"; any other case shows nothing.
            if ((DataDriver == "System.Data.SqlClient") && System.IO.File.Exists(SQLMDF) && SQLMDF.EndsWith(".mdf"))
            {
                Message msg = new Message();
                msg.Title = "SQL Local DB";
                msg.MessageContents= "Warning!  This install package contains a SQL Local DB database which requires the installation of SQL Express Local DB 2014 or later.  Please ensure you have downloaded and installed SQL Local Db prior to running this installer on additional machines.";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
            
        }
        private void BuildMSI(string processID,string path)
        {
            string prefix = "ToolboxCustomInstaller_";
            // The stamp has minute precision, so two builds in the same minute share a name and
            // the earlier file is deleted first.
            string updatedInstaller = prefix + System.DateTime.Now.ToString("yyyyMMddHHmm") + ".msi";
            string outputDir = path;
            string CAB_releaseMSI = "SetupToolboxMass.msi";
            string updatedInstaller_full = outputDir + updatedInstaller;
            if (File.Exists(outputDir + updatedInstaller))
            {
                File.Delete(outputDir + updatedInstaller);
                
            }
            // The template copied by copyMSI is the base. Every edit below goes to the timestamped
            // copy, and the template itself is deleted at the end.
            File.Copy(outputDir + CAB_releaseMSI, outputDir + updatedInstaller);
            Notify(processID, "Updating MSI Property Values.");
            // UnZipDir receives MovePath with its trailing backslash; ProductVersion later
            // receives the four-part assembly version of the resolved IApplicationCommands
            // implementation.
            PriraVik.Desktop.MassInstaller.Models.MSIPropertyHelper.UpdateProperty("UnZipDir", MovePath, updatedInstaller_full);
            PriraVik.Desktop.MassInstaller.Models.MSIPropertyHelper.UpdateProperty("DoUninstallPopUp", ShowPopUpOnUninstall.ToString().ToLower(), updatedInstaller_full);
            string ProductVersionString = ((_Container.Resolve<IApplicationCommands>()).GetType().Assembly.GetName().Version.ToString());
            PriraVik.Desktop.MassInstaller.Models.MSIPropertyHelper.UpdateProperty("ProductVersion", ProductVersionString, updatedInstaller_full);
            Notify(processID, "Finished Updating Properties.");
            PriraVik.Desktop.MassInstaller.Models.updateMSI msiManager = new PriraVik.Desktop.MassInstaller.Models.updateMSI();

            Notify(processID, "Adding database to installer CAB");
            string database1FileName = dbFileName;
            // The file size in bytes is passed as a string when the file entry is repointed.
            long Database1Long = new FileInfo(path + database1FileName).Length;
            string Database1 = Database1Long.ToString();
            var itemsToBeAddedAsCab1 = new List<string>() { database1FileName };
            // Each payload follows the same sequence. A cabinet is built from the single file and
            // inserted into the MSI as new media. The file's existing entry is pointed at the
            // returned media id, and the MSI is closed.
            string cabinetFileNameAsEmbeddedInMsi1 = msiManager.createCabinetFileForMSI(path, itemsToBeAddedAsCab1);
            int mediaId_1 = msiManager.insertCabFileAsNewMediaInMSI(path, cabinetFileNameAsEmbeddedInMsi1, updatedInstaller, -1);
            msiManager.PointAPreviouslyConfiguredComponentsFileToBeFetchedFromAnotherCabinet(database1FileName, database1FileName, Database1, mediaId_1);
            msiManager.Close();
            Notify(processID, "Completed adding database to installer CAB");

            //MainInstall
            Notify(processID, "Adding install backup to CAB");
            // install.fdb is the zip of the pruned settings copy written by BackupSettings.
            string database2FileName = firstZip;
            Database1Long = new FileInfo(path + database2FileName).Length;
            string Database2 = Database1Long.ToString();
            var itemsToBeAddedAsCab2 = new List<string>() { database2FileName };
            string cabinetFileNameAsEmbeddedInMsi2 = msiManager.createCabinetFileForMSI(path, itemsToBeAddedAsCab2);
            int mediaId_2 = msiManager.insertCabFileAsNewMediaInMSI(path, cabinetFileNameAsEmbeddedInMsi2, updatedInstaller, -1);
            msiManager.PointAPreviouslyConfiguredComponentsFileToBeFetchedFromAnotherCabinet(database2FileName, database2FileName, Database2, mediaId_2);
            msiManager.Close();
            Notify(processID, "Completed adding install backup to CAB");


            System.Threading.Thread.Sleep(2000);

            //Path File
            if (File.Exists(path + "SettingsPath.cfg"))
            {
                // SettingsPath.cfg is present only when BackupSettings wrote it, which needs a
                // non-empty target folder.
                Notify(processID, "Adding SettingsPath.cfg to CAB");
                Database1Long = new FileInfo(path + "SettingsPath.cfg").Length;
                string Database3 = Database1Long.ToString();
                var itemsToBeAddedAsCab3 = new List<string>() { "SettingsPath.cfg" };
                string cabinetFileNameAsEmbeddedInMsi3 = msiManager.createCabinetFileForMSI(path, itemsToBeAddedAsCab3);
                int mediaId_3 = msiManager.insertCabFileAsNewMediaInMSI(path, cabinetFileNameAsEmbeddedInMsi3, updatedInstaller, -1);
                msiManager.PointAPreviouslyConfiguredComponentsFileToBeFetchedFromAnotherCabinet("SettingsPath.cfg", "SettingsPath.cfg", Database3, mediaId_3);
                msiManager.Close();
                Notify(processID, "Completed adding SettingsPath.cfg to CAB");
            }
            // Deletes every .cab, .fdb and .cfg file in the output folder, which removes the
            // payloads, SettingsPath.cfg and any other such files already there.
            foreach (string file in Directory.GetFiles(path))
            {
                if (file.EndsWith(".cab") || file.EndsWith(".fdb") || file.EndsWith(".cfg"))
                {
                    File.Delete(file);
                    Notify(processID, "Removing old cab: " + System.IO.Path.GetFileName(file));
                }
            }
            if (File.Exists(Path + CAB_releaseMSI))
            {
                File.Delete(Path + CAB_releaseMSI);
                Notify(processID, "Removing MSI template");
            }
            Notify(processID, "Calculating " + updatedInstaller_full + " size.");
            // The size is read after cleanup, and the caller compares it with the template size.
            newMsiSize = new FileInfo(updatedInstaller_full).Length;
        }

        private void CreateOnlineCatalog()
        {
            // Saves the module catalog under the name BkupOnlineCatalog with encryption off. The
            // resulting XML in the settings folder is then replaced by a Base64-encoded
            // BkpOnlCat.enc.
            string TmpPathOut = "Settings_BkupOnlineCatalog.XML";
            string EncPathOut = "BkpOnlCat.enc";
            //Temp store.
            PriraVik.Client.Infrastructure.Settings.ModuleCatalogSettings myTmpModule = new PriraVik.Client.Infrastructure.Settings.ModuleCatalogSettings(_Container);
            myTmpModule.Load(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.CompanyAndUser);
            myTmpModule.EncryptedCollection = false;
            myTmpModule.ModuleName = "BkupOnlineCatalog";
            myTmpModule.Save(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.CompanyAndUser);
            string FullPathOut = PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\" + TmpPathOut;
            // If the save did not produce Settings_BkupOnlineCatalog.XML, no .enc file is written
            // and the run continues without notice.
            if (System.IO.File.Exists(FullPathOut))
            {
                string TmpValue = PriraVik.Client.Infrastructure.Security.EncryptionHelper.Base64Encode((System.IO.File.ReadAllText(FullPathOut)));
                if (System.IO.File.Exists(FullPathOut))
                {
                    System.IO.File.Delete(FullPathOut);
                }
                System.IO.File.WriteAllText(PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\" + EncPathOut, TmpValue);
                System.IO.File.Delete(PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\" + TmpPathOut);
            }
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void Notify(string processID, string message)
        {
            // Messages are trimmed and cut to 70 characters, so an 85-character file path keeps
            // only its first 70.
            string tmp = message.Trim();
            if (tmp.Length > 70)
            {
                tmp = tmp.Substring(0, 70);
            }
            var myMessage = new PriraVik.Client.Infrastructure.Events.StatusUpdateMessage()
            {
                JobGUID = processID,
                Message = tmp
            };
            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(myMessage);
        }
        private void CreateSettingsPathCfg(string path)
        {
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void BackupSettings(string progressID)
        {
            // The local database server stays stopped for the whole copy-and-prune phase. The
            // catch block restarts it before rethrowing, and the success path restarts it before
            // zipping.
            Client.Infrastructure.Database.StopLocalDBServer();
            string TmpBkpFolder;
            try
            {
            CreateOnlineCatalog();
            Notify(progressID, "Writing Online Catalog");
            // Path already ends with a backslash, so adding "\TmpBkp" yields a doubled separator,
            // which the next line collapses. The stamp runs to fractions of a second, giving each
            // run its own folder.
            TmpBkpFolder = Path + @"\TmpBkp" + System.DateTime.Now.ToString("yyyyMMddHHmmss_fffff") + "\\";
            TmpBkpFolder = TmpBkpFolder.Replace(@"\\", @"\").Trim();
            Notify(progressID, "Creating Folder: " + System.IO.Path.GetDirectoryName(TmpBkpFolder));
            Directory.CreateDirectory(TmpBkpFolder);
            //Copy All Files.
            Copy(progressID, Client.Infrastructure.Paths.SettingsPath, TmpBkpFolder);
            //MovePath
            string FinalLocationMove = MovePath + "PriraVik Client\\";
            string ModsInsideToolboxDatabaseV1 = TmpBkpFolder + "Settings_ToolboxDatabaseV1.XML";
            string OriginalPath = Client.Infrastructure.Paths.SettingsPath;
            if (File.Exists(ModsInsideToolboxDatabaseV1))
            {
                string TmpMods = File.ReadAllText(ModsInsideToolboxDatabaseV1);
                // Replaces the source settings path with the target path. For example, with
                // MovePath "D:\Apps\", a value under the current settings folder becomes one under
                // "D:\Apps\PriraVik Client\".
                TmpMods = TmpMods.Replace(OriginalPath, FinalLocationMove).Replace("//", "/");
                File.WriteAllText(ModsInsideToolboxDatabaseV1, TmpMods);
            }
            // The folders and files named below are removed from the copy only, never from the
            // live settings folder; names that are not present are skipped.
            string[] FoldersToDel = {"OnlineCatalogs", "Downloads", "Logging"
                                       ,"Downloads","Database"
                                       ,"Schema Update Flags","TempAssemblies"
                                       ,"ODBCProviderSettings", "Labels","BatchExport","ModuleCatalogBackups"                                    
                                   };
            foreach (string zDir in FoldersToDel)
            {
                string TmpFldToDel = TmpBkpFolder + zDir;
                if (Directory.Exists(TmpFldToDel))
                {
                    DeleteFolder(TmpFldToDel);
                    Notify(progressID, "Deleting Folder: " + System.IO.Path.GetDirectoryName(TmpFldToDel));
                }
            }
            string[] FilesToDel = {"Settings_OnlineCatalogProvider.XML"
                                       ,"InstallOnStartup.log"
                                       ,"OpenShipIndex.ini"
                                       ,"LastAutoUpdateTime.ini"
                                       ,"OpenShipIndex.ini"
                                       ,"LogSettings.XML"
                                       ,"LastAutoUpdateTime.ini"
                                       ,"MangedProjectPaths.cfg"
                                       ,"logging.config"
                                       ,"Settings_UsrPfrl.XML"
                                       ,"Settings_FDXStatus.XML"
                                       ,"Settings_Database_Connection.XML"
                                       ,"ApplicationLauncherPath.cfg"
                                       ,"InstallErrorLog.txt"
                                       ,"InstallError.txt"
            };
            foreach (string FileToDel in FilesToDel)
            {
                string TmpFileToDel = TmpBkpFolder + FileToDel;
                if (File.Exists(TmpFileToDel))
                {
                    DeleteFile(TmpFileToDel);
                    Notify(progressID, "Deleting File: " + System.IO.Path.GetFileName(TmpFileToDel));
                }
            }
            // Top-level .fdb files in the copy are removed too; subfolders are not searched.
            foreach (string zFile in Directory.GetFiles(TmpBkpFolder))
            {
                if (zFile.EndsWith(".fdb"))
                {
                    File.Delete(zFile);
                    Notify(progressID, "Deleting Backup File: " + System.IO.Path.GetFileName(zFile));
                }
            }
            // Records the name of the machine the package was built on inside the copy.
            using (StreamWriter sw = File.CreateText(TmpBkpFolder + "CustomInstallerCreatedFrom.cfg"))
            {
                sw.WriteLine(System.Environment.MachineName);
            }
            // SettingsPath.cfg goes to the output folder rather than the copy, so BuildMSI embeds
            // it as a separate file. It holds _MovePath as stored; the MovePath read in the
            // condition has already filled in the default when no folder was chosen.
            string TmpCFG = Path + "SettingsPath.cfg";
            if (MovePath.Trim() != "" || MovePath == null)
            {
                Notify(progressID, "Creating SettingsPath.cfg");
                using (StreamWriter sw = File.CreateText(TmpCFG))
                {
                    sw.WriteLine(_MovePath);
                }
            }
            // Catalog paths in the copy are rewritten only when the target settings folder differs
            // from the current one.
            if (Client.Infrastructure.Paths.SettingsPath != MovePath + "PriraVik Client\\")
            {
                PriraVik.Desktop.MassInstaller.Models.AlterPaths.ModifyCatalogs(Client.Infrastructure.Paths.SettingsPath
                    , MovePath + "PriraVik Client\\", TmpBkpFolder);
            }
            }
            catch
            {
                Client.Infrastructure.Database.StartLocalDBServer();
                throw;
            }
            Notify(progressID, "Starting LocalDB Database");
            Client.Infrastructure.Database.StartLocalDBServer();
            // An existing zip is deleted first because ZipFile.CreateFromDirectory throws when the
            // target file exists.
            if (File.Exists(Path + firstZip))
            {
                File.Delete(Path + firstZip);
                Notify(progressID, "Deleting First Zip: " + System.IO.Path.GetFileName(Path + firstZip));
            }
            // The zip is built from the pruned copy and saved under the .fdb name that BuildMSI
            // embeds.
            ZipFile.CreateFromDirectory(TmpBkpFolder, Path + firstZip);
            FileInfo myTmpInstall = new FileInfo(Path + firstZip);
            // A zip smaller than 7 MiB (7,340,032 bytes) fails the run.
            if (myTmpInstall.Length < 1024 * 1024 * 7)
            {
                throw new Exception("Error creating FirstInstall.ZIP");
            }
            // The temporary copy is removed only after the zip passes the size check.
            DeleteFolder(TmpBkpFolder);
        }
        private void copyMSI()
        {
            // The template is expected next to the assembly that contains this view model, and its
            // size is recorded for the later comparison.
            string updater = System.IO.Path.GetDirectoryName(GetType().Assembly.Location.Replace("file//", @"").Trim()) + @"\" + msiFIle;
            originalMsiSize = new FileInfo(updater).Length;
            // An existing copy is deleted first because File.Copy without overwrite throws when
            // the target exists.
            if (File.Exists(Path + msiFIle))
            {
                File.Delete(Path + msiFIle);
            }
            File.Copy(updater, Path + msiFIle);
        }

        public void Copy(string processID, string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(processID, diSource, diTarget);
        }

        /// <summary>
        /// Recursively copies every file and subfolder, overwriting files already in the target;
        /// each file name is sent as a status line.
        /// </summary>
        public void CopyAll(string processID, DirectoryInfo source, DirectoryInfo target)
        {
            Notify(processID, "Creating folder" + System.IO.Path.GetDirectoryName(target.FullName));
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                // Each copied file is also written to the console.
                Console.WriteLine(@"Copying {0}\{1}", target.FullName, fi.Name);
                Notify(processID, fi.Name);
                fi.CopyTo(System.IO.Path.Combine(target.FullName, fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory makes the target folder before recursing, so the
                // CreateDirectory call at the top of the recursion finds it already present.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(processID, diSourceSubDir, nextTargetSubDir);
            }
        }
        /// <summary>
        /// Deletes files and then subfolders before removing the folder itself. Every delete error
        /// is swallowed, so a file that cannot be deleted leaves its folder and the parent folders
        /// in place without an exception.
        /// </summary>
        private static void DeleteFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                foreach (string zFile in Directory.GetFiles(folder))
                {
                    DeleteFile(zFile);
                }
                foreach (string zFolder in Directory.GetDirectories(folder))
                {
                    DeleteFolder(zFolder);
                }
                try
                {
                    if (Directory.Exists(folder))
                    { 
                        Directory.Delete(folder);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void DeleteFile(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The registered dialog service fills the passed event by reference; MovePath changes only
        /// when a folder was actually selected.
        /// </summary>
        private void SelectMove(object param)
        {
            string caption = "Select Folder";
            OpenFolder myOpenFolderEvent = new OpenFolder();
            myOpenFolderEvent.Title = caption;
            myOpenFolderEvent.CreateFolderAllowed = true;
            myOpenFolderEvent.RootFolder = System.Environment.SpecialFolder.MyComputer;
            myOpenFolderEvent.SelectedFolder = System.Environment.SpecialFolder.MyComputer.ToString();
            Unity.UnityContainerExtensions.Resolve<IOpenFolderDialogService>(_Container).GetSelectedFolder(ref myOpenFolderEvent);
            if (myOpenFolderEvent.FolderSelected)
            {
                MovePath = myOpenFolderEvent.SelectedFolder;
            }
        }
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            // Only hides the popup; no other state is reset.
                            WindowState = PopupWindowState.Hidden;
                        },
                        param => true);
                }
                return _CancelCommand;
            }
        }
        private RelayCommand _SelectPathCommand;
        public ICommand SelectPathCommand
        {
            get
            {
                if (_SelectPathCommand == null)
                {
                    _SelectPathCommand = new RelayCommand(
                        param => SelectPath(param),
                        param => true);
                }
                return _SelectPathCommand;
            }
        }
        /// <summary>
        /// The dialog starts at the current output folder, and the choice goes through the Path
        /// setter, which adds the trailing backslash.
        /// </summary>
        private void SelectPath(object param)
        {
            string caption = "Select Folder";
            OpenFolder myOpenFolderEvent = new OpenFolder();
            myOpenFolderEvent.Title = caption;
            myOpenFolderEvent.CreateFolderAllowed = true;
            myOpenFolderEvent.RootFolder = System.Environment.SpecialFolder.MyComputer;
            myOpenFolderEvent.SelectedFolder = Path;
            Unity.UnityContainerExtensions.Resolve<IOpenFolderDialogService>(_Container).GetSelectedFolder(ref myOpenFolderEvent);
            if (myOpenFolderEvent.FolderSelected)
            {
                Path = myOpenFolderEvent.SelectedFolder;
            }
        }
    }
}
