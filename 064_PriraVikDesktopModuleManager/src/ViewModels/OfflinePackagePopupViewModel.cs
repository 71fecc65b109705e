/*
 * A popup view model lets the user choose a folder, lists the archive-like files in it as
 * selectable packages, and installs the selected ones in the background. SelectFolder fills
 * Packages, and the SelectAll flag or each InstallPackage.Selected flag decides which entries
 * InstallCommand processes. InstallCommand opens a status dialog through the event aggregator and
 * runs the installs on a BackgroundWorker, collecting a text summary in a captured string. When
 * the work ends it closes that dialog and shows the summary. Shell packages are installed from a
 * temporary copy through the toolbox installer, and all other packages go through InstallModule2.
 * Dispose detaches the handlers that the constructor and the Packages setter attach.
 */
#region #using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ModuleInstaller;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Utility;

#region custom usings
using System.Collections.ObjectModel;
using System.Text;
#endregion custom usings

#endregion #using Directives


namespace PriraVik.Desktop.ModuleManager.ViewModels
{
  public class  OfflinePackagePopupViewModel : PopupViewModelBase, IOfflinePackagePopupViewModel, IDisposable
  {
    /// <summary>
    /// These dependencies are injected through the constructor and used by the commands; _Container
    /// resolves the installer and the folder dialog service on demand.
    /// </summary>
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    private ILogger _Logger;
    private IUserSecurityPermissions _SecurityRegistry;
    /// <summary>
    /// This is the backing collection, and only the current instance keeps the CollectionChanged
    /// handler attached (see the Packages setter).
    /// </summary>
    private ObservableCollection<InstallPackage> _Packages;
    private RelayCommand _SelectFolderCommand;
    private RelayCommand _RestartCommand;
    private RelayCommand _InstallCommand;

    #region public OfflinePackagePopupViewModel(IOfflinePackagePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    /// <summary>
    /// ViewModel Class Constructor
		///<seealso cref="OfflinePackagePopupViewModel"/> class
    ///</summary>
    ///<param name="view">IOfflinePackagePopupView</param>
    ///<param name="eventaggregator">IEventAggregator</param>
    ///<param name="container">IUnityContainer</param>
    ///<param name="logger">ILogger</param>
    ///<param name="securityRegistry">IUserSecurityPermissions</param>
    #endregion public OfflinePackagePopupViewModel(IOfflinePackagePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    public OfflinePackagePopupViewModel(IOfflinePackagePopupView view,
        IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) 
            : base(view, container, "Install Offline Packages", "Module Manager", "InstallOfflinePackages", PopupWindowState.Middle)
    {
      #region function setup

      #region variable assignment
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
      #endregion variable assignment

      #region variable initialization
      // Assigning through the property rather than the field attaches _Packages_CollectionChanged
      // to the new collection.
      Packages = new ObservableCollection<InstallPackage>();
      #endregion variable initialization

            #region custom setup
            // The view model listens to its own notifications so that a "Select" change is
            // re-announced as "Selected".
            this.PropertyChanged += OfflinePackagePopupViewModel_PropertyChanged;
            #endregion custom setup
            #endregion function setup
        }

    /// <summary>
    /// Removes the self-subscription and the collection handler, and any exception raised during
    /// teardown is swallowed.
    /// </summary>
    public void Dispose()
    {
      try
      {

        #region custom teardown
        this.PropertyChanged -= OfflinePackagePopupViewModel_PropertyChanged;
        if (_Packages != null)
        {
          _Packages.CollectionChanged -= _Packages_CollectionChanged;
        }
        #endregion custom teardown
      }
      catch (Exception)
      {
      }
    }

    private void OfflinePackagePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only the exact name "Select" is echoed, so raising "Selected" re-enters this handler but
      // does not match, and no loop occurs.
      if (e.PropertyName == "Select")
      {
        this.OnPropertyChanged("Selected");
      }
    }

    #region public ObservableCollection<InstallPackage> Packages { get; set; }
    #endregion public ObservableCollection<InstallPackage> Packages { get; set; }
    public ObservableCollection<InstallPackage> Packages
    {
      get
      {
        #region Property getter, ObservableCollection<InstallPackage>                    
        return _Packages;
        #endregion Property getter, ObservableCollection<InstallPackage>  
      }
      set
      {
        #region Property setter, ObservableCollection<InstallPackage>                    
        // The old collection is unhooked first, so a replaced collection can no longer raise
        // Packages notifications here.
        if (_Packages != null)
        {
          _Packages.CollectionChanged -= _Packages_CollectionChanged;
        }
        _Packages = value;
        // The notification is raised even when the same instance or null is assigned.
        this.OnPropertyChanged("Packages");
        if (_Packages != null)
        {
          _Packages.CollectionChanged += _Packages_CollectionChanged;
        }
        #endregion Property setter, ObservableCollection<InstallPackage>  
      }
    }

    /// <summary>
    /// Adds, removes and resets are reported as a change of Packages as a whole; a Selected change
    /// on an item does not raise CollectionChanged.
    /// </summary>
    void _Packages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      this.OnPropertyChanged("Packages");
    }
    
    #region public ICommand SelectFolderCommand {get;}
    #endregion public ICommand SelectFolderCommand {get;}
    public ICommand SelectFolderCommand
    {
      get
      {
        #region Property getter, ICommand                    
        if (_SelectFolderCommand == null)
        {
          // The command is created lazily on first read, cached afterwards, and is always
          // executable.
          _SelectFolderCommand = new RelayCommand(param => SelectFolder(param), param => true);
        }
        return _SelectFolderCommand;
        #endregion Property getter, ICommand  
      }
    }
    
    #region public ICommand RestartCommand {get;}
    #endregion public ICommand RestartCommand {get;}
    public ICommand RestartCommand
    {
      get
      {
        #region Property getter, ICommand                    
        if (_RestartCommand == null)
        {
          // Publishes the restart request first and then the migration-flag event; each payload
          // string names the sender.
          _RestartCommand = new RelayCommand(param => {
            _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Offline Install");
            _EventAggregator.GetEvent<WriteDatabaseMigrationFlags>().Publish("Offline Installer");             
          }, param => true);
        }
        return _RestartCommand;
        #endregion Property getter, ICommand  
      }
    }

    /// <summary>
    /// Copies fileName to an unused temporary name and returns that path, and it throws when the
    /// source file does not exist.
    /// </summary>
    string CreateTempCopy(string fileName)
    {
      string tempFileName = "";
      if (System.IO.File.Exists(fileName))
      {
        int i = 0;
        tempFileName = buildTempModuleName(i);
        // New names are built with increasing i until no file with that name exists, so an
        // existing file is never overwritten by File.Copy.
        while (System.IO.File.Exists(tempFileName))
        {
          i++;
          tempFileName = buildTempModuleName(i);
        }
        System.IO.File.Copy(fileName, tempFileName);
      }
      else
      {
        throw new Exception("File `" + fileName + "` does not exist.");
      }
      return tempFileName;
    }

    private string buildTempModuleName(int i = 0)
    {
      // A GUID without dashes is 32 hex characters, which makes a name clash unlikely, so the loop
      // above normally builds only one name.
      string randomstring = System.Guid.NewGuid().ToString().Replace("-", "");
      // With i = 0 the result has the form DownloadPath + "tempModule_" + timestamp + "_0_" + 32
      // hex + ".zip"; the parts are joined directly, so DownloadPath must already end with a
      // separator.
      return Paths.DownloadPath + "tempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff") + "_" + i.ToString() + "_" + randomstring + ".zip"; ;
    }

    #region public Boolean SelectAll { get; set; }
    #endregion public Boolean SelectAll { get; set; }
    public Boolean SelectAll
    {
      get
      {
        #region Property getter, Boolean                    
        return _SelectAll;
        #endregion Property getter, Boolean  
      }
      set
      {
        #region Property setter, Boolean
        _SelectAll = value;
        // Inside this setter the current method is "set_SelectAll", and removing the first four
        // characters raises "SelectAll".
        this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
        // Packages must be non-null here; the constructor and SelectFolder always assign a
        // collection, and each item raises its own Selected notification.
        foreach (var x in Packages)
        {
          x.Selected = value;
        }
        // Changing item flags does not raise CollectionChanged, so Packages is announced
        // explicitly to refresh the bindings.
        this.OnPropertyChanged("Packages");
        #endregion Property setter, Boolean  
      }
    }
    #region private void ClearSelectAll()
    /// <summary>
    /// Clears the _SelectAll flag.
    ///</summary>
    #endregion private void ClearSelectAll()
    private void ClearSelectAll()
    {
      #region function setup
      // Only the flag is reset, and the individual package selections are left as they are.
      _SelectAll = false;
      #region custom
      this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
      #endregion custom
      #endregion function setup
    }
    #region public ICommand InstallCommand {get;}
    #endregion public ICommand InstallCommand {get;}
    public ICommand InstallCommand
    {
      get
      {
        #region Property getter, ICommand                    
        if (_InstallCommand == null)
        {
          _InstallCommand = new RelayCommand(param => {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // The same processID later closes this dialog through StatusDialogCanceled in
            // RunWorkerCompleted.
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent ose = new OpenStatusEvent();
            // The dialog offers no cancel and is published on the calling thread before the work
            // starts.
            ose.AllowCancel = false;
            ose.JobGUID = processID;
            ose.Message = "Installing Assemblies";
            ose.Title = "Installing Files";
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);
            // Both lambdas capture results: DoWork appends to it on the worker thread, and
            // RunWorkerCompleted reads it after the work has finished.
            string results = "";
            worker.DoWork += ((s,args) =>
            {
              try
              {
                // The Where filter is evaluated lazily over the live Packages collection on the
                // worker thread, and only the selected entries are processed.
                foreach (InstallPackage p in Packages.Where(k => k.Selected))
                {
                  // With a try block for each package, a failure is recorded and the loop moves to
                  // the next package; the outer catch covers errors outside it, such as in
                  // enumeration, and stops the rest.
                  try
                  {
                    // Matching is a substring test on Name, which has the extension removed:
                    // "Shell.zip.zip" gives Name "Shell.zip" and matches, and "MyToolboxShell.zip"
                    // gives "MyToolboxShell" and matches.
                    if (p.Name.Contains("ToolboxShell") || p.Name.Contains("Shell.zip"))
                    {
                        IToolboxPackageInstaller ti = _Container.Resolve<IToolboxPackageInstaller>();
                        var f = new PriraVik.Client.Infrastructure.ModuleRepository.DownloadFile();
                        // The installer receives a temporary copy instead of p.Path; if the file
                        // has disappeared, CreateTempCopy throws and the inner catch records the
                        // failure.
                        var fileName = CreateTempCopy(p.Path);
                        f.DownloadPath = fileName;
                        f.DownloadError = false;
                        f.Name = "Desktop Shell";
                        f.Version = new ModuleVersion(0, 0, 0, 1);
                        f.PublishDate = DateTime.Now;
                        f.ModuleID = "";
                        f.ModuleRepositoryID = "";
                        f.UnzippedFileName = "ToolboxShell";
                        StringBuilder result = new StringBuilder();
                        // The installer writes its log into the StringBuilder passed by ref; the
                        // log is shown in a text window, and tresult.Message is added to the
                        // summary.
                        var tresult = ti.InstallShell(f, ref result);
                        _EventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem() { Text = result.ToString(), TitleName = "Shell Install Log" });                        
                        results = results + "Shell installed as version 0.0.0.1 " + tresult.Message + "\n";
                    }
                    else
                    {
                      // Every module install gets a folder name stamped to the second and new site
                      // and user IDs ending in "_Imported".
                      string foldername = "Imported Module " + DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");
                      string siteID = Guid.NewGuid().ToString() + "_Imported";
                      string userID = Guid.NewGuid().ToString() + "_Imported";
                      InstallModule2.InstallPackageInfo ip = InstallModule2.InstallPackage(p.Path, foldername, siteID, userID);
                      // When Modules is null, this package adds no line to the summary.
                      if (ip.Modules != null)
                      {
                        foreach (PriraVik.Client.Infrastructure.Modules.Module m in ip.Modules)
                        {
                          results = results + "Installed (" + m.ModuleName + ")    from: " + p.Name + Environment.NewLine;
                        }
                      }
                    }
                  }
                  catch (Exception ex)
                  {
                    results = results + "Failed to install " + p.Name + ": " + ex.Message + Environment.NewLine;
                  }
                }
              }
              catch (Exception ex)
              {
                results = results + "Installation stopped: " + ex.Message + Environment.NewLine;
              }
            });
            worker.RunWorkerCompleted += ((s, args) =>
            {
              // This handler runs after DoWork ends, including after caught failures, and closes
              // the dialog opened with the same processID.
              _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

              Message m = new Message();
              m.Title = "Install Status";
              // The fixed notice comes first, then the per-package summary lines collected in
              // results.
              m.MessageContents = "The installation of offline modules is complete.  Modules loaded in the online module catalog take precedence over manually installed packages.\n\r\n\rRestart Required.\r\n\r\n" + results;
              // The migration flags are published after every run, whether or not any package
              // succeeded.
              _EventAggregator.GetEvent<WriteDatabaseMigrationFlags>().Publish("Offline Installer"); 
              _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            });
              // The command returns right away, and the installs continue in the background.
              worker.RunWorkerAsync();
          }, param => true );
        }
        return _InstallCommand;
        #endregion Property getter, ICommand  
      }
    }
    /// <summary>
    /// Shows the folder dialog through the resolved service; if the dialog is cancelled or the path
    /// is empty or missing, the method returns early and leaves the current list unchanged.
    /// </summary>
    private void SelectFolder(Object param)
    {
      string value = "";
      var title = PriraVik.Client.Infrastructure.ResourceHelper.GetStringResource("ModuleManager", Thread.CurrentThread.CurrentCulture.ToString(), "Select_Package_Folder");
      var item = new OpenFolder
      {
        Title = title,
        CreateFolderAllowed = true,
        RootFolder = System.Environment.SpecialFolder.MyComputer
      };
      var service = _Container.Resolve<IOpenFolderDialogService>();
      service.GetSelectedFolder(ref item);
      if (item.FolderSelected)
      {
        value = item.SelectedFolder;
      }
      if (string.IsNullOrEmpty(value) || !Directory.Exists(value))
      {
        return;
      }
      List<InstallPackage> files = new List<InstallPackage>();
      // Only files at the top level of the folder are listed, with no recursion.
      foreach (string file in Directory.GetFiles(value))
      {
        // The extension includes its leading dot and is lowercased, so ".ZIP" becomes ".zip";
        // because the test uses Contains, ".tgz" matches through "gz" and ".zipx" through "zip".
        string ext = Path.GetExtension(file).ToLower().Trim();
        if (ext.Contains("zip") || ext.Contains("tar") || ext.Contains("gz") || 
             ext.Contains("ren2zip") || ext.Contains("zap") || ext.Contains("zaz"))
        {
          var x = new InstallPackage();
          x.Name = System.IO.Path.GetFileNameWithoutExtension(file);
          x.Path = file;
          x.Selected = false;
          files.Add(x);
        }
      }
      // A fresh collection is assigned through the setter, which moves the handler to it, and each
      // Add below raises a Packages notification.
      Packages = new ObservableCollection<InstallPackage>();
      // Entries are sorted by Name with the default string comparer before they are added.
      foreach (var x in files.OrderBy(k => k.Name).ToList())
      {
        Packages.Add(x);
      }

    }

    /// <summary>
    /// This flag is the backing field for SelectAll and is not recalculated when individual items
    /// change.
    /// </summary>
    private Boolean _SelectAll;

    #region public class  InstallPackage
    #endregion public class  InstallPackage

    /// <summary>
    /// Each instance represents one candidate file: Name is the file name without its extension,
    /// used for display and shell detection, and Path is the full path used for installation.
    /// </summary>
    public class  InstallPackage: PriraVik.Desktop.ModuleManager.Models.BaseModel
    {
      #region public InstallPackage()
      #endregion public InstallPackage()
      public InstallPackage()
      {
          #region function setup

          #region variable initialization
          // The defaults keep Name non-null, so the Contains checks in InstallCommand do not fail
          // on an entry that was never filled in.
          Selected = false;
          Name = "";
          Path = "";
          #endregion variable initialization

          #endregion function setup
      }
      #region public Boolean Selected { get; set; }
      #endregion public Boolean Selected { get; set; }
      public Boolean Selected
      {
          get
          {
              #region Property getter, Boolean                    
              return _Selected;
              #endregion Property getter, Boolean  
          }
          set
          {
              #region Property setter, Boolean                    
              this._Selected = value;
              // The current method here is "set_Selected", so removing the first four characters
              // raises "Selected".
              this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
              #endregion Property setter, Boolean  
          }
      }
      #region public String Name { get; set; }
      #endregion public String Name { get; set; }
      public String Name
      {
          get
          {
              #region Property getter, String                    
              return _Name;
              #endregion Property getter, String  
          }
          set
          {
              #region Property setter, String
              _Name = value;
              this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
              #endregion Property setter, String  
          }
      }
      #region public String Path { get; set; }
      #endregion public String Path { get; set; }
      public String Path
      {
          get
          {
              #region Property getter, String                    
              return _Path;
              #endregion Property getter, String  
          }
          set
          {
              #region Property setter, String
              _Path = value;
              this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
              #endregion Property setter, String  
          }
      }
      private Boolean _Selected;
      private String _Name;
      private String _Path;
    }
  }
}
