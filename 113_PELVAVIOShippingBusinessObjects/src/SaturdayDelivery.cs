/*
 * Special-service option for Saturday delivery. The constructor sets its option type and leaves it
 * disabled, and CloneObject copies it through the reflection-based DeepCopy.
 */
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class SaturdayDelivery : BaseSpecialService, System.ICloneable
    {
        public SaturdayDelivery()
        {
            OptionType = SpecialServiceTypes.PELVAVIO_SATURDAY_DELIVERY;
            Enabled = false;
        }
        
        public object Clone()
        {
            return CloneObject();
        }
        public SaturdayDelivery CloneObject()
        {
            return (SaturdayDelivery)ReflectionCopy.DeepCopy(this);
        }
    }
}
