/*
 * Models a postal address with contact and company lines, up to four street lines, a store number
 * and a residential flag, and turns it into printable text or a list of street lines. The
 * constructor defaults Country to "US" and every other string to empty. FormattedAddress and
 * Validate rely on those defaults, because both call string methods such as Trim and ToUpper on
 * the fields. Validate normalizes Country in place, then builds one message string through
 * Strings.ValidateString, with every label prefixed by the caller's k.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    [Serializable]
    public class Address:ICloneable
    {
        [Description("Contact ID")]
        public string ID { get; set; }
        /// <summary>
        /// ISO 3166-1 2-Character code
        /// </summary>
        [Description("Country or Territory")]
        [RequiredField]
        public string Country { get; set; }
        /// <summary>
        /// Default One Line Contact info
        /// </summary>
        [Description("Contact")]
        [RequiredField]
        public string Contact { get; set; }

        [Description("Company")]
        [RequiredField]
        public string Company { get; set; }

        [Description("Address 1")]
        [RequiredField]
        public string Address1 { get; set; }
        [Description("Address 2")]
        public string Address2 { get; set; }
        [Description("Address 3")]
        public string Address3 { get; set; }

        [Description("Address 4")]
        public string Address4 { get; set; }
        [Description("Location or Store number")]
        public string LocationNumber { get; set; }
        [Description("City")]
        [RequiredField]
        public string City { get; set; }
        /// <summary>
        /// if needed a USA or Canada two letter state
        /// </summary>
        [Description("State")]
        [RequiredField]
        public string State { get; set; }
        [Description("Postal Code")]
        [RequiredField]
        public string PostalCode { get; set; }
        [Description("Residential")]
        public bool Residential { get; set; }

        public Address()
        {
            Country = "US";
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            Address4 = "";
            LocationNumber = "";
            City = "";
            State = "";
            PostalCode = "";
            Residential = false;
        }

        /// <summary>
        /// Builds newline-terminated lines: Company, Contact, Address1 and Address2 only when
        /// non-blank, then a "Store #" line when LocationNumber is non-blank, then the city line,
        /// then "Residential" if flagged. Example: Company "", Contact "Shipping Dept", Address1 "1
        /// Main St", City "Austin", State "TX" and PostalCode "78701" give "Shipping Dept\n1 Main
        /// St\nAustin, TX 78701  US\n".
        /// </summary>
        public string FormattedAddress
        {
            get
            {
                string s = "";
                AppendLine(Company, ref s);
                AppendLine(Contact, ref s);
                AppendLine(Address1, ref s);
                AppendLine(Address2, ref s);

                if (LocationNumber != null && LocationNumber.Trim()!="")
                    s += "Store #" + LocationNumber + "\n";

                s += City + ", " + State + " " + PostalCode + "  " + Country + "\n";
                if (Residential)
                    AppendLine("Residential", ref s);
                return s;
            }
        }

        /// <summary>
        /// Appends s plus a newline to a only when s has non-whitespace content, so blank fields
        /// leave no empty lines; s must not be null.
        /// </summary>
        private void AppendLine(string s, ref string a)
        {
            if (s.Trim() == "")
            {

            }
            else
            {
                a += s+"\n";
            }
        }
        /// <summary>
        /// Collects Address1 through Address4 in order, skipping null or empty ones; e.g. "1 Main
        /// St", "", "Suite 5", null gives a two-element array. Whitespace-only lines are kept.
        /// </summary>
        public string[] AddressLines
        {
            get
            {
                List<string> addresses = new List<string>();
                if (!string.IsNullOrEmpty(Address1))
                    addresses.Add(Address1);
                if (!string.IsNullOrEmpty(Address2))
                    addresses.Add(Address2);
                if (!string.IsNullOrEmpty(Address3))
                    addresses.Add(Address3);
                if (!string.IsNullOrEmpty(Address4))
                    addresses.Add(Address4);
                return addresses.ToArray();
            }
        }

        /// <summary>
        /// Returns the accumulated validation text for this address. The prefix k is trimmed and,
        /// when non-empty, followed by a space, so "Shipping Address" yields labels such as
        /// "Shipping Address City". Country is upper-cased and trimmed on the object itself before
        /// the checks, so " us" becomes "US" and then matches the comparison below.
        /// </summary>
        public string Validate(string k)
        {
            k = k.Trim();
            if (k.Length > 0)
                k += " ";
            string s = "";
            Country = Country.ToUpper().Trim();
            Strings.ValidateString(Country, 2, 2, ref s, k + "Country/Territory");
            // State and PostalCode lengths are checked only for these three countries; elsewhere
            // they may be empty.
            if (Country == "US" || Country == "CA" || Country == "MX")
            {
                Strings.ValidateString(State, 2, 2, ref s, k + "State/Province");
                Strings.ValidateString(PostalCode, 4, 12, ref s, k +"Postal Code");
            }
            Strings.ValidateString(Contact, 0, 35, ref s, k + "Contact");
            Strings.ValidateString(Company, 0, 35, ref s, k + "Company");
            Strings.ValidateString(Address1, 3, 35, ref s, k + "Addresss 1");
            Strings.ValidateString(Address2, 0, 35, ref s, k + "Addresss 2");
            Strings.ValidateString(City, 3, 35, ref s, k + "City");
            return s;
        }

        public object Clone()
        {
            Address a = new Address();
            a.Country = Country;
            a.Contact = Contact;
            a.Company = Company;
            a.Address1 = Address1;
            a.Address2 = Address2;
            a.Address3 = Address3;
            a.Address4 = Address4;
            a.LocationNumber = LocationNumber;
            a.City = City;
            a.State = State;
            a.PostalCode = PostalCode;
            a.Residential = this.Residential;

            return a;
        }
    }

    public class AddressAdditionalInformation
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public AddressAdditionalInformation()
        {
            Key = "";
            Value = "";
        }

        public AddressAdditionalInformation(string key = "", string value = "")
        {
            Key = key;
            Value = value;
        }
    }
}
