using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One line of an LTL freight shipment: handling units of one packaging and freight class.
    /// A new line holds one pallet of 0 pounds.
    /// </summary>
    [Serializable]
    public class LTLLineItem : ICloneable
    {
        [Description("Description")]
        public string Description { get; set; }

        [Description("Packaging")]
        public LTLPackaging Packaging { get; set; }

        [Description("Freight Class")]
        public LTLNMFCClassType NMFCClass { get; set; }

        [Description("NMFC Item Number")]
        public string NMFCItemNumber { get; set; }

        [Description("Weight")]
        public double Weight { get; set; }

        [Description("Weight Units")]
        public WeightType WeightType { get; set; }

        [Description("Dimensions")]
        public Dimensions Dimensions { get; set; }

        [Description("Number Of Handling Units")]
        public int NumberOfHandlingUnits { get; set; }

        [Description("Number Of Packages")]
        public int NumberOfPackages { get; set; }

        [Description("Purchase Order Number")]
        public string PurchaseOrderNumber { get; set; }

        [Description("Hazardous Materials")]
        public bool HazMatFlag { get; set; }

        public LTLLineItem()
        {
            Description = "";
            NMFCItemNumber = "";
            WeightType = WeightType.LBS;
            Dimensions = new Dimensions();
            NumberOfHandlingUnits = 1;
            NumberOfPackages = 1;
            PurchaseOrderNumber = "";
        }

        public LTLLineItem CloneObject()
        {
            LTLLineItem l = (LTLLineItem)MemberwiseClone();
            l.Dimensions = Dimensions.CloneObject();
            return l;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
