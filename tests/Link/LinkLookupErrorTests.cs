using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Tests.Infrastructure;
using PriraVik.Tests.ScreenJobs;
using Microsoft.Practices.Prism.Events;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>A Link lookup (049) that fails while the mapping's record is being read.</summary>
    [Collection("Infrastructure settings folder")]
    public class LinkLookupErrorTests
    {
        private readonly SettingsFolderFixture _folder;

        public LinkLookupErrorTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ALookupWhoseKeyIsNotMappedLogsThatCause()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            var logged = new List<string>();
            c.RegisterInstance<ILogger>(Stand<ILogger>.Of(m =>
            {
                if (m.MethodName == "Log") { lock (logged) logged.Add((string)m.Args[0]); }
                return m.MethodName == "LoggingEnabled" ? (object)true : null;
            }));
            c.RegisterInstance<IDisplayLookupErrors>(new DisplayLookupErrors { DisplayErrors = false });
            // A lookup profile whose mapping neither maps a lookup key nor reads all records.
            DataProviders.LocalDatabase.Create(_folder.Root, LinkBatchTests.Integrations, LinkBatchTests.Mappings,
                DataProviders.IntegrationDataProviderTests.Events, DataProviders.IntegrationDataProviderTests.SubItems);
            int profile = c.Resolve<IIntegrationProvider>().Insert(new PriraVik.Integration.Business.Integration { Name = "Customer lookup", IntegrationType = IntegrationTypes.Integration });
            var mapping = new IntegrationChildMapping
            {
                IntegrationParentID = profile,
                Description = "Customers file",
                MappingType = PriraVik.Integration.Business.ImportExport.Import,
                MappingTypeGUID = LinkBatchTests.CustomerGuid,
                MappingName = "Customers",
                SimpleFileFormat = new SimpleImportFile { Enabled = true, Delimiter = ";", Qualifier = "", ColumnHeaders = true },
                Mapping = new IntegrationMappingTemplate()
            };
            var name = new ImportMapping { DestinationPath = "->Name", DestinationTypeString = typeof(string).ToString() };
            name.Source.MappedColumn.SourceColumnName = "SimpleSource⇒Name";
            mapping.Mapping.ImportMappings.Add(name);
            c.Resolve<IIntegrationMappingProvider>().Insert(mapping);

            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);
            try
            {
                Assert.Null(engine.GetObjects(new IntegrationWizardImport { LookupValue = "Ann", IntegrationWizardGUID = LinkBatchTests.CustomerGuid, IntegrationWizardUniqueID = "" }));
            }
            finally
            {
                c.Resolve<IEventAggregator>().GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            lock (logged) Assert.Contains(logged, l => l.StartsWith("Error loading record") && l.Contains("Lookup field could not be found in the mapping list."));
        }
    }
}
