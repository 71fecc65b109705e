/*
 * Entity mapped to the Cities table: a city name with an optional postal code, a default-city
 * flag, and links to its Country by CountryCode and to a State.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    [Table("Cities")]
    public class City
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(20)]
        public string PostalCode { get; set; }

        [Required]
        [MaxLength(50)]
        public string Name { get; set; }

        public bool DefaultCity { get; set; }

        public string CountryCode { get; set; }

        [ForeignKey("CountryCode")]
        public virtual Country Country { get; set; }

        [MaxLength(2)]
        public string StateCode { get; set; }

        public virtual State State { get; set; }

        public City()
        {
            // The strings start empty rather than null, so a new City has no null values;
            // CountryCode stays empty until a real code is set.
            PostalCode = "";
            Name = "";
            CountryCode = "";
            StateCode = "";
            DefaultCity = false;
        }
    }
}
