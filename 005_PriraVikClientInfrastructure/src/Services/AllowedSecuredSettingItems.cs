/*
 * Holds a filter for secured setting items: optional group and user IDs plus an allowed type,
 * starting as All with no IDs.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public class AllowedSecuredSettingItems
    {
        public int? GroupId { get; set; }

        public int? UserID { get; set; }

        public SecurityAllowed AllowedType { get; set; }

        /// <summary>
        /// The aliases share values, so Myself equals User.
        /// </summary>
        public enum SecurityAllowed { User, Group, Groups, Global, All,
        // Further names the modules use.
        // What the user sees: their own, their groups' and global items (090 reads Groups so).
        SameAsUser = Groups,
        Myself = User,
    };

        public AllowedSecuredSettingItems()
        {
            GroupId = null;
            UserID = null;
            AllowedType = SecurityAllowed.All;
        }
    }
}
