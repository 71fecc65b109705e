using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Transaction.WebServices.Subscription;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class SubscriptionTests
    {
        [Fact]
        public void AMeterRequestFirstRegistersTheUserWithCleanedContactDataAndStopsAtAFailedRegistration()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.CoreCallRequest);
            var request = new MeterRequest { AccountNumber = "510087000", Company = "Acme Co", FirstName = " Pat ", LastName = " " };
            request.Billing = new Address { Address1 = " 1 Main St ", Address2 = " ", City = "Memphis", State = "TN", PostalCode = "38117", Country = "US" };
            request.Subscriber = request.Billing;
            request.PhoneNumber.PhoneNumber = "901-555-0142";

            var reply = new Subscribe(host.Events, host.Container, host.Logger, null).CreateMeter(request, new WebServiceSettings(), host.Logger, host.Events);

            Assert.True(reply.Error);
            Assert.Contains("stopped at the logged request", reply.Messages);
            Assert.Equal("", reply.Meter);
            string sent = host.LoggedText(TransacationType.CoreCallRequest);
            Assert.Contains("Pat", host.Sent(TransacationType.CoreCallRequest, "FirstName"));
            Assert.Contains("Shipper", host.Sent(TransacationType.CoreCallRequest, "LastName"));
            Assert.Contains("9015550142", host.Sent(TransacationType.CoreCallRequest, "PhoneNumber"));
            Assert.Contains("1 Main St", host.Sent(TransacationType.CoreCallRequest, "StreetLines"));
            Assert.Contains("NoEmailForClient@shipping-gateway.example", host.Sent(TransacationType.CoreCallRequest, "EMailAddress"));
        }
    }
}
