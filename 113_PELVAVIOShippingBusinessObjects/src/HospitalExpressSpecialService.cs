/*
 * Defines the hospital express special service: a new instance starts disabled with its option
 * type set, and Clone and CloneObject both hand back a ReflectionCopy.DeepCopy of it.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Hospital Express Special Service Object
    /// </summary>
    [Serializable]
    public class HospitalExpressSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        /// <summary>
        /// The explicit base() call runs the BaseSpecialService constructor before Enabled and
        /// OptionType are set here.
        /// </summary>
        public HospitalExpressSpecialService():base()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_HOSPITAL_EXPRESS;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public HospitalExpressSpecialService CloneObject()
        {
            return (HospitalExpressSpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion
    }
}
