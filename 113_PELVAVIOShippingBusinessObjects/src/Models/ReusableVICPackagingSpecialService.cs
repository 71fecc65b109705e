/*
 * A special-service model for the PELVAVIO_RESUABLE_VIC_PACKAGING option that starts disabled and
 * can copy itself through ICloneable or the typed CloneObject.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// ReusableVICPackaging Special Service Class
    /// </summary>
    public class ReusableVICPackaging : BaseSpecialService, ICloneable
    {
        // Constructor
        public ReusableVICPackaging()
            : base()
        {
            // Runs after base(), so these two values override any the base constructor assigned.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_RESUABLE_VIC_PACKAGING;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public ReusableVICPackaging CloneObject()
        {
            return (ReusableVICPackaging)ReflectionCopy.DeepCopy(this);
        }
    }
}
