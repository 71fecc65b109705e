/*
 * Entity for a group that can nest under a parent group and links to users, roles and external
 * group names through join entities.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class Group 
    {
        /// <summary>
        /// The collections start empty, so items can be added to a new group before it is saved
        /// without null checks.
        /// </summary>
        public Group()
        {
            ExternalGroupToInternalGroups = new HashSet<ExternalGroupToInternalGroup>();
            UserGroups = new HashSet<UserGroup>();
            GroupsRoles = new HashSet<GroupsRole>();
        }
        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(200)]
        public string GroupName { get; set; }

        /// <summary>
        /// Nullable, so a top-level group has no parent; Parent is not virtual, so Entity Framework
        /// does not lazy-load it.
        /// </summary>
        public int? ParentID { get; set; }

        [ForeignKey("ParentID")]
        public Group Parent { get; set; }

        public virtual ICollection<ExternalGroupToInternalGroup> ExternalGroupToInternalGroups { get; set; }

        public virtual ICollection<UserGroup> UserGroups { get; set; }

        public virtual ICollection<GroupsRole> GroupsRoles { get; set; }
    }
}
