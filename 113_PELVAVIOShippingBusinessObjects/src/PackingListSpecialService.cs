/*
 * Defines the packing list special service: it starts disabled with its option type set, and
 * cloning goes through ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using System.Collections.Generic;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Packing List Special Service Object
    /// </summary>
    [Serializable]
    public class PackingListSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public PackingListSpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_PACKING_LIST;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// The cast assumes DeepCopy returns a PackingListSpecialService; Clone wraps this same
        /// result as object for ICloneable callers.
        /// </summary>
        public PackingListSpecialService CloneObject()
        {
            return (PackingListSpecialService)ReflectionCopy.DeepCopy(this);
        }
        #endregion
    }
}
