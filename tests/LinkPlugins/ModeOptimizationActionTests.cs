using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ShippingModeOptimization;
using PriraVik.Desktop.Link.ShippingModeOptimization.Actions;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.LinkPlugins
{
    /// <summary>The mode optimization Link action (045) run on a shipment before it is created.</summary>
    public class ModeOptimizationActionTests
    {
        [Fact]
        public void AnOptimizationWithNoRateEngineLeavesTheShipmentAsItWasAndWritesTheError()
        {
            var c = new UnityContainer();
            c.RegisterInstance<ICurrentSender>(new CurrentSenderService());
            var action = new ModeOptimizationAction(new EventAggregator(), c, Stand<ILogger>.Of(), null);
            var shipment = new Shipment { Service = ServiceType.Ground };
            shipment.Recipient.Country = "US";
            shipment.Sender = null;
            shipment.Payment.PaymentType = PaymentTypes.ThirdParty;
            shipment.IntegrationExtendedInformation.Key25 = "2";
            // No ship manager rate engine is loaded in the program.
            var settings = new ModeOptimizationSettings { DisplayWaitDialog = false, OptimizeType = OptimizationType.NumberOfDays, RatingEngine = RateEngineToUse.FSMS };
            settings.Services.Add(new ServiceItem(ServiceType.NONE, true));
            var values = new Dictionary<string, object> { { "EventID", "Shipping_BEFORE_CREATE_SHIPMENT_20150313" }, { "Object", shipment } };

            action.ApplyAction(ref values, settings);

            Assert.Equal(PaymentTypes.ThirdParty, shipment.Payment.PaymentType);
            Assert.Equal(ServiceType.Ground, shipment.Service);
            Assert.Null(shipment.Sender);
            Assert.Empty(shipment.Packages);
            Assert.StartsWith("Error:", shipment.IntegrationExtendedInformation.Key1);
        }
    }
}
