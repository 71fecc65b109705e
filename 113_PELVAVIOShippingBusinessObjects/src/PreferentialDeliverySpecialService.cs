/*
 * Defines the preferential delivery special service: a new instance is off and tagged with its
 * option type, and both clone methods use ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Preferential Delivery Special Service Object
    /// </summary>
    [Serializable]
    public class PreferentialDeliverySpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public PreferentialDeliverySpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_PREFERENTIAL_DELIVERY;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Casts the DeepCopy result back to PreferentialDeliverySpecialService; the cast throws
        /// InvalidCastException if another type is returned.
        /// </summary>
        public PreferentialDeliverySpecialService CloneObject()
        {
            return (PreferentialDeliverySpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion

    }

}
