using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider.UserProfile
{
    /// <summary>
    /// To add to the UserProfileEntities as a Database Entity Class.
    /// </summary>
    public class UserProfile : BaseSecuredItem
    {
        /// <summary>
        /// Key referenced by ProfileID in DefaultUserProfile and UserProfileItem.
        /// </summary>
        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(200)]
        public string Name { get; set; }

    }
}
