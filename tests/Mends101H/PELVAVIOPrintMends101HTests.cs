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
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Tests.Infrastructure;
using PriraVik.Tests.PELVAVIO2;
using Unity;
using Unity.Lifetime;
using Xunit;
using Invoice = PELVAVIO.Print.Models.Invoice;

namespace PriraVik.Tests.Mends101H
{
    /// <summary>153's commercial invoice as the shipping provider asks for it.</summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOPrintMends101HTests
    {
        public PELVAVIOPrintMends101HTests(SettingsFolderFixture folder)
        {
        }

        [Fact]
        public void AnInvoiceOfTwentyArticlesInOnePackageIsBuilt()
        {
            LinuxFonts.Use();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<ISettingsProvider>(new NoSettings());
            c.RegisterType<ITNTConfigurationItems, PELVAVIOConfigurationItemService>(new ContainerControlledLifetimeManager());
            new ModuleBootstrapper(c).Initialize();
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
            var xml = new StringWriter();
            new XmlSerializer(typeof(Invoice.CONSIGNMENTBATCH)).Serialize(xml, batch);
            var item = new PrintItem { PrintItemType = PrintItemType.BufferSingle, DocumentType = DocumentType.INVOICE, DocumentFormatType = DocumentFormatType.PDF, DocumentReference = "GE123456785",
                Data = new List<object> { Convert.ToBase64String(Encoding.UTF8.GetBytes(xml.ToString())) } };

            List<PrintResponse> responses = c.Resolve<ITNTPrintManager>().GetPrintDocuments(new List<PrintItem> { item });

            Assert.Null(responses[0].Error);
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
