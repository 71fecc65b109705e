using System;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.Desktop.LargeBatch.Services;
using Unity;
using Xunit;

namespace Tests.LargeBatch
{
    public class LargeBatchRunTests
    {
        /// <summary>
        /// A run that fails, here because the carrier modules are not in the framework, is run
        /// again: the second run fails the same way instead of being refused as still busy.
        /// </summary>
        [Fact]
        public void ALargeBatchRunThatFailedCanBeRunAgain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "largebatch_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var events = new EventAggregator();
            var container = new UnityContainer();
            var logger = new EnterpriseLibraryLoggerAdapter();
            BasicDataLayer db = new BasicDataLayer(events, container, logger);
            db.OpenConnection(Path.Combine(folder, "job.sdf"));
            db.SetJob(new JobData() { JobName = "small batch" });
            var service = new LargeBatchService(events, container, logger, null);
            try
            {
                Exception first = Assert.ThrowsAny<Exception>(() => service.ProcessDatabase(db));
                Exception second = Assert.ThrowsAny<Exception>(() => service.ProcessDatabase(db));

                Assert.Equal(first.Message, second.Message);
            }
            finally
            {
                db.Dispose();
                try { Directory.Delete(folder, true); } catch (Exception) { }
            }
        }
    }
}
