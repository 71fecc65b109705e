using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.DataProvider;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.DataProviders
{
    [Collection("Infrastructure settings folder")]
    public class IntegrationDataProviderTests
    {
        private const string ExportQueue = "CREATE TABLE \"ExportOnDemands\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME, \"FieldValues\" TEXT, \"IntegrationID\" INTEGER, \"Exported\" BIT, \"LastExportedTime\" DATETIME, \"Deleted\" BIT, \"UniqueIDOrTrackingNumber\" TEXT, \"ObjectType\" TEXT)";
        internal const string SubItems = "CREATE TABLE \"IntegrationWizardEventSubItems\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME, \"ObjectXML\" TEXT, \"ObjectType\" TEXT, \"SubType\" INTEGER, \"JoinType\" INTEGER, \"Description\" TEXT, \"UniqueID\" TEXT, \"EventID\" INTEGER, \"SortIndex\" INTEGER)";

        internal const string Events = "CREATE TABLE \"IntegrationWizardEvents\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME, \"Description\" TEXT, \"ListeningEventID\" TEXT, \"IntegrationID\" INTEGER)";

        private readonly SettingsFolderFixture _folder;

        public IntegrationDataProviderTests(SettingsFolderFixture folder)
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

        [Fact]
        public void ExportQueueMarksTheGivenItemsExportedAndListsOnlyTheRestAsUnprocessed()
        {
            LocalDatabase.Create(_folder.Root, ExportQueue);
            var queue = Module().Resolve<IExportOnDemand>();
            foreach (string tracking in new[] { "t1", "t2", "t3" })
                queue.Insert(new EODExport { IntegrationProfileID = 4, TrackingNumberOrUniqueID = tracking, ExportFields = new Dictionary<string, string> { { "Ref", tracking } }, ObjectType = "Shipment" });
            List<int> ids = queue.Get().Select(e => e.DatabaseID.Value).OrderBy(i => i).ToList();

            queue.UpdateExportedFlag(ids.Take(2).ToList());

            EODExport left = Assert.Single(queue.Get(new ExportParameters { ExportType = EODExportTypes.AllSinceLastExport, MappingID = 4, PageSize = 10 }));
            Assert.Equal("T3", left.TrackingNumberOrUniqueID);
            Assert.Equal("t1", queue.Get(ids[0]).ExportFields["Ref"]);
        }

        [Fact]
        public void ExportQueueReturnsOnlyTheAskedPageAndDeletesByTheQueuedUniqueID()
        {
            LocalDatabase.Create(_folder.Root, ExportQueue);
            var queue = Module().Resolve<IExportOnDemand>();
            foreach (string id in new[] { "t1", "t2", "a1b2-c3" })
                queue.Insert(new EODExport { IntegrationProfileID = 4, TrackingNumberOrUniqueID = id, ObjectType = "Shipment" });

            List<EODExport> page = queue.Get(new ExportParameters { ExportType = EODExportTypes.Everything, MappingID = 4, PageIndex = 1, PageSize = 2 });
            Assert.Equal("A1B2-C3", Assert.Single(page).TrackingNumberOrUniqueID);

            queue.Delete("a1b2-c3");
            Assert.Equal(new[] { "T1", "T2" }, queue.Get().Select(e => e.TrackingNumberOrUniqueID).OrderBy(t => t));
        }

        [Fact]
        public void MappingSavedWithoutADirectionIsStoredAndListed()
        {
            LocalDatabase.Create(_folder.Root, PriraVik.Tests.Link.LinkBatchTests.Mappings);
            var mappings = Module().Resolve<IIntegrationMappingProvider>();

            mappings.Insert(new IntegrationChildMapping { IntegrationParentID = 3, MappingType = ImportExport.Both, Description = "Both ways", MappingTypeGUID = "G1", MappingName = "Orders", Mapping = new IntegrationMappingTemplate() });

            Assert.Equal("Both ways", Assert.Single(mappings.GetMappings(3)).Description);
        }

        [Fact]
        public void EventSubItemKeepsItsSettingsObjectAndJoinType()
        {
            LocalDatabase.Create(_folder.Root, SubItems);
            var subItems = Module().Resolve<IIntegrationWizardEventSubItemProvider>();
            var item = new WizardEventSubItem { EventID = 9, Name = "Fire when set", ItemType = SubItemType.LogicItem, Item = new List<string> { "a", "b" }, DatabaseItemJoinType = 2 };

            int id = subItems.Insert(item);

            WizardEventSubItem stored = Assert.Single(subItems.GetEvent(9));
            Assert.Equal(id, stored.DatabaseID);
            Assert.Equal(2, stored.DatabaseItemJoinType);
            Assert.Equal(new List<string> { "a", "b" }, stored.Item);
        }

        /// <summary>
        /// An action the Link editor (049) adds under ACTION, joined AND, is stored with its kind
        /// and join, and the event provider files it as an action, not as a listened event.
        /// </summary>
        [Fact]
        public void ActionItemIsReadBackAndFiledAsAnAction()
        {
            LocalDatabase.Create(_folder.Root, SubItems, Events);
            IUnityContainer c = Module();
            var events = c.Resolve<IIntegrationWizardEventProvider>();
            int eventId = events.Insert(new WizardEvent { IntegrationID = 3, Description = "On ship" });
            var subItems = c.Resolve<IIntegrationWizardEventSubItemProvider>();
            subItems.Insert(new WizardEventSubItem { EventID = eventId, Name = "Sleep", ItemType = SubItemType.ACTION, JoinType = SubItemJoinType.AND, Item = new List<string> { "5" } });

            WizardEventSubItem stored = Assert.Single(subItems.GetEvent(eventId));
            Assert.Equal(SubItemType.Action, stored.ItemType);
            Assert.Equal(SubItemJoinType.And, stored.JoinType);
            WizardEvent read = events.Get(eventId);
            Assert.Single(read.ActionSettings);
            Assert.Empty(read.Events);
        }
    }
}
