using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.ServiceAvailability;
using PriraVik.Shipping.ServiceAvailability.Services;
using PriraVik.Transaction.WebServices.AddressVerification;
using Unity;
using Xunit;
using Address = PriraVik.BusinessObjects.Address;

namespace PriraVik.Tests.Engines
{
    /// <summary>
    /// 030's payment types from a rule file, and 036's address check for a sender with no meter.
    /// </summary>
    public class AvailabilityAndAddressTests
    {
        [Fact]
        public void CollectFromAPaymentRuleFileIsOfferedOnlyWithinOneCountry()
        {
            string folder = Path.Combine(Path.GetTempPath(), "availability-address-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            var rules = new GenericServiceOptionTypes<PaymentTypes>();
            rules.Options.Add(new OptionType<PaymentTypes> { Type = PaymentTypes.Sender });
            rules.Options.Add(new OptionType<PaymentTypes> { Type = PaymentTypes.Collect });
            using (var writer = new StreamWriter(folder + AvailableService.PaymentFileEnding + PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.Ground) + ".XML"))
                new XmlSerializer(rules.GetType()).Serialize(writer, rules);

            Func<string, List<PaymentTypes>> payments = destination =>
            {
                var request = new AvailabilityRequest { AlternateSettingsFolder = folder, ServiceType = ServiceType.Ground };
                request.Origin.CountryCode = "US";
                request.Destination.CountryCode = destination;
                return new AvailableService(null, null, null).GetPaymentTypes(request).Select(k => k.Value).ToList();
            };

            Assert.Equal(new List<PaymentTypes> { PaymentTypes.Sender, PaymentTypes.Collect }, payments("US"));
            Assert.Equal(new List<PaymentTypes> { PaymentTypes.Sender }, payments("CA"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ASenderWithoutAWebServicesMeterSendsNoAddressCheck()
        {
            var host = new EngineHost();
            host.Sender.WebServicesMeter = null;
            object sent = null;
            host.Container.Resolve<ITransactionProcessingService>().beforeSendTransaction += e => { sent = e.Transaction; e.RequestCancel = true; };
            var address = new Address { Address1 = "12 Elm St", City = "Memphis", State = "TN", PostalCode = "38117", Country = "US" };

            AddressVerificationReply reply = new CheckAddresses().CheckAddress(address, AddressVerificationMatchType.Exact, AddressVerificationMatchType.Exact, host.Container, host.Logger, host.Events);

            Assert.Null(sent);
            Assert.True(reply.Error);
            Assert.Contains(reply.Notifications, n => n.Contains("not web services enabled"));
        }
    }
}
