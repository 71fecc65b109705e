/*
 * Special-service option that starts disabled with the collection-by-customer option type. Clone
 * and CloneObject both return the result of ReflectionCopy.DeepCopy on this instance, cast back to
 * this class.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class CollectionByCustomerSpecialService : BaseSpecialService, ICloneable
    {
        public CollectionByCustomerSpecialService()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_COLLECTION_BY_CUSTOMER;
        }


        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public CollectionByCustomerSpecialService CloneObject()
        {
            return (CollectionByCustomerSpecialService)ReflectionCopy.DeepCopy(this);
        }
        #endregion
    }


}
