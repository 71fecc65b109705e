using System.ComponentModel;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// One imported row of an address-check batch (the batch's object type).
    /// </summary>
    public class BatchAddressItem
    {
        public string Company { get; set; }
        [Description("Address 1")]
        public string Address1 { get; set; }
        [Description("Address 2")]
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        [Description("Postal Code")]
        public string PostalCode { get; set; }
        [Description("Country or Territory")]
        public string Country { get; set; }
        public bool Residential { get; set; }

        /// <summary>
        /// The row as the address checker takes it; missing text becomes empty.
        /// </summary>
        public Address ToAddress()
        {
            Address a = new Address();
            a.Company = Company ?? "";
            a.Address1 = Address1 ?? "";
            a.Address2 = Address2 ?? "";
            a.City = City ?? "";
            a.State = State ?? "";
            a.PostalCode = PostalCode ?? "";
            a.Country = Country ?? "";
            a.Residential = Residential;
            return a;
        }
    }
}
