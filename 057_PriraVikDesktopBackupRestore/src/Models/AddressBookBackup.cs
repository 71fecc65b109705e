/*
 * Backup record for one address book entry, holding account, tax, phone, fax and email fields, an
 * optional user or group owner, the nested address object and extra key/value information. The
 * InjectionIndex property drives the read-only Encrypt flag, so setting that index is what marks
 * an entry for encryption.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.BackupRestore.Models
{
    public class AddressBookBackup
    {
        public string UniqueName { get; set; }
        public string AccountNumber { get; set; }
        public string DutiesAndTaxesAccountNumber { get; set; }
        public string OtherEmailAddress1 { get; set; }
        public string OtherEmailAddress1Language { get; set; }
        public string OtherEmailAddress1Format { get; set; }
        public string OtherEmailAddress2 { get; set; }
        public string OtherEmailAddress2Language { get; set; }
        public string OtherEmailAddress2Format { get; set; }
        public bool AddressVerified { get; set; }
        public bool ShipperRecipientRelated { get; set; }
        public string TaxID { get; set; }
        public string TaxIDType { get; set; }
        public string BrokerID { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneExtension { get; set; }
        public string EmailAddress { get; set; }
        public string EmailAddressLanguage { get; set; }
        public string EmailAddressFormat { get; set; }
        public string FaxNumber { get; set; }
        /// <summary>
        /// A list of pairs rather than a dictionary, so duplicate keys and their order are kept.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalInformation { get; set; }
        /// <summary>
        /// Either id may be null when the entry carries no user or group id.
        /// </summary>
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public string AddressID { get; set; }
        public BusinessObjects.Address Address { get; set; }

        /// <summary>
        /// True only when InjectionIndex has a value of zero or more. Null or any negative index
        /// gives false: -1 yields false, while 0 or 7 yield true.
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
        public string PELVAVIOAccountNumber { get; set; }
        public string PELVAVIOAccountType { get; set; }
        public string PELVAVIOAddressType { get; set; }



    }
}
