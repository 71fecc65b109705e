using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The reply to a delete: the tracking number deleted, the new status, and the error flag and
    /// messages.
    /// </summary>
    [Serializable]
    public class DeleteReply
    {
        [Description("ID")]
        public string ID { get; set; }

        [Description("Error")]
        public bool Error { get; set; }

        [Description("Messages")]
        public List<Message> Messages { get; set; }

        [Description("Status")]
        public ShipmentStatus Status { get; set; }

        [Description("Tracking Number")]
        public TrackingNumbers TrackingNumber { get; set; }

        [Description("Transaction Platform")]
        public string TransactionPlatform { get; set; }

        [Description("NOTIMPORTABLE")]
        public string Transacation { get; set; }

        public DeleteReply()
        {
            ID = "";
            Messages = new List<Message>();
            Status = ShipmentStatus.Deleted;
            TrackingNumber = new TrackingNumbers();
            TransactionPlatform = "";
            Transacation = "";
        }
    }
}
