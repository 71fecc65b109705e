using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using System.Collections.Generic;

namespace PriraVik.Desktop.BackupRestore.Models
{
    /// <summary>
    /// This model has no Serializable attribute.
    /// </summary>
    public class SenderBackup
    {
        /// <summary>
        /// The constructor does not set UniqueName, Name, SPODGroupNumber or LTLAccountNumber, so
        /// they stay null.
        /// </summary>
        public string UniqueName { get; set; }
        /// <summary>
        ///     Property reference to the name of the company
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     The country of the company (ie. US, JP, etc)
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        ///     Company contact for shipper
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        ///     Property reference to the Company
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        ///     Shipper address line 1
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        ///     Shipper address line 2
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        ///     Shipping location city
        /// </summary>
        public string City { get; set; }

        /// <summary>
        ///     State where the company is located
        /// </summary>
        public string State { get; set; }

        /// <summary>
        ///     Postal code of the company location
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        ///     Contact number for the company
        /// </summary>
        public Telephone PhoneNumber { get; set; }

        /// <summary>
        ///     Email address at the company
        /// </summary>
        public EmailAddress Email { get; set; }

        /// <summary>
        ///     SmartPost Group number, if available
        /// </summary>
        public string SPODGroupNumber { get; set; }

        /// <summary>
        ///     Frequent shipper number
        /// </summary>
        public string TaxID { get; set; }

        /// <summary>
        ///     Type of frequent shipper number.
        /// </summary>
        /// <value>Can be Individual(2) or Corporation(1)</value>
        public TaxIDTypes TaxIDType { get; set; }

        /// <summary>
        ///     PriraVik account number which can be drived from the credentials object if needed
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        ///     Gets/sets the shippers LTL Account number.
        /// </summary>
        /// <value>9 or 10 digit number</value>
        public string LTLAccountNumber { get; set; }

        /// <summary>
        ///     Indicates whether this sender is used as a return address only
        /// </summary>
        public bool ReturnAddressOnly { get; set; }

        /// <summary>
        ///     Indicates if the shipper resides in a location in which the PriraVik 2 Day FREIGHT service is supported
        /// </summary>
        /// <value>Located in Brazil?  True-Yes, False-No</value>
        /// <returns>True or False</returns>
        public bool BrazilianResident { get; set; }

        /// <summary>
        ///     This is needed as the service type of SmartPost is not passed/shipped to PriraVik and is instead calculated by them
        /// </summary>
        public string USPSMailerID { get; set; }

        /// <summary>
        ///     Indicates the address is residential(True) or Business(False 0)
        /// </summary>
        public bool Residential { get; set; }

        /// <summary>
        /// Used for circumstances when the shipper wishes to have a mailing address different from the shipping address.
        /// </summary>
        public AlternateMailingAddress AlternateMailingAddress { get; set; }

        /// <summary>
        /// FSMS Server default for the shipping operating system.
        /// </summary>
        public FSMSServer DefaultFSMServer { get; set; }

        /// <summary>
        /// Backup FSMS server for the shipping operating system.
        /// </summary>
        public FSMSServer DefaultSecondaryFSMServer { get; set; }
        /// <summary>
        /// Webservices meter and credentials
        /// </summary>
        /// <value>Meter, username, password, key</value>
        public WebServicesUserCredentials WebServicesMeter { get; set; }
        /// <summary> 
        /// Used for specific account data points required with the shipment. 
        /// </summary>
        /// <returns>List of AdditionalAccountModels</returns>
        public List<AdditionalAccountModel> AdditionalAccounts { get; set; }

        /// <summary>
        /// Used for additional carriers and/or custom settings to overrides/enhance the default benefits
        /// </summary> 
        public List<SenderExtendedInfoModel> SenderExtendedInformation { get; set; }

        /// <summary>
        /// AlternateMailingAddress, both FSMS server defaults and WebServicesMeter are not created
        /// here and stay null. Code that reads their members must check for null. WebServicesMeter
        /// holds a credentials object, and this class applies no encryption to it.
        /// </summary>
        public SenderBackup()
        {
            Country = "";
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            PostalCode = "";
            // PhoneNumber and Email are created up front, so their members can be set without a
            // null check.
            PhoneNumber = new Telephone();
            Email = new EmailAddress();
            TaxID = "";
            AccountNumber = "";
            ReturnAddressOnly = false;
            BrazilianResident = false;
            USPSMailerID = "";
            Residential = false;
            // TaxIDType starts as None, so an unset type is distinguishable from Individual or
            // Corporation.
            TaxIDType = TaxIDTypes.None;
            // Both lists start empty rather than null, so callers can add or enumerate them
            // directly.
            AdditionalAccounts = new List<AdditionalAccountModel>();
            SenderExtendedInformation = new List<SenderExtendedInfoModel>();
        }
    }

}
