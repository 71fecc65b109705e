/*
 * Builds the list of scopes a record can be filed under and works out what the current user may do
 * within a chosen scope. PopulateUserGroupList returns fixed "All Addresses" and "Global" entries,
 * then the authenticated user and each of their groups. A caller passes one of those entries and
 * the whole list to GetItemSecurity. That method reads the denied names on the SecuredItem whose
 * key matches and returns a SelectedSecuredItem. The result then answers per-row questions through
 * GlobalUserGroupEditable. DatabaseType is the bindable list entry, and its DisplayName follows
 * its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Authentication;
using System.Collections.ObjectModel;
using BaseModel = PELVAVIO.Shipping.BusinessObjects.BaseModel;
using SecuredItem = PriraVik.Client.Infrastructure.Security.SecuredItem;
namespace PELVAVIO.Shipping.GUI.Models
{
    public static class DatabaseSecurity
    {
        /// <summary>
        /// The list always starts with ID -2 ("All Addresses") and ID -1 ("Global"). For an
        /// authenticated user with UserId 7 and groups 3 and 5, the result is -2, -1, User 7, Group
        /// 3, Group 5.
        /// </summary>
        public static ObservableCollection<DatabaseType> PopulateUserGroupList(IUnityContainer container, IUser u = null)
        {
            ObservableCollection<DatabaseType> users = new ObservableCollection<DatabaseType>();
            users.Add(new DatabaseType() { ID = -2, Name = "All Addresses", SelectedType = DatabaseTypes.GlobalUserGroup });
            users.Add(new DatabaseType() { ID = -1, Name = "Global", SelectedType = DatabaseTypes.Global });

            bool foundUser = false;
            bool foundGroup = false;
            // The container is always asked for the current user, but a non-null u replaces that
            // user for the rest of the method.
            IUser user = container.Resolve<IUser>();
            if (u != null)
                user = u;
            if (user.IsAuthenticated)
            {
                // If UserId is missing or negative, useridtemp stays at -1 or below, so no User
                // entry is added.
                int useridtemp = -1;
                if (user.UserId.HasValue)
                    useridtemp = user.UserId.Value;
                if (useridtemp > -1)
                {
                    users.Add(new DatabaseType() { ID = useridtemp, Name = user.UserName, SelectedType = DatabaseTypes.User });
                    foundUser = true;
                }
                if (user.Groups != null)
                {
                    // Groups without a GroupId are skipped and do not count toward foundGroup.
                    foreach (PriraVik.Client.Infrastructure.Authentication.Group g in user.Groups)
                    {
                        if (g.GroupId.HasValue)
                        {
                            DatabaseType dt = new DatabaseType();
                            dt.SelectedType = DatabaseTypes.Group;
                            dt.ID = g.GroupId.Value;
                            dt.Name = g.GroupName;
                            users.Add(dt);
                            foundGroup = true;
                        }
                    }
                }
                // Index 0 is the "All Addresses" entry. It is dropped only when an authenticated
                // user yields neither a user entry nor a group entry. An unauthenticated user
                // keeps both fixed entries.
                if (foundGroup == false && foundUser == false)
                {
                    users.RemoveAt(0);
                }
            }
            return users;
        }
        /// <summary>
        /// A null selectedType grants full rights without asking the permission service. Otherwise
        /// each case grants or withholds add and edit rights, depending on whether DeniedItems
        /// names that scope. Any case not listed keeps the constructor's defaults: CanAdd and
        /// CanEdit are both true.
        /// </summary>
        public static SelectedSecuredItem GetItemSecurity(IUnityContainer c, string key, DatabaseType selectedType, List<DatabaseType> DatabasesList)
        {
            SelectedSecuredItem itemsecurity = new SelectedSecuredItem();
            if (selectedType == null)
            {
                itemsecurity.CanEdit = true;
                itemsecurity.CanAdd = true;
                itemsecurity.User = c.Resolve<IUser>();
                itemsecurity.Global = true;

                return itemsecurity;
            }
            PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions secservice;
            secservice = c.Resolve<IUserSecurityPermissions>();
            itemsecurity.User = c.Resolve<IUser>();
            itemsecurity.CanEdit = true;
            // The first SecuredItem whose KeyName equals key is taken. If none matches,
            // securityItem keeps the fresh SecuredItem the constructor assigned, so the checks
            // below still run against that default item.
            if (secservice != null)
                if (secservice.SecuredItems.Count(k => k.KeyName == key) > 0)
                    itemsecurity.securityItem = secservice.SecuredItems.Where(k => k.KeyName == key).ToArray()[0];
            switch (selectedType.SelectedType)
            {
                case DatabaseTypes.Global:
                    //Global
                    if (itemsecurity.securityItem != null)
                    {
                        if (itemsecurity.securityItem.DeniedItems.Contains("Global"))
                        {
                            itemsecurity.CanEdit = false;
                            itemsecurity.CanAdd = false;
                        }
                        else
                        {
                            itemsecurity.CanEdit = true;
                            itemsecurity.CanAdd = true;
                        }
                    }
                    else {
                        itemsecurity.CanEdit = true;
                        itemsecurity.CanAdd = true;
                    }
                    itemsecurity.Global = true;
                    break;
                case DatabaseTypes.Group:
                    // The group is recorded before any permission check, so Groups holds the
                    // selected ID even when editing is denied.
                    itemsecurity.Groups.Add(selectedType.ID);
                    if (itemsecurity.securityItem != null)
                    {
                        // Single throws unless exactly one of the user's groups has the selected
                        // ID, so the selected entry must come from this user's group list.
                        string groupname = itemsecurity.User.Groups.Single(k => k.GroupId == selectedType.ID).GroupName;
                        if (itemsecurity.securityItem.DeniedItems.Contains(groupname))
                        {
                            itemsecurity.CanEdit = false;
                            itemsecurity.CanAdd = false;
                        }
                        else
                        {
                            itemsecurity.CanEdit = true;
                            itemsecurity.CanAdd = true;
                        }
                    }
                    else {
                        itemsecurity.CanEdit = true;
                        itemsecurity.CanAdd = true;
                    }
                    break;
                case DatabaseTypes.User:
                    //User
                    if (itemsecurity.securityItem != null)
                    {
                        if (itemsecurity.securityItem.DeniedItems.Contains("User"))
                        {
                            itemsecurity.CanEdit = false;
                            itemsecurity.CanAdd = false;
                        }
                        else
                        {
                            itemsecurity.CanEdit = true;
                            itemsecurity.CanAdd = true;
                        }
                    }
                    else {
                        itemsecurity.CanEdit = true;
                        itemsecurity.CanAdd = true;
                    }
                    break;
                // CanEdit stays true from the earlier assignment in this case. Only CanAdd depends
                // on whether "User" is denied.
                case DatabaseTypes.GlobalUserGroup:
                    //User
                    if (itemsecurity.securityItem == null)
                    {
                        itemsecurity.CanAdd = true;
                        itemsecurity.CanEdit = true;
                    }
                    else
                    {
                        if (itemsecurity.securityItem.DeniedItems.Contains("User"))
                            itemsecurity.CanAdd = false;
                        else
                            itemsecurity.CanAdd = true;
                    }
                    // DatabasesList must be non-null here. For the list -2, -1, User 7, Group 3,
                    // Group 5, Groups becomes 3 and 5, and Global is set as well.
                    foreach (DatabaseType d in DatabasesList.Where(k => k.SelectedType == DatabaseTypes.Group))
                        itemsecurity.Groups.Add(d.ID);
                    itemsecurity.Global = true;
                    break;
            }
            return itemsecurity;
        }
    }

    /// <summary>
    /// Carries the result of GetItemSecurity: the scope flags, the rights, the group IDs in scope,
    /// the matched SecuredItem and the user they apply to.
    /// </summary>
    public class SelectedSecuredItem
    {
        public bool Global;
        public bool CanAdd;
        public bool CanEdit;
        public List<int> Groups;
        public SecuredItem securityItem;
        public IUser User;
        /// <summary>
        /// Reads through to the stored user, so it is null until User is assigned.
        /// </summary>
        public int? UserID { get { if (User == null) return null; else return User.UserId; } }
       
        public SelectedSecuredItem()
        {
            this.Global = false;
            this.CanAdd = true;
            this.CanEdit = true;
            this.Groups = new List<int>();
            // Starts as an empty SecuredItem rather than null, so a caller that never assigns one
            // still has a non-null securityItem.
            this.securityItem = new SecuredItem();
            this.User = null;
        }

        /// <summary>
        /// Only GlobalUserGroup rows are checked against the denied names. Every other type returns
        /// CanEdit. A GroupID takes precedence over a UserID, and the "Global" name is checked only
        /// when both are null. For example, if DeniedItems holds "User", a row with UserID 7 and no
        /// GroupID returns false, while a row with only a GroupID returns true unless that group's
        /// name is denied.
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
                    // This needs User to be set. Single throws unless exactly one of that user's
                    // groups has this ID.
                    string groupname = User.Groups.Single(k => k.GroupId == GroupID).GroupName;
                    if (securityItem.DeniedItems.Contains(groupname))
                    {
                        return false;  
                    }
                    return true;
                }
                if (UserID != null)
                {
                    if (securityItem.DeniedItems.Contains("User"))
                    {
                        return false;
                    }
                    return true;
                }
                if (securityItem.DeniedItems.Contains("Global"))
                {
                    return false;
                }
            }
            else {
                return CanEdit;
            }

            return true;
        }
    }

    /// <summary>
    /// A bindable scope entry that pairs an ID and a name with the kind of scope it represents.
    /// </summary>
    public class DatabaseType : BaseModel
    {
        private DatabaseTypes _addressType;
        public DatabaseTypes SelectedType
        {
            get { return _addressType; }
            // DisplayName is derived from the type, so changing the type also raises a change
            // notice for DisplayName.
            set { _addressType = value; OnPropertyChanged("SelectedType"); OnPropertyChanged("DisplayName"); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        private int _id;
        public int ID
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }
        /// <summary>
        /// The defaults describe a Global entry with ID -1, the same ID the fixed "Global" entry
        /// uses.
        /// </summary>
        public DatabaseType()
        {
            Name = "Default";
            ID = -1;
            SelectedType = DatabaseTypes.Global;

        }
        /// <summary>
        /// The Global and GlobalUserGroup types have fixed text. Any other type shows its enum name
        /// and Name, so a Group named "Sales" shows as "Group: Sales".
        /// </summary>
        public string DisplayName
        {
            get
            {

                if (_addressType == DatabaseTypes.Global)
                    return "Global";
                else
                    if (_addressType == DatabaseTypes.GlobalUserGroup)
                        return "User, Groups, Global";
                    else
                        return _addressType.ToString() + ": " + Name;
            }
        }
    }
}
