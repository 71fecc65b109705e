using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The package holds lithium batteries.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class LithiumBattery : SpecialServicesBaseObject, ICloneable
    {
        public LithiumBattery()
            : base("Lithium Battery")
        {
        }

        public LithiumBattery CloneObject()
        {
            LithiumBattery clone = (LithiumBattery)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
