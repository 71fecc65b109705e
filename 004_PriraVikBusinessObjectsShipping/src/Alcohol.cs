using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The shipment contains alcohol.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class Alcohol : SpecialServicesBaseObject, ICloneable
    {
        public Alcohol()
            : base("Alcohol")
        {
        }

        public Alcohol CloneObject()
        {
            Alcohol clone = (Alcohol)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
