using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Shipping.Data.SQLProvider;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.DataProviders
{
    /// <summary>
    /// The hold file keeps whole Shipment objects, and Shipment reaches System.Printing (WPF),
    /// which Mono lacks: HoldFileProvider cannot run here.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ShippingProviderTests
    {
        private const string OpenShipIndex = "CREATE TABLE \"OpenShipIndexItems\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"MachineName\" TEXT, \"CreateDate\" DATETIME)";
        internal const string Shipments = "CREATE TABLE \"ShipmentItems\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"TrackingNumber\" TEXT, \"MasterTrackingNumber\" TEXT, \"CODTrackingNumber\" TEXT, \"ShipmentID\" TEXT, \"CustomerReference\" TEXT, \"InvoiceNumber\" TEXT, \"PONumber\" TEXT, \"RMA\" TEXT, \"TransactionPlatform\" TEXT, \"Company\" TEXT, \"Contact\" TEXT, \"Address1\" TEXT, \"City\" TEXT, \"State\" TEXT, \"Zip\" TEXT, \"Country\" TEXT, \"AccountNumber\" TEXT, \"MeterNumber\" TEXT, \"ServiceType\" TEXT, \"ShipDate\" DATETIME, \"Status\" TEXT, \"ProcessTime\" DATETIME, \"ShipmentTypeFlag\" TEXT, \"User\" TEXT, \"OpenShipmentID\" TEXT, \"NetCharge\" FLOAT, \"SignatureType\" TEXT, \"OriginLocationID\" TEXT, \"ConfirmationNumber\" TEXT, \"MasterIPDShipment\" BIT, \"DispatchDate\" DATETIME, \"PaymentType\" TEXT, \"PaymentAccount\" TEXT, \"SpecialServices\" TEXT, \"SenderID\" TEXT, \"InjectionIndex\" INTEGER, \"UserID\" INTEGER, \"GroupID\" INTEGER)";

        private readonly SettingsFolderFixture _folder;

        public ShippingProviderTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        internal static IUnityContainer Module(out IEventAggregator events)
        {
            var c = new UnityContainer();
            events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new DataProviderModule(c).Initialize();
            return c;
        }

        /// <summary>
        /// The shipping screen's flow (022 GetNextOpenShipIndex): a new block from the database,
        /// then indexes counted inside it and kept in the settings folder.
        /// </summary>
        [Fact]
        public void OpenShipIndexTakesABlockFromTheDatabaseAndCountsOnAcrossRestarts()
        {
            LocalDatabase.Create(_folder.Root, OpenShipIndex);
            File.Delete(Path.Combine(Paths.SettingsPath, "OpenShipIndex.ini"));
            var c = Module(out IEventAggregator events);
            try
            {
                var index = c.Resolve<PriraVik.BusinessObjects.Shipping.IOpenShipIndex>();
                var blocks = c.Resolve<PriraVik.BusinessObjects.Shipping.DataProviders.IOpenShipIndex>();
                Assert.False(index.PreviouslyCreated(""));

                int block = blocks.Get();
                Assert.Equal(block, index.DatabaseID);
                string first = index.OpenShipIndex;
                Assert.True(index.Increment());

                var restarted = new OpenShipIndexes();
                restarted.Load("", null);
                Assert.NotEqual(first, restarted.OpenShipIndex);
                Assert.Equal(block, restarted.DatabaseID);
                Assert.True(blocks.Get() > block);

                restarted.Set(block, OpenShipIndexes.MaxPart, OpenShipIndexes.MaxPart);
                Assert.True(restarted.NewIndexNeeded());
                Assert.False(restarted.Increment());
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("");
            }
        }

        [Fact]
        public void ShipmentIsStoredWithItsAccountsEncryptedAndDuplicatesRefused()
        {
            string db = LocalDatabase.Create(_folder.Root, Shipments);
            var c = Module(out IEventAggregator events);
            try
            {
                var shipments = c.Resolve<IShipmentProvider>();
                var item = new ShipmentWriteBackInformation { TrackingNumber = "794600000001", OpenShipmentID = "12-000-001", AccountNumber = "510087020", Company = "Acme", Country = "US", User = "ann", PaymentType = PaymentTypes.Sender };

                Assert.True(shipments.Insert(item, 7, null).Status);
                Assert.False(shipments.Insert(item, 7, null).Status);

                Assert.NotEqual("510087020", LocalDatabase.Scalar(db, "SELECT AccountNumber FROM ShipmentItems"));
                ShipmentWriteBackInformation stored = shipments.Get("794600000001");
                Assert.Equal("510087020", stored.AccountNumber);
                Assert.Equal(7, stored.UserID);
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("");
            }
        }
    }
}
