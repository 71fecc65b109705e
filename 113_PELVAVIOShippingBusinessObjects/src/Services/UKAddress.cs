namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// One address found by the UK postcode lookup (UKAddressLookupService.SearchAddresses); the
    /// address finder lists them and copies the chosen one onto the address being edited.
    /// </summary>
    public class UKAddress
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string BusinessName { get; set; }
        public string PostalCode { get; set; }
        public string Town { get; set; }
        public string County { get; set; }
    }
}
