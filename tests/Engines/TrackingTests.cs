using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Transaction.WebServices.Tracking;
using Xunit;
using Pelv = PriraVik.BusinessObjects.Tracking.PELVAVIO;

namespace PriraVik.Tests.Engines
{
    public class TrackingTests
    {
        [Fact]
        public void ATrackRequestAsksForDetailScansAndAFailedCallIsAnErrorReplyForTheNumber()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.Request);
            var request = new TrackRequest { Identifier = "794837196281", IdentifierType = TrackingTypes.TRACKING_NUMBER_OR_DOORTAG, DetailScans = true };

            List<TrackReply> replies = new TrackShipment().Track(request, host.Container, host.Logger, host.Events, null);

            TrackReply reply = replies.Single();
            Assert.Equal("794837196281", reply.TrackingNumber);
            Assert.Equal("ERR", reply.Status.EventCode);
            Assert.Contains("stopped at the logged request", reply.Message);
            string sent = host.LoggedText(TransacationType.Request);
            Assert.Contains("INCLUDE_DETAILED_SCANS", host.Sent(TransacationType.Request, "ProcessingOptions"));
            Assert.Contains("794837196281", host.Sent(TransacationType.Request, "Value"));
            Assert.Contains("TRACKING_NUMBER_OR_DOORTAG", host.Sent(TransacationType.Request, "Type"));
        }

        [Fact]
        public void APelvavioReferenceWithAngleBracketsIsSentAsText()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.Out);
            var track = new global::PELVAVIO.Tracking.WebServices.PelvavioTrackShipment(host.Container, host.Logger, host.Events);
            track.SetUserName("user");
            track.SetPassword("secret");
            var request = new Pelv.TrackRequest { SearchCriteria = new Pelv.Search { CustomerReferences = new List<string> { "PO <12>" } } };

            track.PelvavioTrack(request, host.Container, host.Logger, host.Events, null);

            Assert.Equal("PO <12>", host.Sent(TransacationType.Out, "CustomerReference").Single());
        }

        [Fact]
        public void AnEmailAlertAsksForEachAddressesEventsAndAFailedCallIsAnErrorReply()
        {
            var host = new EngineHost();
            host.StopAt(TransacationType.Send);
            var alert = new TrackingNotification { TrackingNumber = "794837196281", SenderEmail = "ship@example.test", PersonalMessage = "On its way" };
            alert.Recipient.Address = "buyer@example.test";
            alert.Recipient.DeliveryNotification = true;
            alert.Recipient.ExceptionNotification = true;
            alert.Other1.Address = "quiet@example.test";

            TrackingNotificationReply reply = new EmailNotification().Notify(alert, host.Container, host.Logger, host.Events, null);

            Assert.True(reply.Error);
            Assert.Equal("buyer@example.test", reply.RecipientEmailAddress);
            string sent = host.LoggedText(TransacationType.Send);
            Assert.Contains("buyer@example.test", host.Sent(TransacationType.Send, "EmailAddress"));
            Assert.Contains("ON_EXCEPTION", host.Sent(TransacationType.Send, "Events"));
            Assert.Contains("ON_DELIVERY", host.Sent(TransacationType.Send, "Events"));
            Assert.DoesNotContain("quiet@example.test", sent);
            Assert.DoesNotContain("userpassword", sent);
        }
    }
}
