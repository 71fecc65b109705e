using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Delivery is made only once the recipient accepts the invoice.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class DeliveryOnInvoiceAcceptance : SpecialServicesBaseObject, ICloneable
    {
        public DeliveryOnInvoiceAcceptance()
            : base("Delivery On Invoice Acceptance")
        {
        }

        public DeliveryOnInvoiceAcceptance CloneObject()
        {
            DeliveryOnInvoiceAcceptance clone = (DeliveryOnInvoiceAcceptance)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
