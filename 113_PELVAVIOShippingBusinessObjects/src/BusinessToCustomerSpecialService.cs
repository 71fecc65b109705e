/*
 * Special-service option that starts disabled with the business-to-customer option type. Clone and
 * CloneObject both return the result of ReflectionCopy.DeepCopy on this instance, cast back to
 * this class.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class BusinessToCustomerSpecialService : BaseSpecialService, ICloneable
    {
        public BusinessToCustomerSpecialService()
        {
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_BUSINESS_TO_CUSTOMER;
        }

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public BusinessToCustomerSpecialService CloneObject()
        {
            return (BusinessToCustomerSpecialService)ReflectionCopy.DeepCopy(this);
        }
        #endregion
    }
}
