using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using PELVAVIO.Shipping.BusinessObjects.Rate.Request;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using Unity;
using Xunit;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using SpecialServiceTypes = PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes;
using EnumHelper = PELVAVIO.Shipping.BusinessObjects.Models.EnumHelper;
using AddressSearchType = PriraVik.BusinessObjects.AddressSearchType;

namespace PriraVik.Tests.PELVAVIO
{
    public class PELVAVIOBusinessObjectsTests
    {
        [Fact]
        public void ModuleRegistersEveryServiceAndHook()
        {
            IUnityContainer c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<ITransactionStore>(new TransactionStore(c));
            c.RegisterInstance<ILocalSettingsPath>(new LocalSettingsPath());
            c.RegisterInstance<IIntegrationService>(new IntegrationService());

            new ModuleBootstrapper(c).Initialize();

            // Initialize stops at the first registration that throws: the last hook proves they all ran.
            Assert.True(c.IsRegistered<ICSharpScriptActionItem>("BeforeBatchProcessItemCSharp_53b20a1c-37db-4030-baf5-35dad4080920"));
            Assert.Contains(c.Resolve<ITransactionStore>().TransactionTypes, t => t.InterfaceType == typeof(ITNTShip));
            Assert.NotNull(c.Resolve<IIntegrationService>().Get("PELVAVIO_Shipping_BatchImport"));
        }

        [Fact]
        public void PricingBuilderWritesTheCarrierPriceRequest()
        {
            // Shipment's constructor also makes its printer settings, whose System.Printing types
            // Mono lacks; the members the builder reads are set here instead.
            Shipment shipment = (Shipment)FormatterServices.GetUninitializedObject(typeof(Shipment));
            shipment.Pickup = new Address();
            shipment.Delivery = new Address();
            shipment.Service = new PELVAVIOServiceType();
            shipment.PaymentType = new Payment();
            shipment.SpecialServices = new SpecialServices();
            shipment.InvoiceValue = new PELVAVIOMoney();
            shipment.Packages = new List<Package>();
            shipment.UniqueID = "R1";
            shipment.Sender = new Address { Country = "GB", City = "London", PostalCode = "EC1A 1BB", AccountNumber = "123456789012", Enabled = true };
            shipment.Receiver = new Address { Country = "GB", City = "Leeds", PostalCode = "LS1 1UR", Enabled = true };
            shipment.PaymentType.PaymentType = PaymentTypes.SENDER;
            shipment.Service.ContentType = CommodityDocuments.Commodities;
            shipment.ShipDate = new DateTime(2024, 3, 5);
            shipment.Packages.Add(new Package { Quantity = 2, Weight = 3.5M });

            PriceRequest request = new PricingBuilder().BuildPriceRequest(shipment);
            StringWriter xml = new StringWriter();
            new XmlSerializer(typeof(PriceRequest)).Serialize(xml, request);
            XElement check = XDocument.Parse(xml.ToString()).Root.Element("priceCheck");

            Assert.Equal("GB", check.Element("sender").Element("country").Value);
            Assert.Equal("<![CDATA[LS1 1UR]]>", check.Element("delivery").Element("postcode").Value);
            Assert.Equal("2024-03-05T00:00:00", check.Element("collectionDateTime").Value);
            Assert.Equal("N", check.Element("product").Element("type").Value);
            Assert.Equal("S", check.Element("termsOfPayment").Value);
            Assert.Equal("1234567890", check.Element("account").Element("accountNumber").Value);
            Assert.Equal("2", check.Element("pieceLine").Element("numberOfPieces").Value);
            // Both ends in GB: the pallet flag takes its UK domestic form.
            Assert.Equal("true", check.Element("pieceLine").Element("pallet").Value);
        }

        [Fact]
        public void PricingBuilderReadsTheCarrierReply()
        {
            var reply = new global::PELVAVIO.Shipping.BusinessObjects.Rate.Response.Document
            {
                Errors = new global::PELVAVIO.Shipping.BusinessObjects.Rate.Response.Errors
                {
                    BrokenRule = new List<global::PELVAVIO.Shipping.BusinessObjects.Rate.Response.RuleError>
                    {
                        new global::PELVAVIO.Shipping.BusinessObjects.Rate.Response.RuleError { MessageType = "W", RateID = "R1", Description = "RATEID:R1 bad postcode" }
                    }
                }
            };

            var rate = new PricingBuilder().ParsePriceResponse(reply);

            Assert.True(rate.Error);
            Assert.Equal(MessageType.Warning, rate.ReplyMessages.Single().Type);
            Assert.Equal(" bad postcode", rate.ReplyMessages.Single().Message);
        }

        [Fact]
        public void ServiceTypeListsFeedTheAllowedAndBlockedServiceTypes()
        {
            IUnityContainer c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<ISettingFileProvider>(new MemorySettingFiles());
            c.RegisterType<IServiceTypeList, ServiceTypeList>();

            PELVAVIOServiceOfferings express = Offering("15N", "Express");
            PELVAVIOServiceOfferings economy = Offering("48N", "Economy");
            IServiceTypeList lists = c.Resolve<IServiceTypeList>();
            lists.Save(new List<PELVAVIOServiceOfferings> { express, economy });
            lists.SaveBlocked(new List<PELVAVIOServiceOfferings> { economy });
            lists.SaveBlocked(new List<SpecialServiceTypes> { SpecialServiceTypes.PELVAVIO_DRY_ICE });

            AllowedServiceTypes allowed = c.Resolve<AllowedServiceTypes>();
            c.Resolve<IEventAggregator>().GetEvent<ServiceTypesUpdated>().Publish(null);
            for (int i = 0; i < 100 && allowed.BlockedServiceTypes.Count == 0; i++) Thread.Sleep(50);

            Assert.Equal(new[] { "15N", "48N" }, allowed.AllowedTypes.Select(k => k.ServiceType.ProductCode));
            Assert.Equal("48N", allowed.BlockedServiceTypes.Single().ProductCode);
            Assert.Equal(SpecialServiceTypes.PELVAVIO_DRY_ICE, allowed.BlockedSpecialServices.Single());
            // The cache hands out copies.
            allowed.AllowedTypes[0].ServiceType.ProductCode = "XX";
            Assert.Equal("15N", allowed.AllowedTypes[0].ServiceType.ProductCode);
        }

        [Fact]
        public void EnumListShowsASharedValueUnderItsMembersResource()
        {
            // The address lookup (082) lists its search fields so; Postal_Code shares PostalCode's value.
            var item = EnumHelper.GetEnumList(typeof(AddressSearchType)).Single(k => k.Value.Equals(AddressSearchType.PostalCode));
            Assert.Equal(PriraVik.Languages.Resources.Resources.ResourceManager.GetString("AddressSearchType_PostalCode").Trim(), item.Description);
        }

        [Fact]
        public void PELVAVIOConversionGivesTheCarrierCodes()
        {
            Assert.Equal("R", PaymentTypes.RECIEVER.GetPELVAVIOConversion());
            Assert.Equal("010", PELVAVIOAccountType.UK_National.GetPELVAVIOConversion());
            Assert.Equal("", CommodityDocuments.NONE.GetPELVAVIOConversion());
            // A member without the attribute.
            Assert.Equal("NOT FOUND", HazardousSpecialServiceTypes.NONE.GetPELVAVIOConversion());

            PELVAVIOServiceOfferings offering = new PELVAVIOServiceOfferings();
            offering.AllowedSpecialServices.Add(SpecialServiceTypes.PELVAVIO_DRY_ICE);
            offering.AllowedSpecialServices.Add(SpecialServiceTypes.PELVAVIO_Priority);
            Assert.Equal("DI;PR;", offering.SpecialServicesString);
        }

        private static PELVAVIOServiceOfferings Offering(string productCode, string description)
        {
            PELVAVIOServiceOfferings o = new PELVAVIOServiceOfferings();
            o.ServiceType.ProductCode = productCode;
            o.ServiceType.Description = description;
            return o;
        }

        /// <summary>
        /// Test double for the settings database: keeps each singleton file as the XML the object
        /// serializes to.
        /// </summary>
        private class MemorySettingFiles : ISettingFileProvider
        {
            private readonly Dictionary<string, string> _Files = new Dictionary<string, string>();

            public int SaveSingletonFile(SingletonDatabaseSettingFile toSave)
            {
                StringWriter w = new StringWriter();
                new XmlSerializer(toSave.ObjectToSerialize.GetType()).Serialize(w, toSave.ObjectToSerialize);
                _Files[toSave.FileName] = w.ToString();
                return _Files.Count;
            }

            public T GetSingletonFile<T>(SingletonDatabaseFile fileInfo)
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(_Files[fileInfo.FileName]));
            }

            public List<DatabaseSettingFile> GetItems(string settingType, string subType, int? User, List<int> Groups, bool returnGlobals)
            {
                return new List<DatabaseSettingFile>();
            }

            public List<DatabaseSettingFile> GetItemNames(int? User, List<int> Groups, bool returnGlobals) { throw new NotSupportedException(); }
            public List<DatabaseSettingFile> GetItemNames(string settingType, string subType, int? User, List<int> Groups, bool returnGlobals) { throw new NotSupportedException(); }
            public DatabaseSettingFile GetItem(int id) { throw new NotSupportedException(); }
            public int Insert(DatabaseSettingFile toSave) { throw new NotSupportedException(); }
            public void Delete(int ID) { throw new NotSupportedException(); }
            public void Update(DatabaseSettingFile toSave) { throw new NotSupportedException(); }
            public List<SettingFileBackup> Backup(string settingType, string subType) { throw new NotSupportedException(); }
            public void Restore(List<SettingFileBackup> items) { throw new NotSupportedException(); }
        }
    }
}
