/*
 * A special-service model for the PELVAVIO_AMS option that starts disabled and can produce a copy
 * of itself through ICloneable.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// AMS Special Service Class
    /// </summary>
    public class AMSSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public AMSSpecialService ()
            :base()
        {
            // The base constructor runs first, so these two assignments replace any values it set.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_AMS;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public AMSSpecialService CloneObject()
        {
            return (AMSSpecialService)ReflectionCopy.DeepCopy(this);
        }

        
    }
}
