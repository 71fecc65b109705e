using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Transaction.WebServices.AddressVerification;
using PriraVik.Transaction.WebServices.AddressVerification.WebServicesAddressChecker;
using Unity;
using Xunit;
using Address = PriraVik.BusinessObjects.Address;

namespace PriraVik.Tests.Engines
{
    public class AddressCheckerTests
    {
        [Fact]
        public void TheAddressRequestCarriesTheAccountAndTheNonBlankStreetLinesAndAPlugInCanCancelIt()
        {
            var host = new EngineHost();
            AddressValidationRequest sent = null;
            host.Container.Resolve<ITransactionProcessingService>().beforeSendTransaction += e =>
            {
                sent = (AddressValidationRequest)e.Transaction;
                e.RequestCancel = true;
            };
            var address = new Address { Company = "  Acme Co  ", Address1 = "", Address2 = "12 Elm St", City = "Memphis", State = "TN", PostalCode = "38117", Country = "US", Residential = false };

            AddressVerificationReply reply = new CheckAddresses().CheckAddress(address, AddressVerificationMatchType.Exact, AddressVerificationMatchType.Exact, host.Container, host.Logger, host.Events);

            Assert.True(reply.Error);
            Assert.Contains("User Canceled", reply.Notifications);
            var toValidate = sent.AddressesToValidate.Single();
            Assert.Equal(new[] { "12 Elm St" }, toValidate.Address.StreetLines);
            Assert.Equal("Acme Co", toValidate.Contact.CompanyName);
            Assert.True(toValidate.Address.ResidentialSpecified);
            Assert.Equal("FSMSClient", toValidate.ClientReferenceId);
            Assert.Equal("510087000", sent.ClientDetail.AccountNumber);
            Assert.Equal("118000001", sent.ClientDetail.MeterNumber);
            Assert.Equal("userkey", sent.WebAuthenticationDetail.UserCredential.Key);
            Assert.Equal("US", sent.ClientDetail.Localization.LocaleCode);
        }
    }
}
