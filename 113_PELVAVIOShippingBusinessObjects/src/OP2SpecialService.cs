/*
 * Defines the OP2 special service, built disabled with its option type set and copied by
 * ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// OP2 Special Service Object
    /// </summary>
    [Serializable]
    public class OP2SpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public OP2SpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_OP2;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }

        /// <summary>
        /// Clone calls this method, so both return the same copy; the DeepCopy result is cast back
        /// to OP2SpecialService.
        /// </summary>
        public OP2SpecialService CloneObject()
        {
            return (OP2SpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion

    }

}
