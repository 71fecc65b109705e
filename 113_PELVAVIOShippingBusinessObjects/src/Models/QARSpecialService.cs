/*
 * A special-service model for the PELVAVIO_QAR option that starts disabled and can copy itself
 * through ICloneable.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// QAR Special Service Class
    /// </summary>
    public class QARSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public QARSpecialService ()
            :base()
        {
            // Assigned after the base constructor runs, so these override anything it set.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_QAR;
        }
        
        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public QARSpecialService CloneObject()
        {
            return (QARSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
