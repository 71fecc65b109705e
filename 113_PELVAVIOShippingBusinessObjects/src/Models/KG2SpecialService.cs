/*
 * A special-service model for the PELVAVIO_KG2 option, created disabled and copyable through
 * ICloneable.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// KG2 Special Service Class
    /// </summary>
    public class KG2SpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public KG2SpecialService ()
            :base()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_KG2;
        }

        // ICloneable Implementation
        public object Clone()
        {
            // Hands back the CloneObject copy typed as object, as ICloneable requires; callers
            // wanting the concrete type can call CloneObject.
            return CloneObject();
        }
        public KG2SpecialService CloneObject()
        {
            return (KG2SpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
