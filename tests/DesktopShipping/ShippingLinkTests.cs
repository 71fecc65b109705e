using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Shipping.Integration;
using Unity;
using Xunit;
using Package = PriraVik.BusinessObjects.Shipping.Package;

namespace PriraVik.Tests.DesktopShipping
{
    /// <summary>What Link and the setters (145) hand the shipping screen, and what it tells Link.</summary>
    public partial class ShippingViewModelTests
    {
        [Fact]
        public void LinkImport_OrderNumberPaymentAndPackageTypeGoWithTheShipment() { InOwnDomain("LinkImport_OrderNumberPaymentAndPackageTypeGoWithTheShipment"); }

        public static void LinkImport_OrderNumberPaymentAndPackageTypeGoWithTheShipment_Run()
        {
            var s = Open();
            var applied = new List<Type>();
            s.Events.GetEvent<ObjectPublishedToScreenCompleted>().Subscribe(p => applied.Add(p.ObjectType), true);
            var imported = new Shipment { IntegrationID = "SO-1001", Service = ServiceType.PriorityOvernight, PackageType = PackageTypes.Pak };
            imported.Recipient.CompanyName = "Acme";
            imported.Recipient.Address1 = "1 Main St";
            imported.Recipient.City = "Memphis";
            imported.Recipient.State = "TN";
            imported.Recipient.Zip = "38118";
            imported.Recipient.Country = "US";
            imported.Payment.PaymentType = PaymentTypes.BillRecipient;
            imported.Payment.AccountNumber = "987654321";
            imported.Packages.Add(new Package { Weight = 3 });

            s.Events.GetEvent<IntegrationWizardObjectLoadedEvent>().Publish(new IntegrationWizardObjectLoadedEventPayload { MappedItems = new List<object> { imported } });
            ShipKey(s);

            var shipped = Assert.Single(s.Engine.Shipped);
            Assert.Equal("SO-1001", shipped.IntegrationID);
            Assert.Equal(PackageTypes.Pak, shipped.PackageType);
            Assert.Equal(PaymentTypes.BillRecipient, shipped.Payment.PaymentType);
            Assert.Equal("987654321", shipped.Payment.AccountNumber);
            Assert.Equal(typeof(Shipment), Assert.Single(applied));
        }

        [Fact]
        public void LinkAfterStartOrClear_IsAnnouncedWhenTheScreenOpensAndIsCleared() { InOwnDomain("LinkAfterStartOrClear_IsAnnouncedWhenTheScreenOpensAndIsCleared"); }

        public static void LinkAfterStartOrClear_IsAnnouncedWhenTheScreenOpensAndIsCleared_Run()
        {
            var announced = new List<string>();
            var s = Open(c => c.Resolve<IEventAggregator>().GetEvent<CallIntegrationLookupBox>().Subscribe(n => announced.Add(n), true));

            s.ViewModel.ClearCommand.Execute(null);

            Assert.Equal(new[] { "LoadDatabases", "Shipping" }, announced);
        }

        [Fact]
        public void SetterPackageCommoditiesAndReturnAddress_ReachTheShipmentBuilt() { InOwnDomain("SetterPackageCommoditiesAndReturnAddress_ReachTheShipmentBuilt"); }

        public static void SetterPackageCommoditiesAndReturnAddress_ReachTheShipmentBuilt_Run()
        {
            var s = Open();
            Recipient(s);
            s.ViewModel.Recipient.Country = "CA";
            var screen = new ShippingScreen(s.Events, s.Container, null);
            var package = new Package { Weight = 6.5 };
            package.References.CustomerReference = "R-9";
            var commodities = new Commodities();
            commodities.Items.Add(new PriraVik.BusinessObjects.Shipping.Commodity { Description = "Gloves", NumberOfUnits = 4 });

            screen.Package_Set(package);
            screen.Commodities_Set(commodities);
            screen.AlternateReturn_Set(new AlternateReturnAddress { CompanyName = "Returns Desk" });
            ShipKey(s);

            var shipped = Assert.Single(s.Engine.Shipped);
            Assert.Equal(6.5, shipped.Packages.Single().Weight);
            Assert.Equal("R-9", shipped.Packages.Single().References.CustomerReference);
            Assert.Equal("Gloves", Assert.Single(shipped.International.Commodities.Items).Description);
            Assert.Equal("Returns Desk", shipped.AlternateReturnAddress.CompanyName);
        }

        [Fact]
        public void LinkReturns_ReachTheReturnsForm() { InOwnDomain("LinkReturns_ReachTheReturnsForm"); }

        public static void LinkReturns_ReachTheReturnsForm_Run()
        {
            var s = Open();
            var announced = new List<string>();
            s.ViewModel.PropertyChanged += (o, e) => announced.Add(e.PropertyName);

            new ReturnsScreen(s.Events, s.Container, null).Shipment_Set(new Returns { Sender = new ReturnSenderAddress { CompanyName = "Returns Desk" } });

            Assert.Equal("Returns Desk", s.ViewModel.ReturnItem.Sender.CompanyName);
            Assert.Contains("ReturnItem", announced);

            // A return that Link's Return Import loaded goes to the same form.
            s.Events.GetEvent<IntegrationWizardObjectLoadedEvent>().Publish(new IntegrationWizardObjectLoadedEventPayload { MappedItems = new List<object> { new Returns { Sender = new ReturnSenderAddress { CompanyName = "Imported" } } } });
            Assert.Equal("Imported", s.ViewModel.ReturnItem.Sender.CompanyName);
        }
    }
}
