using System;
using System.Linq;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Xunit;

namespace PriraVik.Tests.Engines
{
    /// <summary>
    /// 038's create pickup for a freight pickup: the request it builds and the booked reply it maps.
    /// </summary>
    public class PickupsFreightTests
    {
        [Fact]
        public void ALineItemsCodAmountIsSent()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.Request);
            var item = new FreightPickupLineItem { Description = "Pallets", SpecialServicesRequested = new ShipmentSpecialServicesRequested { SpecialServiceTypes = new ShipmentSpecialServiceType[0], FlatbedTrailerDetail = new FlatbedTrailerOption[0], SpecialEquipmentDetail = new SpecialEquipmentLineItem[0] } };
            item.SpecialServicesRequested.CodDetail = new CodDetail { FinancialInstitutionContactAndAddress = new ContactAndAddress(), CodCollectionAmount = new Money { Amount = 125.50m, Currency = CurrencyOptions.USD } };

            var request = new CreatePickupRequest { PackageCount = 1, CarrierCode = CarrierCodeType.FXFR, CarrierCodeSpecified = true };
            request.OriginDetail = new PickupOriginDetail { ReadyTimestamp = DateTime.Today.AddDays(1).AddHours(9), ReadyTimestampSpecified = true };
            request.FreightPickupDetail = new FreightPickupDetail { AlternateBilling = null, LineItems = new[] { item } };

            CreatePickupReply reply = new PriraVik.Transaction.WebServices.Pickups.Pickups().CreatePickup(request, host.Container, host.Logger, host.Events, null);

            Assert.True(reply.Notifications.Any(n => n.Message.StartsWith("stopped at the logged request")), string.Join("; ", reply.Notifications.Select(n => n.Message)));
            Assert.Contains("125.50", host.Sent(TransacationType.Request, "Amount"));
        }

        [Fact]
        public void ABookedFreightPickupWithoutTheOptionalPartsKeepsItsConfirmation()
        {
            // The carrier leaves out the destination's address, both distances, the origin's street
            // lines and the total weight.
            string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<CreatePickupReply xmlns=\"http://priravik.com/ws/pickup/v11\"><Notifications><Severity>SUCCESS</Severity><Message>ok</Message></Notifications>" +
                "<PickupConfirmationNumber>7788</PickupConfirmationNumber><CompletedFreightPickupDetail>" +
                "<LineItems><Destination><ContactAndAddress><Contact><PersonName>Dock</PersonName></Contact></ContactAndAddress><GatewayLocationId>HOU</GatewayLocationId></Destination><SequenceNumber>1</SequenceNumber></LineItems>" +
                "<Origin><ContactAndAddress><Address><City>Memphis</City></Address></ContactAndAddress></Origin>" +
                "<Status>SCHEDULED</Status><TotalPieces>4</TotalPieces></CompletedFreightPickupDetail>" +
                "<HighestSeverity>SUCCESS</HighestSeverity></CreatePickupReply></s:Body></s:Envelope>";
            // The machine's proxy is a loopback host that answers the tunnelled call itself.
            using (var proxy = new LoopbackHttps(proxy: true, reply: r => new[] { "200 OK", "text/xml; charset=utf-8", soap }))
            {
                var host = new EngineHost(proxyPort: proxy.Port);
                var request = new CreatePickupRequest { PackageCount = 1 };
                request.OriginDetail = new PickupOriginDetail { ReadyTimestamp = DateTime.Today.AddDays(1).AddHours(9), ReadyTimestampSpecified = true };

                CreatePickupReply reply = new PriraVik.Transaction.WebServices.Pickups.Pickups().CreatePickup(request, host.Container, host.Logger, host.Events, WebServiceSettings.GetSettings(host.Container));

                Assert.False(reply.Error, string.Join("; ", reply.Notifications.Select(n => n.Message)));
                Assert.Equal("7788", reply.PickupConfirmationNumber);
                Assert.Equal("HOU", reply.CompletedFreightPickupDetail.LineItems.Single().Destination.GatewayLocationId);
                Assert.Equal("Memphis", reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.City);
                Assert.Equal(4, reply.CompletedFreightPickupDetail.TotalPieces);
            }
        }
    }
}
