using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup.Models
{
    /// <summary>
    /// A pickup as the pickups screen keeps it and the pickups data provider stores it (the batch
    /// error list keeps it as XML, so every property has a public setter). The confirmation code and
    /// location come from the engine's reply, through SetConfirmationCode and SetLocation.
    /// </summary>
    [Serializable]
    public class Pickup
    {
        [Description("Database ID")]
        public int DatabaseID { get; set; }

        [Description("Integration ID")]
        public string IntegrationID { get; set; }

        [Description("Contact Name")]
        public string ContactName { get; set; }

        [Description("Company Name")]
        public string CompanyName { get; set; }

        [Description("Phone Number")]
        public string PhoneNumber { get; set; }

        [Description("Address 1")]
        public string Street1 { get; set; }

        [Description("Address 2")]
        public string Street2 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State/Province")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string PostalCode { get; set; }

        [Description("Country or Territory")]
        public string CountryCode { get; set; }

        [Description("Destination Country or Territory")]
        public string DestinationCountryCode { get; set; }

        [Description("Destination Postal Code")]
        public string DestinationPostalCode { get; set; }

        [Description("Package Location")]
        public PickupBuildingLocationType PackageLocation { get; set; }

        [Description("Building Part")]
        public BuildingPartCode BuildingPart { get; set; }

        [Description("Building Part Description")]
        public string BuildingPartDescription { get; set; }

        [Description("Ready Time")]
        public DateTime ReadyTimestamp { get; set; }

        [Description("Company Close Time")]
        public DateTime CompanyCloseTime { get; set; }

        [Description("Package Count")]
        public int PackageCount { get; set; }

        [Description("Total Weight")]
        public Weight TotalWeight { get; set; }

        [Description("Carrier Code")]
        public CarrierCodeType CarrierCode { get; set; }

        [Description("Remarks")]
        public string Remarks { get; set; }

        [Description("Confirmation Code")]
        public string ConfirmationCode { get; set; }

        [Description("Location")]
        public string Location { get; set; }

        [Description("Pickup Date")]
        public string PickupDate { get; set; }

        [Description("Pickup Time")]
        public string PickupTime { get; set; }

        [Description("Insert Date")]
        public DateTime InsertDate { get; set; }

        [Description("User")]
        public string User { get; set; }

        [Description("Account Number")]
        public string AccountNumber { get; set; }

        [Description("Meter Number")]
        public string MeterNumber { get; set; }

        public Pickup()
        {
            IntegrationID = "";
            ContactName = "";
            CompanyName = "";
            PhoneNumber = "";
            Street1 = "";
            Street2 = "";
            City = "";
            State = "";
            PostalCode = "";
            CountryCode = "";
            DestinationCountryCode = "";
            DestinationPostalCode = "";
            BuildingPartDescription = "";
            // The data provider fills the weight in place when it reads a stored pickup.
            TotalWeight = new Weight();
            Remarks = "";
            ConfirmationCode = "";
            Location = "";
            PickupDate = "";
            PickupTime = "";
            User = "";
            AccountNumber = "";
            MeterNumber = "";
        }

        public void SetConfirmationCode(string confirmationCode)
        {
            ConfirmationCode = confirmationCode;
        }

        public void SetLocation(string location)
        {
            Location = location;
        }
    }
}
