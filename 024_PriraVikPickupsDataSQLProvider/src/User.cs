/*
 * Entity for a user account with a required user name, Password and NaCl value, a disabled flag
 * and an optional external provider name. It links to groups and roles through join entities.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class User
    {
        public User()
        {
            UserGroups = new HashSet<UserGroup>();
            UsersRoles = new HashSet<UsersRole>();
            // Starts as an empty string rather than null, so a new user always has a non-null
            // value here.
            ExternalProviderName = "";
        }

        [Key]
        public int ID { get; set; }

        [MaxLength(50)]
        [Required]
        public string UserName { get; set; }

        [MaxLength(200)]
        public string UserFullName { get; set; }

        /// <summary>
        /// UserName, Password and NaCl are each required and capped at 50 characters, so Entity
        /// Framework validation rejects null or longer values when changes are saved.
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string Password { get; set; }

        [MaxLength(50)]
        [Required]
        public string NaCl { get; set; }

        [Required]
        public bool Disabled { get; set; }

        [MaxLength(300)]
        public string ExternalProviderName { get; set; }


        public virtual ICollection<UserGroup> UserGroups { get; set; }

        public virtual ICollection<UsersRole> UsersRoles { get; set; }
    }
}
