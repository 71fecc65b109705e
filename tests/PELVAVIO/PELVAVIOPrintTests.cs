using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Print;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Tests.Infrastructure;
using Unity;
using Unity.Lifetime;
using Xunit;
using Manifest = PELVAVIO.Print.Models.DetailedManifest;
using Invoice = PELVAVIO.Print.Models.Invoice;
using Account = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.Account;
using ContactAddress = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 153's documents as the shipping provider asks for them: print items whose data is the
    /// consignment the test makes, given to the print manager that 153's module registers.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOPrintTests
    {
        public PELVAVIOPrintTests(SettingsFolderFixture folder)
        {
        }

        private static ITNTPrintManager PrintManager()
        {
            LinuxFonts.Use();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<ISettingsProvider>(new NoSettings());
            // 147's module registers the configuration service that the print manager reads.
            c.RegisterType<ITNTConfigurationItems, PELVAVIOConfigurationItemService>(new ContainerControlledLifetimeManager());
            new ModuleBootstrapper(c).Initialize();
            return c.Resolve<ITNTPrintManager>();
        }

        private static string Base64(Type type, object o)
        {
            var xml = new StringWriter();
            new XmlSerializer(type).Serialize(xml, o);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(xml.ToString()));
        }

        private static string RoutingLabel()
        {
            var label = new ConsignmentLabel
            {
                ConsignmentNumber = "GE123456785",
                CollectionDate = "2024-03-05",
                TotalNumberofPieces = "1",
                Product = new ElementWithAttribute { ID = "15N", Value = "Express" },
                Account = new Account { AccountNumber = "123456789", AccountCountryCode = "GB" },
                Sender = new ContactAddress { Name = "Sender Ltd", AddressLine1 = "1 High St", Town = "London", Postalcode = "EC1A 1BB", CountryCode = "GB" },
                Delivery = new ContactAddress { Name = "Receiver GmbH", AddressLine1 = "2 Hauptstr", Town = "Berlin", Postalcode = "10115", CountryCode = "DE" },
                OriginDepot = new Depot { DepotCode = "LON" },
                DestinationDepot = new DestinationDepot { DepotCode = "BER", DueDayOfMonth = "07" },
            };
            var piece = new PieceLabel { PieceNumber = "1", PieceReference = "REF-1", WeightDisplay = new LabelRenderSettings { RenderInstructions = "yes", Value = "2.50kg" }, Barcode = new Barcode { Value = "GE123456785GB0001" } };
            var response = new ExpressLabelResponse { Consignments = new List<Consignment> { new Consignment { Key = "1", PieceLabels = new List<PieceLabel> { piece }, ConsignmentLabels = new List<ConsignmentLabel> { label } } } };
            return Base64(typeof(ExpressLabelResponse), response);
        }

        private static PrintItem Item(DocumentType type, DocumentFormatType format, string data)
        {
            // As the shipping provider sends them: to be printed from the returned data, not from files.
            return new PrintItem { PrintItemType = PrintItemType.BufferSingle, DocumentType = type, DocumentFormatType = format, DocumentReference = "GE123456785", ManifestNumber = "M-1", Data = new List<object> { data } };
        }

        [Fact]
        public void AddressLabelIsBuiltAsZplAndAsPdf()
        {
            List<PrintResponse> responses = PrintManager().GetPrintDocuments(new List<PrintItem>
            {
                Item(DocumentType.ADDRESSLABEL, DocumentFormatType.ZPL, RoutingLabel()),
                Item(DocumentType.ADDRESSLABEL, DocumentFormatType.PDF, RoutingLabel()),
            });

            Assert.Equal(2, responses.Count);
            Assert.Null(responses[0].Error);
            string zpl = Encoding.UTF8.GetString(Convert.FromBase64String((string)responses[0].Data[0]));
            Assert.StartsWith("^XA", zpl.TrimStart());
            Assert.Contains("GE123456785", zpl);
            Assert.Contains("Receiver GmbH", zpl);
            Assert.Contains("REF-1", zpl);
            Assert.Null(responses[1].Error);
            Assert.Equal("%PDF", Pdf(responses[1].Data[0]).Substring(0, 4));
        }

        [Fact]
        public void SummaryManifestIsAPdfOfTheConsignments()
        {
            var header = new Manifest.CONSIGNMENTBATCHCONSIGNMENTHEADER
            {
                SHIPMENTDATE = "05/03/2024",
                SENDER = new Manifest.CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER { COMPANYNAME = "Sender Ltd", ACCOUNT = "123456789", CITY = "London", COUNTRY = "GB" },
            };
            var batch = new Manifest.CONSIGNMENTBATCH
            {
                CONSIGNMENT = new[]
                {
                    new Manifest.CONSIGNMENTBATCHCONSIGNMENT { CONNUMBER = "GE123456785", HEADER = header, TOTALITEMS = "1", SERVICE = "Express",
                        RECEIVER = new Manifest.CONSIGNMENTBATCHCONSIGNMENTRECEIVER { COMPANYNAME = "Receiver GmbH", CITY = "Berlin", COUNTRY = "DE" },
                        TOTALWEIGHT = new Manifest.CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT { Value = "2.5", units = "kg" } },
                },
            };

            List<PrintResponse> responses = PrintManager().GetPrintDocuments(new List<PrintItem> { Item(DocumentType.SUMMARYMANIFEST, DocumentFormatType.PDF, Base64(typeof(Manifest.CONSIGNMENTBATCH), batch)) });

            Assert.Null(responses[0].Error);
            Assert.Equal("%PDF", Pdf(responses[0].Data[0]).Substring(0, 4));
        }

        [Fact]
        public void AnUnknownFormatGivesAnErrorResponseInItsPlace()
        {
            List<PrintResponse> responses = PrintManager().GetPrintDocuments(new List<PrintItem>
            {
                Item(DocumentType.LABELS, DocumentFormatType.None, RoutingLabel()),
                Item(DocumentType.SUMMARYMANIFEST, DocumentFormatType.ZPL, RoutingLabel()),
            });

            Assert.Equal(2, responses.Count);
            Assert.NotNull(responses[0].Error);
            Assert.NotNull(responses[1].Error);
        }

        [Fact]
        public void AnInvoiceOfTwentyArticlesInOnePackageIsBuilt()
        {
            var articles = Enumerable.Range(1, 20).Select(i => new Invoice.CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLE
            {
                ITEMS = "1", INVOICEVALUE = "10.00", DESCRIPTION = "Part " + i,
                WEIGHT = new Invoice.CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLEWEIGHT { Value = "1", units = "kg" },
            }).ToArray();
            var batch = new Invoice.CONSIGNMENTBATCH
            {
                CONSIGNMENT = new Invoice.CONSIGNMENTBATCHCONSIGNMENT
                {
                    CONNUMBER = "GE123456785", CURRENCY = "GBP",
                    HEADER = new Invoice.CONSIGNMENTBATCHCONSIGNMENTHEADER { SHIPMENTDATE = "05/03/2024", SENDER = new Invoice.CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER { COMPANYNAME = "Sender Ltd", CITY = "London", COUNTRY = "GB" } },
                    RECEIVER = new Invoice.CONSIGNMENTBATCHCONSIGNMENTRECEIVER { COMPANYNAME = "Receiver GmbH", CITY = "Berlin", COUNTRY = "DE" },
                    TOTALWEIGHT = new Invoice.CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT { Value = "20", units = "kg" },
                    PACKAGE = new[] { new Invoice.CONSIGNMENTBATCHCONSIGNMENTPACKAGE { ITEMS = "1", ARTICLE = articles } },
                },
            };

            List<PrintResponse> responses = PrintManager().GetPrintDocuments(new List<PrintItem> { Item(DocumentType.INVOICE, DocumentFormatType.PDF, Base64(typeof(Invoice.CONSIGNMENTBATCH), batch)) });

            Assert.Null(responses[0].Error);
        }

        private static string Pdf(object data)
        {
            byte[] bytes = data as byte[] ?? Convert.FromBase64String((string)data);
            return Encoding.ASCII.GetString(bytes);
        }

        private sealed class NoSettings : ISettingsProvider
        {
            public SettingItem[] GetItem(string moduleName, SettingsImplementationLevel sType, string AssociationId = "") { return new SettingItem[0]; }
            public int AddUpdate(SettingItem item) { return 0; }
            public void Delete(int id) { }
            public void DeleteAssociation(string association, SettingsImplementationLevel sType) { }
            public void DeleteSettingKey(string key) { }
            public void SaveAll(List<SettingItem> items, SettingsImplementationLevel level, string AssociationId) { }
        }
    }
}
