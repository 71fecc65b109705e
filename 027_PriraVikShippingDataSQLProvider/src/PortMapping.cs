using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Maps a postal code and country to a station and related codes.
    /// </summary>
    public class PortMapping
    {
        [Key]
        [Required]
        public int ID { get; set; }

        [Required]
        public DateTime InsertDate { get; set; }

        [Required]
        [MaxLength(15)]
        [MinLength(3)]
        public string PostalCode { get;  set; }

        [Required]
        [MaxLength(4)]
        [MinLength(2)]
        public string CountryCode { get;  set; }

        [MaxLength(4)]
        [MinLength(2)]
        public string StateCode { get;  set; }

        [MaxLength(40)]
        public string CityName { get;  set; }

        [MaxLength(10)]
        public string Station { get;  set; }

        [MaxLength(10)]
        public string IORCode { get;  set; }

        [MaxLength(10)]
        public string ServiceCommitCode { get;  set; }


        /// <summary>
        /// The empty defaults for PostalCode and CountryCode fail their MinLength and Required
        /// checks, so both must be set before validation passes. Optional codes other than
        /// StateCode also start as "" rather than null.
        /// </summary>
        public PortMapping()
        {
            PostalCode = "";
            CountryCode = "";
            InsertDate = DateTime.Now;
            StateCode = null;
            CityName = "";
            Station = "";
            IORCode = "";
            ServiceCommitCode = "";
        }
    }
}
