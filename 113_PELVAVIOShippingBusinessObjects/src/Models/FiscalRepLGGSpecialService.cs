/*
 * A special-service model for the PELVAVIO_FISCAL_REP_LGG option; each new instance starts
 * disabled, and Clone delegates to the typed CloneObject for its copy.
 */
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
            // Runs after the base constructor, so these values override any it assigned.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_FISCAL_REP_LGG;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public FiscalRepLGGSpecialService CloneObject()
        {
            return (FiscalRepLGGSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
