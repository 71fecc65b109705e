/*
 * Stores and reads default-profile rows that link a user name to a profile ID, converting them to
 * and from DefaultProfile objects. Each public method builds a fresh UserProfileEntities context
 * over a new connection from the Connection property and disposes it before returning. The insert,
 * update and delete methods wrap any failure in a new exception, log it at High priority with
 * event ID 2 through LogItem, and throw it after the context block has closed. The reads by ID or
 * by name throw when nothing matches. Connection settings are read once in the constructor and
 * shared by every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Unity;
using PriraVik;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Data.SQLProvider.Entities;
using System.Data.Common;

namespace PriraVik.Data.SQLProvider.UserProfile
{
    public class DefaultShippingProfileProvider : IDefaultUserProfileProvider
    {
        /// <summary>
        /// Hold the connection string and provider invariant name that the constructor copies from
        /// DatabaseConnection; nothing else in the class changes them.
        /// </summary>
        private string _connectionString;
        private string _provider;
        private ILogger _logger;

        public DefaultShippingProfileProvider(ILogger logger)
        {
            // Load runs before ConnectionString and Provider are read, and the values are kept for
            // the whole life of this provider.
            DatabaseConnection d = new DatabaseConnection();
            d.Load();
            _connectionString = d.ConnectionString;
            _provider = d.Provider;
            _logger = logger;
        }
        public DbConnection Connection
        {
            get
            {
                // Each read creates a new, unopened connection through the ADO.NET factory
                // registered under _provider, so every context gets its own connection. GetFactory
                // throws if that name is not registered.
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        #region "Logging Methods"
        /// <summary>
        /// False when no logger was supplied, so LogItem never calls into a null _logger.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }
        #endregion

        /// <summary>
        /// Adds a row only when toInsert.ProfileID has a value; without one nothing is saved and no
        /// error is raised. InsertDate comes from the entity constructor, and ID is left for the
        /// database.
        /// </summary>
        public void Insert(DefaultProfile toInsert)
        {
            Exception ex = null;
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    var newItem = new DefaultUserProfile();
                    if (toInsert.ProfileID.HasValue)
                    {
                        newItem.ProfileID = toInsert.ProfileID.Value;
                        newItem.UserID = toInsert.UserName;

                        var result = c.DefaultUserProfiles.Add(newItem);
                        c.SaveChanges();
                    }
                    LogItem("User Profile updated `" + newItem.UserID + "` Added.", Priority.Low, TraceEventType.Information);
                }
                catch (Exception iex)
                {
                    ex = new Exception("Error adding YourItem. " + iex.Message.ToString(), iex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            // Throwing after the using block means the context is disposed first; the caller gets
            // the wrapped exception with the original as InnerException.
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Removes the row whose primary key equals ID, logging one information entry for each row
        /// removed. An unknown ID removes nothing and still saves without error.
        /// </summary>
        public void Delete(int ID)
        {
            Exception ex = null;
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    foreach (var u in c.DefaultUserProfiles.Where(i=> i.ID == ID))
                    {
                        c.DefaultUserProfiles.Remove(u);
                        LogItem("Defailt profile `" + ID.ToString() + "` deleted.", Priority.Low, TraceEventType.Information);
                    }
                    c.SaveChanges();
                }
                catch (Exception eex)
                {
                    ex = new Exception("Error deleting profile: " + eex.Message.ToString(), eex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Writes nothing unless loggingEnabled is true. Callers use the default event ID 1 for
        /// information and 2 for errors, all under the source name "SQL Data Provider".
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Clears every default-profile row. The keys are first read into a list in one context.
        /// Each key is then deleted through Delete(int), which uses its own context and save, so
        /// rows removed before a failure stay removed. Errors are already logged by Delete(int) and
        /// are ignored here, so the loop moves on to the next key.
        /// </summary>
        public void Delete()
        {
            var profiles = new List<int>();
            using (var db = new UserProfileEntities(Connection))
            {
                var items = from a in db.DefaultUserProfiles select a.ID;
                profiles = items.ToList();
            }

            foreach (var i in profiles)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Maps every row through FormatItem; an empty table gives an empty list. The query is
        /// enumerated inside the using block because it cannot run once the context is disposed.
        /// </summary>
        public List<DefaultProfile> Get()
        {
            List<DefaultProfile> ret = new List<DefaultProfile>();
            IQueryable<DefaultUserProfile> query;

            using (var c = new UserProfileEntities(Connection))
            {
                query = from a in c.DefaultUserProfiles select a;

                foreach (var a in query)
                {
                    ret.Add(FormatItem(a));
                }
            }

            return ret;
        }

        /// <summary>
        /// Throws unless exactly one row has this primary key. The result carries only ProfileID
        /// and UserName, not the row key.
        /// </summary>
        public DefaultProfile Get(int ID)
        {
            Exception ex = null;
            DefaultProfile ret = new DefaultProfile();
            IQueryable<DefaultUserProfile> query;
            List<DefaultUserProfile> results;

            using (var c = new UserProfileEntities(Connection))
            {
                query = from a in c.DefaultUserProfiles where a.ID == ID select a;

                results = query.ToList();
                if (results.Count == 1)
                {
                    ret = FormatItem(results[0]);
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (ex != null) throw ex;
            return ret;
        }

        /// <summary>
        /// Matches on the stored UserID. If several rows share the name, the first one the query
        /// returns is used; no match throws.
        /// </summary>
        public DefaultProfile Get(string userName)
        {
            Exception ex = null;
            DefaultProfile ret = new DefaultProfile();
            IQueryable<DefaultUserProfile> query;
            List<DefaultUserProfile> results;

            using (var c = new UserProfileEntities(Connection))
            {
                query = from a in c.DefaultUserProfiles where a.UserID == userName select a;

                results = query.ToList();
                if (results.Count > 0)
                {
                    ret = FormatItem(results[0]);
                }
                else
                {
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (ex != null) throw ex;
            return ret;
        }

        /// <summary>
        /// Upserts by user name and does nothing when ProfileID has no value. For example, a user
        /// whose row holds ProfileID 3, updated with ProfileID 5, keeps a single row that now holds
        /// 5, with InsertDate reset to now. A user without a row gets a new one.
        /// </summary>
        public void AddUpdate(DefaultProfile itemToUpdate)
        {
            Exception ex = null;
            if (!itemToUpdate.ProfileID.HasValue) return;
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    // Count and FirstOrDefault run as two separate queries against the same
                    // filter.
                    if (c.DefaultUserProfiles.Count(k => k.UserID == itemToUpdate.UserName) > 0)
                    {
                        var item = c.DefaultUserProfiles.FirstOrDefault(k => k.UserID == itemToUpdate.UserName);
                        item.InsertDate = DateTime.Now;
                        item.ProfileID = itemToUpdate.ProfileID.Value;
                        item.UserID = itemToUpdate.UserName;
                    }
                    else
                    {
                        var item = new DefaultUserProfile();
                        item.ProfileID = itemToUpdate.ProfileID.Value;
                        item.UserID = itemToUpdate.UserName;

                        c.DefaultUserProfiles.Add(item);
                    }

                    c.SaveChanges();
                    LogItem("User Profile  `" + itemToUpdate.UserName + "` Updated.", Priority.Low, TraceEventType.Information);
                }
                catch (Exception eex)
                {
                    ex = new Exception("Error updating user profile: " + eex.Message, eex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Unlike AddUpdate, this needs exactly one existing row for the user name. Single throws
        /// on none or several, and that error is wrapped, logged and rethrown. The call is skipped
        /// silently when ProfileID has no value.
        /// </summary>
        public void Update(DefaultProfile itemToUpdate)
        {
            Exception ex = null;
            if (!itemToUpdate.ProfileID.HasValue) return;
            using (var c = new UserProfileEntities(Connection))
            {
                try
                {
                    var item = c.DefaultUserProfiles.Single(k => k.UserID == itemToUpdate.UserName);
                    item.InsertDate = DateTime.Now;
                    item.ProfileID = itemToUpdate.ProfileID.Value;
                    item.UserID = itemToUpdate.UserName;

                    c.SaveChanges();
                    LogItem("Shipping Profile  `" + item.ID.ToString() + "` Updated.", Priority.Low, TraceEventType.Information);
                }
                catch (Exception eex)
                {
                    ex = new Exception("Error updating shipping profile: " + eex.Message, eex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }
        /// <summary>
        /// Null in gives null out. Only ProfileID and UserID are copied; InsertDate and the row ID
        /// are dropped.
        /// </summary>
        private DefaultProfile FormatItem(DefaultUserProfile a)
        {
            if (a == null) return null;
            var ret = new DefaultProfile();
            ret.ProfileID = a.ProfileID;
            ret.UserName = a.UserID;
            return ret;
        }


    }
}
