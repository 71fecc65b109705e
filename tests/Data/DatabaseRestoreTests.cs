using System;
using System.IO;
using System.IO.Compression;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.BackupRestore;
using Unity;
using Xunit;

namespace PriraVik.Tests.Data
{
    /// <summary>
    /// The shell's database backup item restored from an archive.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class DatabaseRestoreTests
    {
        [Fact]
        public void AnArchiveWithAnUnreadableSettingsFileKeepsTheDatabaseSettingsAndReportsTheFailure()
        {
            string folder = Path.Combine(Path.GetTempPath(), "DatabaseRestore_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string archive = Path.Combine(folder, "archive");
            Directory.CreateDirectory(archive);
            File.WriteAllText(Path.Combine(archive, "DBConnection.fdb"), "not a settings file");
            ZipFile.CreateFromDirectory(archive, folder + "Database.fdb");

            var current = new DatabaseConnection { LocalPath = Path.Combine(folder, "settings") };
            current.GetSettingItem(DatabaseConnection.Key_Provider).Value = DatabaseConnection.SqlServerProvider;
            current.GetSettingItem(DatabaseConnection.Key_DataSourceName).Value = "server1";
            current.Save(SettingsImplementationLevel.System);
            var c = new UnityContainer();
            c.RegisterInstance<ISettingsCollection>("Database", current);
            c.RegisterType<IEncryptionHelper, EncryptionHelper>();
            try
            {
                var status = new DatabaseBackupRestoreProvider(null, c, null, null).Restore(new BackupRestoreInformation { FolderPath = folder });

                Assert.True(status.Error);
                Assert.Contains("Restore Failure: Database Settings", status.Message);
                var stored = new DatabaseConnection { LocalPath = current.LocalPath };
                stored.Load(SettingsImplementationLevel.System);
                Assert.Equal(DatabaseConnection.SqlServerProvider, stored.Provider);
                Assert.Contains("Data Source=server1", stored.ConnectionString);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
