/*
 * A special-service model tagged with the PELVAVIO_CGN option, created disabled and copyable
 * through ICloneable.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
   /// <summary>
    /// CGN Special Service Class
    /// </summary>
    public class CGNSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public CGNSpecialService ()
            :base()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_CGN;
        } 

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        /// <summary>
        /// Typed form of Clone; the cast on the ReflectionCopy.DeepCopy result throws
        /// InvalidCastException if another type comes back.
        /// </summary>
        public CGNSpecialService CloneObject()
        {
            return (CGNSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
