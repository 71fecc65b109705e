using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class User
    {
        /// <summary>
        /// ExternalProviderName starts as an empty string rather than null for users created
        /// locally.
        /// </summary>
        public User()
        {
            this.UserGroups					= new HashSet<UserGroup>();
            this.UsersRoles					= new HashSet<UsersRole>();
            this.ExternalProviderName		= "";
        }


        [Key]
        public int										ID								{ get; set; }

        /// <summary>
        /// A unique user name or email address for the user
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string                                   UserName                            { get; set; }

        /// <summary>
        /// The users full name, so we can at least act as if this is a fully fledged HR system...
        /// </summary>
        [MaxLength(200)]
        public string                                   UserFullName                        { get; set; }

        /// <summary>
        /// A salted password token (the complicated bit realy)
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string                                   Password                            { get; set; }

        /// <summary>
        /// The NaCls used to salt the password
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string                                   NaCl                                { get; set; }

        /// <summary>
        /// If the user has been disabled we still hold onto them
        /// </summary>
        [Required]
        public bool                                     Disabled                            { get; set; }

        /// <summary>
        /// Stores the externaval provider (if the user exists externaly) i.e. Active Directory, Google etc
        /// </summary>
        [MaxLength(300)]
        public string                                   ExternalProviderName                { get; set; }


        public virtual ICollection<UserGroup>                             UserGroups                          { get; set; }

        public virtual ICollection<UsersRole>                             UsersRoles                          { get; set; }



    }
}
