using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.BeaconMaintenance
{
    // 041's maintenance popups load with Get(), add with Insert, save an edited row with Update
    // (the row keeps the DatabaseID it was loaded with) and delete by that DatabaseID.
    [Collection("Infrastructure settings folder")]
    public class BeaconMaintenanceTests
    {
        private const string ProductIndexes = "CREATE TABLE \"BeaconProductIndexes\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME NOT NULL, \"ManagementMode\" TEXT, \"SearchKey\" TEXT, \"MultiCode\" TEXT, \"FormID\" TEXT, \"ServiceBase\" TEXT, \"PackageType\" TEXT, \"HandlingKey\" TEXT, \"ProductIndex\" TEXT)";
        private const string ChargeableCodes = "CREATE TABLE \"BeaconChargeableCodes\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME NOT NULL, \"Description\" TEXT NOT NULL, \"Code\" INTEGER NOT NULL)";
        private const string AirbillTypes = "CREATE TABLE \"BeaconAirbillTypeCodes\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME NOT NULL, \"Description\" TEXT NOT NULL, \"Code\" TEXT NOT NULL)";

        private readonly SettingsFolderFixture _folder;

        public BeaconMaintenanceTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private T Provider<T>(string table)
        {
            return Container(table).Resolve<T>();
        }

        private IUnityContainer Container(string table)
        {
            LocalDatabase.Create(_folder.Root, table);
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();
            return c;
        }

        private class PlainView : PriraVik.Beacon.GUI.Views.IAirBillTypeDatabasePopupView
        {
            public PriraVik.Client.Infrastructure.IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void ProductIndexEditUpdatesTheLoadedRowAndDeleteRemovesTheOther()
        {
            var db = Provider<IProductIndexProvider>(ProductIndexes);
            foreach (string key in new[] { "YYZ", "YUL" })
                db.Insert(new ProductIndexMapping { ManagementMode = ProductIndexMappingType.Direct, SearchKey = key, MultiCode = "1", FormID = "0201", ServiceBase = "01", PackageType = "01", HandlingKey = "A", ProductIndex = "PI" + key });

            List<ProductIndexMapping> loaded = db.Get();
            loaded[0].ManagementMode = ProductIndexMappingType.Override;
            loaded[0].HandlingKey = "B ";
            db.Update(loaded[0]);
            db.Delete(loaded[1].DatabaseID.Value);

            ProductIndexMapping row = Assert.Single(db.Get());
            Assert.Equal("YYZ", row.SearchKey);
            Assert.Equal(ProductIndexMappingType.Override, row.ManagementMode);
            Assert.Equal("B", row.HandlingKey);
        }

        [Fact]
        public void ChargeableCodeEditUpdatesTheLoadedRowAndARepeatedNumberIsRefused()
        {
            var db = Provider<IChargeableCodeProvider>(ChargeableCodes);
            db.Insert(new ChargeableCode { Number = 10, Description = "Fuel" });
            db.Insert(new ChargeableCode { Number = 20, Description = "Residential" });

            List<ChargeableCode> loaded = db.Get();
            loaded[1].Description = "Residential delivery";
            db.Update(loaded[1]);
            db.Delete(loaded[0].DatabaseID.Value);

            Assert.Throws<Exception>(() => db.Insert(new ChargeableCode { Number = 20, Description = "Again" }));
            ChargeableCode row = Assert.Single(db.Get());
            Assert.Equal(20, row.Number);
            Assert.Equal("Residential delivery", row.Description);
        }

        [Fact]
        public void AirbillTypeEditUpdatesTheLoadedRowAndARepeatedCodeIsRefused()
        {
            var db = Provider<IAirBillTypeProvider>(AirbillTypes);
            db.Insert(new AirBillTypeCode { Code = "1", Description = "Express" });
            db.Insert(new AirBillTypeCode { Code = "2", Description = "Ground" });

            List<AirBillTypeCode> loaded = db.Get();
            loaded[1].Description = "Ground home";
            db.Update(loaded[1]);
            db.Delete(loaded[0].DatabaseID.Value);

            Assert.Throws<Exception>(() => db.Insert(new AirBillTypeCode { Code = "2", Description = "Again" }));
            AirBillTypeCode row = Assert.Single(db.Get());
            Assert.Equal("2", row.Code);
            Assert.Equal("Ground home", row.Description);
        }

        [Fact]
        public void AirbillTypesPopupEditsTheRowItsEditButtonPasses()
        {
            var c = Container(AirbillTypes);
            c.RegisterType<PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions, PriraVik.Client.Infrastructure.Services.UserSecurityPermissions>();
            c.RegisterInstance<PriraVik.Beacon.GUI.Views.IAirBillTypeDatabasePopupView>(new PlainView());
            var db = c.Resolve<IAirBillTypeProvider>();
            db.Insert(new AirBillTypeCode { Code = "1", Description = "Express" });
            db.Insert(new AirBillTypeCode { Code = "2", Description = "Ground" });
            var popup = c.Resolve<PriraVik.Beacon.GUI.ViewModels.AirBillTypeDatabasePopupViewModel>();
            for (int i = 0; i < 100 && popup.Items.Count < 2; i++) System.Threading.Thread.Sleep(50);

            // Edit gets the grid's selected row; saving then updates that row.
            popup.EditCommand.Execute(popup.Items.Single(k => ((AirBillTypeCode)k.Item).Code == "2"));
            popup.Description = "Ground home";
            popup.AddCommand.Execute(null);

            Assert.Equal(new[] { "Express", "Ground home" }, db.Get().OrderBy(k => k.Code).Select(k => k.Description));
        }
    }
}
