using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Rating.WebServices;
using PriraVik.Rating.WebServices.WebRate;
using Xunit;
using Money = PriraVik.Rating.WebServices.WebRate.Money;

namespace PriraVik.Tests.Engines
{
    public class RatingWebServicesTests
    {
        internal static Shipment GroundShipment()
        {
            Shipment s = new Shipment { ID = "T1", Service = ServiceType.Ground, PackageType = PackageTypes.CustomerPackaging };
            s.Sender.AccountNumber = "123456789";
            s.Sender.Address1 = "1 Main St";
            s.Sender.Address2 = "";
            s.Sender.City = "Memphis";
            s.Sender.State = "TN";
            s.Sender.Zip = "38101";
            s.Sender.Country = "US";
            s.Recipient.Address1 = "2 Elm St";
            s.Recipient.Address2 = "";
            s.Recipient.City = "Dallas";
            s.Recipient.State = "TX";
            s.Recipient.Zip = "75201";
            s.Recipient.Country = "US";
            s.Packages.Add(new Package { Weight = 5, WeightType = WeightType.LBS });
            return s;
        }

        [Fact]
        public void RateRequestCarriesAccountServiceAndPackage()
        {
            WebServicesAccount account = new WebServicesAccount { AccountNumber = "123456789", Meter = "998877", UserKey = "key", UserPassword = "pw" };

            RateRequest request = new WebServicesRateRequestBuilder().CreateRateRequest(account, GroundShipment());

            Assert.Equal("998877", request.ClientDetail.MeterNumber);
            Assert.Equal("key", request.WebAuthenticationDetail.UserCredential.Key);
            Assert.Equal("PRIRAVIK_GROUND", request.RequestedShipment.ServiceType);
            Assert.Equal("75201", request.RequestedShipment.Recipient.Address.PostalCode);
            Assert.Equal(5M, request.RequestedShipment.RequestedPackageLineItems[0].Weight.Value);
        }

        [Fact]
        public void RegionalEconomyIsRequestedByItsExactCode()
        {
            Shipment s = GroundShipment();
            s.Service = ServiceType.PriraVikRegionalEconomy;

            RateRequest request = new WebServicesRateRequestBuilder().CreateRateRequest(new WebServicesAccount { AccountNumber = "123456789", Meter = "998877", UserKey = "key", UserPassword = "pw" }, s);

            Assert.Equal("PRIRAVIK_REGIONAL_ECONOMY", request.RequestedShipment.ServiceType);
        }

        /// <summary>A successful reply rating ground with one payor-account rate.</summary>
        private static RateReply GroundReply(string currency, string netFreight, string netCharge, params Tax[] taxes)
        {
            return new RateReply
            {
                HighestSeverity = NotificationSeverityType.SUCCESS,
                Notifications = new Notification[0],
                RateReplyDetails = new[]
                {
                    new RateReplyDetail
                    {
                        ServiceType = "PRIRAVIK_GROUND",
                        RatedShipmentDetails = new[]
                        {
                            new RatedShipmentDetail
                            {
                                ShipmentRateDetail = new ShipmentRateDetail
                                {
                                    RateType = ReturnedRateType.PAYOR_ACCOUNT_PACKAGE,
                                    TotalBaseCharge = new Money { Currency = currency, Amount = "10.00" },
                                    TotalNetFreight = new Money { Currency = currency, Amount = netFreight },
                                    TotalNetPriraVikCharge = new Money { Currency = currency, Amount = netCharge },
                                    Taxes = taxes.Length == 0 ? null : taxes
                                }
                            }
                        }
                    }
                }
            };
        }

        [Fact]
        public void RateReplyGivesOneRatedServiceWithItsCharges()
        {
            List<ShipmentReply> replies = new WebServicesRateReplyParser().ParseWebServiceReply(GroundReply("USD", "11.50", "12.34"), GroundShipment());

            ShipmentReply rated = Assert.Single(replies);
            Assert.False(rated.Error);
            Assert.Equal(ServiceType.Ground, rated.Service);
            Assert.Equal(12.34M, rated.Charges.NetCharge.NetCharge);
            Assert.Equal(10.00M, rated.Charges.NetCharge.BaseCharge);
        }

        [Fact]
        public void TwoGstEntriesAddUpInTheTotalTaxes()
        {
            RateReply reply = GroundReply("CAD", "12.00", "20.00",
                new Tax { TaxType = TaxType.GST, Amount = new Money { Currency = "CAD", Amount = "5.00" } },
                new Tax { TaxType = TaxType.GST, Amount = new Money { Currency = "CAD", Amount = "3.00" } });

            ShipmentReply rated = Assert.Single(new WebServicesRateReplyParser().ParseWebServiceReply(reply, GroundShipment()));

            Assert.Equal(8.00M, rated.Charges.NetCharge.Tax.GoodsAndServicesSalesTax);
            Assert.Equal(8.00M, rated.Charges.NetCharge.Tax.TotalTaxes);
        }

        [Fact]
        public void FailedRateReplyLeadsWithAnErrorEntry()
        {
            RateReply reply = new RateReply
            {
                HighestSeverity = NotificationSeverityType.ERROR,
                Notifications = new[] { new Notification { Severity = NotificationSeverityType.ERROR, Code = "868", Message = "Invalid account" } }
            };

            ShipmentReply error = new WebServicesRateReplyParser().ParseWebServiceReply(reply, GroundShipment()).First();

            Assert.True(error.Error);
            Assert.Contains(error.Messages, m => m.Text.Contains("Invalid account"));
        }
    }
}
