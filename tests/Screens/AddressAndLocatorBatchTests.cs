using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Locator;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.AddressVerification;
using PriraVik.Desktop.AddressVerification.Batch.Models;
using PriraVik.Desktop.Locator.Models;
using Unity;
using Xunit;

namespace PriraVik.Tests.Screens
{
    public class AddressAndLocatorBatchTests
    {
        /// <summary>A transaction store that hands out the one provider a test gives it.</summary>
        private sealed class OneProviderStore : ITransactionStore
        {
            private readonly object _provider;
            public OneProviderStore(object provider) { _provider = provider; }
            public List<TransactionStoreItem> TransactionTypes { get; } = new List<TransactionStoreItem>();
            public List<TransactionStoreMapping> TransactionMappedTypes { get; } = new List<TransactionStoreMapping>();
            public List<TransactionStoreMapping> MappedTransactions { get; set; }
            public List<TransactionStoreMapping> GloablStoreMappings { get; set; }
            public object ResolveTransacationProvider(Type t) { return t.IsInstanceOfType(_provider) ? _provider : null; }
            public object ResolveTransacationProvider(Type t, Sender s) { return ResolveTransacationProvider(t); }
        }

        private sealed class RecordingChecker : ICheckAddress
        {
            public Address Checked;
            public AddressVerificationReply CheckAddress(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, string JobGUID = "")
            {
                Checked = address;
                var reply = new AddressVerificationReply();
                reply.Addresses.Add(new AddressVerificationAddress { address1 = address.Address1.ToUpper(), city = address.City.ToUpper() });
                return reply;
            }
        }

        private sealed class OneLocationFinder : IFindLocations
        {
            public LocatorRequest Asked;
            public LocationReply FindLocations(LocatorRequest LR, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                Asked = LR;
                var reply = new LocationReply();
                reply.Locations.Add(new PriraVik.BusinessObjects.Locator.Location { Name = "Center", Address1 = "9 Depot Rd", City = "Memphis" });
                return reply;
            }
        }

        private static BatchInformation Row(IUnityContainer c, object input)
        {
            return new BatchInformation(new EventAggregator(), c, null, null) { InputObject = input, BatchID = "job-1", RowIndex = 3 };
        }

        [Fact]
        public void TheRegisteredAddressBatchChecksEachRowThroughTheAddressChecker()
        {
            var c = new UnityContainer();
            var service = new IntegrationService();
            c.RegisterInstance<IIntegrationService>(service);
            var checker = new RecordingChecker();
            c.RegisterInstance<ITransactionStore>(new OneProviderStore(checker));

            BatchReg.RegisterBatch(c);
            IntegrationServiceItem item = service.Get(PriraVik.Desktop.AddressVerification.Batch.Models.BatchConstants.AddressChecker_BATCH);
            Assert.Equal(typeof(BatchAddressItem), item.ObjectType);

            IntegrationBatchReply reply = item.BatchProvider.ProcessItem(Row(c, new BatchAddressItem { Address1 = "12 Elm St", City = "Memphis", Country = "US" }));

            Assert.False(reply.Error);
            Assert.Equal("", checker.Checked.Address2);
            var output = Assert.IsType<AddressVerificationReply>(reply.OutputObjects.Single());
            Assert.Equal("12 ELM ST", output.Addresses[0].address1);
        }

        [Fact]
        public void AnAddressRowWithoutACheckerOrOfAnotherTypeFails()
        {
            var c = new UnityContainer();
            c.RegisterInstance<ITransactionStore>(new OneProviderStore(new object()));

            Assert.Contains("module is missing", new BatchProvider().ProcessItem(Row(c, new BatchAddressItem())).Message);
            Assert.True(new BatchProvider().ProcessItem(Row(c, "12 Elm St")).Error);
        }

        [Fact]
        public void TheAddressServiceTurnsAMissingCheckerIntoAnErrorReply()
        {
            var c = new UnityContainer();
            var service = new CheckAddressService(new EventAggregator(), c, null, null, new OneProviderStore(new object()));

            AddressVerificationReply reply = service.CheckAddress(new Address { Address1 = "12 Elm St" });

            Assert.True(reply.Error);
            Assert.Equal("Error checking address.", reply.Notifications[0]);
            Assert.Contains("The address checker module is missing, please verify the module is in the framework.", reply.Notifications);
        }

        [Fact]
        public void TheLocatorBatchSearchesNearEachRowAndEchoesTheRow()
        {
            var c = new UnityContainer();
            var finder = new OneLocationFinder();
            c.RegisterInstance<ITransactionStore>(new OneProviderStore(finder));
            var request = new BatchLocatorRequest { SearchID = "row-7", Address1 = "1 Main St", City = "Memphis", State = "TN", Zip = "38117", CountryCode = "US", MaximumNumberReturned = 5 };

            IntegrationBatchReply reply = new LocatorBatchProvider().ProcessItem(Row(c, request));

            Assert.Equal(LocationSearchType.NEARADDRESS, finder.Asked.SearchType);
            Assert.Equal("row-7", finder.Asked.SearchRowIndex);
            var rows = Assert.IsType<List<LocationResultItem>>(reply.OutputObjects.Single());
            Assert.Equal("Center", rows[0].Name);
            Assert.Equal("1 Main St", rows[0].NearAddress1);
            Assert.Equal("row-7", rows[0].SearchID);
        }
    }
}
