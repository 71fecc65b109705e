using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One package (or a group of identical packages, see NumberOfPackages) of a shipment. A new
    /// package weighs 0 pounds, counts 1 and has all its parts created.
    /// </summary>
    [Serializable]
    public class Package : ICloneable
    {
        [Description("NOTIMPORTABLE")]
        public string PackageID { get; set; }

        [Description("Weight")]
        public double Weight { get; set; }

        [Description("Weight Units")]
        public WeightType WeightType { get; set; }

        [Description("Number Of Packages")]
        public int NumberOfPackages { get; set; }

        [Description("Package Group Description")]
        public string PackageGroupDescription { get; set; }

        [Description("Dimensions")]
        public Dimensions Dimensions { get; set; }

        [Description("References")]
        public References References { get; set; }

        [Description("Special Services")]
        public PackageSpecialServices SpecialServices { get; set; }

        [Description("NOTIMPORTABLE")]
        public TrackingNumbers TrackingNumber { get; set; }

        public Package()
        {
            PackageID = UniqueID.ObjectID("Package");
            WeightType = WeightType.LBS;
            NumberOfPackages = 1;
            PackageGroupDescription = "";
            Dimensions = new Dimensions();
            References = new References();
            SpecialServices = new PackageSpecialServices();
            TrackingNumber = new TrackingNumbers();
        }

        public Package CloneObject()
        {
            Package p = (Package)MemberwiseClone();
            p.Dimensions = Dimensions.CloneObject();
            p.References = References.CloneObject();
            p.SpecialServices = SpecialServices.CloneObject();
            p.TrackingNumber = TrackingNumber.CloneObject();
            return p;
        }

        public Package Clone()
        {
            return CloneObject();
        }

        object ICloneable.Clone()
        {
            return CloneObject();
        }
    }
}
