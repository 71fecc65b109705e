/*
 * Holds what is selected for one secured item: a global flag, add and edit permissions, group ids,
 * the item's denied entries and the current user. Its method decides editability: for the
 * GlobalUserGroup database type it checks the denied list, and for any other type it returns
 * CanEdit.
 */
namespace PriraVik.Desktop.UserProfiles.GUI.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Client.Infrastructure.Authentication;
	using Client.Infrastructure.Security;
    using SecuredItem = PriraVik.Client.Infrastructure.Security.SecuredItem;

    public class SelectedSecuredItem
    {
        public bool Global;
        public bool CanAdd;
        public bool CanEdit;
        public List<int> Groups;
        public SecuredItem securityItem;
        public IUser User;

        public int? UserID => User?.UserId;

        /// <summary>
        /// By default adding and editing are allowed, there are no groups and no user, and the
        /// secured item is new and empty.
        /// </summary>
        public SelectedSecuredItem()
        {
            Global = false;
            CanAdd = true;
            CanEdit = true;
            Groups = new List<int>();
            securityItem = new SecuredItem();
            User = null;
        }

        public bool GlobalUserGroupEditable(DatabasesType type, int? UserID, int? GroupID)
        {
            if (type == DatabasesType.GlobalUserGroup)
            {
                // With no item or no denied list, nothing is denied, so editing is allowed.
                if (this.securityItem == null || this.securityItem.DeniedItems == null)
                {
                    return true;
                }
                // A group id is checked before a user id. With neither, only a denied "Global"
                // entry blocks editing.
                if (GroupID.HasValue)
                {
                    // Single throws if User is null or if the user has zero or several groups with
                    // this id.
                    var name = User.Groups.Single(k => k.GroupId == GroupID.Value).GroupName;
                    if (securityItem.DeniedItems.Contains(name))
                    {
                        return false;
                    }
                    return true;
                }
                else if (UserID.HasValue)
                {
                    if (securityItem.DeniedItems.Contains("User"))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    if (securityItem.DeniedItems.Contains("Global"))
                    {
                        return false;
                    }
                    return true;
                }
            }
            else
            {
                return this.CanEdit;
            }
        }
    }
}
