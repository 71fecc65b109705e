using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking.Common
{
    /// <summary>
    /// A document of a tracked shipment (signature proof of delivery, bill of lading, invoice):
    /// whether the carrier has it, and where and how its download went.
    /// </summary>
    [Serializable]
    public class Document
    {
        [Description("Available")]
        public bool Available { get; set; }

        [Description("Downloaded")]
        public bool Downloaded { get; set; }

        [Description("Download Status")]
        public string DownloadStatus { get; set; }

        [Description("Save Path")]
        public string Path { get; set; }

        public Document()
        {
            Available = false;
            Downloaded = false;
            DownloadStatus = "";
            Path = "";
        }
    }
}
