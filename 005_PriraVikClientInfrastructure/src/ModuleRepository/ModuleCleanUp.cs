/*
 * Deletes second-level folders under the module path that no module or installed package in the
 * loaded catalog points to, then logs what it removed. The constructor deletes old cleanup logs at
 * once. It also subscribes CleanUp to the authentication-and-databases-loaded event, so the scan
 * runs later on a background task. CleanUp collects the candidate folders, takes away those the
 * catalog uses, and deletes the rest through deleteFolders, deleteFolder, deleteFiles and
 * deleteFile. deleteFile touches only files under the module path, so a folder holding any other
 * file cannot be removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
  public class ModuleCleanUp: IModuleCleanUp
  {
    #region Private Variables...

    IEventAggregator _EventAggregator;
    IUnityContainer _Container;
    ILogger _Logger;
    IUserSecurityPermissions _SecurityRegistry;

    const string MOD_DELETE_LOG_START = "ModCleanupLog_";

    /// <summary>
    /// Removes files in the logging folder whose names start with the cleanup prefix, compared
    /// case-insensitively, and whose creation time is more than three days old. Failures for one
    /// file or for the whole listing are swallowed.
    /// </summary>
    private void CleanUpmDeleteLog()
    {
      try
      {
        var deleteLogs = Directory.GetFiles(Paths.LoggingPath);
        foreach(var deleteLog in deleteLogs)
        {
          var justFileName = Path.GetFileName(deleteLog);
          if (justFileName.ToLower().StartsWith(MOD_DELETE_LOG_START.ToLower()))
          {
            //test age of file
            if(File.GetCreationTime(deleteLog).AddDays(3) < DateTime.Now)
            {
              try
              {
                File.Delete(deleteLog);
              }
              catch (Exception ex)
              { }
            }
          }
        }
      }
      catch (Exception ex)
      { }
    }
    #endregion

    #region Constructor

    public ModuleCleanUp(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;

      _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(_ =>
      {
        // The event callback only starts CleanUp on a thread-pool task, so the publisher does not
        // wait for the disk scan and deletions.
        Task.Run(() => { this.CleanUp(); });
      });

      CleanUpmDeleteLog();

    }

    #endregion

    #region Private Methods

    private void writeLog(string logMessage)
    {
      try
      {
        // The name is built from the date and a 12-hour "hh" time, and an existing file with the
        // same name is replaced rather than appended to.
        var logfile = Paths.LoggingPath + "\\ModCleanupLog_" + DateTime.Now.ToString("yyyyMMdd_hhmmss") + ".log";
        if (File.Exists(logfile))
          File.Delete(logfile);
        File.WriteAllText(logfile, logMessage);
        FileIOSecurity.AdjustReadWriteFile(logfile);
      }
      catch (Exception ex)
      {

      }
    }

    private double GetSizeInMB(string folder)
    {
      try
      {
        var directoryInfo = new DirectoryInfo(folder);
        // Sum yields a long, so both divisions are integer and truncate before conversion to
        // double. For example, 5,767,168 bytes becomes 5, and anything under 1 MB reports 0. A
        // return of -1 means the enumeration threw.
        return directoryInfo.EnumerateFiles("*", SearchOption.AllDirectories).Sum(fi => fi.Length) / 1024 / 1024;
      }
      catch (Exception ex)
      {

      }
      return -1;


    }

    #endregion

    #region Public Methods

    public void CleanUp()
    {

      // Measured before any deletion so the log can show the before and after sizes.
      var initialSize = "Initial Size: " + GetSizeInMB(Paths.ModulePath).ToString() + "mb";

      var asFolders = new List<string>();
      var usedFolders = new List<string>();
      var mp = Paths.ModulePath.ToLower();
      // Lowercasing and collapsing doubled backslashes lets the prefix test match catalog paths
      // written with escaped separators or different case.
      mp = mp.Replace("\\\\", "\\").Trim();
      var moduleCat = new ModuleCatalog();
      moduleCat.Load();
      var files = Directory.GetDirectories(Paths.ModulePath);
      foreach (var file in files)
      {
        // Only the subfolders of each top-level folder become candidates, so the top-level folders
        // themselves are never deleted here.
        AddFolders(ref asFolders, file);
      }
     
      foreach (var module in moduleCat.Modules)
      {
        var f = module.Folder.ToLower().Trim();
        f = f.Replace("\\\\", "\\").Trim();
        if (f.StartsWith(mp))
        {
          string folder = module.Folder;
          folder = folder.Replace("\\\\", "\\").Trim();
          // A trailing backslash gives catalog entries the same form as the candidates from
          // AddFolders. For example, "C:\Mods\A\v1" becomes "C:\Mods\A\v1\".
          if (folder.EndsWith("\\") == false)
            folder += "\\";
          usedFolders.Add(folder);
        }
      }

      foreach (var package in moduleCat.InstalledPackages)
      {
        var f = package.Folder.ToLower().Trim();
        f = f.Replace("\\\\", "\\").Trim();
        if (f.StartsWith(mp))
        {
          string folder = package.Folder;
          folder = folder.Replace("\\\\", "\\").Trim();
          if (folder.EndsWith("\\") == false)
            folder += "\\";
          usedFolders.Add(folder);
        }
      }

      usedFolders.Sort();
      asFolders.Sort();

      var deletefolders = new List<string>();

      foreach (var f in asFolders)
      {
        // A candidate survives only on an exact case-insensitive match. A catalog folder that is
        // the parent or child of a candidate does not protect it.
        if (usedFolders.Count(k => k.ToLower() == f.ToLower()) < 1)
          deletefolders.Add(f);
      }

      var message = "";
      var actionTaken = false;
      foreach (var d in deletefolders)
      {
        var dr = deleteFolders(d);
        if (dr)
          message += "Deleted: " + d + Environment.NewLine;
        else
          message += "Failure deleting: " + d + Environment.NewLine;
        actionTaken = true;
      }
      if (message.Trim() == "")
        actionTaken = false;


      // The header with the timestamp and both sizes is prepended only when at least one deletion
      // was attempted, and only then is a log written.
      if (actionTaken)
      {
        var finalSize = "Final Size: " + GetSizeInMB(Paths.ModulePath).ToString() + "mb";

        var theMessage = "Module clean up: " + DateTime.Now.ToString() + Environment.NewLine;
        theMessage += initialSize + Environment.NewLine;
        theMessage += finalSize + Environment.NewLine;
        message = theMessage + message;
      }

      if (actionTaken)
        writeLog(message);

    }

    /// <summary>
    /// Appends each direct subfolder of folder, ending in a backslash. A missing folder adds
    /// nothing.
    /// </summary>
    private void AddFolders(ref List<string> folders, string folder)
    {
      if (!Directory.Exists(folder))
        return;
      var innerfolders = Directory.GetDirectories(folder);
      foreach (var f in innerfolders)
      {
        string folderWithTrailingSlash = f.Replace("\\\\", "\\").Trim() + "\\";
        if (Directory.Exists(folderWithTrailingSlash))
          folders.Add(folderWithTrailingSlash);
      }
    }

    /// <summary>
    /// True only for exactly one subdirectory; files are not counted.
    /// </summary>
    private bool DirectoryOnlyHasOneChild(string folder)
    {

      if (!Directory.Exists(folder))
        return false;
      var innerfolders = Directory.GetDirectories(folder);
      if (innerfolders.Length == 1)
        return true;

      return false;
    }

    /// <summary>
    /// A missing folder counts as success. Any exception from listing or deleting gives false.
    /// </summary>
    private bool deleteFolders(string folder)
    {

      bool result = true;
      try
      {
        if (!Directory.Exists(folder))
          return result;

        var subFolders = Directory.GetDirectories(folder);
        foreach (var subFolder in subFolders)
        {
          // && stops at the first failure, leaving later subfolders untouched. Each level of
          // nesting is emptied in turn before the final non-recursive delete.
          result = result && deleteFolders(subFolder);
        }
        if (result)
          result = deleteFolder(folder);
      }
      catch (Exception ex)
      {
        return false;
      }
      return result;
    }

    private bool deleteFolder(string folder)
    {
      bool ret = true;
      try
      {
        ret = deleteFiles(folder);
        // Directory.Delete is not recursive and throws if anything remains, and the catch turns
        // that into false.
        if (ret)
          Directory.Delete(folder);
      }
      catch (Exception ex)
      {
        ret = false;
      }
      return ret;
    }

    private bool deleteFiles(string folder)
    {

      bool ret = true;
      try
      {
        if (!Directory.Exists(folder))
          return ret;

        var fils = Directory.GetFiles(folder);

        foreach (var file in fils)
        {
          // Because && short-circuits, no further files are attempted after the first failure.
          ret = ret && deleteFile(file);
        }
      }
      catch (Exception ex)
      {
        ret = false;
      }
      return ret;
    }

    private bool deleteFile(string file)
    {
      try
      {
        var mp = Paths.ModulePath.ToLower().Replace("\\\\", "\\");
        var f = file.ToLower().Replace("\\\\", "\\");
        // A file outside the module path is left in place and reported as false, which stops its
        // parent folder from being deleted.
        if (f.StartsWith(mp))
        {
          File.Delete(file);
          return true;
        }

      }
      catch (Exception ex)
      {
      }
      return false;
    }

    #endregion
  }
}
