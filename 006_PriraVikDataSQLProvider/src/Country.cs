/*
 * Entity for a country keyed by its two-character Code, with a name, a city/state lookup flag, an
 * optional postal code format and length, and its states and cities.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    public class Country
    {
        [Key]
        [MaxLength(2)]
        public string Code { get; set; }

        [Required]
        [MaxLength(100)]
        public string Name { get; set; }

        [Required]
        public bool CityStateLookup { get; set; }

        [MaxLength(20)]
        public string PostalCodeFormat { get; set; }

        public int? PostalCodeLength { get; set; }

        public virtual ICollection<State> States { get; set; }

        public virtual ICollection<City> Cities { get; set; }

        /// <summary>
        /// A null PostalCodeLength means no length is set.
        /// </summary>
        public Country()
        {
            PostalCodeFormat = "";
            PostalCodeLength = null;
        }
    }
}
