using Microsoft.Practices.Prism.Events;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Beacon
{
    /// <summary>096's imported scan records, read and written back as the Beacon screens do.</summary>
    [Collection("Infrastructure settings folder")]
    public class BeaconRecordTests
    {
        private readonly SettingsFolderFixture _folder;

        public BeaconRecordTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ARecordReadAndWrittenBackKeepsItsBarcodeCount()
        {
            LocalDatabase.Create(_folder.Root, BeaconDataProviderTests.Files, BeaconDataProviderTests.Records);
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();
            var files = c.Resolve<IFileImportProvider>();
            int file = files.AddFile(new ImportedFile { FilePath = "scans1.txt" });
            int id = files.AddFileRecord(new ImportedRecord { FileID = file, Barcode = "794600000001", RecordBarcodeCount = 3 });

            files.UpdateFileRecord(files.GetFileData(id));

            Assert.Equal(3, files.GetFileData(id).RecordBarcodeCount);
        }

        [Fact]
        public void AStoredShipmentReadsBackWithTheGroupingIDItWasSavedUnder()
        {
            LocalDatabase.Create(_folder.Root, "CREATE TABLE \"BeaconPendingShipments\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"ImportDate\" DATETIME, \"CustomScanDate\" DATETIME, \"Barcode\" TEXT, \"DimUnits\" TEXT, \"WeightUnits\" TEXT, \"ImportedBy\" TEXT, \"Weight\" FLOAT, \"Length\" FLOAT, \"Width\" FLOAT, \"Height\" FLOAT, \"ProductIndex\" TEXT, \"TrackingNumber\" TEXT, \"ApplicationData\" TEXT, \"FormID\" TEXT, \"AirBillTypeCode\" TEXT, \"Processed\" BIT, \"RecordID\" TEXT)",
                "INSERT INTO \"BeaconPendingShipments\" (\"ImportDate\", \"ImportedBy\", \"Weight\", \"Length\", \"Width\", \"Height\", \"Processed\", \"RecordID\") VALUES ('2020-01-02 00:00:00', '1234', 1, 1, 1, 1, 0, '1234_2020_01_02')");
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();

            ImportedShipment shipment = c.Resolve<IShipmentRecordProvider>().Get(1);

            Assert.Equal("1234_2020_01_02", shipment.RecordGroupingID);
        }
    }
}
