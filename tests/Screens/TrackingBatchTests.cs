using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Tracking.Models;
using Unity;
using Xunit;
using TrackRequest = PriraVik.BusinessObjects.Tracking.TrackRequest;

namespace PriraVik.Tests.Screens
{
    public class TrackingBatchTests
    {
        private sealed class Carrier : ITrackShipment, IDownloadSPOD
        {
            public TrackRequest Asked;
            public List<TrackReply> Track(TrackRequest r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                Asked = r;
                return new List<TrackReply> { new TrackReply { TrackingNumber = r.Identifier, ShipDate = new DateTime(2024, 5, 2) } };
            }

            public SPODReply Download(SPODRequest r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                return new SPODReply { TrackingNumber = r.TrackingNumber, Letter = new byte[] { 37, 80, 68, 70 } };
            }
        }

        private sealed class Store : ITransactionStore
        {
            private readonly object _provider;
            public Store(object provider) { _provider = provider; }
            public List<TransactionStoreItem> TransactionTypes { get; } = new List<TransactionStoreItem>();
            public List<TransactionStoreMapping> TransactionMappedTypes { get; } = new List<TransactionStoreMapping>();
            public List<TransactionStoreMapping> MappedTransactions { get; set; }
            public List<TransactionStoreMapping> GloablStoreMappings { get; set; }
            public object ResolveTransacationProvider(Type t) { return t.IsInstanceOfType(_provider) ? _provider : null; }
            public object ResolveTransacationProvider(Type t, Sender s) { return ResolveTransacationProvider(t); }
        }

        private static IntegrationBatchReply Run(Carrier carrier, object row, object settings = null)
        {
            var c = new UnityContainer();
            c.RegisterInstance<ITransactionStore>(new Store(carrier));
            var info = new BatchInformation(new EventAggregator(), c, null, null) { InputObject = row, BatchID = "job-1", RowIndex = 0, AdditionalSettings = settings };
            return new TrackingBatchProvider().ProcessItem(info);
        }

        [Fact]
        public void ASpodRowIsTrackedAndItsSpodSavedInTheRunsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "spod-" + Guid.NewGuid().ToString("N"));
            try
            {
                var reply = Run(new Carrier(), new BatchSPODRequest { TrackingNumber = " 794600000001 ", AccountNumber = "123" }, new BatchAdditionalSettings { SPODDownloadPath = folder });

                Assert.False(reply.Error);
                TrackReply tracked = Assert.IsType<List<TrackReply>>(reply.OutputObjects.Single()).Single();
                string file = Path.Combine(folder, "794600000001.PDF");
                Assert.Equal(file, tracked.SignatureProofOfDelivery.Path);
                Assert.Equal(new byte[] { 37, 80, 68, 70 }, File.ReadAllBytes(file));
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AReferenceRowAsksForTheReferenceWithinItsDestinationAndDays()
        {
            var carrier = new Carrier();
            Run(carrier, new BatchTrackByReferneceRequest { Reference = "PO-77", PostalCode = "38117", CountryCode = "US", DayRange = 10, ShipDate = new DateTime(2024, 5, 1) });

            Assert.Equal("PO-77", carrier.Asked.Identifier);
            Assert.Equal(TrackingTypes.CUSTOMER_REFERENCE, carrier.Asked.IdentifierType);
            Assert.True(carrier.Asked.DestinationAddressSupplied);
            Assert.True(carrier.Asked.ShipDateSupplied);
            Assert.Equal(10, carrier.Asked.DayRange);
        }

        [Fact]
        public void ARowOfAnotherTypeIsRejected()
        {
            var reply = Run(new Carrier(), "794600000001");

            Assert.True(reply.Error);
            Assert.Contains("not supported", reply.Message);
        }
    }
}
