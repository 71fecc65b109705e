using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Options of an international return shipment.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class InternationalReturns : SpecialServicesBaseObject, ICloneable
    {
        public InternationalReturns()
            : base("International Returns")
        {
        }

        public InternationalReturns CloneObject()
        {
            InternationalReturns clone = (InternationalReturns)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
