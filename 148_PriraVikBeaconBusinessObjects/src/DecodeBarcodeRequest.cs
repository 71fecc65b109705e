/*
 * Carries the inputs of a barcode decode call: device, track date, location, employee, the barcode
 * text and logging settings.
 */
using System;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Wrapper object to hold the input for the DecodeBarcode API service
    /// </summary>
    public class DecodeBarcodeRequest
    {
        public String DeviceID { get; set; }
        public DateTime TrackDate { get; set; }
        public String LocationCode { get; set; }
        public String EmployeeID { get; set; }
        public String Comments { get; set; }
        public String ASTRABarcode {get;set;}
        public Boolean LoggingEnabled { get; set; }
        public String LoggingPath { get; set; }

        public DecodeBarcodeRequest()
        {
            DeviceID = "";
            // Takes the local time when the object is built, not when it is sent.
            TrackDate = DateTime.Now;
            LocationCode = "";
            EmployeeID = "";
            // The default comment is the fixed marker "DECODEASTRA"; callers that never set
            // Comments send that value.
            Comments = "DECODEASTRA";
            ASTRABarcode = "";
            LoggingEnabled = false;
            LoggingPath = @"C:\BeaconLogging\";
        }
    }
}
