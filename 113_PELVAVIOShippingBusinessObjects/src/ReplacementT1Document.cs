/*
 * Special-service option for a replacement T1 document. The constructor fixes its option type to
 * that enum value and starts it disabled, and CloneObject copies it through
 * ReflectionCopy.DeepCopy.
 */
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class ReplacementT1Document : BaseSpecialService, System.ICloneable
    {
        public ReplacementT1Document()
        {
            OptionType = SpecialServiceTypes.PELVAVIO_REPLACEMENT_T1_DOCUMENT;
            Enabled = false;
        }
        
        public object Clone()
        {
            return CloneObject();
        }
        public ReplacementT1Document CloneObject()
        {
            return (ReplacementT1Document)ReflectionCopy.DeepCopy(this);
        }
    }
}
