/*
 * Entity for one setting of a profile, linked through ProfileID to a UserProfile. It has a key of
 * up to 50 characters, a value of up to 255 and a behaviour code of at most two characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Data.SQLProvider.UserProfile
{
    public class UserProfileItem
    {
        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(50)]
        public string KeyName { get; set; }

        [Required]
        [MaxLength(2)]
        public string Behavior { get; set; }

        [MaxLength(255)]
        public string Value { get; set; }
        
        [Required]
        public int ProfileID { get; set; }

        [ForeignKey("ProfileID")]
        public virtual UserProfile ProfileRelation { get; set; }

        public UserProfileItem()
        {
            // Strings start empty rather than null, so the required KeyName and Behavior already
            // hold a value before they are set.
            KeyName = "";
            Behavior = "";
            Value = "";
        }
    }
}
