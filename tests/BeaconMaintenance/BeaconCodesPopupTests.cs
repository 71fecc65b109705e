using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider;
using PriraVik.Beacon.GUI.ViewModels;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.BeaconMaintenance
{
    /// <summary>
    /// 041's chargeable code popup over 096's provider, on a local database file.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class BeaconCodesPopupTests
    {
        private readonly SettingsFolderFixture _folder;

        public BeaconCodesPopupTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private class PlainView : ICharagableCodeDatabasePopupView
        {
            public PriraVik.Client.Infrastructure.IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void ChargeableCodeAddedInTheSessionIsUpdatedByItsEdit()
        {
            LocalDatabase.Create(_folder.Root, "CREATE TABLE \"BeaconChargeableCodes\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME NOT NULL, \"Description\" TEXT NOT NULL, \"Code\" INTEGER NOT NULL)");
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterInstance<ICharagableCodeDatabasePopupView>(new PlainView());
            var popup = c.Resolve<CharagableCodeDatabasePopupViewModel>();
            for (int i = 0; i < 100 && popup.LoadingDatabase; i++) Thread.Sleep(50);

            popup.Code = 10;
            popup.Description = "Fuel";
            popup.AddCommand.Execute(null);
            // The row the add put in the grid is edited and saved again.
            popup.EditCommand.Execute(popup.Items.Single());
            popup.Description = "Fuel surcharge";
            popup.AddCommand.Execute(null);

            ChargeableCode row = Assert.Single(c.Resolve<IChargeableCodeProvider>().Get());
            Assert.Equal("Fuel surcharge", row.Description);
        }
    }
}
