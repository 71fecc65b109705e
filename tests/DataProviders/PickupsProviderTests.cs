using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Pickups.Data.SQLProvider;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.DataProviders
{
    [Collection("Infrastructure settings folder")]
    public class PickupsProviderTests
    {
        internal const string Pickups = "CREATE TABLE \"PickupItems\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME, \"ContactName\" TEXT, \"CompanyName\" TEXT, \"PhoneNumber\" TEXT, \"Street\" TEXT, \"City\" TEXT, \"State\" TEXT, \"PostalCode\" TEXT, \"CountryCode\" TEXT, \"ProcessTime\" DATETIME, \"PackageLocation\" TEXT, \"PickupDate\" TEXT, \"PickupTime\" TEXT, \"PickupID\" TEXT, \"BuildingPart\" TEXT, \"BuildingPartDescription\" TEXT, \"ReadyTimestamp\" TEXT, \"CompanyCloseTime\" TEXT, \"PackageCount\" INTEGER, \"WeightUnits\" TEXT, \"WeightValue\" NUMERIC, \"CarrierCode\" TEXT, \"Remarks\" TEXT, \"ConfirmationCode\" TEXT, \"Location\" TEXT, \"User\" TEXT, \"UserID\" INTEGER, \"GroupID\" INTEGER, \"AccountNumber\" TEXT, \"MeterNumber\" TEXT, \"InjectionIndex\" INTEGER)";
        internal const string BatchErrors = "CREATE TABLE \"PickupBatchErrors\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"InsertDate\" DATETIME, \"BatchID\" TEXT, \"BatchTypeID\" TEXT, \"RecordIndex\" INTEGER, \"Error\" TEXT, \"Company\" TEXT, \"Contact\" TEXT, \"Address1\" TEXT, \"City\" TEXT, \"State\" TEXT, \"Zip\" TEXT, \"Country\" TEXT, \"PickupDate\" TEXT, \"PickupTime\" TEXT, \"Pickup\" TEXT, \"UserID\" INTEGER, \"GroupID\" INTEGER)";

        private readonly SettingsFolderFixture _folder;

        public PickupsProviderTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// Registers the providers as the module does; its write-back queue is stopped again by
        /// the application's exit notification.
        /// </summary>
        private static IUnityContainer Module(out IEventAggregator events)
        {
            var c = new UnityContainer();
            events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();
            return c;
        }

        [Fact]
        public void PickupIsStoredWithItsAccountEncryptedAndReadBackForItsUser()
        {
            string db = LocalDatabase.Create(_folder.Root, Pickups);
            var c = Module(out IEventAggregator events);
            try
            {
                var provider = c.Resolve<IPickupProvider>();
                var item = new PickupWriteBackInformation
                {
                    ID = "P1", ConfirmationCode = "CONF1", Location = "NQAA", AccountNumber = "510087020", MeterNumber = "118542",
                    Company = "Acme", Contact = "Ann", PhoneNumber = "555", Address1 = "1 Main St", City = "Memphis", State = "TN", Zip = "38118",
                    Country = "US", DestinationCountry = "US", DestinationZip = "38117", User = "ann", PickupDate = "2024-05-01"
                };

                Assert.True(provider.Insert(item, 7, null).Status);
                Assert.False(provider.Insert(item, 7, null).Status);

                Assert.NotEqual("510087020", LocalDatabase.Scalar(db, "SELECT AccountNumber FROM PickupItems"));
                List<PickupWriteBackInformation> mine = provider.Get(7, new List<int>());
                Assert.Single(mine);
                Assert.Equal("510087020", mine[0].AccountNumber);
                Assert.Equal("CONF1", mine[0].ConfirmationCode);
                Assert.Empty(provider.Get(8, new List<int>()));
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("");
            }
        }

        [Fact]
        public void BatchErrorIsStoredAndListedUnderItsBatch()
        {
            LocalDatabase.Create(_folder.Root, Pickups, BatchErrors);
            var c = Module(out IEventAggregator events);
            try
            {
                var provider = c.Resolve<IBatchErrorsProvider>();
                var error = new BatchErrorItem { BatchID = "B1", BatchTypeID = "Pickups Import", RecordIndex = 3, Error = "Bad zip", Company = "Acme", Country = "USA", Pickup = new PriraVik.BusinessObjects.Pickup.Models.Pickup() };

                int id = provider.Insert(error, null, null);

                BatchErrorItem stored = Assert.Single(provider.GetBatch("B1"));
                Assert.Equal(id, stored.DatabaseID);
                Assert.Equal("US", stored.Country);
                Assert.Equal(3, stored.RecordIndex);
                provider.DeleteBatch("B1");
                Assert.Empty(provider.GetBatch("B1"));
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("");
            }
        }
    }
}
