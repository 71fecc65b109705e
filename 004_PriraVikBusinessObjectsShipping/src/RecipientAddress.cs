using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The party a shipment goes to (or, on a return, the party it comes back to). Every string
    /// starts empty and every Phone or TaxID starts as a new object, so callers read them without
    /// null checks.
    /// </summary>
    [Serializable]
    public class RecipientAddress : ICloneable
    {
        [Description("NOTIMPORTABLE")]
        public string ID { get; set; }

        [Description("Enabled")]
        public bool IsEnabled { get; set; }

        [Description("Contact Name")]
        public string ContactName { get; set; }

        [Description("Company Name")]
        public string CompanyName { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        [Description("Country Code")]
        public string Country { get; set; }

        [Description("Phone")]
        public Phone Phone { get; set; }

        [Description("Fax")]
        public Phone Fax { get; set; }

        [Description("Email")]
        public string Email { get; set; }

        [Description("Department")]
        public string Department { get; set; }

        [Description("Residential")]
        public bool Residential { get; set; }

        [Description("Account Number")]
        public string AccountNumber { get; set; }

        [Description("Location Number")]
        public string LocationNumber { get; set; }

        [Description("Tax ID")]
        public TaxID TaxID { get; set; }

        /// <summary>
        /// The non-empty street lines, trimmed, Address1 first. A new list is built on each read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<string> AddressLines
        {
            get
            {
                List<string> lines = new List<string>();
                if (!string.IsNullOrWhiteSpace(Address1))
                    lines.Add(Address1.Trim());
                if (!string.IsNullOrWhiteSpace(Address2))
                    lines.Add(Address2.Trim());
                return lines;
            }
        }

        public RecipientAddress()
        {
            ID = "";
            ContactName = "";
            CompanyName = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
            Phone = new Phone();
            Fax = new Phone();
            Email = "";
            Department = "";
            AccountNumber = "";
            LocationNumber = "";
            TaxID = new TaxID();
        }

        /// <summary>
        /// True when no name, street, city or postal code has been given.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrWhiteSpace(ContactName) && string.IsNullOrWhiteSpace(CompanyName)
                && string.IsNullOrWhiteSpace(Address1) && string.IsNullOrWhiteSpace(Address2)
                && string.IsNullOrWhiteSpace(City) && string.IsNullOrWhiteSpace(Zip);
        }

        public RecipientAddress CloneObject()
        {
            RecipientAddress a = (RecipientAddress)MemberwiseClone();
            a.Phone = Phone.CloneObject();
            a.Fax = Fax.CloneObject();
            a.TaxID = TaxID.CloneObject();
            return a;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
