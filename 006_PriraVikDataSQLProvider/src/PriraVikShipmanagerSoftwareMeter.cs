using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A ship manager cafe account: its account and meter numbers and its address.
    /// </summary>
    [Table("FSMCafeMeters")]
    public class PriraVikShipmanagerSoftwareMeter : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(70)]
        public string AccountNumber { get; set; }

        [Required, MaxLength(70)]
        public string MeterNumber { get; set; }

        public int AddressID { get; set; }

        [ForeignKey("AddressID")]
        public virtual ContactAddress Address { get; set; }
    }
}
