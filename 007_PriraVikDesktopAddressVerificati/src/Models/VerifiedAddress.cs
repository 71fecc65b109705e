using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.AddressVerification.Models
{
    /// <summary>
    /// One address the checker suggested (or the original one), next to what the user entered.
    /// Exported and printed as the Address Checker's result rows.
    /// </summary>
    public class VerifiedAddress
    {
        public string ID { get; set; }
        public bool OriginalAddress { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public ResidentialType ResidentialStatus { get; set; }
        public DeliveryPointValidation DeliveryPointValidation { get; set; }
        public string ChangesMade { get; set; }
        public bool InsufficientData { get; set; }
        public bool OnlyNormalized { get; set; }
        public int Score { get; set; }
        public string OriginalAddress1 { get; set; }
        public string OriginalAddress2 { get; set; }
        public string OriginalCity { get; set; }
        public string OriginalState { get; set; }
        public string OriginalZip { get; set; }
        public string OriginalCountry { get; set; }
        public bool OriginalResidential { get; set; }
    }
}
