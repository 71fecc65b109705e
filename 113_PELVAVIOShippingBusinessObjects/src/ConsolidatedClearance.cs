/*
 * Represents consolidated clearance as a special service carrying only its option type and an
 * enabled flag, which starts false. Copies come from ReflectionCopy.DeepCopy.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class ConsolidatedClearance: BaseSpecialService, ICloneable
    {
        public ConsolidatedClearance()
        {
            OptionType = Enums.SpecialServiceTypes.PELVAVIO_CONSOLIDATED_CLEARANCE;
            Enabled = false;   
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public ConsolidatedClearance CloneObject()
        {
            return (ConsolidatedClearance)ReflectionCopy.DeepCopy(this);
        }
    }

}
