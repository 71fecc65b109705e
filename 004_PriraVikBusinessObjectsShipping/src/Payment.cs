using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Who pays the transportation charges and on which account. A new payment is billed to the
    /// sender.
    /// </summary>
    [Serializable]
    public class Payment : ICloneable
    {
        [Description("Payment Type")]
        public PaymentTypes PaymentType { get; set; }

        [Description("Payor Account Number")]
        public string AccountNumber { get; set; }

        [Description("Carrier")]
        public CarrierType Carrier { get; set; }

        [Description("Enabled")]
        public bool IsEnabled { get; set; }

        public Payment()
        {
            PaymentType = PaymentTypes.Sender;
            AccountNumber = "";
            Carrier = CarrierType.None;
            IsEnabled = true;
        }

        public Payment CloneObject()
        {
            return new Payment { PaymentType = PaymentType, AccountNumber = AccountNumber, Carrier = Carrier, IsEnabled = IsEnabled };
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
