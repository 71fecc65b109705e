/*
 * A special-service model for the PELVAVIO_SYD option that starts disabled and can copy itself
 * through ICloneable.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// SYD Special Service Class
    /// </summary>
    public class SYDSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public SYDSpecialService ()
            :base()
        {
            // Set after the base constructor runs, so these values replace any it assigned.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_SYD;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public SYDSpecialService CloneObject()
        {
            return (SYDSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
