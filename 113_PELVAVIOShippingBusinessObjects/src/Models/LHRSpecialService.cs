/*
 * A special-service model for the PELVAVIO_LHR option, created disabled, with Clone and
 * CloneObject returning the same copy.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// LHR Special Service Class
    /// </summary>
    public class LHRSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public LHRSpecialService ()
            :base()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_LHR;
        }
        
        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public LHRSpecialService CloneObject()
        {
            // The ReflectionCopy.DeepCopy result is cast to LHRSpecialService, which throws
            // InvalidCastException if another type comes back.
            return (LHRSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
