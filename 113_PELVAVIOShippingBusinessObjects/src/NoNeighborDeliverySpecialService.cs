/*
 * Defines the no neighbor delivery special service, disabled on creation and tagged with its
 * option type, with cloning done by ReflectionCopy.DeepCopy.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Enums;

    [Serializable]
    public class NoNeighborDeliverySpecialService :BaseSpecialService,ICloneable
    {
        /// <summary>
        /// The base constructor runs implicitly first, then this turns the service off and sets its
        /// option type.
        /// </summary>
        public NoNeighborDeliverySpecialService()
        {
            this.Enabled = false;
            this.OptionType = SpecialServiceTypes.PELVAVIO_NO_DELIVERY_NEIGHBOR;
        }

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public NoNeighborDeliverySpecialService CloneObject()
        {
            return (NoNeighborDeliverySpecialService)ReflectionCopy.DeepCopy(this);
        }

        #endregion
    }
}
