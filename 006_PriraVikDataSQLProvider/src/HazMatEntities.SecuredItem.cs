/*
 * Reads and rewrites the rows in SecuredTableItems that tie a record to one user or one group; a
 * record is named by a type text and an item ID. Each method opens its own SecuredItemsEntities
 * over the caller's DbConnection and disposes it before returning, so calls share nothing but that
 * connection. The type text is always st.ToString(), matched against ItemTypeID. AddSecuredItem
 * clears the record's rows before writing a new one. The two Remove methods and AddSecuredItem's
 * additions report through LogItem when a logger is given.
 */
namespace PriraVik.Data.SQLProvider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Database.BaseDBContext;
    using Client.Infrastructure;
    using System.Data.Common;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Security.Cryptography;
    using PriraVik.Client.Infrastructure.Adapters.Logging;

    public static class SecuredItemProvider
    {
        /// <summary>
        /// Get the currently securred item IDs for a specified user
        /// </summary>
        public static List<int> GetUsersSecuredItems(DbConnection connection, SecuredTables st, int? user, ILogger _logger) 
        {
            List<int> itemIDs = new List<int>();
            string secureType = st.ToString();
            IQueryable<SecuredDatabaseItem> items;

            // Null, or any value of -1 or less, means no user, and an empty list comes back
            // without opening a context; a user of 0 is still queried.
            if (!user.HasValue || user.Value <= -1) return itemIDs;

            using (SecuredItemsEntities db = new SecuredItemsEntities(connection))
            {
                // The query is deferred, so it must be enumerated inside the using block;
                // enumerating it after the context is disposed would fail.
                items = db.SecuredTableItems.Where(s => s.ItemTypeID == secureType && s.UserID == user.Value);
                foreach (SecuredDatabaseItem si in items)
                {
                    itemIDs.Add(si.ItemID);
                }
            }

            return itemIDs;
        }

        /// <summary>
        /// Get the currently securred item IDs for a specified group
        /// </summary>
        public static List<int> GetGroupSecuredItems(DbConnection connection, SecuredTables st, int? groupID, ILogger _logger)
        {
            List<int> itemIDs = new List<int>();
            string secureType = st.ToString();
            IQueryable<SecuredDatabaseItem> items;

            // This is the same guard as the user lookup: a null groupID, or one of -1 or less,
            // returns an empty list with no database call.
            if (!groupID.HasValue || groupID.Value <= -1) return itemIDs;

            using (SecuredItemsEntities db = new SecuredItemsEntities(connection))
            {
                // Only rows whose GroupID equals the value match. Rows that AddSecuredItem writes
                // for a user leave GroupID null, so they never appear here.
                items = db.SecuredTableItems.Where(s => s.ItemTypeID == secureType && s.GroupID == groupID.Value);
                foreach (SecuredDatabaseItem si in items)
                {
                    itemIDs.Add(si.ItemID);
                }
            }

            return itemIDs;
        }

        /// <summary>
        /// Stop or revoke the security status of a record/item
        /// </summary>
        public static void RemoveSecuredConnection(DbConnection connection, SecuredTables st, int itemID, ILogger _logger)
        {
            string secureType = st.ToString();

            using (SecuredItemsEntities db = new SecuredItemsEntities(connection))
            {
                IQueryable<SecuredDatabaseItem> items = db.SecuredTableItems.Where(s => s.ItemTypeID == secureType && s.ItemID == itemID);
                // ToList reads every matching row first, so the loop removes items from a fixed
                // list rather than from the live query.
                foreach (SecuredDatabaseItem sti in items.ToList())
                {
                    // UserID and GroupID are nullable, and a null value prints as empty text; a
                    // group row with GroupID 4 logs "user= group=4".
                    string message = "Removing " + sti.ItemTypeID + " id: " + sti.ItemID.ToString() + " user=" + sti.UserID.ToString() + " group=" + sti.GroupID.ToString();
                    db.SecuredTableItems.Remove(sti);
                    LogItem(_logger, message);
                }

                // Removals are only marked until this single SaveChanges, which deletes all of
                // them together.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// GetSecuredItem
        /// </summary>
        public static SecuredDatabaseItem GetSecuredItem(DbConnection connection, SecuredTables st, int itemID, ILogger _logger)
        {
            // Callers get an empty, unsaved item (ID 0, ItemID 0, no type) when nothing matches,
            // never null; a failing query throws to the caller.
            SecuredDatabaseItem item = new SecuredDatabaseItem();
            string secureType = st.ToString();
            IQueryable<SecuredDatabaseItem> records;

            using (SecuredItemsEntities db = new SecuredItemsEntities(connection))
            {
                try
                {
                    records = db.SecuredTableItems.Where(s => s.ItemTypeID == secureType && s.ItemID == itemID);
                    List<SecuredDatabaseItem> sti = records.ToList();
                    // No ordering is applied, so when more than one row matches, the database
                    // decides which one is returned.
                    if (sti.Count > 0) item = sti[0];

                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged. The bare rethrow below passes the
                    // original exception and its stack trace to the caller.
                    LogItem(_logger, "Reading secure item " + secureType + " id: " + itemID.ToString() + " failed: " + ex.Message);
                    throw;
                }
            }

            return item;
        }

        /// <summary>
        /// RemoveSecurity
        /// </summary>
        public static void RemoveSecurity(DbConnection connection, SecuredTables st, int itemID, ILogger _logger)
        {
            string secureType = st.ToString();

            using (SecuredItemsEntities db = new SecuredItemsEntities(connection))
            {
                // This uses the same filter as RemoveSecuredConnection, but rows are removed while
                // the query is being enumerated rather than from a list read first.
                IQueryable<SecuredDatabaseItem> items = db.SecuredTableItems.Where(s => s.ItemTypeID == secureType && s.ItemID == itemID);
                foreach (SecuredDatabaseItem sti in items)
                {
                    db.SecuredTableItems.Remove(sti);
                    string message = "Removing " + sti.ItemTypeID + " id: " + sti.ItemID.ToString() + " user=" + sti.UserID.ToString() + " group=" + sti.GroupID.ToString();
                    LogItem(_logger, message);
                }

                db.SaveChanges();
            }

        }
        /// <summary>
        /// AddSecuredItem
        /// </summary>
        public static void AddSecuredItem(DbConnection connection, SecuredTables st, int itemID, int? User, int? Group, ILogger _logger)
        {
            string secureType = st.ToString();

            using (SecuredItemsEntities db = new SecuredItemsEntities(connection))
            {
                IQueryable<SecuredDatabaseItem> items = db.SecuredTableItems.Where(s => s.ItemTypeID == secureType && s.ItemID == itemID);
                // Every existing row for this type and item is dropped first, so the call leaves
                // at most one row for the item. These removals are not logged.
                foreach (SecuredDatabaseItem sti in items)  db.SecuredTableItems.Remove(sti);
                // The removal is saved before the new row is added, so if the insert fails, the
                // item is left with no rows.
                db.SaveChanges();

                // A user wins over a group: with User 5 and Group 3, the new row has UserID 5 and
                // no GroupID. If both are null or -1 or less, the item ends up with no rows at
                // all.
                if (User.HasValue && User.Value > -1)
                {
                    SecuredDatabaseItem si = new SecuredDatabaseItem();
                    si.ItemID               = itemID;
                    si.ItemTypeID           = secureType;
                    si.UserID               = User.Value;
                    db.SecuredTableItems.Add(si);
                    db.SaveChanges();

                    string message = "Adding secure item " + secureType + " id: " + itemID.ToString() + " user=" + User.Value.ToString() + " group=NULL";
                    LogItem(_logger, message);
                }
                else if (Group.HasValue && Group.Value > -1)
                {
                    SecuredDatabaseItem si = new SecuredDatabaseItem();
                    si.ItemID               = itemID;
                    si.ItemTypeID           = secureType;
                    si.GroupID              = Group.Value;
                    db.SecuredTableItems.Add(si);
                    db.SaveChanges();

                    string message = "Adding secure item " + secureType + " id: " + itemID.ToString() + " user=NULL group=" + Group.Value.ToString();
                    LogItem(_logger, message);
                }
            }
        }

        /// <summary>
        /// This does nothing when logger is null or logging is disabled, so every public method
        /// accepts a null logger. Callers pass only the message, so each entry uses Medium
        /// priority, Information type and ID 1, with "SQL Data Provider" passed alongside.
        /// </summary>
        private static void LogItem(ILogger logger, string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (logger == null) return;

            if (logger.LoggingEnabled())
            {
                logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }



    }
}
