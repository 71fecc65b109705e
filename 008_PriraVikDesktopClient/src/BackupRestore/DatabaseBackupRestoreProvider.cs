/*
 * Backs up and restores the database connection settings, plus the database file when there is
 * one, as a zip archive named Database.fdb in the job folder. Backup loads the "Database" settings
 * collection, copies the database file into a timestamped folder under Paths.DatabasePath, writes
 * an encoded settings file beside it, zips that folder and deletes the temporary files. Restore
 * extracts the archive to a temporary folder, decodes the settings and copies any bundled database
 * file under a new name. It then replaces the saved "Database" settings and sets schema update
 * flags. Both report progress through StatusDialogUpdate events when an event aggregator was
 * supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Logging;
using System.Security.Cryptography;
using PriraVik.Compression;
using System.IO.Compression;
using System.Security.Principal;

namespace PriraVik.Desktop.Client.BackupRestore
{
  /// <summary>
  /// Implements IBackupRestoreProvider for database connection data; CreateDatabaseSettingsFile is
  /// public so other providers can write the same settings file.
  /// </summary>
  public class DatabaseBackupRestoreProvider : IBackupRestoreProvider
  {
    #region Constructor
    public DatabaseBackupRestoreProvider(IEventAggregator eventAggregator
      , IUnityContainer cntainer
      , ILogger logger
      , IUserSecurityPermissions securityRegistry)
    {
      _EventAggregator = eventAggregator;
      _Container = cntainer;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;
    }
    #endregion

    #region Privates
    /// <summary>
    /// Name of the archive in the job folder; Backup and Restore append it straight to
    /// info.FolderPath, so FolderPath must already end with a separator.
    /// </summary>
    private const string DatabaseFileName = "Database.fdb";
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    ILogger _Logger;
    IUserSecurityPermissions _SecurityRegistry;
    const string SqlSERVERProvider = "System.Data.SqlClient";
    const string SqlCompactProvider = "System.Data.SqlServerCe.4.0";
    const string SqlServer = "SQL Server";
    const string SqlCompact = "SQL Compact";
    /// <summary>
    /// Stored in place of an empty or whitespace password so that a value is always encrypted;
    /// Restore turns it back into an empty string.
    /// </summary>
    private const string NotUsed = "<<<<T<<NotUsed>>T>>>>>" ;
    /// <summary>
    /// Name of the encoded settings file at the root of the archive; Restore gives up quietly when
    /// it is absent.
    /// </summary>
    private const string configFile = "DBConnection.fdb";
    const string SQLite = "SQLite";
    private const string SQLiteProvider = "System.Data.SQLite";
    /// <summary>
    /// Length passed to RandomIndex and CreateNewSalt; Backup and Restore must use the same value,
    /// because Restore rebuilds the salt from the stored InjectionIndex and this length.
    /// </summary>
    private int _scramLength= 100;
    #endregion

    #region Backup
    /// <summary>
    /// Produces info.FolderPath + Database.fdb holding the settings file and, for an existing
    /// file-based database, a copy of that file.
    /// </summary>
    public BackupRestoreStatus Backup(BackupRestoreInformation info)
    {
      BackupRestoreStatus stat = new BackupRestoreStatus();
      stat.Error = false;

      //Get settings for database connection
      ISettingsCollection _DbSet = _Container.Resolve<ISettingsCollection>("Database");

      if (_DbSet != null)
      {
        _DbSet.Load( SettingsImplementationLevel.System, "");
      }

      // The provider string picks the copy's file name and decides whether LocalDB is stopped
      // around the copy.
      string provider = _DbSet.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value;
      string dbFilePath= _DbSet.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value;

      StringBuilder msg = new StringBuilder();
      //Build out Temp SettingFilePath
      string SettingFilePath = string.Format("{0}{1}{2}{3}{4}", Paths.DatabasePath, "\\",
        "Backup_", DateTime.Now.ToString("yyyyMMdd_HHmm"), "\\");

      if (System.IO.Directory.Exists(SettingFilePath))
        System.IO.Directory.Delete(SettingFilePath);
      else
        System.IO.Directory.CreateDirectory(SettingFilePath);

      msg.Append("Copied database connection settings.\n");


      //Attempt to copy Database to temp folder.
      //If Local DB shutdown shared instance START

      bool IsLocalDB = false;


      string Timestamp = DateTime.Now.ToString("yyyyMMddHHMM");
      string fileName = "FAT_";
      // Only the SQL Compact provider gets an .sdf name; every other provider string takes the
      // LocalDB branch, is named .mdf and has the shared LocalDB instance stopped and restarted.
      if (provider == SqlCompactProvider)
      {
        fileName += "SQLCE_" + Timestamp + ".sdf";
      }
      else
      {
        fileName += "LocalDB_" + Timestamp + ".mdf";
        IsLocalDB = true;
      }
 

      // When the configured path is not an existing file (a SQL Server database, for example),
      // nothing is copied and only settings are archived.
      if (File.Exists(dbFilePath))
      {
        //Stop database
        UpdateStatus("Stopping database...", info.JobID);

        // The LocalDB file is held open while the shared instance runs, so it is stopped before
        // copying and restarted afterwards, even if File.Copy throws.
        if (IsLocalDB)
          Database.StopLocalDBServer();


        try
        {
          //Copy database to temp folder
          File.Copy(dbFilePath, SettingFilePath + fileName);
          msg.Append("Copied database file.\n");
        }
        finally
        {
          //Start database shared instance
          if (IsLocalDB)
            Database.StartLocalDBServer();
        }

        UpdateStatus("Starting database...", info.JobID);
        //Set database location as relative to settings file
        dbFilePath = fileName;

      }

      // The settings file sits beside the copied database file, so the archive root holds both.
      string DatabaseSettingsFilePath = SettingFilePath + configFile;

      // The settings file records the database file only when one was copied (a SQL Server
      // database has none), so restore copies a file only when the archive holds it.
      CreateDatabaseSettingsFile(DatabaseSettingsFilePath, File.Exists(SettingFilePath + fileName) ? fileName : "");

      //if db file already exists, delete it
      if (File.Exists(info.FolderPath + DatabaseFileName))
        File.Delete(info.FolderPath + DatabaseFileName);

      UpdateStatus("Creating database FDB file...", info.JobID);
      // ZipFile.CreateFromDirectory throws if the target exists, which is why any earlier
      // Database.fdb is deleted just above.
      ZipFile.CreateFromDirectory(SettingFilePath , info.FolderPath + DatabaseFileName);

      if (File.Exists(DatabaseSettingsFilePath))
        File.Delete(DatabaseSettingsFilePath);

      if (File.Exists(SettingFilePath + fileName))
        File.Delete(SettingFilePath + fileName);

      // Directory.Delete without the recursive flag needs an empty folder, so the settings file
      // and database copy are deleted first.
      if (Directory.Exists(SettingFilePath))
        Directory.Delete(SettingFilePath);

      stat = new BackupRestoreStatus();

      UpdateStatus("Loading Database Connection", info.JobID);
      stat.Message = msg.ToString();


      // Error stays false here; exceptions from copying or zipping reach the caller rather than
      // being turned into a status.
      return stat;
    }

    /// <summary>
    /// Updates the status of the backup and restore job, provided that
    /// an event aggregator is available.
    /// </summary>
    private void UpdateStatus(string msg1, string jobid)
    {
      if (_EventAggregator != null)
      {
        StatusUpdateMessage Su = new StatusUpdateMessage();
        Su.JobGUID = jobid;
        Su.Message = msg1;
        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(Su);
      }
    }

    /// <summary>
    /// Serializes the current "Database" settings into a DatabaseBackup, XML-serializes it, takes
    /// the UTF-8 bytes and writes them as Base64 text, overwriting configFilePath. The password is
    /// encrypted with a salt derived from a random injection index that is stored in the file. A
    /// non-null DatabasePath replaces the configured file path: Backup passes the copied file's
    /// name, or "" when none was copied, and a null keeps the configured path.
    /// </summary>
    public void CreateDatabaseSettingsFile(string configFilePath, string DatabasePath)
    {
      ///Crypto related keys and items
      IEncryptionHelper encryptionHelper = _Container.Resolve<IEncryptionHelper>();

      StringBuilder sb = new StringBuilder();
      //Load Database Connection settings
      ISettingsCollection _dbStrings = _Container.Resolve<ISettingsCollection>("Database");

      if (_dbStrings != null)
      {
        _dbStrings.Load( SettingsImplementationLevel.System, "");
      }

      DatabaseBackup bar = new DatabaseBackup();

      string pass = StringEncryptionHelper.DecodeEncodedText("eUYhW1zwn5iQXF0hSWR5d3t98J+YuXt9bzQ5Ym1Tb3JUV3gwSVRiUFI1Yi80QTlwOTh1a3I0cDlKV2czRzFyUld3TT0=");


      // Each lookup takes .Value straight from FirstOrDefault, so every listed key must exist in
      // the loaded collection.
      bar.ProviderName = _dbStrings.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value;
      pass = _dbStrings.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value;

      //if password is empty or null
      if (pass == null || pass.Trim()=="" ) pass = NotUsed;

      // The index is saved in plain form so Restore can rebuild the same salt with CreateNewSalt
      // and decrypt the password.
      bar.InjectionIndex = encryptionHelper.RandomIndex(_scramLength);
      string saltValue = encryptionHelper.CreateNewSalt(bar.InjectionIndex, _scramLength);
      bar.Password = encryptionHelper.Encrypt(pass, saltValue);

      bar.UserName = _dbStrings.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value;
      bar.DatabasePath = _dbStrings.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value;
      bar.DatabaseName = _dbStrings.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value;
      bar.DataSourceName = _dbStrings.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value;
      bar.Port = _dbStrings.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value;
      bar.NetworkLibrary = _dbStrings.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value;
      bar.AdditionalParameters = _dbStrings.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value;
      bar.InitialCatalog = _dbStrings.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value;

      bar.IntegratedSecurity = _dbStrings.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value;
      bar.TrustedConnection = _dbStrings.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").Value;
      bar.Mars = _dbStrings.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").Value;
      bar.LocalDB = _dbStrings.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").Value;

    

      //if dbPath is provided - rewrite path
      if (DatabasePath != null)
      {
        // An empty string also replaces the path, which Restore reads as "no database file in the
        // archive".
        bar.DatabasePath = DatabasePath;

      }

      //add this stuff to a new settings file to be serialized
      using (StringWriter textWriter = new StringWriter(sb))
      {
        XmlSerializer serializer = new XmlSerializer(bar.GetType());
        serializer.Serialize(textWriter, bar);
        string Xurrect = sb.ToString();
        var bytes = System.Text.Encoding.UTF8.GetBytes(Xurrect);

        //save file
        var toEncode = System.Convert.ToBase64String(bytes);
        // Restore reverses these steps: Base64 decode, UTF-8 decode, then XML deserialize into
        // DatabaseBackup.
        File.WriteAllText(configFilePath, toEncode);
      }
    }
    #endregion

    #region Restore
    /// <summary>
    /// Rebuilds the "Database" settings from an archive made by Backup and asks for a restart. A
    /// missing folder or archive returns a non-error status with no message.
    /// </summary>
    public BackupRestoreStatus Restore(BackupRestoreInformation info)
    {
      BackupRestoreStatus stat = new BackupRestoreStatus();
      stat.Error = false;

      if (!Directory.Exists(info.FolderPath))
        return stat;

      if (!File.Exists(info.FolderPath + DatabaseFileName))
        return stat;

      //to create temp directory:

      var timedate = DateTime.Now.ToString("yyyyMMddHHmmss");
      // The seconds-resolution stamp names the temporary folder and the restored database file, so
      // both are unique per run.
      string SettingFilePath = string.Format("{0}{1}{2}{3}{4}", Paths.DatabasePath, "\\",
        "Temp_", timedate, "\\");

      if (!Directory.Exists(SettingFilePath))
        System.IO.Directory.CreateDirectory(SettingFilePath);


      UpdateStatus("Unzipping database settings file...", info.JobID);
      //unzip file to separate directory (save) because it has DBConnection.fdb in it.
      ZipFile.ExtractToDirectory(info.FolderPath + DatabaseFileName, SettingFilePath);

      ///confirm config file
      if (!File.Exists(SettingFilePath + configFile))

        return stat;

      bool IsLocalDB = false; ;
      DatabaseBackup bar = new DatabaseBackup();


      // A settings file that is not valid Base64 or XML yields an error status instead of an
      // exception.
      try
      {
        //read in database settings file and decode it
        var toDecodeString = File.ReadAllText(SettingFilePath + configFile);
        var textAsBytes = Convert.FromBase64String(toDecodeString);
        var dataAsString = System.Text.Encoding.UTF8.GetString(textAsBytes);

        using (StringReader textWriter = new StringReader(dataAsString))
        {
          XmlSerializer serializer = new XmlSerializer(bar.GetType());
          bar = (DatabaseBackup)serializer.Deserialize(textWriter);
        }
      }
      catch (Exception ex)
      {
        stat.Error = true;
        stat.Message = "Restore Failure: Database Settings - " + ex.Message + "\n";
        return stat;
      }

      StringBuilder msg = new StringBuilder();
      string dbPath = "";

      // A non-empty path means Backup copied a database file and recorded its name relative to the
      // archive root.
      if (bar.DatabasePath != null && bar.DatabasePath.Trim() != "")
      {
        //Need to copy database relative to the settings file
        dbPath = "FAT_Rst_";

        //Determine database file name based on provider
        if (bar.ProviderName == SqlCompactProvider)
        {
          dbPath += "SQLCE_" + timedate + ".sdf";
        }
        else
        {
          dbPath += "LocalDB_" + timedate + ".mdf";
          IsLocalDB = true;
        }


        // Paths.DatabasePath is joined to the file name with no separator added, so it must end
        // with one.
        dbPath = Paths.DatabasePath +  dbPath;
        string sourcePath = Path.GetFullPath(SettingFilePath + bar.DatabasePath);
        // Resolving the full path and checking its prefix keeps the copy source inside the
        // extracted folder; otherwise an InvalidDataException reaches the caller.
        if (!sourcePath.StartsWith(Path.GetFullPath(SettingFilePath), StringComparison.OrdinalIgnoreCase))
          throw new InvalidDataException("The database file named in the backup is not part of the backup archive.");
        File.Copy(sourcePath, dbPath);
        // The stored path points to the restored copy, with doubled backslashes collapsed.
        bar.DatabasePath = dbPath.Replace("\\\\", "\\");
        msg.Append("Database copied to `" + dbPath + "`\n");
      }

      //Load saved Database Settings to Local Database Settings Bubble
      IEncryptionHelper encryptionHelper = _Container.Resolve<IEncryptionHelper>();

      // A new DatabaseConnection supplies the full key set; each assignment below needs its key
      // present, or .Value on a null entry throws.
      DatabaseConnection _dbStrings = new DatabaseConnection(null, null);

      _dbStrings.Values.FirstOrDefault(k => k.Key == "2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = bar.ProviderName;

      // The salt comes from the stored InjectionIndex and _scramLength, mirroring
      // CreateDatabaseSettingsFile.
      string saltValue = encryptionHelper.CreateNewSalt(bar.InjectionIndex, _scramLength);
      string dart = encryptionHelper.Decrypt(bar.Password, saltValue);

      //an empty password was stored as a marker value
      if (dart==NotUsed) dart = "";

      _dbStrings.Values.FirstOrDefault(k => k.Key == "72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value = dart;

      _dbStrings.Values.FirstOrDefault(k => k.Key == "UserName-0EAE-4019-9472-E7B6A204C1FA").Value = bar.UserName;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "FilePath-0EAE-4019-9472-E7B6A204C1FA").Value = bar.DatabasePath;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "DatabaseName-39-AEAA-D16617F2134C").Value = bar.DatabaseName;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "DatabaseSourceName-9472-E7B6A204C1FA").Value = bar.DataSourceName;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "Port-4CB0-86EB-9C69FAD16541").Value = bar.Port;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "NetworkLibrary-D16617F2134C").Value = bar.NetworkLibrary;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "ADL-4CB0-86EB-9C69FAD16541").Value = bar.AdditionalParameters;

      _dbStrings.Values.FirstOrDefault(k => k.Key == "IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value = bar.IntegratedSecurity;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "TrustedConnection-D16617F2134C").Value = bar.TrustedConnection;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "MARS-AEAA-D16617F2134C").Value = bar.Mars;
      _dbStrings.Values.FirstOrDefault(k => k.Key == "LocalDB-AEAA-D16617F2134C").Value = bar.LocalDB;

      _dbStrings.Values.FirstOrDefault(k => k.Key == "InitialCatalog-86EB-9C69FAD16").Value = bar.InitialCatalog;

      UpdateStatus("Writing Database Config File...", info.JobID);
      //Set setting collection values
      ISettingsCollection _DbSet = _Container.Resolve<ISettingsCollection>("Database");
      // Clearing first makes the restored values replace every existing setting instead of merging
      // with them.
      _DbSet.Values.Clear();
      //add Data Restoration items to Database Settings Bubble
      _DbSet.Values.AddRange(_dbStrings.Values);

      _DbSet.Save( SettingsImplementationLevel.System, "");

      UpdateStatus("Writing Migration flags...", info.JobID);
      // Schema update flags are written so the restored database can be migrated; the restart
      // requested below is what applies all of this.
      PriraVik.Desktop.Client.Models.InstallModule2.WriteSchemaUpdateFlags();


      msg.Append("****** Restart Required ********");

      //Cleanup unzipped files
      foreach (string file in Directory.GetFiles(SettingFilePath))
        File.Delete(file);

      // Only files at the top of the temporary folder are deleted above, so this non-recursive
      // delete needs the archive to hold no subfolders.
      System.IO.Directory.Delete(SettingFilePath);

      stat.RestartRequired = true;
      stat.Message = msg.ToString();


      return stat;
    }
    #endregion

  }
}
