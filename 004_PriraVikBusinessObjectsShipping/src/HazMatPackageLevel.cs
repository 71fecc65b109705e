using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The hazardous materials of one package: its items, the offeror and signatory and the emergency contact.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class HazMatPackageLevel : SpecialServicesBaseObject, ICloneable
    {
        [Description("Hazardous Items")]
        public List<HazardousItem> HazmatItems { get; set; }

        [Description("Offeror Name")]
        public string OfferorName { get; set; }

        [Description("Signatory Name")]
        public string SignatoryName { get; set; }

        [Description("Emergency Contact Name")]
        public string EmergancyContactName { get; set; }

        [Description("Emergency Phone Number")]
        public Phone EmergencyPhoneNumber { get; set; }

        [Description("Print OP900")]
        public bool PrintOP900 { get; set; }

        [Description("Package Quantity And Type")]
        public string PackageQuantityAndType { get; set; }

        public HazMatPackageLevel()
            : base("Hazardous Materials Package")
        {
            HazmatItems = new List<HazardousItem>();
            OfferorName = "";
            SignatoryName = "";
            EmergancyContactName = "";
            EmergencyPhoneNumber = new Phone();
            PackageQuantityAndType = "";
        }

        public HazMatPackageLevel CloneObject()
        {
            HazMatPackageLevel clone = (HazMatPackageLevel)MemberwiseClone();
            clone.HazmatItems = new List<HazardousItem>(HazmatItems);
            clone.EmergencyPhoneNumber = EmergencyPhoneNumber.CloneObject();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
