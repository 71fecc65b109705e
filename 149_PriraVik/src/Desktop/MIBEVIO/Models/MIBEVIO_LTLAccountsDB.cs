namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// One freight account of the legacy install (ltlaccounts.xml): its billing address, and a
    /// shipping address (Ship*) used when ShippingAddressIsDifferent is set.
    /// </summary>
    public class MIBEVIO_LTLAccountsDB : BaseModel
    {
        public string AccountName { get; set; } = string.Empty;
        public string AccountNumber { get; set; } = string.Empty;
        public string Company { get; set; } = string.Empty;
        public string Contact { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string ZipCode { get; set; } = string.Empty;
        public string Country { get; set; } = string.Empty;
        public bool ShippingAddressIsDifferent { get; set; }
        public string ShipCity { get; set; } = string.Empty;
        public string ShipState { get; set; } = string.Empty;
        public string ShipZip { get; set; } = string.Empty;
    }
}
