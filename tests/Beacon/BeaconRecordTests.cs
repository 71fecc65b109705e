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
    }
}
