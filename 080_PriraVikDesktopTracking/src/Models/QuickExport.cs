using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Desktop.Tracking.Models
{
    /// <summary>
    /// One tracking result as the quick export writes it (CSV or Excel); the descriptions are the
    /// column headers, and the imported values come first.
    /// </summary>
    public class QuickExport
    {
        public QuickExport()
        {
            ImportValuesToExportOrPrint = new Dictionary<string, object>();
        }

        [Description("Delivered")]
        public bool Delivered { get; set; }
        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }
        [Description("Master Tracking Number")]
        public string MasterTrackingNumber { get; set; }
        [Description("Ship Date")]
        public string ShipDate { get; set; }
        [Description("Pickup Date")]
        public string PickupDate { get; set; }
        [Description("Actual Delivery Date")]
        public string ActualDeliveryDate { get; set; }
        [Description("Service Type")]
        public string ServiceType { get; set; }
        [Description("Status")]
        public string Status { get; set; }
        [Description("Sign By")]
        public string SignBy { get; set; }
        [Description("Sender")]
        public string Sender { get; set; }
        [Description("Recipient")]
        public string Recipient { get; set; }
        [Description("Weight")]
        public string Weight { get; set; }
        [Description("Delivery Location")]
        public string DeliveryLocation { get; set; }
        [Description("Shipper Address1")]
        public string ShipperAddress1 { get; set; }
        [Description("Shipper Address2")]
        public string ShipperAddress2 { get; set; }
        [Description("Shipper City")]
        public string ShipperCity { get; set; }
        [Description("Shipper State")]
        public string ShipperState { get; set; }
        [Description("Shipper Country")]
        public string ShipperCountry { get; set; }
        [Description("Shipper Postal Code")]
        public string ShipperZip { get; set; }
        [Description("Address1")]
        public string Address1 { get; set; }
        [Description("Address2")]
        public string Address2 { get; set; }
        [Description("City")]
        public string City { get; set; }
        [Description("State")]
        public string State { get; set; }
        [Description("Country")]
        public string Country { get; set; }
        [Description("Postal Code")]
        public string Zip { get; set; }
        [Description("Residential")]
        public bool Residential { get; set; }
        [Description("Reference")]
        public string Reference { get; set; }
        [Description("PO Number")]
        public string PONumber { get; set; }
        [Description("Invoice")]
        public string Invoice { get; set; }
        [Description("Department")]
        public string Department { get; set; }
        [Description("Identifiers")]
        public string Identifers { get; set; }
        [Description("SPOD Available")]
        public bool IsImageAvailable { get; set; }
        [Description("Exception Scans")]
        public string ExceptionScans { get; set; }
        [Description("All Scans")]
        public string AllScans { get; set; }

        public Dictionary<string, object> ImportValuesToExportOrPrint { get; set; }
    }
}
