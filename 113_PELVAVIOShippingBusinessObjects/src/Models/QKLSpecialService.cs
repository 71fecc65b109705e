/*
 * A special-service model for the PELVAVIO_QKL option that starts disabled and can copy itself
 * through ICloneable.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// QKL Special Service Class
    /// </summary>
    public class QKLSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public QKLSpecialService ()
            :base()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_QKL;
        }
        
        // ICloneable Implementation
        public object Clone()
        {
            // Returns the same copy as CloneObject, typed as object to satisfy ICloneable;
            // CloneObject gives it with its concrete type.
            return CloneObject();
        }
        public QKLSpecialService CloneObject()
        {
            return (QKLSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
