using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Data.SQLProvider;
using PriraVik.Desktop.Export.GUI.BackupRestore;
using PriraVik.Desktop.Export.GUI.Models;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Exports
{
    /// <summary>127's export backup written to a folder and restored at the admin level.</summary>
    [Collection("Infrastructure settings folder")]
    public class ExportRestore127Tests
    {
        private static void Save(ISettingFileProvider files, string name)
        {
            var xml = new StringWriter();
            new XmlSerializer(typeof(ExportTemplate)).Serialize(xml, new ExportTemplate { Name = name, SimpleExport = true });
            files.Insert(new DatabaseSettingFile { Name = name, SettingType = typeof(ExportTemplate).FullName, SettingSubType = "", XML = xml.ToString() });
        }

        [Fact]
        public void AnAppendRestoreAddsTheBackupsBesideTheExportsAlreadyThere()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<ISettingFileProvider, SettingsFileProvider>();
            c.RegisterType<IDataSourceSettingFileProvider, DataSourceSettingsFileProvider>();
            c.RegisterType<IProviderSourceProvider, ProviderSourceProvider>();
            var files = c.Resolve<ISettingFileProvider>();
            Save(files, "Orders");
            string folder = Path.Combine(Path.GetTempPath(), "PriraVikDataTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var info = new BackupRestoreInformation { FolderPath = folder + "\\", JobID = "backup", Level = RestoreLevel.Admin, RestoreType = RestoreAppendOverwriteType.Append };
            var provider = c.Resolve<DataSourcesBackupRestoreProvider>();
            Assert.Contains("Copied Export: Orders", provider.Backup(info).Message);
            Save(files, "Returns");

            var restored = provider.Restore(info);

            Assert.False(restored.Error, restored.Message);
            var names = files.GetItemNames(typeof(ExportTemplate).FullName, null, null, new List<int>(), true).Select(f => f.Name).OrderBy(n => n);
            Assert.Equal(new[] { "Orders", "Orders", "Returns" }, names);
        }
    }
}
