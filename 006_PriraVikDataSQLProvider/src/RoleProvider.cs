/*
 * Stores and reads users, groups, roles, external group mappings and secured items in the security
 * database through an Entity Framework context over a connection built by a provider factory. Most
 * methods open their own SecurityEntities context on a fresh connection and dispose it before
 * returning, so calls share no tracked entities. The only shared state is the connection string,
 * provider name and logger set in the constructor. Groups form a parent tree, roles link to groups
 * and to users with an implementation order, and secured items belong to roles.
 * SecuredItem_GetItems combines these by walking a user's group chain from the root down and then
 * the user's own roles, merging items by key. Some methods log errors and return a placeholder or
 * partial result, while others throw to the caller.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider.Entities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Security;
using System.Text;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Implements ISecurityProvider over the security database; an instance holds only connection
    /// settings and a logger.
    /// </summary>
    public class RoleProvider : PriraVik.Client.Infrastructure.Security.ISecurityProvider
    {
        #region "Private Members"

        /// <summary>
        /// Loaded once in the constructor and applied to every connection that the Connection
        /// property creates.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Provider invariant name passed to DbProviderFactories.GetFactory; it decides which
        /// ADO.NET connection type is built.
        /// </summary>
        private string _provider;
        /// <summary>
        /// May be null; LogItem then skips logging entirely.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// Separator that joins a secured item's denied entries into one stored string and splits
        /// them apart again; an entry that contains this sequence would come back as two entries.
        /// </summary>
        private const string _devider = "^^~^^";
        #endregion

        #region "Public Members"

       
        /// <summary>
        /// Lists the ways a role-to-secured-item link can be identified: by role, by secured item
        /// or by the link's own ID.
        /// </summary>
        public enum DeleteTypeRoleSecuredItem { Role, SecuredItem, RelationshipID }
        /// <summary>
        /// Maps an external group name to its internal group, matching case-insensitively by
        /// upper-casing both sides inside the query. When several mappings match, the first row
        /// returned wins.
        /// </summary>
        public Client.Infrastructure.Security.Group ExternalGroup_Get(string groupName)
        {
            // Placeholder returned when nothing matches or the query fails: an empty name and ID
            // -1.
            Client.Infrastructure.Security.Group g = new Client.Infrastructure.Security.Group("", -1);
            IQueryable<Group> gg;
            List<Group> groupList;
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    gg = (from r in dbContext.ExternalGroupToInternalGroups
                              join groups in dbContext.Groups on r.InternalGroupID equals groups.ID
                              where r.ExternalGroupName.ToUpper() == groupName.ToUpper()
                              select groups);
                    // Materialising here runs the query while the context is still open; an empty
                    // list leaves the placeholder untouched.
                    groupList = gg.ToList();
                    if (groupList == null || groupList.Count < 1)
                    {

                    }
                    else
                    {
                        g.Name = groupList[0].GroupName;
                        g.ID = groupList[0].ID;
                    }
                }
                catch(Exception ex)
                {
                    // Errors are logged as a medium-priority warning rather than thrown, so
                    // callers receive the placeholder.
                    LogItem("Error obtaining external group: " + ex.Message.ToString(), Priority.Medium, TraceEventType.Warning);
                }
            }
            return g;
        }
        /// <summary>
        /// Returns the internal groups mapped from any of the given external names. Names are
        /// matched as given, without the upper-casing the single-name lookup applies, and
        /// names.Contains becomes an IN list in the generated SQL. The join yields one row per
        /// mapping, so two external names mapped to the same group return that group twice.
        /// </summary>
        public List<Client.Infrastructure.Security.Group> ExternalGroup_GetInternalGroupsByExternalName(List<string> names)
        {
            List<Client.Infrastructure.Security.Group> mg = new List<Client.Infrastructure.Security.Group>();
            IQueryable<Group> gg;
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    gg = (from r in dbContext.ExternalGroupToInternalGroups
                              join groups in dbContext.Groups on r.InternalGroupID equals groups.ID
                              where names.Contains(r.ExternalGroupName)
                              select groups); 
                    // Enumerating the query runs it inside the open context; if enumeration fails
                    // partway, the groups already added stay in the returned list after the error
                    // is logged.
                    foreach(var group in gg)
                    {
                        Client.Infrastructure.Security.Group g = new Client.Infrastructure.Security.Group(group.GroupName, group.ID);
                        mg.Add(g);
                    }
                }
                catch (Exception ex)
                {
                    LogItem("Error obtaining internal group to external group: " + ex.Message.ToString(), Priority.Medium, TraceEventType.Warning);
                }
            }
            return mg;
        }


        /// <summary>
        /// Lists every external-to-internal mapping paired with its internal group, in the order
        /// the database returns them; a failed query is logged and gives an empty list.
        /// </summary>
        public List<Client.Infrastructure.Security.ExternalGroupMapping> ExternalGroup_Get()
        {
            List<Client.Infrastructure.Security.ExternalGroupMapping> l = new List<Client.Infrastructure.Security.ExternalGroupMapping>();

            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    // Projects each mapping with its joined group as an anonymous pair, so the
                    // mapping row and the group's name come back in one query.
                    var gg = (from r in dbContext.ExternalGroupToInternalGroups
                          join groups in dbContext.Groups on r.InternalGroupID equals groups.ID
                          select new { exg = r, grp = groups });
                    var groupList = gg.ToList();
                    if (groupList == null || groupList.Count < 1)
                    { }
                    else
                    {
                        foreach (var resultItem in groupList)
                        {
                            Client.Infrastructure.Security.Group g = new Client.Infrastructure.Security.Group();
                            g.ID = resultItem.grp.ID;
                            g.Name = resultItem.grp.GroupName;

                            // The mapping carries the stored external name, the mapping row's own
                            // ID, which ExternalGroup_Delete(int) accepts, and the internal group.
                            Client.Infrastructure.Security.ExternalGroupMapping emg = new Client.Infrastructure.Security.ExternalGroupMapping(resultItem.exg.ExternalGroupName, resultItem.exg.ID, g);

                            l.Add(emg);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogItem("Error obtaining external group: " + ex.Message.ToString(), Priority.Medium, TraceEventType.Warning);
                }
            }
            return l;
        }


        /// <summary>
        /// Creates a mapping from an external group name to an internal group ID and returns the
        /// new mapping ID. A name that is already mapped makes the method log and throw instead;
        /// the throw happens after the context has been disposed.
        /// </summary>
        public int ExternalGroup_Add(string groupName, int internalID)
        {
            int id = -42;
            string message = "";
            ExternalGroupToInternalGroup egg;

            using (var dbContext = new SecurityEntities(Connection))
            {
                // The duplicate test upper-cases both sides, so 'Sales' is rejected when 'SALES'
                // is already stored.
                if (dbContext.ExternalGroupToInternalGroups.Where(k => k.ExternalGroupName.ToUpper()==groupName.ToUpper()).Count()>0)
                    message = "The external group name has already been mapped to an internal group name.  Please remove the existing group before continuing.";
                else
                {
                    egg = new ExternalGroupToInternalGroup();
                    // Names are stored upper-cased and trimmed, e.g. ' Sales ' is saved as
                    // 'SALES'.
                    egg.ExternalGroupName = groupName.ToUpper().Trim();
                    egg.InternalGroupID = internalID;
                    dbContext.ExternalGroupToInternalGroups.Add(egg);
                    dbContext.SaveChanges();
                    // The ID is read after SaveChanges, which fills in the store-generated key.
                    id = egg.ID;
                }
                
            }

            // A non-empty message is the only signal that the name was already taken.
            if (message.Length > 0)
            {
                LogItem(message, Priority.Medium, TraceEventType.Warning);
                throw new Exception(message);
            }
            else
                return id;

        }

        /// <summary>
        /// Removes every mapping whose external name matches case-insensitively; no match is a
        /// silent no-op, and failures are logged at high priority rather than thrown.
        /// </summary>
        public void ExternalGroup_Delete(string groupName)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    // The matches are materialised first, so the removals run over a fixed list.
                    foreach (var group in dbContext.ExternalGroupToInternalGroups.Where(k => k.ExternalGroupName.ToUpper() == groupName.ToUpper()).ToList())
                    {
                        dbContext.ExternalGroupToInternalGroups.Remove(group);
                    }
                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    LogItem("Error deleting external group: " + ex.Message.ToString(), Priority.High, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Removes the mapping with the given row ID, as returned by ExternalGroup_Add or carried
        /// in an ExternalGroupMapping; an unknown ID removes nothing.
        /// </summary>
        public void ExternalGroup_Delete(int id)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    foreach (var group in dbContext.ExternalGroupToInternalGroups.Where(k => k.ID == id).ToList())
                    {
                        dbContext.ExternalGroupToInternalGroups.Remove(group);
                    }
                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    LogItem("Error removing external group: " + ex.Message.ToString(), Priority.Medium, TraceEventType.Warning);
                }
            }
        }
        /// <summary>
        /// Lists the users who are members of the given group. No try block here, so query errors
        /// reach the caller.
        /// </summary>
        public List<Client.Infrastructure.Security.User> UserGroup_GetUsers(int groupid)
        {
            List<Client.Infrastructure.Security.User> users = new List<Client.Infrastructure.Security.User>();
            

            using (var dbContext = new SecurityEntities(Connection))
            {

                var us = (from r in dbContext.UserGroups
                              join usr in dbContext.Users on r.UserID equals usr.ID
                              where r.GroupID == groupid
                              select usr);


                foreach (User resultItem in us.ToList())
                {
                    Client.Infrastructure.Security.User nU = new Client.Infrastructure.Security.User();
                    nU.FullName = resultItem.UserFullName;
                    nU.ID = resultItem.ID;
                    nU.Name = resultItem.UserName;
                    // Each user's GroupID and GroupName come from their first membership row, so
                    // for a user in several groups they can name a group other than groupid.
                    // Navigation properties are read inside the using block, while the context can
                    // still load them.
                    if (resultItem.UserGroups != null && resultItem.UserGroups.Count > 0)
                    {
                        nU.GroupID = resultItem.UserGroups.ToList()[0].GroupID;
                        nU.GroupName = resultItem.UserGroups.ToList()[0].Group.GroupName;
                    }

                    users.Add(nU);
                }
            }
            return users;
        }



        /// <summary>
        /// Adds a user-to-group membership and returns its row ID; an existing pair is not
        /// duplicated, and its ID is returned instead. Any failure is logged and leaves the result
        /// at -1.
        /// </summary>
        public int UserGroup_Add(int userId, int groupId)
        {
            int id = -1;
            UserGroup newRecord;
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    if (dbContext.UserGroups.Where(k => k.UserID == userId && k.GroupID == groupId).Count() > 0)
                    {
                        //Entity Framework - grr!! we do this twice because we cant get the ID from the execute NonQuery
                        //Stored Proc method would be fine except for the fact that we can't return the data through the MOM
                        id = dbContext.UserGroups.Where(k => k.UserID == userId && k.GroupID == groupId).ToList()[0].ID;
                    }
                    else
                    {
                        newRecord = new UserGroup();
                        newRecord.GroupID = groupId;
                        newRecord.UserID = userId;
                        dbContext.UserGroups.Add(newRecord);
                        dbContext.SaveChanges();
                        // The row ID is read after SaveChanges assigns it.
                        id = newRecord.ID;
                    }
                }
                catch (Exception ex)
                {
                    LogItem("Error getting user in group: " + ex.Message.ToString(), Priority.Medium, TraceEventType.Warning);
                }
            }
            return id;
        }

        /// <summary>
        /// Deletes membership rows chosen by type: ID means the group ID, RelationShip the
        /// membership row's own ID, and User the user ID. Other relationship types match no case,
        /// so nothing is removed and SaveChanges has nothing to write.
        /// </summary>
        public void UserGroup_DeleteRelationship(int id, Client.Infrastructure.Security.RelationshipType type)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    switch (type)
                    {
                        case Client.Infrastructure.Security.RelationshipType.ID:
                            foreach (var u in dbContext.UserGroups.Where(k => k.GroupID == id).ToList())
                            {
                                dbContext.UserGroups.Remove(u);
                            }
                            break;
                        case Client.Infrastructure.Security.RelationshipType.RelationShip:
                            foreach (var u in dbContext.UserGroups.Where(k => k.ID == id).ToList())
                            {
                                dbContext.UserGroups.Remove(u);
                            }
                            break;
                        case Client.Infrastructure.Security.RelationshipType.User:
                            foreach (var u in dbContext.UserGroups.Where(k => k.UserID == id).ToList())
                            {
                                dbContext.UserGroups.Remove(u);
                            }
                            break;
                    }
                    // One save covers all removals, so a failure here stores none of them; the
                    // error is logged, not thrown.
                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    LogItem("Error deleting group / user relationship: " + ex.Message.ToString(), Priority.High, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Takes the user out of every group they belong to, leaving the user row itself in place.
        /// </summary>
        public void Group_RemoveUser(int id)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    foreach (var u in dbContext.UserGroups.Where(k => k.UserID == id).ToList())
                    {
                        dbContext.UserGroups.Remove(u);
                    }
                    dbContext.SaveChanges();
                    LogItem("User `" + id.ToString() + "` removed from group");
                }
                catch (Exception ex) { LogItem("Error removing user from group: " + ex.Message.ToString(), Priority.High, TraceEventType.Error); }
            }
        }

        /// <summary>
        /// Same as the ID overload, but finds memberships through the User navigation by exact user
        /// name; a name with no memberships still logs the removal message.
        /// </summary>
        public void Group_RemoveUser(string name)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    foreach (var u in dbContext.UserGroups.Where(k => k.User.UserName == name).ToList())
                    {
                        dbContext.UserGroups.Remove(u);
                    }
                    dbContext.SaveChanges();
                    LogItem("User `" + name + "` removed from group");
                }
                catch (Exception ex) { LogItem("Error removing user from group: " + ex.Message.ToString(), Priority.High, TraceEventType.Error); }
            }
        }

        /// <summary>
        /// Returns every group with its whole ancestor chain attached through FormatGroup, which
        /// costs one extra context and query per ancestor level for each group.
        /// </summary>
        public List<Client.Infrastructure.Security.Group> Group_Get()
        {
            List<Client.Infrastructure.Security.Group> groups = new List<Client.Infrastructure.Security.Group>();
            using (var dbContext = new SecurityEntities(Connection))
            {
                foreach (var g in dbContext.Groups.ToList())
                {
                    groups.Add(FormatGroup(g));
                }
            }
            return groups;
        }

        /// <summary>
        /// Renames a group by ID. Single throws when no group has that ID, and with no catch here
        /// the exception reaches the caller.
        /// </summary>
        public void Group_Update(string name, int id)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                var group = dbContext.Groups.Single(k => k.ID == id);
                group.GroupName = name;

                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Renames the group with the exact given name; a missing name or several matches make
        /// Single throw, and that exception is logged at high priority and not rethrown.
        /// </summary>
        public void Group_Update(string name, string newName)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    var group = dbContext.Groups.Single(k => k.GroupName == name);
                    group.GroupName = newName;

                    dbContext.SaveChanges();
                    LogItem("Group `" + name + "` updated");
                }
                catch (Exception ex) { LogItem("Error updating group: " + ex.Message.ToString(), Priority.High, TraceEventType.Error); }
            }
        }


        /// <summary>
        /// Creates a group, optionally under a parent, and returns its new ID. An existing group
        /// with the same name makes ItemAlreadyExists log and throw.
        /// </summary>
        public int Group_Add(string Name, int? parentID = null)
        {
            int id = -1;
            using (var dbContext = new SecurityEntities(Connection))
            {
                // The duplicate test compares the name exactly as passed, before trimming.
                if (dbContext.Groups.Count(k => k.GroupName == Name) < 1)
                {
                    Group newgroup = new Group();
                    // The stored name is trimmed, e.g. ' Ops ' is saved as 'Ops'.
                    newgroup.GroupName = Name.Trim();
                    // Lifted comparison on int?: a null parentID compares false and leaves
                    // ParentID null, which makes a root group; parentID 3 sets ParentID to 3, and
                    // 0 also passes the test.
                    if (parentID > -1)
                        newgroup.ParentID = parentID;
                    dbContext.Groups.Add(newgroup);

                    dbContext.SaveChanges();
                    id = newgroup.ID;
                    LogItem("Group added `" + Name + "`");
                }
                else
                {
                    ItemAlreadyExists("Group");
                }
            }
            return id;
        }

        /// <summary>
        /// Finds all groups with the exact name in one short-lived context, then deletes each
        /// through Group_Delete(int), which opens its own context. The first group that cannot be
        /// deleted throws and stops the loop, so groups deleted before it stay deleted.
        /// </summary>
        public void Group_Delete(string name)
        {
            List<Group> g = new List<Group>();
            using (var dbContext = new SecurityEntities(Connection))
            {
                g = dbContext.Groups.Where(k => k.GroupName == name).ToList();
            }

            if (g != null)
            {
                foreach (var group in g)
                {
                    Group_Delete(group.ID);
                }
            }
        }

        /// <summary>
        /// Deletes a group only when it has no members and no child groups; otherwise it logs at
        /// high priority and throws after the context is disposed. A deletable group loses its
        /// external-name mappings and role links first and then the group row itself, with a save
        /// after each stage so dependent rows are gone before the row they reference.
        /// </summary>
        public void Group_Delete(int id)
        {
            string message = "";
            using (var dbContext = new SecurityEntities(Connection))
            {
                List<int> roles = new List<int>();

                // Any membership row blocks deletion; members have to be removed first, e.g.
                // through UserGroup_DeleteRelationship with type ID or Group_RemoveUser.
                if (dbContext.UserGroups.Count(k => k.GroupID == id) > 0)
                {
                    message = "Group contains more than one user and cannot be deleted.";
                }
                else
                {
                    // Any group naming this one as its parent blocks deletion, so a subtree has to
                    // be removed from the leaves upward.
                    if (dbContext.Groups.Count(k => k.ParentID == id) > 0)
                    {
                        message = "Group contains more than one child group and cannot be deleted.";
                    }
                    else
                    {
                        // Filtering by primary key gives at most one group; an unknown ID deletes
                        // nothing and raises no error.
                        var grp = dbContext.Groups.Where(k => k.ID == id).ToList();
                        foreach (Group g in grp)
                        {
                            // delete the external to internal mappings.
                            foreach (ExternalGroupToInternalGroup extInt in g.ExternalGroupToInternalGroups.ToList())
                            {
                                dbContext.ExternalGroupToInternalGroups.Remove(extInt);
                            }
                            dbContext.SaveChanges();

                            // delete the role grups
                            foreach (GroupsRole role in g.GroupsRoles.ToList())
                            {
                                dbContext.GroupsRoles.Remove(role);
                            }
                            dbContext.SaveChanges();

                            // delete the groups
                            dbContext.Groups.Remove(g);
                        }

                       
                        // The final save removes the group row itself.
                        dbContext.SaveChanges();
                    }
                }
            }
            if (message.Length > 0)
            {
                LogItem(message, Priority.High, TraceEventType.Error);
                throw new Exception(message);
            }

        }

        /// <summary>
        /// Builds the whole group forest. Every group is loaded once, the groups with no parent
        /// become roots sorted by name, and AssignChildren attaches their descendants from the
        /// in-memory list. With Admin (1, no parent), Staff (2, parent 1) and Ops (3, parent 2),
        /// the result is one root, Admin, whose child Staff has the child Ops. Errors are logged,
        /// and the roots built so far are returned.
        /// </summary>
        public List<Client.Infrastructure.Security.TreeGroup> SelectTree()
        {
            List<Client.Infrastructure.Security.TreeGroup> treeItems = new List<Client.Infrastructure.Security.TreeGroup>();
            List<Group> fullGroups;
            List<Group> orphaned;
            Client.Infrastructure.Security.TreeGroup tg;

            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    // Loading all groups up front means the recursion below runs no further
                    // queries.
                    fullGroups = dbContext.Groups.Select(p => p).ToList();

                    // only select those without a parent.
                    orphaned = fullGroups.Where(k => !k.ParentID.HasValue).OrderBy(k => k.GroupName).ToList();

                    foreach (var group in orphaned)
                    {
                        tg = new Client.Infrastructure.Security.TreeGroup();
                        // do this first because it is relatively expesive event though its one query
                        tg.Children = AssignChildren(group.ID, ref fullGroups);
                        // then we can assign the up and down
                        tg.ID = group.ID;
                        tg.Name = group.GroupName;
                        tg.ParentID = null; //we know it has no parent
                        treeItems.Add(tg);
                    }
                }
                catch (Exception ex)
                {
                    LogItem("Error selecting group tree: " + ex.Message.ToString(), Priority.High, TraceEventType.Error);
                }
            }
            return treeItems;
        }

        /// <summary>
        /// Select the group tree above a specific group, primarily used for "edit group" operations.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public Client.Infrastructure.Security.TreeGroup SelectTree(int groupId)
        {
            // When the walk succeeds, the result holds only the single path from the root down to
            // groupId, not the root's other branches.
            Client.Infrastructure.Security.TreeGroup treeItems = null;
            List<Group> fullGroups = new List<Group>();
            Group currentgroup;
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    // get the group in question
                    currentgroup = dbContext.Groups.Single(k => k.ID == groupId);
                    // assign it to the list of groups we'll need
                    fullGroups.Add(currentgroup);
                    // iterate back up the groups getting the up
                    int? parent = currentgroup.ParentID;
                    // The walk stops at a null parent or a parent ID of 0 or below. For group 7
                    // under group 4 under root 1, the list becomes [7, 4, 1].
                    while (parent.HasValue && parent.Value > 0)
                    {
                        // here we single it vice toinglist().first() since we are EF and ther are contraint on the item, there should always be ONLY one record using this.
                        var groupObj = dbContext.Groups.Single(k => k.ID == parent.Value);
                        fullGroups.Add(groupObj);
                        // get the next parent
                        parent = groupObj.ParentID;
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup is logged here, but the root selection below still runs on
                    // the partial list; an empty list, or one with no parentless group, makes that
                    // Single throw to the caller.
                    LogItem("Error selecting group tree: " + ex.Message.ToString(), Priority.High, TraceEventType.Error);
                }
            }
            // GET TOP LEVEL GROUP
            Group g = fullGroups.Single(k => !k.ParentID.HasValue);
            //COnvert to local classes
            treeItems = new Client.Infrastructure.Security.TreeGroup();
            // AssignChildren rebuilds the collected chain from the top: for [7, 4, 1], root 1 gets
            // child 4, which gets child 7, which has no children.
            treeItems.Children = AssignChildren(g.ID, ref fullGroups);
            treeItems.ID = g.ID;
            treeItems.Name = g.GroupName;
            treeItems.ParentID = null;

            return treeItems;
        }

        /// <summary>
        /// Gets a chain (list) of groups back to the main parent of the ID passed in
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<Client.Infrastructure.Security.Group> Group_GetList(int parentId)
        {
            // The returned chain starts with the requested group and ends with its root, e.g.
            // group 7 under 4 under 1 gives [7, 4, 1]. A failed lookup is logged and the groups
            // collected so far are returned, so an unknown ID yields an empty list.
            List<Client.Infrastructure.Security.Group> groups = new List<Client.Infrastructure.Security.Group>();
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    Group g = dbContext.Groups.Single(k => k.ID == parentId);
                    Client.Infrastructure.Security.Group nGroup = new Client.Infrastructure.Security.Group();
                    nGroup.ID = g.ID;
                    nGroup.Name = g.GroupName;
                    groups.Add(nGroup); 
                    int? parent = g.ParentID;
                    // Same upward walk as SelectTree(int): a null or non-positive parent ID ends
                    // it.
                    while (parent.HasValue && parent.Value > 0)
                    {
                        // here we single it vice toinglist().first() since we are EF and ther are contraint on the item, there should always be ONLY one record using this.
                        Group groupObj = dbContext.Groups.Single(k => k.ID == parent.Value);
                        Client.Infrastructure.Security.Group newGroupObj = new Client.Infrastructure.Security.Group();
                        newGroupObj.ID = groupObj.ID;
                        newGroupObj.Name = groupObj.GroupName;
                        groups.Add(newGroupObj);
                        // get the next parent
                        parent = groupObj.ParentID;
                    }
                }
                catch (Exception ex)
                {
                    LogItem("Error selecting group list: " + ex.Message.ToString(), Priority.High, TraceEventType.Error);
                }
            }

            return groups;
        }


        /// <summary>
        /// Recursively builds the TreeGroup children of ID from the in-memory group list, sorted by
        /// name at each level, with no database access. A null ID gives an empty list, and the list
        /// passed by ref is only read.
        /// </summary>
        private static List<Client.Infrastructure.Security.TreeGroup> AssignChildren(int? ID, ref List<Group> items)
        {
            // assign children to this as its the current parent
            List<Client.Infrastructure.Security.TreeGroup> children = new List<Client.Infrastructure.Security.TreeGroup>();
            if (ID.HasValue)
            {
                // Comparing int? with int? matches only equal non-null values, so root groups
                // never appear as anyone's children.
                List<Group> childGroupsOfParent = items.Where(k => k.ParentID == ID).OrderBy(k => k.GroupName).ToList();
                Client.Infrastructure.Security.TreeGroup tg;
                foreach (var group in childGroupsOfParent)
                {
                    tg = new Client.Infrastructure.Security.TreeGroup();
                    // Depth-first: each child's own subtree is finished before the next sibling is
                    // built.
                    tg.Children = AssignChildren(group.ID, ref items);
                    tg.ParentID = ID;
                    tg.ID = group.ID;
                    tg.Name = group.GroupName;
                    children.Add(tg);
                }
            }

            return children;
        }


        /// <summary>
        /// Looks a group up by exact name and returns it with its parent chain. When the name is
        /// missing or matches several groups, the error is logged and the result is a group
        /// carrying only the requested name.
        /// </summary>
        public Client.Infrastructure.Security.Group Group_Get(string name)
        {
            Client.Infrastructure.Security.Group group = new Client.Infrastructure.Security.Group(name);
            
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    Group g = dbContext.Groups.Single(k => k.GroupName == name);
                    group = FormatGroup(g);
                }
                catch (Exception ex) { LogItem("Error getting group: " + ex.Message.ToString(), Priority.High, TraceEventType.Error); }
            }
            
            return group;
        }

        /// <summary>
        /// Format group objects into the Group class.
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        private Client.Infrastructure.Security.Group FormatGroup(Group g)
        {
            // Parents are resolved through Group_Get(int), which calls back into this method, so a
            // group under two ancestors comes back with Parent and Parent.Parent filled in, each
            // level loaded in its own context.
            Client.Infrastructure.Security.Group group = new Client.Infrastructure.Security.Group(g.GroupName, g.ID);
            if (g.ParentID != null)
                group.Parent = Group_Get((int)g.ParentID);

            return group;
        }

        /// <summary>
        /// Returns a group by ID with its parent chain; an unknown ID is logged and gives a group
        /// with an empty name.
        /// </summary>
        public Client.Infrastructure.Security.Group Group_Get(int id)
        {
            Client.Infrastructure.Security.Group group = new Client.Infrastructure.Security.Group("");

            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    Group g = dbContext.Groups.Single(k => k.ID == id);
                    group = FormatGroup(g);
                }
                catch (Exception ex) { LogItem("Error getting group tree: " + ex.Message.ToString(), Priority.High, TraceEventType.Error); }
            }
            return group;
        }

        /// <summary>
        /// Links a role to a group with an implementation order and returns the link's ID. If the
        /// pair is already linked, only its order is updated and the existing ID is returned;
        /// failures are logged and give -1.
        /// </summary>
        public int GroupRole_Add(int roleId, int groupId, int order = 0)
        {
            int newGroupRoleID = -1;
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    if (dbContext.GroupsRoles.Count(k => k.RoleID == roleId && k.GroupID == groupId) < 1)
                    {
                        GroupsRole r = new GroupsRole();
                        r.GroupID = groupId;
                        r.RoleID = roleId;
                        r.ImplementationOrder = order;
                        dbContext.GroupsRoles.Add(r);
                        dbContext.SaveChanges();
                        newGroupRoleID = r.ID;
                    }
                    else
                    {
                        GroupsRole r = dbContext.GroupsRoles.Single(k => k.RoleID == roleId && k.GroupID == groupId);
                        r.ImplementationOrder = order;
                        dbContext.SaveChanges();
                        newGroupRoleID = r.ID;
                    }
                }
                catch (Exception ex)
                {
                    LogItem("Error adding role to group " + ex.Message, Priority.High, TraceEventType.Error);
                }
            }
            return newGroupRoleID;
        }

        /// <summary>
        /// Deletes group-role links chosen by type: ID removes every link of group id, Role every
        /// link of role id, and RelationShip, the default, the link with that row ID. Other types
        /// remove nothing.
        /// </summary>
        public void GroupRole_Delete(int id, Client.Infrastructure.Security.RelationshipType dType = Client.Infrastructure.Security.RelationshipType.RelationShip)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    switch (dType)
                    {
                        case Client.Infrastructure.Security.RelationshipType.ID:
                            foreach (var r in dbContext.GroupsRoles.Where(k => k.GroupID == id).ToList())
                            {
                                dbContext.GroupsRoles.Remove(r);
                            }
                            break;
                        case Client.Infrastructure.Security.RelationshipType.Role:
                            foreach (var r in dbContext.GroupsRoles.Where(k => k.RoleID == id).ToList())
                            {
                                dbContext.GroupsRoles.Remove(r);
                            }
                            break;
                        case Client.Infrastructure.Security.RelationshipType.RelationShip:
                            foreach (var r in dbContext.GroupsRoles.Where(k => k.ID == id).ToList())
                            {
                                dbContext.GroupsRoles.Remove(r);
                            }
                            break;
                    }
                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    LogItem("Error deleting role to group " + ex.Message, Priority.High, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Removes the link between one role and one group; an absent pair is a no-op.
        /// </summary>
        public void GroupRole_Delete(int roleId, int groupID)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    foreach (var g in dbContext.GroupsRoles.Where(k => k.GroupID == groupID && k.RoleID == roleId).ToList())
                    {
                        dbContext.GroupsRoles.Remove(g);
                    }
                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    LogItem("Error deleting role to group " + ex.Message, Priority.High, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Sets the order of one group-role link found by its row ID; a missing ID makes Single
        /// throw, which is logged and not rethrown.
        /// </summary>
        public void GroupRole_UpdateOrder(int id, int newOrder)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    var r = dbContext.GroupsRoles.Single(k => k.ID == id);
                    r.ImplementationOrder = newOrder;
                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    LogItem("Error updating role to group " + ex.Message, Priority.High, TraceEventType.Error);
                }
            }
        }
        /// <summary>
        /// Applies several orders at once to a group's roles: keys are role IDs and values are the
        /// new orders. All changes go out in one SaveChanges after the loop, so a role not linked
        /// to the group makes Single throw before anything is saved.
        /// </summary>
        public void GroupRole_UpdateOrder(Dictionary<int, int> items, int groupId)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    foreach (var item in items)
                    {
                        var r = dbContext.GroupsRoles.Single(k => k.RoleID == item.Key && k.GroupID == groupId); // there can be only one
                        r.ImplementationOrder = item.Value;
                    }
                    dbContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    LogItem("Error update role to group " + ex.Message, Priority.High, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Collects every role with this exact name in one context, then deletes each through
        /// Role_Delete(int), which opens a fresh context and logs its own failures.
        /// </summary>
        public void Role_Delete(string name)
        {
            List<Role> roles = new List<Role>();
            try
            {
                using (var dbContext = new SecurityEntities(Connection))
                {
                    roles = dbContext.Roles.Where(k => k.RoleName == name).ToList();
                }
                foreach (var role in roles)
                    Role_Delete(role.ID);
            }
            catch (Exception ex) { LogItem("Error deleting role  " + ex.Message, Priority.High, TraceEventType.Error); }
        }

        /// <summary>
        /// Deletes a role together with everything that refers to it. Its secured items, group
        /// links and user links go first, each stage saved before the next, and then the role row
        /// goes. Failures are logged and not rethrown, and stages already saved stay deleted.
        /// </summary>
        public void Role_Delete(int id)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    List<int> message = new List<int>();

                    // Filtering by ID gives zero or one role; an unknown ID deletes nothing.
                    var groups = dbContext.Roles.Where(k => k.ID == id).ToList();
                    foreach (var item in groups)
                    {
                        foreach (var secItem in item.RolesSecuredItems.ToList())
                        {
                            dbContext.RolesSecuredItems.Remove(secItem);
                        }
                        dbContext.SaveChanges();
                        foreach(var grp in item.GroupsRoles.ToList())
                        {
                            dbContext.GroupsRoles.Remove(grp);
                        }
                        dbContext.SaveChanges();
                        foreach (var usr in item.UsersRoles.ToList())
                        {
                            dbContext.UsersRoles.Remove(usr);
                        }
                        dbContext.SaveChanges();
                        dbContext.Roles.Remove(item);
                    }
                    dbContext.SaveChanges();
                }

                catch (Exception ex)
                {
                    LogItem("Error deleting role " + ex.Message, Priority.High, TraceEventType.Error);
                }
            }
        }

        /// <summary>
        /// Creates a role with a trimmed name and returns its ID. The duplicate test compares the
        /// name as passed; a match makes ItemAlreadyExists log and throw.
        /// </summary>
        public int Role_Add(string name)
        {
            int newid = -1;

            using (var dbContext = new SecurityEntities(Connection))
            {
                if (dbContext.Roles.Count(k => k.RoleName == name) < 1)
                {
                    Role r = new Role();
                    r.RoleName = name.Trim();
                    dbContext.Roles.Add(r);
                    dbContext.SaveChanges();
                    newid = r.ID;
                }
                else
                {
                    ItemAlreadyExists("Role");
                }
            }

            return newid;
        }

        /// <summary>
        /// Returns a role by exact name; no match or several matches make Single throw to the
        /// caller, since nothing here catches it.
        /// </summary>
        public Client.Infrastructure.Security.Role Role_Get(string name)
        {
            Client.Infrastructure.Security.Role role = new Client.Infrastructure.Security.Role(name, -1);

            using (var dbContext = new SecurityEntities(Connection))
            {
                Role r = dbContext.Roles.Single(k => k.RoleName == name);
                role.Name = r.RoleName;
                role.ID = r.ID;
            }

            return role;
        }

        /// <summary>
        /// Renames the role with this ID; an unknown ID throws from Single.
        /// </summary>
        public void Role_Update(string name, int id)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                var role = dbContext.Roles.Single(k => k.ID == id);
                role.RoleName = name;
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Renames by exact current name; unlike Role_Add, the new name is stored without trimming.
        /// </summary>
        public void Role_Update(string name, string nameNew)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                var role = dbContext.Roles.Single(k => k.RoleName == name);
                role.RoleName = nameNew;
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Returns all roles sorted by name; the sort runs in memory after the context is closed.
        /// </summary>
        public List<Client.Infrastructure.Security.Role> Role_Get()
        {
            List<Client.Infrastructure.Security.Role> roles = new List<Client.Infrastructure.Security.Role>();
            List<Role> rls;
            using (var dbContext = new SecurityEntities(Connection))
            {
                rls = dbContext.Roles.ToList();
                foreach (var r in rls)
                {
                    roles.Add(new Client.Infrastructure.Security.Role(r.RoleName, r.ID));
                }
            }
            return roles.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Returns the roles linked to a group, sorted ascending by the link's ImplementationOrder,
        /// so order 0 comes before order 5. SecuredItem_GetGroupItems merges roles in this order,
        /// so a later role's item replaces an earlier one with the same key.
        /// </summary>
        public List<Client.Infrastructure.Security.Role> Roles_GetGroups(int id)
        {
            List<Client.Infrastructure.Security.Role> roles = new List<Client.Infrastructure.Security.Role>();
            List<GroupsRole> gRoles;
            using (var dbContext = new SecurityEntities(Connection))
            {
                // select all the roles on this group who has the groupID = id;
                gRoles = dbContext.GroupsRoles.Where(k => k.GroupID == id).ToList();
                if (gRoles != null)
                {
                    // sort the result list by the linking tables ImplementationOrder property
                    gRoles = gRoles.OrderBy(k => k.ImplementationOrder).ToList();
                    foreach (var gRole in gRoles)
                    {
                        // Role names are read through the Role navigation while the context is
                        // still open.
                        var role = new Client.Infrastructure.Security.Role(gRole.Role.RoleName, gRole.RoleID);
                        roles.Add(role);
                    }
                }
            }

            return roles;
        }

        /// <summary>
        /// Returns a role by ID; Single throws when it does not exist.
        /// </summary>
        public Client.Infrastructure.Security.Role Role_Get(int id)
        {
            Client.Infrastructure.Security.Role role = new Client.Infrastructure.Security.Role("", id);

            using (var dbContext = new SecurityEntities(Connection))
            {
                Role r = dbContext.Roles.Single(k => k.ID == id);
                role.Name = r.RoleName;
                role.ID = r.ID;
            }
            return role;
        }

        /// <summary>
        /// Reads the connection settings through DatabaseConnection.Load once and keeps them in
        /// fields for the life of the instance; the logger is stored as given and may be null.
        /// </summary>
        public RoleProvider(ILogger logger)
        {
            DatabaseConnection dc = new DatabaseConnection();
            dc.Load();
            _logger = logger;
            _connectionString = dc.ConnectionString;
            _provider = dc.Provider;
        }

       

        /// <summary>
        /// Sends a message to the logger under a fixed source label, but only when a logger exists
        /// and reports logging enabled. The defaults are low priority, informational and event ID
        /// 1.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low,
            TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (_logger == null) return;
            
            if (_logger.LoggingEnabled())
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }
        #endregion


        /// <summary>
        /// Popular the connection items.
        /// </summary>
        public DbConnection Connection
        {
            // Each read creates a new, unopened connection from the provider factory, so every
            // context gets its own connection. GetFactory throws when the provider name is not
            // registered.
            get
            {
                DbProviderFactory dpf = DbProviderFactories.GetFactory(_provider);
                DbConnection conn = dpf.CreateConnection();
                conn.ConnectionString = _connectionString;               
                return conn;
            }
        }

        /// <summary>
        /// Always true: this provider lets callers change users.
        /// </summary>
        public bool User_CanBeModified { get { return true; } }

        #region "Common Errors"
        /// <summary>
        /// Logs at high priority and then throws with a message naming the missing item; it never
        /// returns normally.
        /// </summary>
        private void ItemNotFound(string s)
        {
            Exception ex = new Exception(s + " was not returned for the data store.  Please validate the items name.");
            LogItem(ex.Message, Priority.High, TraceEventType.Error);
            throw ex;
        }
        /// <summary>
        /// Same pattern for duplicates. It always throws, so callers use it as a statement and its
        /// string result is never produced.
        /// </summary>
        private string ItemAlreadyExists(string s)
        {
            Exception ex = new Exception(s + " name already exists in the database.  Please change the name.");
            LogItem(ex.Message, Priority.High, TraceEventType.Error);
            throw ex;
        }
        #endregion

        #region "Secured Items"

        
        public List<Client.Infrastructure.Security.SecuredItem> GetSecuredItems(string GroupName)
        {
            List<Client.Infrastructure.Security.SecuredItem> items = new List<Client.Infrastructure.Security.SecuredItem>();
            return items;
        }

        /// <summary>
        /// Returns the secured items owned by one role, each converted by FormatSecuredItem with
        /// its denied entries split back into a list, in the order the database returns them.
        /// </summary>
        public List<Client.Infrastructure.Security.SecuredItem> SecuredItem_GetRoles(int roleId)
        {
            List<Client.Infrastructure.Security.SecuredItem> items = new List<Client.Infrastructure.Security.SecuredItem>();
            List<RolesSecuredItem> rsi;
            using (var dbContext = new SecurityEntities(Connection))
            {

                rsi = dbContext.RolesSecuredItems.Where(k => k.RoleID == roleId).ToList();
                foreach (var sr in rsi)
                {
                    items.Add(FormatSecuredItem(sr));
                }
            }
            return items;
        }

        /// <summary>
        /// Deletes secured items by their own row ID (RelationShip, the default) or every item of a
        /// role (Role); other types remove nothing. There is no catch here, so database errors
        /// reach the caller.
        /// </summary>
        public void SecuredItem_Delete(int id, Client.Infrastructure.Security.RelationshipType dType = Client.Infrastructure.Security.RelationshipType.RelationShip)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                switch (dType)
                {
                    case Client.Infrastructure.Security.RelationshipType.RelationShip:
                        foreach (var u in dbContext.RolesSecuredItems.Where(k => k.ID == id).ToList())
                        {
                            dbContext.RolesSecuredItems.Remove(u);
                        }
                        break;
                    case Client.Infrastructure.Security.RelationshipType.Role:
                        foreach (var u in dbContext.RolesSecuredItems.Where(k => k.RoleID == id).ToList())
                        {
                            dbContext.RolesSecuredItems.Remove(u);
                        }
                        break;
                }
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Creates a secured item for a role and returns its ID. The duplicate test is per role and
        /// case-insensitive on the trimmed name, e.g. ' Save ' clashes with a stored 'SAVE' in the
        /// same role, and a clash makes ItemAlreadyExists throw. The name itself is stored as
        /// passed.
        /// </summary>
        public int SecuredItem_Add(string name, string defaultValue = null, bool defaultValueSet = false, bool isDisabled = false, List<string> deniedItems = null, int roleID = -42)
        {
            int newID = 0;
            using (var dbContext = new SecurityEntities(Connection))
            {
                if (dbContext.RolesSecuredItems.Count(k => k.KeyName.ToUpper() == name.ToUpper().Trim() && k.RoleID == roleID) < 1)
                {
                    RolesSecuredItem ni = new RolesSecuredItem();
                    // Denied entries are joined into one string with the separator; null or an
                    // empty list gives an empty string.
                    ni.DeniedItems = FormatAllowedItems(deniedItems);
                    ni.DefaultValue = defaultValue;
                    ni.Disabled = isDisabled;
                    ni.KeyName = name;
                    ni.RoleID = roleID;
                    ni.IsDefaultSet = defaultValueSet;
                    dbContext.RolesSecuredItems.Add(ni);
                    dbContext.SaveChanges();
                    newID = ni.ID;
                }
                else
                {
                    ItemAlreadyExists("Secured Item");
                }

            }
            return newID;
        }

        public int SecuredItem_Add(Client.Infrastructure.Security.SecuredItem i)
        {
            // Unpacks a SecuredItem into the main overload; RoleID.Value throws
            // InvalidOperationException when the item has no role.
            return SecuredItem_Add(i.KeyName, i.DefaultValue, i.IsSet, i.IsDiabled, i.DeniedItems, i.RoleID.Value);
        }


        /// <summary>
        /// Collects the secured items of the group tree and of the roles assigned directly to the user.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="groups"></param>
        /// <returns></returns>
        public List<Client.Infrastructure.Security.SecuredItem> SecuredItem_GetItems(int? userId, Client.Infrastructure.Authentication.Group groups)
        {
            // Resolution order matters. Items from the groups, from the root down to the user's
            // group, merge first, and the user's direct roles follow in ImplementationOrder.
            // MergeRoles lets each later item with the same key replace the earlier one while
            // keeping the union of their denied entries. A null or negative group ID skips the
            // group part, and a null userId skips the direct roles.
            List<Client.Infrastructure.Security.SecuredItem> sItems = new List<Client.Infrastructure.Security.SecuredItem>();
            if (groups != null && groups.GroupId.HasValue && groups.GroupId.Value > -1)
            {
                // SelectTree(int) returns only the path down to this group, so sibling branches
                // contribute nothing.
                Client.Infrastructure.Security.TreeGroup tree = SelectTree(groups.GroupId.Value);
                SecuredItem_FromTreeGroups(tree, ref sItems);
            }
            if (userId.HasValue)
            {
                List<Client.Infrastructure.Security.Role> userRoles = Roles_GetUsers(userId.Value);
                if (userRoles != null && userRoles.Count > 0)
                {
                    foreach (var role in userRoles)
                    {
                        List<Client.Infrastructure.Security.SecuredItem> roleItems = SecuredItem_GetRoles(role.ID);
                        // Example: the group tree yields key 'Export' with denied [A] and Disabled
                        // false, and a user role yields 'Export' with denied [B] and Disabled
                        // true. The result holds one 'Export' with Disabled true and denied [B,
                        // A].
                        MergeRoles(ref roleItems, ref sItems);
                    }
                }
            }
            return sItems;
        }
        #endregion

        /// <summary>
        /// Walks the tree depth-first, parent before children, merging each group's items into the
        /// shared list, so a deeper group overrides the same key set higher up. A node with a null
        /// or non-positive ID is skipped along with its whole subtree.
        /// </summary>
        private void SecuredItem_FromTreeGroups(Client.Infrastructure.Security.TreeGroup tg, ref List<Client.Infrastructure.Security.SecuredItem> items)
        {
            if (tg.ID.HasValue && tg.ID.Value > 0)
            {
                List<Client.Infrastructure.Security.SecuredItem> groupSecuredItems = SecuredItem_GetGroupItems(tg.ID.Value);
                MergeRoles(ref groupSecuredItems, ref items);
                if (tg.Children != null)
                {
                    foreach (var child in tg.Children)
                    {
                        SecuredItem_FromTreeGroups(child, ref items);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers one group's effective items: its roles are taken in ImplementationOrder, and
        /// each role's items are merged in turn, so a later role replaces an earlier role's item
        /// with the same key.
        /// </summary>
        private List<Client.Infrastructure.Security.SecuredItem> SecuredItem_GetGroupItems(int groupID)
        {
            List<Client.Infrastructure.Security.SecuredItem> rtnItems = new List<Client.Infrastructure.Security.SecuredItem>();
            using (var dbContext = new SecurityEntities(Connection))
            {
                var roles = Roles_GetGroups(groupID);
                if (roles != null && roles.Count > 0)
                {
                    foreach (var role in roles)
                    {
                        var items = SecuredItem_GetRoles(role.ID);
                        MergeRoles(ref items, ref rtnItems);
                    }
                }
            }
            return rtnItems;
        }

        /// <summary>
        /// Merges newItems into oldItems, keyed by exact, case-sensitive KeyName. A new key is
        /// appended. For an existing key, the old item is dropped and the new item takes its place
        /// at the end, after the denied entries it lacks have been copied over from the old item.
        /// Default value, disabled flag and role therefore come from the newer item, while denied
        /// entries only accumulate.
        /// </summary>
        private void MergeRoles(ref List<Client.Infrastructure.Security.SecuredItem> newItems, ref List<Client.Infrastructure.Security.SecuredItem> oldItems)
        {

            foreach (var item in newItems)
            {
                if (oldItems.Count(k => k.KeyName == item.KeyName) > 0)
                {
                    // Single relies on oldItems holding one item per key, which holds while the
                    // list is built only through this method, starting empty.
                    var oldItem = oldItems.Single(k => k.KeyName == item.KeyName);
                    oldItems.Remove(oldItem);
                    foreach (var deny in oldItem.DeniedItems)
                    {
                        if (!item.DeniedItems.Contains(deny))
                        {
                            // This changes the new item object itself, so its DeniedItems list
                            // also changes for anyone else holding that item.
                            item.DeniedItems.Add(deny);
                        }
                    }
                    oldItems.Add(item);
                }
                else
                {
                    oldItems.Add(item);
                }
            }

        }

        /// <summary>
        /// Joins entries with the separator between them and none at either end: ['a', 'b', 'c']
        /// becomes a, separator, b, separator, c. Null or an empty list gives an empty string.
        /// </summary>
        private string FormatAllowedItems(List<string> allowedItems)
        {
            string i = "";
            if (allowedItems != null && allowedItems.Count > 0)
            {
                foreach (string s in allowedItems)
                {
                    if (i.Length > 0)
                        i += _devider;
                    i += s;
                }
            }
            return i;
        }

        /// <summary>
        /// Overwrites every field of an existing secured item when id has a value, or creates one
        /// through SecuredItem_Add when it is null, and returns the ID either way. Updating an
        /// unknown ID makes Single throw to the caller.
        /// </summary>
        public int SecuredItem_Update(int? id, string name, string defaultValue, bool defaultValueSet, bool isDisabled, List<string> allowedItems, int roleID)
        {
            int newId = 0;
            using (var dbContext = new SecurityEntities(Connection))
            {
                if (id.HasValue)
                {
                    newId = id.Value;
                    var i = dbContext.RolesSecuredItems.Single(k => k.ID == id.Value);
                    i.DeniedItems = FormatAllowedItems(allowedItems);
                    i.IsDefaultSet = defaultValueSet;
                    i.DefaultValue = defaultValue;
                    i.Disabled = isDisabled;
                    i.KeyName = name;
                    i.RoleID = roleID;
                    dbContext.SaveChanges();
                }
                else
                {
                    //create new
                    newId = SecuredItem_Add(name, defaultValue, defaultValueSet, isDisabled, allowedItems, roleID);
                }
            }

            return newId;
        }

        /// <summary>
        /// Reverses the join: splits on the separator and drops empty pieces, so a null or empty
        /// string gives an empty list and doubled separators leave no blank entry.
        /// </summary>
        private List<string> FormatAllowedItems(string s)
        {
            List<string> list = new List<string>();
            if (s != null)
            {
                string[] sA = s.Split(new string[] { _devider }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string ss in sA)
                    list.Add(ss);
            }
            return list;

        }

        /// <summary>
        /// Returns one secured item by row ID; no match makes ItemNotFound log and throw.
        /// </summary>
        public Client.Infrastructure.Security.SecuredItem SecuredItem_Get(int id)
        {
            Client.Infrastructure.Security.SecuredItem i = new Client.Infrastructure.Security.SecuredItem();
            List<RolesSecuredItem> gs;
            using (var dbContext = new SecurityEntities(Connection))
            {
                gs = dbContext.RolesSecuredItems.Where(k => k.ID == id).ToList();
                if (gs == null || gs.Count == 0) { ItemNotFound("Secured Item"); }
                else
                {
                    i = FormatSecuredItem(gs[0]);
                }
            }
            return i;
        }

        /// <summary>
        /// Returns the secured items whose IDs are in the list; ids.Contains becomes an IN list in
        /// SQL. It throws only when none match, so some missing IDs just shorten the result, whose
        /// order follows the database.
        /// </summary>
        public List<Client.Infrastructure.Security.SecuredItem> SecuredItem_Get(List<int> ids)
        {
            List<Client.Infrastructure.Security.SecuredItem> i = new List<Client.Infrastructure.Security.SecuredItem>();
            List<RolesSecuredItem> gs;
            using (var dbContext = new SecurityEntities(Connection))
            {
                gs = dbContext.RolesSecuredItems.Where(k => ids.Contains(k.ID)).ToList();
                if (gs == null || gs.Count == 0) { ItemNotFound("Secured Items"); }
                else
                {
                    foreach (var item in gs)
                    {
                        i.Add(FormatSecuredItem(item));
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Copies a stored row into the client type. The denied string is split back into a list,
        /// and the row ID is kept as DatabaseID for later updates and deletes.
        /// </summary>
        private Client.Infrastructure.Security.SecuredItem FormatSecuredItem(RolesSecuredItem item)
        {
            Client.Infrastructure.Security.SecuredItem i = new Client.Infrastructure.Security.SecuredItem();
            i.DeniedItems = FormatAllowedItems(item.DeniedItems);
            i.DefaultValue = item.DefaultValue;
            i.IsDiabled = item.Disabled;
            i.IsSet = item.IsDefaultSet;
            i.KeyName = item.KeyName;
            i.RoleID = item.RoleID;
            i.DatabaseID = item.ID;
            return i;
        }

        /// <summary>
        /// Checks a user name and password against the stored salted hash. The name must match
        /// exactly one row; zero or several matches leave the result unauthenticated with no
        /// message set. A disabled account or a wrong password also leaves it unauthenticated, with
        /// a message. On success the result carries the user's ID, name, full name and group
        /// memberships.
        /// </summary>
        public Client.Infrastructure.Authentication.UserAuthenticationResults AuthenticateUser(string UserName, System.Security.SecureString password)
        {
            Client.Infrastructure.Authentication.UserAuthenticationResults retValue = new Client.Infrastructure.Authentication.UserAuthenticationResults();
            //we are going to go by others success defaults
            retValue.Authenicated = false;

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if the user exists
                if (dbContext.Users.Count(k => k.UserName == UserName) == 1)
                {
                    var lusr = dbContext.Users.Where(k => k.UserName == UserName).Single();
                    if (lusr.Disabled)
                    { retValue.Message = "User account has been disabled."; }
                    else
                    {

                        // confirm the password.
                        
                        Client.Infrastructure.Security.SaltedHash sh = new Client.Infrastructure.Security.SaltedHash();
                        // Verification uses the stored hash and the salt stored in NaCl; both come
                        // from GetHashAndSaltString in User_Add or User_Update.
                        bool v = sh.VerifyHashSecureString(password, lusr.Password, lusr.NaCl);
                        if (v)
                        {
                            retValue.Authenicated = true;
                            // buid a user object, see comment in Client.Infrastructure.Security.User -- may be missing a role object here (we'll know if login succeeds or fails)
                            retValue.User = new Client.Infrastructure.Authentication.User();
                            retValue.User.UserName = UserName;
                            retValue.User.UserId = lusr.ID;
                            retValue.User.FullName = lusr.UserFullName;
                            retValue.User.IsAuthenticated = true;
                            // A user with no memberships still authenticates, with Groups and
                            // ParentGroup left unset.
                            if (lusr.UserGroups.Count > 0)
                            {
                                // make a list of groups - becuase sqlserver2008r2 cant handle linked list queries.
                                // load the child groups
                                List<UserGroup> UserGroups = lusr.UserGroups.ToList();
                                // build a user group object for the authentication handler.
                                List<Client.Infrastructure.Authentication.Group> lGroups = new List<Client.Infrastructure.Authentication.Group>();
                                foreach(var lUserGroup in UserGroups)
                                {
                                    Client.Infrastructure.Authentication.Group lGroup = new Client.Infrastructure.Authentication.Group();
                                    lGroup.GroupId = lUserGroup.Group.ID;
                                    lGroup.GroupName = lUserGroup.Group.GroupName;
                                    lGroups.Add(lGroup);
                                }
                                // add the parent group : There may be others if we do a parent:child structure in the future.
                                //likely not @see http://dev.mysql.com/tech-resources/articles/hierarchical-data.html
                                retValue.User.ParentGroup = new Client.Infrastructure.Authentication.Group();

                                // The first membership row becomes ParentGroup, which has the
                                // Authentication.Group type that SecuredItem_GetItems takes as its
                                // group argument.
                                retValue.User.ParentGroup.GroupId = UserGroups[0].Group.ID ;
                                retValue.User.ParentGroup.GroupName = UserGroups[0].Group.GroupName;

                                retValue.User.Groups = lGroups;
                            }
                        }
                        else
                            retValue.Message = "Password or user name was invalid.";
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Creates a user with a fresh salt and hash of the password and returns the new ID.
        /// Provider is stored as ExternalProviderName, which User_Get(name, provider) matches on.
        /// An existing exact user name makes the method throw after the context is disposed, and
        /// this path does not log.
        /// </summary>
        public int User_Add(string UserName, System.Security.SecureString password, string FullName = "", string Provider = "")
        {
            int userID = 0;
            bool failed = false;

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if it exists
                if (dbContext.Users.Count(k => k.UserName == UserName) < 1)
                {

                    Client.Infrastructure.Security.SaltedHash sh = new Client.Infrastructure.Security.SaltedHash();
                    string pass2;
                    string sault;
                    // Produces the hash and the salt as strings, stored in Password and NaCl;
                    // AuthenticateUser needs both.
                    sh.GetHashAndSaltString(password, out pass2, out sault);
                    Encoding enc = Encoding.ASCII;

                    User u = new User();
                    u.NaCl = sault;
                    u.Password = pass2;
                    u.UserName = UserName;
                    u.UserFullName = FullName;
                    u.ExternalProviderName = Provider;
                    dbContext.Users.Add(u);
                    dbContext.SaveChanges();
                    userID = u.ID;
                }
                else
                {
                    failed = true;
                }
            }
            if (failed)
            {
                string s = "User name already exists in the database, please select another user name.";
                throw new Exception(s);
            }
            return userID;
        }

        /// <summary>
        /// For an existing user found by exact name, replaces the password with a new salt and hash
        /// and sets the full name; a name that matches zero or several users throws.
        /// </summary>
        public void User_Update(string UserName, System.Security.SecureString password, string FullName)
        {
            bool failed = false;

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if it exists
                if (dbContext.Users.Count(k => k.UserName == UserName) == 1)
                {
                    var u = dbContext.Users.Single(k => k.UserName == UserName);

                    Client.Infrastructure.Security.SaltedHash sh = new Client.Infrastructure.Security.SaltedHash();
                    string pass2;
                    string sault;
                    sh.GetHashAndSaltString(password, out pass2, out sault);
                    Encoding enc = Encoding.ASCII;
                    u.NaCl = sault;
                    u.Password = pass2;
                    u.UserName = UserName;
                    u.UserFullName = FullName;
                    dbContext.SaveChanges();
                }
                else
                {
                    failed = true;
                }
            }
            if (failed)
            {
                string s = "User name does not exist in the database, please select another user name.";
                throw new Exception(s);
            }
        }

        /// <summary>
        /// Same as the overload above, but leaves the full name untouched.
        /// </summary>
        public void User_Update(string UserName, System.Security.SecureString password)
        {
            bool failed = false;

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if it exists
                if (dbContext.Users.Count(k => k.UserName == UserName) == 1)
                {
                    var u = dbContext.Users.Single(k => k.UserName == UserName);

                    Client.Infrastructure.Security.SaltedHash sh = new Client.Infrastructure.Security.SaltedHash();
                    string pass2;
                    string sault;
                    sh.GetHashAndSaltString(password, out pass2, out sault);
                    Encoding enc = Encoding.ASCII;
                    u.NaCl = sault;
                    u.Password = pass2;
                    u.UserName = UserName;
                    dbContext.SaveChanges();
                }
                else
                {
                    failed = true;
                }
            }
            if (failed)
            {
                string s = "User name does not exist in the database, please select another user name.";
                throw new Exception(s);
            }
        }

        /// <summary>
        /// Changes a user's name and full name by ID without touching the password; an unknown ID
        /// throws.
        /// </summary>
        public void User_Update(int id, string UserName, string fullName)
        {
            bool failed = false;

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if it exists
                if (dbContext.Users.Count(k => k.ID == id) == 1)
                {
                    var u = dbContext.Users.Single(k => k.ID == id);
                    u.UserFullName = fullName;
                    u.UserName = UserName;
                    dbContext.SaveChanges();
                }
                else
                {
                    failed = true;
                }
            }
            if (failed)
            {
                string s = "User name does not exist in the database, please select another user name.";
                throw new Exception(s);
            }
        }

        /// <summary>
        /// Deletes every user with the exact name together with their role links and group
        /// memberships, saving after each stage so dependent rows are gone before the user row. An
        /// unknown name throws after the context is disposed.
        /// </summary>
        public void User_Delete(string UserName)
        {
            bool failed = false;

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if it exists
                if (dbContext.Users.Count(k => k.UserName == UserName) > 0)
                {
                    foreach (var s in dbContext.Users.Where(k => k.UserName == UserName).ToList())
                    {
                        foreach (var ur in dbContext.UsersRoles.Where(k => k.UserID == s.ID).ToList())
                        {
                            dbContext.UsersRoles.Remove(ur);
                        }
                        dbContext.SaveChanges();
                        foreach (var ur in dbContext.UserGroups.Where(k => k.UserID == s.ID).ToList())
                        {
                            dbContext.UserGroups.Remove(ur);
                        }
                        dbContext.SaveChanges();
                        foreach (var ur in dbContext.Users.Where(k => k.ID == s.ID).ToList())
                        {
                            dbContext.Users.Remove(ur);
                        }
                        dbContext.SaveChanges();
                    }
                }
                else
                {
                    failed = true;
                }
            }
            if (failed)
            {
                string s = "User name does not exist in the database, please select another user name.";
                throw new Exception(s);
            }
        }

        /// <summary>
        /// Sets the disabled flag, which AuthenticateUser checks before the password; the default
        /// disables the user. An unknown ID makes Single throw.
        /// </summary>
        public void User_DisableEnable(int id, bool Disabled = true)
        {

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if it exists

                var u = dbContext.Users.Single(k => k.ID == id);
                u.Disabled = Disabled;
                dbContext.SaveChanges();
               
            }

        }

        /// <summary>
        /// Same cascade as the name overload, for one user ID: role links, then memberships, then
        /// the user row.
        /// </summary>
        public void User_Delete(int id)
        {
            bool failed = false;

            using (var dbContext = new SecurityEntities(Connection))
            {
                //check to see if it exists
                if (dbContext.Users.Count(k => k.ID == id) > 0)
                {
                    // clear out the roles for this user.
                    foreach (var ur in dbContext.UsersRoles.Where(k => k.UserID == id).ToList())
                    {
                        dbContext.UsersRoles.Remove(ur);
                    }
                    dbContext.SaveChanges();
                    foreach (var ur in dbContext.UserGroups.Where(k => k.UserID == id).ToList())
                    {
                        dbContext.UserGroups.Remove(ur);
                    }
                    dbContext.SaveChanges();
                    foreach (var ur in dbContext.Users.Where(k => k.ID == id).ToList())
                    {
                        dbContext.Users.Remove(ur);
                    }
                    dbContext.SaveChanges();
                }
                else
                {
                    failed = true;
                }
            }
            if (failed)
            {
                string s = "User ID does not exist in the database, please select another user name.";
                throw new Exception(s);
            }
        }

        /// <summary>
        /// Returns a user by ID; Single throws when it does not exist.
        /// </summary>
        public Client.Infrastructure.Security.User User_Get(int id)
        {
            Client.Infrastructure.Security.User user = new Client.Infrastructure.Security.User();
            using (var dbContext = new SecurityEntities(Connection))
            {
                var u = dbContext.Users.Single(k => k.ID == id);
                user = FormatUser(u);
            }
            return user;
        }

        /// <summary>
        /// Finds the user by exact name; no match or several matches throw from Single.
        /// </summary>
        public Client.Infrastructure.Security.User User_Get(string name)
        {
            Client.Infrastructure.Security.User user = new Client.Infrastructure.Security.User();
            using (var dbContext = new SecurityEntities(Connection))
            {
                var u = dbContext.Users.Single(k => k.UserName == name);
                user = FormatUser(u);
            }
            return user;
        }

        /// <summary>
        /// Looks a user up by name and external provider together; any failure, including no match,
        /// returns null instead of throwing.
        /// </summary>
        public Client.Infrastructure.Security.User User_Get(string name, string provider)
        {
            Client.Infrastructure.Security.User user = new Client.Infrastructure.Security.User();
            using (var dbContext = new SecurityEntities(Connection))
            {
                try
                {
                    var u = dbContext.Users.Single(k => k.UserName == name && k.ExternalProviderName == provider);
                    user = FormatUser(u);
                }
                catch (Exception)
                { user = null; }
            }
            return user;
        }

        /// <summary>
        /// Copies a user row into the client type. GroupID and GroupName come from the first
        /// membership row, so a user in several groups shows only one of them.
        /// </summary>
        private Client.Infrastructure.Security.User FormatUser(User u)
        {
            Client.Infrastructure.Security.User user = new Client.Infrastructure.Security.User();
            user.FullName = u.UserFullName;
            user.ID = u.ID;
            user.Name = u.UserName;
            user.Disabled = u.Disabled;
            user.Provider = u.ExternalProviderName;

            if (u.UserGroups != null && u.UserGroups.Count > 0)
            {
                user.GroupID = u.UserGroups.ToList()[0].GroupID;
                user.GroupName = u.UserGroups.ToList()[0].Group.GroupName;
            }
            return user;
        }

        /// <summary>
        /// Returns all users, formatted while the context is open so their membership navigations
        /// can still be read.
        /// </summary>
        public List<Client.Infrastructure.Security.User> User_Get()
        {
            List<Client.Infrastructure.Security.User> users = new List<Client.Infrastructure.Security.User>();
            using (var dbContext = new SecurityEntities(Connection))
            {
                foreach (var u in dbContext.Users.ToList())
                {
                    users.Add(FormatUser(u));
                }
            }
            return users;
        }

        public void DumpDatabase()
        {
        }

        /// <summary>
        /// Links a role directly to a user with an implementation order and returns the link ID; an
        /// existing pair only has its order updated. Unlike GroupRole_Add, errors are not caught.
        /// </summary>
        public int UserRole_Add(int roleId, int UserId, int order = 0)
        {
            int rid = -1;
            using (var dbContext = new SecurityEntities(Connection))
            {
                if (dbContext.UsersRoles.Count(k => k.RoleID == roleId && k.UserID == UserId) < 1)
                {
                    UsersRole r = new UsersRole();
                    r.UserID = UserId;
                    r.RoleID = roleId;
                    r.ImplementationOrder = order;
                    dbContext.UsersRoles.Add(r);
                    dbContext.SaveChanges();
                    rid = r.ID;
                }
                else
                {
                    UsersRole r = dbContext.UsersRoles.Single(k => k.RoleID == roleId && k.UserID == UserId);
                    r.ImplementationOrder = order;
                    dbContext.SaveChanges();
                    rid = r.ID;
                }
            }
            return rid;
        }

        /// <summary>
        /// Deletes user-role links by user ID (User), by role ID (Role) or by the link's row ID
        /// (RelationShip, the default); other types remove nothing.
        /// </summary>
        public void UserRole_Delete(int id, Client.Infrastructure.Security.RelationshipType dType = Client.Infrastructure.Security.RelationshipType.RelationShip)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                switch (dType)
                {
                    case Client.Infrastructure.Security.RelationshipType.User:
                        foreach (var r in dbContext.UsersRoles.Where(k => k.UserID == id).ToList())
                        {
                            dbContext.UsersRoles.Remove(r);
                        }
                        break;
                    case Client.Infrastructure.Security.RelationshipType.Role:
                        foreach (var r in dbContext.UsersRoles.Where(k => k.RoleID == id).ToList())
                        {
                            dbContext.UsersRoles.Remove(r);
                        }
                        break;
                    case Client.Infrastructure.Security.RelationshipType.RelationShip:
                        foreach (var r in dbContext.UsersRoles.Where(k => k.ID == id).ToList())
                        {
                            dbContext.UsersRoles.Remove(r);
                        }
                        break;
                }
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the link between one role and one user; an absent pair is a no-op.
        /// </summary>
        public void UserRole_Delete(int roleId, int UserID)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                foreach (var r in dbContext.UsersRoles.Where(k => k.UserID == UserID && k.RoleID == roleId).ToList())
                {
                    dbContext.UsersRoles.Remove(r);
                }
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Sets one link's order by its row ID; an unknown ID throws.
        /// </summary>
        public void UserRole_UpdateOrder(int id, int newOrder)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                var r = dbContext.UsersRoles.Single(k => k.ID == id);
                r.ImplementationOrder = newOrder;
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Returns a user's directly assigned roles sorted ascending by ImplementationOrder.
        /// SecuredItem_GetItems merges their items in this order, so the role with the highest
        /// order wins for a shared key.
        /// </summary>
        public List<Client.Infrastructure.Security.Role> Roles_GetUsers(int userID)
        {
            List<Client.Infrastructure.Security.Role> roles = new List<Client.Infrastructure.Security.Role>();
            using (var dbContext = new SecurityEntities(Connection))
            {
                List<UsersRole> usrRoles = dbContext.UsersRoles.Where(k => k.UserID == userID).ToList();
                if (usrRoles != null)
                {
                    foreach (var usrRole in usrRoles.OrderBy(k => k.ImplementationOrder))
                    {
                        var role = new Client.Infrastructure.Security.Role(usrRole.Role.RoleName, usrRole.RoleID);
                        roles.Add(role);
                    }
                }
            }
            return roles;
        }

        /// <summary>
        /// Keys are role IDs and values are the new orders for one user. All changes are saved
        /// together after the loop, so a role not linked to the user makes Single throw to the
        /// caller before anything is saved.
        /// </summary>
        public void UserRole_UpdateOrder(Dictionary<int, int> items, int userId)
        {
            using (var dbContext = new SecurityEntities(Connection))
            {
                foreach (var item in items)
                {
                    var r = dbContext.UsersRoles.Single(k => k.RoleID == item.Key && k.UserID == userId); // there can be only one
                    r.ImplementationOrder = item.Value;
                }
                dbContext.SaveChanges();
            }
        }
    }
}
