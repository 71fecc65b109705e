/*
 * Defines the prearranged delivery special service, created disabled with its option type set and
 * cloned through ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Prearranged Special Service Object
    /// </summary>
    [Serializable]
    public class PrearrangedSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public PrearrangedSpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_PREARRANGED_DELIVERY;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// The DeepCopy result is cast back to PrearrangedSpecialService; Clone returns the same
        /// copy typed as object.
        /// </summary>
        public PrearrangedSpecialService CloneObject()
        {
            return (PrearrangedSpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion

    }

}
