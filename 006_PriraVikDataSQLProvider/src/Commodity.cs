/*
 * Entity Framework row for one stored commodity, with data annotations marking the key, the
 * required columns and the length caps that the provider's mapping fills. The ownership columns
 * UserID and GroupID, which the provider filters on, come from BaseSecuredItem.
 */
using PriraVik.BusinessObjects.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.ModelConfiguration;

namespace PriraVik.Data.SQLProvider
{
    public class Commodity : BaseSecuredItem
    {
        [Required, Key]
        public int ID { get; set; }
        /// <summary>
        /// Holds the business object's ID string; the provider treats it as the unique name when
        /// inserting.
        /// </summary>
        [Required, MaxLength(50)]
        public string Name { get; set; }
        [Required, MaxLength(451)]
        public string Description { get; set; }
        public double NumberOfUnits { get; set; }
        [Required]
        public string UnitOfMeasure { get; set; }
        [Required]
        public double UnitValue { get; set; }
        [Required]
        public string CurrencyType { get; set; }
        [Required]
        public double Weight { get; set; }
        [Required]
        public string WeightType { get; set; }
        [Required]
        public string CountryOfManufacture { get; set; }
        /// <summary>
        /// The provider writes only the digits of the business value here.
        /// </summary>
        public string HarmonizedCode { get; set; }
        [MaxLength(255)]
        public string PartNumber { get; set; }
        [MaxLength(255)]
        public string MarksAndNumbers { get; set; }
        [MaxLength(255)]
        public string SmartpostURL { get; set; }
        [MaxLength(20)]
        public string ExportLicenseNumber { get; set; }
        /// <summary>
        /// Set only when the business object carries a non-empty export license number.
        /// </summary>
        public System.Nullable<DateTime> ExportLicenseExpirationDate { get; set; }
    }
}
