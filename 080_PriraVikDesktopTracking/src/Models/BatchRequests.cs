using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Tracking.Models
{
    /// <summary>
    /// One imported row of a "Track by Tracking Number" batch.
    /// </summary>
    public class BatchTrackRequest
    {
        public BatchTrackRequest() { TrackingNumber = ""; }

        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }
        [Description("Account Number / SPOD Group Number")]
        public string AccountNumber { get; set; }
        [Description("Estimated Ship Date")]
        public DateTime? ShipDate { get; set; }
    }

    /// <summary>
    /// One imported row of a "Track and SPOD download" batch.
    /// </summary>
    public class BatchSPODRequest
    {
        public BatchSPODRequest()
        {
            TrackingNumber = "";
            AccountNumber = "";
        }

        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }
        [Description("Account Number / SPOD Group Number")]
        public string AccountNumber { get; set; }
        [Description("Estimated Ship Date")]
        public DateTime? ShipDate { get; set; }
    }

    /// <summary>
    /// One imported row of a "Track by Reference Number" batch.
    /// </summary>
    public class BatchTrackByReferneceRequest
    {
        public BatchTrackByReferneceRequest()
        {
            Reference = "";
            AccountNumber = "";
            PostalCode = "";
            CountryCode = "";
            DayRange = 5;
        }

        [Description("Reference")]
        public string Reference { get; set; }
        [Description("Estimated Ship Date")]
        public DateTime? ShipDate { get; set; }
        [Description("Account Number")]
        public string AccountNumber { get; set; }
        [Description("Scan Details")]
        public bool DetailScans { get; set; }
        [Description("Search Day Range")]
        public int DayRange { get; set; }
        [Description("Destination Postal Code")]
        public string PostalCode { get; set; }
        [Description("Destination Country Code")]
        public string CountryCode { get; set; }
    }
}
