using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A sender is an account or connection to PriraVik, who has defaults and address settings:
    /// the shipper address, the account numbers, the FSMS servers and the web-services meter used
    /// when shipping as this sender.
    /// </summary>
    public class Sender
    {
        /// <summary>Key of the FSMS meter number in SenderExtendedInformation.</summary>
        public const string FSMSMeterKey = "FSMSMeterNumber_20160313_NZ";

        /// <summary>Key of the SmartPost hub ID in SenderExtendedInformation.</summary>
        public const string SmartPostHubIDKey = "SmartPostHubID_20160313_NZ";

        private bool _failedOver;

        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("Sender Name")]
        [RequiredField]
        public string Name { get; set; }

        [Description("Account Number")]
        [RequiredField]
        public string AccountNumber { get; set; }

        [Description("LTL Account Number")]
        public string LTLAccountNumber { get; set; }

        [Description("Country or Territory")]
        [RequiredField]
        public string Country { get; set; }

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

        [Description("City")]
        [RequiredField]
        public string City { get; set; }

        [Description("State / Province")]
        [RequiredField]
        public string State { get; set; }

        [Description("Zip / Postal Code")]
        [RequiredField]
        public string PostalCode { get; set; }

        [Description("Residential")]
        public bool Residential { get; set; }

        [Description("Telephone")]
        public Telephone PhoneNumber { get; set; }

        [Description("Email")]
        public EmailAddress Email { get; set; }

        [Description("SPOD Group Number")]
        public string SPODGroupNumber { get; set; }

        [Description("Tax ID")]
        public string TaxID { get; set; }

        [Description("Tax ID Type")]
        public TaxIDTypes TaxIDType { get; set; }

        [Description("Used For Returns Only")]
        public bool ReturnAddressOnly { get; set; }

        [Description("Brazilian Resident")]
        public bool BrazilianResident { get; set; }

        [Description("USPS Mailer ID")]
        public string USPSMailerID { get; set; }

        [Description("Alternate Mailing Address")]
        public AlternateMailingAddress AlternateMailingAddress { get; set; }

        [Description("NOTIMPORTABLE")]
        public FSMSServer DefaultFSMServer { get; set; }

        [Description("NOTIMPORTABLE")]
        public FSMSServer DefaultSecondaryFSMServer { get; set; }

        [Description("NOTIMPORTABLE")]
        public WebServicesUserCredentials WebServicesMeter { get; set; }

        [Description("NOTIMPORTABLE")]
        public List<AdditionalAccount> AdditionalAccounts { get; set; }

        /// <summary>
        /// User or software defined values by key, saved with the sender.
        /// </summary>
        [Description("Additional Information")]
        public List<KeyValuePair<string, string>> SenderExtendedInformation { get; set; }

        /// <summary>
        /// Transaction settings of this sender (a transaction store), kept as XML by the provider.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public object SenderAdditionalInformation { get; set; }

        /// <summary>
        /// The FSMS server in use: the default server, or the secondary one after
        /// FailOverFSMSServer. When only one of the two is set, that one is used.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public FSMSServer ActiveFSMSServer
        {
            get
            {
                if (_failedOver && DefaultSecondaryFSMServer != null)
                    return DefaultSecondaryFSMServer;
                return DefaultFSMServer ?? DefaultSecondaryFSMServer;
            }
        }

        /// <summary>
        /// Switches the active FSMS server to the other of the two defaults; calling it again
        /// switches back.
        /// </summary>
        public void FailOverFSMSServer()
        {
            _failedOver = !_failedOver;
        }

        /// <summary>
        /// The FSMS meter number, kept in SenderExtendedInformation under FSMSMeterKey; "" when
        /// not set.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string FSMSMeter
        {
            get { return GetExtendedValue(FSMSMeterKey); }
            set { SetExtendedValue(FSMSMeterKey, value); }
        }

        /// <summary>
        /// The SmartPost hub ID, kept in SenderExtendedInformation under SmartPostHubIDKey; "" when
        /// not set.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string SmartPostHubID
        {
            get { return GetExtendedValue(SmartPostHubIDKey); }
            set { SetExtendedValue(SmartPostHubIDKey, value); }
        }

        public Sender()
        {
            Name = "";
            AccountNumber = "";
            LTLAccountNumber = "";
            Country = "US";
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            PostalCode = "";
            Residential = false;
            PhoneNumber = new Telephone();
            Email = new EmailAddress();
            SPODGroupNumber = "";
            TaxID = "";
            TaxIDType = TaxIDTypes.None;
            ReturnAddressOnly = false;
            BrazilianResident = false;
            USPSMailerID = "";
            AlternateMailingAddress = new AlternateMailingAddress();
            AdditionalAccounts = new List<AdditionalAccount>();
            SenderExtendedInformation = new List<KeyValuePair<string, string>>();
        }

        private string GetExtendedValue(string key)
        {
            if (SenderExtendedInformation == null)
                return "";
            foreach (KeyValuePair<string, string> kvp in SenderExtendedInformation)
                if (kvp.Key == key)
                    return kvp.Value == null ? "" : kvp.Value.Trim();
            return "";
        }

        private void SetExtendedValue(string key, string value)
        {
            if (SenderExtendedInformation == null)
                SenderExtendedInformation = new List<KeyValuePair<string, string>>();
            SenderExtendedInformation.RemoveAll(k => k.Key == key);
            SenderExtendedInformation.Add(new KeyValuePair<string, string>(key, (value ?? "").Trim()));
        }

        /// <summary>
        /// Returns the missing fields under a heading, or an empty string when the sender is
        /// complete. A blank Country is set to "US".
        /// </summary>
        public string Validate()
        {
            string message = "";
            if (string.IsNullOrEmpty(Name)) message += "Sender Name\n";
            if (string.IsNullOrEmpty(AccountNumber)) message += "Account No.\n";
            // One of Company or Contact is enough.
            if (string.IsNullOrEmpty(Company) && string.IsNullOrEmpty(Contact)) message += "Company or Contact\n";
            if (string.IsNullOrEmpty(Country)) Country = "US";
            if (string.IsNullOrEmpty(Address1)) message += "Address 1\n";
            if (string.IsNullOrEmpty(City)) message += "City\n";
            // State is required for CA, MX and US, the postal code for CA and US.
            if ((Country == "CA" || Country == "MX" || Country == "US") && string.IsNullOrEmpty(State)) message += "State/Province\n";
            if ((Country == "CA" || Country == "US") && string.IsNullOrEmpty(PostalCode)) message += "Postal Code\n";
            if (PhoneNumber == null || PhoneNumber.CleanPhoneNumber == "") message += "Phone\n";
            if (message != "") message = "The following fields are required:\n" + message;
            return message;
        }

        /// <summary>
        /// Copies the sender. Address, phone, e-mail, alternate address, additional accounts and
        /// extended information are copied; the FSMS servers, the meter and the transaction
        /// settings are shared, since they are stored records of their own.
        /// </summary>
        public Sender CloneObject()
        {
            Sender s = (Sender)MemberwiseClone();
            s.PhoneNumber = PhoneNumber == null ? null : (Telephone)PhoneNumber.Clone();
            s.Email = Email == null ? null : (EmailAddress)Email.Clone();
            s.AlternateMailingAddress = AlternateMailingAddress == null ? null : AlternateMailingAddress.CloneObject();
            s.AdditionalAccounts = AdditionalAccounts == null ? null : AdditionalAccounts.Select(a => (AdditionalAccount)a.Clone()).ToList();
            s.SenderExtendedInformation = SenderExtendedInformation == null ? null : new List<KeyValuePair<string, string>>(SenderExtendedInformation);
            return s;
        }
    }
}
