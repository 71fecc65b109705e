using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The shipment holds hazardous materials; the items themselves are given on each package.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class HazMatShipmentLevel : SpecialServicesBaseObject, ICloneable
    {
        public HazMatShipmentLevel()
            : base("Hazardous Materials")
        {
        }

        public HazMatShipmentLevel CloneObject()
        {
            HazMatShipmentLevel clone = (HazMatShipmentLevel)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
