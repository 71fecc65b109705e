using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.ShipmentValidation.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;

namespace PriraVik.Tests.PELVAVIOShipmentValidation
{
    /// <summary>138's shipment validation against the account's allowed services.</summary>
    public class ShipmentValidationTests
    {
        [Fact]
        public void AShipmentWhoseServiceIsNotAllowedIsRefused()
        {
            IUnityContainer c = new UnityContainer();
            c.RegisterInstance(Stand<IValidationOff>.Of(m => true));
            c.RegisterInstance(Stand<IIntegrationHelper>.Of(m => ((System.Reflection.MethodInfo)m.MethodBase).ReturnType == typeof(bool) ? (object)true : null));
            c.RegisterInstance(Stand<ITNTShippingProvider>.Of());
            c.RegisterInstance(Stand<ITNTShipmentProcessLogging>.Of());
            var allowed = new PELVAVIOServiceOfferings();
            allowed.ServiceType.ProductCode = "15N";
            var services = Stand<IAllowedServiceTypes>.Of(m => new List<PELVAVIOServiceOfferings> { allowed });
            var validation = new ShipmentValidation(c, Stand<ILogger>.Of(), Stand<ISettingFileProvider>.Of(), new EventAggregator(),
                services, Stand<ILocationProvider>.Of(), Stand<IEUCountries>.Of());
            var shipment = new Shipment();
            shipment.Service.ProductCode = "48N";

            var response = validation.Validate(shipment);

            Assert.Contains(response.Messages, m => m.Message.Contains("48N is not in list of allowed services"));
        }
    }
}
