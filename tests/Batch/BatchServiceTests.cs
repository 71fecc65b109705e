using System.Linq;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Shipping;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Tests.Batch
{
    public class BatchServiceTests
    {
        /// <summary>
        /// The batch service the shell registers lists the batches the shipping module registers:
        /// batch imports as imports, batch exports as exports, single integrations not at all.
        /// </summary>
        [Fact]
        public void BatchServiceListsTheRegisteredBatchesByDirection()
        {
            var c = new UnityContainer();
            c.RegisterType<IIntegrationService, IntegrationService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IBatchService, IntegrationBatchService>();
            RegisterIntegrationBatch.Register(c);

            var items = c.Resolve<IBatchService>().BatchItems;

            Assert.Contains(items, k => k.Description == "Shipping Delete" && k.ProcessType == BatchProcessType.Import && k.UniqueID == "ShpDlt_06302016_NZ");
            Assert.Contains(items, k => k.Description == "Shipping / Return Export" && k.ProcessType == BatchProcessType.Export);
            Assert.DoesNotContain(items, k => k.UniqueID == "7F4764B2-A00D-4166-B52-HazMat");
            Assert.Equal(c.Resolve<IIntegrationService>().IntegrationItems.Count(k => k.ProcessType == IntegrationProcessType.Batch), items.Count);
        }
    }
}
