/*
 * Describes a stored third-party account: required name, account text and tracking flag with
 * length limits, an optional link to a contact address through ContactID, and an encryption flag
 * derived from InjectionIndex.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class ThirdPartyAccount : BaseSecuredItem
    {
        [Key, Required]
        public int ID { get; set; }
        [Required]
        [MaxLength(50)]
        public string Name { get; set; }
        [Required]
        [MaxLength(70)]
        public string Account { get; set; }
        [Required]
        public bool TrackingOnly { get; set; }
        public int ? ContactID { get; set; }
        [ForeignKey("ContactID")]
        public ContactAddress Address { get; set; }
        /// <summary>
        /// True only when InjectionIndex has a value of 0 or more; null or -1 gives false.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if (InjectionIndex != null && InjectionIndex > -1) return true;
                else return false;
            }
        }
        public int? InjectionIndex { get; set; }

        public ThirdPartyAccount()
        {
            TrackingOnly = false;
        }
    }
}
