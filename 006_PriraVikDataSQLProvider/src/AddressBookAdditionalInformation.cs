/*
 * Entity for one name/value preference of an address book entry; AddressID is the int foreign key
 * to the owner's ID, not to its AddressID string.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class AddressBookAdditionalInformation
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(90)]
        [Required]
        public string PreferenceType { get; set; }

        [MaxLength(90)]
        [Required]
        public string Value { get; set; }

        public int AddressID { get; set; }

        [ForeignKey("AddressID")]
        public virtual AddressBook AddressRelation { get; set; }
    }
}
