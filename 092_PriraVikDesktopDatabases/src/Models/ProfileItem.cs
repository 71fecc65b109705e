/*
 * Holds one profile setting as a key, value, behaviour and subgroup. A new item has no ProfileID,
 * an empty key and subgroup, String behaviour and a null Value.
 */
using PriraVik.BusinessObjects;
using UserProfile = PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.Desktop.Databases.Models
{
    public class ProfileItem
    {
        public ProfileItem()
        {
            ProfileID = null;
            Key = "";
            Behaviour = UserProfile.Behaviours.String;
            SubGroup = "";
        }

        public int? ProfileID { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public UserProfile.Behaviours Behaviour { get; set; }
        public string SubGroup { get; set; }
    }
}
