using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.Events;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Pickups.Models;
using PriraVik.Desktop.Pickups.Services;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using PickupModel = PriraVik.BusinessObjects.Pickup.Models.Pickup;

namespace Tests.Pickups
{
    public class PickupsBatchImportTests
    {
        class Engine : IPickup
        {
            public CreatePickupRequest Received;
            public CreatePickupReply Reply;
            public CreatePickupReply CreatePickup(CreatePickupRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
            {
                Received = request;
                return Reply;
            }
            public CancelPickupReply CancelPickup(CancelPickupRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID) { throw new NotSupportedException(); }
            public PickupAvailabilityReply AvailabilityRequest(PickupAvailabilityRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "") { throw new NotSupportedException(); }
        }

        class Store : ITransactionStore
        {
            public object Provider;
            public List<TransactionStoreItem> TransactionTypes { get; } = new List<TransactionStoreItem>();
            public List<TransactionStoreMapping> TransactionMappedTypes { get; } = new List<TransactionStoreMapping>();
            public List<TransactionStoreMapping> MappedTransactions { get; set; }
            public List<TransactionStoreMapping> GloablStoreMappings { get; set; }
            public object ResolveTransacationProvider(Type t) { return Provider; }
            public object ResolveTransacationProvider(Type t, Sender s) { return Provider; }
        }

        static (IntegrationBatchReply reply, SaveBatchPickupPayload saved) Run(object engine, PickupModel pickup)
        {
            // A booked row is stored under the user and the sender's web services account.
            var container = new PriraVik.Tests.Engines.EngineHost().Container;
            container.RegisterInstance(Stand<IUser>.Of());
            container.RegisterInstance(Stand<IPickupProvider>.Of());
            container.RegisterInstance<ITransactionStore>(new Store { Provider = engine });
            var events = new EventAggregator();
            SaveBatchPickupPayload saved = null;
            events.GetEvent<SaveBatchPickupEvent>().Subscribe(p => saved = p, ThreadOption.PublisherThread, true);
            var info = new BatchInformation(events, container, null, null)
            {
                InputObject = pickup, RowIndex = 3, BatchID = "B1", WebServiceSettings = new WSSettings()
            };
            return (new PickupsBatchProvider().ProcessItem(info), saved);
        }

        static PickupModel Row()
        {
            return new PickupModel { CompanyName = "Acme", Street1 = "1 Main", City = "Town", PostalCode = "12345", CountryCode = "US", PackageCount = 2, CarrierCode = CarrierCodeType.FDXG };
        }

        [Fact]
        public void ImportedRow_IsSentAsCreatePickup_AndConfirmedPickupIsHandedToTheDatabase()
        {
            var engine = new Engine { Reply = new CreatePickupReply { PickupConfirmationNumber = "C7", Location = "NQA" } };
            var (reply, saved) = Run(engine, Row());

            Assert.False(reply.Error);
            Assert.Equal(3, reply.RowIndex);
            Assert.Equal(new[] { "1 Main" }, engine.Received.OriginDetail.PickupLocation.Address.StreetLines);
            Assert.Equal("Acme", engine.Received.OriginDetail.PickupLocation.Contact.CompanyName);
            Assert.Equal(CarrierCodeType.FDXG, engine.Received.CarrierCode);
            Assert.Equal(2, engine.Received.PackageCount);
            Assert.Equal("C7", ((PickupComplete)Assert.Single(reply.OutputObjects)).ConfirmationCode);
            Assert.Equal("C7", saved.Pickup.ConfirmationCode);
            Assert.Equal("B1", saved.BatchJobID);
        }

        [Fact]
        public void MissingEngineOrRejectedRow_IsReportedAsBatchError()
        {
            var (missing, savedMissing) = Run(null, Row());
            Assert.True(missing.Error);
            Assert.Contains("pickup", missing.Message);
            Assert.True(savedMissing.Reply.Error);

            var engine = new Engine { Reply = new CreatePickupReply { Error = true, Message = "Bad zip" } };
            var (rejected, _) = Run(engine, Row());
            Assert.True(rejected.Error);
            Assert.Equal("Bad zip", rejected.Message);

            Assert.True(new PickupsBatchProvider().ProcessItem(new BatchInformation(new EventAggregator(), new UnityContainer(), null, null) { InputObject = "x" }).Error);
        }
    }
}
