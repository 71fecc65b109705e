using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.LargeBatch.Events;
using PriraVik.Desktop.LargeBatch.Services;
using Unity;
using Xunit;

namespace Tests.LargeBatch
{
    /// <summary>
    /// The Large Batch screen rebinds its running-job counts on JobListChangeEvent: the running
    /// job list announces each job it adds and each finished job it drops.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class JobListChangeTests
    {
        [Fact]
        public void AStartedAndAFinishedJobAreAnnouncedToTheScreen()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterInstance<ICurrentSender>(null);
            c.RegisterInstance<IIntegrationWizardEngine>(null);
            c.RegisterInstance<PriraVik.Client.Infrastructure.DataProviders.ISettingsProvider>(null);
            // As the module registers them.
            c.RegisterType<IDataLayer, BasicDataLayer>();
            c.RegisterType<IDatabaseService, LargeBatchService>();
            c.RegisterType<ISelfContainedJob, SelfContainedLargeJob>();

            var changes = new List<JobListChangePayload>();
            events.GetEvent<JobListChangeEvent>().Subscribe(p => changes.Add(p), true);
            string folder = Path.Combine(Path.GetTempPath(), "PriraVikJobListChange", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string database = Path.Combine(folder, "job.sdf");

            // The screen's restart of a job: listed first, then given its database.
            var running = c.Resolve<RunningJobs>();
            ISelfContainedJob job = c.Resolve<ISelfContainedJob>();
            running.AddJob(job);
            job.SetDatabase(database);
            running.StopJob(database);
            events.GetEvent<LargeBatchCanceledOrCompletedEvent>().Publish(new LargeBatchCanceledPayload { DatabasePath = database });

            Assert.Equal(new[] { 1, 1, 0 }, changes.ConvertAll(p => p.NumberOfJobs));
            Assert.Equal("job.sdf" + Environment.NewLine, changes[1].JobDatabases);
            Assert.Equal("", changes[2].JobDatabases);
        }
    }
}
