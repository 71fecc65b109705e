using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A named group of address book entries; AddressGroupMapping links it to its addresses.
    /// </summary>
    public class AddressGroup : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(60)]
        public string GroupName { get; set; }

        [MaxLength(255)]
        public string GroupDescription { get; set; }
    }
}
