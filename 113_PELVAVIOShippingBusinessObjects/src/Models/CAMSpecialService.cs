/*
 * A special-service model for the PELVAVIO_CAM option; it starts disabled, and Clone or
 * CloneObject return a copy of it.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// CAM Special Service Class
    /// </summary>
    public class CAMSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public CAMSpecialService ()
            :base()
        {
            // These are set after base() has run, so they win over any defaults it assigned.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_CAM;
        } 
        
        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public CAMSpecialService CloneObject()
        {
            return (CAMSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
