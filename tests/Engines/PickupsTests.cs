using System;
using System.Linq;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Transaction.WebServices.Pickups;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class PickupsTests
    {
        [Fact]
        public void APickupRequestIsConvertedForTheCarrierAndAFailedCallComesBackAsAnErrorReply()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.Request);
            var ready = DateTime.Today.AddDays(1).AddHours(9);
            var request = new CreatePickupRequest { PackageCount = 3, CarrierCode = CarrierCodeType.FDXE, CarrierCodeSpecified = true, Remarks = "Dock 4" };
            request.OriginDetail = new PickupOriginDetail { ReadyTimestamp = ready, ReadyTimestampSpecified = true };
            request.TotalWeight.Value = 12.5m;
            request.TotalWeight.Units = WeightUnits.LB;

            CreatePickupReply reply = new PriraVik.Transaction.WebServices.Pickups.Pickups().CreatePickup(request, host.Container, host.Logger, host.Events, null);

            Assert.True(reply.Error);
            Assert.Contains(reply.Notifications, n => n.Message.StartsWith("stopped at the logged request"));
            string sent = host.LoggedText(TransacationType.Request);
            Assert.Contains("3", host.Sent(TransacationType.Request, "PackageCount"));
            Assert.Contains("FDXE", host.Sent(TransacationType.Request, "CarrierCode"));
            Assert.Contains(ready.ToString("yyyy-MM-dd") + "T09:00:00", host.Sent(TransacationType.Request, "ReadyTimestamp"));
            Assert.Contains("LB", host.Sent(TransacationType.Request, "Units"));
            Assert.Contains("Dock 4", host.Sent(TransacationType.Request, "Remarks"));
        }
    }
}
