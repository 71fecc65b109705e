using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.DataProviders
{
    [Collection("Infrastructure settings folder")]
    public class BeaconDataProviderTests
    {
        internal const string Files = "CREATE TABLE \"BeaconImportedFiles\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"FilePath\" TEXT, \"ImportDate\" DATETIME)";
        internal const string Records = "CREATE TABLE \"BeaconImportedFileDatas\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"TrackingNumber\" TEXT, \"ProductIndex\" TEXT, \"FileID\" INTEGER, \"BarcodeCount\" INTEGER, \"InterfaceSoftwareVersion\" TEXT, \"SerialRecordNumber\" TEXT, \"UnitLocalTime\" DATETIME, \"UnitLocalDate\" DATETIME, \"ApplicationData\" TEXT, \"Barcode\" TEXT, \"Length\" FLOAT, \"Width\" FLOAT, \"Height\" FLOAT, \"Weight\" FLOAT, \"FormID\" TEXT, \"ScansRequested\" TEXT, \"LocationID\" TEXT, \"Comment\" TEXT, \"AirBillType\" TEXT, \"DeliveryRouteNumber\" TEXT, \"DeliveryDayCode\" TEXT, \"PickupStopType\" TEXT, \"PickupRouteNumber\" TEXT, \"DestinationCityName\" TEXT, \"DestinationLocationCode\" TEXT, \"TrackingCountryCode\" TEXT, \"PackageType\" TEXT, \"BaseServiceCode\" TEXT, \"CharageableCode\" TEXT, \"CosmosDispatchNumber\" TEXT, \"DimUnits\" TEXT, \"WeightUnits\" TEXT, \"SIPRoute\" TEXT, \"SOPRoute\" TEXT, \"ScanApplyTime\" TEXT)";

        private readonly SettingsFolderFixture _folder;

        public BeaconDataProviderTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ImportedFileHoldsItsScanRecordsAndReturnsThemByFile()
        {
            LocalDatabase.Create(_folder.Root, Files, Records);
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();
            var files = c.Resolve<IFileImportProvider>();

            int file = files.AddFile(new ImportedFile { FilePath = "scans1.txt" });
            int other = files.AddFile(new ImportedFile { FilePath = "scans2.txt" });
            foreach (string tracking in new[] { "794600000001", "794600000002" })
                files.AddFileRecord(new ImportedRecord { FileID = file, Barcode = tracking, PickupStopType = PickupStopType.Route, DeliveryDayCode = VanScanDeliveryDayType.Saturday });
            files.AddFileRecord(new ImportedRecord { FileID = other, Barcode = "794600000009" });

            List<ImportedRecord> records = files.GetFile(file);

            Assert.Equal(new[] { "794600000001", "794600000002" }, records.Select(r => r.TrackingNumber));
            Assert.All(records, r => Assert.Equal(PickupStopType.Route, r.PickupStopType));
            Assert.All(records, r => Assert.Equal(VanScanDeliveryDayType.Saturday, r.DeliveryDayCode));
            Assert.Equal(2, files.GetFiles().Count);
        }
    }
}
