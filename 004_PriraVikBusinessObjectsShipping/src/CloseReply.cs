using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The reply to an end-of-day close: the error flag and the messages returned.
    /// </summary>
    [Serializable]
    public class CloseReply
    {
        [Description("Error")]
        public bool Error { get; set; }

        [Description("Messages")]
        public List<Message> Messages { get; set; }

        public CloseReply()
        {
            Messages = new List<Message>();
        }
    }
}
