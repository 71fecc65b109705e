using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;

namespace PriraVik.Tests.Enums
{
    /// <summary>
    /// 052's screens name PELVAVIO states as another version did; the states the first commit's
    /// shipping provider stores are what they meet.
    /// </summary>
    public class PelvavioEnumTests
    {
        [Fact]
        public void ANewShipmentIsConsolidatedIntoTheOneShippedEarlierForItsReceiver()
        {
            // The receiver's shipment of the day, as the shipping provider (147) stores one whose
            // packages all printed.
            var shipped = new Shipment { ConsignmentNumber = "GE123", DatabaseID = 7, Status = ShipmentStatus.Shipped };
            shipped.Sender.AccountNumber = "123456789";
            shipped.Sender.Address1 = "2 Low Rd";
            shipped.Sender.CompanyName = "Home Co";
            shipped.Sender.City = "Leeds";
            shipped.Sender.Country = "GB";
            var next = shipped.CloneObject();
            next.DatabaseID = null;
            next.ConsignmentNumber = "";
            next.Status = ShipmentStatus.Created;

            IUnityContainer c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance(Stand<IApplicationCommands>.Of());
            c.RegisterInstance(Stand<ILogger>.Of());
            c.RegisterInstance(Stand<ITNTShipmentProcessLogging>.Of());
            c.RegisterInstance(Stand<ITNTConfigurationItems>.Of());
            c.RegisterInstance(Stand<ITNTShipmentValidation>.Of(m => new ValidationResponse()));
            c.RegisterInstance(Stand<ITNTShippingProvider>.Of(m => Task.FromResult(new DatabaseMessage<List<Shipment>> { Result = new List<Shipment> { shipped } })));

            // As a batch consolidates (the screen's call asks the user first).
            var found = new ShipmentConsolidationService(c).CheckConsolidationAsync(next, true).GetAwaiter().GetResult();

            Assert.True(found.Item1);
            Assert.Equal("GE123", found.Item2.ConsignmentNumber);
        }
    }
}
