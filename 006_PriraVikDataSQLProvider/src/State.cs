/*
 * Entity for a state: an int ID key, a required two-character Code, an optional name, and its
 * Country, found through CountryCode.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class State
    {
        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(2)]
        public string Code { get; set; }

        [MaxLength(75)]
        public string Name { get; set; }

        [MaxLength(4)]
        public string CountryCode { get; set; }

        [ForeignKey("CountryCode")]
        public virtual Country Country { get; set; }

        public virtual ICollection<City> Cities { get; set; }
    }
}
