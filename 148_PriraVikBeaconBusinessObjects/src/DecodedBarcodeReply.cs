/*
 * Holds the fields returned from decoding a barcode: service and package codes, tracking and air
 * waybill numbers, routing, origin and destination details, days in movement, postal codes, a
 * highest severity and a list of messages. A new reply starts with FAILURE severity, so one that
 * is never filled in reads as failed. CommitmentCode is the one derived value, read from Routing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class DecodedBarcodeReply
    {
        [Description("Barcode")]
        public String Barcode { get; set; }

        [Description("Base Service Code")]
        public String BaseServiceCode { get; set; }

        [Description("Package Type Code")]
        public String PackageTypeCode {get; set; }

        [Description("Form ID")]
        public String FormID {get; set; }

        [Description("Tracking Number")]
        public String TrackingNumber { get; set; }

        [Description("Delivery Handling Code")]
        public String DeliveryHandlingCode {get; set; }

        [Description("URSA Routing")]
        public String Routing { get; set; }

        [Description("Commitment Code")]
        public String CommitmentCode {
            // Returns the trimmed text before the first space in Routing. Example: "AB 123" splits
            // into "AB" and "123", giving "AB"; "AB123" has no space and gives "". Empty or null
            // Routing gives "". A leading space, as in " AB", makes the first part empty, so the
            // result is also "".
            get
            {
                if (String.IsNullOrEmpty(Routing))
                    return "";
                else if (!Routing.Contains(" "))
                    return "";
                else
                {
                    string[] splitData = Routing.Split(' ');
                    if(splitData.Length > 1)
                        return splitData[0].Trim();
                    else 
                        return "";
                }

            }
        }

        [Description("Destination Airport")]
        public String DestinationAirport { get; set; }

        [Description("Destination Country")]
        public String DestinationCountry { get; set; }

        [Description("Origin Country")]
        public String OriginCountry { get; set; }

        [Description("Days In System")]
        public int NumberOfDaysInMovement { get; set; }

        [Description("Cleaned Postal Code")]
        public String CleanedPostalCode { get; set; }


        [Description("Destination Postal Code")]
        public String DestinationPostalCode { get; set; }

        [Description("Status")]
        public SeverityType HighestSeverity { get; set; }

        [Description("Messages")]
        public List<Messages> Message { get; set; }

        [Description("AWB Number")]
        public String AirWayBillNumber { get; set; }

        [Description("Scan Type")]
        public String ScanType { get; set; }

        [Description("Device ID")]
        public String DeviceID { get; set; }


        [Description("Special Delivery Code")]
        public String SpecialDeliveryCode { get; set; }

        public DecodedBarcodeReply()
        {
            // The message list starts empty rather than null, so callers can add to it without a
            // null check.
            this.Message = new List<Messages>();
            this.HighestSeverity = SeverityType.FAILURE;
            this.Barcode = "";
            this.BaseServiceCode = "";
            this.PackageTypeCode = "";
            this.FormID = "";
            this.TrackingNumber = "";
            this.DeliveryHandlingCode = "";
            this.Routing = "";
            this.DestinationAirport = "";
            this.OriginCountry = "";
            this.NumberOfDaysInMovement = 0;
            this.CleanedPostalCode = "";
            this.DestinationPostalCode = "";
            this.AirWayBillNumber = "";
            this.ScanType = "";
            this.DeviceID = "";
            SpecialDeliveryCode = "";

        }

     
    }
}
