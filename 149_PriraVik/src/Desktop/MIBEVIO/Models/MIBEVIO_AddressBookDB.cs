namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// One row of the legacy address book (Addressbook.xml).
    /// </summary>
    public class MIBEVIO_AddressBookDB : BaseModel
    {
        public string ID { get; set; } = string.Empty;
        public string Contact { get; set; } = string.Empty;
        public string Company { get; set; } = string.Empty;
        public string Address1 { get; set; } = string.Empty;
        public string Address2 { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string Zip { get; set; } = string.Empty;
        public string Country { get; set; } = string.Empty;
        public string Phone { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string TaxIDNumber { get; set; } = string.Empty;
        public bool Residential { get; set; }
    }
}
