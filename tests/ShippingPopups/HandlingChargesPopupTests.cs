using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Shipping;
using PriraVik.Desktop.Shipping.ViewModels;
using Unity;
using Xunit;

namespace PriraVik.Tests.ShippingPopups
{
    public class HandlingChargesPopupTests
    {
        /// <summary>
        /// The popup first shows a shipment charge, then is given a package charge: OK saves it
        /// as a package charge.
        /// </summary>
        [Fact]
        public void APackageChargeAfterAShipmentChargeIsSavedForThePackage()
        {
            var events = new EventAggregator();
            var saved = new List<HandlingCharge>();
            events.GetEvent<UpdatePackageHandlingCharges>().Subscribe(saved.Add, true);
            events.GetEvent<UpdateShipmentHandlingCharges>().Subscribe(saved.Add, true);
            var vm = new HandlingChargesPopupViewModel(null, events, new UnityContainer(), null, null);
            vm.Charges = new HandlingCharge { ApplicationPoint = HandlingChargeApplicationPoint.Shipment, ChargeType = HandlingChargeTypes.FixedHandlingCharge, Amount = 5m };

            vm.Charges = new HandlingCharge { ApplicationPoint = HandlingChargeApplicationPoint.Package, ChargeType = HandlingChargeTypes.FixedHandlingCharge, Amount = 3m };
            vm.SaveCommand.Execute(null);

            Assert.Equal(HandlingChargeApplicationPoint.Package, Assert.Single(saved).ApplicationPoint);
            Assert.Equal(3m, saved[0].Amount);
        }
    }
}
