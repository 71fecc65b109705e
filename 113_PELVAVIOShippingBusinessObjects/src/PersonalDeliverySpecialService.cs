/*
 * Defines the personal delivery special service, which a new instance has switched off and tagged
 * with its option type, and copies itself through ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Personal Delivery Special Service
    /// </summary>
    [Serializable]
    public class PersonalDeliverySpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public PersonalDeliverySpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_PERSONAL_DELIVERY;
        }

        #endregion


        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Both Clone and this method return the DeepCopy result, here cast back to
        /// PersonalDeliverySpecialService.
        /// </summary>
        public PersonalDeliverySpecialService CloneObject()
        {
            return (PersonalDeliverySpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion

    }

}
