/*
 * Defines the Saturday pickup special service, which starts switched off with its option type set
 * and copies itself through ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Saturday Pickup Special Service Object
    /// </summary>
    [Serializable]
    public class SaturdayPickupSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public SaturdayPickupSpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_SATURDAY_PICKUP;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Clone and this method give the same DeepCopy result, here cast back to
        /// SaturdayPickupSpecialService.
        /// </summary>
        public SaturdayPickupSpecialService CloneObject()
        {
            return (SaturdayPickupSpecialService)ReflectionCopy.DeepCopy(this);
        }
        #endregion

    }

}
