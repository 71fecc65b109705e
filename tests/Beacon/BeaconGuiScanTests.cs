using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.DataProvider;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Beacon
{
    [Collection("Infrastructure settings folder")]
    public class BeaconGuiScanTests
    {
        private const string Files = "CREATE TABLE \"BeaconImportedFiles\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"FilePath\" TEXT, \"ImportDate\" DATETIME)";
        private const string Records = "CREATE TABLE \"BeaconImportedFileDatas\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"TrackingNumber\" TEXT, \"ProductIndex\" TEXT, \"FileID\" INTEGER, \"BarcodeCount\" INTEGER, \"InterfaceSoftwareVersion\" TEXT, \"SerialRecordNumber\" TEXT, \"UnitLocalTime\" DATETIME, \"UnitLocalDate\" DATETIME, \"ApplicationData\" TEXT, \"Barcode\" TEXT, \"Length\" FLOAT, \"Width\" FLOAT, \"Height\" FLOAT, \"Weight\" FLOAT, \"FormID\" TEXT, \"ScansRequested\" TEXT, \"LocationID\" TEXT, \"Comment\" TEXT, \"AirBillType\" TEXT, \"DeliveryRouteNumber\" TEXT, \"DeliveryDayCode\" TEXT, \"PickupStopType\" TEXT, \"PickupRouteNumber\" TEXT, \"DestinationCityName\" TEXT, \"DestinationLocationCode\" TEXT, \"TrackingCountryCode\" TEXT, \"PackageType\" TEXT, \"BaseServiceCode\" TEXT, \"CharageableCode\" TEXT, \"CosmosDispatchNumber\" TEXT, \"DimUnits\" TEXT, \"WeightUnits\" TEXT, \"SIPRoute\" TEXT, \"SOPRoute\" TEXT, \"ScanApplyTime\" TEXT)";

        private readonly SettingsFolderFixture _folder;

        public BeaconGuiScanTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        // A pickup scan kept in the local database through 096's provider comes back and becomes
        // the upload request that 041 sends to the carrier, with the stop type as its letter code.
        [Fact]
        public void StoredPickupScanBecomesTheUploadRequest()
        {
            LocalDatabase.Create(_folder.Root, Files, Records);
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();
            var files = c.Resolve<IFileImportProvider>();

            int file = files.AddFile(new ImportedFile { FilePath = "scans.txt" });
            var scan = new ImportedRecord { FileID = file, Barcode = "794600000001", LocationID = "YYZ", PickupRouteNumber = "12", PickupStopType = PickupStopType.Residential };
            scan.ScansRequested.PUP = true;
            files.AddFileRecord(scan);

            ImportedRecord stored = files.GetFile(file)[0];
            UploadScanRequest request = ConvertScans.ConvertScan(stored, new ConfigValues { LocationID = "YYZ" }, new List<AdditionalData>());

            Assert.Equal("794600000001", request.TrackingNumber.Number);
            Assert.True(request.PupScan.IsEnabled);
            Assert.Equal("R", request.PupScan.PickupStopType);
            Assert.Equal("12", request.PupScan.PickupRouteNumber);
        }
    }
}
