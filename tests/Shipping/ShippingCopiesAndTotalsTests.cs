using PriraVik.BusinessObjects.Shipping;
using Xunit;

namespace PriraVik.Tests.Shipping
{
    public class ShippingCopiesAndTotalsTests
    {
        /// <summary>
        /// The shipment total adds each package's tax onto the running value (028/033 SumCharges).
        /// </summary>
        [Fact]
        public void PackageTaxesAddUpToTheShipmentTotal()
        {
            Taxes shipment = new Taxes();
            shipment.GoodsAndServicesSalesTax = shipment.GoodsAndServicesSalesTax + 5.00M;
            shipment.GoodsAndServicesSalesTax = shipment.GoodsAndServicesSalesTax + 3.00M;

            Assert.Equal(8.00M, shipment.GoodsAndServicesSalesTax);
            Assert.Equal(8.00M, shipment.TotalTaxes);
        }

        [Fact]
        public void ACopiedDeclarationStillDeclaresDangerousGoods()
        {
            DangerousGoods dg = new DangerousGoods();
            dg.DGFlag = true;

            DangerousGoods copy = dg.CloneObject();

            Assert.True(copy.DGFlag);
            Assert.True(copy.IsEnabled);
        }

        [Fact]
        public void ACopiedSenderKeepsItsOwnTaxID()
        {
            SenderAddress sender = new SenderAddress();
            sender.TaxID.Number = "123456789";
            sender.TaxID.Type = TaxIDType.EmployerIdentificationNumber;

            SenderAddress copy = sender.CloneObject();
            Assert.Equal("123456789", copy.TransactionalTaxIDNumber);
            Assert.Equal(TaxIDType.EmployerIdentificationNumber, copy.TransactionalTaxIDType);

            copy.TaxID.Number = "987654321";
            Assert.Equal("123456789", sender.TaxID.Number);
        }
    }
}
