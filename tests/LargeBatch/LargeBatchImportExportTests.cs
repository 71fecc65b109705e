using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Services;
using Unity;
using Xunit;

namespace Tests.LargeBatch
{
    public class LargeBatchImportExportTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "largebatch_" + Guid.NewGuid().ToString("N"));
        readonly EventAggregator _events = new EventAggregator();
        readonly UnityContainer _container = new UnityContainer();
        readonly EnterpriseLibraryLoggerAdapter _logger = new EnterpriseLibraryLoggerAdapter();

        public void Dispose()
        {
            try { Directory.Delete(_folder, true); } catch (Exception) { }
        }

        // Imports a two-row tracking file through the batch provider into a job database.
        BasicDataLayer ImportTrackingFile()
        {
            Directory.CreateDirectory(_folder);
            BasicDataLayer db = new BasicDataLayer(_events, _container, _logger);
            db.OpenConnection(Path.Combine(_folder, "job.sdf"));
            db.SetJob(new JobData() { JobName = "small batch" });

            var settings = new LargeBatchDataProviderAdditionalSettings() { DataBase = db };
            var provider = new BatchProvider();
            string[][] file = { new[] { "794600000001", "PO-1" }, new[] { "794600000002", "PO-2" } };
            for (int i = 0; i < file.Length; i++)
            {
                var info = new BatchInformation(_events, _container, _logger, null)
                {
                    InputObject = new BatchTrackRequest() { TrackingNumber = file[i][0], AccountNumber = "510087000" },
                    RowIndex = i + 1,
                    AdditionalSettings = settings,
                };
                info.DataSourceImportValues.Add(new BatchImportedValue() { Description = "File⇒Tracking", Value = file[i][0] });
                info.DataSourceImportValues.Add(new BatchImportedValue() { Description = "File⇒Reference", Value = file[i][1] });
                var reply = provider.ProcessItem(info);
                Assert.False(reply.Error, reply.Message);
            }
            return db;
        }

        [Fact]
        public void ImportedFileExportsToCsvWithItsOriginalColumnsFirst()
        {
            BasicDataLayer db = ImportTrackingFile();
            Assert.Equal(2, db.RecordCount());
            Assert.Equal(2, db.RecordUntracked());

            string csv = Path.Combine(_folder, "out.csv");
            db.Export(true, csv, "", ExportType.CSV);
            db.Dispose();

            string[] lines = File.ReadAllLines(csv);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("\"Tracking\",\"Reference\",", lines[0]);
            Assert.StartsWith("\"794600000001\",\"PO-1\",", lines[1]);
            Assert.StartsWith("\"794600000002\",\"PO-2\",", lines[2]);
            Assert.Equal(lines[0].Split(',').Length, lines[1].Split(',').Length);
        }

        [Fact]
        public void ExcelExportWritesHeaderAndOneRowPerRecord()
        {
            BasicDataLayer db = ImportTrackingFile();
            string xlsx = Path.Combine(_folder, "out.xlsx");
            db.Export(true, xlsx, "", ExportType.Excel);
            db.Dispose();

            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(xlsx, false))
            {
                Row[] rows = doc.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<Row>().ToArray();
                Assert.Equal(3, rows.Length);
                Assert.Equal("Tracking", rows[0].Elements<Cell>().First().InnerText);
                Assert.Equal("794600000002", rows[2].Elements<Cell>().First().InnerText);
            }
        }

        [Fact]
        public void ResetClearsAJobsTrackedResults()
        {
            BasicDataLayer db = ImportTrackingFile();
            string path = Path.Combine(_folder, "job.sdf");
            db.Dispose();
            using (var connection = new System.Data.SqlServerCe.SqlCeConnection("Data Source=" + path))
            {
                connection.Open();
                new System.Data.SqlServerCe.SqlCeCommand("UPDATE [TrackingData] SET [Tracked]=1", connection).ExecuteNonQuery();
            }
            // What the module and the shell register for the job the Reset button resolves.
            _container.RegisterInstance<IEventAggregator>(_events);
            _container.RegisterInstance<ILogger>(_logger);
            _container.RegisterInstance<PriraVik.Client.Infrastructure.IApplicationCommands>(null);
            _container.RegisterInstance<PriraVik.Client.Infrastructure.Services.ICurrentSender>(null);
            _container.RegisterInstance<IIntegrationWizardEngine>(null);
            _container.RegisterType<PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions, PriraVik.Client.Infrastructure.Services.UserSecurityPermissions>();
            _container.RegisterType<IDataLayer, BasicDataLayer>();
            _container.RegisterType<IDatabaseService, LargeBatchService>();

            new SelfContainedLargeJob(_container).Reset(path);

            db = new BasicDataLayer(_events, _container, _logger);
            db.OpenConnection(path);
            Assert.Equal(2, db.RecordUntracked());
            db.Dispose();
        }

        [Fact]
        public void AnImportedAddressCheckRowIsSentWithItsImportedPostalCode()
        {
            Directory.CreateDirectory(_folder);
            BasicDataLayer db = new BasicDataLayer(_events, _container, _logger);
            db.OpenConnection(Path.Combine(_folder, "job.sdf"));
            var job = new JobData() { JobName = "addresses" };
            job.SetBatchType("bAV20180219");
            db.SetJob(job);
            var row = new BatchAddressItem { Address1 = "10 Main St", City = "Collierville", State = "TN", PostalCode = "38017", Country = "US" };
            var info = new BatchInformation(_events, _container, _logger, null) { InputObject = row, RowIndex = 1, AdditionalSettings = new LargeBatchDataProviderAdditionalSettings() { DataBase = db } };
            Assert.False(new BatchProvider().ProcessItem(info).Error);

            // The rows the address-check run sends to the carrier.
            BatchAVReply sent = db.GetAV().Single();
            db.Dispose();
            Assert.Equal("38017", sent.PostalCode);
            Assert.Equal("10 Main St", sent.Address1);
        }

        [Fact]
        public void ATrackingBatchWithSpodOnKeepsSpodAfterItsTypeIsSet()
        {
            Directory.CreateDirectory(_folder);
            BasicDataLayer db = new BasicDataLayer(_events, _container, _logger);
            db.OpenConnection(Path.Combine(_folder, "job.sdf"));
            // As CreateLargeBatch makes the job of the "Track and SPOD download" batch.
            var data = new JobData() { JobName = "track", SPOD = true, SPODPath = _folder };
            data.SetBatchType("TRACKING_BATCH-9FE4-360163C3B46D");
            db.SetJob(data);
            JobData job = db.GetJobData();
            db.Dispose();
            Assert.True(job.SPOD);
        }

        sealed class NoBatches : IGetBatches
        {
            public List<BatchItem> LoadBatches() { return new List<BatchItem>(); }
            public BatchItem GetBatch(int id) { return null; }
            public Type BatchInputObjectType(string batchUniqueID) { return null; }
        }

        sealed class PickFolder : PriraVik.Client.Infrastructure.Services.IOpenFolderDialogService, PriraVik.Desktop.LargeBatch.Views.ILargeBatch_TaaSJobConfiguration_PopupView
        {
            public string Folder;
            public PriraVik.Client.Infrastructure.IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
            public void GetSelectedFolder(ref PriraVik.Client.Infrastructure.Services.OpenFolder ofd) { ofd.SelectedFolder = Folder; ofd.FolderSelected = true; }
        }

        [Fact]
        public void TaaSJobSetupTakesTheExportFolderForTheSettingsItsButtonPasses()
        {
            Directory.CreateDirectory(_folder);
            var dialog = new PickFolder { Folder = _folder };
            _container.RegisterInstance<IGetBatches>(new NoBatches());
            _container.RegisterInstance<PriraVik.Client.Infrastructure.Services.IOpenFolderDialogService>(dialog);
            var popup = new PriraVik.Desktop.LargeBatch.ViewModels.LargeBatch_TaaSJobConfiguration_PopupViewModel(dialog, _events, _container, _logger, null);

            popup.SelectDirectoryCommand.Execute(popup.ExportFile);

            Assert.Equal(_folder, popup.ExportFile.Directory);
        }
    }
}
