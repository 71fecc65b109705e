/*
 * Represents the enhanced security programme special service, which carries only its option type
 * and an enabled flag that starts false. Clones come from ReflectionCopy.DeepCopy.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class EnhancedSecurityProgramme : BaseSpecialService, ICloneable
    {
        public EnhancedSecurityProgramme()
        {
            OptionType = Enums.SpecialServiceTypes.PELVAVIO_ENHANCED_SECURITY_PROGRAM;
            Enabled = false;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public EnhancedSecurityProgramme CloneObject()
        {
            return (EnhancedSecurityProgramme)ReflectionCopy.DeepCopy(this);
        }
    }

}
