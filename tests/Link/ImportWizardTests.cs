using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Data.SQLProvider;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.ImportWizard.GUI;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Desktop.TranslationEditor.GUI.Services;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    public class ImportedContact
    {
        public string Name { get; set; }
        public string City { get; set; }
    }

    /// <summary>The database a screen imports into (it hands its provider to the import).</summary>
    public class RecordingImportable : IImportableProvider
    {
        public readonly List<ImportedContact> Imported = new List<ImportedContact>();

        public void Import(object a, int? user, int? group)
        {
            lock (Imported) { Imported.Add((ImportedContact)a); }
        }

        public void PurgeSource(int? user, int? group, object AdditionalDatabaseType) { }
    }

    /// <summary>
    /// A basic import template saved with the program's settings files (006), run by the Import
    /// Wizard's import service (the path 078 and the database screens take) over a delimited file.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ImportWizardTests
    {
        private const string SettingsFiles = "CREATE TABLE [SettingsFiles] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [Name] nvarchar(100) NOT NULL, [SettingType] nvarchar(100) NOT NULL, [SubType] nvarchar(100), [XML] ntext, [InsertDate] datetime NOT NULL, [UserID] int, [GroupID] int)";

        private readonly SettingsFolderFixture _folder;

        public ImportWizardTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private static IUnityContainer Program()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<IUser>(new PriraVik.Client.Infrastructure.Authentication.User());
            c.RegisterType<ISettingFileProvider, SettingsFileProvider>();
            c.RegisterType<ISettingsFileStore, SettingsFileDatabaseStore>();
            c.RegisterType<ISavedTranslations, LoadTranslations>();
            var regions = new RegionManager();
            regions.Regions.Add(new Region { Name = RegionNames.ContentRegion });
            c.RegisterInstance<IRegionManager>(regions);
            c.RegisterType<ICoreScreenModuleService, OpenModuleService>();
            c.RegisterType<IImportService, ImportService>();
            c.RegisterType<IImportFromTemplate, ImportFromTemplate>();
            return c;
        }

        private static ImportMapping Map(string column, string destination)
        {
            var mapping = new ImportMapping { DestinationPath = destination, DestinationTypeString = typeof(string).ToString() };
            mapping.Source.MappedColumn.SourceColumnName = column;
            return mapping;
        }

        [Fact]
        public void RunImportReadsTheFileThroughTheSavedTemplateIntoTheDatabase()
        {
            string database = LocalDatabase.Create(_folder.Root, SettingsFiles);
            IUnityContainer c = Program();
            var template = new ImportMappingModel { SimpleImport = true };
            template.SimpleFileFormat = new SimpleImportFile { Delimiter = "|", Qualifier = "", ColumnHeaders = true };
            template.Mapping.ImportMappings.Add(Map("Contact", "->Name"));
            template.Mapping.ImportMappings.Add(Map("Town", "->City"));
            var xml = new StringWriter();
            new XmlSerializer(typeof(ImportMappingModel)).Serialize(xml, template);
            // Saved as the template editor saves it; written with SQL because the SQLite stand-in
            // caps the provider's unsized text at 4000 characters, below a template's size.
            using (var connection = new SqlCeConnection(database))
            {
                connection.Open();
                var insert = new SqlCeCommand("INSERT INTO SettingsFiles (Name, SettingType, SubType, XML, InsertDate) VALUES (@n, @t, @s, @x, @d)", connection);
                insert.Parameters.AddWithValue("@n", "Contacts");
                insert.Parameters.AddWithValue("@t", typeof(ImportMappingModel).FullName);
                insert.Parameters.AddWithValue("@s", typeof(ImportedContact).FullName);
                insert.Parameters.AddWithValue("@x", xml.ToString());
                insert.Parameters.AddWithValue("@d", DateTime.Now);
                insert.ExecuteNonQuery();
            }
            int saved = Convert.ToInt32(LocalDatabase.Scalar(database, "SELECT MAX(ID) FROM SettingsFiles"));
            string file = Path.Combine(_folder.Root, "contacts.txt");
            File.WriteAllText(file, "Contact|Town\r\nAnn|Oslo\r\nBob|Rome\r\n");
            var into = new RecordingImportable();
            var done = new ManualResetEventSlim();
            c.Resolve<IEventAggregator>().GetEvent<ImportCompleted>().Subscribe(id => done.Set(), true);

            c.Resolve<IImportService>().RunImport(new RunImport
            {
                DatabaseID = saved,
                DefaultFileName = file,
                ImportDataType = typeof(ImportedContact),
                StorageProvider = into,
                BlockingImport = false,
                ReportErrors = false
            });

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { "Ann:Oslo", "Bob:Rome" }, into.Imported.ConvertAll(i => i.Name + ":" + i.City));
        }
    }
}
