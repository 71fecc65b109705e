using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// Asks IDownloadFreight for one freight document of a shipment, like SPODRequest does for a
    /// proof of delivery. FreightAccount, when set, is sent as the secure account of the search.
    /// </summary>
    [Serializable]
    public class FreightRequest
    {
        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Ship Date")]
        public DateTime? ShipDate { get; set; }

        [Description("Freight Account")]
        public string FreightAccount { get; set; }

        [Description("Document Type")]
        public FreightDocumentType FreightDocumentType { get; set; }

        public FreightRequest()
        {
            TrackingNumber = "";
            ShipDate = null;
            FreightAccount = "";
        }
    }
}
