using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The reply to a child meter registration: the meter number assigned, the sender it was
    /// registered for, and the error flag and messages.
    /// </summary>
    [Serializable]
    public class ChildMeterRegistrationReply
    {
        [Description("ID")]
        public string ID { get; set; }

        [Description("Error")]
        public bool Error { get; set; }

        [Description("Messages")]
        public List<Message> Messages { get; set; }

        [Description("Meter Number")]
        public string MeterNumber { get; set; }

        [Description("Sender")]
        public Sender Sender { get; set; }

        [Description("Transaction Platform")]
        public string TransactionPlatform { get; set; }

        [Description("NOTIMPORTABLE")]
        public string Transacation { get; set; }

        public ChildMeterRegistrationReply()
        {
            ID = "";
            Messages = new List<Message>();
            MeterNumber = "";
            TransactionPlatform = "";
            Transacation = "";
        }
    }
}
