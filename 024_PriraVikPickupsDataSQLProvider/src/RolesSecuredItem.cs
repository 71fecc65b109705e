/*
 * Entity holding one secured setting for a role, keyed by KeyName, with a default value, a
 * disabled flag and a DeniedItems field.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class RolesSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(200)]
        public string KeyName { get; set; }

        [MaxLength(200)]
        public string DefaultValue { get; set; }

        [Required]
        public bool Disabled { get; set; }

        /// <summary>
        /// Has no MaxLength, unlike the other text fields here, so Entity Framework maps it to an
        /// unbounded string column.
        /// </summary>
        public string DeniedItems { get; set; }

        [Required]
        public bool IsDefaultSet { get; set; }

        public int RoleID { get; set; }

        [ForeignKey("RoleID")]
        public virtual Role Role { get; set; }
    }
}
