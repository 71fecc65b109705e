/*
 * A special-service model for the PELVAVIO_CHD option that is created disabled and can copy
 * itself.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// CHD Special Service Class
    /// </summary>
    public class CHDSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public CHDSpecialService ()
            :base()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_CHD;
        }
        
        // ICloneable Implementation
        public object Clone()
        {
            // Returns the same copy as CloneObject, only typed as object to meet the ICloneable
            // contract.
            return CloneObject();
        }
        public CHDSpecialService CloneObject()
        {
            return (CHDSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
