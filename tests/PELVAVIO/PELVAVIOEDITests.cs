using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Tests.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using Unity;
using Unity.Lifetime;
using Xunit;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using EDIModule = PELVAVIO.Shipping.EDI.ModuleBootstrapper;
using BOModule = PELVAVIO.Shipping.BusinessObjects.ModuleBootstrapper;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 089's upload: the EDI records of a shipment (EDIShipment, the IEDIProvider that 089's module
    /// registers) handed to the folder drop provider, which writes them to the configured folder.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOEDITests
    {
        private readonly SettingsFolderFixture _folder;

        public PELVAVIOEDITests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        internal static IUnityContainer Modules()
        {
            IUnityContainer c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<ITransactionStore>(new TransactionStore(c));
            c.RegisterInstance<ILocalSettingsPath>(new LocalSettingsPath());
            c.RegisterInstance<IIntegrationService>(new IntegrationService());
            c.RegisterType<IUser, User>(new ContainerControlledLifetimeManager());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>(new ContainerControlledLifetimeManager());
            new BOModule(c).Initialize();
            new EDIModule(c).Initialize();
            return c;
        }

        internal static Shipment Shipment()
        {
            // Shipment's constructor makes printer settings whose System.Printing types Mono lacks.
            Shipment s = (Shipment)FormatterServices.GetUninitializedObject(typeof(Shipment));
            s.Sender = new Address { Enabled = true, AccountNumber = "123456789", AccountType = PELVAVIOAccountType.ExpressInternationalGL, CompanyName = "Sender Ltd", Address1 = "1 High St", City = "London", PostalCode = "EC1A 1BB", Country = "GB" };
            s.Receiver = new Address { Enabled = true, CompanyName = "Receiver GmbH", Address1 = "2 Hauptstr", City = "Berlin", PostalCode = "10115", Country = "DE" };
            s.Pickup = new Address();
            s.Delivery = new Address();
            s.Service = new PELVAVIOServiceType { ProductCode = "15N", Division = "G", EntityType = PELVAVIOAccountType.ExpressInternationalGL };
            s.SpecialServices = new SpecialServices();
            s.PaymentType = new Payment { PaymentType = PaymentTypes.SENDER };
            s.InvoiceValue = new PELVAVIOMoney();
            s.Currency = new PriraVik.BusinessObjects.PELVAVIO.CountryCurrency { CurrencyAbbrev = "GBP" };
            s.ConsignmentNumber = "GE123456785";
            s.ShipDate = new DateTime(2024, 3, 5, 10, 30, 0);
            s.Packages = new List<Package> { new Package { Quantity = 1, Weight = 2.5M, Reference = "REF-1" } };
            return s;
        }

        [Fact]
        public void ShipmentRecordsAreWrittenToTheDropFolder()
        {
            IUnityContainer c = Modules();
            string edi = c.Resolve<IEDIProvider>().GenerateEDI(Shipment());
            string[] lines = edi.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            string drop = Path.Combine(_folder.Root, "EDIDrop" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(drop);
            IDropProvider folder = c.Resolve<IDropProvider>("folder drop provider");
            var parameters = new EDIUploadParameters { UploadType = EDIUploadFileType.Stream, EDIStream = new MemoryStream(Encoding.GetEncoding(1251).GetBytes(edi)), UploadFileName = "FD6CNFF_123456789_GB_TB.001" };
            DropProviderUploadStatus status = folder.Upload(parameters, new Dictionary<string, object> { { EDIConstants.KEY_FOLDER_PATH, drop } });

            Assert.True(status.Status, status.Message);
            string[] written = File.ReadAllLines(Path.Combine(drop, parameters.UploadFileName), Encoding.GetEncoding(1251));
            Assert.Equal(lines, written);
            // Control record 00, consignment 01, the four address records 03, package 02 and piece 06.
            Assert.Equal(8, written.Length);
            Assert.All(written, l => Assert.Contains("123456789GE123456785", l));
            Assert.Contains(written, l => l.Contains("03R") && l.Contains("2 HAUPTSTR"));
            Assert.Contains(written, l => l.Contains("0600001REF-1"));
        }

        [Fact]
        public void UploadToAMissingFolderFailsWithoutWriting()
        {
            IUnityContainer c = Modules();
            var status = c.Resolve<IDropProvider>("folder drop provider").Upload(
                new EDIUploadParameters { UploadType = EDIUploadFileType.Stream, EDIStream = new MemoryStream(new byte[] { 65 }), UploadFileName = "x.001" },
                new Dictionary<string, object> { { EDIConstants.KEY_FOLDER_PATH, Path.Combine(_folder.Root, "no-such-folder") } });

            Assert.False(status.Status);
        }

        [Fact]
        public void ShipmentWithoutReceiverIsRefused()
        {
            Shipment s = Shipment();
            s.Receiver.Enabled = false;
            Assert.Throws<Exception>(() => Modules().Resolve<IEDIProvider>().GenerateEDI(s));
        }
    }
}
