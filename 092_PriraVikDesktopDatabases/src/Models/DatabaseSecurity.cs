/*
 * Builds the scopes a user can pick for a database (all, global, their own, each of their groups)
 * and turns a chosen scope plus a secured key into add and edit rights. PopulateUserGroupList
 * yields DatabaseType entries, with IDs -2 and -1 for the two fixed scopes and real IDs for the
 * user and groups. GetItemSecurity takes one entry, finds the SecuredItem whose KeyName equals the
 * key, and checks its DeniedItems for "Global", "User" or a group name. SelectedSecuredItem
 * carries the outcome, and GlobalUserGroupEditable repeats those checks for one record's owner.
 */
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Security;
using SecuredItem = PriraVik.Client.Infrastructure.Security.SecuredItem;
using Group = PriraVik.Client.Infrastructure.Authentication.Group;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PriraVik.Desktop.Databases.Models
{
    public static class DatabaseSecurity
    {
        

        /// <summary>
        /// The container's IUser is always resolved first; a non-null u then replaces it, so the
        /// list can be built for another user.
        /// </summary>
        public static ObservableCollection<DatabaseType> PopulateUserGroupList(IUnityContainer container, IUser u = null)
        {
            ObservableCollection<DatabaseType> result = new ObservableCollection<DatabaseType>();
            // The two fixed entries always come first; the user entry is added only for an ID of 0
            // or more.
            result.Add(new DatabaseType() { ID = -2, Name = "All Addresses", SelectedType=DatabaseTypes.GlobalUserGroup});
            result.Add(new DatabaseType() { ID = -1, Name = "Global", SelectedType = DatabaseTypes.Global });

            bool CanAddUser = false;
            bool CanAddGroup = false;

            var user = container.Resolve<IUser>();
            if (u != null) user = u;

            if (user.IsAuthenticated)
            {
                //USER
                int id = -1;
                // A missing UserId leaves id at -1, so no user entry is added. For example, UserId
                // 42 adds an entry with ID 42 and the user's name.
                if(user.UserId.HasValue) id = user.UserId.Value;
                if(id > -1)
                {
                    result.Add(new DatabaseType() { ID = id, Name = user.UserName, SelectedType = DatabaseTypes.User });
                    CanAddUser = true;
                }

                //GROUPS
                if(user.Groups != null)
                {
                    foreach(Group group in user.Groups)
                    {
                        if(group.GroupId.HasValue)
                        {
                            DatabaseType nd = new DatabaseType();
                            nd.SelectedType = DatabaseTypes.Group;
                            nd.ID = group.GroupId.Value;
                            nd.Name = group.GroupName;
                            result.Add(nd);
                            CanAddGroup = true;
                        }
                    }
                }

                // With neither a user nor a group entry added, "All Addresses" at index 0 is
                // dropped and only "Global" is left. An unauthenticated user skips this block and
                // keeps both fixed entries.
                if(!CanAddGroup && !CanAddUser)
                {
                    result.RemoveAt(0);
                }
            }
            return result;
        }


        /// <summary>
        /// A null scope grants full rights as global without asking the security service.
        /// DatabasesList is read only in the GlobalUserGroup case.
        /// </summary>
        public static SelectedSecuredItem GetItemSecurity(IUnityContainer c, string key, DatabaseType selectedType, List<DatabaseType> DatabasesList)
        {
            var result = new SelectedSecuredItem();
            if (selectedType == null)
            {
                result.CanEdit = true;
                result.CanAdd = true;
                result.User = c.Resolve<IUser>();
                result.Global = true;
                return result;
            }
            else
            {
                var securityService = c.Resolve<IUserSecurityPermissions>();
                result.User = c.Resolve<IUser>();
                // CanEdit starts true; only the Global, Group and User cases below can clear it.
                result.CanEdit = true;

                // If several SecuredItems share the key, the first is taken; if none match,
                // securityItem keeps the instance the SelectedSecuredItem constructor made.
                if (securityService != null)
                    if (securityService.SecuredItems.Count(k => k.KeyName == key) > 0)
                        result.securityItem = securityService.SecuredItems.Where(k => k.KeyName == key).ToArray()[0];


                // The scope picks the denied name to look for: "Global" for Global, "User" for
                // User and GlobalUserGroup, and the group's own name for Group. A match clears
                // CanAdd, and in every case but GlobalUserGroup it clears CanEdit too.
                switch (selectedType.SelectedType)
                {
                    case DatabaseTypes.Global:
                        if (result.securityItem != null)
                        {
                            if (result.securityItem.DeniedItems.Contains("Global"))
                            {
                                result.CanEdit = false;
                                result.CanAdd = false;
                            }
                            else
                            {
                                result.CanEdit = true;
                                result.CanAdd = true;
                            }
                        }
                        else
                        {
                            result.CanEdit = true;
                            result.CanAdd = true;
                        }
                        result.Global = true;
                        break;
                    case DatabaseTypes.Group:
                        // The group ID is added before the check, so it is in Groups even when
                        // rights are denied.
                        result.Groups.Add(selectedType.ID);
                        if (result.securityItem != null)
                        {

                            // Single needs exactly one of the user's groups to have this ID; zero
                            // or several make it throw InvalidOperationException.
                            string name = result.User.Groups.Single(k => k.GroupId == selectedType.ID).GroupName;
                            if (result.securityItem.DeniedItems.Contains(name))
                            {
                                result.CanEdit = false;
                                result.CanAdd = false;
                            }
                            else {
                                result.CanEdit = true;
                                result.CanAdd = true;
                            }
                        }
                        else
                        {
                            result.CanEdit = true;
                            result.CanAdd = true;
                        }
                        break;
                    case DatabaseTypes.User:
                        if (result.securityItem != null)
                        {
                            if (result.securityItem.DeniedItems.Contains("User"))
                            {
                                result.CanEdit = false;
                                result.CanAdd = false;
                            }
                            else
                            {
                                result.CanEdit = true;
                                result.CanAdd = true;
                            }

                        }
                        else
                        {
                            result.CanEdit = true;
                            result.CanAdd = true;
                        }
                        break;
                    case DatabaseTypes.GlobalUserGroup:

                        if (result.securityItem == null)
                        {
                            result.CanAdd = true;
                            result.CanEdit = true;
                        }
                        else {
                            // Only adding depends on the "User" denial here; CanEdit stays true,
                            // and GlobalUserGroupEditable checks each owner.
                            if (result.securityItem.DeniedItems.Contains("User"))
                            {
                                result.CanAdd = false;
                            }
                            else
                            {
                                result.CanAdd = true;
                            }
                        }
                        
                        // Every Group entry in DatabasesList joins the scope; a list holding
                        // groups 7 and 9 yields Groups [7, 9], and Global is set as well.
                        foreach (var a in DatabasesList.Where(k => k.SelectedType == DatabaseTypes.Group)) result.Groups.Add(a.ID);
                        result.Global = true;
                        break;
                }

                return result;
            }

        }


    }

    /// <summary>
    /// Result of GetItemSecurity: scope flags, the group IDs in scope, the secured item whose
    /// DeniedItems were checked, and the user. UserID is null when User is.
    /// </summary>
    public class SelectedSecuredItem
    {
        public bool Global;
        public bool CanAdd;
        public bool CanEdit;
        public List<int> Groups;
        public SecuredItem securityItem;
        public IUser User;
        public int? UserID { get { if (User == null) return null; else return User.UserId; } }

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
        /// For GlobalUserGroup, the owner of the record decides. A GroupID checks that group's
        /// name; otherwise a UserID checks "User"; otherwise "Global" is checked. A listed name
        /// returns false. GroupID wins when both IDs are given. Any other scope just returns
        /// CanEdit.
        /// </summary>
        public bool GlobalUserGroupEditable(DatabaseTypes type, int? UserID, int? GroupID)
        {
            if (type == DatabaseTypes.GlobalUserGroup)
            {
                //NEW DATABASE IS BLANK
                if (securityItem == null || securityItem.DeniedItems == null)
                {
                    return true;
                }

                //GROUP?
                if (GroupID != null)
                {
                    // Needs User set and exactly one of the user's groups with this ID; otherwise
                    // this line throws.
                    string name = User.Groups.Single(k => k.GroupId == GroupID.Value).GroupName;
                    if (securityItem.DeniedItems.Contains(name))
                    {
                        return false;
                    }
                    return true;
                }

                //USER
                if (UserID != null)
                {
                    if (securityItem.DeniedItems.Contains("User"))
                    {
                        return false;
                    }
                    return true;
                }

                //GLOBAL
                if (securityItem.DeniedItems.Contains("Global"))
                {
                    return false;
                }
            }
            else
            {
                return CanEdit;
            }
            return true;
        }
    }
}
