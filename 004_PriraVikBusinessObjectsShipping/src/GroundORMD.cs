using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The package holds other regulated materials (ORMD) sent by ground.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class GroundORMD : SpecialServicesBaseObject, ICloneable
    {
        public GroundORMD()
            : base("Ground ORMD")
        {
        }

        public GroundORMD CloneObject()
        {
            GroundORMD clone = (GroundORMD)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
