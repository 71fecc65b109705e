using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The package is not in standard packaging.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class NonStandardPackage : SpecialServicesBaseObject, ICloneable
    {
        public NonStandardPackage()
            : base("Non-Standard Package")
        {
        }

        public NonStandardPackage CloneObject()
        {
            NonStandardPackage clone = (NonStandardPackage)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
