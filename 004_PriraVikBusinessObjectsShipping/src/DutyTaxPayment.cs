using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Who pays the duties and taxes of an international shipment and on which account.
    /// </summary>
    [Serializable]
    public class DutyTaxPayment : ICloneable
    {
        [Description("Duties/Taxes Payment Type")]
        public DutyTaxPaymentTypes PaymentType { get; set; }

        [Description("Duties/Taxes Account Number")]
        public string AccountNumber { get; set; }

        public DutyTaxPayment()
        {
            PaymentType = DutyTaxPaymentTypes.NONE;
            AccountNumber = "";
        }

        public DutyTaxPayment CloneObject()
        {
            return (DutyTaxPayment)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
