using System;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.GUI.TypeConverters;
using Xunit;
using GUIShipment = PELVAVIO.Shipping.GUI.Models.Shipment;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 052's shipping screen holds its shipment as a form model and converts it to the business
    /// shipment on every read (MainViewModel.PELVAVIOShipment) through ShipmentTypeConverter.
    /// </summary>
    public class PELVAVIOShippingScreenTests
    {
        private static Shipment Stored(ShipmentStatus status)
        {
            var s = new Shipment { Status = status, ShipDate = DateTime.Now.Date.AddDays(-3), ConsignmentNumber = "" };
            s.PaymentType = new Payment { PaymentType = PaymentTypes.RECIEVER, AccountNumber = "998877" };
            return s;
        }

        [Fact]
        public void AStoredShipmentOpensOnTheFormAndConvertsBack()
        {
            var converter = new ShipmentTypeConverter();
            var form = (GUIShipment)converter.ConvertFrom(Stored(ShipmentStatus.Hold));

            // An unprinted shipment cannot keep a past ship date: it moves to now.
            Assert.Equal(DateTime.Now.Date, form.ShipmentDate.Date);
            Assert.Equal(PaymentTypes.RECIEVER, form.PaymentType);
            Assert.Equal("998877", form.AccountNumber);

            var back = (Shipment)converter.ConvertTo(form, typeof(Shipment));
            Assert.Equal(PaymentTypes.RECIEVER, back.PaymentType.PaymentType);
            Assert.Equal("998877", back.PaymentType.AccountNumber);
            Assert.Equal(ShipmentStatus.Hold, back.Status);
            Assert.False(back.PreAssignedConsignmentNumber);
        }

        [Fact]
        public void APrintedShipmentKeepsItsShipDate()
        {
            var form = (GUIShipment)new ShipmentTypeConverter().ConvertFrom(Stored(ShipmentStatus.Printed));
            Assert.Equal(DateTime.Now.Date.AddDays(-3), form.ShipmentDate.Date);
        }
    }
}
