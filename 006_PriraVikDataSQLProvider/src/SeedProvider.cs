/*
 * Reads and writes seed-tracking records, opening a fresh SeedEntities context for each call and
 * converting between SeedItem rows and DatabaseUpdateItem objects. The constructor loads the
 * connection settings once, and they are reused to build a new DbConnection for every context.
 * Write methods log their outcome and publish a DatabaseUpdateEvent tagged SEEDS on the UI
 * dispatcher. When a write fails, the error is logged, wrapped with a message and rethrown after
 * the context is disposed. Read methods neither catch nor log.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Linq;

using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// The seed classes resolve this implementation from the container to check for seeds and to
    /// record them once applied.
    /// </summary>
    public class SeedProvider : IDatabaseUpdateSeedProvider
    {
        /// <summary>
        /// Cached from settings at construction, so a settings change made after that is not seen
        /// by this instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// Optional; a null logger turns logging off rather than causing a failure.
        /// </summary>
        private ILogger _logger = null;
        private IEventAggregator _eventaggregator = null;

        public SeedProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection s = new DatabaseConnection();
            ((BaseSettingClass)s).Load();
            _eventaggregator = eventaggregator;
            _connectionString = s.ConnectionString;
            _provider = s.Provider;
            _logger = logger;
        }


        #region "Events Support"

        /// <summary>
        /// Posts the event with BeginInvoke, so subscribers run later on the UI thread rather than
        /// before this method returns. Any exception raised while queuing, including one from a
        /// missing Application, is caught and dropped, so a notification problem does not fail the
        /// data operation.
        /// </summary>
        private void FireDatabaseEvent(Object item, DatabaseAction action)
        {
            try
            {
                // With no aggregator there is nothing to publish, so the call does nothing.
                if (null == _eventaggregator) return;

                DatabaseUpdatePayload up = new DatabaseUpdatePayload();
                up.Action = action;
                up.DatabaseName = "SEEDS";
                up.Item = item;

                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(up);
                }));
            }
            catch (Exception)
            {                
            }
        }
        #endregion

        #region "accounts"

        public void Delete(int id)
        {
            // The error is held here and thrown only after the using block, so the context is
            // disposed first.
            Exception ex = null;


            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                try
                {
                    // Matches at most one row because ID is the key. If nothing matches, nothing
                    // is removed and no error is raised.
                    foreach (SeedItem itm in ctx.DatabaseUpdates.Where(k => k.ID == id))
                    {
                        ctx.DatabaseUpdates.Remove(itm);
                        LogItem("Database SEED item `" + itm.ID.ToString() + "` deleted.");
                        // Logging and the event happen for each row before SaveChanges commits the
                        // removal.
                        FireDatabaseEvent(itm, DatabaseAction.Deletion);
                    }
                    ctx.SaveChanges();

                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting Database SEED item: " + e.Message.ToString(), e);
                    // Failures are logged at High priority as an Error with event id 2, the same
                    // as in the other write methods.
                    LogItem(ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, TraceEventType.Error, 2);
                }
            }

            if (null != ex) throw ex;
        }

        public void Delete(string seedName)
        {
            Exception ex = null;


            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                try
                {
                    // Both sides are upper-cased, so a name that differs only in case still
                    // matches; every row with that seed name is removed.
                    foreach (SeedItem itm in ctx.DatabaseUpdates.Where(k => k.SeedName.ToUpper() == seedName.ToUpper()))
                    {
                        ctx.DatabaseUpdates.Remove(itm);
                        LogItem("Database SEED item `" + itm.ID.ToString() + "` deleted.");
                        FireDatabaseEvent(itm, DatabaseAction.Deletion);
                    }
                    ctx.SaveChanges();

                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting Database SEED item: " + e.Message.ToString(), e);
                    LogItem(ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, TraceEventType.Error, 2);
                }
            }

            if (null != ex) throw ex;
        }


        public DatabaseUpdateItem Get(int id)
        {
            DatabaseUpdateItem du = new DatabaseUpdateItem();
            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                // Single throws if no row, or more than one row, has the id, and that exception is
                // not caught here.
                SeedItem dbe = ctx.DatabaseUpdates.Single(k => k.ID == id);

                du = FormatItem(dbe);
            }
            return du;
        }

        public bool SeedExists(string seed)
        {
            bool found = false;

            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                // Compares the name exactly, unlike Delete(string), which upper-cases both sides.
                if (ctx.DatabaseUpdates.Where(k => k.SeedName == seed).Count() > 0)
                {
                    found = true;
                }
            }


            return found;
        }


        public List<DatabaseUpdateItem> Get(string TableName)
        {
            List<DatabaseUpdateItem> dl = new List<DatabaseUpdateItem>();
            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                // Returns an empty list when no record targets the table.
                var results = ctx.DatabaseUpdates.Where(k => k.TableName == TableName);
                foreach (SeedItem acct in results)
                {
                    dl.Add(FormatItem(acct));
                }
            }
            return dl;
        }


        public List<DatabaseUpdateItem> Get()
        {
            List<DatabaseUpdateItem> al = new List<DatabaseUpdateItem>();
            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                // Loads every record, and the list is filled while the context is still open.
                foreach (SeedItem dbe in ctx.DatabaseUpdates)
                {
                    al.Add(FormatItem(dbe));
                }
            }


            return al;
        }

        /// <summary>
        /// Copies the four fields, with UpdateDate becoming AppliedDate.
        /// </summary>
        private DatabaseUpdateItem FormatItem(SeedItem si)
        {
            DatabaseUpdateItem du = new DatabaseUpdateItem();
            du.AppliedDate = si.UpdateDate;
            du.ID = si.ID;
            du.SeedName = si.SeedName;
            du.TableName = si.TableName;
            return du;
        }

        public int Insert(DatabaseUpdateItem item)
        {
            Exception ex = null;
            SeedItem dbe = new SeedItem();
            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                try
                {
                    dbe.UpdateDate = item.AppliedDate;
                    dbe.SeedName = item.SeedName;
                    dbe.TableName = item.TableName;
                    ctx.DatabaseUpdates.Add(dbe);
                    ctx.SaveChanges();
                    // SaveChanges fills dbe.ID with the key the database generated. That key is
                    // copied back onto the caller's item so the published event carries it.
                    item.ID = dbe.ID;
                    ctx.SaveChanges();
                    FireDatabaseEvent(item, DatabaseAction.Addition);
                    LogItem("Database Update `" + item.ID.ToString() + "` Added.");

                }
                catch (Exception e)
                {
                    ex = new Exception("Error adding Database Update.\n" + e.Message.ToString(), e);
                    LogItem(ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, TraceEventType.Error, 2);
                }
            }

            // Returns the generated key on success. For example, if the new row gets key 7, both
            // the return value and item.ID are 7.
            if (null == ex) return dbe.ID;
            else throw ex;
        }

        public void Update(DatabaseUpdateItem item)
        {
            Exception ex = null;
            int id;
            using (SeedEntities ctx = new SeedEntities(Connection))
            {
                try
                {
                    SeedItem dbe;

                    // Single throws when the id is absent; the catch below rethrows that as an
                    // update error.
                    dbe = ctx.DatabaseUpdates.Single(k => k.ID == item.ID);
                    dbe.SeedName = item.SeedName;
                    dbe.TableName = item.TableName;
                    dbe.UpdateDate = item.AppliedDate;
                    ctx.SaveChanges();
                    // Publishes the SeedItem entity, whereas Insert publishes the caller's
                    // DatabaseUpdateItem, so subscribers receive different payload types.
                    FireDatabaseEvent(dbe, DatabaseAction.Update);
                    LogItem("Database SEED`" + dbe.ID.ToString() + "` Updated.");
                    id = dbe.ID;

                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating database SEED.\n" + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (null != ex) throw ex;

        }


        #endregion

        #region "Connection Configuration"


        /// <summary>
        /// Each read builds a new, unopened connection from the cached provider name and connection
        /// string; GetFactory throws if the provider name is not registered.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory f = DbProviderFactories.GetFactory(_provider);
                DbConnection c = f.CreateConnection();
                c.ConnectionString = _connectionString;
                return c;             

            }
        }
        #endregion

        #region "logging"

        private bool loggingEnabled
        {
            get
            {
                // A null logger means logging is off; otherwise the logger itself decides.
                if (null == _logger) return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// The defaults make a routine entry: Low priority, Information, event id 1.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e );
            }
        }
        #endregion


    }
}
