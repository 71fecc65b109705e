using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataSourceTranslation.BusinessObjects;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using PriraVik.Desktop.Export.GUI;
using PriraVik.Desktop.Export.GUI.Models;
using PriraVik.Desktop.Export.GUI.Services;
using PriraVik.Desktop.File.Translator;
using PriraVik.Desktop.File.Translator.Link.TranslateFile;
using PriraVik.Desktop.File.Translator.Services;
using PriraVik.Desktop.ImportWizard.GUI;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.TranslationEditor.GUI.Services;
using PriraVik.Integration.DataProvider;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;
using ExportTemplate = PriraVik.Desktop.Export.GUI.Models.ExportTemplate;

namespace PriraVik.Tests.DesktopFileTranslator
{
    /// <summary>
    /// 078's Link action "Translate File": a saved translation (078's provider) reads the file the
    /// Link event names through its import mapping (090) and writes it through its export mapping
    /// (127) to the folder and name the action is set to.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class TranslateFileActionTests
    {
        internal const string SettingsFiles = "CREATE TABLE [SettingsFiles] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [Name] nvarchar(100) NOT NULL, [SettingType] nvarchar(100) NOT NULL, [SubType] nvarchar(100), [XML] ntext, [InsertDate] datetime NOT NULL, [UserID] int, [GroupID] int)";
        internal const string FileTranslations = "CREATE TABLE [FileTranslations] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [ModifyDate] datetime NOT NULL, [Name] nvarchar(50) NOT NULL, [Owner] nvarchar(50) NOT NULL, [Description] nvarchar(255) NOT NULL, [ImportDataSourceType] nvarchar(1) NOT NULL, [ExportDataSourceType] nvarchar(1) NOT NULL, [ImportID] int NOT NULL, [ExportID] int NOT NULL, [AppendDate] bit NOT NULL, [UserID] int, [GroupID] int)";

        private readonly SettingsFolderFixture _folder;

        public TranslateFileActionTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        /// <summary>What the shell and the modules (078, 090, 127, the Link engine) register.</summary>
        internal static IUnityContainer Program()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<IDispatcher, ToolboxDispatcher>();
            c.RegisterInstance<IUser>(new PriraVik.Client.Infrastructure.Authentication.User());
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterType<ISettingsCollection, IntegrationSettings>("Integration");
            c.RegisterInstance<ILinkLoggingEnabled>(new LinkLoggingEnabled());
            c.RegisterType<ISettingFileProvider, SettingsFileProvider>();
            c.RegisterType<ISettingsFileStore, SettingsFileDatabaseStore>();
            c.RegisterType<ISavedTranslations, LoadTranslations>();
            c.RegisterType<ITranslations, Translations>();
            c.RegisterType<ISavedScriptsAndTranslationService, SavedScriptsAndTranslationService>();
            c.RegisterType<IImportService, ImportService>();
            c.RegisterType<IImportFromTemplate, ImportFromTemplate>();
            c.RegisterType<IExportWizard, ExportService>();
            c.RegisterType<IExportServiceRunner, ExportServiceRunner>();
            c.RegisterType<ITranslatFile, TranslatFile>();
            c.RegisterType<IDataSourceTranslationProvider, FileTranslationProvider>();
            c.RegisterType<IAction, TranslateFileAction>("TranslateFileAction_20150310");
            // The action runs inside a Link profile, so the selected integration is the Link engine's.
            c.RegisterInstance<ISelectedIntegration>(new SelectedIntegration { IsWizard = true });
            new IntegrationWizardDataProviderModule(c).Initialize();
            c.RegisterType<IIntegrationWizardEngine, ExposedIntegrationWizardDatabase>();
            return c;
        }

        internal static int Save(string database, string name, object template, string subType)
        {
            var xml = new StringWriter();
            new XmlSerializer(template.GetType()).Serialize(xml, template);
            using (var connection = new SqlCeConnection(database))
            {
                connection.Open();
                var insert = new SqlCeCommand("INSERT INTO SettingsFiles (Name, SettingType, SubType, XML, InsertDate) VALUES (@n, @t, @s, @x, @d)", connection);
                insert.Parameters.AddWithValue("@n", name);
                insert.Parameters.AddWithValue("@t", template.GetType().FullName);
                insert.Parameters.AddWithValue("@s", subType);
                insert.Parameters.AddWithValue("@x", xml.ToString());
                insert.Parameters.AddWithValue("@d", DateTime.Now);
                insert.ExecuteNonQuery();
            }
            return Convert.ToInt32(LocalDatabase.Scalar(database, "SELECT MAX(ID) FROM SettingsFiles"));
        }

        internal static ImportMapping Column(string source, string output)
        {
            var mapping = new ImportMapping { DestinationDescription = output };
            mapping.Source.MappedColumn.SourceColumnName = source;
            return mapping;
        }

        [Fact]
        public void TheActionWritesTheFileConvertedThroughTheTranslationsMappings()
        {
            string database = LocalDatabase.Create(_folder.Root, SettingsFiles, FileTranslations);
            IUnityContainer c = Program();
            string subType = typeof(PriraVik.Desktop.File.Translator.Models.ImportFileTranslator).FullName;
            var import = new ImportMappingModel { SimpleImport = true };
            import.SimpleFileFormat = new SimpleImportFile { Delimiter = "|", Qualifier = "", ColumnHeaders = true };
            var export = new ExportTemplate { SimpleExport = true, Mappings = new List<ImportMapping> { Column("Town", "City"), Column("Contact", "Name") } };
            export.SimpleFileFormat = new SimpleExportFile { Delimiter = ";", Qualifier = "", ColumnHeaders = true };
            int translation = c.Resolve<IDataSourceTranslationProvider>().Insert(new TranslationItem
            {
                Name = "Contacts to towns",
                Description = "Each contact's town",
                ImportID = Save(database, "Contacts in", import, subType),
                ExportID = Save(database, "Towns out", export, subType),
                ImportDatasourceType = ExportType.Simple,
                ExportDatasourceType = ExportType.Simple
            });
            string input = Path.Combine(_folder.Root, "contacts.txt");
            File.WriteAllText(input, "Contact|Town\r\nAnn|Oslo\r\nBob|Rome\r\n");
            string folder = Path.Combine(_folder.Root, "out");
            Directory.CreateDirectory(folder);
            // The action joins folder and name with a backslash, as on Windows.
            string output = folder + "\\towns.csv";
            var values = new Dictionary<string, object> { { "FileName_20160501", input } };

            c.Resolve<IAction>("TranslateFileAction_20150310").ApplyAction(ref values, new TranslateFileSettings { TranslationID = translation, FolderPath = folder, FileName = "towns", FileExtension = "csv" });

            // The translation and its export run on background workers.
            string[] written = null;
            for (int i = 0; i < 300 && (written == null || written.Length < 3); i++)
            {
                Thread.Sleep(100);
                try { written = File.ReadAllLines(output); } catch (IOException) { }
            }
            c.Resolve<IEventAggregator>().GetEvent<ExitApplicationNotification>().Publish("closing");
            Assert.Equal(new[] { "City;Name", "Oslo;Ann", "Rome;Bob" }, written);
        }
    
        [Fact]
        public void ASavedTranslationKeepsItsMappingKindsAndGetsTheProvidersDefaults()
        {
            LocalDatabase.Create(_folder.Root, FileTranslations);
            IDataSourceTranslationProvider provider = Program().Resolve<IDataSourceTranslationProvider>();

            int id = provider.Insert(new TranslationItem { Name = new string('n', 45), Description = "d", ImportID = 3, ExportID = 4, ImportDatasourceType = ExportType.Data_file, ExportDatasourceType = ExportType.Database });
            TranslationItem saved = provider.Get(id);

            Assert.Equal(ExportType.Data_file, saved.ImportDatasourceType);
            Assert.Equal(ExportType.Database, saved.ExportDatasourceType);
            Assert.Equal(39, saved.Name.Length);
            Assert.Equal("Core", saved.Owner);
            Assert.Single(provider.Get(""));
            Assert.Throws<Exception>(() => provider.Get(id + 1));
        }

        [Fact]
        public void DeletingASimpleTranslationDeletesItsMappingsFromTheSettingFiles()
        {
            string database = LocalDatabase.Create(_folder.Root, SettingsFiles, FileTranslations);
            IUnityContainer c = Program();
            c.RegisterType<IDataSourceSettingFileProvider, DataSourceSettingsFileProvider>();
            string subType = typeof(PriraVik.Desktop.File.Translator.Models.ImportFileTranslator).FullName;
            IDataSourceTranslationProvider provider = c.Resolve<IDataSourceTranslationProvider>();
            int translation = provider.Insert(new TranslationItem
            {
                Name = "Contacts to towns",
                Description = "d",
                ImportID = Save(database, "Contacts in", new ImportMappingModel { SimpleImport = true }, subType),
                ExportID = Save(database, "Towns out", new ExportTemplate { SimpleExport = true }, subType),
                ImportDatasourceType = ExportType.Simple,
                ExportDatasourceType = ExportType.Simple
            });

            provider.Delete(translation);

            Assert.Equal(0L, Convert.ToInt64(LocalDatabase.Scalar(database, "SELECT COUNT(*) FROM SettingsFiles")));
            Assert.Empty(provider.Get(""));
        }
    }
}
