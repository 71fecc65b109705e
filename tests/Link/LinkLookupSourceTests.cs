using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.Import.SQLCompact.Models;
using PriraVik.Desktop.Import.TextFile;
using PriraVik.Desktop.Import.TextFile.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>
    /// A Link profile whose import mapping reads a SQL Compact file (069), saved through the Link
    /// and data source providers and looked up by its key by the Link engine (049).
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class LinkLookupSourceTests
    {
        private readonly SettingsFolderFixture _folder;

        public LinkLookupSourceTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private static ImportMapping Map(string column, string destination)
        {
            var mapping = new ImportMapping { DestinationPath = destination, DestinationTypeString = typeof(string).ToString() };
            mapping.Source.MappedColumn.SourceColumnName = column;
            return mapping;
        }

        private static ProviderSource Source<T>(T settings, Type type)
        {
            var xml = new StringBuilder();
            using (var w = new StringWriter(xml)) new XmlSerializer(typeof(T)).Serialize(w, settings);
            return new ProviderSource { Name = "Customers file", ProviderType = type.FullName, UniqueProviderID = "src-1", XML = xml.ToString().ToCharArray() };
        }

        /// <summary>
        /// Saves a profile whose Customers mapping reads the source, keyed by the given field as
        /// the mapping editor offers it, and looks up the key value through the Link engine.
        /// </summary>
        private List<object> Lookup(ProviderSource source, string keyField, string key)
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.Resolve<IDataSourceProviderService>().DataSourceProviders.Add(new DataSource { Name = "SQL Compact", ProviderType = typeof(SQLCompactConnection) });
            c.Resolve<IDataSourceProviderService>().DataSourceProviders.Add(new DataSource { Name = "Delimited Text File", ProviderType = typeof(DelimitedTextFileConnection) });
            c.RegisterType<IEncryptionHelper, EncryptionHelper>();
            // The loaded record goes to the screen through the WPF dispatcher, which no test has.
            c.RegisterInstance(PriraVik.Tests.ScreenJobs.Stand<IDispatcher>.Of());
            c.RegisterType<IProviderSourceProvider, PriraVik.Data.SQLProvider.ProviderSourceProvider>();
            DataProviders.LocalDatabase.Create(_folder.Root, LinkBatchTests.Integrations, LinkBatchTests.Mappings,
                DataProviders.IntegrationDataProviderTests.Events, DataProviders.IntegrationDataProviderTests.SubItems,
                "CREATE TABLE [ProviderSources] ([ProviderID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [InsertDate] datetime NOT NULL, [DataSourceType] nvarchar(150) NOT NULL, [EncryptedDataSource] ntext, [Name] nvarchar(150) NOT NULL, [UniqueProviderGUID] nvarchar(45) NOT NULL, [UserID] int, [GroupID] int)");
            source.DatabaseID = c.Resolve<IProviderSourceProvider>().Insert(source);

            int profile = c.Resolve<IIntegrationProvider>().Insert(new PriraVik.Integration.Business.Integration { Name = "Customer lookup", IntegrationType = IntegrationTypes.Integration });
            var mapping = new IntegrationChildMapping
            {
                IntegrationParentID = profile,
                Description = "Customers",
                MappingType = PriraVik.Integration.Business.ImportExport.Import,
                MappingTypeGUID = LinkBatchTests.CustomerGuid,
                MappingName = "Customers",
                ProviderSource = source,
                DataSourceRelationships = new DataSourceAndRelationships { Provider = source, PrimaryTable = new PriraVik.BusinessObjects.TableSource { Name = "Customers", Primary = true } },
                Mapping = new IntegrationMappingTemplate()
            };
            mapping.DataSourceRelationships.Tables.Add(mapping.DataSourceRelationships.PrimaryTable);
            mapping.Mapping.ImportMappings.Add(Map(keyField, IntegrationConstants.IntegrationIDField));
            mapping.Mapping.ImportMappings.Add(Map(keyField, "IntegrationKey1_018779C2-D8679ADC64"));
            mapping.Mapping.ImportMappings.Add(Map("Customers⇒Name", "->Name"));
            c.Resolve<IIntegrationMappingProvider>().Insert(mapping);

            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);
            try
            {
                return engine.GetObjects(new IntegrationWizardImport { LookupValue = key, IntegrationWizardGUID = LinkBatchTests.CustomerGuid, IntegrationWizardUniqueID = "" });
            }
            finally
            {
                c.Resolve<IEventAggregator>().GetEvent<ExitApplicationNotification>().Publish("closing");
            }
        }

        [Fact]
        public void ALinkLookupThroughASqlCompactSourceFindsTheRowByItsKey()
        {
            string file = Path.Combine(_folder.Root, "customers.sdf");
            new SqlCeEngine("Data Source=" + file).CreateDatabase();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            using (var command = new SqlCeCommand("CREATE TABLE [Customers] ([ID] nvarchar(10), [Name] nvarchar(40)); INSERT INTO [Customers] VALUES ('1', 'Ann'); INSERT INTO [Customers] VALUES ('2', 'Bob');", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            var found = Lookup(Source(new SQLCEConnection { DataSourceName = file }, typeof(SQLCompactConnection)), "Customers⇒ID", "2");

            Assert.Equal("Bob", ((BatchCustomer)Assert.Single(found)).Name);
        }

        [Fact]
        public void ATextSourceWithASpacedKeyHeaderFindsOnlyTheKeyedRow()
        {
            string file = Path.Combine(_folder.Root, "customers.csv");
            File.WriteAllText(file, "Order ID,Name\nA1,Ann\nA2,Bob\n");
            var settings = new TextFileSource();
            settings.Files.Add(new TextFile { SourceName = "Customers", FileName = file, Delimiter = ",", Qualifier = "\"", ColumnHeaders = true });

            var found = Lookup(Source(settings, typeof(DelimitedTextFileConnection)), "Customers⇒OrderID", "A2");

            Assert.Equal("Bob", ((BatchCustomer)Assert.Single(found)).Name);
        }
    }
}
