using System;
using System.Collections.Generic;
using ConsoleTester;
using ConsoleTester.AutoRegisterJobs;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Models;
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using Unity;
using Xunit;

namespace Tests.Batch
{
    public class ConsoleTesterFlagTests
    {
        class RecordingExecuter : IExecuteJob
        {
            public List<int> Ran = new List<int>();
            public bool RunGetValues(int id) { Ran.Add(id); return true; }
            public bool RunJobGetValues(int id) => RunGetValues(id);
            public List<Type> GetJobs() => throw new NotSupportedException();
            public void PrintJobs() => throw new NotSupportedException();
            public ServiceJob JobSettings(int DatabaseID) => throw new NotSupportedException();
            public List<ItemValue> JobSettingsItems(string jobUniqueID) => throw new NotSupportedException();
            public Type JobInterfaceType => throw new NotSupportedException();
            public string JobInterfaceTypeName => throw new NotSupportedException();
            public void RunJob(int id) => throw new NotSupportedException();
            public void PrintJobsAndRun() => throw new NotSupportedException();
            public void RunAllManualJobs() => throw new NotSupportedException();
        }

        [Fact]
        public void RunJobByID_RunsEveryGivenIdInAnyFlagForm_AndSkipsNonNumbers()
        {
            var c = new UnityContainer();
            var executer = new RecordingExecuter();
            c.RegisterInstance<IExecuteJob>(executer);
            c.RegisterType<ITaasLogger, TaasLogger>();

            new RunIndividualJob(c).RunJob(new[] { "/RunJobByID", "5", "/Sleep", "1", "--runjobbyid", "7", "/RUNJOBBYID", "x", "/RunJobByID" });

            Assert.Equal(new List<int> { 5, 7 }, executer.Ran);
        }
    }
}
