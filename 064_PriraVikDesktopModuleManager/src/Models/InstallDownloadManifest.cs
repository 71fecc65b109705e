/*
 * Loads an XML manifest of downloaded files and installs them by category, returning one
 * InstallStatus per outcome. Install(string) reads the manifest through TryLoadManifest, which
 * retries, and passes the list to Install(List). Install(List) first checks that every file
 * exists, then runs the shell, module, image, help, seed, core library and EULA steps in that
 * order, each through a container-resolved installer. The string overload turns any error statuses
 * into one exception and otherwise publishes UpdatesInstalledEvent. A GUID made per instance ties
 * seeder progress messages back to this object, which relays them to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Compression;
using PriraVik.Desktop.ModuleManager.Events;
using PriraVik.Desktop.ModuleManager.ModuleInstaller;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.ModuleManager.Models
{
  public class InstallDownloadManifest : IInstallDownloadManifest
  {
    private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    private IUserSecurityPermissions _SecurityRegistry;

    public InstallDownloadManifest(IEventAggregator eventaggregator,
     IUnityContainer container,
     ILogger logger,
     IUserSecurityPermissions securityRegistry)
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
      // The subscription is made here so that StatusDialogUpdate messages raised during any later
      // install reach publishStatus, which drops those not tagged with _GUID.
      _EventAggregator.GetEvent<StatusDialogUpdate>().Subscribe(publishStatus);
      // Generated once per instance and passed to the seeder as the job id, so the GUID stays the
      // same across repeated installs on this object.
      _GUID = Guid.NewGuid().ToString();
    }

    private string _GUID;

    public const string TempModulePath = "GarbageTempModule_";

    /// <summary>
    /// Throws when the manifest is missing. Any failure while loading or installing is rewrapped as
    /// "Error loading install manifest", including the exception CheckFilesAreDownloaded throws for
    /// missing files. For example, two failed statuses with messages A and B produce "Error
    /// installing updates:" followed by A and B, each on its own line.
    /// </summary>
    public void Install(string manifestFile)
    {
      string lastErrors = "";
      if (File.Exists(manifestFile))
      {

        try
        {
          List<DownloadFile> manifest = TryLoadManifest(manifestFile);

          // install things
          Thread.Sleep(200);
          var res = Install(manifest);
          // Only statuses flagged Error feed the exception text. Success messages are logged by
          // Install(List) but are not shown here.
          foreach (var item in res.Where(k => k.Error))
          {
            lastErrors += item.Message + Environment.NewLine;

          }

        }
        catch (Exception ee)
        {
          throw new Exception("Error loading install manifest.\n" + manifestFile + "\n" + ee.Message);
        }
      }
      else
      {
        throw new Exception("Install manfiest file is missing.\n" + manifestFile);
      }

      // This check sits outside the try block, so its exception is not rewrapped as a
      // manifest-loading error.
      if (lastErrors.Length > 0)
      {
        throw new Exception("Error installing updates:" + Environment.NewLine + lastErrors);
      }

      // The payload carries an empty module list. Any exception from publishing is swallowed, so a
      // failing subscriber cannot turn a completed install into an error.
      try
      {
        UpdatesInstalledPayload payload = new UpdatesInstalledPayload();
        payload.Modules = new List<Client.Infrastructure.Events.ModuleItem>();
        _EventAggregator.GetEvent<Client.Infrastructure.Events.UpdatesInstalledEvent>().Publish(payload);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Makes up to five read attempts with 500 ms sleeps after each failure, about 2.5 s of waiting
    /// in total. It returns the first list that deserializes. If every attempt fails it throws,
    /// quoting only the last failure's message.
    /// </summary>
    private List<DownloadFile> TryLoadManifest(string manifestFile)
    {
      List<DownloadFile> manifest = null;
      string error = "";
      for (int i = 0; i < 5; i++)
      {
        // Cleared on each pass so the final exception reports the last attempt's error and not a
        // mix of all five.
        error = "";
        try
        {
          using (System.IO.StreamReader sr = new System.IO.StreamReader(manifestFile))
          {
            XmlSerializer xs = new XmlSerializer(typeof(List<DownloadFile>));
            manifest = (List<DownloadFile>)xs.Deserialize(sr);
          }
          return manifest;
        }
        catch (Exception ee)
        {
          error = ee.Message;
          Thread.Sleep(500);
        }
      }

      throw new Exception("Error loading download manifest file `" + manifestFile + "`.  Please try again at a later point. " + Environment.NewLine + error);
    }

    /// <summary>
    /// Runs for every StatusDialogUpdate published on the aggregator. A message for this job is
    /// republished as StartedToInstallModule through BeginInvoke, which queues it on the WPF
    /// dispatcher and returns at once, so subscribers run on the UI thread.
    /// </summary>
    private void publishStatus(StatusUpdateMessage m)
    {
      if (m.JobGUID != _GUID)
      {
        return; // some other event
      }

      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        _EventAggregator.GetEvent<StartedToInstallModule>().Publish(m.Message);
      }));
    }
    /// <summary>
    /// A null list yields a single error status. If the list has no CoreLibrary items the result is
    /// empty. Otherwise the filtered items go to the toolbox installer and its status list is
    /// returned as is.
    /// </summary>
    private List<InstallStatus> InstallCoreLibrary(List<DownloadFile> item)
    {
      List<InstallStatus> rt = new List<InstallStatus>();

      if (item == null)
      {
        Log("Core Library item is null.", Priority.High, TraceEventType.Critical);
        var er = new InstallStatus();
        er.Error = true;
        er.Message = "Core Library item is null";
        rt.Add(er);
        return rt;
      }
      var cl = item.Where(k => k.FileType == DownloadItemType.CoreLibrary).ToList();
      if (cl.Count > 0)
      {
        IToolboxPackageInstaller tbu = _Container.Resolve<IToolboxPackageInstaller>();
        StringBuilder updateStatus = new StringBuilder();
        // The status builder is passed by reference, but its contents are not read after the call.
        rt = tbu.InstallCoreLibrary(cl, ref updateStatus);
      }

      return rt;
    }

    /// <summary>
    /// Deletes the folder recursively and ignores any exception, so a locked or missing folder
    /// leaves no trace.
    /// </summary>
    private static void tryDeleteFolder(string s)
    {
      try
      {
        Directory.Delete(s, true);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Deletes the file and ignores any exception.
    /// </summary>
    private static void tryDeleteFile(string s)
    {
      try
      {
        File.Delete(s);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Each seed is reported separately. A progress message is published first, then the compressed
    /// DB scripts are installed. A success or an exception becomes its own status, so one failed
    /// seed does not stop the rest. A null list yields a single error status.
    /// </summary>
    private List<InstallStatus> InstallSeeds(List<DownloadFile> item)
    {
      List<InstallStatus> rt = new List<InstallStatus>();

      if (item == null)
      {
        Log("Seed item is null.", Priority.High, TraceEventType.Critical);
        var er = new InstallStatus();
        er.Error = true;
        er.Message = "Seed item list is null";
        rt.Add(er);
      }
      else
        if (item.Where(k => k.FileType == DownloadItemType.InstallSeed).ToList().Count > 0)
        {
          IInstallSeed seeder = _Container.Resolve<IInstallSeed>();
          foreach (var seedDownload in item.Where(k => k.FileType == DownloadItemType.InstallSeed))
          {
            _EventAggregator.GetEvent<StartedToInstallModule>().Publish("Installing Database Update: " + seedDownload.Name);
            // A seed whose file is missing is skipped without adding a status, so it does not
            // appear among the errors Install(string) raises.
            if (File.Exists(seedDownload.DownloadPath))
            {
              try
              {
                SeedItem s = new SeedItem();
                s.PublishDate = seedDownload.PublishDate;
                s.Description = seedDownload.Name;
                s.DescriptiveText = seedDownload.Name;
                s.SeedID = seedDownload.ModuleID;
                s.PublishDate = seedDownload.PublishDate;
                // Passing _GUID lets the seeder's status updates come back through publishStatus
                // and reach the UI.
                seeder.InstallCompressedFile(seedDownload.DownloadPath, s, _GUID, FileInstallType.DBScripts);
                Thread.Sleep(100);

                var res = new InstallStatus();
                res.Error = false;
                res.Message = "DB Seed: " + seedDownload.Name + " installed.";
                rt.Add(res);
              }
              catch (Exception e)
              {
                var o = new InstallStatus();
                o.Error = true;
                o.Message = "DB Seed: " + seedDownload.Name + " install failure: " + e.Message;
                rt.Add(o);
                //pack the result into the output so we can later show any errors.
              }
            }
          }
        }

      return rt;
    }

    /// <summary>
    /// The list is checked for EULA items first, but the size check then covers every item in the
    /// list, not only EULAs. If any file fails it, a dialog lists them and an empty list is
    /// returned, so Install(string) gets no error status from this step.
    /// </summary>
    private List<InstallStatus> InstallEULAs(List<DownloadFile> items)
    {
      if (items == null)
      {
        return new List<InstallStatus>();
      }
      if (items.Count(k => k.FileType == DownloadItemType.EULA) == 0)
      {
        return new List<InstallStatus>();
      }



      List<InstallStatus> result = new List<InstallStatus>();

      // use the toolbox package installer

      StringBuilder updateStatus = new StringBuilder();



      string health = "";

      foreach (var item in items)
      {
        // A file under 1000 bytes counts as not downloaded. For example, a 999-byte file is
        // reported the same way as a missing one.
        if (!File.Exists(item.DownloadPath) || new FileInfo(item.DownloadPath).Length < 1000)
        {
          health += "Error installing: " + item.Name + " could not find downloaded file: " + item.DownloadPath + Environment.NewLine;
        }
      }

      if (health.Length > 0)
      {
        Message m = new Message();
        m.Title = "Update Error";
        m.MessageContents = health;
        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
        return new List<InstallStatus>();
      }

      var installer = _Container.Resolve<IToolboxPackageInstaller>();
      var d = items.Where(k => k.FileType == DownloadItemType.EULA).ToList();
      return installer.InstallEULAs(d, ref updateStatus);
    }

    /// <summary>
    /// This method has no null or empty-list guard of its own. Install(List) calls it only when at
    /// least one Module item exists. Like the EULA step, its size check covers every item, and on
    /// failure it shows a dialog and returns an empty list.
    /// </summary>
    private List<InstallStatus> InstallModules(List<DownloadFile> items)
    {
      List<InstallStatus> result = new List<InstallStatus>();

      // use the toolbox package installer

      StringBuilder updateStatus = new StringBuilder();



      string health = "";

      foreach (var item in items)
      {
        if (!File.Exists(item.DownloadPath) || new FileInfo(item.DownloadPath).Length < 1000)
        {
          health += "Error installing: " + item.Name + " could not find downloaded file: " + item.DownloadPath + Environment.NewLine;
        }
      }

      if (health.Length > 0)
      {
        Message m = new Message();
        m.Title = "Update Error";
        m.MessageContents = health;
        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
        return new List<InstallStatus>();
      }

      var installer = _Container.Resolve<IToolboxPackageInstaller>();
      var modules = items.Where(k => k.FileType == DownloadItemType.Module).ToList();
      return installer.InstallModules(modules, ref updateStatus);
    }

    /// <summary>
    /// Same pattern as the EULA step, applied to Help items. A failed size check on any item in the
    /// full list shows a dialog and returns no statuses.
    /// </summary>
    private List<InstallStatus> InstallHelp(List<DownloadFile> items)
    {
      if (items == null)
      {
        return new List<InstallStatus>();
      }
      if (items.Count(k => k.FileType == DownloadItemType.Help) == 0)
      {
        return new List<InstallStatus>();
      }



      List<InstallStatus> result = new List<InstallStatus>();

      // use the toolbox package installer

      StringBuilder updateStatus = new StringBuilder();



      string health = "";

      foreach (var item in items)
      {
        if (!File.Exists(item.DownloadPath) || new FileInfo(item.DownloadPath).Length < 1000)
        {
          health += "Error installing: " + item.Name + " could not find downloaded file: " + item.DownloadPath + Environment.NewLine;
        }
      }

      if (health.Length > 0)
      {
        Message m = new Message();
        m.Title = "Update Error";
        m.MessageContents = health;
        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
        return new List<InstallStatus>();
      }

      var installer = _Container.Resolve<IToolboxPackageInstaller>();
      var modules = items.Where(k => k.FileType == DownloadItemType.Help).ToList();
      return installer.InstallHelp(modules, ref updateStatus);
    }

    /// <summary>
    /// Uses a 20-byte threshold instead of 1000. When the check fails, the method both shows the
    /// dialog and adds an error status, and then still passes the Image items to the installer.
    /// </summary>
    private List<InstallStatus> InstallImages(List<DownloadFile> items)
    {
      if (items == null)
      {
        return new List<InstallStatus>();
      }
      if (items.Count(k => k.FileType == DownloadItemType.Image) == 0)
      {
        return new List<InstallStatus>();
      }

      List<InstallStatus> result = new List<InstallStatus>();

      // use the toolbox package installer
      StringBuilder updateStatus = new StringBuilder();



      string health = "";

      foreach (var item in items)
      {
        if (!File.Exists(item.DownloadPath) || new FileInfo(item.DownloadPath).Length < 20)
        {
          health += "Error installing: " + item.Name + " could not find downloaded file: " + item.DownloadPath + Environment.NewLine;
        }
      }

      if (health.Length > 0)
      {
        Message m = new Message();
        m.Title = "Update Error";
        m.MessageContents = health;
        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
        InstallStatus mm = new InstallStatus();
        mm.Error = true;
        mm.Message = "Image install failure: " + health;
        result.Add(mm);
      }

      // The install runs even after a failed size check, so the result can hold both the error
      // status and the installer's own statuses.
      var installer = _Container.Resolve<IToolboxPackageInstaller>();
      var images = items.Where(k => k.FileType == DownloadItemType.Image).ToList();
      result.AddRange(installer.InstallImages(images, ref updateStatus));

      return result;


    }


    /// <summary>
    /// Polls every 50 ms for up to one minute. It returns the same way whether the file appeared or
    /// the time ran out, so callers must check for the file themselves.
    /// </summary>
    private void WhileFileDoesNotExist(string file)
    {
      DateTime timeLimit = DateTime.Now.AddMinutes(1);
      while (!File.Exists(file) && DateTime.Now < timeLimit)
      {
        Thread.Sleep(50);
      }
    }

    /// <summary>
    /// A failure to resolve the service or to force the update is logged under event id 35 and not
    /// rethrown, so the shell install goes on anyway. This call uses _Logger directly rather than
    /// Log.
    /// </summary>
    private void ResetAutoUpdateFlagForceUpdate()
    {
      try
      {
        var UpdateServiceUx = _Container.Resolve<IUpdateTimeStatus>();
        UpdateServiceUx.ForceUpdateWithoutDialog();
      }
      catch (Exception)
      {
        _Logger.Log("Error updating last update time. ", "Module Manager", Priority.High, 35, TraceEventType.Error);
      }
    }

    /// <summary>
    /// Always returns exactly one status. A null list or more than one Shell item gives an error,
    /// no Shell item gives a non-error "not required", and exactly one Shell item is installed when
    /// its file exists.
    /// </summary>
    private InstallStatus InstallShell(List<DownloadFile> items)
    {
      var res = new InstallStatus();
      if (items == null)
      {
        Log("Shell Download list is null.", Priority.High, TraceEventType.Critical);
        res.Error = true;
        res.Message = "Shell download list is null";
        return res;
      }

      if (items.Count(k => k.FileType == DownloadItemType.Shell) < 1)
      {
        Log("Shell is not being installed.", Priority.Medium, TraceEventType.Information);
        res.Error = false;
        res.Message = "Shell update not required.";
        return res;
      }

      if (items.Count(k => k.FileType == DownloadItemType.Shell) > 1)
      {
        Log("Shell is not being installed because more than one was downloaded.", Priority.High, TraceEventType.Critical);
        res.Error = true;
        res.Message = "Shell update failed.  More than one shell item was returned.";
        return res;
      }

      Log("Shell install starting", Priority.Medium, TraceEventType.Information);

      var downShell = items.First(k => k.FileType == DownloadItemType.Shell);

      if (File.Exists(downShell.DownloadPath))
      {
        _EventAggregator.GetEvent<StartedToInstallModule>().Publish("Installing shell: " + downShell.Version);
        // Runs before the shell package is installed, and only when the shell file exists.
        ResetAutoUpdateFlagForceUpdate();
        IToolboxPackageInstaller tbu = _Container.Resolve<IToolboxPackageInstaller>();
        // This overwrites the Name on the manifest entry itself, so the caller's list sees the new
        // name.
        downShell.Name = "Desktop Shell";
        StringBuilder updateStatus = new StringBuilder();
        var r = tbu.InstallShell(downShell, ref updateStatus);
        if (r.Error)
        {
          Log("Module install error.\n" + downShell.FileName + "\n" + r.Message, Priority.High, TraceEventType.Critical);
          res.Error = true;
          res.Message = "Module install error.\n" + downShell.FileName + "\n" + r.Message;
        }
        else
        {
          res.Error = false;
          res.Message = "Installed shell: " + downShell.Version;
        }
      }
      else
      {
        // A missing file gives an error status, yet "Shell install complete" is still logged
        // below.
        res.Error = true;
        res.Message = "Shell download file is missing and can not install.";
      }

      Log("Shell install complete", Priority.Medium, TraceEventType.Information);
      return res;
    }

    /// <summary>
    /// CheckFilesAreDownloaded runs before the null check. It returns quietly on null and throws on
    /// any missing or empty file. Each category step receives the whole list and filters it itself,
    /// and the statuses are concatenated in the fixed order shell, modules, images, help, seeds,
    /// core library, EULAs.
    /// </summary>
    public List<InstallStatus> Install(List<DownloadFile> items)
    {
      CheckFilesAreDownloaded(items);

      List<InstallStatus> returnValue = new List<InstallStatus>();

      if (items == null)
      {
        return returnValue;
      }

      // Each step is gated on the presence of its item type, so an empty list or a list of unknown
      // types returns no statuses.
      if (items.Count(k => k.FileType == DownloadItemType.Shell) > 0)
      {
        returnValue.Add(InstallShell(items));
      }

      if (items.Count(k => k.FileType == DownloadItemType.Module) > 0)
      {
        returnValue.AddRange(InstallModules(items));
      }

      if (items.Count(k => k.FileType == DownloadItemType.Image) > 0)
      {
        returnValue.AddRange(InstallImages(items));
      }

      if (items.Count(k => k.FileType == DownloadItemType.Help) > 0)
      {
        returnValue.AddRange(InstallHelp(items));
      }

      if (items.Count(k => k.FileType == DownloadItemType.InstallSeed) > 0)
      {
        returnValue.AddRange(InstallSeeds(items));
      }

      if (items.Count(k => k.FileType == DownloadItemType.CoreLibrary) > 0)
      {
        returnValue.AddRange(InstallCoreLibrary(items));
      }

      if (items.Count(k => k.FileType == DownloadItemType.EULA) > 0)
      {
        returnValue.AddRange(InstallEULAs(items));
      }

      // Every message, successful or not, goes into one Information log entry with High priority.
      string errorLog = "";

      foreach (var item in returnValue)
      {
        errorLog += item.Message + "\n";
      }

      Log("Install Log\n" + errorLog, Priority.High, TraceEventType.Information);

      return returnValue;
    }

    /// <summary>
    /// The threshold is a single byte, lower than the 1000 and 20 used by the category steps. A
    /// 500-byte module file passes here but fails the size check in InstallModules. Every failing
    /// file is listed in one exception.
    /// </summary>
    private void CheckFilesAreDownloaded(List<DownloadFile> files)
    {
      if (files == null)
        return;

      string health = "";
      foreach (var item in files)
      {
        if (!File.Exists(item.DownloadPath) || new FileInfo(item.DownloadPath).Length < 1)
        {
          health += item.Name + "   file error.  File `" + item.DownloadPath + "` is missing or failed to download." + Environment.NewLine;
        }
      }

      if (health.Length > 0)
        throw new Exception(health);
    }

    /// <summary>
    /// Does nothing when no logger was injected or logging is disabled. Entries use the "Module
    /// Manager" category and event id 0.
    /// </summary>
    private void Log(string msg, Priority priority = Priority.Medium, TraceEventType traceType = TraceEventType.Information)
    {
      if (_Logger != null && _Logger.LoggingEnabled())
      {
        _Logger.Log(msg, "Module Manager", priority, 0, traceType);
      }
    }
  }
}
