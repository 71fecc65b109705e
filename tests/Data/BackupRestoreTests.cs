using System;
using System.IO;
using System.Linq;
using System.Text;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using Xunit;

namespace PriraVik.Tests.Data
{
    /// <summary>
    /// 057's backup of the senders written to a folder and restored into the emptied database.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class BackupRestoreTests
    {
        [Fact]
        public void SenderBackupIsWrittenAndRestored()
        {
            LocalDatabase.Create();
            var container = LocalDatabase.Container();
            container.RegisterType<ISenderProvider, PriraVik.Data.SQLProvider.SenderProvider>();
            container.RegisterType<ISecurityProvider, PriraVik.Data.SQLProvider.RoleProvider>();
            var senders = container.Resolve<ISenderProvider>();
            senders.Insert(DataProviderTests.NewSender("Main Dock"), null, null);
            string folder = Path.Combine(Path.GetTempPath(), "PriraVikDataTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var info = new BackupRestoreInformation { FolderPath = folder + "\\", JobID = "backup", Level = RestoreLevel.Global, RestoreType = RestoreAppendOverwriteType.Overwrite };
            var backup = container.Resolve<PriraVik.Desktop.BackupRestore.Services.SenderProvider>();

            var written = backup.Backup(info);
            Assert.False(written.Error, written.Message);
            string xml = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(Directory.GetFiles(folder).Single())));
            Assert.Contains("Main Dock", xml);
            Assert.DoesNotContain("510087020", xml);
            senders.Delete(null, null, true);
            var restored = backup.Restore(info);

            Assert.False(restored.Error, restored.Message);
            var sender = senders.Get(null, null, true).Single();
            Assert.Equal("Main Dock", sender.Name);
            Assert.Equal("510087020", sender.AccountNumber);
        }
    }
}
