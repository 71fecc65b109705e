/*
 * Drives a window that backs up and restores the Toolbox settings folder. A backup copies
 * Paths.SettingsPath to a temp folder, zips it into BackupFolderPath and records it in
 * ToolboxBackups. A restore extracts a chosen ZIP to temp, clears the settings folder if the user
 * confirms, and copies the files back. Both run on a worker task started by a command, and Notify
 * reports progress through Message. DisplayProcess flips between the busy and idle panels, and a
 * UI-thread continuation reports any error and reloads Backups.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace ToolboxRestore {

 public class ViewModel : INotifyPropertyChanged {

  System.Windows.MessageBox frmMsg = null;

  /// <summary>
  /// Holds the recorded backups under the settings path; Backups is read again from it after each
  /// create, restore and delete.
  /// </summary>
  private ToolboxBackups _backups;

  private string _BackupFolderPath;
  /// <summary>
  /// The setter also raises BackupMessage so that bound text refreshes.
  /// </summary>
  public string BackupFolderPath {
   get { return _BackupFolderPath; }
   set { _BackupFolderPath = value;
    OnPropertyChanged("BackupFolderPath");
    OnPropertyChanged("BackupMessage");
   }
  }

  public string BackupMessage {
   get {
    string msg ="Select the folder path where a backup of Toolbox should be created.\n\nAdministrator rights may be required.";
    msg = msg.Replace("DELETE_PATH", PriraVik.Client.Infrastructure.Paths.SettingsPath);
    msg = msg.Replace("COPY_PATH", this.BackupFolderPath);
    return msg;
   }

  }
  /// <summary>
  /// Starts as Visible, but the constructor sets DisplayProcess to false, which collapses it.
  /// </summary>
  private Visibility _InProcess = Visibility.Visible;
  public Visibility InProcess {
   get { return _InProcess; }
   set { _InProcess = value;
    this.OnPropertyChanged("InProcess");
   }
  }
  private Visibility _BackupAllowed;
  public Visibility BackupAllowed {
   get { return _BackupAllowed; }
   set {
    _BackupAllowed = value;
    this.OnPropertyChanged("BackupAllowed");
   }
  }
  private bool _DisplayProcess = false;
  /// <summary>
  /// Acts as the busy switch: true shows the InProcess panel and collapses BackupAllowed, and false
  /// does the reverse, so setting it keeps the two opposite.
  /// </summary>
  public bool DisplayProcess {
   get { return _DisplayProcess; }
   set {
    _DisplayProcess = value;
    OnPropertyChanged("DisplayProcess");
    if (value == true) {
     this.InProcess = System.Windows.Visibility.Visible;
     this.BackupAllowed = System.Windows.Visibility.Collapsed;
    } else {
     this.InProcess = System.Windows.Visibility.Collapsed;
     this.BackupAllowed = System.Windows.Visibility.Visible;
    }
   }
  }
  private string _BackupName;
  public string BackupName {
   get { return _BackupName; }
   set { _BackupName = value;
    OnPropertyChanged("BackupName");
   }
  }
  private string appname = "PriraVik.Desktop.Client.exe";
  /// <summary>
  /// Marshals UI updates from worker threads in ShowStatus and CloseNotify.
  /// </summary>
  private IDispatcher dispatch;
  private string processId = Guid.NewGuid().ToString();
  private string _Message;
  /// <summary>
  /// Collects per-file copy failures from CopyFolder; when it is non-empty, a restore shows it in
  /// frmMessage.
  /// </summary>
  private string _copyError = "";
  /// <summary>
  /// The defaults are the backup folder Documents\ToolboxBackups\ and the name TB_ followed by
  /// today's yyyyMMdd. The list loads at once and the idle panel is shown.
  /// </summary>
  public ViewModel() {
   dispatch = new ToolboxDispatcher();

   this.BackupFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\ToolboxBackups\";
   _backups = new ToolboxBackups(PriraVik.Client.Infrastructure.Paths.SettingsPath);
   this.BackupName = "TB_" + DateTime.Now.ToString("yyyyMMdd");
   Backups = _backups.Backups();
   DisplayProcess = false;

  }
  /// <summary>
  /// Compares process names case-insensitively by substring, so any process whose name contains
  /// priravik.desktop.client counts as Toolbox.
  /// </summary>
  private bool ToolboxOpen() {
   Process[] runningProcess;
   try {
    runningProcess = Process.GetProcesses();
    foreach (Process proc in runningProcess) {
     if (proc.ProcessName.ToLower().Contains("priravik.desktop.client")) {
      return true;
     }
    }
    return false;
   } catch (Exception ex) {

   }
   return false;
  }
  /// <summary>
  /// Holds the status line bound to the UI; Notify writes it trimmed and capped at 70 characters.
  /// </summary>
  public string Message {
   get { return _Message; }
   set { _Message = value;
    OnPropertyChanged("Message");
   }
  }

  /// <summary>
  /// Runs on the worker task from CreateBackupCommand; any exception it throws becomes that
  /// command's error message.
  /// </summary>
  private void Backup() {
   if (this.ToolboxOpen()) {
    throw new Exception("Toolbox is currently open.  Please close Toolbox before performing an application backup.");
   }
   ShowStatus(this.processId);
   // The ZIP name below is built by plain concatenation, so the folder must end in a backslash.
   if (!this.BackupFolderPath.EndsWith(@"\")) this.BackupFolderPath += @"\";
   if (!Directory.Exists(this.BackupFolderPath)) Directory.CreateDirectory(this.BackupFolderPath);

   // The staging folder is stamped to the second, so repeated backups do not share one.
   string copyFolder = Path.GetTempPath() + @"\PriraVikToolbox_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
   if (!Directory.Exists(copyFolder)) Directory.CreateDirectory(copyFolder);

   // The settings folder is copied between stopping and starting the local DB server; zipping
   // reads only the staging copy, so the server is restarted first.
   Database.StopLocalDBServer();

   Copy(this.processId, Paths.SettingsPath, copyFolder);

   this.Notify(this.processId, "Building Toolbox ZIP Backup file.  This may take up to 5 minutes.");
   DateTime now = DateTime.Now;
   string date = now.ToString("yyyyMMdd");
   // Spaces and slashes are stripped from the name. Example: the name Weekly gives Toolbox_Weekly,
   // then _ plus today's yyyyMMdd, then _HHmmss_fffff.ZIP. A name that already contains today's
   // date, like the default, does not get a second copy.
   string bkFile = this.BackupFolderPath + "Toolbox_" + this.BackupName.Replace(" ", "").Replace("/", "");
   if (!bkFile.Contains(date)) {
    bkFile += "_" + now.ToString("yyyyMMdd");
   }
   bkFile += now.ToString("_HHmmss_fffff") + ".ZIP";
   Database.StartLocalDBServer();
   try {
    ZipFile.CreateFromDirectory(copyFolder, bkFile);
   } catch (Exception ex) {
    // When the ZIP fails, the staging folder is removed before the error is thrown again with the
    // original message appended.
    this.TryDeleteFolder(copyFolder);
    throw new Exception("Error creating ZIP backup file. " + ex.Message);
   }
   this.Notify(this.processId,"Purging Temp Folder");
   this.TryDeleteFolder(copyFolder);
   this.TryDeleteFolder(copyFolder);


   // Recorded under the unstripped BackupName as its display name.
   this._backups.Add(new ToolboxBackupFile() { FilePath = bkFile, CreateDate = now, Name = this.BackupName });
  }

  /// <summary>
  /// Works as best effort: a failure is ignored and the folder stays in place.
  /// </summary>
  private void TryDeleteFolder(string copyFolder) {
   try {
    if (Directory.Exists(copyFolder)) {
     Directory.Delete(copyFolder, true);
    }
   } catch (Exception ex) {

   }
  }
  private ICommand _RevertToBackupCommand;
  public ICommand RevertToBackupCommand {
   get {
    if (this._RevertToBackupCommand == null) {
     // Starts the separate restore executable, then the launcher named in the launcher-path file if
     // it exists. Throws when the executable is missing.
     _RevertToBackupCommand = new RelayCommand(param => {
      string restoreToolbox = Paths.CoreLibraryPath + @"\RestoreToolbox.exe";
      if (System.IO.File.Exists(restoreToolbox)) {
       Process.Start(restoreToolbox);
       if (System.IO.File.Exists(Paths.GetApplicationLauncherPath())) Process.Start(Paths.GetApplicationLauncherPath());
      } else {
       throw new Exception(restoreToolbox + " does not exist.  Please install the optional core library using the module manager.");
      }

     }, param => true);
    }
    return _RevertToBackupCommand;
   }
  }

  private List<ToolboxBackupFile> _Backups;
  public List<ToolboxBackupFile> Backups {
   get { return _Backups; }
   set { _Backups = value;
    OnPropertyChanged("Backups");
   }
  }

  private ICommand _RestoreBackupCommand;
  public ICommand RestoreBackupCommand {
   get {
    if (this._RestoreBackupCommand == null) {
     // Acts only on a ToolboxBackupFile argument; null or any other type does nothing.
     _RestoreBackupCommand = new RelayCommand(param => {
      if (this.ToolboxOpen()) {
       System.Windows.MessageBox.Show("Please close Toolbox before attempting to restore a backup.","Toolbox Open",MessageBoxButton.OK,MessageBoxImage.Hand);
      } else if (param != null && param is ToolboxBackupFile) {
       ToolboxBackupFile file = (ToolboxBackupFile)param;
       string error = "";
       // The worker body catches every exception into error, so the task completes and the
       // continuation runs; error is written on the worker and read afterwards on the UI thread.
       Task.Run(() => { try { this.RestoreBackup(file); } catch(Exception ex) { error = ex.Message; } CloseNotify(); }).ContinueWith((antecedent) => {
        Application.Current.Dispatcher.BeginInvoke((Action)(() => {
         if(!string.IsNullOrEmpty(error)) DisplayMessage("Error",error);
         // Reloaded even after a failed restore.
         Backups = _backups.Backups();
        }));
       }, TaskContinuationOptions.OnlyOnRanToCompletion);
      }
     }, param => true);
    }
    return _RestoreBackupCommand;
   }
  }

  private ICommand _RestoreAlternateCommand;
  public ICommand RestoreAlternateCommand {
      get {
          if (this._RestoreAlternateCommand == null) {
              // Restores a ZIP that is not in the list. The entry built here has an empty Name, so
              // the confirmation shows its path; it goes through RestoreBackupCommand, so the
              // Toolbox-open check still applies.
              _RestoreAlternateCommand = new RelayCommand(param => {
                  System.Windows.Forms.OpenFileDialog of = new System.Windows.Forms.OpenFileDialog();
                  of.Filter = "";
                  of.CheckPathExists = true;
                  System.Windows.Forms.DialogResult result = of.ShowDialog();
                  if(result == System.Windows.Forms.DialogResult.OK) {
                      if(System.IO.File.Exists(of.FileName)) {
                          ToolboxBackupFile tb = new ToolboxBackupFile();
                          tb.FilePath = of.FileName;
                          this.RestoreBackupCommand.Execute(tb);
                      }
                  }
              }, param => true);
          }
          return _RestoreAlternateCommand;
      }
  }
  /// <summary>
  /// Null becomes empty; doubled backslashes collapse to one, and surrounding spaces are trimmed.
  /// </summary>
  private string CleanPath(string path) {
   if (path == null) path = "";
   path = path.Replace(@"\\", @"\").Trim();
   return path;
  }
  /// <summary>
  /// Runs on a worker thread. The order is: confirm, extract to temp, clear settings, copy into
  /// settings, remove temp, then offer to start. Answering No changes nothing. Errors are shown
  /// here and are not rethrown, so the command's error stays empty.
  /// </summary>
  private void RestoreBackup(ToolboxBackupFile file) {

   ShowStatus(this.processId);
   Notify(this.processId, "Starting Restore");
   try {
    if (file == null || !File.Exists(file.FilePath)) throw new Exception("Toolbox install file does not exist.");
    string dest = Paths.SettingsPath;
    bool CopyFiles = false;
    bool ClearSettings = false;
    if (System.IO.Directory.Exists(dest)) {
     // The prompt shows Name when it is set and the file path otherwise.
     string bk = file.FilePath.Trim().Replace(@"\\", @"\");
     if (!string.IsNullOrEmpty(file.Name)) {
      bk = file.Name.Trim();
     }
     string destFolder = dest.Replace(@"\\", @"\").Trim();
     var result = System.Windows.MessageBox.Show("Are you sure you would like to restore `" + bk + "` into the Toolbox folder `" + destFolder + "`?\nAll existing files and settings will be removed.", "Delete Old Version", MessageBoxButton.YesNo);
     if (result == MessageBoxResult.Yes) {
      CopyFiles = true;
      ClearSettings = true;
     }
    } else {
     // When no settings folder exists, it is created and filled without a prompt or clearing.
     Directory.CreateDirectory(dest);
     CopyFiles = true;
    }
    if (CopyFiles) {
     if (!Directory.Exists(dest)) Directory.CreateDirectory(dest);
     // GetTempPath already ends in a backslash, so C:\Temp\ plus \FCI... yields C:\Temp\\FCI...,
     // which CleanPath turns into C:\Temp\FCI....
     string copyFolder = System.IO.Path.GetTempPath() + @"\FCI" + (DateTime.Now.ToString("yyyyMMddHHmmss")) + @"\";
     if (!Directory.Exists(copyFolder)) Directory.CreateDirectory(copyFolder);
     copyFolder = CleanPath(copyFolder);

     this.Notify(this.processId, "Extracting backup to: " + CleanPath(copyFolder) + ". This may take up to 5 minutes.");
     // Extraction comes before clearing, so a ZIP that fails to extract throws before any settings
     // file is deleted.
     ZipFile.ExtractToDirectory(file.FilePath, copyFolder);
     // Clearing happens only after a Yes to the prompt; a newly created folder is not cleared.
     if (ClearSettings) DeleteToolboxFolder(dest);
     string destFolder = dest;
     // DeleteToolboxFolder may remove dest itself once it is empty; CopyFolder creates it again.
     CopyFolder(copyFolder, dest);
     this.TryDeleteFolder(copyFolder);
     this.TryDeleteFolder(copyFolder);

     // With copy errors, the error dialog and then the start prompt run on the UI thread;
     // otherwise the prompt is shown from this worker.
     if (!string.IsNullOrEmpty(this._copyError)) {
      System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() => {
       frmMessage frm = new frmMessage();
       frm.Caption = "Toolbox Restore Error";
       frm.Message = this._copyError;
       frm.ShowDialog();
       this.StartToolbox();
      }));

     } else {
      this.StartToolbox();
     }
    }

   } catch (Exception ex) {
    System.Windows.MessageBox.Show(ex.Message, "Restore Error");
   }
  }

  /// <summary>
  /// The launcher-path file holds the path of the program to start; its text is read and that
  /// program run. Answering No does nothing. If the file is missing or names no existing file, it
  /// throws, and inside RestoreBackup that ends in the Restore Error box.
  /// </summary>
  private void StartToolbox() {
   MessageBoxResult result = System.Windows.MessageBox.Show("Toolbox Restore Complete.  Would you like to start Toolbox?", "Restore Complete", MessageBoxButton.YesNo);
   if (result == MessageBoxResult.Yes) {

    string file = "";
    if (System.IO.File.Exists(Paths.ApplicationLauncherPath)) {
     file = System.IO.File.ReadAllText(Paths.ApplicationLauncherPath);
    }
    if (System.IO.File.Exists(file)) {
     System.Diagnostics.Process.Start(file);

     // Shutdown is queued on the UI thread because this may run on the worker.
     Application.Current.Dispatcher.BeginInvoke((Action)(() => {
      Application.Current.Shutdown();
     }));
    } else throw new Exception("Unable to find application launcher `" + file + "`");
   }
  }
  /// <summary>
  /// Copies the extracted folder into the settings folder recursively. Each destination path
  /// replaces the source root text in the full path with destFolder. Files whose full path contains
  /// RESTORETOOLBOX, TOOLBOXRESTORE or TOOLBOXBACKUPFILES in any case are skipped. File.Copy does
  /// not overwrite, so a file that is still present, such as one kept by DeleteToolboxFolder, fails
  /// and is added to _copyError instead of stopping the restore.
  /// </summary>
  private void CopyFolder(string folder, string destFolder) {
   if (Directory.Exists(folder)) {
    this.Notify(this.processId, "Restoring Folder: " + destFolder);
    if (!Directory.Exists(destFolder)) Directory.CreateDirectory(destFolder);
    foreach (string file in System.IO.Directory.GetFiles(folder)) {
     string f = file.Replace(folder, destFolder);
     if (file.ToUpper().Contains("RESTORETOOLBOX") || file.ToUpper().Contains("TOOLBOXRESTORE") || file.ToUpper().Contains("TOOLBOXBACKUPFILES")) {
      string fn = Path.GetFileName(f);
      fn = this.CleanPath(fn);
     } else {
      try {
       string msg = "Restoring File: " + Path.GetFileName(f);
       this.Notify(this.processId, msg);
       System.IO.File.Copy(file, f);
      } catch (Exception ex) {
       string fn = Path.GetFileName(f);
       fn = this.CleanPath(fn);

       _copyError += "Copy Error: " + fn + " error: " + ex.Message + Environment.NewLine;
      }


     }
    }
    // Subfolders recurse with the same root replacement, so nested paths map one to one.
    foreach (string sub in System.IO.Directory.GetDirectories(folder)) {
     string f = sub.Replace(folder, destFolder);
     this.CopyFolder(sub, f);
    }
   }

  }
  /// <summary>
  /// Works depth first, emptying subfolders before this folder's files. allDeleted turns true once
  /// any file is kept or fails to delete, and the folder itself is then left. Otherwise a
  /// non-recursive Directory.Delete is tried, which fails quietly if anything remains, such as a
  /// kept subfolder.
  /// </summary>
  private void DeleteToolboxFolder(string folder) {
   if (Directory.Exists(folder)) {
    bool allDeleted = false;
    foreach (string sub in System.IO.Directory.GetDirectories(folder)) {
     this.Notify("", "Deleting folder: " + sub);
     try {
      this.DeleteToolboxFolder(sub);
     } catch (Exception ex) {

     }
    }
    foreach (string file in System.IO.Directory.GetFiles(folder)) {
     bool deleted = this.DeleteFile(file);
     if (!deleted) allDeleted = true; else
      this.Notify("", "Deleting file: " + file);
    }
    if (!allDeleted) {
     try {
      this.Notify("", "Deleting folder: " + folder);
      Directory.Delete(folder);
     } catch (Exception ex) {
     }
    }
   }
  }
  /// <summary>
  /// Returns true only when the file was deleted. Paths containing TOOLBOXRESTORE or
  /// TOOLBOXBACKUPFILES are kept and count as not deleted, as do missing files and failed deletes.
  /// </summary>
  private bool DeleteFile(string file) {
   if (file.ToUpper().Contains("TOOLBOXRESTORE") || file.ToUpper().Contains("TOOLBOXBACKUPFILES")) return false;
   if (File.Exists(file)) {
    try {
     string msg = "Deleting file: " + Path.GetFileName(file);
     this.Notify("", msg);

     File.Delete(file);
     return true;
    } catch (Exception ex) {
    }
   } else {
    string msg = "Not Deleting file: " + Path.GetFileName(file);
    this.Notify("", msg);
   }


   return false;
  }

  private ICommand _DeleteBackupCommand;
  public ICommand DeleteBackupCommand {
   get {
    if (this._DeleteBackupCommand == null) {
     // Removes the entry through ToolboxBackups and reloads the list; any other argument is
     // ignored.
     _DeleteBackupCommand = new RelayCommand(param => {
      if (param != null && param is ToolboxBackupFile) {
       ToolboxBackupFile file = (ToolboxBackupFile)param;
       _backups.DeleteBackup(file);
       this.Backups = _backups.Backups();
      }
     }, param => true);
    }
    return _DeleteBackupCommand;
   }
  }
  private ICommand _CreateBackupCommand;
  public ICommand CreateBackupCommand {
   get {
    if (this._CreateBackupCommand == null) {
     _CreateBackupCommand = new RelayCommand(param => {


      // The name and folder are checked on the UI thread before any work starts, and those
      // failures are shown here directly; errors from Backup come back through error.
      try {
       if (string.IsNullOrEmpty(this.BackupName)) throw new Exception("Backup Name is not populated.");
       if (string.IsNullOrEmpty(this.BackupFolderPath)) throw new Exception("Backup folder path is not populated.");
       if (!Directory.Exists(this.BackupFolderPath)) Directory.CreateDirectory(this.BackupFolderPath);
       string error = "";
       Task.Run(() => { try { this.Backup(); } catch(Exception ex) { error = ex.Message; } CloseNotify(); }).ContinueWith((antecedent) => {
        Application.Current.Dispatcher.BeginInvoke((Action)(() => {
         if(!string.IsNullOrEmpty(error)) DisplayMessage("Error", error);
         Backups = _backups.Backups();
        }));
       }, TaskContinuationOptions.OnlyOnRanToCompletion);
      } catch (Exception ex) {
       this.DisplayMessage("Error", ex.Message);
      }
     }, param => true);
    }
    return _CreateBackupCommand;
   }
  }
  /// <summary>
  /// Uses the Windows Forms message box rather than the WPF one.
  /// </summary>
  private void DisplayMessage(string title, string message) {
      System.Windows.Forms.MessageBox.Show(message,title);
  }
  #region Property Change Handlers
  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// Each raised name is checked first, so a misspelled name throws from the setter that raised it.
  /// </summary>
  protected void OnPropertyChanged(string propertyName) {
   this.VerifyPropertyName(propertyName);

   PropertyChangedEventHandler handler = this.PropertyChanged;
   if (handler != null) {
    var e = new PropertyChangedEventArgs(propertyName);
    handler(this, e);
   }
  }
  /// <summary>
  /// Looks the name up among this object's properties through TypeDescriptor; when
  /// ThrowOnInvalidPropertyName is set it throws, and otherwise Debug.Fail reports it.
  /// </summary>
  public void VerifyPropertyName(string propertyName) {
   // verify that the property name matches a real,  
   // public, instance property on this object.
   if (TypeDescriptor.GetProperties(this)[propertyName] == null) {
    string msg = "Invalid property name: " + propertyName;

    if (this.ThrowOnInvalidPropertyName)
     throw new Exception(msg);
    else
     Debug.Fail(msg);
   }
  }
  private bool ThrowOnInvalidPropertyName = true;
  #endregion
  /// <summary>
  /// Queued through the dispatcher because it is called from the worker task; it returns the UI to
  /// the idle panel.
  /// </summary>
  private void CloseNotify() {
   dispatch.BeginInvoke((Action)(() => {
    this.DisplayProcess = false;
   }));
  }
  /// <summary>
  /// Works as best effort: a failed delete is ignored.
  /// </summary>
  private void TryDelete(string file) {
   try {
    if (File.Exists(file)) File.Delete(file);
   } catch (Exception ex) {
   }
  }
  private ICommand _SelectPathCommand;
  public ICommand SelectPathCommand {
   get {
    if (this._SelectPathCommand == null) {
     // Cancel leaves BackupFolderPath unchanged; the chosen path has no trailing backslash, which
     // Backup adds.
     _SelectPathCommand = new RelayCommand(param => {
      string path = this.BackupFolderPath;
      string msg = "Select Backup Folder";
      System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
      fb.RootFolder = System.Environment.SpecialFolder.MyComputer;
      fb.ShowNewFolderButton = true;
      System.Windows.Forms.DialogResult result = fb.ShowDialog();
      if (result == System.Windows.Forms.DialogResult.OK) {
       this.BackupFolderPath = fb.SelectedPath;
      }

     }, param => true);
    }
    return _SelectPathCommand;
   }

  }
  private void CleanFolder(string folder) {
   if (!Directory.Exists(folder)) {
    return;
   }

   foreach (string file in Directory.GetFiles(folder)) {
    if (file.ToUpper().EndsWith(".XML")) this.TryDelete(file);
   }

  }
  /// <summary>
  /// Switches to the busy panel through the dispatcher, since callers run on the worker, then sets
  /// Message directly.
  /// </summary>
  private void ShowStatus(string guid) {
   this.dispatch.BeginInvoke((Action)(() => {
    string sep = "";
    while (sep.Length < 70) sep += "_";
    this.DisplayProcess = true;
    this.Message = "Starting Backup";
   }));
   this.Notify(guid, "Starting Backup");
  }

  private ICommand _CloseCommand;
  public ICommand CloseCommand {
   get {
    if (this._CloseCommand == null) {
     _CloseCommand = new RelayCommand(param => {
      Application.Current.Shutdown();
     }, param => true);
    }
    return _CloseCommand;
   }
  }

  /// <summary>
  /// Example: a 90-character message keeps only its first 70 characters after trimming.
  /// </summary>
  private void Notify(string processID, string message) {
   string msg = message.Trim();
   if (msg.Length > 70) msg = msg.Substring(0, 70);
   this.Message = msg;
  }
  /// <summary>
  /// Backup uses this to stage the settings folder; CopyAll does the work.
  /// </summary>
  public void Copy(string processID, string sourceDirectory, string targetDirectory) {
   DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
   DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

   this.CopyAll(processID, diSource, diTarget);
  }

  /// <summary>
  /// Works recursively: it creates the target, copies this level's files and overwrites existing
  /// ones, then repeats for each subfolder under a target subfolder of the same name.
  /// </summary>
  public void CopyAll(string processID, DirectoryInfo source, DirectoryInfo target) {
   this.Notify(processID, "Creating folder" + Path.GetDirectoryName(target.FullName));
   Directory.CreateDirectory(target.FullName);
   // Copy each file into the appropriate staging folder
   foreach (FileInfo fi in source.GetFiles()) {
    string msg = "Copying " + target.FullName + @"\" + fi.Name;
    Console.WriteLine(msg);
    string fm = "Copying: " + Path.GetFileName(fi.Name);
    this.Notify(processID, fm);

    fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
   }
   // Copy each subdirectory using recursion
   foreach (DirectoryInfo diSourceSubDir in source.GetDirectories()) {
    DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
    this.CopyAll(processID, diSourceSubDir, nextTargetSubDir);
   }
  }


 }
}
