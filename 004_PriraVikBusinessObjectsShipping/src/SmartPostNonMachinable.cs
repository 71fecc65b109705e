using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The SmartPost package cannot go through sorting machines.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class SmartPostNonMachinable : SpecialServicesBaseObject, ICloneable
    {
        public SmartPostNonMachinable()
            : base("Non-Machinable")
        {
        }

        public SmartPostNonMachinable CloneObject()
        {
            SmartPostNonMachinable clone = (SmartPostNonMachinable)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
