using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    /// <summary>
    ///     The entity responsibake for all taxes in an international shipment
    /// </summary>
    [Serializable()]
    public class ImporterOfRecordBackup
    {
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string UniqueName { get; set; }
        /// <summary>
        ///     Taxpayer identification number for the importer of record.
        /// </summary>
        public string BusinessCode { get; set; }

        /// <summary>
        ///     Country code for the importer of record (e.g. "US" United States)
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        ///     Company contact for the importer of record
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        ///     Company name for the importer of record
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        ///     Address line 1 (street address) for the importer of record
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        ///     Address line 2 for the importer of record
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        ///     City where the importer of record is located
        /// </summary>
        public string City { get; set; }

        /// <summary>
        ///     State (if needed) where the importer of record is located
        /// </summary>
        public string State { get; set; }

        /// <summary>
        ///     Postal code where the import of record is located
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        ///     Phone number of the importer of record.
        /// </summary>
        public BusinessObjects.Telephone PhoneNumber { get; set; }

        /// <summary>
        ///  A PriraVik account number (5-digit) which can be overridden for duty and tax charges for this party.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        ///    A "Bill Third Party" account number that can be used to overrides the tax and duty fees and charges.
        /// </summary>
        public string ThirdPartyAccountNumber { get; set; }

        /// <summary>
        ///    Broker for this importer of record.
        /// </summary>
        public string BrokerName { get; set; }

        /// <summary>
        ///    Phone number where the broker is located.
        /// </summary>
        public BusinessObjects.Telephone BrokerPhoneNumber { get; set; }

        /// <summary>
        ///     Tax identifcation number for the importer of record.
        /// </summary>
        public string TaxID { get; set; }

        /// <summary>
        /// Both telephone fields get their own instance. All strings except UniqueName start empty,
        /// apart from Country.
        /// </summary>
        public ImporterOfRecordBackup()
        {
            BusinessCode = "";
            // Country defaults to "US" rather than empty. A record restored without a country set
            // on it would therefore read as US.
            Country = "US";
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            PostalCode = "";
            PhoneNumber = new BusinessObjects.Telephone();
            // AccountNumber and ThirdPartyAccountNumber are plain strings, and this model does not
            // encrypt them.
            AccountNumber = "";
            ThirdPartyAccountNumber = "";
            TaxID = "";
            BrokerName = "";
            BrokerPhoneNumber = new BusinessObjects.Telephone();
        }
    }

}
