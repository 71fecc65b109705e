/*
 * Carries the current user's permissions for the databases: global access, add and edit flags,
 * group IDs, the secured item with its denied entries, and the user. GlobalUserGroupEditable
 * combines these to decide whether one record of a given scope may be edited.
 */
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Security;
using SecuredItem = PriraVik.Client.Infrastructure.Security.SecuredItem;
using System.Collections.Generic;
using System.Linq;

namespace PELVAVIO.Shipping.Database.GUI.Models
{
    public class SelectedSecuredItem
    {
        public bool Global;
        public bool CanAdd;
        public bool CanEdit;
        public List<int> Groups;
        public SecuredItem securityItem;
        public IUser User;
        public IList<string> DisabledNodes { get; set; }

        public int? UserID
        {
            get
            {
                if (User == null)
                    return null;
                else
                    return User.UserId;
            }
        }

        public SelectedSecuredItem()
        {
            Global = false;
            CanAdd = true;
            CanEdit = true;
            Groups = new List<int>();
            securityItem = new SecuredItem();
            User = null;
        }

        /// <summary>
        /// Only the GlobalUserGroup scope consults DeniedItems; any other scope returns CanEdit.
        /// GroupID is checked before UserID, and when both are null the record is treated as
        /// global. Here the UserID parameter is checked, not the property of the same name.
        /// </summary>
        public bool GlobalUserGroupEditable(DatabaseTypes type, int? UserID, int? GroupID)
        {
            if (type == DatabaseTypes.GlobalUserGroup)
            {

                if (securityItem == null || securityItem.DeniedItems == null)
                {
                    return true;
                }


                if (GroupID != null)
                {
                    // Single throws unless User is set and exactly one of its groups has this ID.
                    // The group's name is then looked up in DeniedItems.
                    string GroupName = User.Groups.Single(k => k.GroupId == GroupID).GroupName;

                    if (securityItem.DeniedItems.Contains(GroupName))
                        return false;
                    else
                        return true;
                }
                else if (UserID != null)
                {
                    // For example, with DeniedItems holding "User", GroupID null and UserID 5, the
                    // method returns false.
                    if (securityItem.DeniedItems.Contains("User"))
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (securityItem.DeniedItems.Contains("Global"))
                        return false;
                }

            }
            else
                return CanEdit;

            return true;
        }

    }


}
