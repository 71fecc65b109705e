using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ImportWizard.GUI.BackupRestore;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using ImportBackupItem = PriraVik.Desktop.ImportWizard.GUI.BackupRestore.BackupRestoreItem;

namespace PriraVik.Tests.Link
{
    /// <summary>
    /// The Import Wizard's restore (090) over the program's two stores of import mappings: simple
    /// mappings in the settings files, data-source mappings in the data-source settings files.
    /// </summary>
    public class ImportWizardRestoreTests
    {
        private static string Xml<T>(T item)
        {
            var text = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(text, item);
            return text.ToString();
        }

        private static void WriteBackup(string folder, string name, bool simple, string uniqueID)
        {
            var item = new ImportBackupItem { Source = new ProviderSource(), Simple = simple, SettingType = typeof(ImportMappingModel).FullName, XMLTemplate = Xml(new ImportMappingModel { UniqueID = uniqueID, SimpleImport = simple }) };
            File.WriteAllText(Path.Combine(folder, name + "_ImportMapping.fdb"), Convert.ToBase64String(Encoding.UTF8.GetBytes(Xml(item))));
        }

        [Fact]
        public void OverwriteDeletesAMatchingMappingFromTheStoreThatHoldsIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string type = typeof(ImportMappingModel).FullName;
            // Simple mapping 7 ("A") and data-source mapping 8 ("B"); the backups swap the kinds,
            // and 8 in the simple store or 7 in the data-source store is someone else's row.
            var simple = new DatabaseSettingFile { DatabaseID = 7, Name = "A", SettingType = type, XML = Xml(new ImportMappingModel { UniqueID = "A", SimpleImport = true }) };
            var advanced = new DatabaseDataSourceSettingFile { DatabaseID = 8, Name = "B", SettingType = type, XML = Xml(new ImportMappingModel { UniqueID = "B" }) };
            var simpleDeleted = new List<int>();
            var advancedDeleted = new List<int>();
            var c = new UnityContainer();
            c.RegisterInstance(Stand<ISettingFileProvider>.Of(m =>
            {
                if (m.MethodName == "Delete") simpleDeleted.Add((int)m.Args[0]);
                return m.MethodName == "GetItemNames" ? new List<DatabaseSettingFile> { simple } : m.MethodName == "GetItem" ? (object)simple : null;
            }));
            c.RegisterInstance(Stand<IDataSourceSettingFileProvider>.Of(m =>
            {
                if (m.MethodName == "Delete") advancedDeleted.Add((int)m.Args[0]);
                return m.MethodName == "GetItemNames" ? new List<DatabaseDataSourceSettingFile> { advanced } : m.MethodName == "GetItem" ? (object)advanced : null;
            }));
            c.RegisterInstance(Stand<IProviderSourceProvider>.Of());
            WriteBackup(folder, "SimpleB", true, "B");
            WriteBackup(folder, "AdvancedA", false, "A");

            var status = new DataSourcesBackupRestoreProvider(null, c, null, null).Restore(new BackupRestoreInformation { FolderPath = folder, Level = RestoreLevel.USER, SecurityID = 5, RestoreType = RestoreAppendOverwriteType.OVERWRITE });

            Directory.Delete(folder, true);
            Assert.Equal(new[] { "Restored AdvancedA_ImportMapping.fdb", "Restored SimpleB_ImportMapping.fdb" }, status.Message.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(l => l));
            Assert.DoesNotContain(8, simpleDeleted);
            Assert.DoesNotContain(7, advancedDeleted);
        }
    }
}
