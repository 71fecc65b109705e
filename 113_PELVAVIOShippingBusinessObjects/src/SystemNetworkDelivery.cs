/*
 * Represents a special-service option of type PELVAVIO_SYSTEM_NETWORK_DELIVERY that starts
 * disabled. It copies itself through ReflectionCopy.DeepCopy, which is exposed as both
 * ICloneable.Clone and the typed CloneObject.
 */
using System;
using PriraVik.DataHelper;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class SystemNetworkDelivery : BaseSpecialService, ICloneable 
    {
        public SystemNetworkDelivery()
        {
            this.OptionType = Enums.SpecialServiceTypes.PELVAVIO_SYSTEM_NETWORK_DELIVERY;
            this.Enabled = false;
        }

        public object Clone()
        {
            return CloneObject();
        }

        public SystemNetworkDelivery CloneObject()
        {
            return (SystemNetworkDelivery)ReflectionCopy.DeepCopy(this);
        }

    }
}
