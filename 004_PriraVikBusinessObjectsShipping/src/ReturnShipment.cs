using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A return label is made with the outbound shipment.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class ReturnShipment : SpecialServicesBaseObject, ICloneable
    {
        public ReturnShipment()
            : base("Returns")
        {
        }

        public ReturnShipment CloneObject()
        {
            ReturnShipment clone = (ReturnShipment)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
