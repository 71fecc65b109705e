/*
 * Defines the pre-paid special service: new instances are disabled and carry their option type,
 * and copies come from ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Pre Paid Special Service Object
    /// </summary>
    [Serializable]
    public class PrePaidSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public PrePaidSpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_PRE_PAID;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Clone forwards here, so both paths produce the same DeepCopy result cast back to
        /// PrePaidSpecialService.
        /// </summary>
        public PrePaidSpecialService CloneObject()
        {
            return (PrePaidSpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion

    }

}
