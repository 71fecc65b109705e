/*
 * Defines the return shipment special service, built disabled with its option type set and cloned
 * through ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    [Serializable]
    public class ReturnShipmentSpecialService : BaseSpecialService, ICloneable
    {
        #region Constructor

        public ReturnShipmentSpecialService():base()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_RETURN_SHIPMENT;
        }


        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        
        /// <summary>
        /// Casts the DeepCopy result back to ReturnShipmentSpecialService; Clone returns the same
        /// copy as object.
        /// </summary>
        public ReturnShipmentSpecialService CloneObject()
        {
            return (ReturnShipmentSpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion

    }

}
