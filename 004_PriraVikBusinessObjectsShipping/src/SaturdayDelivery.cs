using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The shipment is delivered on Saturday.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class SaturdayDelivery : SpecialServicesBaseObject, ICloneable
    {
        public SaturdayDelivery()
            : base("Saturday Delivery")
        {
        }

        public SaturdayDelivery CloneObject()
        {
            SaturdayDelivery clone = (SaturdayDelivery)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
