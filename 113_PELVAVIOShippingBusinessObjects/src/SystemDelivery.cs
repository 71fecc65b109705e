/*
 * Represents a special-service option of type PELVAVIO_SYSTEM that starts disabled. It copies
 * itself through ReflectionCopy.DeepCopy, which is exposed both as the untyped ICloneable.Clone
 * and as the typed CloneObject.
 */
using System;
using PriraVik.DataHelper;
using PriraVik.BusinessObjects.Shipping;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class SystemDelivery : BaseSpecialService, ICloneable 
    {
        public SystemDelivery()
        {
            this.OptionType = Enums.SpecialServiceTypes.PELVAVIO_SYSTEM;
            this.Enabled = false;
        }

        public object Clone()
        {

            return CloneObject();
        }

        public SystemDelivery CloneObject()
        {
            return (SystemDelivery)ReflectionCopy.DeepCopy(this);
        }
    }
}
