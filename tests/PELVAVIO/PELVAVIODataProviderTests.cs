using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Unity.Lifetime;
using Xunit;
using DataProviderModule = PELVAVIO.Shipping.DataProvider.DataProviderModule;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 048's consignment numbers on the local database file that the saved connection names, through
    /// the provider that 048's module registers.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIODataProviderTests
    {
        private const string ConsignmentNumbers = "CREATE TABLE \"PELVAVIOConsignmentNumbers\" (\"Current\" INTEGER PRIMARY KEY AUTOINCREMENT, \"CurrentStart\" INTEGER NOT NULL, \"CurrentEnd\" INTEGER NOT NULL, \"FutureStart\" INTEGER NOT NULL, \"FutureEnd\" INTEGER NOT NULL, \"Previous\" INTEGER NOT NULL)";

        private readonly SettingsFolderFixture _folder;

        public PELVAVIODataProviderTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private static ITNTConsignmentNumbersProvider Provider(out IEventAggregator events)
        {
            var c = new UnityContainer();
            events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            // The module adds its backup entries to the registry that the program registers first.
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<IBackupRestoreRegistry, PriraVik.Desktop.Client.Services.BackupRegistry>(new ContainerControlledLifetimeManager());
            new DataProviderModule(c).Initialize();
            return c.Resolve<ITNTConsignmentNumbersProvider>();
        }

        [Fact]
        public void ConsignmentNumbersAreIssuedInTurnFromTheCurrentRange()
        {
            // The range 41-45 with 41 already issued, and 50-52 waiting.
            string db = LocalDatabase.Create(_folder.Root, ConsignmentNumbers,
                "INSERT INTO PELVAVIOConsignmentNumbers (Current, CurrentStart, CurrentEnd, FutureStart, FutureEnd, Previous) VALUES (41, 41, 45, 50, 52, 41)");
            ITNTConsignmentNumbersProvider numbers = Provider(out IEventAggregator events);
            int published = -1;
            events.GetEvent<ConsignmentNumberUpdateEvent>().Subscribe(n => published = n);

            Assert.Equal(42, numbers.GetNext());
            Assert.Equal(43, numbers.GetNext());

            // 44 and 45 are left in the current range, plus the three waiting.
            Assert.Equal(5, numbers.GetRemainingCount());
            Assert.Equal(5, published);
            Assert.Equal(43, numbers.GetConsignmentRanges().Previous);
        }

        [Fact]
        public void NoNumberIsIssuedWithoutARange()
        {
            LocalDatabase.Create(_folder.Root, ConsignmentNumbers,
                "INSERT INTO PELVAVIOConsignmentNumbers (Current, CurrentStart, CurrentEnd, FutureStart, FutureEnd, Previous) VALUES (7, 0, 0, 0, 0, 0)");
            ITNTConsignmentNumbersProvider numbers = Provider(out IEventAggregator events);

            Assert.Equal(0, numbers.GetNext());
            Assert.Equal(0, numbers.GetRemainingCount());
        }
    }
}
