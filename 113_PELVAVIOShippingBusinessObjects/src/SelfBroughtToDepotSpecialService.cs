/*
 * Defines the self-brought-to-depot special service: a new instance is disabled and tagged with
 * its option type, and copies come from ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    [Serializable]
    public class SelfBroughtToDepotSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        /// <summary>
        /// The explicit base() call runs the base constructor first, then Enabled and OptionType
        /// are set.
        /// </summary>
        public SelfBroughtToDepotSpecialService():base()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_SELF_BROUGHT_TO_DEPOT;
        }

        #endregion


        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public SelfBroughtToDepotSpecialService CloneObject()
        {
            return (SelfBroughtToDepotSpecialService)ReflectionCopy.DeepCopy(this);
        }
        #endregion
    }

}
