using PELVAVIO.Shipping.BusinessObjects;
using Xunit;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 113's business objects: copies, conversions and resets that must keep or drop data.
    /// </summary>
    public class PELVAVIOBusinessObjectCopyTests
    {
        [Fact]
        public void ARatingCopyKeepsItsCharges()
        {
            var rating = new global::PELVAVIO.Shipping.BusinessObjects.Rating();
            rating.Rates.Charges.Add(new Charges("Freight", "FRT", "Freight", 12.5M));

            var copy = rating.CloneObject();

            Assert.Equal(12.5M, Assert.Single(copy.Rates.Charges).Amount);
        }

        [Fact]
        public void AnAddressCopyKeepsTheMexicanState()
        {
            Address a = new Address { Country = "MX", State = "JAL", City = "Guadalajara" };

            Assert.Equal("JAL", a.CloneObject().State);
        }

        [Fact]
        public void AStoredPackageSizeConvertsToADimension()
        {
            var size = new PriraVik.BusinessObjects.DimensionItem { Length = 40, Width = 30, Height = 20 };

            Dimension d = (Dimension)new DimensionConverter().ConvertFrom(size);

            Assert.Equal(new int?[] { 40, 30, 20 }, new[] { d.Length, d.Width, d.Height });
        }

        [Fact]
        public void ClearingAPackageDropsItsTotals()
        {
            Package p = new Package { Quantity = 3, Weight = 2M, Volume = 0.5M };

            p.Clear();

            Assert.Null(p.TotalWeight);
            Assert.Null(p.TotalVolume);
        }
    }
}
