using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.RateValidation.Models;
using PriraVik.Rating.BusinessObjects.Models;
using Xunit;

namespace PriraVik.Tests.Rating
{
    public class RateHealthCheckTests
    {
        private static RateReply Reply(decimal net)
        {
            var r = new RateReply();
            r.Charges.NetCharge.NetCharge = net;
            return r;
        }

        [Fact]
        public void RatingRequestIsBuiltFromTheScreenShipment()
        {
            var lite = new ShipmentLite { ServiceType = ServiceType.SmartPostParcelSelect };
            lite.Sender.Country = "US";
            lite.Sender.Zip = "38017";
            lite.Recipient.Country = "US";
            lite.Recipient.Zip = "10001";
            lite.Packages.Add(new PackageLite { Weight = 3 });
            lite.SmartPost.HubID = "5531 - North";
            lite.ShipmentSpecialServices.COD = true;

            Shipment s = new ShipmentLiteToShipmentConverterModified().ConvertShipmentLiteToShipment(lite, false);

            Assert.Equal(ServiceType.SmartPostParcelSelect, s.Service);
            Assert.Equal("10001", s.Recipient.Zip);
            Assert.Single(s.Packages);
            Assert.Equal(3, s.Packages[0].Weight);
            Assert.Equal("5531", s.SmartPost.HubID);
            Assert.Equal(SmartPostServiceTypes.SmartPostParcelSelect, s.SmartPost.ServiceType);
            Assert.Equal(1500, s.SpecialService.COD.Amount);
        }

        [Fact]
        public void CompareFlagsDifferencesAgainstTheTolerance()
        {
            var within = new BatchResultItem { FSMS = Reply(104m), WebServices = Reply(100m) };
            within.Compare(false, false, 5);
            var beyond = new BatchResultItem { FSMS = Reply(104m), WebServices = Reply(100m) };
            beyond.Compare(false, false, 3);
            var equal = new BatchResultItem { FSMS = Reply(100m), WebServices = Reply(100m) };
            equal.Compare(false, false, 0);

            Assert.Equal(new[] { "Net Charge: valid-diff 4(4.00%)" }, within.Status);
            Assert.Equal(new[] { "Net Charge: difference 4(4.00%)" }, beyond.Status);
            Assert.Empty(equal.Status);
        }

        [Fact]
        public void CompareReportsMissingRepliesAndStopsAtTheFirstError()
        {
            var missing = new BatchResultItem();
            missing.Compare(true, true, 5);
            var failed = new BatchResultItem { FSMS = Reply(1m), WebServices = Reply(2m) };
            failed.FSMS.Error = true;
            failed.WebServices.Error = true;
            failed.Compare(true, true, 5);

            Assert.Equal(new[] { "FSMS Not Rated", "WS Not Rated" }, missing.Status);
            Assert.Single(failed.Status);
        }
    }
}
