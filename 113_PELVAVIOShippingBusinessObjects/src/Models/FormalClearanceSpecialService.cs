/*
 * A special-service model for the PELVAVIO_FORMAL_CLEARANCE option that starts disabled and copies
 * itself through ReflectionCopy.DeepCopy.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// FormalClearance Special Service Class
    /// </summary>
    public class FormalClearanceSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public FormalClearanceSpecialService()
            : base()
        {
            // The base constructor has already run here, so this disabled state and option type
            // replace anything it set.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_FORMAL_CLEARANCE;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public FormalClearanceSpecialService CloneObject()
        {
            return (FormalClearanceSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
