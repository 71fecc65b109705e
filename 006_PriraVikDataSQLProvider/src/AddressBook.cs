/*
 * Entity Framework entity for one address book entry, built on BaseSecuredItem. It holds a
 * required AddressID string, account, tax and broker identifiers, and two extra e-mail addresses,
 * each with a language and a format. It links to users, groups and extra name/value records, and
 * to one contact address through ContactID. Data annotations set the key, the required fields and
 * the column lengths.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class AddressBook : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(50)]
        public string AddressID { get; set; }

        [MaxLength(10)]
        public string LocationNumber { get; set; }

        [MaxLength(70)]
        public string AccountNumber { get; set; }

        [MaxLength(50)]
        public string DutiesAndTaxesAccountNumber { get; set; }

        [MaxLength(130)]
        public string OtherEmailAddress1 { get; set; }

        [MaxLength(20)]
        public string OtherEmailAddress1Language { get; set; }

        [MaxLength(10)]
        public string OtherEmailAddress1Format { get; set; }

        [MaxLength(130)]
        public string OtherEmailAddress2 { get; set; }

        [MaxLength(20)]
        public string OtherEmailAddress2Language { get; set; }

        [MaxLength(10)]
        public string OtherEmailAddress2Format { get; set; }

        public bool VerificationCompleted { get; set; }

        public bool ShipperRecipientRelated { get; set; }

        [MaxLength(70)]
        public string TaxID { get; set; }

        [MaxLength(2)]
        public string TaxIDType { get; set; }

        [MaxLength(50)]
        public string BrokerID { get; set; }

        public virtual ICollection<AddressBookAdditionalInformation> AdditionalInformation { get; set; }

        public virtual ICollection<User> UserAddresses { get; set; }

        public virtual ICollection<Group> GroupAddresses { get; set; }
        
        public int ContactID { get; set; }

        /// <summary>
        /// ContactID is a non-nullable int, so each entry must point at a ContactAddress. Unlike
        /// the collections, Address is not virtual, so EF does not lazy-load it; it has to be
        /// included or loaded explicitly.
        /// </summary>
        [ForeignKey("ContactID")]
        public ContactAddress Address { get; set; }

        /// <summary>
        /// Has only a getter and is worked out on each read from InjectionIndex. For example, null
        /// gives false, -1 gives false, and 0 or 3 give true.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if (InjectionIndex.HasValue && InjectionIndex.Value > -1) return true;
                else return false;
            }
        }

        public int? InjectionIndex { get; set; }

        [MaxLength(70)]
        public string PELVAVIOAccountNumber { get; set; }

        [MaxLength(40)]
        public string PELVAVIOAccountType { get; set; }

        [MaxLength(30)]
        public string PELVAVIOAddressType { get; set; }
    }
}
