/*
 * Holds one address-book entry for shipping (the address, phone and fax, email, tax and account
 * details, and the address and account types) plus a lighter lookup form of the same entry. The
 * full item's constructor creates every nested object, so the two checks can read Address,
 * PhoneNumber and Email fields without testing those objects for null. ValidateFieldLength cleans
 * the entry in place and reports fields that are too long. Validate reports missing required
 * fields. Each check returns an empty string when nothing is wrong and otherwise one line per
 * problem. Because the length check rewrites fields, running it first changes what Validate later
 * sees. A lookup item copies a handful of display fields out of a full item.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.DataHelper;
using System;
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class PELVAVIOAddressItem
    {
        public Int32 ContactID { get; set; }
        /// <summary>
        /// DatabaseID, not ID, is the value a lookup item carries as its own ID; ID below is the
        /// address-book code, which becomes the lookup's Code.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public Int32? DatabaseID { get; set; }
        [Description("Address Book ID"), RequiredField]
        public string ID { get; set; }
        [Description("Address"), RequiredField]
        public PriraVik.BusinessObjects.Address Address { get; set; }
        [Description("Phone Number"), RequiredField]
        public PriraVik.BusinessObjects.Telephone PhoneNumber { get; set; }
        [Description("Fax Number")]
        public PriraVik.BusinessObjects.Telephone FaxNumber { get; set; }
        [Description("Email")]
        public EmailAddress Email { get; set; }
        [Description("NOTIMPORTABLE")]
        public Boolean AddressVerified { get; set; }
        [Description("Tax ID")]
        public string TaxID { get; set; }
        [Description("Account Number")]
        public string AccountNumber { get; set; }
        [Description("PELVAVIO Address Type")]
        public PELVAVIOAddressTypes AddressType { get; set; }
        [Description("PELVAVIO Account Type")]
        public PELVAVIOAccountType AccountType { get; set; }
        [Description("NOTIMPORTABLE")]
        public Int32? UserID { get; set; }
        [Description("NOTIMPORTABLE")]
        public Int32? GroupID { get; set; }
        [Description("NOTIMPORTABLE")]
        public Boolean Editable { get; set; }

        /// <summary>
        /// ID starts empty, so Validate reports it as required until a caller sets it. Both types
        /// start as NONE, so Validate also reports the address type until one is chosen.
        /// </summary>
        public PELVAVIOAddressItem()
        {
            ID = "";
            Editable = true;
            Address = new PriraVik.BusinessObjects.Address();
            PhoneNumber = new PriraVik.BusinessObjects.Telephone();
            FaxNumber = new PriraVik.BusinessObjects.Telephone();
            Email = new PriraVik.BusinessObjects.EmailAddress();
            AddressVerified = false;
            AddressType = PELVAVIOAddressTypes.NONE;
            AccountType = PELVAVIOAccountType.NONE;
            ContactID = 0;
        }

        public string ValidateFieldLength()
        {
            string message = "";

            // A missing or blank country defaults to US, and a longer one is cut to its first two
            // characters, so "USA" becomes "US". Because a value is written here, a later Validate
            // call will not report the country as missing.
            if (Address.Country == null || Address.Country.Trim() == "") { Address.Country = "US"; }
            if (Address.Country.Length > 2) { Address.Country = Address.Country.Substring(0, 2); }
            // Nulls become empty strings so the length tests below can read Length on each of
            // these fields.
            if (Address.Contact == null) { Address.Contact = ""; }
            if (Address.Company == null) { Address.Company = ""; }
            if (Address.Address1 == null) { Address.Address1 = ""; }
            if (Address.Address2 == null) { Address.Address2 = ""; }
            if (Address.Address3 == null) { Address.Address3 = ""; }
            if (Address.Address4 == null) { Address.Address4 = ""; }
            if (Address.City == null) { Address.City = ""; }
            if (Address.PostalCode == null) { Address.PostalCode = ""; }
            if (Address.State == null) { Address.State = ""; }
            if (AccountNumber == null) { AccountNumber = ""; }
            if (Email.Address == null) { Email.Address = ""; }
            if (TaxID == null) { TaxID = ""; }

            // An empty first line is filled from the second. Address1 "" with Address2 "Unit 4"
            // ends as Address1 "Unit 4" and Address2 "". This runs before the 39-character checks,
            // so the moved text is then measured as Address1.
            if (Address.Address1 == "" && Address.Address2 != "") { Address.Address1 = Address.Address2; Address.Address2 = ""; }

            // Each failing limit adds its own line, so several overlong fields yield several lines
            // in one string. Nothing is shortened here apart from the country above.
            if(Address.Contact.Length > 39) { message += "Contact Name cannot be more than 39 characters" + Environment.NewLine; }
            if (Address.Company.Length > 39) { message += "Company Name cannot be more than 39 characters" + Environment.NewLine; }
            if (Address.Address1.Length > 39) { message += "Address 1 cannot be more than 39 characters" + Environment.NewLine; }
            if (Address.Address2.Length > 39) { message += "Address 2 cannot be more than 39 characters" + Environment.NewLine; }
            if (Address.Address3.Length > 39) { message += "Address 3 cannot be more than 39 characters" + Environment.NewLine; }
            if (Address.Address4.Length > 39) { message += "Address 4 cannot be more than 39 characters" + Environment.NewLine; }
            if (Address.City.Length > 39) { message += "City cannot be more than 39 characters" + Environment.NewLine; }
            if (Address.State.Length > 2) { message += "State cannot be more than 2 characters" + Environment.NewLine; }
            if (Address.PostalCode.Length > 14) { message += "Postal Code cannot be more than 14 characters" + Environment.NewLine; }
            if (Email.Address.Length > 120) { message += "Email Address cannot be more than 120 characters" + Environment.NewLine; }
            if (PhoneNumber.Extension.Length > 9) { message += "Phone Extension cannot be more than 9 characters" + Environment.NewLine; }
            if (ID.Length > 50) { message += "Address ID cannot be more than 50 characters" + Environment.NewLine; }
            // The 10-character account limit is skipped for Sender addresses, which are the one
            // type for which Validate requires an account number.
            if (AddressType != PELVAVIOAddressTypes.Sender && AccountNumber.Length > 10) { message += "Account Number cannot be more than 10 characters" + Environment.NewLine; }
            // Tax ID is trimmed only for counting: "  ABC  " counts as 3 characters, and the
            // stored value keeps its spaces.
            if (TaxID.Trim().Length > 15) { message += "Tax ID cannot be more than 15 characters" + Environment.NewLine; }

            return message;
        }

        /// <summary>
        /// Checks required fields, and Sender entries also need an account type, an account number
        /// and a phone number. Each message is the localized field name, a space and the localized
        /// "is required" text.
        /// </summary>
        public string Validate()
        {
            string message = "";

            if (ID == null || ID == "")
            {
                message += PriraVik.Languages.Resources.Resources.ID + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            if (AddressType == PELVAVIOAddressTypes.NONE)
            {
                message += PriraVik.Languages.Resources.Resources.AddressType + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            if (AddressType == PELVAVIOAddressTypes.Sender && AccountType == PELVAVIOAccountType.NONE)
            {
                message += PriraVik.Languages.Resources.Resources.AccountType + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            if (AddressType == PELVAVIOAddressTypes.Sender && string.IsNullOrEmpty(AccountNumber))
            {
                message += PriraVik.Languages.Resources.Resources.AccountNumber + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            if (Address.Country == null || Address.Country == "")
            {
                message += PriraVik.Languages.Resources.Resources.Country + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
                // A null country is replaced by an empty string after it is reported, so later
                // code reading Address.Country gets a string.
                Address.Country = "";
            }
            if (Address.Company == null || Address.Company == "")
            {
                message += PriraVik.Languages.Resources.Resources.Company + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            if (Address.Address1 == null || Address.Address1 == "")
            {
                message += PriraVik.Languages.Resources.Resources.Address1 + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            if (Address.City == null || Address.City == "")
            {
                message += PriraVik.Languages.Resources.Resources.City + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            if (AddressType == PELVAVIOAddressTypes.Sender && (PhoneNumber.PhoneNumber == null || PhoneNumber.PhoneNumber == ""))
            {
                message += PriraVik.Languages.Resources.Resources.Telephone + " " + PriraVik.Languages.Resources.Resources.IsRequired + Environment.NewLine;
            }
            return message;
        }
    }


    /// <summary>
    /// Flat, display-oriented copy of an address-book entry that holds only the fields needed to
    /// list and pick it. The parameterless constructor starts every string as empty, the ID as null
    /// and both types as NONE.
    /// </summary>
    public class PELVAVIOAddressLookupItem
    {
        private int? _ID;
        private string _Code;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _City;
        private string _State;
        private string _Country;
        private string _PostalCode;
        private PELVAVIOAddressTypes _AddressType;
        private PELVAVIOAccountType _AccountType;

        public int? ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
            }
        }
        public string Code
        {
            get { return _Code; }
            set
            {
                _Code = value;
            }
        }
        public string Contact
        {
            get { return _Contact; }
            set
            {
                _Contact = value;
            }
        }
        public string Company
        {
            get { return _Company; }
            set
            {
                _Company = value;
            }
        }
        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
            }
        }
        public string City
        {
            get { return _City; }
            set
            {
                _City = value;
            }
        }
        public string State
        {
            get { return _State; }
            set
            {
                _State = value;
            }
        }
        [Description("Country or Territory")]
        public string Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
            }
        }
        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
            }
        }
        public PELVAVIOAddressTypes AddressType
        {
            get { return _AddressType; }
            set
            {
                _AddressType = value;
            }
        }
        public PELVAVIOAccountType AccountType
        {
            get { return _AccountType; }
            set
            {
                _AccountType = value;
            }
        }

        public PELVAVIOAddressLookupItem()
        {
            ID = null;
            Code = "";
            Contact = "";
            Company = "";
            Address1 = "";
            City = "";
            State = "";
            Country = "";
            PostalCode = "";
            AddressType = PELVAVIOAddressTypes.NONE;
            AccountType = PELVAVIOAccountType.NONE;
        }

        /// <summary>
        /// DatabaseID becomes this ID, and the address-book ID becomes Code. The address fields are
        /// read straight from i.Address, so the source item must have one.
        /// </summary>
        public PELVAVIOAddressLookupItem(PELVAVIOAddressItem i)
        {
            ID = i.DatabaseID;
            Code = i.ID;
            Contact = i.Address.Contact; 
            Company = i.Address.Company;
            Address1 = i.Address.Address1;
            City = i.Address.City;
            State = i.Address.State;
            Country = i.Address.Country;
            PostalCode = i.Address.PostalCode;
            AddressType = i.AddressType;
            AccountType = i.AccountType;
        }

        /// <summary>
        /// The text form is the address-book code, not the database ID.
        /// </summary>
        public override string ToString()
        {
            return Code;
        }
    }

}
