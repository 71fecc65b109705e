using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.WebServices.Labels.WebServicesConversion;
using Xunit;
using WebShip = PriraVik.Shipping.WebServices.Labels.WebShip;

namespace PriraVik.Tests.Engines
{
    public class ShipmentConversionRequestTests
    {
        private static Shipment GroundShipment()
        {
            Shipment s = new Shipment { ID = "T1", Service = ServiceType.Ground, PackageType = PackageTypes.CustomerPackaging, DropOffType = DropOffTypes.RegularPickup };
            s.Sender.AccountNumber = "123456789";
            s.Sender.Country = "US";
            s.Recipient.Country = "US";
            s.Packages.Add(new Package { Weight = 5, WeightType = WeightType.LBS });
            return s;
        }

        [Fact]
        public void FirstOvernightIsTrackedAsExpress()
        {
            Assert.Equal(WebShip.TrackingIdType.EXPRESS, ServiceType.FirstOvernight.ToWebTrackingIdType());
        }

        [Fact]
        public void PercentOfShippingChargesAndSurchargesIsSentOnTheNetCharge()
        {
            Shipment s = GroundShipment();
            s.Packages[0].SpecialServices.HandlingCharges.IsEnabled = true;
            s.Packages[0].SpecialServices.HandlingCharges.ChargeType = HandlingChargeTypes.VariableHandlingChargeBasedOnPercentageOfNetCharge;
            s.Packages[0].SpecialServices.HandlingCharges.Amount = 5;

            WebShip.RequestedShipment request = ShipmentConversion.MapToWebShipment(s, 1, new Sender());

            Assert.Equal(WebShip.RateElementBasisType.NET_CHARGE, request.VariableHandlingChargeDetail.RateElementBasis);
        }

        [Fact]
        public void ShipmentWithoutExpressFreightSettingsStillConverts()
        {
            Shipment s = GroundShipment();
            s.SpecialService.ExpressFreight = null;

            WebShip.RequestedShipment request = ShipmentConversion.MapToWebShipment(s, 1, new Sender());

            Assert.Null(request.ExpressFreightDetail);
        }

        [Fact]
        public void LtlMasterTrackingIdLeavesTheLastPackageNumber()
        {
            Shipment s = GroundShipment();
            s.LTL.IsEnabled = true;
            s.Packages.Add(new Package { Weight = 5, WeightType = WeightType.LBS });
            WebShip.ProcessShipmentReply reply = new WebShip.ProcessShipmentReply
            {
                CompletedShipmentDetail = new WebShip.CompletedShipmentDetail
                {
                    OperationalDetail = new WebShip.ShipmentOperationalDetail(),
                    MasterTrackingId = new WebShip.TrackingId { TrackingNumber = "100" },
                    CompletedPackageDetails = new[]
                    {
                        new WebShip.CompletedPackageDetail { TrackingIds = new[] { new WebShip.TrackingId { TrackingNumber = "101" } }, OperationalDetail = new WebShip.PackageOperationalDetail() },
                        new WebShip.CompletedPackageDetail { TrackingIds = new[] { new WebShip.TrackingId { TrackingNumber = "102" } }, OperationalDetail = new WebShip.PackageOperationalDetail() }
                    }
                }
            };

            ShipmentReply result = ShipmentConversion.MapToShippingReply(ShipmentConversionTests.Engine(), s, false, new WebShip.ProcessShipmentRequest { ClientDetail = new WebShip.ClientDetail() }, reply);

            Assert.Equal("100", result.MasterTrackingNumber.Number);
            Assert.Equal("102", result.Packages[1].TrackingNumber.Number);
        }
    }
}
