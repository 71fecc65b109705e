/*
 * Names a role with up to 200 characters and holds the rows that link it to groups, to users and
 * to its RolesSecuredItem settings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class Role
    {
        /// <summary>
        /// Each collection starts as an empty HashSet, so a new role can take related rows before
        /// it is saved.
        /// </summary>
        public Role()
        {
            this.GroupsRoles								= new HashSet<GroupsRole>();
            this.RolesSecuredItems							= new HashSet<RolesSecuredItem>();
            this.UsersRoles									= new HashSet<UsersRole>();
        }


        [Key]
        public int										ID									{ get; set; }

        [Required]
        [MaxLength(200)]
        public string                                   RoleName                            { get; set; }


        public virtual ICollection<GroupsRole>                            GroupsRoles                         { get; set; }

        public virtual ICollection<RolesSecuredItem>                      RolesSecuredItems                   { get; set; }

        public virtual ICollection<UsersRole>                             UsersRoles                          { get; set; }

    }



}
