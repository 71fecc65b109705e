/*
 * Describes a group with a required name of up to 200 characters and an optional parent, so groups
 * can form a tree through ParentID. Users join a group through UserGroup rows, roles attach
 * through GroupsRole rows, and outside group names map in through ExternalGroupToInternalGroup
 * rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class Group
    {
        /// <summary>
        /// Each collection starts as an empty HashSet, so related rows can be added to a new group
        /// without a null check.
        /// </summary>
        public Group() 
        {
            this.ExternalGroupToInternalGroups              = new HashSet<ExternalGroupToInternalGroup>();
            this.UserGroups                                 = new HashSet<UserGroup>();
            this.GroupsRoles                                = new HashSet<GroupsRole>();
        }


        [Key]
        public int										ID									{ get; set; }

        [Required]
        [MaxLength(200)]
        public string                                   GroupName                           { get; set; }

        /// <summary>
        /// Null marks a top-level group; Parent is resolved from this key.
        /// </summary>
        public int?                                       ParentID                            { get; set; }


        [ForeignKey("ParentID")]
        public Group                                      Parent                              { get; set; }

        public virtual ICollection<ExternalGroupToInternalGroup>          ExternalGroupToInternalGroups       { get; set; }

        public virtual ICollection<UserGroup>                             UserGroups                          { get; set; }

        public virtual ICollection<GroupsRole>                            GroupsRoles                         { get; set; }

    }


}
