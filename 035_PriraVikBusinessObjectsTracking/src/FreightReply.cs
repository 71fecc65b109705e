using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// The freight document IDownloadFreight returns: the PDF bytes in Letter, or Error and Message.
    /// </summary>
    [Serializable]
    public class FreightReply
    {
        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Letter")]
        public byte[] Letter { get; set; }

        [Description("Error")]
        public bool Error { get; set; }

        [Description("Message")]
        public string Message { get; set; }

        public FreightReply()
        {
            TrackingNumber = "";
            Letter = new byte[0];
            Error = false;
            Message = "";
        }
    }
}
