/*
 * Entity Framework entity for one web-services account. It holds the account and meter numbers,
 * the user key and password, up to six extra keys, a location code, a test flag and an optional
 * gateway, each length-limited for its generated column. Each account links to one ContactAddress
 * through AddressID. Encrypt is a computed flag derived from InjectionIndex.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace PriraVik.Data.SQLProvider
{
    public class WebServicesAccount : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(70)]
        public string AccountNumber { get; set; }

        [Required, MaxLength(70)]
        public string MeterNumber { get; set; }

        [Required, MaxLength(200)]
        public string UserKey { get; set; }

        [Required, MaxLength(200)]
        public string UserPassword { get; set; }

        [MaxLength(120)]
        public string AdditionalKey1 { get; set; }

        [MaxLength(120)]
        public string AdditionalKey2 { get; set; }

        [MaxLength(120)]
        public string AdditionalKey3 { get; set; }

        [MaxLength(120)]
        public string AdditionalKey4 { get; set; }

        [MaxLength(120)]
        public string AdditionalKey5 { get; set; }

        [MaxLength(120)]
        public string AdditionalKey6 { get; set; }

        /// <summary>
        /// Nullable, so the column accepts no value; the other value-type properties here are not
        /// nullable.
        /// </summary>
        public DateTime? VersionUploadDate { get; set; }

        [MaxLength(10)]
        public string PriraVikLocationCode { get; set; }

        [Required]
        public bool TestMeter { get; set; }

        [MaxLength(500)]
        public string CustomGateway { get; set; }

        /// <summary>
        /// Address Identifier
        /// </summary>
        public int AddressID { get; set; }
        /// <summary>
        /// Address of this account
        /// </summary>
        [ForeignKey("AddressID")]
        public ContactAddress Address { get; set; }

        /// <summary>
        /// Having no setter, Encrypt is not mapped to a column by Entity Framework conventions; it
        /// is recalculated on each read.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                // True only when InjectionIndex is set and zero or more: 0 gives true, while -1 or
                // null give false.
                if (InjectionIndex.HasValue && InjectionIndex.Value > -1)
                    return true;
                return false;
            }
        }

        public int? InjectionIndex { get; set; }
    }
}
