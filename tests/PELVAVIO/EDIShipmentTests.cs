using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Tests.Infrastructure;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 089's EDI job (EDIShipment through the module's IEDIProvider), on shipments the job meets.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class EDIShipmentTests
    {
        public EDIShipmentTests(SettingsFolderFixture folder) { }

        [Fact]
        public void ShipmentWithoutPickupOrDeliveryAddressGetsItsRecords()
        {
            Shipment s = PELVAVIOEDITests.Shipment();
            s.Pickup = null;
            s.Delivery = null;

            string edi = PELVAVIOEDITests.Modules().Resolve<IEDIProvider>().GenerateEDI(s);

            Assert.Contains("2 HAUPTSTR", edi);
        }

        [Fact]
        public void QuoteInACompanyNameStaysInsideItsAsnColumn()
        {
            Shipment s = PELVAVIOEDITests.Shipment();
            s.Receiver.CompanyName = "Receiver \"Nord\" GmbH";
            s.Receiver.ContactName = "Ana Cruz";
            s.Receiver.EmailAddress = "ana@example.com";
            s.SpecialServices.EmailAlerts.Recipient = true;
            s.Reference = s.GoodDescription = s.DeliveryInstructions = "";
            IUnityContainer c = PELVAVIOEDITests.Modules();
            c.RegisterInstance(Stand<ISettingsProvider>.Of());
            IEDIProvider edi = c.Resolve<IEDIProvider>();

            edi.GenerateEDI(s);

            Assert.Contains(",\"Receiver \"\"Nord\"\" GmbH\",", edi.ASNText);
        }
    }
}
