using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.TransEdit;
using PriraVik.Desktop.TransEdit.DataProviders;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.TransEdit
{
    /// <summary>
    /// Trans Edit's seed fills the field description table from the field list it ships, once.
    /// </summary>
    public class TransEditSeedTests
    {
        [Fact]
        public void AFieldListThatFailedToLoadIsLoadedAtTheNextStart()
        {
            var recorded = new List<string>();
            int loads = 0;
            var c = new UnityContainer();
            c.RegisterInstance(Stand<IDatabaseUpdateSeedProvider>.Of(m =>
            {
                if (m.MethodName == "SeedExists") return recorded.Contains((string)m.Args[0]);
                if (m.MethodName == "Insert") recorded.Add(((DatabaseUpdateItem)m.Args[0]).SeedName);
                return null;
            }));
            // The first load meets a database that cannot take it.
            c.RegisterInstance(Stand<ITransEditProvider>.Of(m =>
            {
                if (m.MethodName == "Insert" && ++loads == 1) throw new InvalidOperationException("The database file is locked.");
                return null;
            }));

            for (int start = 0; start < 2; start++)
                new SEEDDatabase(Stand<ILogger>.Of(), c, new EventAggregator()).Seed("job");

            Assert.Equal(2, loads);
            Assert.Single(recorded);
        }
    }
}
