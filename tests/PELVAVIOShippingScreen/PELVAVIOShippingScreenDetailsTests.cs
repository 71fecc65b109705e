using System.Globalization;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.ConfigurationItems;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Services;
using PELVAVIO.Shipping.GUI.TypeConverters;
using PELVAVIO.Shipping.GUI.Views.Converters;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using GUIShipment = PELVAVIO.Shipping.GUI.Models.Shipment;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 052's shipping screen: its form shipment, its converters and the settings it reads.
    /// </summary>
    public class PELVAVIOShippingScreenDetailsTests
    {
        [Fact]
        public void AShipmentWithNoConsignmentNumberIsNotPreAssigned()
        {
            var form = new GUIShipment();
            form.ConsignmentNumber = null;

            var back = (Shipment)new ShipmentTypeConverter().ConvertTo(form, typeof(Shipment));

            Assert.False(back.PreAssignedConsignmentNumber);
        }

        [Fact]
        public void ACopiedShipmentCountsPackagesByQuantity()
        {
            var form = new GUIShipment();
            form.Packages.Add(new GUIPackage { Quantity = 3 });

            GUIShipment copy = form.CloneObject();

            Assert.Equal(3, form.TotalPackages);
            Assert.Equal(3, copy.TotalPackages);
        }

        [Fact]
        public void ADecimalIsConvertedBackToItsText()
        {
            object text = new DecimalConverter().ConvertBack(12.5m, typeof(decimal), null, CultureInfo.InvariantCulture);

            Assert.Equal("12.5", text);
        }

        private static IUnityContainer Settings()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance(Stand<ILogger>.Of());
            c.RegisterInstance(Stand<ISettingsProvider>.Of());
            c.RegisterType<ITNTConfigurationItem, CustomsControlled>("cust_controlled");
            return c;
        }

        [Fact]
        public void AnUnsavedCustomsControlledSettingReadsAsOff()
        {
            var service = new PELVAVIOConfigurationItemService(Settings());

            Assert.False(service.GetValue<bool>(new CustomsControlled().Key));
        }

        [Fact]
        public void WithoutAConsolidationPromptSettingTheUserIsAsked()
        {
            IUnityContainer c = Settings();
            c.RegisterInstance(Stand<IApplicationCommands>.Of());
            c.RegisterInstance(Stand<ITNTShipmentProcessLogging>.Of());
            c.RegisterInstance(Stand<ITNTConfigurationItems>.Of());
            c.RegisterInstance(Stand<ITNTShipmentValidation>.Of());
            c.RegisterInstance(Stand<ITNTShippingProvider>.Of());

            Assert.True(new ShipmentConsolidationService(c).ConsolidationPrompt);
        }
    }
}
