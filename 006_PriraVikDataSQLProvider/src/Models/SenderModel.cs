/*
 * Holds one sender row as mapped from a batch import, with defaults for email, phone number and
 * country. Its properties carry Description labels and RequiredField markers. BatchProvider checks
 * the row with Validate, then copies its fields into the meter request, the stored credentials and
 * the new Sender.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Integration;
using Microsoft.Practices.Prism.Events;
using System;
using System.ComponentModel;

namespace PriraVik.Data.SQLProvider.Models
{
    public class SenderModel
    {
        /// <summary>
        /// These defaults mean an unmapped row still carries an email address, a phone number and
        /// the US country code. Contact, Company and TaxID are left unset.
        /// </summary>
        public SenderModel()
        {
            TestMeter = false;
            AccountNumber = "";
            Residential = false;
           Email = "DoNotReply@shipper.example";
            Name =  "";
            SPODGroupNumber = "";
            State = "";
            City = "";
            Address1 = "";
            Address2 = "";
            PostalCode = "";
            PhoneNumber = new Telephone();
            PhoneNumber.PhoneNumber = "5555550100";
            Country = "US";
            CreateNewMeter = false;
        }

        /// <summary>
        /// When false, BatchProvider rejects an account number that already has both a sender and a
        /// web services meter.
        /// </summary>
        [Description("Create New Meter If One Exists")]
        public bool CreateNewMeter { get; set; }

        /// <summary>
        /// Chooses the test or production server for the requested meter and for the stored
        /// credentials.
        /// </summary>
        [Description("Web Services Test Meter")]
        public bool TestMeter { get; set; }

        [Description("Account Number")]
        [RequiredField]
        public string AccountNumber { get; set; }
        [Description("Residential")]
        public bool Residential { get; set; }

        [Description("Email")]
        public string Email { get; set; }
        [Description("Sender Name")]
        [RequiredField]
        public string Name { get; set; }

        [Description("SPOD Group Number")]
        public string SPODGroupNumber { get; set; }
        [Description("Contact")]
        [RequiredField]
        public string Contact { get; set; }
        [Description("Company")]
        [RequiredField]
        public string Company { get; set; }
        [Description("Address 1")]
        [RequiredField]
        public string Address1 { get; set; }
        [Description("Country or Territory")]
        [RequiredField]
        public string Country { get; set; }
        [Description("City")]
        [RequiredField]
        public string City { get; set; }
        [Description("State / Province")]
        [RequiredField]
        public string State { get; set; }
        [Description("Zip / Postal Code")]
        [RequiredField]
        public string PostalCode { get; set; }
        [Description("Telephone")]
        public Telephone PhoneNumber { get; set; }
        [Description("Address 2")]
        public string Address2 { get; set; }
        [Description("Tax ID")]
        public string TaxID { get; set; }
        [Description("Tax ID Type")]
        public TaxIDTypes TaxIDType { get; set; }
        /// <summary>
        /// Builds a list of missing fields, one per line, and puts a header in front of it; an
        /// empty result means the row passed. These checks do not match the RequiredField markers
        /// one for one. Company and Contact may stand in for each other, and State and PostalCode
        /// are required only for some countries.
        /// </summary>
        public string Validate() //Returns empty if validated
        {
            string Message = "";
            string preMessage = "The following fields are required:\n";
            if (Name == null || Name == "")
            {
                Message += "Account Name\n";
            }
            if (AccountNumber == null || AccountNumber == "") Message += "Account No.\n";
            if ((Company == null || Company == "") &&
                (Contact == null || Contact == ""))
            {
                Message += "Company or Contact\n";
            }
            // Validate also changes the model: an empty Country is set to US before the
            // country-specific checks run.
            if (Country == null || Country == "")
            {
                Country = "US";
            } 
            if (Address1 == null || Address1 == "")
            {
                Message += "Address 1\n";
            }
            if (City == null || City == "")
            {
                Message += "City\n";
            }
            // State is required only for CA, MX and US, and PostalCode only for CA and US. For
            // example, Country `GB` with no State or PostalCode adds no message.
            if (Country == "CA" || Country == "MX" || Country == "US") if (State == null || State == "") Message += "State/Province\n";
            if (Country == "CA" || Country == "US") if (PostalCode == null || PostalCode == "") Message += "Postal Code\n";
            if (Country == null || Country == "")
            {
                Message += "Country/Territory\n";
                Country = "";
            }
            // A null telephone, or one whose cleaned number is empty, is reported as Phone.
            if (PhoneNumber == null || PhoneNumber.CleanPhoneNumber == "") Message += "Phone\n";
            if (Message != "") Message = preMessage + Message;
            return Message;
        }
    }
}
