/*
 * Holds list-item models for installed modules, package groups and packages, plus the help
 * installer. The group and package items raise a property-change notification from each setter
 * through BaseNotificationModel, so bound views refresh when a value is assigned.
 * InstallHelp.DownloadHelp downloads a help package and checks that its target folder stays inside
 * the help path. It then unzips the package, clears leftover files and registers the help file in
 * the HelpFileCatalog. LogModuleInstall keeps the install log newest-first, and DownloadHelp uses
 * it for its errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Help;

namespace PriraVik.Desktop.Client.Models
{

  public class InstalledModuleListItem
  {
    public String Name { get; set; }
    public String AssemblyName { get; set; }
    public String ModuleID { get; set; }
    public InstalledModuleListItem()
    {
      Name = "";
      AssemblyName = "";
      ModuleID = "";
    }
  }
  /// <summary>
  /// Each setter stores the value and then raises the change event with the property's name as a
  /// string, so a renamed property needs its string updated too or bound views stop refreshing.
  /// </summary>
  public class InstalledPackageGroupListItem : BaseNotificationModel
  {
    String _Name;
    String _ID;
    String _ModuleID;
    String _Version;
    bool _AutoUpdate;
    bool _EnabledVersion;
    DateTime? _InstallDate;
    DateTime? _PublishDate;

    public DateTime? InstallDate
    {
      get { return _InstallDate; }
      set
      {
        _InstallDate = value;
        OnPropertyChanged("InstallDate");
      }
    }
    public DateTime? PublishDate
    {
      get { return _PublishDate; }
      set
      {
        _PublishDate = value;
        OnPropertyChanged("PublishDate");
      }
    }
    public bool EnabledVersion
    {
      get { return _EnabledVersion; }
      set
      {
        _EnabledVersion = value;
        OnPropertyChanged("EnabledVersion");
      }
    }

    public String Name
    {
      get { return _Name; }
      set
      {
        _Name = value;
        OnPropertyChanged("Name");
      }
    }
    public String ID
    {
      get { return _ID; }
      set
      {
        _ID = value;
        OnPropertyChanged("ID");
      }
    }
    public String ModuleID
    {
      get { return _ModuleID; }
      set
      {
        _ModuleID = value;
        OnPropertyChanged("ModuleID");
      }
    }
    public String Version
    {
      get { return _Version; }
      set
      {
        _Version = value;
        OnPropertyChanged("Version");
      }
    }
    public bool AutoUpdate
    {
      get { return _AutoUpdate; }
      set
      {
        _AutoUpdate = value;
        OnPropertyChanged("AutoUpdate");
      }
    }
    /// <summary>
    /// Assigning through the properties gives every string an empty, non-null starting value and
    /// leaves both dates null.
    /// </summary>
    public InstalledPackageGroupListItem()
    {
      Name = "";
      ID = "";
      ModuleID = "";
      Version = "";
      AutoUpdate = false;
      EnabledVersion = false;
      InstallDate = null;
      PublishDate = null;
    }
  }
  public class InstalledPackageListItem : BaseNotificationModel
  {
    String _Name;
    String _ID;
    String _InstallationGroupID;
    String _PackageId;
    String _FileName;
    String _Folder;
    String _Version;
    bool _EnabledVersion;
    DateTime? _InstallDate;
    DateTime? _PublishDate;
    public String Folder
    {
      get { return _Folder; }
      set
      {
        _Folder = value;
        OnPropertyChanged("Folder");
      }
    }
    public String FileName
    {
      get { return _FileName; }
      set
      {
        _FileName = value;
        OnPropertyChanged("FileName");
      }
    }
    /// <summary>
    /// The backing field is spelled _PackageId, but the notification name must stay PackageID to
    /// match the property.
    /// </summary>
    public String PackageID
    {
      get { return _PackageId; }
      set
      {
        _PackageId = value;
        OnPropertyChanged("PackageID");
      }
    }
    public String InstallationGroupID
    {
      get { return _InstallationGroupID; }
      set
      {
        _InstallationGroupID = value;
        OnPropertyChanged("InstallationGroupID");
      }
    }
    public DateTime? InstallDate
    {
      get { return _InstallDate; }
      set
      {
        _InstallDate = value;
        OnPropertyChanged("InstallDate");
      }
    }
    public DateTime? PublishDate
    {
      get { return _PublishDate; }
      set
      {
        _PublishDate = value;
        OnPropertyChanged("PublishDate");
      }
    }
    public bool EnabledVersion
    {
      get { return _EnabledVersion; }
      set
      {
        _EnabledVersion = value;
        OnPropertyChanged("EnabledVersion");
      }
    }

    public String Name
    {
      get { return _Name; }
      set
      {
        _Name = value;
        OnPropertyChanged("Name");
      }
    }
    public String ID
    {
      get { return _ID; }
      set
      {
        _ID = value;
        OnPropertyChanged("ID");
      }
    }
    public String Version
    {
      get { return _Version; }
      set
      {
        _Version = value;
        OnPropertyChanged("Version");
      }
    }
    public InstalledPackageListItem()
    {
      Name = "";
      ID = "";
      InstallationGroupID = "";
      Version = "";
      EnabledVersion = false;
      InstallDate = null;
      PublishDate = null;
      PackageID = "";
      FileName = "";
      Folder = "";
    }
  }


  public static class InstallHelp
  {
    /// <summary>
    /// Throws in four cases: the repository is null, the downloaded file is absent, the module ID
    /// resolves outside the help path, or the expected help file is not in the unzipped package. In
    /// the ID case the downloaded file is deleted before the throw.
    /// </summary>
    public static void DownloadHelp(OnlineHelpItem helpItem, IWebRepository repository)
    {
      if (repository == null)
      {
        LogModuleInstall("Error: repository is null");
        throw new Exception("Online repository is null");
      }

      //
      //  We download the module that has the supplied
      //  help file.
      var dlItem = repository.Download(helpItem, Paths.ModulePath);
      if (System.IO.File.Exists(dlItem.file))
      {
        //
        //  Construct the Help Folder
        var helpFolder = Paths.HelpPath + "\\" + helpItem.ModuleID + "\\";
        // Rejects IDs that resolve outside the help path or onto it: an ID of .. resolves to the
        // parent of Paths.HelpPath and fails, and so does an empty ID, which resolves to the help
        // path itself.
        if (!isSubFolderOf(Paths.HelpPath, helpFolder))
        {
          tryDeleteFile(dlItem.file);
          LogModuleInstall("Error: invalid help module ID " + helpItem.ModuleID);
          throw new Exception("Help module ID: " + helpItem.ModuleID + " is not a valid folder name.");
        }

        //
        //  Unzip the package
        var compressionInformation = new PriraVik.Compression.CompressionInfo();
        // The decompressor takes the archive as a file name plus a source directory, so the
        // downloaded path is split in two; existing content in the destination may be overwritten.
        compressionInformation.CompressedFileName = Path.GetFileName(dlItem.file);
        compressionInformation.DestinationDirectory = helpFolder;
        compressionInformation.IncludeSubdirectories = true;
        compressionInformation.OverwriteDestinationDirectory = true;
        compressionInformation.SourceDirectory = Path.GetDirectoryName(dlItem.file);
        var cm = new PriraVik.Compression.CompressionManager();
        cm.DecompressFiles(compressionInformation);
        cm = null;
        //
        //  We have everything we need, so
        //  let us remove any old package files from
        //  the help folder.
        foreach (var f in Directory.GetFiles(Paths.HelpPath))
        {
          if (Path.GetFileName(f).ToLower() == "package.config")
          { tryDeleteFile(f); }
          if (Path.GetFileName(f).ToLower() == "settingfile.xml")
          { tryDeleteFile(f); }
        }

        System.Threading.Thread.Sleep(200);
        //
        //  Now, our Help file is downloaded and unzipped
        //  so lets delete the .zip file.
        System.IO.File.Delete(dlItem.file);
        // Also removes other temporary archives: temp_a.zip upper-cases to TEMP_A.ZIP, which ends
        // with ZIP and contains TEMP_.
        foreach (var f in System.IO.Directory.GetFiles(Paths.ModulePath))
        {
          String s = Path.GetFileName(f).ToUpper();
          if ((s.EndsWith("ZIP")) && (s.Contains("TEMP_"))) tryDeleteFile(f);
        }

        if (System.IO.File.Exists(helpFolder + helpItem.HelpFileName))
        {

          //
          //  We have a valid help page! So lets let the
          //  system know.
          var htmlFolderFiles = new List<HelpFile>();

          //
          //  Initialize
          var catalog = new HelpFileCatalog();
          catalog.Load();

          //
          //  And just catalog (save) it.
          var helpPageDetailItem = new HelpFile
          {
            FolderName = helpFolder,
            ModuleHelpFileID = helpItem.ModuleID,
            FileName = helpItem.HelpFileName,
            ModuleName = helpItem.ModuleName,
            PublishDate = helpItem.PublishDate,
            Version = helpItem.Version
          };
          catalog.Add(helpPageDetailItem);
        }
        else
        { throw new Exception("Help file: " + helpItem.HelpFileName + " was missing from the download package."); }

      }
      else
        throw new Exception("Downloaded help file does not exist");

    }
    /// <summary>
    /// Returns true only when folder resolves strictly below baseFolder. With HelpPath C:\H and ID
    /// M1, the base becomes C:\H\ and the folder C:\H\M1\, which is longer and starts with the
    /// base, so the result is true. The trailing separator on the base keeps C:\HX from passing as
    /// a child of C:\H. Any path error counts as outside.
    /// </summary>
    static bool isSubFolderOf(String baseFolder, String folder)
    {
      try
      {
        var fullBase = Path.GetFullPath(baseFolder + "\\");
        var fullFolder = Path.GetFullPath(folder);
        return fullFolder.Length > fullBase.Length
          && fullFolder.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
      }
      catch (Exception)
      {
        return false;
      }
    }
    static void tryDeleteFolder(String s)
    {
      try
      {
        if (Directory.Exists(s))
          Directory.Delete(s, true);
      }
      catch (Exception)
      {

      }
    }
    static void tryDeleteFile(String s)
    {
      try
      {
        if (File.Exists(s))
          File.Delete(s);
      }
      catch (Exception)
      {

      }
    }

    /// <summary>
    /// Rewrites the whole log with the new entry first, followed by at most 2000 of the earlier
    /// lines, so after this call the file holds at most 2001 lines. With 2500 old lines, the last
    /// 500, which are the oldest, are dropped. Reading the old log happens outside the try, so a
    /// read failure reaches the caller, while write failures are ignored.
    /// </summary>
    public static void LogModuleInstall(String s)
    {
      String d = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");
      String[] lines = new String[0];
      if (File.Exists(Paths.ModuleInstallLog))
      {
        //
        //  Get the lines and delete the log file
        lines = File.ReadAllLines(Paths.ModuleInstallLog);
        tryDeleteFile(Paths.ModuleInstallLog);
      }

      //
      //  Create the log file
      try
      {
        using (var sw = new System.IO.StreamWriter(Paths.ModuleInstallLog))
        {
          //
          //  Write the first line
          sw.WriteLine(d + ":  " + s);

          //
          //  Write the old log entries.
          int k = lines.Length;
          if (k > 2000) k = 2000;
          for (int i = 0; i < k; i++)
            sw.WriteLine(lines[i]);
        }
      }
      catch
      { }
    }
  }
}
