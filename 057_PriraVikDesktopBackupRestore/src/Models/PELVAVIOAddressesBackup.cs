namespace PriraVik.Desktop.BackupRestore.Models
{
    /// <summary>
    /// Used to house addresses for PELVAVIO Building materials and similar
    /// </summary>
    public class PELVAVIOAddressesBackup
    {
        /// <summary>
        /// This class has no constructor. Every string, Address, UserID and GroupID starts null,
        /// and InjectionIndex starts null, which leaves Encrypt false.
        /// </summary>
        public string UniqueName { get; set; }
        /// <summary>
        /// Account number for the shipper/recipient
        /// </summary>
        public string AccountNumber { get; set; }
        /// <summary>
        /// Flag to let the PriraVik imaging program know whether the intended destination address is valid or not.
        /// </summary>
        /// <value> - This value can be used to determine whether the shipment maybe authorized for electronic shipment transmission to PriraVik Ship Manager (true),
        /// <para> or postponed out to the next shipment. (false)</para></value>
        public bool AddressVerified { get; set; }
        /// <summary>
        /// Tax Identification number for the shipper/receipient
        /// </summary>
        public string TaxID { get; set; }
        /// <summary>
        /// Telephone number where address is located
        /// </summary>
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Extension if any to be used for the phone number.
        /// </summary>
        public string PhoneExtension { get; set; }
        /// <summary>
        /// Email address for the address in question.
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// Language identifier for the email address
        /// </summary>
        /// <value>EN = English</value>
        /// <remarks>For internal use.  Will default to EN (English) as this is the only language that is emailed any additional information (tracking etc).</remarks>
        public string EmailAddressLanguage { get; set; }
        /// <summary>
        /// Format type for the email address
        /// </summary>
        /// <value>Valid options: TEXT,HTML, & HTMLLINK</value>
        public string EmailAddressFormat { get; set; }
        /// <summary>
        /// Fax number where the address is located
        /// </summary>
        public string FaxNumber { get; set; }
        /// <summary>
        /// Unique database identifier for the user
        /// </summary>
        public int? UserID { get; set; }
        /// <summary>
        /// Unique database identifier for the user group
        /// </summary>
        public int? GroupID { get; set; }

        /// <summary>
        /// Address type definition
        /// </summary>
        /// <value>Valid types: RECIPIENT(RECIP), SENDER/SHIPPER(SHIPR), SOLDTO(SOLD), THIRDPARTY(3PART)</value>
        public string AddressType { get; set; }

        /// <summary>
        /// CCC Autonomous Code or AIM Individual Code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Either a CCC, AIM or WEB account number.
        /// </summary>
        public string AccountType { get; set; }

        /// <summary>
        /// The physical address object where the address exists
        /// </summary>
        public BusinessObjects.Address Address { get; set; }

        /// <summary>
        /// True only when InjectionIndex has a value of zero or more. For example, 3 gives true,
        /// while null or -1 gives false. Clearing the index therefore also turns encryption off.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if (this.InjectionIndex.HasValue && this.InjectionIndex.Value > -1)
                    return true;
                else return false;
            }
        }
        /// <summary>
        ///   To encrypt this address
        ///    <para> Used for backup and restores only</para>
        /// </summary>
        /// <value>
        ///   Returns the property value if assigned
        ///   <para>The index in the encryption string to inject the private salt</para>
        /// </value>
        public int? InjectionIndex { get; set; }
    }

}
