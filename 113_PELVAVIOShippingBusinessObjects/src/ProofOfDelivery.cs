/*
 * Defines the proof of delivery special service, created switched off with its option type set and
 * copied by ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Proof Of Delivery
    /// </summary>
    [Serializable]
    public class ProofOfDelivery : BaseSpecialService,ICloneable 
    {
        #region Constructor

        /// <summary>
        /// The base constructor runs implicitly before Enabled and OptionType are set here.
        /// </summary>
        public ProofOfDelivery()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_POD;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public ProofOfDelivery CloneObject()
        {
            return (ProofOfDelivery)ReflectionCopy.DeepCopy(this);
        }

        #endregion
    }
}
