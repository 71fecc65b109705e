/*
 * Defines the temperature controlled special service, created disabled and marked with its option
 * type, with both clone methods built on ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    /// <summary>
    /// Temperature Controlled Special Service Object
    /// </summary>
    [Serializable]
    public class TemperatureControlledSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public TemperatureControlledSpecialService():base()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_TEMPERATURE_CONTROLLED;
        }

        #endregion


        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Casts the DeepCopy result back to TemperatureControlledSpecialService; the cast throws
        /// InvalidCastException if a different type comes back.
        /// </summary>
        public TemperatureControlledSpecialService CloneObject()
        {
            return (TemperatureControlledSpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion
    }

}
