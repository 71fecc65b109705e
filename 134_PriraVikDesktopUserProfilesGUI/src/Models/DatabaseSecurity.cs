// This module's copy of the save-level list and rights check the
// other screen modules hold (008, 052, 082, 092).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using Unity;

namespace PriraVik.Desktop.UserProfiles.GUI.Models
{
    /// <summary>
    /// The levels a profile may be saved at or listed from (all, Global, the user, each of the
    /// user's groups) and the add and edit rights on the chosen one.
    /// </summary>
    public static class DatabaseSecurity
    {
        /// <summary>u: the user whose levels are listed; null means the signed-in user.</summary>
        public static ObservableCollection<DatabaseType> PopulateUserGroupList(IUnityContainer container, IUser u = null)
        {
            ObservableCollection<DatabaseType> result = new ObservableCollection<DatabaseType>();
            result.Add(new DatabaseType() { ID = -2, Name = "All", SelectedType = DatabasesType.GlobalUserGroup });
            result.Add(new DatabaseType() { ID = -1, Name = "Global", SelectedType = DatabasesType.Global });
            IUser user = u ?? container.Resolve<IUser>();
            if (user == null || !user.IsAuthenticated) return result;
            if (user.UserId.HasValue && user.UserId.Value > -1)
                result.Add(new DatabaseType() { ID = user.UserId.Value, Name = user.UserName, SelectedType = DatabasesType.User });
            if (user.Groups != null)
                foreach (Group g in user.Groups)
                    if (g.GroupId.HasValue)
                        result.Add(new DatabaseType() { ID = g.GroupId.Value, Name = g.GroupName, SelectedType = DatabasesType.Group });
            return result;
        }

        /// <summary>
        /// The secured item named key denies "Global", "User" or a group name. With no selection
        /// everything is allowed at the global level.
        /// </summary>
        public static SelectedSecuredItem GetItemSecurity(IUnityContainer c, string key, DatabaseType selectedType, List<DatabaseType> DatabasesList)
        {
            var result = new SelectedSecuredItem();
            result.User = c.Resolve<IUser>();
            if (selectedType == null)
            {
                result.Global = true;
                return result;
            }

            var securityService = c.Resolve<IUserSecurityPermissions>();
            if (securityService != null)
                result.securityItem = securityService.SecuredItems.FirstOrDefault(k => k.KeyName == key);
            List<string> denied = result.securityItem?.DeniedItems ?? new List<string>();

            switch (selectedType.SelectedType)
            {
                case DatabasesType.Global:
                    result.CanAdd = result.CanEdit = !denied.Contains("Global");
                    result.Global = true;
                    break;
                case DatabasesType.Group:
                    result.Groups.Add(selectedType.ID);
                    result.CanAdd = result.CanEdit = !denied.Contains(selectedType.Name);
                    break;
                case DatabasesType.User:
                    result.CanAdd = result.CanEdit = !denied.Contains("User");
                    break;
                case DatabasesType.GlobalUserGroup:
                    result.CanAdd = !denied.Contains("User");
                    foreach (var a in DatabasesList.Where(k => k.SelectedType == DatabasesType.Group)) result.Groups.Add(a.ID);
                    result.Global = true;
                    break;
            }
            return result;
        }
    }
}
