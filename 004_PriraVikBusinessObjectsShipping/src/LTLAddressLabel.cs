using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Address labels printed for an LTL freight shipment.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class LTLAddressLabel : SpecialServicesBaseObject, ICloneable
    {
        [Description("Number Of Copies")]
        public int? NumberOfCopies { get; set; }

        public LTLAddressLabel()
            : base("LTL Address Label")
        {
        }

        public LTLAddressLabel CloneObject()
        {
            LTLAddressLabel clone = (LTLAddressLabel)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
