/*
 * Represents one saved address book entry: a user-chosen ID, an Address, phone and email contacts,
 * tax and broker data and PELVAVIO account fields, plus storage-side fields such as DatabaseID,
 * UserID and GroupID. The constructor creates every nested object, so callers can read Address,
 * the three phone slots, the three email slots and the extended list without null checks.
 * DatabaseID, UserID, GroupID, TaxID, BrokerID, AccountNumber and DutiesAndTaxesAccountNumber stay
 * null. Validate checks the entry against its Address and returns newline-terminated messages,
 * empty when everything passes.
 */
using PriraVik.BusinessObjects.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class AddressBookItem
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        /// <summary>
        /// Unique ID defined by the user.  
        /// </summary>
        [Description("Address Book ID")]
        [RequiredField]
        public string ID { get; set; }


        [Description("NOTIMPORTABLE")]
        public AddressType AddressType { get; set; }

        [Description("Address")]
        [RequiredField]
        public Address Address { get; set; }

        [Description("Phone Number")]
        [RequiredField]
        public Telephone PhoneNumber { get; set; }

        [Description("Fax Number")]
        public Telephone FaxNumber { get; set; }

        [Description("Cell Phone Number")]
        public Telephone CellPhoneNumber { get; set; }
        [Description("Email")]
        public EmailAddress Email { get; set; }

        [Description("Other Email 1")]
        public EmailAddress OtherEmail1 { get; set; }

        [Description("Other Email 2")]
        public EmailAddress OtherEmail2 { get; set; }

        [Description("NOTIMPORTABLE")]
        public bool AddressVerified { get; set; }

        [Description("Shipper/Recipient Related")]
        public bool ShipperRecipientRelated { get; set; }
        /// <summary>
        /// SSN, EIN, TIN, IRS, PIN, PASSPORT
        /// </summary>
        [Description("Tax ID")]
        public string TaxID { get; set; }

        [Description("Tax ID Type")]
        public TaxIDTypes TaxIDType { get; set; }

        [Description("Broker ID")]
        public string BrokerID { get; set;}

        [Description("Account Number")]
        public string AccountNumber { get;  set; }

        [Description("Duties And Taxes Account Number")]
        public string DutiesAndTaxesAccountNumber { get; set; }

        /// <summary>
        /// Which user has defined this address
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }
        /// <summary>
        /// What user group does this user belong to
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("NOTIMPORTABLE")]
        public bool Editable { get; set; }

        /// <summary>
        /// Extended Info fields are user or software defined fields that are saved to the 
        /// extended information class, and then can be displayed as a column
        /// </summary>
        [Description("Additional Information")]
        public List<KeyValuePair<string, string>> AddressBookExtendedInformation { get; set; }

        /// <summary>
        /// PELVAVIO Account Number (TNTI)
        /// </summary>
        [Description("PELVAVIO Account Number")]
        public string PELVAVIOAccountNumber { get; set; }
        /// <summary>
        /// PELVAVIO Address Type (TNTI)
        /// </summary>
        [Description("PELVAVIO Address Type")]
        public PELVAVIOAddressTypes PELVAVIOAddressType { get; set; }
        /// <summary>
        /// PELVAVIO Account Type (TNTI)
        /// </summary>
        [Description("PELVAVIO Account Type")]
        public PELVAVIOAccountType PELVAVIOAccountType { get; set; }


        /// <summary>
        /// Defaults the entry to an editable address book item with an EIN tax type and NONE for
        /// the PELVAVIO address and account types. The Address it creates starts with Country "US".
        /// </summary>
        public AddressBookItem()
        {
            ID = "";
            Editable = true;
            Address = new Address();
            PhoneNumber = new Telephone();
            FaxNumber = new Telephone();
            Email = new EmailAddress();
            OtherEmail1 = new EmailAddress();
            OtherEmail2 = new EmailAddress();
            AddressVerified = false;
            AddressBookExtendedInformation = new List<KeyValuePair<string, string>>();
            AddressType = AddressType.AddressBook;
            TaxIDType = TaxIDTypes.EmployerIdentificationNumber;
            PELVAVIOAccountNumber = "";
            PELVAVIOAddressType = PELVAVIOAddressTypes.NONE;
            PELVAVIOAccountType = PELVAVIOAccountType.NONE;
            CellPhoneNumber = new Telephone();
        }

        /// <summary>
        /// Checks only for null or empty strings, so whitespace-only values pass. Country
        /// comparisons are exact and case-sensitive, so "us" triggers neither the State rule nor
        /// the Postal Code rule. Example: ID "", Contact "Shipping Dept", Address1 "", City
        /// "Austin" and Country null give "ID must be populated.\nAddress 1 must be
        /// populated.\nState must be populated.\nPostal Code must be populated.\n", and Country is
        /// now "US".
        /// </summary>
        public string Validate()
        {
            string error = "";
            if (ID == null || ID == "")
            {
                error += "ID must be populated.\n";
            }

            // Either Company or Contact is enough; the message is added only when both are null or
            // empty.
            if (Address.Company == null || Address.Company == "")
            {
                if (Address.Contact == null || Address.Contact == "")
                {
                    error += "Company or Contact must be populated.\n";
                }
            }

            // Fills an empty Country with "US" on the stored Address before the country-specific
            // rules, so Validate changes the entry as well as reporting on it.
            if (Address.Country == null || Address.Country == "")
            {
                Address.Country = "US";
            }

            if (Address.Address1 == null || Address.Address1 == "")
            {
                error += "Address 1 must be populated.\n";
            }

            if (Address.City == null || Address.City == "")
            {
                error += "City must be populated.\n";
            }


            // State is required for CA, MX and US, but the postal code only for CA and US.
            if (Address.Country == "CA" || Address.Country == "MX" || Address.Country == "US")
                if (Address.State == null || Address.State == "")
                    error += "State must be populated.\n";

            if (Address.Country == "CA" || Address.Country=="US")
                if (Address.PostalCode == null || Address.PostalCode == "")
                    error += "Postal Code must be populated.\n";

            if (Address.Country == null || Address.Country == "")
            {
                error += "Country must be populated.\n";
                Address.Country = "";
            }
     
          
            return error;
        }
    }
}
