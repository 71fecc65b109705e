/*
 * Wraps a shipment rating reply's messages, error flag and charges for this module, with a
 * parameterless form that starts empty and error-free. Message joins every message's text, each
 * followed by "; ", so two messages A and B give "A; B; " and none gives an empty string.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class RateReply
    {
        public RateReply(ShipmentReply r)
        {
            Messages = r.Messages;
            Error = r.Error;
            Charges = r.Charges;
        }
        public RateReply()
        {
            Messages = new List<Message>();
            Error = false;
            Charges = new Charges();
        }
        public List<Message> Messages { get; set; }
        public Charges Charges { get; set; }
        public bool Error { get; set; }
        public string Message
        {
            get
            {
                string msg = "";
                foreach (Message m in this.Messages)
                {
                    msg += m.ToStringWithoutPackagNo + "; ";
                }
                return msg;
            }
        }
    }
}
