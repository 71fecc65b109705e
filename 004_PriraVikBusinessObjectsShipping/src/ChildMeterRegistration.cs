using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A request to register a child meter for a sender on a shipping server: the sender, the
    /// server, the meter and origin indicators and the download and client settings sent with it.
    /// </summary>
    [Serializable]
    public class ChildMeterRegistration
    {
        [Description("Sender")]
        public Sender Sender { get; set; }

        [Description("Shipping Server")]
        public FSMSServer FSMS { get; set; }

        [Description("Origin")]
        public OriginIndicator Origin { get; set; }

        [Description("Meter Indicator")]
        public MeterIndicator MeterIndicator { get; set; }

        [Description("Download Flags")]
        public string DownloadFlags { get; set; }

        [Description("ACU Solution Type")]
        public string ACUSolutionType { get; set; }

        [Description("ACU Indicator")]
        public string ACUIndicator { get; set; }

        [Description("Client Product Name")]
        public string ClientProductName { get; set; }

        public ChildMeterRegistration()
        {
            Sender = new Sender();
            DownloadFlags = "";
            ACUSolutionType = "";
            ACUIndicator = "";
            ClientProductName = "";
        }
    }
}
