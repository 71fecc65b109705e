using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The reply to an IPD create, confirm or delete: the consolidation as the carrier returned
    /// it, and the error flag and messages.
    /// </summary>
    [Serializable]
    public class IPDReply
    {
        [Description("Error")]
        public bool Error { get; set; }

        [Description("Messages")]
        public List<Message> Messages { get; set; }

        [Description("IPD")]
        public IPD IPD { get; set; }

        public IPDReply()
        {
            Messages = new List<Message>();
            IPD = new IPD();
        }
    }
}
