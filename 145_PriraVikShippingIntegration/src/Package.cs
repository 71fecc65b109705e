/*
 * Describes one package line: weight and its unit, package count, dimensions, declared value,
 * references, special services and tracking identifiers.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.Integration
{
    public class Package
    {
        public decimal? Weight { get; set; }
        public int NumberOfPackages { get; set; }
        public Dimensions Dimensions { get; set; }
        public decimal? DeclaredValue { get; set; }
        public References References { get; set; }
        public PackageSpecialServices SpecialServices { get; set; }

        public string TrackingNumber { get; set; }
        public string UniquePackageID { get; set; }

        public WeightType WeightType { get; set; }

        /// <summary>
        /// Weight and DeclaredValue start at 0 rather than null, and every nested object is
        /// created, so a new package has no null members.
        /// </summary>
        public Package()
        {
            Weight = 0;
            WeightType = WeightType.LBS;
            NumberOfPackages = 1;
            Dimensions = new Dimensions();
            DeclaredValue = 0;
            References = new References();
            SpecialServices = new PackageSpecialServices();
            TrackingNumber = "";
            UniquePackageID = "";
        }
    }
}
