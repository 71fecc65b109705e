/*
 * A special-service model for the PELVAVIO_DTA option, created disabled and copyable through
 * ICloneable or the typed CloneObject.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// DTA Special Service Class
    /// </summary>
    public class DTASpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public DTASpecialService ()
            :base()
        {
            // Assigned after base() runs, so these values replace any the base constructor set.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_DTA;
        }
        
        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public DTASpecialService CloneObject()
        {
            return (DTASpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
