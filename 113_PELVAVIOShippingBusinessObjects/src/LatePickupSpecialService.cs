/*
 * Defines the late pickup special service, created disabled and marked with its option type, and
 * copied through ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Late Pickup Special Service Object
    /// </summary>
    [Serializable]
    public class LatePickupSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public LatePickupSpecialService():base()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_LATE_PICKUP;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// The cast back to LatePickupSpecialService expects DeepCopy to return this same type; any
        /// other type would make it throw InvalidCastException.
        /// </summary>
        public LatePickupSpecialService CloneObject()
        {
            return (LatePickupSpecialService)ReflectionCopy.DeepCopy(this);
        }
        #endregion
    }
}
