/*
 * Stores a broker's name, address, phone, fax, pager, email, tax ID and account number, and checks
 * them with Validate. The constructor sets every string to empty and creates the Telephone and
 * EmailAddress objects, leaving DatabaseID, UserID and GroupID null. Validate returns
 * newline-terminated messages and defaults Country on the object. ToString shows the Name.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class Broker
    {
        /// <summary>
        /// DatabaseID, UserID and GroupID are public fields rather than properties, unlike the rest
        /// of the class.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID;
        [Description("NOTIMPORTABLE")]
        public int? UserID;
        [Description("NOTIMPORTABLE")]
        public int? GroupID;
        [Description("Broker Name")]
        [RequiredField]
        public string Name { get; set; } //Broker ID shows up as the name
        [Description("Country or Territory")]
        [RequiredField]
        public string Country {get;set;}
        [Description("Contact")]
        public string Contact { get; set; }
        [Description("Company")]
        [RequiredField]
        public string Company { get; set; }
        [Description("Address 1")]
        [RequiredField]
        public string Address1 { get; set; }
        [Description("Address 2")]
        public string Address2 { get; set; }
        [Description("City")]
        [RequiredField]
        public string City { get; set; }
        /// <summary>
        /// if needed a USA or Canada two letter state
        /// </summary>
        [Description("State / Province")]
        [RequiredField]
        public string State { get; set; }
        /// <summary>
        /// If needed a USA or Canada 5 digit zip or first three of canada
        /// </summary>
        [Description("Zip / Postal Code")]
        [RequiredField]
        public string PostalCode { get; set; }
        /// <summary>
        /// Phone Numbers in PriraVik format (10 digits)
        /// </summary>
        [Description("Telephone")]
        [RequiredField]
        public Telephone PhoneNumber { get; set; }
        [Description("Email")]
        public EmailAddress Email { get; set; }
        /// <summary>
        /// Fax in PriraVik Format (10 digits)
        /// </summary>
        [Description("Fax")]
        public Telephone Fax { get; set; }
        /// <summary>
        /// Pager in PriraVik Format (10 digits)
        /// </summary>
        [Description("Pager")]
        public Telephone Pager { get; set; }
        /// <summary>
        /// SSN, EIN, TIN, IRS, PIN, PASSPORT
        /// </summary>
        [Description("Tax ID")]
        public string TaxID{get;set;}

        [Description("Account Number")]
        public string AccountNumber { get; set; }

        public Broker()
        {
            DatabaseID = null;
            Name = "";
            Country = "";
            Contact = "";
            Company="";
            Address1="";
            Address2="";
            City="";
            State="";
            PostalCode="";
            PhoneNumber = new Telephone();
            Email = new EmailAddress();
            Fax = new Telephone();
            Pager = new Telephone();
            TaxID="";
            AccountNumber="";
        }

        /// <summary>
        /// Name is checked for presence here and for length bounds 0 to 20 through
        /// Strings.ValidateString, and both checks report under the label "ID".
        /// </summary>
        public string Validate()
        {
            string error = "";
            if (Name == null || Name == "")
            {
                error += "ID is required.\n";
            }

            Strings.ValidateString(Name, 0, 20, ref error, "ID");

            // An empty Country is set to "US" on the broker itself before the country-specific
            // rules below, so an empty country is never reported.
            if (Country == null || Country =="")
            {
                Country = "US";
            }
            Strings.ValidateString(Contact, 0, 35, ref error, "Contact");
            Strings.ValidateString(Company, 0, 35, ref error, "Company");

            // Company or Contact suffices; the message is added only when both are null or empty.
            if ((Company == null || Company == "") && (Contact==null || Contact==""))
            {
                error += "Contact or Company is required.\n";
            }

            Strings.ValidateString(Address1, 3, 35, ref error, "Address 1");
            Strings.ValidateString(Address2, 0, 35, ref error, "Address 2");
            if (Country=="US" || Country=="CA")
                if (PostalCode == null || PostalCode == "")
                    error += "Postal Code is required.\n";
            // City gets a length check with bounds 2 and 35, plus a separate presence check below.
            Strings.ValidateString(City, 2, 35, ref error, "City");

            if (City == null || City == "")
            {
                error += "City is required.\n";
            }

            // State is required for US, CA and MX, and the postal code above only for US and CA;
            // the comparisons are case-sensitive.
            if (Country == "US" || Country == "CA" || Country == "MX")
                if (State == null || State == "")
                    error += "State is required.\n";

            // A phone counts as present only when its CleanPhoneNumber is non-empty, not merely
            // when the Telephone object exists.
            if (PhoneNumber == null || PhoneNumber.CleanPhoneNumber=="")
                error += "Phone is required.\n";

            return error;
        }

        /// <summary>
        /// Returns Name, so anything that displays the broker by its string form shows the Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
