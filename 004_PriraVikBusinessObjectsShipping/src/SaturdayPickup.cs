using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The shipment is picked up on Saturday.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class SaturdayPickup : SpecialServicesBaseObject, ICloneable
    {
        public SaturdayPickup()
            : base("Saturday Pickup")
        {
        }

        public SaturdayPickup CloneObject()
        {
            SaturdayPickup clone = (SaturdayPickup)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
