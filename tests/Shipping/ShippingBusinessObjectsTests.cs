using System;
using System.Collections.Generic;
using System.IO;
using PriraVik.BusinessObjects.Shipping;
using Xunit;

namespace PriraVik.Tests.Shipping
{
    public class ServiceAvailabilityRulesTests
    {
        [Fact]
        public void OutboundServicesFollowTheLane()
        {
            List<ServiceType> residential = BusinessLogic.GetServices(" us", "US", true);
            List<ServiceType> business = BusinessLogic.GetServices("US", "US", false, RateAll: true, SmartPostSupported: false);

            Assert.Equal(ServiceType.NONE, residential[0]);
            Assert.Contains(ServiceType.HomeDelivery, residential);
            Assert.Contains(ServiceType.SmartPostParcelSelect, residential);
            Assert.Equal(ServiceType.AllServices, business[0]);
            Assert.DoesNotContain(ServiceType.HomeDelivery, business);
            Assert.DoesNotContain(ServiceType.SmartPostParcelSelect, business);
            Assert.Contains(ServiceType.Ground, BusinessLogic.GetServices("CA", "US", false));
            Assert.Equal(new List<ServiceType> { ServiceType.NONE, ServiceType.InternationalPriority, ServiceType.InternationalEconomy,
                                 ServiceType.InternationalPriorityFreight, ServiceType.InternationalEconomyFreight },
                         BusinessLogic.GetServices("DE", "FR", false));
        }

        [Fact]
        public void ReturnServicesOfferSmartPostOnlyForDomesticLabelsWhenSupported()
        {
            Assert.Contains(ServiceType.SmartPostReturns, BusinessLogic.GetReturnServices("US", "US", false, ReturnType.Print, true));
            Assert.DoesNotContain(ServiceType.SmartPostReturns, BusinessLogic.GetReturnServices("US", "US", false, ReturnType.Print, false));
            Assert.DoesNotContain(ServiceType.SmartPostReturns, BusinessLogic.GetReturnServices("US", "US", false, ReturnType.ReturnTag, true));
            Assert.Equal(new List<ServiceType> { ServiceType.NONE, ServiceType.Ground }, BusinessLogic.GetReturnServices("ca", "CA", false, ReturnType.ReturnTag, true));
        }

        [Fact]
        public void PackagesIntoCanadaUseAdmissibilityCodesInsteadOfCustomerPackaging()
        {
            List<Enum> intoCanada = BusinessLogic.GetPackageTypes(ServiceType.Ground, "US", "CA");
            List<Enum> mailIntoCanada = BusinessLogic.GetPackageTypes(ServiceType.InternationalMailServiceStandard, "US", "CA");

            Assert.DoesNotContain(PackageTypes.CustomerPackaging, intoCanada);
            Assert.Contains(AdmissibilityPackageType.BOX, intoCanada);
            Assert.Contains(PackageTypes.CustomerPackaging, BusinessLogic.GetPackageTypes(ServiceType.Ground, "US", "US"));
            Assert.Contains(PackageTypes.CustomerPackaging, mailIntoCanada);
        }

        [Fact]
        public void PaymentAndCollectionChoicesDependOnTheService()
        {
            Assert.Contains(PaymentTypes.Collect, BusinessLogic.GetPaymentTypes(ServiceType.Ground));
            Assert.Equal(new List<PaymentTypes> { PaymentTypes.NONE, PaymentTypes.Sender, PaymentTypes.BillAssociatedAccount },
                         BusinessLogic.GetPaymentTypes(ServiceType.SmartPostMedia));
            Assert.Equal(new List<PaymentTypes> { PaymentTypes.Sender }, BusinessLogic.GetPaymentTypes(ServiceType.InternationalMailServicePremium));

            Assert.Contains(CODCollectionType.GroundGuaranteedFunds, BusinessLogic.GetCODCollectionType(ServiceType.HomeDelivery));
            Assert.Contains(CODCollectionType.LTLCompanyCheck, BusinessLogic.GetCODCollectionType(ServiceType.PriraVikFreightPriority));
            Assert.Equal(new List<CODCollectionType> { CODCollectionType.None, CODCollectionType.ExpressCashiersCheck, CODCollectionType.ExpressCompanyCheck },
                         BusinessLogic.GetCODCollectionType(ServiceType.PriorityOvernight));
        }

        [Fact]
        public void ReturnLabelSpecialServicesFollowReturnTypeAndLane()
        {
            Assert.Contains(SpecialServiceTypes.Alcohol, BusinessLogic.GetSpecialServiceTypes(ServiceType.Ground, "us", "US", ReturnType.Print));
            Assert.Equal(new List<SpecialServiceTypes> { SpecialServiceTypes.EmailAlerts, SpecialServiceTypes.PrintReturnInstructions },
                         BusinessLogic.GetSpecialServiceTypes(ServiceType.SmartPostReturns, "CA", "CA", ReturnType.Print));
            Assert.Contains(SpecialServiceTypes.OutboundTrackingNumber, BusinessLogic.GetSpecialServiceTypes(ServiceType.Ground, "CA", "CA", ReturnType.EmailLabel));
            Assert.Empty(BusinessLogic.GetSpecialServiceTypes(ServiceType.Ground, "US", "US", ReturnType.None));
        }
    }

    public class ShipmentStorageTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "reply-" + Guid.NewGuid().ToString("N") + ".XML");

        public void Dispose()
        {
            if (File.Exists(_file))
                File.Delete(_file);
        }

        [Fact]
        public void ReplyIsSavedEncodedAndReadBack()
        {
            var reply = new ShipmentReply();
            var package = new Package { Weight = 2.5 };
            package.References.PONumber = "PO-1";
            reply.TrackingNumber.Add(new TrackingNumbers { Number = "794612345678" });
            reply.Charges.NetCharge.NetCharge = 10.50m;
            reply.Charges.NetCharge.Surcharges.Add(new Surcharge(1.25m, Surcharges.UNKNOWN, "Fuel"));
            reply.Messages.Add(new Message(MessageType.Error, "Invalid weight", "1234", 2));
            reply.Packages.Add(new PackageReply(reply, package));

            SerializationMethods.SerializeObject(reply, _file);
            var read = (ShipmentReply)SerializationMethods.DeserializeObject(_file, typeof(ShipmentReply));

            Assert.DoesNotContain("<", File.ReadAllText(_file));
            Assert.Equal("794612345678", read.Packages[0].TrackingNumber.Number);
            Assert.Equal("PO-1", read.Packages[0].References.PONumber);
            Assert.Equal(10.50m, read.Charges.NetCharge.NetCharge);
            Assert.Equal("Fuel", read.Charges.NetCharge.Surcharges[0].Description);
            Assert.Equal("Package 2: 1234: Invalid weight", read.Messages[0].ToString());
            Assert.Null(SerializationMethods.DeserializeObject(_file + ".missing", typeof(ShipmentReply)));
        }

        [Fact]
        public void ReturnWithCommoditiesIsSavedAndReadBack()
        {
            // The commodities list is read back through its Items getter; the commodity's money
            // and weight must be the shipping ones, or the serializer meets two types named Money.
            var returns = new Returns();
            returns.International.TotalCustomsValue.Amount = 40m;
            returns.International.Commodities.Add(new Commodity { Description = "Books" });

            SerializationMethods.SerializeObject(returns, _file);
            var read = (Returns)SerializationMethods.DeserializeObject(_file, typeof(Returns));

            Assert.Equal(40m, read.International.TotalCustomsValue.Amount);
            Assert.Equal("Books", read.International.Commodities.Items[0].Description);
        }

        [Fact]
        public void WritebackFlagsSurviveTheirStoredString()
        {
            var flags = new SpecialServicesWritebackFlag
            {
                COD = true,
                DangerousGoods = DangerousGoodsType.Inaccessible,
                HomeDeliveryType = HomeDeliveryType.Evening,
                SignatureType = SignatureTypes.Adult,
                OneRate = true
            };

            string stored = flags.WritebackString();
            var read = new SpecialServicesWritebackFlag();
            read.Load(stored);

            Assert.Equal(50, stored.Length);
            Assert.True(read.COD && read.OneRate);
            Assert.False(read.DryIce);
            Assert.Equal(DangerousGoodsType.Inaccessible, read.DangerousGoods);
            Assert.Equal(HomeDeliveryType.Evening, read.HomeDeliveryType);
            Assert.Equal(SignatureTypes.Adult, read.SignatureType);
        }
    }
}
