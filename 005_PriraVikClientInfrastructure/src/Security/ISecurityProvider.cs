using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Authentication;

namespace PriraVik.Client.Infrastructure.Security
{

    //! [SecurityProviderInterface]
    /// <summary>
    /// ISecurityProvider inteface
    /// </summary>
    public interface ISecurityProvider
    {
        #region tree selection


        /// <summary>
        /// Selects the tree starting at id zero
        /// </summary>
        /// <returns></returns>
        List<TreeGroup> SelectTree();

        /// <summary>
        /// Selects the tree.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <returns></returns>
        TreeGroup SelectTree(int groupId);
        #endregion

        #region user functions
         //------------------user functions
   
        /// <summary>
        /// Users the disable enable.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="Disabled">if set to <c>true</c> [disabled].</param>
        void User_DisableEnable(int id, bool Disabled = true);

        /// <summary>
        /// Users the group_ get users.
        /// </summary>
        /// <param name="groupid">The groupid.</param>
        /// <returns></returns>
        List<User> UserGroup_GetUsers(int groupid);

        /// <summary>
        /// Authenticates the user.
        /// </summary>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        PriraVik.Client.Infrastructure.Authentication.UserAuthenticationResults AuthenticateUser(string UserName,
                                                                                              System.Security.SecureString
                                                                                                  password);

        /// <summary>
        /// Determines whether this instance can modify.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can modify; otherwise, <c>false</c>.
        /// </returns>
        bool User_CanBeModified { get; }

        /// <summary>
        /// Users the_ add.
        /// </summary>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="FullName">The full name.</param>
        /// <param name="Provider">The provider.</param>
        /// <returns></returns>
        int User_Add(string UserName, System.Security.SecureString password, string FullName = "", string Provider = "");

        /// <summary>
        /// Users the_ get.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        User User_Get(string name, string provider);

        /// <summary>
        /// Users the_ update.
        /// </summary>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <param name="FullName">The full name.</param>
        void User_Update(string UserName, System.Security.SecureString password, string FullName);

        /// <summary>
        /// Users the_ update.
        /// </summary>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="password">The password.</param>
        void User_Update(string UserName, System.Security.SecureString password);

        /// <summary>
        /// Users the_ update.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="UserName">Name of the user.</param>
        /// <param name="fullName">The full name.</param>
        void User_Update(int id, string UserName, string fullName);

        /// <summary>
        /// Users the_ delete.
        /// </summary>
        /// <param name="UserName">Name of the user.</param>
        void User_Delete(string UserName);

        /// <summary>
        /// Users the_ delete.
        /// </summary>
        /// <param name="id">The id.</param>
        void User_Delete(int id);

        /// <summary>
        /// Users the_ get.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        User User_Get(int id);

        /// <summary>
        /// Users the_ get.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        User User_Get(string name);

        /// <summary>
        /// Users the_ get.
        /// </summary>
        /// <returns></returns>
        List<User> User_Get();
        #endregion

        #region group functions
        //------------------group functions

        /// <summary>
        /// Groups the_ add.
        /// </summary>
        /// <param name="Name">The name.</param>
        /// <param name="ID">The id.</param>
        /// <returns></returns>
        int Group_Add(string Name, int? ID = null);

        /// <summary>
        /// Groups the_ update.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="id">The id.</param>
        void Group_Update(string name, int id);

        /// <summary>
        /// Groups the_ update.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newName">The new name.</param>
        void Group_Update(string name, string newName);

        /// <summary>
        /// Groups the_ get.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        Group Group_Get(int id);

        /// <summary>
        /// Groups the_ get.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        Group Group_Get(string name);

        /// <summary>
        /// Groups the_ get list.
        /// </summary>
        /// <param name="parentId">The parent id.</param>
        /// <returns></returns>
        List<Group> Group_GetList(int parentId);

        /// <summary>
        /// Returns every group.
        /// </summary>
        List<Group> Group_Get();

        /// <summary>
        /// Groups the_ delete.
        /// </summary>
        /// <param name="id">The id.</param>
        void Group_Delete(int id);

        /// <summary>
        /// Groups the_ delete.
        /// </summary>
        /// <param name="name">The name.</param>
        void Group_Delete(string name);

        /// <summary>
        /// Groups the_ remove user.
        /// </summary>
        /// <param name="id">The id.</param>
        void Group_RemoveUser(int id);

        /// <summary>
        /// Groups the_ remove user.
        /// </summary>
        /// <param name="name">The name.</param>
        void Group_RemoveUser(string name);

        /// <summary>
        /// Users the group_ add.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="groupId">The group id.</param>
        /// <returns></returns>
        int UserGroup_Add(int userId, int groupId);

        /// <summary>
        /// Users the group_ delete relationship.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="type">The type.</param>
        void UserGroup_DeleteRelationship(int id, RelationshipType type);

        /// <summary>
        /// Groups the role_ delete.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        /// <param name="groupID">The group ID.</param>
        void GroupRole_Delete(int roleId, int groupID);

        /// <summary>
        /// Groups the role_ add.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        /// <param name="groupId">The group id.</param>
        /// <param name="order">The order.</param>
        /// <returns></returns>
        int GroupRole_Add(int roleId, int groupId, int order = 0);

        /// <summary>
        /// Groups the role_ delete.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="dType">Type of the d.</param>
        void GroupRole_Delete(int id, RelationshipType dType = RelationshipType.ID);

        /// <summary>
        /// Groups the role_ update order.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="newOrder">The new order.</param>
        void GroupRole_UpdateOrder(int id, int newOrder);

        /// <summary>
        /// Groupes the role_ update order.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="groupId">The group id.</param>
        void GroupRole_UpdateOrder(Dictionary<int, int> items, int groupId);

        /// <summary>
        /// Users the role_ update order.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="userId">The user id.</param>
        void UserRole_UpdateOrder(Dictionary<int, int> items, int userId);

        /// <summary>
        /// Users the role_ add.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        /// <param name="UserId">The user id.</param>
        /// <param name="order">The order.</param>
        /// <returns></returns>
        int UserRole_Add(int roleId, int UserId, int order = 0);

        /// <summary>
        /// Users the role_ delete.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="dType">Type of the d.</param>
        void UserRole_Delete(int id, RelationshipType dType = RelationshipType.ID);

        /// <summary>
        /// Users the role_ delete.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        /// <param name="UserID">The user ID.</param>
        void UserRole_Delete(int roleId, int UserID);

        /// <summary>
        /// Users the role_ update order.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="newOrder">The new order.</param>
        void UserRole_UpdateOrder(int id, int newOrder);
        #endregion

        #region Role
        //------------------Role
        void Role_Delete(string name);

        /// <summary>
        /// Deletes a role by its id.
        /// </summary>
        void Role_Delete(int id);

        /// <summary>
        /// Adds a role and returns its new id.
        /// </summary>
        int Role_Add(string name);

        Role Role_Get(string name);

        List<Role> Role_Get();

        /// <summary>
        /// Returns the roles linked to the given group id.
        /// </summary>
        List<Role> Roles_GetGroups(int id);

        /// <summary>
        /// Returns the roles linked to the given user id.
        /// </summary>
        List<Role> Roles_GetUsers(int userID);

        /// <summary>
        /// Fetches a role by id; the Role_Update overloads rename a role, found either by id or by
        /// its current name.
        /// </summary>
        Role Role_Get(int id);
        void Role_Update(string name, int id);
        void Role_Update(string name, string nameNew);

        #endregion

        #region external mapping

        /// <summary>
        /// Maps external group names, such as directory groups, onto internal group ids.
        /// </summary>
        Group ExternalGroup_Get(string groupName);

        void ExternalGroup_Delete(int id);
        void ExternalGroup_Delete(string groupName);

        /// <summary>
        /// Links an external group name to an internal group id and returns the id of the mapping.
        /// </summary>
        int ExternalGroup_Add(string groupName, int internalID);

        List<ExternalGroupMapping> ExternalGroup_Get();

        /// <summary>
        /// Resolves a list of external names to the internal groups they map to.
        /// </summary>
        List<Group> ExternalGroup_GetInternalGroupsByExternalName(List<string> names);

        #endregion

        #region Secured Items

        /// <summary>
        /// The roleID parameter defaults to -42. The allowedItems list may be null, and a null
        /// defaultValue comes with defaultValueSet left false.
        /// </summary>
        int SecuredItem_Add(string name, string defaultValue = null, bool defaultValueSet = false, bool isDisabled = false, List<string> allowedItems = null, int roleID = -42);

        int SecuredItem_Add(SecuredItem i);

        /// <summary>
        /// Updates a secured item; id is nullable.
        /// </summary>
        int SecuredItem_Update(int? id, string name, string defaultValue, bool defaultValueSet, bool isDisabled, List<string> allowedItems, int roleId);

        /// <summary>
        /// dType says how id is to be read, and defaults to the record id.
        /// </summary>
        void SecuredItem_Delete(int id, RelationshipType dType = RelationshipType.ID);

        SecuredItem SecuredItem_Get(int id);

        List<SecuredItem> SecuredItem_Get(List<int> ids);

        List<SecuredItem> SecuredItem_GetRoles(int roleId);

        /// <summary>
        /// Returns the secured items that apply to a user and a group; the user id may be null.
        /// </summary>
        List<SecuredItem> SecuredItem_GetItems(int? userId, PriraVik.Client.Infrastructure.Authentication.Group GroupIds);
        #endregion
    }
}
//! [SecurityProviderInterface]
