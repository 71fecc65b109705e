/*
 * Broker entity with tax and account fields, one required contact address, and a flag derived from
 * an optional index.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class Broker : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(20)]
        public string BrokerName { get; set; }

        [MaxLength(20)]
        public string PagerNumber { get; set; }

        [MaxLength(70)]
        public string TaxID { get; set; }

        [MaxLength(70)]
        public string AccountNumber { get; set; }

        public bool Encrypt
        {
            get
            {
                // Only a non-negative index turns the flag on. For example, null gives false, -1
                // gives false, and 0 gives true.
                if (InjectionIndex.HasValue && InjectionIndex.Value > -1)
                    return true;
                
                return false;
            }
        }

        public int? InjectionIndex { get; set; }

        /// <summary>
        /// Non-nullable, so every broker must reference an address row. Address is not virtual, so
        /// it loads only when queried explicitly.
        /// </summary>
        public int ContactID { get; set; }

        [ForeignKey("ContactID")]
        public ContactAddress Address { get; set; }

        public Broker()
        {
            
        }
    }
}
