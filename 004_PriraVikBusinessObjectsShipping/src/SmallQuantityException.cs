using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The package holds hazardous materials in quantities small enough to be excepted.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class SmallQuantityException : SpecialServicesBaseObject, ICloneable
    {
        public SmallQuantityException()
            : base("Small Quantity Exception")
        {
        }

        public SmallQuantityException CloneObject()
        {
            SmallQuantityException clone = (SmallQuantityException)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
