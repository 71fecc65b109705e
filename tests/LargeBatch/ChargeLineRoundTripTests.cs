using System;
using System.Data.SqlServerCe;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Services;
using Unity;
using Xunit;

namespace Tests.LargeBatch
{
    public class ChargeLineRoundTripTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "largebatch104_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(_folder, true); } catch (Exception) { }
        }

        /// <summary>
        /// A rated row is stored in the job database with its charges as one line; the export
        /// reads the row back and each surcharge keeps its own amount.
        /// </summary>
        [Fact]
        public void AStoredRatedRowReadsBackEachSurchargeAsWritten()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "job.sdf");
            BasicDataLayer db = new BasicDataLayer(new EventAggregator(), new UnityContainer(), new EnterpriseLibraryLoggerAdapter());
            db.OpenConnection(path);
            var job = new JobData() { JobName = "rates" };
            job.SetBatchType(BatchConstants.RATE_SHIPMENTS);
            db.SetJob(job);
            var rate = new RateRequest() { Rated = true, Index = 1 };
            rate.NetCharge.SURCHARGE_HOLD_AT_LOCATION = 3.25M;
            rate.NetCharge.SURCHARGE_SundayDelivery = 4.50M;
            db.InsertRateItem(rate);
            db.Dispose();

            var read = new RateRequest();
            using (var connection = new SqlCeConnection("Data Source=" + path))
            {
                connection.Open();
                using (SqlCeDataReader reader = new SqlCeCommand("SELECT * FROM [RateData] ORDER BY [ImportIndex]", connection).ExecuteReader())
                {
                    Assert.True(reader.Read());
                    read.ParseRow(reader);
                }
            }

            Assert.Equal(3.25M, read.NetCharge.SURCHARGE_HOLD_AT_LOCATION);
            Assert.Equal(4.50M, read.NetCharge.SURCHARGE_SundayDelivery);
        }
    }
}
