/*
 * Builds a first-install package: it writes a database settings file into Paths.SettingsPath, zips
 * that whole folder into FirstInstall.zip in the job folder, then deletes the settings file again.
 * Product codes are requested first, and a failure there is ignored. Restore always returns an
 * error telling the user to use the MSI installer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Logging;
using System.Security.Cryptography;
using PriraVik.Compression;
using System.IO.Compression;

namespace PriraVik.Desktop.Client.BackupRestore
{
  public class FirstInstallBackupRestoreProvider : IBackupRestoreProvider
  {
    /// <summary>
    /// Archive name appended directly to info.FolderPath, so the folder path must end with a
    /// separator.
    /// </summary>
    const string ProductCodeFileName = "FirstInstall.zip";

    #region Constructor
    public FirstInstallBackupRestoreProvider(IEventAggregator eventAggregator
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
    private IEventAggregator _EventAggregator;
    private IUnityContainer _Container;
    ILogger _Logger;
    IUserSecurityPermissions _SecurityRegistry;
    #endregion

    #region Backup
    public BackupRestoreStatus Backup(BackupRestoreInformation info)
    {
      BackupRestoreStatus stat = new BackupRestoreStatus();
      stat.Error = false;

      StringBuilder msg = new StringBuilder();


      IProductCodeProvider pCProvider = _Container.Resolve<IProductCodeProvider>();
      List<BusinessObjects.ProductCodes> csCodes = new List<BusinessObjects.ProductCodes>();

      try
      {
        csCodes = pCProvider.Get();
      }
      catch (Exception)
      {
      }

      stat = new BackupRestoreStatus();
      UpdateStatus("Loading Product Codes For Backup", info.JobID);


      //Save so that database settings file can go with it.
      DatabaseBackupRestoreProvider DBBRprovider = _Container.Resolve<DatabaseBackupRestoreProvider>();
      // Written inside the settings folder so that zipping that folder carries the database
      // settings; any earlier copy is removed first.
      String graph = Paths.SettingsPath + "FirstInstallDatabaseConnection.fbd";

      if (File.Exists(graph)) File.Delete(graph);
      // The settings file is written here so the archive carries it.
      DBBRprovider.CreateDatabaseSettingsFile(graph,null);

      try
      {
        string file = info.FolderPath + ProductCodeFileName;

        // ZipFile.CreateFromDirectory throws if the target exists, so an old package is deleted
        // first.
        if (File.Exists(file)) File.Delete(file);
        // LocalDB is stopped so files in the settings folder it holds open can be zipped; it is
        // restarted even if zipping throws.
        Database.StopLocalDBServer();
        try
        {
          ZipFile.CreateFromDirectory(Paths.SettingsPath, file);
        }
        finally
        {
          Database.StartLocalDBServer();
        }

        // Applies FileIOSecurity.AdjustReadWriteFile to the finished package.
        FileIOSecurity.AdjustReadWriteFile(file);
        msg.Append("Created New Install ZIP: FirstInstall.zip").Append("\n");

      }
      catch (Exception msm)
      {
        // Any failure from the steps above is only added to the message; stat.Error stays false.
        msg.Append("Backup Failure: Product Codes - " + msm.Message).Append("\n");
      }


      // The settings file is removed whether or not zipping succeeded.
      if (File.Exists(graph)) File.Delete(graph);

      stat.Message = msg.ToString();

      return stat;
    }
    #endregion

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

    #region Restore
    public BackupRestoreStatus Restore(BackupRestoreInformation info)
    {
      BackupRestoreStatus stat = new BackupRestoreStatus();
      // Restore never unpacks this package; it always reports an error with the installer message.
      stat.Error = true;
      stat.Message = "Restore is not allowed for install package.zip.  Please use MSI installer.";


      return stat;
    }
    #endregion

  }
}
