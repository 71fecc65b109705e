using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// FiscalRepLGG Special Service Class
    /// </summary>
    public class FiscalRepLGGSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public FiscalRepLGGSpecialService()
            : base()
        {
            Enabled = false;
            // This class is named FiscalRepLGG, but the option type it sets is
            // PELVAVIO_FORMAL_CLEARANCE; the new service also starts disabled.
            OptionType = SpecialServiceTypes.PELVAVIO_FORMAL_CLEARANCE;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public FiscalRepLGGSpecialService CloneObject()
        {
            // The copy comes from ReflectionCopy.DeepCopy, cast back to this class.
            return (FiscalRepLGGSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
