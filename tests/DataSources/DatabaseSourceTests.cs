using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.SQLCompact.Models;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.DataSources
{
    /// <summary>The SQL Compact data source (069) and an ODBC driver seed (143 into 141's tables), over the local database stand-in.</summary>
    [Collection("Infrastructure settings folder")]
    public class DatabaseSourceTests
    {
        private const string OdbcTables = @"CREATE TABLE [DataProviderTypes] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [InsertDate] datetime NOT NULL,
  [Name] nvarchar(40) NOT NULL, [ProviderUniqueID] nvarchar(50) NOT NULL, [DriverKeyWords] ntext NOT NULL, [Driver] nvarchar(50) NOT NULL,
  [BoolFormat] nvarchar(20), [DateFormat] nvarchar(20), [DateEncloser] nvarchar(6), [NumericEncloser] nvarchar(6), [BoolEncloser] nvarchar(6),
  [StringEncloser] nvarchar(6), [TableNameRequiredOnFields] bit NOT NULL, [AdditionalFlags] nvarchar(30), [UpdateAllowed] bit NOT NULL,
  [InsertAllowed] bit NOT NULL, [StoredProcedureAllowed] bit NOT NULL, [TableEncloser] nvarchar(6));
CREATE TABLE [DataProviderTypeVerbs] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [Verb] nvarchar(50) NOT NULL, [Description] nvarchar(100),
  [Encrypt] bit NOT NULL, [Required] bit NOT NULL, [ProviderID] int NOT NULL REFERENCES [DataProviderTypes]([ID]) ON DELETE CASCADE,
  [AllowedValues] nvarchar(100), [File] bit NOT NULL, [Folder] bit NOT NULL);";

        private class PlainView : PriraVik.Desktop.Import.ODBCDatabase.Views.IODBCDSNPopupView
        {
            public PriraVik.Client.Infrastructure.IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private static string NewDatabase(string sql)
        {
            string file = Path.Combine(Path.GetTempPath(), "database-sources_" + Guid.NewGuid().ToString("N") + ".sdf");
            new SqlCeEngine("Data Source=" + file).CreateDatabase();
            Run(file, sql);
            return file;
        }

        private static void Run(string file, string sql)
        {
            using (var connection = new SqlCeConnection("Data Source=" + file))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static object Scalar(string file, string sql)
        {
            using (var connection = new SqlCeConnection("Data Source=" + file))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void SqlCompactSourceReadsAndWritesTheSavedFile()
        {
            string file = NewDatabase("CREATE TABLE [Customers] ([ID] int NOT NULL, [Name] nvarchar(40)); INSERT INTO [Customers] VALUES (1, 'Ann'); INSERT INTO [Customers] VALUES (2, 'Bob');");
            var sb = new StringBuilder();
            using (var w = new StringWriter(sb))
                new XmlSerializer(typeof(SQLCEConnection)).Serialize(w, new SQLCEConnection { DataSourceName = file });
            var source = new SQLCompactConnection(new EventAggregator(), new UnityContainer(), null);
            source.Provider = new ProviderSource { Name = "Test", XML = sb.ToString().ToCharArray() };

            Assert.Equal(new List<string> { "Customers" }, source.TableNames);
            Assert.Equal(new List<string> { "ID", "Name" }, source.ColumnNames("Customers"));

            var search = new SelectionCriteria { PrimaryTable = "Customers" };
            search.Values.Add(new SelectionValue { DataSourceName = "Customers", ColumName = "Name", Values = new List<string> { "Bob" } });
            var rows = source.GetRecords(search);
            Assert.Equal(2, Convert.ToInt32(rows.Rows.Cast<System.Data.DataRow>().Single()["Customers⇒ID"]));

            source.Insert(new Dictionary<string, object> { { "Customers⇒ID", 3 }, { "Customers⇒Name", "Cy" } });
            source.Update(new Dictionary<string, object> { { "Customers⇒ID", 1 }, { "Customers⇒Name", "Anne" } }, new List<string> { "Customers⇒ID" });
            Assert.Equal(3L, Convert.ToInt64(Scalar(file, "SELECT COUNT(*) FROM [Customers]")));
            Assert.Equal("Anne", Scalar(file, "SELECT [Name] FROM [Customers] WHERE [ID] = 1"));
        }

        [Fact]
        public void OdbcSeedWritesItsDriverAndVerbsOnce()
        {
            string file = LocalDatabase.Create();
            Run(file, OdbcTables);
            var container = LocalDatabase.Container();
            container.RegisterType<IDatabaseUpdateSeedProvider, PriraVik.Data.SQLProvider.SeedProvider>();
            container.RegisterType<IDataProviderProvider, DataProviderProvider>();
            container.RegisterType<IDataProviderVerbProvider, DataProviderVerbProvider>();

            for (int run = 0; run < 2; run++)
            {
                var seed = (ISeedDatabase)Activator.CreateInstance(typeof(PriraVik.Desktop.Import.ODBCDatabase.SEEDS.DataProvider_DB2));
                seed.Container = container;
                seed.EventAggregator = container.Resolve<IEventAggregator>();
                seed.Logger = container.Resolve<ILogger>();
                seed.Seed("job");
            }

            var provider = container.Resolve<IDataProviderProvider>().Get().Single();
            Assert.Equal("IBM DB2", provider.Driver);
            Assert.Equal(9, container.Resolve<IDataProviderVerbProvider>().GetProvider(provider.DatabaseID.Value).Count);
        }

        [Fact]
        public void OdbcDsnSourceSavedByItsPopupIsFoundByTheImport()
        {
            string file = LocalDatabase.Create();
            Run(file, OdbcTables);
            var c = LocalDatabase.Container();
            c.RegisterType<IDataProviderProvider, DataProviderProvider>();
            c.RegisterType<IProviderSourceProvider, PriraVik.Data.SQLProvider.ProviderSourceProvider>();
            c.RegisterType<IDataSourceSettingFileProvider, PriraVik.Data.SQLProvider.DataSourceSettingsFileProvider>();
            c.RegisterType<ISettingFileProvider, PriraVik.Data.SQLProvider.SettingsFileProvider>();
            c.RegisterType<PriraVik.Client.Infrastructure.Services.ISettingsFileStore, PriraVik.Client.Infrastructure.Services.SettingsFileDatabaseStore>();
            c.RegisterType<ISavedTranslations, PriraVik.Desktop.TranslationEditor.GUI.Services.LoadTranslations>();
            var services = new PriraVik.Client.Infrastructure.Services.DataSourceProviderServices();
            c.RegisterInstance<PriraVik.Client.Infrastructure.Services.IDataSourceProviderService>(services);
            // What 141's module registers for its "ODBC DSN" source (ImportProviderODBCModule).
            c.RegisterType<PriraVik.Desktop.Import.ODBCDatabase.Models.IConnectionContainer, PriraVik.Desktop.Import.ODBCDatabase.Models.ConnectionContainer>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            services.DataSourceProviders.Add(new DataSource { Name = "ODBC DSN", ProviderType = typeof(PriraVik.Desktop.Import.ODBCDatabase.ODBCDSNConnection), ConnectionManagerType = typeof(PriraVik.Desktop.Import.ODBCDatabase.ViewModels.ODBCDSNPopupViewModel) });

            var popup = c.Resolve<PriraVik.Desktop.Import.ODBCDatabase.ViewModels.ODBCDSNPopupViewModel>(new Unity.Resolution.DependencyOverride<PriraVik.Desktop.Import.ODBCDatabase.Views.IODBCDSNPopupView>(new PlainView()));
            popup.ConnectionName = "Orders";
            popup.DSNName = "OrdersDsn";
            popup.AddCommand.Execute(null);
            ProviderSource saved = null;
            for (int i = 0; i < 100 && saved == null; i++)
            {
                System.Threading.Thread.Sleep(50);
                saved = c.Resolve<IProviderSourceProvider>().GetItemNames(null, new List<int>(), true).FirstOrDefault();
            }
            saved = c.Resolve<IProviderSourceProvider>().Get(saved.DatabaseID.Value);

            var mapping = new PriraVik.Desktop.ImportWizard.GUI.Models.ImportMappingModel();
            mapping.DataSourceRelationships = new DataSourceAndRelationships { Provider = saved, Type = LookupType.StoredProcedure, ParameterizedStrings = new ParamterizedString() };
            mapping.DataSourceRelationships.ParameterizedStrings.ParamterizedItem = "SELECT * FROM Orders";
            var xml = new StringWriter();
            new XmlSerializer(mapping.GetType()).Serialize(xml, mapping);
            using (var db = new SqlCeConnection("Data Source=" + file))
            {
                db.Open();
                var insert = new SqlCeCommand("INSERT INTO DataSourceSettingsFiles (Name, SettingType, XML, InsertDate) VALUES ('Orders in', 't', @x, @d)", db);
                insert.Parameters.AddWithValue("@x", xml.ToString());
                insert.Parameters.AddWithValue("@d", DateTime.Now);
                insert.ExecuteNonQuery();
            }
            int id = Convert.ToInt32(Scalar(file, "SELECT MAX(ID) FROM DataSourceSettingsFiles"));
            var messages = new List<string>();
            c.Resolve<IEventAggregator>().GetEvent<PriraVik.Client.Infrastructure.Events.ImportCompletedProgress>().Subscribe(p => messages.AddRange(p.Messages));

            new PriraVik.Desktop.ImportWizard.GUI.ImportFromTemplate(c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>())
                .ReturnTable(new PriraVik.Client.Infrastructure.Services.RunImport { DatabaseID = id, ImportMappingType = PriraVik.Client.Infrastructure.Services.ExportType.Advanced, StorageProvider = c.Resolve<IProviderSourceProvider>() as IImportableProvider });

            // The import resolved the DSN source, which went to the ODBC driver manager (there is none here).
            Assert.Contains(messages, m => m.Contains("ODBC") || m.Contains("Integration lookup error"));
        }
    }
}
