/*
 * Defines the held-to-pickup special service: a new instance is switched off and tagged with its
 * own option type.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;

    /// <summary>
    /// Held To Pickup Special Service
    /// </summary>
    [Serializable]
    public class HeldToPickupSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public HeldToPickupSpecialService():base()
        {
            this.Enabled = false;
            this.OptionType = Enums.SpecialServiceTypes.PELVAVIO_HELD_TO_PICKUP;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Copies through ReflectionCopy.DeepCopy and casts the result back to this type; Clone
        /// returns the same copy typed as object for ICloneable callers.
        /// </summary>
        public HeldToPickupSpecialService CloneObject()
        {
            return (HeldToPickupSpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion
    }
}
