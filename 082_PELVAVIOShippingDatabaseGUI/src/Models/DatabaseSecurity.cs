/*
 * Builds the list of address-book scopes a user may pick and turns a picked scope into add and
 * edit rights. PopulateUserGroupList returns two fixed entries, "All Addresses" and "Global",
 * followed by the signed-in user and each of their groups that has an ID. GetItemSecurity takes
 * one of those entries and a security key, finds the first secured item with that key in the
 * resolved IUserSecurityPermissions, and sets CanEdit, CanAdd, Global and the Groups list from the
 * entry's type and the item's denied names. Both methods resolve IUser from the Unity container,
 * so a user must be registered there.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;

using PriraVik.Client.Infrastructure.Security;
using SecuredItem = PriraVik.Client.Infrastructure.Security.SecuredItem;
using PriraVik.Client.Infrastructure.Services;
using Unity;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows;

namespace PELVAVIO.Shipping.Database.GUI.Models
{
    public static class DatabaseSecurity
    {

        /// <summary>
        /// PopulateUserGroupList
        /// </summary>
        /// <param name="container">IUnityContainer</param>
        /// <param name="u">IUser</param>
        /// <returns>ObservableCollection of DatabaseType</returns>
        public static ObservableCollection<DatabaseType> PopulateUserGroupList(Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Authentication.IUser u = null)
        {
            ObservableCollection<DatabaseType> UserList = new ObservableCollection<DatabaseType>();
            UserList.Add(new DatabaseType() { ID = -2, Name = "All Addresses", SelectedType = DatabaseTypes.GlobalUserGroup });
            UserList.Add(new DatabaseType() { ID = -1, Name = "Global", SelectedType = DatabaseTypes.Global });

            bool HasUser = false;
            bool HasGlass = false;
            // The container's user is resolved even when u is given; u only replaces it
            // afterwards.
            IUser user = container.Resolve<IUser>();
            if (u != null)
                user = u;
            // An unauthenticated user keeps both fixed entries and nothing else.
            if (user.IsAuthenticated)
            {


                int UserID = -1;
                if (user.UserId.HasValue)
                    UserID = user.UserId.Value;
                // UserId must be present and zero or more; a missing ID leaves UserID at -1 and
                // adds no user entry.
                if (UserID > -1)
                {
                    UserList.Add(new DatabaseType() { ID = UserID, Name = user.UserName, SelectedType = DatabaseTypes.User });
                    HasUser = true;
                }
                if (user.Groups != null)
                {
                    foreach (var item in user.Groups)
                    {
                        // Groups without an ID are skipped. For example, user 7 with group 3 and
                        // one ID-less group gives All Addresses, Global, user 7, group 3.
                        if (item.GroupId.HasValue)
                        {
                            DatabaseType g = new DatabaseType() { SelectedType = DatabaseTypes.Group, ID = item.GroupId.Value, Name = item.GroupName };

                            UserList.Add(g);
                            HasGlass = true;
                        }
                    }
                }
                // When neither the user nor any group was added, index 0 (the "All Addresses"
                // entry) is removed, so only Global remains.
                if (!HasGlass && !HasUser)
                {
                    UserList.RemoveAt(0);

                }
            }
            return UserList;
        }
        
        /// <summary>
        /// GetItemSecurity
        /// </summary>
        /// <param name="c">IUnityContainer</param>
        /// <param name="key">string</param>
        /// <param name="selectedType">DatabaseType</param>
        /// <param name="DatabasesList">Generic List of DatabaseType</param>
        /// <returns>SelectedSecuredItem</returns>
        public static SelectedSecuredItem GetItemSecurity(IUnityContainer c, string key, DatabaseType selectedType, List<DatabaseType> DatabasesList)
        {
            SelectedSecuredItem s = new SelectedSecuredItem();



            // No selection means full rights over the global scope, with no permission lookup.
            if (selectedType == null)
            {
                s.CanEdit = true;
                s.CanAdd = true;
                s.User = c.Resolve<IUser>();
                s.Global = true;
                return s;
            }

            var securityRegistry = c.Resolve<IUserSecurityPermissions>();
            s.User = c.Resolve<IUser>();
            // CanEdit starts true, and the GlobalUserGroup branch never changes it.
            s.CanEdit = true;

            // Only the first secured item whose KeyName equals key is used. When there is none,
            // every branch below grants both rights.
            if (securityRegistry != null)
                if (securityRegistry.SecuredItems.Count(k => k.KeyName == key) > 0)
                    s.securityItem = securityRegistry.SecuredItems.Where(k => k.KeyName == key).ToArray()[0];


            switch (selectedType.SelectedType)
            {
                case DatabaseTypes.Global:
                    if (s.securityItem != null)
                    {

                        if (s.securityItem.DeniedItems.Contains("Global"))
                        {
                            s.CanEdit = false;
                            s.CanAdd = false;
                        }
                        else
                        {
                            s.CanEdit = true;
                            s.CanAdd = true;
                        }
                    }
                    else
                    {
                        s.CanEdit = true;
                        s.CanAdd = true;
                    }
                    s.Global = true;
                    break;
                case DatabaseTypes.Group:
                    s.Groups.Add(selectedType.ID);
                    if (s.securityItem != null)
                    {

                        // Single throws unless the user has exactly one group with the selected
                        // ID, so the entry must come from this user's own groups. The denied check
                        // compares the group name, not the ID.
                        string group = s.User.Groups.Single(k => k.GroupId == selectedType.ID).GroupName;
                        if (s.securityItem.DeniedItems.Contains(group))
                        {
                            s.CanEdit = false;
                            s.CanAdd = false;
                        }
                        else
                        {
                            s.CanEdit = true;
                            s.CanAdd = true;
                        }
                    }
                    else
                    {
                        s.CanEdit = true;
                        s.CanAdd = true;
                    }
                    break;
                case DatabaseTypes.User:
                    if (s.securityItem != null)
                    {

                        // The User scope is denied by the literal name "User", not by the user's
                        // own name.
                        if (s.securityItem.DeniedItems.Contains("User"))
                        {
                            s.CanEdit = false;
                            s.CanAdd = false;
                        }
                        else
                        {
                            s.CanEdit = true;
                            s.CanAdd = true;
                        }
                    }
                    else
                    {
                        s.CanEdit = true;
                        s.CanAdd = true;
                    }
                    break;
                case DatabaseTypes.GlobalUserGroup:
                    if (s.securityItem == null)
                    {
                        s.CanAdd = true;
                        s.CanEdit = true;
                    }
                    else
                    {

                        // For All Addresses only CanAdd follows the "User" denial; editing stays
                        // allowed.
                        if (s.securityItem.DeniedItems.Contains("User"))
                        {
                            s.CanAdd = false;
                        }
                        else
                        {
                            s.CanAdd = true;
                        }
                    }
                    // Every Group entry in DatabasesList is added, so this scope covers the global
                    // entries plus all listed groups.
                    foreach (var item in DatabasesList.Where(k => k.SelectedType == DatabaseTypes.Group))
                        s.Groups.Add(item.ID);
                    s.Global = true;
                    break;
            }


            return s;

        }
    }

}
