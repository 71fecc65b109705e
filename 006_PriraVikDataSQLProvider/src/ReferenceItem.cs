/*
 * Entity row for one reference: a generated key, a name stored as ReferenceID, a value and a
 * two-letter type code, each string required and capped by MaxLength.
 */
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    public class ReferenceItem : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }
        [Required]

        [MaxLength(39)]
        public string ReferenceID { get; set; }
        [Required]
         
        [MaxLength(39)]
        public string Value { get; set; }
        [Required]

        [MaxLength(2)]
        public string ReferenceType { get; set; }
        /// <summary>
        /// Defaults are empty strings and type "CR", which ReferenceProvider reads back as Receipt.
        /// </summary>
        public ReferenceItem()
        {
            Value = "";
            ReferenceType = "CR";
            ReferenceID = "";
        }

    }
}
