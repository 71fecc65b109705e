using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.DataProvider;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>
    /// The Link data provider (062): the export-on-demand queue and the saved mappings.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class IntegrationProviderPagingAndMappingTests
    {
        private const string ExportQueue = "CREATE TABLE \"ExportOnDemands\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME, \"FieldValues\" TEXT, \"IntegrationID\" INTEGER, \"Exported\" BIT, \"LastExportedTime\" DATETIME, \"Deleted\" BIT, \"UniqueIDOrTrackingNumber\" TEXT, \"ObjectType\" TEXT)";

        private readonly SettingsFolderFixture _folder;

        public IntegrationProviderPagingAndMappingTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private static IUnityContainer Module()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new IntegrationWizardDataProviderModule(c).Initialize();
            return c;
        }

        private IExportOnDemand Queue(params string[] uniqueIDs)
        {
            LocalDatabase.Create(_folder.Root, ExportQueue);
            var queue = Module().Resolve<IExportOnDemand>();
            foreach (string id in uniqueIDs)
                queue.Insert(new EODExport { IntegrationProfileID = 4, TrackingNumberOrUniqueID = id, ObjectType = "Shipment" });
            return queue;
        }

        [Fact]
        public void ExportQueueReturnsOnlyTheAskedPage()
        {
            IExportOnDemand queue = Queue("t1", "t2", "t3");

            List<EODExport> page = queue.Get(new ExportParameters { ExportType = EODExportTypes.Everything, MappingID = 4, PageIndex = 1, PageSize = 2 });

            Assert.Equal("T3", Assert.Single(page).TrackingNumberOrUniqueID);
        }

        [Fact]
        public void ExportQueueDeletesAnItemByTheUniqueIDItWasQueuedWith()
        {
            IExportOnDemand queue = Queue("a1b2-c3", "d4");

            queue.Delete("a1b2-c3");

            Assert.Equal("D4", Assert.Single(queue.Get()).TrackingNumberOrUniqueID);
        }

        [Fact]
        public void MappingSavedWithoutADirectionIsStoredAndListed()
        {
            LocalDatabase.Create(_folder.Root, LinkBatchTests.Mappings);
            var mappings = Module().Resolve<IIntegrationMappingProvider>();

            mappings.Insert(new IntegrationChildMapping { IntegrationParentID = 3, MappingType = ImportExport.Both, Description = "Both ways", MappingTypeGUID = "G1", MappingName = "Orders", Mapping = new IntegrationMappingTemplate() });

            Assert.Equal("Both ways", Assert.Single(mappings.GetMappings(3)).Description);
        }
    }
}
