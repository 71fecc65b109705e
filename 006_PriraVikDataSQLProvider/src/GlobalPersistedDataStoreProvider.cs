/*
 * Stores GlobalSettingItem values as rows of the GlobalPersistedDataStore table and reads them
 * back, offering insert-or-update, lookups by key or ID, counting and deletion. The constructor
 * reads the provider name and connection string once from DatabaseConnection settings. Every
 * operation then opens its own short-lived GlobalPersistedDataStoreEntities context over a fresh
 * connection from the Connection property. Insert asks KeyExists first and hands off to Update
 * when the key is already stored. Write failures are logged through LogItem and rethrown wrapped,
 * while KeyExists, Count and the single-item lookups swallow database errors.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
namespace PriraVik.Data.SQLProvider
{
    public class GlobalPersistedDataStoreProvider : IGlobalPersistedDataStoreProvider
    {
        /// <summary>
        /// Set only in the constructor and reused by every Connection read.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Provider invariant name passed to DbProviderFactories.GetFactory.
        /// </summary>
        private string _provider;
        /// <summary>
        /// May be null; loggingEnabled checks for this before any logging call.
        /// </summary>
        private ILogger _logger = null;



        public GlobalPersistedDataStoreProvider(ILogger logger)
        {
            var settings = new DatabaseConnection();
            settings.Load();
            _connectionString = settings.ConnectionString;
            _provider = settings.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Builds a new connection from the provider factory on each read, so no two contexts share
        /// one. CreateConnection returns it unopened.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                var fact = DbProviderFactories.GetFactory(_provider);
                var conn = fact.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }

        /// <summary>
        /// False when no logger was supplied, so LogItem silently drops messages.
        /// </summary>
        bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        public bool KeyExists(string key)
        {
            // Normalises the key before comparing, for example " abc " becomes "ABC".
            var KEY = key.ToUpper().Trim();
            bool result = false;
            try
            {
                using (var context = new GlobalPersistedDataStoreEntities(Connection))
                {
                    // Zero matching rows means the key is absent. One or more means it exists.
                    if (context.GlobalPersistedDataStores.Count(k => k.Key == KEY) < 1)
                        result = false;
                    else
                        result = true;
                }
            }
            catch (Exception ex)
            {
            }
            // Any exception, such as an unreachable database, leaves result false, so Insert then
            // takes the insert path.
            return result;
        }

        public void Insert(GlobalSettingItem o)
        {
            // The existence check uses UniqueKey, while both the new row and Update use Key.
            if (KeyExists(o.UniqueKey))
            {
                Update(o);
            }
            else
            {
                Exception exception = null;
                using (var context = new GlobalPersistedDataStoreEntities(Connection))
                {
                    try
                    {
                        GlobalPersistedDataStore row = new GlobalPersistedDataStore();
                        // Stamps local time and the current machine name on the row, and Update
                        // restamps both.
                        row.InsertDate = DateTime.Now;
                        row.Key = o.Key;
                        row.ObjectType = o.ObjectType.FullName;
                        row.XML = o.XML;
                        row.MachineName = Environment.MachineName;
                        var results = context.GlobalPersistedDataStores.Add(row);
                        context.SaveChanges();
                        // The message includes the row's ID as read after SaveChanges.
                        LogItem("Global Persisted Item Inserted `" + row.ID.ToString() + "` Added.");
                    }
                    catch (Exception s)
                    {
                        exception = new Exception("Error adding YourItem. " + s.Message.ToString(), s);
                        LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
                    }
                }
                // The wrapped exception is held until the using block has disposed the context,
                // then thrown.
                if (exception != null)
                    throw exception;
            }
        }

        public void Delete(int ID)
        {
            Exception exception = null;
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                try
                {
                    // When no row has this ID, nothing is removed and SaveChanges completes
                    // without error.
                    var items = context.GlobalPersistedDataStores.Where(k => k.ID == ID);
                    foreach (var item in items)
                    {
                        context.GlobalPersistedDataStores.Remove(item);
                        // Each row is logged as deleted before SaveChanges runs, so a failed save
                        // logs both the deletion and the error.
                        LogItem("Global persisted item `" + item.Key + "` deleted.");
                    }
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    exception = new Exception("Error deleting global persisted item: " + ex.Message.ToString(), ex);
                    LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exception != null)
                throw exception;
        }

        public void Delete(string key)
        {
            Exception exception = null;
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                try
                {
                    // The argument is uppercased and trimmed, matching KeyExists, and then
                    // compared exactly against stored keys.
                    var items = context.GlobalPersistedDataStores.Where(k => k.Key == key.ToUpper().Trim());
                    foreach (var item in items)
                    {
                        context.GlobalPersistedDataStores.Remove(item);
                        LogItem("Global persisted item `" + key + "` deleted.");
                    }
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    exception = new Exception("Error deleting global persisted item: " + ex.Message.ToString(), ex);
                    LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exception != null)
                throw exception;
        }

        /// <summary>
        /// Defaults give routine entries Low priority, Information type and id 1. The error paths
        /// pass High, Error and 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }



        /// <summary>
        /// Reads all IDs in one context first, then deletes each through Delete(int) in its own
        /// context. A failing row is skipped so that the rest are still attempted. An error while
        /// reading the IDs is not caught here.
        /// </summary>
        public void Delete()
        {
            List<int> ids = new List<int>();
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                var q = (from a in context.GlobalPersistedDataStores select a.ID);
                ids = q.ToList();

            }
            foreach (var item in ids)
            {
                try
                {
                    Delete(item);
                }
                catch (Exception ex)
                {
                }
            }
        }

        public int Count()
        {
            int results = 0;
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                try
                {
                    // On any error the method returns 0, the same value an empty table gives.
                    results = context.GlobalPersistedDataStores.Count();
                }
                catch (Exception ex)
                {
                }
            }
            return results;
        }

        /// <summary>
        /// Loads every row with no try block, so database errors reach the caller.
        /// </summary>
        public List<GlobalSettingItem> Get()
        {
            List<GlobalSettingItem> results = new List<GlobalSettingItem>();
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                var q = (from a in context.GlobalPersistedDataStores select a);
                foreach (var item in q)
                {
                    results.Add(FormatItem(item));
                }
            }
            return results;
        }

        public GlobalSettingItem Get(string key)
        {
            Exception exception = null;
            GlobalSettingItem result = null;
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                try
                {
                    // The key is matched exactly as passed, with no uppercasing or trimming,
                    // unlike KeyExists and Delete(string).
                    var q = (from a in context.GlobalPersistedDataStores where a.Key == key select a);
                    var lst = q.ToList();
                    // Zero or several matches raise the "unique item" exception. A query that
                    // throws is swallowed instead, and the method then returns null.
                    if (lst.Count == 1)
                    {
                        result = FormatItem(lst[0]);
                    }
                    else
                    {
                        exception = new Exception("A unique item was not returned from the database.");
                    }
                }
                catch (Exception ex)
                {
                }
            }
            if (exception != null)
                throw exception;
            return result;
        }

        public GlobalSettingItem Get(int ID)
        {
            Exception exception = null;
            GlobalSettingItem result = null;
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                try
                {
                    // The ID is matched exactly, with the same rule as Get(string): one row is
                    // converted, a count other than one throws, and a query error returns null.
                    var q = (from a in context.GlobalPersistedDataStores where a.ID == ID select a);
                    var lst = q.ToList();
                    if (lst.Count == 1)
                    {
                        result = FormatItem(lst[0]);
                    }
                    else
                    {
                        exception = new Exception("A unique item was not returned from the database.");
                    }
                }
                catch (Exception ex)
                {
                }
            }
            if (exception != null)
                throw exception;
            return result;
        }

        public void Update(GlobalSettingItem o)
        {
            Exception exception = null;
            using (var context = new GlobalPersistedDataStoreEntities(Connection))
            {
                try
                {
                    // Single throws when no row or more than one row has this key. The catch below
                    // wraps and rethrows that exception.
                    var row = context.GlobalPersistedDataStores.Single(k => k.Key == o.Key);
                    row.InsertDate = DateTime.Now;
                    row.Key = o.Key;
                    row.ObjectType = o.ObjectType.FullName;
                    row.XML = o.XML;
                    row.MachineName = Environment.MachineName;
                    context.SaveChanges();
                    LogItem("Global Persisted Item  `" + row.Key + "` Updated.");
                }
                catch (Exception s)
                {

                    exception = new Exception("Error updating Your Item: " + s.Message, s);
                    LogItem(exception.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (exception != null)
                throw exception;
        }

        GlobalSettingItem FormatItem(GlobalPersistedDataStore a)
        {
            // A null row maps to a null item.
            if (a == null)
                return null;
            else
            {
                var it = new GlobalSettingItem();
                it.ID = a.ID;
                try
                {
                    // If the stored type name cannot be resolved, the item falls back to
                    // typeof(string) instead of failing.
                    it.ObjectType = PriraVik.Client.Infrastructure.GetTypes.ReturnType(a.ObjectType);
                }
                catch (Exception ex)
                {
                    it.ObjectType = typeof(string);
                }
                // UniqueKey is filled from the stored Key column.
                it.UniqueKey = a.Key;

                it.XML = a.XML;
                // Null XML is replaced with an empty string, so callers never receive null XML.
                if (string.IsNullOrEmpty(it.XML))
                    it.XML = "";

                return it;
            }
        }

    }
}
