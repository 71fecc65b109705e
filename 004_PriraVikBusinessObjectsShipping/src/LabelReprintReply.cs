using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The reply to a label reprint: the tracking number reprinted, and the error flag and
    /// messages.
    /// </summary>
    [Serializable]
    public class LabelReprintReply
    {
        [Description("ID")]
        public string ID { get; set; }

        [Description("Error")]
        public bool Error { get; set; }

        [Description("Messages")]
        public List<Message> Messages { get; set; }

        [Description("Tracking Number")]
        public TrackingNumbers TrackingNumber { get; set; }

        [Description("Transaction Platform")]
        public string TransactionPlatform { get; set; }

        [Description("NOTIMPORTABLE")]
        public string Transacation { get; set; }

        public LabelReprintReply()
        {
            ID = "";
            Messages = new List<Message>();
            TrackingNumber = new TrackingNumbers();
            TransactionPlatform = "";
            Transacation = "";
        }
    }
}
