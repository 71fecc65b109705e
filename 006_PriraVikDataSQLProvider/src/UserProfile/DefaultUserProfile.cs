/*
 * Entity for one default-profile row: a user name of up to 100 characters, linked through
 * ProfileID to a UserProfile, with ID as the primary key. The constructor stamps InsertDate with
 * the local time at creation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider.UserProfile
{
    public class DefaultUserProfile
    {
        /// <summary>
        /// Primary Key.
        /// </summary>
        [Required]
        [Key]
        public int ID { get; set; }

        [Required]
        public DateTime InsertDate { get; set; }

        [Required]
        [MaxLength(100)]
        public string UserID { get; set; }

        [Required]
        public int ProfileID { get; set; }

        [ForeignKey("ProfileID")]
        public virtual UserProfile ProfileRelation { get; set; }

        public DefaultUserProfile()
        {
            InsertDate = DateTime.Now;
        }
    }
}
