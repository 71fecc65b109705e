/*
 * Represents a special-service option of type PELVAVIO_TEMPORARY_EXPORT that starts disabled. It
 * copies itself through ReflectionCopy.DeepCopy, which is exposed as both ICloneable.Clone and the
 * typed CloneObject.
 */
using System;
using PriraVik.DataHelper;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class TemporaryExport : BaseSpecialService, ICloneable 
    {
        public TemporaryExport() 
        { 
            this.OptionType = Enums.SpecialServiceTypes.PELVAVIO_TEMPORARY_EXPORT;
            this.Enabled = false;
        }

        public object Clone()
        {
            return CloneObject();
        }

        public TemporaryExport CloneObject()
        {
            return (TemporaryExport)ReflectionCopy.DeepCopy(this);
        }
    }
}
