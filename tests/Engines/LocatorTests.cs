using PriraVik.BusinessObjects.Locator;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Transaction.WebServices.Locator;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class LocatorTests
    {
        [Fact]
        public void ALocationSearchAsksForTheFiltersAndTheDefaultRadiusAndAFailedCallComesBackAsAnError()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.Request);
            var request = new LocatorRequest { SearchType = LocationSearchType.ByAddress, Address1 = "1 Main St", City = "[Select City]", State = "TN", Zip = "38117", CountryCode = "US", DropBoxLocation = true, SaturdayService = true, Radius = null, MaximumNumberReturned = 5 };

            LocationReply reply = new FindLocation().FindLocations(request, host.Container, host.Logger, host.Events, null);

            Assert.True(reply.Error);
            Assert.StartsWith("Web Service Error: stopped at the logged request", reply.Messages);
            string sent = host.LoggedText(TransacationType.Request);
            Assert.Contains("DROP_BOX", host.Sent(TransacationType.Request, "RequiredLocationAttributes"));
            Assert.Contains("SATURDAY_DROPOFFS", host.Sent(TransacationType.Request, "RequiredLocationAttributes"));
            Assert.Contains("50", host.Sent(TransacationType.Request, "Value"));
            Assert.Contains("MI", host.Sent(TransacationType.Request, "Units"));
            Assert.Contains("ADDRESS", host.Sent(TransacationType.Request, "LocationsSearchCriterion"));
            Assert.DoesNotContain("[Select", sent);
        }
    }
}
