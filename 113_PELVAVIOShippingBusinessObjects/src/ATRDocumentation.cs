/*
 * Defines the ATR documentation special service; the constructor sets its option type and leaves
 * it disabled, and both clone methods return ReflectionCopy.DeepCopy of this object cast back to
 * ATRDocumentation.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class ATRDocumentation : BaseSpecialService, ICloneable
    {
        public ATRDocumentation ()
            : base ()
        {
            OptionType = Enums.SpecialServiceTypes.PELVAVIO_ATR_DOCUMENTATION;
            Enabled = false;
        }

        public object Clone()
        {
            return CloneObject();
        }

        public ATRDocumentation CloneObject()
        {
            return (ATRDocumentation)ReflectionCopy.DeepCopy(this);
        }
    }
}
