using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Instructions printed for the party sending the return.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class ReturnShipperInstructions : SpecialServicesBaseObject, ICloneable
    {
        [Description("Return Instructions")]
        public string ShipperInstructions { get; set; }

        public ReturnShipperInstructions()
            : base("Return Instructions")
        {
            ShipperInstructions = "";
        }

        public ReturnShipperInstructions CloneObject()
        {
            ReturnShipperInstructions clone = (ReturnShipperInstructions)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
