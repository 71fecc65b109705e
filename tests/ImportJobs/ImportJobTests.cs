using System.Collections.Generic;
using System.IO;
using ConsoleTester;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using PriraVik.Desktop.Import.TextFile.Models;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.ImportJobs
{
    public class ImportJobTests
    {
        [Fact]
        public void LineByLineLoadSplitsAPipeDelimitedFileOnThePipe()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "Id|Name\r\n1|'Ann Lee'\r\n");
            var import = new DelimitedFileImport { FileName = file, FileSettings = new TextFile { Delimiter = "|" } };
            var rows = new List<object[]>();
            import.RowRead += (s, e) => rows.Add(e.Row.ItemArray);

            import.LoadByLine();
            File.Delete(file);

            Assert.Equal(new object[] { "1", "'Ann Lee'" }, Assert.Single(rows));
        }

        [Fact]
        public void RunJobGetValuesRunsEverySubJob()
        {
            var c = new UnityContainer();
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance(Stand<ITaasLogger>.Of());
            var job = new ServiceJob();
            job.Jobs.Add(new JobSettings { JobID = "A", UniqueID = "1" });
            job.Jobs.Add(new JobSettings { JobID = "B", UniqueID = "2" });
            c.RegisterInstance(Stand<IServiceJobProvider>.Of(m => m.MethodName == "GetServiceJob" ? job
                : m.MethodName == "GetServiceJobList" ? new List<ServiceJob>() : null));
            var ran = new List<string>();
            foreach (string id in new[] { "A", "B" })
                c.RegisterInstance(id, Stand<IToolboxServiceJob>.Of(m =>
                {
                    if (m.MethodName == "Execute") ran.Add(id);
                    return m.MethodName == "get_UniqueID" ? id : null;
                }));

            new ExecuteJob(c).RunJobGetValues(7);

            Assert.Equal(new[] { "A", "B" }, ran);
        }
    }
}
