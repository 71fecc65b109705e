using System;
using PriraVik.BusinessObjects.Tracking;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    public class TrackingTests
    {
        [Fact]
        public void ATrackReplyIsExportedWithItsDatesAndReferences()
        {
            var reply = new TrackReply { TrackingNumber = "123", ServiceType = "Ground-U.S." };
            reply.ShipDate = new DateTime(2006, 5, 1);
            reply.ActualDeliveryDate = new DateTime(2015, 3, 5);
            reply.Weight.Amount = 2.5m;
            reply.References.ShipmentIdentifiers.Add(new TrackRefenece { Type = ReturnedTrackingIdenfitiers.INVOICE, Value = " INV1 " });
            reply.References.ShipmentIdentifiers.Add(new TrackRefenece { Type = ReturnedTrackingIdenfitiers.INVOICE, Value = "INV2" });

            string text = reply.FormattedString;

            Assert.Contains("Service: Ground\n", text);
            Assert.DoesNotContain("Ship Date", text);
            Assert.Contains("Actual Delivery Date: 03.05.2015\n", text);
            Assert.Contains("Weight: 2.50 kg.\n", text);
            Assert.Contains("Signatue Page Available: No\n", text);
            Assert.Equal("INV1", reply.References.INVOICE);
            Assert.Equal("", reply.References.PURCHASE_ORDER);
        }

        [Fact]
        public void AnAlertGoesToTheFilledSlotsAndItsCopyIsSeparate()
        {
            var alert = new TrackingNotification();
            alert.AdditionalEmails.Add(new EmailAddress { Address = "extra@example.com" });
            alert.Recipient.Address = "to@example.com";
            alert.Broker.Address = "broker@example.com";

            Assert.Equal(new[] { "extra@example.com", "to@example.com", "broker@example.com" }, alert.AllEmails.ConvertAll(e => e.Address).ToArray());

            var copy = (TrackingNotification)alert.Clone();
            copy.Recipient.Address = "changed@example.com";
            Assert.Equal("to@example.com", alert.Recipient.Address);
            Assert.Equal(EMailNotificationRecipientType.BROKER, copy.Broker.RecipientType);
        }
    }
}
