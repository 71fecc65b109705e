/*
 * A special-service model for the PELVAVIO_SPECIAL_HANDLING option that starts disabled and can
 * copy itself through ICloneable or CloneObject.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// SpecialHandling Special Service Class
    /// </summary>
    public class SpecialHandlingSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public SpecialHandlingSpecialService()
            : base()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_SPECIAL_HANDLING;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public SpecialHandlingSpecialService CloneObject()
        {
            // The DeepCopy result is cast back to SpecialHandlingSpecialService; a result of
            // another type would throw InvalidCastException.
            return (SpecialHandlingSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
