using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Puts one address book entry into one address group; both links delete with their row.
    /// </summary>
    public class AddressGroupMapping
    {
        [Key]
        public int ID { get; set; }

        public int AddressGroupID { get; set; }

        public int AddressBookID { get; set; }

        [ForeignKey("AddressGroupID")]
        public virtual AddressGroup AddressGroup { get; set; }

        [ForeignKey("AddressBookID")]
        public virtual AddressBook AddressBook { get; set; }
    }
}
