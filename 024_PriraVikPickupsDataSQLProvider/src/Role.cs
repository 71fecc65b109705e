/*
 * Entity for a named role, required and at most 200 characters, that is reached from groups and
 * users through join entities and owns its secured item settings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class Role
    {
        /// <summary>
        /// The collections are created up front, so items can be added to a new Role without null
        /// checks.
        /// </summary>
        public Role()
        {
            GroupsRoles = new HashSet<GroupsRole>();
            RolesSecuredItems = new HashSet<RolesSecuredItem>();
            UsersRoles = new HashSet<UsersRole>();
        }

        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(200)]
        public string RoleName { get; set; }

        public virtual ICollection<GroupsRole> GroupsRoles { get; set; }

        /// <summary>
        /// Each RolesSecuredItem points back to a single role through its RoleID.
        /// </summary>
        public virtual ICollection<RolesSecuredItem> RolesSecuredItems { get; set; }

        public virtual ICollection<UsersRole> UsersRoles { get; set; }
    }
}
