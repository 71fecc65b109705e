// This module's copy of the save-level list the other screen
// modules hold (008, 052, 082, 092).
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure.Authentication;
using Unity;

namespace PriraVik.Desktop.Export.GUI.Models
{
    /// <summary>
    /// The levels an export template may be saved at or imported into: all, Global, the current user and
    /// each of the user's groups.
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
    }
}
