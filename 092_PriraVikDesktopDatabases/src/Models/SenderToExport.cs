/*
 * Flat export shape for a sender record; each property carries a Description attribute with a
 * readable label. Nine properties are marked RequiredField: account number, first address line,
 * city, company, contact, country, sender name, postal code and state. Nested types hold the
 * email, telephone and alternate mailing address, and TaxIDType uses the TaxIDTypes enum.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System.ComponentModel;

namespace PriraVik.Desktop.Databases.Models
{
    public class SenderToExport
    {
        /// <summary>
        /// Description comes from System.ComponentModel and supplies only label text; acting on
        /// either attribute is left to code that reflects over this type.
        /// </summary>
        [Description("Account Number")]
        [RequiredField()]
        public string AccountNumber { get; set; }

        [Description("Address 1")]
        [RequiredField()]
        public string Address1 { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("Alternate Mailing Address")]
        public AlternateMailingAddress AlternateMailingAddress { get; set; }

        /// <summary>
        /// Booleans default to false, so unset flags read as not a Brazilian resident, not
        /// residential and not return-only.
        /// </summary>
        [Description("Brazilian Resident")]
        public bool BrazilianResident { get; set; }

        [Description("City")]
        [RequiredField()]
        public string City { get; set; }

        [Description("Company")]
        [RequiredField()]
        public string Company { get; set; }

        [Description("Contact")]
        [RequiredField()]
        public string Contact { get; set; }

        [Description("Country")]
        [RequiredField()]
        public string Country { get; set; }

        [Description("Email")]
        public EmailAddress Email { get; set; }

        [Description("LTL Account Number")]
        public string LTLAccountNumber { get; set; }

        [Description("Sender Name")]
        [RequiredField()]
        public string Name { get; set; }

        [Description("Telephone")]
        public Telephone PhoneNumber { get; set; }

        [Description("Zip / Postal Code")]
        [RequiredField()]
        public string PostalCode { get; set; }

        [Description("Residential")]
        public bool Residential { get; set; }

        [Description("Used For Returns Only")]
        public bool ReturnAddressOnly { get; set; }

        [Description("SPOD Group Number")]
        public string SPODGroupNumber { get; set; }

        [Description("State / Province")]
        [RequiredField()]
        public string State { get; set; }

        [Description("Tax ID")]
        public string TaxID { get; set; }

        /// <summary>
        /// When not set, TaxIDType holds the enum's zero value.
        /// </summary>
        [Description("Tax ID Type")]
        public TaxIDTypes TaxIDType { get; set; }

        [Description("USPS Mailer ID")]
        public string USPSMailerID { get; set; }


    }

}
