/*
 * A special-service model for the PELVAVIO_DZ3 option that starts disabled and can produce a copy
 * of itself.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// DZ3 Special Service Class
    /// </summary>
    public class DZ3SpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public DZ3SpecialService ()
            :base()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_DZ3;
        }
     
        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public DZ3SpecialService CloneObject()
        {
            // The DeepCopy result is cast back to DZ3SpecialService, so a result of any other type
            // throws InvalidCastException.
            return (DZ3SpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
