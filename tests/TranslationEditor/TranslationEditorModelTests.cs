using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TranslationEditor.GUI.Models;
using PriraVik.Desktop.TranslationEditor.GUI.Services;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using Dt = PriraVik.DataHelper.Translation;

namespace PriraVik.Tests.TranslationEditor
{
    /// <summary>The translation editor's (067) saved translations, their restore and its logic items.</summary>
    public class TranslationEditorModelTests
    {
        private static IUnityContainer Container(List<Dt.SavedTranslation> saved, List<int> deleted, List<DatabaseSettingFile> rows)
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterInstance(Stand<IProviderSourceProvider>.Of());
            c.RegisterInstance(Stand<IDataSourceSettingFileProvider>.Of());
            c.RegisterInstance(Stand<ISavedTranslations>.Of(m => m.MethodName == "LoadTranslations" ? saved : null));
            c.RegisterInstance(Stand<ISettingFileProvider>.Of(m =>
            {
                if (m.MethodName == "Delete") deleted.Add((int)m.Args[0]);
                return m.MethodName == "GetItems" ? rows : null;
            }));
            return c;
        }

        [Fact]
        public void PurgeRestoreFromAFolderWithNoBackupsKeepsTheStoredTranslations()
        {
            var deleted = new List<int>();
            var saved = new List<Dt.SavedTranslation> { new Dt.SavedTranslation { TranslationName = "Orders", DatabaseID = 3 } };
            var c = Container(saved, deleted, null);
            var provider = c.Resolve<TranslationBackupRestoreProvider>();
            string empty = Path.Combine(Path.GetTempPath(), "translation-editor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            try
            {
                provider.Restore(new BackupRestoreInformation { FolderPath = empty, JobID = "j", RestoreType = RestoreAppendOverwriteType.Purge });
                provider.Restore(new BackupRestoreInformation { FolderPath = Path.Combine(empty, "missing"), JobID = "j", RestoreType = RestoreAppendOverwriteType.Purge });
            }
            finally
            {
                Directory.Delete(empty, true);
            }

            Assert.Empty(deleted);
        }

        [Fact]
        public void LoadedTranslationsKeepTheirDefaultCastType()
        {
            var stored = new Dt.SavedTranslation { TranslationName = "Weights", OptionalDefaultCastType = "System.Decimal" };
            var xml = new StringWriter();
            new XmlSerializer(typeof(Dt.SavedTranslation)).Serialize(xml, stored);
            var rows = new List<DatabaseSettingFile> { new DatabaseSettingFile { DatabaseID = 7, Name = "Weights", XML = xml.ToString() } };
            var c = Container(null, new List<int>(), rows);

            List<Dt.SavedTranslation> loaded = ((ISavedTranslations)c.Resolve<LoadTranslations>()).LoadTranslations();

            Assert.Single(loaded);
            Assert.Equal("System.Decimal", loaded[0].OptionalDefaultCastType);
            Assert.Equal(7, loaded[0].DatabaseID);
        }

        [Fact]
        public void ACloneKeepsTheOperatorAndValueOfABooleanField()
        {
            var item = new LogicItem();
            item.Field = new PriraVik.DataHelper.ImportTemplate.Field { Description = "Residential", FieldPath = "Residential", FieldType = typeof(bool) };
            item.ComparisonOperator = Dt.LogicComparisons.NotEquals;
            item.ComparisonValue = "false";

            LogicItem clone = item.Clone();

            Assert.Equal(Dt.LogicComparisons.NotEquals, clone.ComparisonOperator);
            Assert.Equal("false", clone.ComparisonValue);
            Assert.Equal(typeof(bool), clone.Field.FieldType);
            Assert.Equal(item.Comparisons, clone.Comparisons);
        }
    }
}
