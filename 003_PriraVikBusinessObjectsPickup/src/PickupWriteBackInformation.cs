using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// A booked pickup as the pickups data provider stores it in the write-back table and lists it
    /// for the pickup history and the integration write-back.
    /// </summary>
    [Serializable]
    public class PickupWriteBackInformation
    {
        [Description("Database ID")]
        public int DatabaseID { get; set; }

        [Description("Pickup ID")]
        public string ID { get; set; }

        [Description("User ID")]
        public int? UserID { get; set; }

        [Description("Group ID")]
        public int? GroupID { get; set; }

        [Description("User Name")]
        public string User { get; set; }

        [Description("Account No.")]
        public string AccountNumber { get; set; }

        [Description("Meter No.")]
        public string MeterNumber { get; set; }

        [Description("Confirmation Code")]
        public string ConfirmationCode { get; set; }

        [Description("Location")]
        public string Location { get; set; }

        [Description("Carrier Code")]
        public CarrierCodeType CarrierCodeType { get; set; }

        [Description("Company")]
        public string Company { get; set; }

        [Description("Contact")]
        public string Contact { get; set; }

        [Description("Phone Number")]
        public string PhoneNumber { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        [Description("Country or Territory")]
        public string Country { get; set; }

        [Description("Destination Country or Territory")]
        public string DestinationCountry { get; set; }

        [Description("Destination Postal Code")]
        public string DestinationZip { get; set; }

        [Description("Package Location")]
        public string PackageLocation { get; set; }

        [Description("Building Part")]
        public string BuildingPart { get; set; }

        [Description("Building Part Description")]
        public string BuildingPartDescription { get; set; }

        [Description("Pickup Date")]
        public string PickupDate { get; set; }

        [Description("Pickup Time")]
        public string PickupTime { get; set; }

        [Description("Ready Time")]
        public string ReadyTimestamp { get; set; }

        [Description("Company Close Time")]
        public string CompanyCloseTime { get; set; }

        [Description("Package Count")]
        public int PackageCount { get; set; }

        [Description("Weight Units")]
        public string WeightUnits { get; set; }

        [Description("Weight")]
        public decimal WeightValue { get; set; }

        [Description("Remarks")]
        public string Remarks { get; set; }

        [Description("Process Time")]
        public DateTime ProcessTime { get; set; }
    }
}
